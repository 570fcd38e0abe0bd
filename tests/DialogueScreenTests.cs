/*
 * Runs xUnit scenarios for dialogue, tasks, HUD, scene loading, spawners, camera helpers and small
 * show/hide scripts. Each test builds objects inside a Host.Load or Bare lambda and captures them
 * in locals. It then advances time with Host.Frame or Host.Frames, feeds input through Play.Keys,
 * Input.touches or Host.Message, and checks texts, component states, Debug.Lines and spawned
 * objects. Bare starts from an empty host with PlayerPrefs wiped. Tests that call Play.Scene
 * instead add their objects to that scene and use its Player, Enemy and Ground.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Yarn.Unity;
using Yarn.Unity.Example;
using static GameScene;

public class DialogueScreenTests
{
    /// <summary>
    /// Resets the host and deletes every PlayerPrefs key before building, so the test sees only
    /// what build creates and no stored values from earlier tests.
    /// </summary>
    static void Bare(Action build) { Host.Reset(); PlayerPrefs.DeleteAll(); Host.Load(build); }
    /// <summary>
    /// Creates the hua text, the 对话 image and the N and hd buttons, and returns hd; the tests later
    /// fetch these by the same names through Play.Get or GameObject.Find.
    /// </summary>
    static Button Ui() { Add<Text>("hua"); Add<Image>("对话"); UIButton("N"); return UIButton("hd"); }
    /// <summary>
    /// One unit right of the player; tests move a speaker here to be in range, or nine units
    /// further right to be out of range.
    /// </summary>
    static Vector3 Near { get { return Player.transform.position + Vector3.right; } }

    [Fact]
    public void XML对话逐句说完后载入下一段()
    {
        Play.Scene();
        XML对话 d = null; int done = 0;
        var next = ScriptableObject.CreateInstance<Talkment>();
        next.内容 = new[] { "三" };
        Host.Load(() =>
        {
            Ui();
            d = Add<XML对话>("NPC");
            // Starting nine units past Near makes the first Space press do nothing, which the next
            // assert checks.
            d.transform.position = Near + Vector3.right * 9;
            d.content = new List<string> { "一", "二" }; d.isFace = true; d.nextDialogue = next;
            d.OnFinish.AddListener(() => done++);
        });
        Host.Frame();
        var box = Play.Get<Image>("对话"); var hua = Play.Get<Text>("hua");
        var m = Player.GetComponent<PlayerMovement>();
        Play.Keys(1, KeyCode.Space);
        Assert.False(box.enabled);
        // With the NPC moved next to the player, Space opens the box, and 30 frames pass before
        // the first line "一" is checked.
        d.transform.position = Near;
        Play.Keys(1, KeyCode.Space); Host.Frames(30);
        Assert.True(box.enabled); Assert.Equal("一", hua.text);
        // While the dialogue is open, the player's movement is off and its body is FreezeAll.
        // Closing it at 531 restores FreezeRotation.
        Assert.False(m.enabled); Assert.Equal(RigidbodyConstraints2D.FreezeAll, m.rigidbody.constraints);
        // The NPC is expected to face the player, with isFace set, as a localScale.x of -0.25.
        Assert.Equal(-0.25f, d.transform.localScale.x);
        // The hd button, not Space, advances to the second line here.
        Play.Get<Button>("hd").onClick.Invoke(); Host.Frames(10);
        Assert.Equal("二", hua.text);
        // Space after the last line closes the box and fires OnFinish once. It also replaces
        // content with nextDialogue's 内容, so the next talk at 534 shows "三".
        Play.Keys(1, KeyCode.Space);
        Assert.False(box.enabled); Assert.Equal(1, done); Assert.True(m.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, m.rigidbody.constraints);
        Assert.Equal(new[] { "三" }, d.content);
        Play.Keys(1, KeyCode.Space); Host.Frames(30);
        Assert.Equal("三", hua.text);
    }

    [Fact]
    public void 对话系统近处轮流显示各句()
    {
        Play.Scene();
        对话系统 s = null;
        Host.Load(() =>
        {
            s = Add<对话系统>("NPC");
            s.lines = new[] { "甲", "乙" };
            s.transform.position = Near + Vector3.right * 9;
            // duihua is wired to the hd button, so the test opens the dialogue through onClick,
            // while lines advance by Mouse0.
            Ui().onClick.AddListener(s.duihua);
        });
        Host.Frame();
        var box = GameObject.Find("对话");
        Play.Keys(1, KeyCode.Mouse0);
        Assert.False(box.activeSelf);
        s.transform.position = Near;
        var hd = Play.Get<Button>("hd"); var hua = Play.Get<Text>("hua");
        hd.onClick.Invoke();
        Host.Frames(40);
        // No "+" is logged yet after the first line shows.
        Assert.True(box.activeSelf); Assert.Equal("甲", hua.text); Assert.DoesNotContain("+", Debug.Lines);
        void 点(int n) { for (int i = 0; i < n; i++) Play.Keys(1, KeyCode.Mouse0); }
        点(2); Host.Frames(40);
        Assert.Equal("乙", hua.text);
        点(2);
        // Four Mouse0 presses after opening reach the second line and then close the box, leaving
        // exactly three "+" lines in the log.
        Assert.False(box.activeSelf); Assert.Equal(3, Debug.Lines.Count(l => l == "+"));
        // Extra clicks and button presses past the end must not log an IndexOutOfRange exception.
        hd.onClick.Invoke(); 点(3); hd.onClick.Invoke();
        Assert.DoesNotContain(Debug.Lines, l => l.StartsWith("IndexOutOfRange"));
    }

    [Fact]
    public void 时间轴对话停住等单指触摸()
    {
        Text t = null; PlayableDirector pd = null;
        Bare(() =>
        {
            t = Add<Text>("字幕");
            pd = Add<PlayableDirector>("导演");
            pd.gameObject.AddComponent<TouchResumer>();
            var a = ScriptableObject.CreateInstance<NewPlayableAsset>();
            // The Text is found through the exposed name "d", which SetReferenceValue binds and
            // ExposedReference.Resolve reads through the director. With IsStoped set, Play is
            // expected to write dialogStr and leave the director Paused.
            a.dialog.exposedName = "d"; a.dialogStr = "你好"; a.IsStoped = true; a.Director = pd;
            pd.playableAsset = a; pd.SetReferenceValue("d", t);
        });
        Host.Frame(); pd.Play();
        Assert.Equal("你好", t.text); Assert.Equal(PlayState.Paused, pd.state);
        var touch = new Touch { phase = TouchPhase.Began };
        // Two simultaneous Began touches must not resume the director; only a single touch does,
        // checked at 586.
        Input.touches = new[] { touch, touch }; Host.Frame();
        Assert.Equal(PlayState.Paused, pd.state);
        Input.touches = new[] { touch }; Host.Frame();
        Assert.Equal(PlayState.Playing, pd.state);
    }

    [Fact]
    public void 任务在目标消失后完成并换下一个()
    {
        Play.Scene();
        TaskManager tm = null; int r = 0;
        var t2 = ScriptableObject.CreateInstance<Task>(); t2.任务简述 = "找人";
        var t1 = ScriptableObject.CreateInstance<Task>();
        t1.PollMethodName = "击败敌人"; t1.下一个任务 = t2; t1.结果.AddListener(() => r++);
        Host.Load(() => { tm = Add<Text>("任务").gameObject.AddComponent<TaskManager>(); tm.CurrentTask = t1; });
        Host.Frame();
        // For 200 frames with the enemy alive, 结果 stays unfired.
        tm.StartTask(Enemy); Host.Frames(200);
        Assert.Equal(0, r);
        // Once the target is destroyed, 60 frames are enough to fire 结果 once, switch to t2 and
        // show the completion text. After 60 more, the text shows t2's 任务简述.
        UnityEngine.Object.Destroy(Enemy); Host.Frames(60);
        Assert.Equal(1, r); Assert.Same(t2, tm.CurrentTask); Assert.Equal("完成任务！", Play.Get<Text>("任务").text);
        Host.Frames(60);
        Assert.Equal("任务描述: 找人", Play.Get<Text>("任务").text);
        t2.PollMethodName = "击败敌人";
        // t2 has no 下一个任务, so once its target is gone CurrentTask becomes null. The last assert
        // pins that no NullReferenceException is logged on the way.
        tm.StartTask(GameScene.Ground); UnityEngine.Object.Destroy(GameScene.Ground); Host.Frames(200);
        Assert.Null(tm.CurrentTask); Assert.Equal("完成任务！", Play.Get<Text>("任务").text);
        Assert.DoesNotContain(Debug.Lines, l => l.StartsWith("NullReferenceException"));
    }

    [Fact]
    public void Yarn命令与访问记录()
    {
        DialogueRunner run = null; SpriteRenderer sam = null;
        Bare(() =>
        {
            run = Add<DialogueRunner>("Yarn");
            // Two nodes: Start carries the tags a and b, giving the "2 tags" log line, and Next
            // ends with <<quit>>.
            run.yarnScript = new TextAsset("title: Start\ntags: a b\n---\n<<setsprite Sam happy>>\n看过{visited(\"Start\")}\n===\ntitle: Next\n---\n<<setsprite Sam sad>>\n看过{visited(\"Start\")}\n<<quit>>\n===");
            run.gameObject.AddComponent<QuitGameCommand>();
            var v = run.gameObject.AddComponent<NodeVisitedTracker>();
            // dialogueRunner is a private field, so reflection sets it.
            typeof(NodeVisitedTracker).GetField("dialogueRunner", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(v, run);
            run.onNodeStart.AddListener(v.NodeStart); run.onNodeComplete.AddListener(v.NodeComplete);
            var sw = Add<SpriteSwitcher>("Sam");
            sw.sprites = new[] { new SpriteSwitcher.SpriteInfo { name = "happy", sprite = new Sprite("happy") } };
            sam = sw.GetComponent<SpriteRenderer>();
        });
        Host.Frame();
        // <<setsprite Sam happy>> is not a registered handler, so the stub's Command finds the Sam
        // object and calls its method marked with the setsprite YarnCommand, passing "happy".
        run.StartDialogue("Start");
        Assert.Equal("happy", sam.sprite.name); Assert.False(Application.QuitRequested);
        Assert.Contains("Starting the execution of node Start with 2 tags.", Debug.Lines);
        // The visited line runs before onNodeComplete for Start fires, so Start is still reported
        // as unvisited; in Next, it reports True.
        Assert.Contains("看过False", Debug.Lines);
        run.StartDialogue("Next");
        // "sad" is not in the sprites array, so the sprite stays happy and the error text is
        // logged.
        Assert.Contains("看过True", Debug.Lines); Assert.Contains("Can't find sprite named sad!", Debug.Lines);
        Assert.Equal("happy", sam.sprite.name); Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void HUD血条帧数分钟与控制台()
    {
        Play.Scene();
        // With HP stored as 20, the expected bar is a max of 100 and a text of "80". Time stored
        // as 2 gives the starting "2min".
        PlayerPrefs.SetInt("HP", 20); PlayerPrefs.SetInt("Time", 2);
        Slider s = null; Text hp = null, fps = null, min = null, con = null;
        Host.Load(() =>
        {
            s = Add<Slider>("血条"); hp = Add<Text>("血量");
            var hb = s.gameObject.AddComponent<HealthBar>(); hb.HealthText = hp; hb.TargetHealth = Player.GetComponent<CombatUnit>();
            fps = Add<Text>("FPS"); fps.gameObject.AddComponent<FPS>();
            min = Add<Text>("分钟"); min.gameObject.AddComponent<计时器>();
            con = Add<Text>("Console"); con.gameObject.AddComponent<Console>().message = "信息";
        });
        Host.Frame();
        Assert.Equal(100, s.maxValue); Assert.Equal("80", hp.text); Assert.Equal("2min", min.text); Assert.Equal("信息", con.text);
        Player.GetComponent<CombatUnit>().Health = 50;
        // The expected 帧数60 or 61, and the step from 2min to 3min over 3600 frames, fit a clock of
        // 60 frames per second. The new minute count is written back to PlayerPrefs.
        Host.Frames(3600);
        Assert.Equal("50", hp.text); Assert.Matches("^帧数6[01]$", fps.text);
        Assert.Equal("3min", min.text); Assert.Equal(3, PlayerPrefs.GetInt("Time"));
    }

    [Fact]
    public void 首次点击载入场景1加载器激活场景2()
    {
        SceneLoader l = null;
        Bare(() =>
        {
            Add<start>("开场");
            l = Add<SceneLoader>("加载"); l.slider = Add<Slider>("进度条"); l.progress = Add<Text>("百分比");
        });
        Host.Frame();
        // The first click makes scene 1 active at once, since the stub's LoadScene only switches
        // the index. The loader's slider is then partway, between 0.05 and 0.85.
        Play.Keys(1, KeyCode.Mouse0);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.InRange(l.slider.value, 0.05f, 0.85f); Assert.EndsWith(" %", l.progress.text);
        // Under SceneManager.Tick, progress climbs 0.1 a tick up to 0.9 and completes on the next
        // tick, so ten ticks finish the load. Twenty frames leave room for that.
        Host.Frames(20);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex); Assert.Equal("100 %", l.progress.text);
        // A second click must not load scene 1 again.
        Play.Keys(1, KeyCode.Mouse0);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void 谱子按时生成音符各一次()
    {
        Bare(() =>
        {
            var r = Add<读取器>("读取器");
            // The asserts fit each row as time, x, y and prefab index, with x and y scaled by 间隔.
            // For example, "0.5,1,2,0" gives 音符0 at (2,4) and "1,3,4,1" gives 音符1 at (6,8).
            r.谱子 = new TextAsset("0.5,1,2,0\r\n1,3,4,1\r\n"); r.间隔 = 2;
            r.音符序列表 = new[] { Prefab("音符0").transform, Prefab("音符1").transform };
            Prefabs["音符0"].tag = Prefabs["音符1"].tag = "Note";
        });
        Host.Frames(35);
        // After 35 frames, only the 0.5 row has spawned; the row at 1 follows by frame 95.
        Assert.Single(GameObject.FindGameObjectsWithTag("Note"));
        Assert.Equal(new Vector3(2, 4, 0), GameObject.Find("音符0(Clone)").transform.position);
        Host.Frames(60);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Note").Length);
        Assert.Equal(new Vector3(6, 8, 0), GameObject.Find("音符1(Clone)").transform.position);
    }

    [Fact]
    public void 试炼场每15秒刷一波()
    {
        Bare(() =>
        {
            var a = Add<试炼场>("试炼场"); a.transform.position = new Vector3(5, 0, 0);
            a.Prefabs = new[] { Prefab("怪").transform }; Prefabs["怪"].tag = "E";
        });
        // A wave every 15 seconds is 900 frames at 60 per second, so none exists at 890 and one
        // does by 910, at the spawner's position (5,0,0).
        Host.Frames(890);
        Assert.Empty(GameObject.FindGameObjectsWithTag("E"));
        Host.Frames(20);
        var wave = GameObject.FindGameObjectsWithTag("E");
        Assert.InRange(wave.Length, 1, 2); Assert.Equal(new Vector3(5, 0, 0), wave[0].transform.position);
        Host.Frames(900);
        // Another 900 frames add the second wave, whose size may vary from one to three.
        Assert.InRange(GameObject.FindGameObjectsWithTag("E").Length, wave.Length + 1, wave.Length + 3);
    }

    [Fact]
    public void 相机与跟随物()
    {
        CinemachineImpulseSource imp = null; Transform cam = null, bg = null, fol = null, bind = null, p = null; LineRenderer lr = null;
        Bare(() =>
        {
            var c = Obj("Main Camera"); cam = c.transform;
            imp = c.AddComponent<CinemachineImpulseSource>(); c.AddComponent<ShakeCamera>().KeepUpright = true;
            p = Obj("Player", null, 100, 3).transform; var f = c.AddComponent<CameraFollow>(); f.target = p; f.moveSpeed = 0.1f;
            var m = Add<MoveBackground>("背景"); m.speed = -60; m.PontoDeDestino = -10; m.PontoOriginal = 10; bg = m.transform;
            fol = Add<FollowPlayer>("跟随").transform;
            var b = Add<绑定位置>("绑定"); b.target = p; b.v3 = Vector3.up; bind = b.transform;
            var l = Add<连>("连"); l.StartPoint = p; l.EndPoint = bg; lr = l.gameObject.AddComponent<LineRenderer>();
        });
        Host.Frames(5);
        // After 5 frames, the camera has been shaken once, and it has moved between 0.5 and 1
        // toward the player.
        Assert.Equal(1, imp.impulses); Assert.InRange(cam.position.x, 0.5f, 1);
        // Speed -60 over 5 frames of 1/60 s moves the background from 0 to -5. Five more frames
        // reach PontoDeDestino -10, and it jumps back to PontoOriginal 10, checked at 735.
        Assert.Equal(-5, bg.position.x, 3); Assert.Equal(Vector3.zero, fol.position);
        Assert.Equal(new Vector3(100, 4, 1), bind.position);
        Assert.Equal(new[] { p.position, bg.position }, lr.positions); Assert.Equal(0.15f, lr.endWidth);
        // A 30-degree roll is expected to be undone within 5 frames because KeepUpright is set.
        cam.rotation = Quaternion.AngleAxis(30, Vector3.forward);
        Host.Frames(5);
        Assert.Equal(Quaternion.identity, cam.rotation); Assert.Equal(10, bg.position.x);
        Host.Frames(300);
        Assert.Equal(new Vector3(5.3f, 0, 0), cam.position); Assert.True(Vector3.Distance(fol.position, p.position) < 0.01f);
    }

    [Fact]
    public void 显示隐藏小件()
    {
        GameObject hide = null, gone = null, click = null, tog = null, hos = null, mob = null; SpriteRenderer sp = null, ct = null; UIanim ui = null;
        Bare(() =>
        {
            hide = Add<自动影藏>("影藏").gameObject; hide.GetComponent<自动影藏>().over = 0.5f;
            gone = Add<自动消失>("消失").gameObject;
            var c = Add<点击>("点击"); click = c.gameObject; c.TargetObject = tog = Obj("目标");
            hos = Add<HideOnStart>("开局藏").gameObject; mob = Add<MobileOnly>("手机").gameObject;
            var z = Add<遮挡隐藏>("遮挡"); z.col = Color.red; z.gameObject.AddComponent<BoxCollider2D>().isTrigger = true; sp = z.gameObject.AddComponent<SpriteRenderer>();
            // gravityScale 0 keeps the player at the origin, so its box stays overlapping the 遮挡
            // trigger box and the physics step reports a trigger contact with a body.
            var pl = Obj("Player"); pl.tag = "Player"; pl.AddComponent<Rigidbody2D>().gravityScale = 0; pl.AddComponent<BoxCollider2D>();
            ui = Add<UIanim>("面板"); ui.gameObject.AddComponent<Image>().color = new Color(1, 1, 1, 0);
            var t = Add<ColorTest>("混色"); t.colors = new[] { new Color(0.5f, 0, 0, 0.5f) }; ct = t.spriteRenderer = t.gameObject.AddComponent<SpriteRenderer>();
        });
        Host.Frame();
        // After one frame, HideOnStart has deactivated its object and the MobileOnly object is
        // destroyed. The blended color channels are pinned to three decimals.
        Assert.False(hos.activeSelf); Assert.True(mob == null); Assert.Equal(1.25f + 40 / 255f, ct.color.r, 3); Assert.Equal(1 + 40 / 255f, ct.color.g, 3);
        // Each OnMouseDown toggles the target, first off and then on.
        Host.Message(click, "OnMouseDown", null); Assert.False(tog.activeSelf);
        Host.Message(click, "OnMouseDown", null); Assert.True(tog.activeSelf);
        // FadeIn followed at once by Hide leaves the panel inactive, with alpha partway after 25
        // frames, then alpha 0 and scale zero after 60 more; Show brings its scale back to one.
        ui.FadeIn(); ui.Hide();
        Host.Frames(25);
        Assert.True(gone == null); Assert.True(hide.activeSelf); Assert.False(ui.gameObject.activeSelf);
        Assert.InRange(ui.GetComponent<Image>().color.a, 0.5f, 0.9f);
        Host.Frames(60);
        // By now, 自动影藏 has hidden its object after its 0.5 s delay, and the trigger overlap has
        // set the sprite to col.
        Assert.False(hide.activeSelf); Assert.Equal(Color.red, sp.color);
        Assert.Equal(0, ui.GetComponent<Image>().color.a, 3); Assert.Equal(Vector3.zero, ui.transform.localScale);
        ui.Show(); Host.Frames(20);
        Assert.Equal(Vector3.one, ui.transform.localScale);
    }

    [Fact]
    public void 方块贴图按键名尺寸取()
    {
        Texture2D main = new Texture2D("main"), top = new Texture2D("top"), f2 = new Texture2D("f2");
        var d = new GameObject("贴图").AddComponent<TextureDictionary>();
        d.partials = new[] { new PartialsGroup { blockName = "土", size128 = new BlockPartials { main = main, frame2 = f2 }, size32 = new BlockPartials { top = top } } };
        Assert.Same(main, d.GetPartial("土", TextureName.main));
        // Frame 2 maps to frame2 in the 128 group, which is used when no size is given. An unknown
        // block gives null, and frame number 5 is expected to give frame0.
        Assert.Same(f2, d.GetPartial("土", d.GetTextureFrameName(2)));
        Assert.Same(top, d.GetPartial("土", TextureName.top, TextureSize.x32));
        Assert.Null(d.GetPartial("石", TextureName.main));
        Assert.Equal(TextureName.frame0, d.GetTextureFrameName(5));
    }
}
