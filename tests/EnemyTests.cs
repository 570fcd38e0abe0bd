/*
 * Runs the example scene frame by frame to check how combat units, the boss AI, projectiles and
 * hazards behave. Each test rebuilds the scene with Play.Scene, adds its own objects inside
 * Host.Load callbacks, advances frames with Host.Frames or sends messages directly, then reads
 * health, animator flags, tags, object counts and the "huan" gauge. Boss is the one shared setup
 * for the 通用AI tests and also recreates the 弹 projectile prefab they fire. Health numbers are
 * traced from the player's 80 and the enemy's 30 at scene start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    static GameObject P => GameScene.Player;
    static CombatUnit U(GameObject g) => g.GetComponent<CombatUnit>();
    /// <summary>
    /// Fill amount of the "huan" image, read to two decimals after hits; for example, it is 0.15
    /// after the player takes 10 damage and 0.25 after the enemy is killed.
    /// </summary>
    static float 环 => Play.Get<Image>("huan").fillAmount;
    /// <summary>
    /// Projectile prefab set by the latest Boss call. It carries a 怪物弓箭 and the "弹" tag, so the
    /// boss tests count spawned copies with FindGameObjectsWithTag("弹").
    /// </summary>
    static GameObject 弹;

    /// <summary>
    /// The ai local is assigned inside the Host.Load callback and returned afterwards, so callers
    /// rely on that callback having run by then. groud is the mask 1 &lt;&lt; 8 (256), which
    /// matches the layer 8 wall that Boss弹幕与动作 builds. leftOffset is the negation of rightOffset,
    /// so the two probes mirror each other around the boss.
    /// </summary>
    static 通用AI Boss(float x)
    {
        通用AI ai = null;
        Host.Load(() =>
        {
            var b = GameScene.Obj("Boss", null, x, -93);
            b.tag = "E";
            b.AddComponent<Animator>(); b.AddComponent<Rigidbody2D>();
            b.AddComponent<BoxCollider2D>().size = new Vector2(1, 3);
            var u = b.AddComponent<CombatUnit>();
            u.Health = 100; u.HealthSlider = GameScene.Add<Slider>("BossHP"); u.SpriteRenderer = b.AddComponent<SpriteRenderer>();
            ai = b.AddComponent<通用AI>();
            // ai.name takes the transform of the child "名字". Boss近战与射击 expects its localScale.x to
            // be 0.9.
            ai.伤害 = 7; ai.name = GameScene.Obj("名字", b.transform).transform;
            ai.groud = 1 << 8; ai.rightOffset = new Vector2(.6f, 0); ai.leftOffset = -ai.rightOffset;
            弹 = GameScene.Prefab("弹");
            弹.tag = "弹";
            弹.AddComponent<怪物弓箭>();
            弹.AddComponent<BoxCollider2D>().isTrigger = true;
        });
        return ai;
    }

    [Fact]
    public void 受伤()
    {
        Play.Scene();
        var u = U(P);
        // The player starts at 80, so 10 damage leaves 70 on both the slider and 延乔's 角色. The
        // knockback must also give the body a negative x velocity.
        u.GetHurt(10);
        Host.Frames(6);
        Assert.Equal(70, u.HealthSlider.value);
        Assert.Equal(70, GameScene.延乔.GetComponent<角色>().Health);
        Assert.True(u.Body.velocity.x < 0);
        Assert.Equal("10", P.transform.Find("TEXT").GetComponent<TextMesh>().text);
        Assert.True(Play.Get<Animator>("red").GetBool("a"));
        Assert.True(u.anim.GetBool("h"));
        Assert.True(u.SpriteRenderer.color.g < .5f);
        Assert.Equal(.15, 环, 2);
        // While IsInvincible is set, a second 10 damage leaves health at 70. This call is still
        // expected to leave timeScale at 0.35 and to log "Pin".
        u.IsInvincible = true;
        u.GetHurt(10);
        Assert.Equal(70, u.Health);
        Assert.Equal(.35f, Time.timeScale);
        Assert.Contains("Pin", Debug.Lines);
    }

    [Fact]
    public void 敌人死亡()
    {
        Play.Scene();
        var e = GameScene.Enemy; var u = U(e);
        GameObject 肢 = null; bool dead = false;
        // The enemy gets a single limb with Duan set, so death is expected to add a Rigidbody2D to
        // that limb.
        Host.Load(() => { 肢 = GameScene.Obj("肢", e.transform); u.Duan = true; u.肢体 = new[] { 肢 }; });
        u.OnDead.AddListener(() => dead = true);
        // The enemy starts at 30, so exactly 30 damage kills it. OnDead fires and the tag drops to
        // Untagged before any frame passes.
        u.GetHurt(30);
        Assert.True(dead);
        Assert.Equal("Untagged", e.tag);
        Assert.Equal(.25, 环, 2);
        Host.Frames(5);
        // Five frames after death, three JB objects and one 死亡特效 clone exist. After 15 more frames
        // the enemy is destroyed, and Unity's overloaded == reports it as null.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("JB").Length);
        Assert.NotNull(GameObject.Find("死亡特效(Clone)"));
        Assert.NotNull(肢.GetComponent<Rigidbody2D>());
        Assert.False(u.enabled || u.anim.enabled);
        Host.Frames(15);
        Assert.True(e == null);
    }

    [Fact]
    public void 玩家死亡复活()
    {
        Play.Scene();
        // PX and COIN are written before the death, so the respawn can be checked against them: x
        // returns to -100 and coin stays 7.
        PlayerPrefs.SetFloat("PX", -100); PlayerPrefs.SetInt("COIN", 7);
        var u = U(P); var eu = U(GameScene.Enemy);
        // The enemy drops from 30 to 20 first. Seeing 30 again after the player's death shows that
        // the death restores the enemy's health.
        eu.GetHurt(10);
        u.GetHurt(80);
        Assert.True(Play.Get<Animator>("Black").GetBool("a"));
        Assert.Equal(30, eu.Health);
        Assert.Equal(7, P.GetComponent<PlayerMovement>().coin);
        Host.Frames(30);
        Assert.Equal(40, u.Health);
        Assert.Equal(-100, P.transform.position.x, 1);
    }

    [Fact]
    public void 切换角色()
    {
        Play.Scene();
        var s = P.GetComponent<切换角色>();
        // Member 1 has 0 health and member 2 has 50, so Next is expected to skip index 1 and land
        // on 2. The player's slider then shows 50, and PlayerMovement takes member 2's Animator.
        s.队伍[1].GetComponent<角色>().Health = 0;
        s.队伍[2].GetComponent<角色>().Health = 50;
        s.Next();
        Assert.Equal(2, s.activeIndex);
        Assert.True(s.队伍[2].activeSelf && !GameScene.延乔.activeSelf);
        Assert.Equal(50, U(P).HealthSlider.value);
        Assert.Same(s.队伍[2].GetComponent<Animator>(), P.GetComponent<PlayerMovement>().animator);
        // A second Next leaves the player's CombatUnit at 80 again.
        s.Next();
        Assert.Equal(80, U(P).Health);
    }

    [Fact]
    public void 技能配置()
    {
        Play.Scene();
        var s = P.GetComponent<切换角色>();
        var b = s.技能按钮;
        var a = GameScene.延乔.GetComponent<Animator>();
        // Confirming before any pick leaves button 0 without a sprite.
        s.Confirm();
        Assert.Null(b[0].GetComponent<Image>().sprite);
        // Icons 1 to 3 are placed into slots 0 to 2 in order, so after Confirm, button 0 shows
        // sprite "技能1".
        for (int i = 0; i < 3; i++) { s.skillIcons[i + 1].onClick.Invoke(); s.slotButtons[i].onClick.Invoke(); }
        s.Confirm();
        Assert.Equal("技能1", b[0].GetComponent<Image>().sprite.name);
        // A press right after setup is ignored. After 600 frames the same press sets 技能1 and
        // leaves the button's fill below 0.1.
        b[0].onClick.Invoke();
        Assert.False(a.GetBool("技能1"));
        Host.Frames(600);
        b[0].onClick.Invoke();
        Host.Frame();
        Assert.True(a.GetBool("技能1"));
        Assert.True(b[0].GetComponent<Image>().fillAmount < .1f);
        // bule 10 does not trigger skill 2 but bule 20 does. After Next, the flag appears on
        // 队伍[1]'s animator and not on 延乔's.
        s.bule = 10;
        b[1].onClick.Invoke();
        Assert.False(a.GetBool("技能2"));
        s.bule = 20; s.Next();
        b[1].onClick.Invoke();
        Assert.True(s.队伍[1].GetComponent<Animator>().GetBool("技能2") && !a.GetBool("技能2"));
    }

    [Fact]
    public void Boss近战与射击()
    {
        Play.Scene();
        // At x -118.6 the boss is expected to face 1. At -100, in Boss弹幕与动作, it faces -1.
        var ai = Boss(-118.6f);
        Host.Frames(31);
        Assert.Equal(1, ai.face);
        Assert.Equal(.9f, ai.name.localScale.x);
        Assert.Equal(ai.距离, ai.anim.GetFloat("long"), 1);
        Assert.Equal(100, ai.anim.GetFloat("xue"));
        Assert.InRange(ai.anim.GetFloat("Random"), 1, 5);
        // att deals the boss's 伤害 of 7, taking the player from 80 to 73. NEW fires a 弹 copy that
        // hits within 20 frames for another 7, leaving 66.
        ai.SendMessage("att");
        Assert.Equal(73, U(P).Health);
        ai.SendMessage("NEW", 弹.transform);
        Host.Frames(20);
        Assert.Equal(66, U(P).Health);
    }

    [Fact]
    public void Boss弹幕与动作()
    {
        Play.Scene();
        var ai = Boss(-100);
        var t = ai.transform;
        Host.Frames(31);
        Assert.Equal(-1, ai.face);
        int N() => GameObject.FindGameObjectsWithTag("弹").Length;
        // StartDAMU spawns three copies whose Dir.y, rounded, reads 0, -0.5 and 0.5 in find order.
        ai.StartDAMU(弹.transform);
        Assert.Equal(new[] { 0, -.5, .5 }, GameObject.FindGameObjectsWithTag("弹").Select(g => System.Math.Round(g.GetComponent<怪物弓箭>().Dir.y, 1)));
        // The count builds up as 3, then 4 after 螺旋弹幕, 8 after 49 more frames, and 11 after Luo.
        // The last copy Luo adds sits 10 above the boss.
        ai.SendMessage("螺旋弹幕", 弹.transform);
        Assert.Equal(4, N());
        Host.Frames(49);
        Assert.Equal(8, N());
        ai.SendMessage("Luo", 弹.transform);
        Assert.Equal(11, N());
        Assert.Equal(t.position.y + 10, GameObject.FindGameObjectsWithTag("弹").Last().transform.position.y, 1);
        ai.SendMessage("高度矫正");
        Assert.Equal(-1, t.GetComponent<Rigidbody2D>().velocity.y, 1);
        // With no wall, 返回 keeps face -1. A layer 8 wall at -99.2, just right of the boss at -100,
        // is then detected through groud, so 返回 flips it to face 1 with positive scale.
        ai.SendMessage("返回");
        Assert.Equal(-1, ai.face);
        Host.Load(() => GameScene.Obj("墙", null, -99.2f, -93).AddComponent<BoxCollider2D>().gameObject.layer = 8);
        ai.SendMessage("返回");
        Assert.True(ai.face == 1 && t.localScale.x > 0);
        ai.SendMessage("阶段");
        Assert.Equal(1, ai.anim.GetFloat("i"));
        var imp = Play.Get<Cinemachine.CinemachineImpulseSource>("Main Camera");
        int n = imp.impulses;
        ai.SendMessage("Shake");
        Assert.Equal(n + 1, imp.impulses);
        // 移到玩家上方 with 3f ends, 31 frames later, at the player's x and more than 2 above the
        // player.
        ai.SendMessage("移到玩家上方", 3f);
        Host.Frames(31);
        Assert.Equal(P.transform.position.x, t.position.x, 1);
        Assert.True(t.position.y > P.transform.position.y + 2);
    }

    [Fact]
    public void 怪物弓箭()
    {
        Play.Scene();
        var u = U(P);
        怪物弓箭 a = null;
        // A builds a 0.5 square trigger arrow at y -93.8 with 伤害 5 moving along x in direction d.
        怪物弓箭 A(float x, float d)
        {
            var g = GameScene.Obj("箭", null, x, -93.8f);
            var c = g.AddComponent<BoxCollider2D>();
            c.isTrigger = true; c.size = new Vector2(.5f, .5f);
            var r = g.AddComponent<怪物弓箭>();
            r.伤害 = 5; r.Dir = new Vector3(d, 0, 0);
            return r;
        }
        // While the player is invincible, the left-moving arrow leaves the player at 80 but takes
        // the enemy from 30 to 25.
        u.IsInvincible = true;
        Host.Load(() => a = A(-115.5f, -1));
        Host.Frames(15);
        Assert.Equal(80, u.Health);
        Assert.Equal(25, U(GameScene.Enemy).Health);
        u.IsInvincible = false;
        // Once the player is vulnerable, an arrow from -119 moving right hits for 5 (80 to 75) and
        // is destroyed.
        Host.Load(() => a = A(-119, 1));
        Host.Frames(20);
        Assert.Equal(75, u.Health);
        Assert.True(a == null);
        Host.Load(() => a = A(-80, 1));
        // Sending OnBecameInvisible by hand destroys a distant arrow within one frame.
        Host.Message(a.gameObject, "OnBecameInvisible", null);
        Host.Frame();
        Assert.True(a == null);
    }

    [Fact]
    public void 史莱姆()
    {
        Play.Scene();
        史莱姆Ai S(float x, float o = -.6f)
        {
            var g = GameScene.Obj("史莱姆", null, x, -93);
            g.AddComponent<BoxCollider2D>();
            var s = g.AddComponent<史莱姆Ai>();
            s.anim = g.AddComponent<Animator>();
            s.raycastOrigin = GameScene.Obj("射线", g.transform, o, 0).transform;
            return s;
        }
        史莱姆Ai a = null, b = null, c = null, d = null, e = null;
        // b sits at -114 and c far away at -90. d has its ray origin flipped to +0.6, and e's ray
        // origin is also lowered by 0.8, which is why e alone does not set "a".
        Host.Load(() => { a = S(-115.3f); b = S(-114); c = S(-90); d = S(-118.6f, .6f); e = S(-121, .6f); e.raycastOrigin.position += Vector3.up * -.8f; });
        Host.Frames(2);
        // After two frames, b is expected to jump ("j") and move left of -114 with scale x -6
        // rather than set "a", and c does not set "w".
        Assert.True(a.anim.GetBool("a") && d.anim.GetBool("a") && !e.anim.GetBool("a"));
        Assert.True(b.anim.GetBool("j") && !b.anim.GetBool("a"));
        Assert.True(b.transform.position.x < -114);
        Assert.Equal(-6, b.transform.localScale.x);
        Assert.False(c.anim.GetBool("w"));
    }

    [Fact]
    public void 剑气()
    {
        Play.Scene();
        var u = U(P);
        SwordQi q = null;
        // Q places a trigger with damge 9 at -116.6 next to the player, plus a clip, an animator
        // and a 火花 particle prefab.
        SwordQi Q()
        {
            var g = GameScene.Obj("剑气", null, -116.6f, -93.5f);
            g.AddComponent<BoxCollider2D>().isTrigger = true;
            g.AddComponent<AudioSource>();
            var r = g.AddComponent<SwordQi>();
            r.damge = 9; r.clip = new AudioClip("拼"); r.animator = g.AddComponent<Animator>();
            r.particles = GameScene.Prefab("火花").AddComponent<ParticleSystem>();
            return r;
        }
        // The first hit costs 9 (80 to 71) and leaves the body's x velocity at 0.
        Host.Load(() => q = Q());
        Host.Frames(3);
        Assert.Equal(71, u.Health);
        Assert.Equal(0, u.Body.velocity.x);
        // With invincibility on, the second hit does no damage. Instead it slows time to 0.35,
        // plays one clip, spawns a 火花 clone, sets T, and raises the gauge to 0.65.
        u.IsInvincible = true;
        var imp = Play.Get<Cinemachine.CinemachineImpulseSource>("Main Camera");
        int n = imp.impulses;
        Host.Load(() => q = Q());
        Host.Frames(3);
        Assert.Equal(71, u.Health);
        Assert.Equal(.35f, Time.timeScale);
        Assert.Single(q.audioSource.played);
        Assert.NotNull(GameObject.Find("火花(Clone)"));
        Assert.True(q.animator.GetBool("T"));
        Assert.Equal(.65, 环, 2);
        // The impulse count rises by 2 over the two sword qi created after n is read.
        Host.Load(() => q = Q());
        Host.Frames(3);
        Assert.Equal(n + 2, imp.impulses);
    }

    [Fact]
    public void 钉子()
    {
        Play.Scene();
        Ding D(float x, float y)
        {
            var g = GameScene.Obj("Ding", null, x, y);
            g.AddComponent<BoxCollider2D>();
            return g.AddComponent<Ding>();
        }
        Host.Load(() =>
        {
            // The Ding under the player carries a 复活点 at -125, so touching it sends the player to
            // x -125 and costs 10 (80 to 70). The enemy ends at -969, which is 999 below its
            // starting 30.
            D(-116.6f, -94).复活点 = GameScene.Obj("复活点", null, -125, -93.5f).transform;
            D(-125, -94.5f);
            D(-114, -94.5f);
        });
        Host.Frames(5);
        Assert.Equal(-125, P.transform.position.x, 0);
        Assert.Equal(70, U(P).Health);
        Assert.Equal(-969, U(GameScene.Enemy).Health);
    }

    [Fact]
    public void 武器射线()
    {
        Play.Scene();
        WeaponHitter w = null; GameObject box = null;
        Host.Load(() =>
        {
            // The hitter is a child of the player, 0.5 below it, and uses the player's "weapon"
            // child for direction.
            w = GameScene.Obj("武器", P.transform, 0, -.5f).AddComponent<WeaponHitter>();
            w.weapon = P.transform.Find("weapon").gameObject;
            w.打击特效 = GameScene.Prefabs["打击特效"].transform;
            box = GameScene.Obj("箱", null, -119, -93.5f);
            box.AddComponent<Rigidbody2D>();
            box.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        });
        Host.Frames(3);
        var e = U(GameScene.Enemy);
        // ApplyDamage 4 takes the enemy from 30 to 26 and pushes it right faster than 5. After the
        // weapon's x scale is flipped to -1, the same call leaves the enemy at 26 and knocks the
        // box at -119 left instead.
        w.SendMessage("ApplyDamage", 4);
        Assert.Equal(26, e.Health);
        Assert.True(e.Body.velocity.x > 5);
        Assert.NotNull(GameObject.Find("打击特效(Clone)"));
        w.weapon.transform.localScale = new Vector3(-1, 2.5f, 1);
        w.SendMessage("ApplyDamage", 4);
        Assert.Equal(26, e.Health);
        Assert.True(box.GetComponent<Rigidbody2D>().velocity.x < -5);
    }
}
