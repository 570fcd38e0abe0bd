/*
 * Checks player movement and 延乔's combat through key presses, UI button clicks and SendMessage
 * calls on 延乔, stepping frames with Host and reading velocities, animator values, health, bule and
 * the "huan" gauge. Most tests start with Play.Scene. 开局 instead writes a single PlayerPrefs key
 * before building, which is how upgrade levels and the boss1 flag reach the scene. 斩 sends 释放刀气
 * with the scene's Slash and returns whatever AttackHitbox FindObjectOfType finds, so hit checks
 * act on that hitbox.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerCombatTests
{
    static PlayerMovement M => Play.Get<PlayerMovement>("Player");
    static Transform P => GameScene.Player.transform;
    static GameObject 乔 => GameScene.延乔;
    static CharacterCombat C => 乔.GetComponent<CharacterCombat>();
    static Animator 动画 => 乔.GetComponent<Animator>();
    static CombatUnit E => GameScene.Enemy.GetComponent<CombatUnit>();
    static CombatUnit U => GameScene.Player.GetComponent<CombatUnit>();
    static 切换角色 QJ => Play.Get<切换角色>("Player");
    static float 环 => Play.Get<Image>("huan").fillAmount;
    static float Vx => M.rigidbody.velocity.x;
    static float Vy => M.rigidbody.velocity.y;
    static void 点(string n) => Play.Get<Button>(n).onClick.Invoke();
    static void 开局(string k, int v) { PlayerPrefs.DeleteAll(); PlayerPrefs.SetInt(k, v); GameScene.Build(); Host.Frame(); }
    static AttackHitbox 斩() { 乔.SendMessage("释放刀气", GameScene.Slash.transform); return Object.FindObjectOfType<AttackHitbox>(); }

    [Fact]
    public void 跑动()
    {
        Play.Scene();
        float x = P.position.x;
        // Thirty frames of D must move the player more than 0.5 right and leave SpeedMultiplier at
        // 1 or more.
        Play.Keys(30, KeyCode.D);
        Assert.True(P.position.x > x + 0.5f);
        float s = M.SpeedMultiplier;
        Assert.True(s >= 1);
        var 左 = Play.Get<ButttonE>("Left");
        // One frame of Left is expected to subtract 0.25 and add 4/60. For example, 1.5 becomes
        // 1.5 - 0.25 + 0.0667 = 1.3167. It also flips the weapon's x scale to -1.
        左.OnPointerDown(null);
        Host.Frame();
        Assert.Equal(s - 0.25f + 4 / 60f, M.SpeedMultiplier, 4);
        Assert.Equal(-1, M.weapon.transform.localScale.x);
        // With IsCooldown set, x does not change over 10 frames.
        M.IsCooldown = true;
        x = P.position.x;
        Host.Frames(10);
        Assert.Equal(x, P.position.x);
    }

    [Fact]
    public void 跳跃与二段跳()
    {
        Play.Scene();
        Play.Keys(3, KeyCode.W);
        Assert.True(Vy > 10);
        Host.Frames(10);
        // Ten frames after the W jump, the Jump button sets Vy to exactly 15. A press one frame
        // later must not raise it again.
        点("Jump");
        Assert.Equal(15, Vy);
        Host.Frame();
        点("Jump");
        Assert.True(Vy < 15);
    }

    [Fact]
    public void 离地跳跃时限与重力()
    {
        Play.Scene();
        // Lifted 5 units, a W press after 3 frames still jumps, but one 30 frames later does not.
        P.position += Vector3.up * 5;
        Host.Frames(3);
        Play.Keys(3, KeyCode.W);
        Assert.True(Vy > 10);
        Host.Frames(30);
        Play.Keys(3, KeyCode.W);
        Assert.True(Vy < 0);
        Play.Scene();
        float y = P.position.y, top = y;
        // A 2-frame tap peaks 3 to 6 above the start. Holding W through all 120 frames peaks 9 to
        // 13 higher.
        Play.Keys(2, KeyCode.W);
        for (int i = 0; i < 120; i++) { Host.Frame(); top = System.Math.Max(top, P.position.y); }
        Assert.InRange(top - y, 3, 6);
        // Dropped from 20 above, the player falls at between -12.5 and -11.5 after 30 frames.
        P.position += Vector3.up * 20;
        Host.Frames(30);
        Assert.InRange(Vy, -12.5f, -11.5f);
        Play.Scene();
        y = top = P.position.y;
        Input.Press(KeyCode.W);
        for (int i = 0; i < 120; i++) { Host.Frame(); top = System.Math.Max(top, P.position.y); }
        Input.Release(KeyCode.W);
        Assert.InRange(top - y, 9, 13);
    }

    [Fact]
    public void 墙跳()
    {
        // Runs without and with boss1 = 1. After pushing into a layer 8 wall at -115.3, W gives Vy
        // above 4 and flips the weapon to -1 only when boss1 is set.
        foreach (var boss in new[] { false, true })
        {
            开局(boss ? "boss1" : "无", 1);
            Host.Load(() => { var w = GameScene.Obj("墙", null, -115.3f, -90); w.layer = 8; w.AddComponent<BoxCollider2D>().size = new Vector2(1, 10); });
            P.position += Vector3.up * 3;
            Input.Press(KeyCode.D);
            Host.Frames(20);
            Play.Keys(3, KeyCode.W);
            Input.Release(KeyCode.D);
            Assert.Equal(boss, Vy > 4);
            Assert.Equal(boss ? -1 : 1, M.weapon.transform.localScale.x);
        }
    }

    [Fact]
    public void 冲刺()
    {
        Play.Scene();
        Play.Keys(100, KeyCode.D);
        Play.Keys(1, KeyCode.H);
        // Right after the H frame the dash is active. Thirty-two frames later invincibility is
        // off, the layer goes from 9 back to 10, Vx is 0, the capsule is back on, and the player
        // is on the ground at -93.5.
        Assert.True(U.IsInvincible);
        Assert.Equal(9, GameScene.Player.layer);
        Assert.Equal(3.5f, Vx);
        Assert.Equal(0, M.rigidbody.gravityScale);
        Assert.False(GameScene.Player.GetComponent<CapsuleCollider2D>().enabled);
        Host.Frames(32);
        Assert.False(U.IsInvincible);
        Assert.Equal(10, GameScene.Player.layer);
        Assert.Equal(0, Vx);
        Assert.True(GameScene.Player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(-93.5f, GameScene.Player.transform.position.y, 2);
        // Fire gives no invincibility on its own frame, but does 70 frames later.
        Play.Get<ButttonE>("Fire").OnPointerDown(null);
        Host.Frame();
        Assert.False(U.IsInvincible);
        Host.Frames(70);
        Assert.True(U.IsInvincible);
    }

    [Fact]
    public void 金币()
    {
        Play.Scene();
        // A coin spawned on the player is collected within 2 frames. It sets coin and its label to
        // 1, plays the 金币 clip, and is destroyed.
        var c = Object.Instantiate(GameScene.Prefabs["Coin"], P.position, Quaternion.identity);
        Host.Frames(2);
        Assert.Equal(1, M.coin);
        Assert.Equal("1", M.CoinUI.text);
        Assert.Equal("金币", M.AS.played.Single().name);
        Assert.True(c == null);
    }

    [Fact]
    public void 攻击输入()
    {
        Play.Scene();
        // J sets "a" for one frame only, and the Attack button does the same.
        Play.Keys(1, KeyCode.J);
        Assert.True(动画.GetBool("a"));
        Host.Frame();
        Assert.False(动画.GetBool("a"));
        Play.Get<ButttonE>("Attack").OnPointerDown(null);
        Host.Frame();
        Assert.True(动画.GetBool("a"));
        // Skill1 is ignored before 480 frames have passed. After that it sets "e", while Skill2
        // leaves "e2" unset.
        点("Skill1");
        Assert.False(动画.GetBool("e"));
        Host.Frames(480);
        点("Skill1");
        点("Skill2");
        Assert.True(动画.GetBool("e"));
        Assert.False(动画.GetBool("e2"));
        var r = 乔.GetComponent<角色>();
        // Q makes Items[1] the weapon (sprite 铁剑, Type 2) and Items[0] the ZhuangBei. Swap
        // reverses this, returning Type to 1.
        Play.Keys(1, KeyCode.Q);
        Assert.Same(GameScene.Items[1], r.weapon);
        Assert.Same(GameScene.Items[0], r.ZhuangBei);
        Assert.Equal("铁剑", r.sprite.sprite.name);
        Assert.Equal(2, 动画.GetFloat("Type"));
        点("Swap");
        Assert.Same(GameScene.Items[0], r.weapon);
        Assert.Equal(1, 动画.GetFloat("Type"));
    }

    [Fact]
    public void 刀气生成()
    {
        Play.Scene();
        var h = 斩();
        // Base hitbox values: damage 6 and unit scale, placed at the weapon. It is owned by C and
        // linked to the player's 切换角色. Firing sets IsCooldown and zeroes SpeedMultiplier.
        Assert.Equal(6, h.Damage);
        Assert.Equal(Vector3.one, h.transform.localScale);
        Assert.Equal(M.weapon.transform.position, h.transform.position);
        Assert.Same(C, h.Owner);
        Assert.Same(QJ, h.CharacterSwitch);
        Assert.True(M.IsCooldown);
        Assert.Equal(0, M.SpeedMultiplier);
    }

    [Fact]
    public void 刀气蓄力与武器()
    {
        // After Q and A, Items[1] is the weapon and the player faces left. JiaHuan f then gives
        // damage 13.2 at 0.5 and 16.5 at 0.9, a (-1.5, 1.5) scale, element 红, and Items[1]'s 颜色
        // material.
        foreach (var (f, d) in new[] { (0.5f, 13.2f), (0.9f, 16.5f) })
        {
            Play.Scene();
            Play.Keys(1, KeyCode.Q, KeyCode.A);
            乔.SendMessage("JiaHuan", f);
            var h = 斩();
            Assert.Equal(d, h.Damage, 3);
            Assert.Equal(new Vector3(-1.5f, 1.5f, 1), h.transform.localScale);
            Assert.Equal("红", h.元素);
            Assert.Same(GameScene.Items[1].颜色, h.GetComponent<SpriteRenderer>().material);
        }
    }

    [Fact]
    public void 刀气命中()
    {
        Play.Scene();
        // Bule 5 on the hitbox raises the player's bule from 80 to 85. The hit takes the enemy
        // from 30 to 24, puts the gauge between 0.04 and 0.045, plays a 命中 clip, and gives recoil
        // Vx -1.8.
        斩().Bule = 5;
        Host.Frames(2);
        Assert.Equal(24, E.Health);
        Assert.Equal(85, QJ.BuleSlider.value);
        Assert.InRange(环, 0.04f, 0.045f);
        Assert.StartsWith("命中", 乔.GetComponent<AudioSource>().played.Single().name);
        Assert.Equal(-1.8f, Vx, 3);
        Assert.True(GameObject.Find("命中效果").activeSelf);
        Assert.NotNull(GameObject.Find("打击特效(Clone)"));
        // Six frames after the hit, 延乔's animator runs at 0.65.
        Host.Frames(6);
        Assert.Equal(0.65f, 动画.speed);
    }

    [Fact]
    public void 刀气被格挡()
    {
        Play.Scene();
        // After 拼刀判定 on the enemy, the slash is blocked. The enemy keeps 30, bule goes from 50 to
        // 56, the 拼刀 clip plays, T is set, and a 弹刀特效 clone appears.
        GameScene.Enemy.SendMessage("拼刀判定");
        QJ.bule = 50;
        斩();
        Host.Frames(2);
        Assert.Equal(30, E.Health);
        Assert.Equal(56, QJ.bule);
        Assert.Equal("拼刀", 乔.GetComponent<AudioSource>().played.Single().name);
        Assert.True(动画.GetBool("T"));
        Assert.NotNull(GameObject.Find("弹刀特效(Clone)"));
        Assert.Contains("Pin", Debug.Lines);
    }

    /// <summary>
    /// Builds a gravity-free target whose name and tag are both the given string, at -116, -93
    /// beside the player.
    /// </summary>
    static GameObject 靶(string tag)
    {
        var g = GameScene.Obj(tag, null, -116, -93);
        g.tag = tag;
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    [Fact]
    public void 刀气其他目标()
    {
        Play.Scene();
        GameObject 桩 = null, 机关 = null;
        Host.Load(() => { 桩 = 靶("桩"); 机关 = 靶("Finish"); var t = 机关.AddComponent<技能触发>(); t.TargetObject = 机关; 靶("Ding"); });
        var h = 斩();
        // DestroyTag 桩 removes the 桩 target, and 持续 keeps the slash damaging the enemy below 24.
        // The PlayableEffect naming the player and EnableWallJump leaves CanWallJump true.
        h.DestroyTag = "桩";
        h.持续 = true;
        var e = ScriptableObject.CreateInstance<PlayableEffect>();
        e.go = GameScene.Player; e.s = "EnableWallJump";
        h.Effects = new List<PlayableEffect> { e };
        Host.Frames(4);
        Assert.True(桩 == null);
        Assert.False(机关.activeSelf);
        Assert.Contains("Chufa", Debug.Lines);
        Assert.Equal(-5.8f, Vx, 3);
        Assert.True(E.Health < 24);
        Assert.True(M.CanWallJump);
    }

    /// <summary>
    /// Rebuilds with one upgrade key, sets element e on Items[0], slashes, and waits 2 frames.
    /// </summary>
    static void 元素(string e, string k, int v) { 开局(k, v); GameScene.Items[0].元素 = e; 斩(); Host.Frames(2); }

    [Fact]
    public void 元素效果()
    {
        // Red at level 2: the enemy is at 24 after the hit, then 20.5 and 17 at 30-frame steps,
        // which is 3.5 per tick.
        元素("红", "R", 2);
        Host.Frames(30);
        Assert.Equal(20.5f, E.Health);
        Host.Frames(30);
        Assert.Equal(17, E.Health);
        // Yellow at level 1 leaves bule at 83. Green at level 1 heals to 84, 4 over the starting
        // 80. Blue at level 2 sets the enemy animator to 0.1 for fewer than 38 frames. Purple at
        // level 9 leaves the enemy at 12.
        元素("黄", "Y", 1);
        Assert.Equal(83, QJ.bule);
        Assert.InRange(环, 0.119f, 0.12f);
        元素("绿", "G", 1);
        Assert.Equal(84, U.Health);
        元素("蓝", "B", 2);
        Assert.Equal(0.1f, GameScene.Enemy.GetComponent<Animator>().speed);
        Host.Frames(36);
        Assert.Equal(1, GameScene.Enemy.GetComponent<Animator>().speed);
        元素("紫", "P", 9);
        Assert.Equal(12, E.Health);
        // White at level 1: the expected x velocity is -14.4 + 0.4 * 9.81 * 0.02, which is about
        // -14.3215.
        元素("白", "W", 1);
        Assert.Equal(-14.4f + 0.4f * 9.81f * 0.02f, GameScene.Enemy.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void 聚环()
    {
        Play.Scene();
        // K with an empty gauge does not set JH. After JiaHuan 0.55, Juhe shows and the gauge
        // drains 0.018 over 60 frames.
        Play.Keys(1, KeyCode.K);
        Assert.False(动画.GetBool("JH"));
        乔.SendMessage("JiaHuan", 0.55f);
        Host.Frame();
        Assert.True(C.Juhe.activeSelf);
        float f = 环;
        Host.Frames(60);
        Assert.Equal(f - 0.018f, 环, 4);
        // K now sets JH, empties the gauge, and hides Juhe the next frame. JiaHuan 2 fills the
        // gauge only to 1, and the Juhe button empties it.
        Play.Keys(1, KeyCode.K);
        Assert.True(动画.GetBool("JH"));
        Assert.Equal(0, 环);
        Host.Frame();
        Assert.False(C.Juhe.activeSelf);
        乔.SendMessage("JiaHuan", 2f);
        Assert.Equal(1, 环);
        C.Juhe.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, 环);
    }

    [Fact]
    public void 升级()
    {
        Play.Scene();
        var red = Play.Get<Slider>("RedSlider");
        // Fifteen coins do not buy UpgradeGold. UpgradeRed at level 0 costs 15 (100 to 85) and
        // adds 0.25 to the slider per level.
        M.coin = 15;
        点("UpgradeGold");
        Assert.Equal(15, M.coin);
        M.coin = 100;
        点("UpgradeRed");
        Assert.Equal(85, M.coin);
        Assert.Equal("85", M.CoinUI.text);
        Assert.Equal(0.25f, red.value);
        Assert.Equal(1, PlayerPrefs.GetInt("R"));
        Assert.Equal("下次升级战魂需要25", Play.Get<Text>("升级所需").text);
        M.coin = 1000;
        // Of the four clicks, only three buy, costing 25 + 35 + 45 = 105 (1000 to 895). The slider
        // stops at 1 at level 4. After a rebuild, red is still 4 and the next cost shown is 55.
        for (int i = 0; i < 4; i++) 点("UpgradeRed");
        Assert.Equal(895, M.coin);
        Assert.Equal(1, red.value);
        GameScene.Build();
        Host.Frame();
        Assert.Equal(4, C.red);
        Assert.Equal(1, Play.Get<Slider>("RedSlider").value);
        Assert.Equal("下次升级战魂需要55", Play.Get<Text>("升级所需").text);
    }

    [Fact]
    public void 慢动作与顿帧()
    {
        Play.Scene();
        // zanting sets timeScale to 0.4 for under 12 frames, and man sets 0.6 for under 15. 顿帧
        // slows 延乔's animator to 0.65 at 7 frames and restores 1 by frame 19.
        乔.SendMessage("zanting");
        Assert.Equal(0.4f, Time.timeScale);
        Host.Frames(12);
        Assert.Equal(1, Time.timeScale);
        乔.SendMessage("man");
        Assert.Equal(0.6f, Time.timeScale);
        Host.Frames(15);
        Assert.Equal(1, Time.timeScale);
        乔.SendMessage("顿帧");
        Host.Frames(7);
        Assert.Equal(0.65f, 动画.speed);
        Host.Frames(12);
        Assert.Equal(1, 动画.speed);
        Assert.Contains("Dun", Debug.Lines);
    }

    [Fact]
    public void 动作事件()
    {
        Play.Scene();
        // Backstep 100 gives Vx 2, which stops within 60 frames. Jump gives Vy 6, and 悬空 gives
        // 3.3.
        乔.SendMessage("Backstep", 100);
        Assert.Equal(2, Vx, 3);
        Host.Frames(60);
        Assert.Equal(0, Vx);
        乔.SendMessage("Jump");
        Assert.Equal(6, Vy, 3);
        乔.SendMessage("悬空");
        Assert.Equal(3.3f, Vy, 3);
        乔.SendMessage("弹刀");
        Assert.True(动画.GetBool("T"));
        Assert.True(M.IsCooldown);
        // After 弹刀 and Pin, the cooldown ends within 10 frames, while invincibility lasts more
        // than 10 and at most 15. GeDang keeps invincibility through 38 frames but not 40.
        乔.SendMessage("Pin");
        Assert.True(U.IsInvincible);
        Host.Frames(10);
        Assert.False(M.IsCooldown);
        Assert.True(U.IsInvincible);
        Host.Frames(5);
        Assert.False(U.IsInvincible);
        Assert.Contains("Xuan", Debug.Lines);
        乔.SendMessage("GeDang");
        Host.Frames(38);
        Assert.True(U.IsInvincible);
        Host.Frames(2);
        Assert.False(U.IsInvincible);
        乔.SendMessage("cong");
        Assert.Equal(9, GameScene.Player.layer);
    }

    [Fact]
    public void 回血战技播放()
    {
        Play.Scene();
        // At the full 80 health, 回血 leaves bule at 80. At 60 health it heals 10 and spends 20
        // bule, updating both sliders.
        乔.SendMessage("回血");
        Host.Frames(18);
        Assert.Equal(80, QJ.bule);
        U.Health = 60;
        乔.SendMessage("回血");
        Host.Frames(18);
        Assert.Equal(70, U.Health);
        Assert.Equal(70, U.HealthSlider.value);
        Assert.Equal(60, QJ.bule);
        Assert.Equal(60, QJ.BuleSlider.value);
        // 战技 拼刀判定 makes the nearby enemy invincible. Once the enemy is moved 10 units away, the
        // same call does not.
        乔.SendMessage("战技", "拼刀判定");
        Assert.True(E.IsInvincible);
        Host.Frames(15);
        GameScene.Enemy.transform.position += Vector3.right * 10;
        乔.SendMessage("战技", "拼刀判定");
        Assert.False(E.IsInvincible);
        var clip = new AudioClip("x");
        乔.SendMessage("播放", clip);
        Assert.Same(clip, 乔.GetComponent<AudioSource>().played.Single());
    }
}
