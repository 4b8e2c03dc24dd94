// Stand-in for the Unity player: loads the first scene, runs frames and takes commands from standard input,
// one a line: send TARGET METHOD [ARG...], key KEYCODE, wait SECONDS, show [TARGET], quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static bool quit;

        public static void Run(string firstScene)
        {
            Load(firstScene);
            string line;
            while (!quit && (line = Console.In.ReadLine()) != null) Execute(line);
        }

        /// <summary>Destroys every object and resets time and input; registered scenes and resources stay.</summary>
        public static void Reset()
        {
            Runtime.Reset();
            PlayerPrefs.Reload();
            quit = false;
        }

        public static void Load(string scene)
        {
            Runtime.LoadScene(scene);
            Runtime.LoadPendingScene();
            Runtime.Frame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !quit; i++) Runtime.Frame();
        }

        /// <summary>
        /// Time here moves in whole sixtieths of a second: wait 3.5 runs 210 frames and wait 0.001
        /// still runs one. In a real player, the number of frames in a span depends on its frame
        /// rate.
        /// </summary>
        public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds * 60)));

        public static void Execute(string line)
        {
            string[] words = Split(line);
            if (words.Length == 0) return;
            Runtime.reported.Clear();
            switch (words[0])
            {
                case "send" when words.Length >= 3: Send(words[1], words[2], words.Skip(3).ToArray()); Frames(1); break;
                case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode k): Input.Press(k); Frames(1); break;
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s): Wait(s); break;
                case "show": Console.Write(Show(words.Length > 1 ? words[1] : null)); Frames(1); break;
                case "quit": quit = true; break;
                default: Console.WriteLine($"unknown command: {line}"); break;
            }
        }

        // words are split on spaces; "double quotes" keep a name with spaces in one word
        static string[] Split(string line)
        {
            var words = new List<string>();
            var w = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == ' ' && !quoted) { if (any) words.Add(w.ToString()); w.Clear(); any = false; }
                else { w.Append(ch); any = true; }
            }
            if (any) words.Add(w.ToString());
            return words.ToArray();
        }

        static IEnumerable<GameObject> Active()
        {
            var queue = new Queue<Transform>(Runtime.roots.Where(r => r.activeInHierarchy).Select(r => r.transform));
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                yield return t.gameObject;
                foreach (Transform c in t.children.Where(c => c.gameObject.activeInHierarchy)) queue.Enqueue(c);
            }
        }

        /// <summary>An active GameObject by path ("Canvas/Menu"), by name, or by the type name of one of its components.</summary>
        public static GameObject Find(string target)
        {
            List<GameObject> active = Active().ToList();
            return active.FirstOrDefault(g => g.transform.Path == target || g.transform.Path.EndsWith("/" + target))
                ?? active.FirstOrDefault(g => g.name == target)
                ?? active.FirstOrDefault(g => g.components.Any(c => Names(c.GetType()).Contains(target)));
        }

        static IEnumerable<string> Names(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) yield return t.Name;
        }

        // What only a paid purchase hands over (IapControl.ProcessPurchase): no tap or event reaches it, nor the setters
        // of the game's own properties (MenuControl.Gold, Gem...); the engine's, such as a slider's value, stay settable.
        static readonly string[] paidOnly = { "MenuControl.EndIapVip1", "MenuControl.EndIapVip2", "MenuControl.EndIapVip3",
            "MenuControl.EndSaleGem1", "StaminaControl.changeStamina" };

        static bool PaidOnly(MethodInfo m) => paidOnly.Contains(m.DeclaringType.Name + "." + m.Name)
            || m.IsSpecialName && m.Name.StartsWith("set_") && m.DeclaringType.Assembly != typeof(Host).Assembly;

        static void Send(string target, string method, string[] args)
        {
            GameObject g = Find(target);
            if (g == null) { Console.WriteLine($"send: no active object {target}"); return; }
            var calls = g.components.ToList().Select(c => (target: (object)c, m: Method(c.GetType(), method, args.Length))).Where(p => p.m != null).ToList();
            // as a button's click does, SetActive reaches the object itself when none of its components has it
            if (calls.Count == 0 && method == "SetActive" && args.Length == 1) calls.Add((g, typeof(GameObject).GetMethod("SetActive")));
            if (calls.Count == 0) { Console.WriteLine($"send: {target} has no method {method} taking {args.Length} argument(s)"); return; }
            if (calls.Any(p => PaidOnly(p.m))) { Console.WriteLine($"send: {target} {method} is given only by a paid purchase"); return; }
            foreach (var (t, m) in calls)
            {
                object[] values;
                try { values = Convert(m.GetParameters(), args); }
                catch (Exception e) { Console.WriteLine($"send: {e.Message}"); return; }
                Runtime.Call(t, m, values);
            }
        }

        static MethodInfo Method(Type type, string name, int count)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToArray();
                MethodInfo exact = ms.FirstOrDefault(m => m.GetParameters().Length == count)
                    ?? ms.FirstOrDefault(m => m.GetParameters().Length > count && m.GetParameters().Skip(count).All(p => p.IsOptional));
                if (exact != null) return exact;
            }
            return null;
        }

        static object[] Convert(ParameterInfo[] ps, string[] args)
        {
            var values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i < args.Length ? Value(ps[i].ParameterType, args[i]) : ps[i].DefaultValue;
            return values;
        }

        static object Value(Type t, string s)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t.IsPrimitive) return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            GameObject g = Find(s);
            if (g == null) throw new ArgumentException($"no active object {s}");
            if (t == typeof(GameObject)) return g;
            if (t == typeof(Transform)) return g.transform;
            // This Collision carries only its gameObject; a Unity Collision also holds the
            // collider, contacts and relative velocity.
            if (t == typeof(Collision)) return new Collision { gameObject = g };
            return g.GetComponent(t) ?? throw new ArgumentException($"{s} has no {t.Name}");
        }

        /// <summary>The screen: each active object under the target, indented by depth, with what it shows.</summary>
        public static string Show(string target = null)
        {
            var sb = new StringBuilder();
            GameObject g = target == null ? null : Find(target);
            if (target != null && g == null) return $"show: no active object {target}\n";
            foreach (GameObject r in g == null ? Runtime.roots.Where(r => r.activeInHierarchy).ToList() : new List<GameObject> { g })
                Show(r.transform, 0, sb);
            return sb.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (Component c in t.gameObject.components)
            {
                switch (c)
                {
                    case Text x: sb.Append(" \"").Append(x.text).Append('"'); break;
                    case TextMeshProUGUI x: sb.Append(" \"").Append(x.text).Append('"'); break;
                    case Image x when x.fillAmount != 1: sb.Append(" fill=").Append(x.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case Slider x: sb.Append(" value=").Append(x.value.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case Toggle x: sb.Append(" isOn=").Append(x.isOn); break;
                    case Button x when !x.interactable: sb.Append(" [not interactable]"); break;
                }
            }
            sb.Append('\n');
            foreach (Transform c in t.children.ToList())
                if (c.gameObject.active) Show(c, depth + 1, sb);
        }
    }
}
