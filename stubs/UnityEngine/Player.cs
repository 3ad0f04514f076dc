// Stand-in of the phone's touch input and of the engine's main loop: reads one command a line
// and runs frames after each (see README.md, "The player").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Player
    {
        const float CommandSeconds = 4f, StartSeconds = 6f;

        static Func<GameObject> currentScreen;

        /// <summary>Runs the app: start-up frames, then the commands until quit or the end of input.</summary>
        public static void Run(TextReader input, Func<GameObject> screen)
        {
            currentScreen = screen;
            RunFor(StartSeconds);
            string line;
            while (!Application.quitting && (line = input.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                try { Execute(line.Trim()); }
                catch (Exception e) { Console.Error.WriteLine("player: " + e.Message); }
                if (!Application.quitting) RunFor(CommandSeconds);
            }
            Scene.Broadcast("OnApplicationQuit");
            PlayerPrefs.Flush();
        }

        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && !Application.quitting)
            {
                Scene.WaitForRequests();
                Scene.Frame();
            }
        }

        static string Rest(string[] parts, int from) { return parts.Length > from ? parts[from] : ""; }

        static void Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2);
            string command = words[0], args = Rest(words, 1);
            string[] pathAndRest = args.Split(new[] { ' ' }, 2);
            string path = pathAndRest[0], rest = Rest(pathAndRest, 1);
            switch (command)
            {
                case "click": Click(Find(path)); break;
                case "type": Find(path).GetComponent<UIInput>().value = rest; break;
                case "toggle": Find(path).GetComponent<UIToggle>().value = bool.Parse(rest); break;
                case "select": Find(path).GetComponent<UIPopupList>().value = rest; break;
                case "scroll":
                    var panelObject = Find(path);
                    var panel = panelObject.GetComponent<UIPanel>();
                    panel.clipOffset = new Vector2(panel.clipOffset.x, float.Parse(rest, CultureInfo.InvariantCulture));
                    panelObject.GetComponent<UIScrollView>().onStoppedMoving?.Invoke();
                    break;
                case "send":
                    string[] methodAndArg = rest.Split(new[] { ' ' }, 2);
                    Find(path).SendMessage(methodAndArg[0], methodAndArg.Length > 1 ? methodAndArg[1] : null);
                    break;
                case "key":
                    if (path != "escape") throw new ArgumentException("only 'key escape' is known");
                    Scene.escapePressed = true;
                    break;
                case "gui": Scene.guiPressed = args; break;
                case "wait": RunFor(float.Parse(args, CultureInfo.InvariantCulture)); break;
                case "pause": Scene.Broadcast("OnApplicationPause", bool.Parse(args)); break;
                case "show": Show(args == "" ? currentScreen() : Find(path)); break;
                case "quit": Application.Quit(); break;
                default: throw new ArgumentException("unknown command " + command);
            }
        }

        /// <summary>A tap: OnClick() to the object's own scripts, then its UIButtonMessage.</summary>
        static void Click(GameObject target)
        {
            bool handled = false;
            foreach (var b in target.Behaviours())
            {
                if (!(b is UIButtonMessage) && Scene.HasMethod(b, "OnClick"))
                {
                    Scene.Call(b, "OnClick");
                    handled = true;
                }
            }
            var message = target.components.OfType<UIButtonMessage>().FirstOrDefault(m => !m.destroyed);
            if (message == null && !handled) message = target.AddComponent<UIButtonMessage>();
            if (message != null) message.Send();
        }

        /// <summary>Resolves a chain of names from a root object; "Name#N" is the N-th child of that name.</summary>
        public static GameObject Find(string path)
        {
            string[] segments = path.Split('/');
            Transform current = null;
            foreach (string segment in segments)
            {
                string name = segment;
                int index = -1, hash = segment.LastIndexOf('#');
                if (hash >= 0 && int.TryParse(segment.Substring(hash + 1), out int n)) { name = segment.Substring(0, hash); index = n; }
                IEnumerable<Transform> candidates = current == null
                    ? Scene.Roots.Select(g => g.transform)
                    : current.children.Where(c => !c.destroyed);
                var named = candidates.Where(c => c.gameObject.name == name).ToList();
                if (index >= 0)
                {
                    if (index >= named.Count) throw new ArgumentException("no object " + segment + " in " + path);
                    current = named[index];
                }
                else if (named.Count > 0) current = named[0];
                else if (current != null) current = current.FindChild(name);
                else throw new ArgumentException("no root object " + name);
            }
            return current.gameObject;
        }

        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var siblings = t.parent == null ? Scene.Roots.Select(g => g.transform).ToList() : t.parent.children;
                int k = siblings.Where(s => s.gameObject.name == t.gameObject.name).ToList().IndexOf(t);
                string name = t.gameObject.name;
                parts.Insert(0, name + (k > 0 || name == "" ? "#" + k : ""));
            }
            return string.Join("/", parts);
        }

        /// <summary>One line per active object that carries something visible.</summary>
        public static void Show(GameObject root)
        {
            if (root == null || !root.activeInHierarchy) return;
            var visible = new List<string>();
            foreach (var c in root.components)
            {
                switch (c)
                {
                    case UILabel label when label.text != "": visible.Add("\"" + label.text + "\""); break;
                    case UIInput input: visible.Add("input=\"" + input.value + "\""); break;
                    case UIToggle toggle: visible.Add("toggle=" + toggle.value); break;
                    case UIPopupList popup: visible.Add("popup=\"" + popup.value + "\" [" + string.Join("|", popup.items) + "]"); break;
                    case UISprite sprite when sprite.spriteName != "": visible.Add("sprite=" + sprite.spriteName); break;
                    case UITexture texture when texture.mainTexture != null: visible.Add("texture=" + texture.mainTexture); break;
                }
            }
            if (visible.Count > 0) Console.WriteLine(PathOf(root) + ": " + string.Join(" ", visible));
            foreach (var child in root.transform.children.ToList()) Show(child.gameObject);
        }
    }
}
