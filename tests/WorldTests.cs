/*
 * Checks the world and inventory scripts in the example scene: saving and loading through
 * PlayerPrefs, respawn points, map changes, collectibles, chests, drops, the bag UI, the use
 * button, shops, weapon racks, saved triggers, zones and moving platforms. Most objects are
 * created inside Host.Load and placed relative to the player with At. The tests then step frames,
 * press buttons or send OnMouseDown, and read PlayerPrefs, the "Message" text, 延乔's 角色 and the
 * player's bag list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// 接收 stores the object passed with 开门 and counts the calls, so the 选项触发 test can tell which
/// trigger received the message and how often.
/// </summary>
public class 接收 : MonoBehaviour { public GameObject 收到; public int 次; void 开门(GameObject g) { 收到 = g; 次++; } }

public class WorldTests
{
    static GameObject P => GameScene.Player;
    static 角色 R => GameScene.延乔.GetComponent<角色>();
    static List<Item> I => GameScene.Items;
    static List<Item> Bag => P.GetComponent<背包储存>().物品;
    static string Msg => Play.Get<Text>("Message").text;
    /// <summary>
    /// 延乔's animator Type value. The tests expect 3 whenever Items[2] is the weapon.
    /// </summary>
    static float Type => GameScene.延乔.GetComponent<Animator>().GetFloat("Type");

    /// <summary>
    /// Places an object at the player's position shifted dx along x. Unless trigger is false, it
    /// gets a trigger BoxCollider2D.
    /// </summary>
    static GameObject At(string n, float dx = 0, bool trigger = true)
    {
        var g = GameScene.Obj(n, null, P.transform.position.x + dx, P.transform.position.y);
        if (trigger) g.AddComponent<BoxCollider2D>().isTrigger = true;
        return g;
    }

    /// <summary>
    /// Moves the player into the zone for 3 frames, runs inside there, then puts the player back
    /// and steps 3 more frames, so both entering and leaving are processed.
    /// </summary>
    static void Visit(GameObject zone, Action inside)
    {
        var x = P.transform.position;
        P.transform.position = zone.transform.position;
        Host.Frames(3);
        inside();
        P.transform.position = x;
        Host.Frames(3);
    }

    [Fact]
    public void 保存_存档并在开始时读回()
    {
        Play.Scene();
        P.GetComponent<PlayerMovement>().coin = 7;
        // The saved state is coin 7, weapon Items[2], ZhuangBei Items[3], bag Items[1], and x
        // -100. After a reload and rebuild all of it is restored, along with Type 3 and the
        // weapon's sprite.
        R.weapon = I[2]; R.ZhuangBei = I[3];
        Bag.Add(I[1]);
        P.transform.position = new Vector3(-100, -93, 0);
        P.GetComponent<保存>().SaveByPlayerPrefs();
        Assert.Equal("成功保存", Msg);
        PlayerPrefs.Reload();
        GameScene.Build();
        Host.Frame();
        Assert.Equal(-100, P.transform.position.x, 1);
        Assert.Equal(7, P.GetComponent<PlayerMovement>().coin);
        Assert.Equal(new[] { 2, 3, 1 }, new[] { R.weapon.物品ID, R.ZhuangBei.物品ID, Bag.Single().物品ID });
        Assert.Equal(3, Type);
        Assert.Equal(I[2].物品图片, R.sprite.sprite);
        // DeleteAll on 保存 removes the COIN key.
        P.GetComponent<保存>().DeleteAll();
        Assert.False(PlayerPrefs.HasKey("COIN"));
    }

    [Fact]
    public void 复活点_近处存点回满血显示神像()
    {
        Play.Scene();
        复活点 a = null;
        GameObject 像 = null;
        Host.Load(() =>
        {
            GameScene.UIButton("hd");
            像 = GameScene.Obj("神像");
            // One 复活点 with mapId 3 sits on the player, and one with mapId 8 sits 5 units away,
            // both sharing 像.
            foreach (var dx in new[] { 0, 5 })
            {
                var s = At("复活点", dx, false).AddComponent<复活点>();
                s.mapId = 3 + dx; s.shrineObject = 像;
                a = a ?? s;
            }
        });
        var u = P.GetComponent<CombatUnit>();
        // Each of the hd button, Space, and a click on the near point must store ditu 3, restore
        // health to 80, and show 像. The state is reset before each one.
        foreach (var act in new Action[] { () => Play.Get<Button>("hd").onClick.Invoke(), () => Play.Keys(1, KeyCode.Space), () => Host.Message(a.gameObject, "OnMouseDown", null) })
        {
            u.Health = 10;
            PlayerPrefs.SetInt("ditu", 0);
            像.SetActive(false);
            Host.Frame();
            act();
            Assert.Equal(3, PlayerPrefs.GetInt("ditu"));
            Assert.Equal(80, u.Health);
            Assert.True(像.activeSelf);
        }
        Assert.Equal(P.transform.position.y, PlayerPrefs.GetFloat("PY"), 1);
        Assert.Equal("成功保存", Msg);
    }

    [Fact]
    public void 开始_继续存点或新游戏或下一区域()
    {
        Play.Scene();
        var maps = Play.Get<开始>("开始").地图列表;
        // With fresh prefs, map 7 shows and ditu becomes 7. With ditu 2 and PX -100 stored, a
        // rebuild shows map 2 and places the player at -100.
        Assert.True(maps[7].activeSelf && !maps[0].activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("ditu"));
        PlayerPrefs.SetInt("ditu", 2);
        PlayerPrefs.SetFloat("PX", -100);
        GameScene.Build();
        Host.Frame();
        maps = Play.Get<开始>("开始").地图列表;
        Assert.True(maps[2].activeSelf && !maps[7].activeSelf);
        Assert.Equal(-100, P.transform.position.x);
        开始 k = null;
        Host.Load(() =>
        {
            // A second 开始 with next-area fields shows 新区, hides 旧区, and moves the player to -90 on
            // its first frame. Clicking it moves a player at the origin back to -90.
            k = GameScene.Add<开始>("传送门");
            k.HideOnNext = GameScene.Obj("旧区");
            k.ShowOnNext = GameScene.Obj("新区");
            k.ShowOnNext.SetActive(false);
            k.TargetPosition = GameScene.Obj("目标", null, -90, -93).transform;
        });
        Host.Frame();
        Assert.True(k.ShowOnNext.activeSelf && !k.HideOnNext.activeSelf);
        Assert.Equal(-90, P.transform.position.x);
        P.transform.position = Vector3.zero;
        Host.Message(k.gameObject, "OnMouseDown", null);
        Assert.Equal(-90, P.transform.position.x);
    }

    [Fact]
    public void 切换地图_黑幕后换图移人()
    {
        Play.Scene();
        切换地图 q = null;
        Host.Load(() =>
        {
            // An entrance placed on the player sets the Black fade within 20 frames while the maps
            // are still unchanged. About 20 frames later 新图 shows, 旧图 hides, and the player is at
            // -100.
            q = At("入口").AddComponent<切换地图>();
            q.要加载的 = GameScene.Obj("新图");
            q.要加载的.SetActive(false);
            q.要隐藏的 = GameScene.Obj("旧图");
            q.加载的位置 = GameScene.Obj("落点", null, -100, -93).transform;
        });
        Host.Frames(20);
        Assert.True(Play.Get<Animator>("Black").GetBool("a"));
        Assert.True(q.要隐藏的.activeSelf && !q.要加载的.activeSelf);
        Host.Frames(20);
        Assert.True(q.要加载的.activeSelf && !q.要隐藏的.activeSelf);
        Assert.Equal(-100, P.transform.position.x);
    }

    [Fact]
    public void 收集品_加血上限加攻击存计数()
    {
        Play.Scene();
        Host.Load(() =>
        {
            var sub = GameScene.Prefab("字幕");
            foreach (var j in new[] { "HP", "Att" })
            {
                // Two collectibles on the player, HP and Att, each add 10 and are stored under 收HP
                // and 收Att.
                var c = At(j).AddComponent<收集品>();
                c.Jia = j; c.增加 = 10; c.Address = "收" + j; c.Subtitle = sub;
                c.特效 = GameScene.Prefab("特效").transform;
            }
        });
        Host.Frames(2);
        var m = P.GetComponent<PlayerMovement>();
        // Movement is switched off during the pickup and returns within 123 frames. Health goes
        // from 80 to 90 and 角色伤害 reads 15. Both collectibles are gone, and two 字幕 clones remain.
        Assert.False(m.enabled);
        PlayerPrefs.Reload();
        Assert.Equal(10, PlayerPrefs.GetInt("HP"));
        Assert.True(PlayerPrefs.HasKey("收Att"));
        Host.Frames(121);
        Assert.True(m.enabled);
        Assert.Equal(90, P.GetComponent<CombatUnit>().Health);
        Assert.Equal(15, R.角色伤害);
        Assert.Null(GameObject.Find("HP"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "字幕(Clone)"));
    }

    [Fact]
    public void 箱子_碰到掉落后消失_kai随机入包()
    {
        Play.Scene();
        GameObject c = null, fx = null;
        Host.Load(() =>
        {
            // The chest sits 10 units to the right. Its 可能掉落的物品 holds only Items[2], while each
            // drop prefab carries Items[3].
            c = At("箱子", 10);
            c.AddComponent<Animator>();
            c.AddComponent<AudioSource>();
            var x = c.AddComponent<箱子>();
            x.diao = GameScene.Prefab("掉落").transform;
            x.diao.tag = "掉落";
            x.diao.gameObject.AddComponent<SpriteRenderer>();
            x.diao.gameObject.AddComponent<掉落物>().ItemData = I[3];
            x.掉落数量 = 3;
            x.可能掉落的物品 = new[] { I[2] };
            x.OpenEffect = fx = GameScene.Obj("开箱特效");
            fx.SetActive(false);
        });
        Host.Frame();
        // kai alone puts Items[2] into the bag, shows the 金色传说 message, and plays one clip.
        c.SendMessage("kai");
        Assert.Equal(I[2], Bag.Single());
        Assert.Equal("哇，金色传说！(doge)", Msg);
        Assert.Single(c.GetComponent<AudioSource>().played);
        // Once the chest touches the player, it sets T and shows the effect. The drops grow from 1
        // to 3 over 20 frames, and the chest hides. Clicking one drop adds its Items[3] to the
        // bag.
        c.transform.position = P.transform.position;
        Host.Frames(3);
        Assert.True(c.GetComponent<Animator>().GetBool("T") && fx.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("掉落"));
        Host.Frames(20);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("掉落").Length);
        Assert.False(c.activeSelf);
        Host.Message(GameObject.FindGameObjectsWithTag("掉落")[0], "OnMouseDown", null);
        Host.Frame();
        Assert.Equal(new[] { I[2], I[3] }, Bag);
    }

    [Fact]
    public void 掉落物_近处点击入包()
    {
        Play.Scene();
        var d = new 掉落物[2];
        Host.Load(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                // Two drops of Items[2], one on the player and one 5 units away. Clicking both
                // collects and destroys only the near one.
                d[i] = At("物", i * 5, false).AddComponent<掉落物>();
                d[i].gameObject.AddComponent<SpriteRenderer>();
                d[i].player = P.transform;
                d[i].ItemData = I[2];
            }
        });
        Host.Frame();
        Assert.Equal(I[2].物品图片, d[0].ItemRenderer.sprite);
        foreach (var x in d) Host.Message(x.gameObject, "OnMouseDown", null);
        Host.Frame();
        Assert.Equal(I[2], Bag.Single());
        Assert.True(d[0] == null && d[1] != null);
    }

    [Fact]
    public void 背包_打开填格_滚动_点格显示()
    {
        Play.Scene();
        背包管理 bag = null;
        var s = new 背包单位[6];
        Host.Load(() =>
        {
            bag = GameScene.Add<背包管理>("背包");
            var 名 = GameScene.Add<Text>("名");
            var use = GameScene.UIButton("使用").gameObject.AddComponent<使用按钮>();
            for (int i = 0; i < 6; i++)
            {
                var b = GameScene.UIButton("格" + i);
                b.transform.parent = bag.transform;
                s[i] = b.gameObject.AddComponent<背包单位>();
                s[i].物品名称 = 名; s[i].物品描述 = 名; s[i].Owner = R; s[i].IconImage = b.GetComponent<Image>(); s[i].hudong = use.gameObject;
                // Slots 0 to 3 are tagged as bag cells. Slots 4 and 5 get SlotType 1 and 2 and
                // show the weapon Items[0] and the ZhuangBei Items[1].
                if (i < 4) b.tag = "背包单位"; else s[i].SlotType = (short)(i - 3);
            }
        });
        Host.Frame();
        Assert.False(bag.gameObject.activeSelf);
        // The bag panel starts hidden. Opening it with two items fills the first two bag cells and
        // leaves the other two empty.
        Bag.AddRange(new[] { I[2], I[3] });
        bag.gameObject.SetActive(true);
        Host.Frame();
        Sprite[] Icons() => s.Select(x => x.IconImage.sprite).ToArray();
        Assert.Equal(new[] { I[2].物品图片, I[3].物品图片, null, null, I[0].物品图片, I[1].物品图片 }, Icons());
        s[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("玉佩的描述", Play.Get<Text>("名").text);
        Assert.Equal(I[1], s[5].i);
        // Each AddOffset(1) shifts the items one cell right, and AddOffset(-1) shifts them back.
        bag.AddOffset(1);
        Assert.Equal(new[] { null, I[2].物品图片, I[3].物品图片, null }, Icons().Take(4));
        bag.AddOffset(1);
        Assert.Equal(new[] { null, null, I[2].物品图片, I[3].物品图片 }, Icons().Take(4));
        bag.AddOffset(-1);
        bag.AddOffset(-1);
        Assert.Equal(new[] { I[2].物品图片, I[3].物品图片, null, null }, Icons().Take(4));
    }

    [Fact]
    public void 使用按钮_只装备类型2到4()
    {
        Play.Scene();
        使用按钮 u = null;
        背包单位 slot = null;
        Host.Load(() =>
        {
            u = GameScene.UIButton("使用").gameObject.AddComponent<使用按钮>();
            slot = GameScene.UIButton("格").gameObject.AddComponent<背包单位>();
            slot.物品名称 = slot.物品描述 = GameScene.Add<Text>("名"); slot.hudong = u.gameObject;
        });
        Host.Frame();
        // Selects item i in the slot, then presses 使用. Items[3] leaves the weapon at Items[0].
        // Items[2] becomes the weapon with its sprite, Type 3, and the 成功装备长枪 message.
        void Use(Item i) { slot.i = i; slot.GetComponent<Button>().onClick.Invoke(); u.GetComponent<Button>().onClick.Invoke(); }
        Use(I[3]);
        Assert.Equal(I[0], R.weapon);
        Use(I[2]);
        Assert.Equal(I[2], R.weapon);
        Assert.Equal(I[2].物品图片, R.sprite.sprite);
        Assert.Equal(3, Type);
        Assert.Equal("成功装备长枪", Msg);
    }

    [Fact]
    public void 商品_钱够才买_武器与玩家交换()
    {
        Play.Scene();
        商品 g = null;
        Host.Load(() =>
        {
            var b = GameScene.UIButton("商品");
            b.gameObject.AddComponent<背包单位>();
            g = b.gameObject.AddComponent<商品>();
            // Items[2] is priced at 100. At 99 coins the purchase does nothing. At 100 it buys,
            // leaving 0 coins, and the old weapon Items[0] moves into the goods slot and image.
            g.SelectedItem = I[2]; g.购买 = GameScene.UIButton("购买"); g.JiaGe = GameScene.Add<Text>("价格"); g.image = b.GetComponent<Image>();
        });
        Host.Frame();
        Assert.Equal("100", g.JiaGe.text);
        var m = P.GetComponent<PlayerMovement>();
        m.coin = 99;
        g.购买.onClick.Invoke();
        Assert.Equal(I[0], R.weapon);
        m.coin = 100;
        g.购买.onClick.Invoke();
        Assert.Equal("0", m.CoinUI.text);
        Assert.Equal(I[2], R.weapon);
        Assert.Equal(3, Type);
        Assert.Equal(I[0], g.GetComponent<背包单位>().i);
        Assert.Equal(I[0].物品图片, g.image.sprite);
    }

    [Fact]
    public void 得到武器_近处hd或空格交换()
    {
        Play.Scene();
        var w = new 得到武器[2];
        Host.Load(() =>
        {
            GameScene.UIButton("hd");
            for (int i = 0; i < 2; i++)
            {
                // The rack on the player holds Items[2], and the one 5 units away holds Items[1].
                // hd swaps with the near rack, and Space swaps back, so the racks end with
                // Items[2] and Items[1].
                w[i] = At("武器架", i * 5, false).AddComponent<得到武器>();
                w[i].wuqi = I[2 - i];
                w[i].weaponRenderer = w[i].gameObject.AddComponent<SpriteRenderer>();
            }
        });
        Host.Frame();
        Play.Get<Button>("hd").onClick.Invoke();
        Assert.Equal(I[2], R.weapon);
        Assert.Equal(3, Type);
        Assert.Equal(I[0].物品图片, w[0].weaponRenderer.sprite);
        Play.Keys(1, KeyCode.Space);
        Assert.Equal(I[0], R.weapon);
        Assert.Equal(new[] { I[2], I[1] }, w.Select(x => x.wuqi));
    }

    [Fact]
    public void 技能触发_存址移目标隐藏_开始时重放_历史隐藏()
    {
        Play.Scene();
        int n = 0;
        技能触发 Make()
        {
            var x = GameScene.Add<技能触发>("机关");
            x.Address = "机关1"; x.Offset = new Vector3(0, 3, 0); x.TargetObject = GameScene.Obj("门");
            x.OnTriggered.AddListener(() => n++);
            return x;
        }
        历史隐藏 H(string a, bool h) { var x = GameScene.Add<历史隐藏>(a); x.Address = a; x.hideIfMissing = h; return x; }
        技能触发 t = null;
        Host.Load(() => t = Make());
        Host.Frame();
        Assert.True(t.gameObject.activeSelf && n == 0);
        // ChuFa runs the listener, hides the trigger, and stores ON under 机关1. Within 61 frames
        // the target reaches Offset (0, 3, 0).
        t.ChuFa();
        Assert.True(n == 1 && !t.gameObject.activeSelf);
        Assert.Equal("ON", PlayerPrefs.GetString("机关1"));
        Host.Frames(61);
        Assert.Equal(new Vector3(0, 3, 0), t.TargetObject.transform.localPosition);
        历史隐藏[] hs = null;
        // With 机关1 already stored, a new trigger replays on start: the listener runs, it hides,
        // and the door moves again. 历史隐藏 hides when its address is stored, or when the address is
        // missing and hideIfMissing is true, so only 无2 stays visible.
        Host.Load(() => { t = Make(); hs = new[] { H("机关1", false), H("无", true), H("无2", false) }; });
        Host.Frames(62);
        Assert.True(n == 2 && !t.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 3, 0), t.TargetObject.transform.localPosition);
        Assert.Equal(new[] { false, false, true }, hs.Select(h => h.gameObject.activeSelf));
    }

    [Fact]
    public void 碰撞激活_玩家在内显示目标_首入一次()
    {
        Play.Scene();
        Host.Frames(30);
        碰撞激活 c = null;
        int n = 0;
        Host.Load(() =>
        {
            // The zone sits 5 units away. On every visit 提示 shows inside and hides after leaving,
            // but OnFirstEnter runs only on the first visit.
            c = At("区域", 5).AddComponent<碰撞激活>();
            c.Targets = new[] { GameScene.Obj("提示") };
            c.Targets[0].SetActive(false);
            c.OnFirstEnter.AddListener(() => n++);
        });
        for (int i = 0; i < 2; i++)
        {
            Visit(c.gameObject, () => Assert.True(c.Targets[0].activeSelf));
            Assert.False(c.Targets[0].activeSelf);
        }
        Assert.Equal(1, n);
    }

    [Fact]
    public void 选项触发_进入显示选项_点击发函数_离开隐藏()
    {
        Play.Scene();
        Host.Frames(30);
        选项触发 o = null, o2 = null;
        var pts = new Transform[2];
        Host.Load(() =>
        {
            var 选择 = GameScene.Obj("选择");
            for (int i = 0; i < 2; i++)
            {
                var b = GameScene.UIButton("选项" + i);
                b.transform.parent = 选择.transform;
                GameScene.Add<Text>("字", b.transform);
                b.gameObject.SetActive(false);
                pts[i] = b.transform;
            }
            选择.AddComponent<TransformList>().Points = pts;
            // Entering 告示 puts its name 进门 on option 1's text, and option 0 sends 开门 with the
            // trigger's object. At 拉杆, option 0 reaches only 拉杆's 接收, so each counts 1.
            o = At("告示", 5).AddComponent<选项触发>();
            o.函数 = "开门"; o.name = "进门";
            o.gameObject.AddComponent<接收>();
            o2 = At("拉杆", 10).AddComponent<选项触发>();
            o2.函数 = "开门";
            o2.gameObject.AddComponent<接收>();
        });
        Visit(o.gameObject, () =>
        {
            Assert.Equal("进门", pts[1].GetChild(0).GetComponent<Text>().text);
            pts[0].GetComponent<Button>().onClick.Invoke();
            Assert.Equal(o.gameObject, o.GetComponent<接收>().收到);
        });
        Assert.False(pts[0].gameObject.activeSelf);
        Visit(o2.gameObject, () => pts[0].GetComponent<Button>().onClick.Invoke());
        Assert.Equal(new[] { 1, 1 }, new[] { o.GetComponent<接收>().次, o2.GetComponent<接收>().次 });
    }

    [Fact]
    public void 消失平台_踩后消失再回来_上升托人()
    {
        Play.Scene();
        Host.Frames(30);
        消失平台 v = null;
        Host.Load(() =>
        {
            // The platform is 1.5 below the player and turns blue within 3 frames. Its sprite and
            // collider are off by frame 73 and back within 115 more.
            var g = At("平台", 0, false);
            g.transform.position += new Vector3(0, -1.5f, 0);
            g.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
            g.AddComponent<SpriteRenderer>();
            v = g.AddComponent<消失平台>();
            v.函数名 = "消失";
        });
        var sp = v.GetComponent<SpriteRenderer>();
        var col = v.GetComponent<BoxCollider2D>();
        Host.Frames(3);
        Assert.Equal(Color.blue, sp.color);
        Host.Frames(70);
        Assert.False(sp.enabled || col.enabled);
        Host.Frames(115);
        Assert.True(sp.enabled && col.enabled);
        float y = P.transform.position.y;
        // A 上升 zone on the player lifts the player more than 0.5 within 20 frames.
        Host.Load(() => { var g = At("升", 0, false); g.AddComponent<BoxCollider2D>().size = new Vector2(2, 6); g.AddComponent<上升>(); });
        Host.Frames(20);
        Assert.True(P.transform.position.y > y + 0.5f);
    }

    [Fact]
    public void 电梯_逼近目标后从起点补间()
    {
        Play.Scene();
        电梯 e = null;
        Transform 顶 = null;
        Host.Load(() =>
        {
            e = GameScene.Add<电梯>("电梯");
            e.ElevatorBody = GameScene.Obj("轿厢").transform;
            顶 = GameScene.Obj("顶", null, 0, 10).transform;
        });
        Host.Frame();
        // Called toward 顶 at y 10, the car is between 0.5 and 2 after 60 frames and back between 0
        // and 1 after 1125 more. It is between 8 and 9 after a further 160.
        e.CallElevator(顶);
        Host.Frames(60);
        Assert.InRange(e.ElevatorBody.position.y, 0.5f, 2);
        Host.Frames(1125);
        Assert.InRange(e.ElevatorBody.position.y, 0, 1);
        Host.Frames(160);
        Assert.InRange(e.ElevatorBody.position.y, 8, 9);
    }
}
