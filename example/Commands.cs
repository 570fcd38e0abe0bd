// The start: builds the game's scene, then reads one command a line from standard input, plays
// the frames (1/60 s each) and prints one status line after each command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public static void Main()
    {
        GameScene.Build();
        // One frame runs before the first status line, so every Start method has run and the first
        // fixed and Update steps are done before any command is read.
        Host.Frame();
        System.Console.WriteLine(Status());
        string line;
        // The loop ends at the end of input, on a "quit" line, or once a game script calls
        // Application.Quit, which sets QuitRequested.
        while (!Application.QuitRequested && (line = System.Console.ReadLine()) != null)
        {
            var command = line.Trim();
            if (command == "quit") break;
            if (command.Length == 0) continue;
            // Any failure in a command is printed as one "error:" line, and the status line still
            // follows. Failures include an unknown key or object name, a missing or non-numeric
            // count, or a missing component.
            try { Run(command); }
            catch (Exception e) { System.Console.WriteLine("error: " + e.Message); }
            System.Console.WriteLine(Status());
        }
    }

    /// <summary>Runs one command: KEY[+KEY] N, wait N, hold NAME N, click NAME, send NAME METHOD [ARG].</summary>
    public static void Run(string line)
    {
        // w[0] picks the command. A missing count or name throws IndexOutOfRangeException, which
        // Main reports.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait": Host.Frames(int.Parse(w[1])); break;
            case "hold":
                // A name without a ButttonE gives null here, and the next line throws. Otherwise
                // isDown stays true for exactly N frames, then goes false.
                var button = Find(w[1]).GetComponent<ButttonE>();
                button.OnPointerDown(null);
                Host.Frames(int.Parse(w[2]));
                button.OnPointerUp(null);
                break;
            case "click":
                var go = Find(w[1]);
                var b = go.GetComponent<Button>();
                // A UI Button fires its onClick listeners. Any other object gets OnMouseDown on
                // every MonoBehaviour, enabled or not, through Host.Message.
                if (b != null) b.onClick.Invoke(); else Host.Message(go, "OnMouseDown", null);
                Host.Frame();
                break;
            case "send":
                var target = Find(w[1]);
                // The fourth word, if there is one, is converted by Argument to the type the
                // method takes. With no fourth word the method is called with null.
                target.SendMessage(w[2], w.Length > 3 ? Argument(target, w[2], w[3]) : null);
                Host.Frame();
                break;
            default:
                // Key names are case-insensitive, and "+" presses several keys together. For
                // example, "a+space 30" holds A and Space for 30 frames, and GetKeyDown sees them
                // in the first of those frames only.
                var keys = w[0].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
                Input.Press(keys);
                Host.Frames(int.Parse(w[1]));
                Input.Release(keys);
                break;
        }
    }

    static GameObject Find(string name)
    {
        // Scene objects come first. Prefabs are not found by GameObject.Find, so a prefab is
        // reached through the names GameScene.Prefab registered.
        return GameObject.Find(name) ?? (GameScene.Prefabs.TryGetValue(name, out var p) ? p : throw new ArgumentException("no object " + name));
    }

    /// <summary>A number, or a scene or prefab object handed as the Transform or GameObject the method takes.</summary>
    static object Argument(GameObject target, string method, string arg)
    {
        // The parameter type comes from the first MonoBehaviour on the target that has a
        // one-parameter method of that name. Components without such a method are skipped.
        var type = target.GetComponents<MonoBehaviour>().Select(c => Host.FindMethod(c.GetType(), method)?.GetParameters())
            .Where(ps => ps != null && ps.Length == 1).Select(ps => ps[0].ParameterType).FirstOrDefault();
        if (type == typeof(Transform)) return Find(arg).transform;
        if (type == typeof(GameObject)) return Find(arg);
        // With no such method, or a string parameter, the word is passed as is. Otherwise it is
        // parsed as a float with invariant culture and converted. For example, "3.7" for an int
        // parameter becomes 4.
        return type == null || type == typeof(string) ? arg : Convert.ChangeType(float.Parse(arg, CultureInfo.InvariantCulture), type);
    }


    public static string Status()
    {
        var p = GameScene.Player;
        var unit = p.GetComponent<CombatUnit>();
        var enemy = GameScene.Enemy;
        // The enemy shows as "gone", with an empty tag, once GameScene.Enemy compares equal to
        // null. Otherwise its CombatUnit health and its tag are shown.
        return string.Format(CultureInfo.InvariantCulture, "player {0} health {1} coins {2} ring {3:0.00} bule {4} enemy {5} {6}",
            p.transform.position, unit.Health, p.GetComponent<PlayerMovement>().coin, GameObject.Find("huan").GetComponent<Image>().fillAmount,
            p.GetComponent<切换角色>().bule, enemy == null ? "gone" : enemy.GetComponent<CombatUnit>().Health.ToString(CultureInfo.InvariantCulture), enemy == null ? "" : enemy.tag);
    }
}
