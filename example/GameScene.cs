// The host's part that Unity's scene file plays: builds the objects the game's scripts look up by
// name, tag and field, with the real classes of src/, and wires their inspector fields.
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built scene in static fields, so the command reader and others can reach objects
/// directly. Each Build replaces all of them.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Set by BuildObjects. 延乔 is the first member of the player's team, the only one active at the
    /// start.
    /// </summary>
    public static GameObject Player, Enemy, 延乔, Slash, Ground;
    /// <summary>
    /// Maps names to objects made by Prefab. They stay outside the scene, so Commands.Find looks
    /// here when GameObject.Find fails. Build clears it, because Host.Reset does not.
    /// </summary>
    public static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    public static List<Item> Items;

    /// <summary>
    /// The parent is set before the position, so x and y are local to the parent. Without a parent
    /// they are the world position.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Each call makes a new object holding just this component under the given name. Each UI
    /// element built this way is a separate root, or a child when parent is given.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>A Button with an Image, as Unity's UI button.</summary>
    public static Button UIButton(string name)
    {
        var b = Add<Button>(name);
        b.gameObject.AddComponent<Image>();
        return b;
    }

    /// <summary>
    /// Marks the new object as a prefab through Host.Prefab and registers it. A second prefab of
    /// the same name replaces the first in the dictionary.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        var go = Host.Prefab(new GameObject(name));
        Prefabs[name] = go;
        return go;
    }

    /// <summary>
    /// The display name and the object name are the same string. The sprite and material are named
    /// after the item, and number defaults to 1.
    /// </summary>
    public static Item NewItem(int id, string name, int type, float number = 1)
    {
        var i = ScriptableObject.CreateInstance<Item>();
        i.name = name; i.物品名称 = name; i.物品ID = id; i.物品类型 = type; i.number = number;
        i.物品图片 = new Sprite(name); i.颜色 = new Material(name); i.物品描述 = name + "的描述";
        return i;
    }

    /// <summary>Builds the game's scene; Awake and OnEnable run at the end, as at a scene load.</summary>
    public static void Build()
    {
        // Reset first, so a second Build leaves only the new scene and drops old timers, input,
        // tweens and coroutines.
        Host.Reset();
        Prefabs.Clear();
        // BuildObjects runs with loading set. Awake and OnEnable reach the active root objects and
        // their children only after every field below is wired.
        Host.Load(BuildObjects);
    }

    static void BuildObjects()
    {
        // The list order matches the ids 0 to 3. Types are 1, 2, 3 and 0, and numbers are 1, 2, 3
        // and the default 1.
        Items = new List<Item> { NewItem(0, "木剑", 1, 1), NewItem(1, "铁剑", 2, 2), NewItem(2, "长枪", 3, 3), NewItem(3, "玉佩", 0) };
        // Only 铁剑 gets an element and a size. This same instance becomes every team member's
        // ZhuangBei below.
        Items[1].元素 = "红"; Items[1].size = 1.5f;

        Ground = Obj("Ground", null, -116.6f, -95f);
        // Layer 8 is the bit that movement.groud selects further down (1 << 8 = 256).
        Ground.layer = 8;
        Ground.AddComponent<BoxCollider2D>().size = new Vector2(60, 1);

        var camera = Obj("Main Camera", null, -116.6f, -90f);
        // The MainCamera tag lets Camera.main find this object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CinemachineImpulseSource>();
        camera.AddComponent<ShakeCamera>().KeepUpright = true;
        // "huan" is looked up by name in Commands.Status, which prints its fillAmount as the ring
        // value. It starts at 0.
        Add<Image>("huan").fillAmount = 0;
        Add<Animator>("Black");
        Add<Text>("Message").tag = "Message";
        var red = Add<Animator>("red").gameObject;
        var coinUI = Add<Text>("CoinUI");
        var healthSlider = Add<Slider>("HealthSlider");
        var buleSlider = Add<Slider>("BuleSlider");
        buleSlider.maxValue = 100;
        var juhe = UIButton("Juhe").gameObject;
        var 升级提示 = Obj("升级提示");
        var 升级所需 = Add<Text>("升级所需");
        // Index i of upgrades and sliders follows this order. The assignments inside the team loop
        // depend on it: index 0 is Red and index 5 is White.
        string[] elements = { "Red", "Gold", "Green", "Blue", "Purple", "White" };
        var upgrades = new Button[6];
        var sliders = new Slider[6];
        for (int i = 0; i < 6; i++)
        {
            upgrades[i] = UIButton("Upgrade" + elements[i]);
            sliders[i] = Add<Slider>(elements[i] + "Slider");
        }

        // The slash, kept out of the scene.
        Slash = Prefab("刀气");
        var hitbox = Slash.AddComponent<AttackHitbox>();
        hitbox.命中音效 = new[] { new AudioClip("命中1"), new AudioClip("命中2") };
        hitbox.pin = new AudioClip("拼刀");
        hitbox.打击 = Prefab("打击特效").transform;
        hitbox.弹刀特效 = Prefab("弹刀特效").transform;
        hitbox.可否拼刀 = true;
        Slash.AddComponent<SpriteRenderer>();
        var slashBox = Slash.AddComponent<BoxCollider2D>();
        // A 6 by 2 trigger, so it reports overlaps instead of blocking.
        slashBox.isTrigger = true;
        slashBox.size = new Vector2(6, 2);
        var effect = Obj("命中效果", Slash.transform);
        // The hit-effect child starts inactive.
        effect.SetActive(false);

        // The player.
        Player = Obj("Player", null, -116.6f, -93.4f);
        Player.tag = "Player";
        // Layer 10 is the bit of movement.NormalLayer (1 << 10 = 1024). DashLayer selects layer 9,
        // which no object built here uses.
        Player.layer = 10;
        var body = Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        Player.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        Player.AddComponent<LineRenderer>();
        Player.AddComponent<DistanceJoint2D>();
        var sound = Player.AddComponent<AudioSource>();
        sound.clip = new AudioClip("金币");
        // One unit below the player's origin. The misspelled name matches the PlayerMovement field
        // it is assigned to.
        var groundCheck = Obj("gruondCheck", Player.transform, 0, -1);
        var weapon = Obj("weapon", Player.transform);
        weapon.transform.localScale = new Vector3(1, 2.5f, 1);
        var weaponSprite = weapon.AddComponent<SpriteRenderer>();
        var text = Add<TextMesh>("TEXT", Player.transform);
        text.gameObject.SetActive(false);

        var movement = Player.AddComponent<PlayerMovement>();
        movement.groud = 1 << 8;
        movement.DashLayer = 1 << 9;
        movement.NormalLayer = 1 << 10;
        movement.gruondCheck = groundCheck.transform;
        movement.rightOffset = new Vector2(0.6f, 0);
        movement.leftOffset = new Vector2(-0.6f, 0);
        movement.collisionRadius = 0.3f;
        movement.CoinUI = coinUI;
        movement.weapon = weapon;
        movement.AS = sound;
        movement.二段跳 = true;
        // Each hold button is its own root object named Left, Right, Jump, Fire or Attack, so the
        // "hold" command can find it by name.
        movement.leftB = Add<ButttonE>("Left");
        movement.rightB = Add<ButttonE>("Right");
        movement.JumpButton = Add<ButttonE>("Jump");
        // Jump also carries a Button, so "click Jump" fires onClick instead of sending
        // OnMouseDown.
        movement.JumpButton.gameObject.AddComponent<Button>();
        movement.FireButton = Add<ButttonE>("Fire");

        var unit = Player.AddComponent<CombatUnit>();
        unit.Health = 80;
        unit.HealthSlider = healthSlider;
        unit.SpriteRenderer = Player.AddComponent<SpriteRenderer>();
        unit.red = red;

        var switcher = Player.AddComponent<切换角色>();
        switcher.队伍 = new GameObject[3];
        string[] names = { "延乔", "角色2", "角色3" };
        // Three members, each with its own Animator, AudioSource, 角色 and CharacterCombat. All of
        // them share the same UI buttons, sliders, weapon transform, Rigidbody2D and switcher.
        for (int i = 0; i < 3; i++)
        {
            var member = Obj(names[i], Player.transform);
            // Only member 0 is active, so only its components wake at load.
            member.SetActive(i == 0);
            member.AddComponent<Animator>();
            var memberSound = member.AddComponent<AudioSource>();
            var role = member.AddComponent<角色>();
            role.Health = role.MaxHealth = 80;
            // Every member refers to the same two Item instances, so a change to one item shows in
            // all three members.
            role.weapon = Items[0];
            role.ZhuangBei = Items[1];
            role.sprite = weaponSprite;
            var combat = member.AddComponent<CharacterCombat>();
            combat.Juhe = juhe;
            combat.upgradeRedButton = upgrades[0]; combat.upgradeGoldButton = upgrades[1]; combat.upgradeGreenButton = upgrades[2];
            combat.upgradeBlueButton = upgrades[3]; combat.upgradePurpleButton = upgrades[4]; combat.upgradeWhiteButton = upgrades[5];
            combat.redSlider = sliders[0]; combat.goldSlider = sliders[1]; combat.greenSlider = sliders[2];
            combat.blueSlider = sliders[3]; combat.purpleSlider = sliders[4]; combat.whiteSlider = sliders[5];
            combat.升级提示 = 升级提示;
            combat.升级所需 = 升级所需;
            combat.switcher = switcher;
            combat.selfTransform = weapon.transform;
            combat.body = body;
            combat.sfxSource = memberSound;
            switcher.队伍[i] = member;
        }
        延乔 = switcher.队伍[0];
        // The CombatUnit and, further down, attack both use the first member's Animator.
        unit.anim = 延乔.GetComponent<Animator>();
        // 角色体 is the same array as 队伍, not a copy.
        switcher.角色体 = switcher.队伍;
        switcher.peizhi = new string[3];
        switcher.skillIcons = new Button[7];
        // Seven skill icons, each a UI button carrying a jueawKa whose 动画 and sprite are both
        // named "技能" plus the index.
        for (int i = 0; i < 7; i++)
        {
            switcher.skillIcons[i] = UIButton("技能图标" + i);
            var card = switcher.skillIcons[i].gameObject.AddComponent<jueawKa>();
            card.动画 = "技能" + i;
            switcher.skillIcons[i].GetComponent<Image>().sprite = new Sprite("技能" + i);
        }
        switcher.slotButtons = new[] { UIButton("卡槽0"), UIButton("卡槽1"), UIButton("卡槽2") };
        switcher.技能按钮 = new[] { UIButton("技能按钮0"), UIButton("技能按钮1"), UIButton("技能按钮2") };
        switcher.BuleSlider = buleSlider;

        var attack = Player.AddComponent<attack>();
        attack.技能按钮 = UIButton("Skill1");
        attack.secondSkillButton = UIButton("Skill2");
        attack.swapButton = UIButton("Swap");
        attack.animator = 延乔.GetComponent<Animator>();
        attack.attackInput = Add<ButttonE>("Attack");

        // The id list shares the Items list itself, so it sees later changes to it.
        var list = ScriptableObject.CreateInstance<物品ID列表>();
        list.list = Items;
        Player.AddComponent<保存>().IdList = list;
        Player.AddComponent<背包储存>();

        // The maps and the start.
        var start = Add<开始>("开始");
        start.StartMode = 1;
        start.地图列表 = new GameObject[8];
        // Eight empty, active root objects named 地图0 to 地图7.
        for (int i = 0; i < 8; i++) start.地图列表[i] = Obj("地图" + i);

        // One enemy.
        Enemy = Obj("Enemy", null, -114f, -94f);
        Enemy.tag = "E";
        Enemy.AddComponent<Animator>();
        Enemy.AddComponent<Rigidbody2D>();
        Enemy.AddComponent<BoxCollider2D>();
        // The coin is a prefab tagged "JB". The enemy's CombatUnit is handed its transform with a
        // count of 3.
        var coin = Prefab("Coin");
        coin.tag = "JB";
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        var enemyUnit = Enemy.AddComponent<CombatUnit>();
        enemyUnit.Health = 30;
        enemyUnit.HealthSlider = Add<Slider>("EnemyHealth");
        enemyUnit.SpriteRenderer = Enemy.AddComponent<SpriteRenderer>();
        enemyUnit.Coin = coin.transform;
        enemyUnit.死亡特效 = Prefab("死亡特效").transform;
        enemyUnit.金币数量 = 3;
    }
}
