// Stand-in for Unity's player loop, Time, Input, PlayerPrefs, Debug and Application. The host
// (the example, the tests) builds objects inside Host.Load, then calls Host.Frame once a frame and
// presses keys through Input.Press / Input.Release. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool loading;
        internal static double time, realtime, fixedAcc;
        internal static int frameCount;
        internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour mb, string name, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        /// <summary>
        /// Every frame lasts exactly this long in unscaled time, whatever real time passes, unlike
        /// Unity, where deltaTime measures the last real frame.
        /// </summary>
        public const float FrameTime = 1f / 60;

        /// <summary>Builds scene objects: Awake and OnEnable run once build has set every field, as at a scene load.</summary>
        public static void Load(Action build)
        {
            bool was = loading;
            loading = true;
            try { build(); }
            finally { loading = was; }
            // Awake and OnEnable wait until build returns, unlike Unity's AddComponent, which
            // calls Awake at once on an active object. A nested Load leaves the waking to the
            // outermost call.
            if (!was) foreach (var go in GameObject.all.ToArray()) if (go.transform.parent == null && go.activeInHierarchy) Activate(go, true);
        }

        /// <summary>Keeps go out of the scene, as a prefab asset: no messages, no lookups; its clones enter the scene.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        /// <summary>Clears the scene, the clocks, input and every pending timer.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            GameObject.all.Clear(); destroys.Clear(); coroutines.Clear(); invokes.Clear();
            time = realtime = fixedAcc = 0; frameCount = 0; Time.timeScale = 1;
            Input.Clear(); Physics2D.contacts.Clear(); DG.Tweening.DOTween.tweens.Clear();
            SceneManagement.SceneManager.Reset(); Application.QuitRequested = false; Debug.Lines.Clear();
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            Time.unscaledDeltaTime = FrameTime;
            realtime += FrameTime;
            float scaled = FrameTime * Time.timeScale;
            time += scaled;
            Time.deltaTime = scaled;
            RunStarts();
            fixedAcc += scaled;
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = scaled;
            RunStarts();
            Broadcast("Update");
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => i.at <= time + 1e-6).ToArray())
            {
                invokes.Remove(inv);
                if (inv.mb != null) Send(inv.mb, inv.name, null);
            }
            DG.Tweening.DOTween.Tick(scaled);
            SceneManagement.SceneManager.Tick();
            Broadcast("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
            frameCount++;
        }

        static void RunStarts()
        {
            foreach (var go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                        {
                            mb.started = true;
                            Send(mb, "Start", null);
                        }
        }

        static void Broadcast(string message)
        {
            foreach (var go in GameObject.all.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                        Send(mb, message, null);
        }

        /// <summary>Sends a message to every MonoBehaviour of go, enabled or not, as physics and the host do.</summary>
        public static void Message(GameObject go, string message, object value)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Send(mb, message, value);
        }

        /// <summary>The method a message of that name reaches on type (any access, 0 or 1 parameter), or null.</summary>
        public static MethodInfo FindMethod(Type type, string name)
        {
            return Methods(type, name).FirstOrDefault();
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the method of that name (any access, 0 or 1 parameter); a coroutine is started.</summary>
        internal static bool Send(Behaviour b, string name, object value)
        {
            var all = Methods(b.GetType(), name);
            if (all.Length == 0) return false;
            var m = all.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? all[0];
            var ps = m.GetParameters();
            var args = ps.Length == 0 ? new object[0] : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                var r = m.Invoke(b, args);
                if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        internal static void Activate(GameObject go, bool onlyNew = false)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed || !go.activeInHierarchy) continue;
                if (!c.awoken) Wake(c);
                else if (c is Behaviour b && b.enabled && !onlyNew) Send(b, "OnEnable", null);
            }
            foreach (var child in go.transform.children.ToArray()) Activate(child.gameObject, onlyNew);
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            if (!(c is Behaviour b)) return;
            Send(b, "Awake", null);
            if (b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.awoken && b.enabled) Send(b, "OnDisable", null);
            foreach (var co in coroutines) if (co.owner.gameObject == go) co.done = true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy", null);
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                go.transform.parentValue?.children.Remove(go.transform);
                GameObject.all.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable", null);
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            foreach (var co in coroutines) if (co.owner.destroyed) co.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return time >= co.until - 1e-6;
                case WaitForSecondsRealtime _: return realtime >= co.until - 1e-6;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return frameCount >= co.frame;
            }
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                var e = co.stack.Peek();
                try
                {
                    if (!e.MoveNext())
                    {
                        co.stack.Pop();
                        if (co.stack.Count == 0) { co.done = true; return; }
                        continue;
                    }
                }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                co.wait = e.Current;
                switch (e.Current)
                {
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    case WaitForSeconds w: co.until = time + w.seconds; return;
                    case WaitForSecondsRealtime r: co.until = realtime + r.seconds; return;
                    case Coroutine other when other == null || other.done: co.wait = null; co.frame = frameCount + 1; return;
                    default: co.frame = frameCount + 1; return;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Host.FrameTime;
        public static float unscaledDeltaTime { get; internal set; } = Host.FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float time { get { return (float)Host.time; } }
    }

    /// <summary>
    /// Only these nine keys exist, unlike Unity's KeyCode. Parsing any other key name fails, and
    /// GetMouseButtonDown with a button other than 0 checks a value that has no name here.
    /// </summary>
    public enum KeyCode { Space, A, D, H, J, K, Q, W, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

        /// <summary>Host: holds the keys down from the next frame on; GetKeyDown is true in that frame only.</summary>
        public static void Press(params KeyCode[] keys) { foreach (var k in keys) if (held.Add(k)) down.Add(k); }
        public static void Release(params KeyCode[] keys) { foreach (var k in keys) { held.Remove(k); down.Remove(k); } }
        internal static void EndFrame()
        {
            down.Clear();
            touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
        }
        internal static void Clear() { held.Clear(); down.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }
    }

    /// <summary>Kept in one file: PLAYERPREFS_PATH, else ~/.config/Program/PlayerPrefs.txt. Read at first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "Program", "PlayerPrefs.txt") : p;
            }
        }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        var key = Uri.UnescapeDataString(p[1]);
                        var v = Uri.UnescapeDataString(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }
        /// <summary>Host: forgets what is in memory, so the next use reads the file again.</summary>
        public static void Reload() { values = null; }
        /// <summary>
        /// Nothing reaches the file unless Save is called, unlike Unity, which also writes its
        /// prefs when the application quits.
        /// </summary>
        public static void Save()
        {
            var path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
    }

    public static class Debug
    {
        /// <summary>Host: every line logged, in order.</summary>
        public static List<string> Lines = new List<string>();
        public static bool Echo = true;
        static void Write(string s) { Lines.Add(s); if (Echo) System.Console.WriteLine(s); }
        public static void Log(object message) { Write(message?.ToString() ?? "Null"); }
        public static void LogWarning(object message) { Write(message?.ToString()); }
        /// <summary>
        /// Errors and warnings are written as plain lines with no level, unlike Unity, which
        /// records them at their own log level.
        /// </summary>
        public static void LogError(object message) { Write(message?.ToString()); }
        public static void LogErrorFormat(string format, params object[] args) { Write(string.Format(format, args)); }
        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }
    public static class Application
    {
        /// <summary>Host: set by Quit; the host's loop ends on it.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>
        /// Only sets the flag the host loop reads, unlike Unity's Quit, which shuts the player
        /// down.
        /// </summary>
        public static void Quit() { QuitRequested = true; }
        /// <summary>
        /// Always false and always LinuxPlayer, whatever machine runs the code, unlike Unity, which
        /// reports the platform the player runs on.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }
}
