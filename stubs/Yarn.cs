// Stand-in for Yarn Spinner's Unity part (namespace Yarn.Unity): a DialogueRunner that reads nodes
// from a Yarn script text (title: and tags: headers, ---, lines, ===) and runs a node's lines:
// <<name args>> runs a command, {function("arg")} is replaced by a registered function's result, and
// other lines are logged. Nothing more of Yarn Spinner; not its code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;

namespace Yarn.Unity
{
    [AttributeUsage(AttributeTargets.Method)]
    public class YarnCommandAttribute : Attribute
    {
        public string Name { get; }
        public YarnCommandAttribute(string name) { Name = name; }
    }

    public class DialogueRunner : MonoBehaviour
    {
        public TextAsset yarnScript;
        public UnityEvent<string> onNodeStart = new UnityEvent<string>();
        public UnityEvent<string> onNodeComplete = new UnityEvent<string>();
        Dictionary<string, Action<string[]>> commands = new Dictionary<string, Action<string[]>>();
        Dictionary<string, Func<string, object>> functions = new Dictionary<string, Func<string, object>>();

        class Node { public string[] tags = new string[0]; public List<string> lines = new List<string>(); }

        Dictionary<string, Node> Nodes()
        {
            var nodes = new Dictionary<string, Node>();
            string title = null; Node node = new Node(); bool body = false;
            foreach (var raw in (yarnScript == null ? "" : yarnScript.text).Split('\n'))
            {
                var line = raw.Trim();
                if (line == "===") { if (title != null) nodes[title] = node; title = null; node = new Node(); body = false; }
                else if (line == "---") body = true;
                else if (body) { if (line.Length > 0) node.lines.Add(line); }
                else if (line.StartsWith("title:")) title = line.Substring(6).Trim();
                else if (line.StartsWith("tags:")) node.tags = line.Substring(5).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return nodes;
        }

        public void AddCommandHandler(string commandName, Action handler) { commands[commandName] = args => handler(); }
        public void AddFunction<T1, TResult>(string name, Func<T1, TResult> implementation)
        {
            functions[name] = a => implementation((T1)Convert.ChangeType(a, typeof(T1)));
        }
        public IEnumerable<string> GetTagsForNode(string nodeName) { return Nodes()[nodeName].tags; }

        /// <summary>
        /// Runs every line of the node synchronously inside this call and then raises
        /// onNodeComplete. Yarn Spinner's runner instead hands lines over frames to its dialogue
        /// views and waits on them.
        /// </summary>
        public void StartDialogue(string startNode)
        {
            var node = Nodes()[startNode];
            onNodeStart.Invoke(startNode);
            foreach (var line in node.lines)
            {
                var text = Regex.Replace(line, @"\{(\w+)\(""?([^"")]*)""?\)\}", m => functions[m.Groups[1].Value](m.Groups[2].Value).ToString());
                if (text.StartsWith("<<") && text.EndsWith(">>")) Command(text.Substring(2, text.Length - 4).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                else Debug.Log(text);
            }
            onNodeComplete.Invoke(startNode);
        }

        void Command(string[] words)
        {
            if (commands.TryGetValue(words[0], out var handler)) { handler(words.Skip(1).ToArray()); return; }
            var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            if (target != null)
                foreach (var mb in target.GetComponents<MonoBehaviour>())
                    foreach (var m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (m.GetCustomAttribute<YarnCommandAttribute>()?.Name == words[0])
                        {
                            var ps = m.GetParameters();
                            m.Invoke(mb, ps.Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType)).ToArray());
                            return;
                        }
            Debug.LogError("No command " + words[0]);
        }
    }
}
