// Stand-in for the part of Unity that runs a player: the frame loop, the life-cycle messages found by
// reflection (Awake, OnEnable, Start, Update, OnDisable), Invoke, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Runtime
    {
        internal sealed class Pending
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float time;
            internal Pending(MonoBehaviour o, string m, float t) { owner = o; method = m; time = t; }
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> deferred = new List<Component>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;
        static string pendingScene;
        internal static readonly HashSet<string> reported = new HashSet<string>();

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b) behaviours.Add(b);
            if (building) { deferred.Add(c); return; }
            if (c is Behaviour be && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset) Wake(be);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (building || g.IsAsset) return;
            foreach (Transform t in g.transform.Tree(true).ToList())
            {
                if (!ReferenceEquals(t, g.transform) && !t.gameObject.active) continue;
                if (!ReferenceEquals(t, g.transform) && !Reachable(t, g.transform)) continue;
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList())
                {
                    if (nowActive) { if (!b.awoken) Wake(b); else if (b.enabled) Send(b, "OnEnable"); }
                    else
                    {
                        if (b.awoken && b.enabled) Send(b, "OnDisable");
                        coroutines.RemoveAll(c => ReferenceEquals(c.owner, b));
                    }
                }
            }
        }

        // a descendant is affected only if every object between it and the changed one is active itself
        static bool Reachable(Transform t, Transform top)
        {
            for (Transform p = t.parentT; !ReferenceEquals(p, top); p = p.parentT)
                if (!p.gameObject.active) return false;
            return true;
        }

        internal static void Forget(Component c)
        {
            if (c is Behaviour b) behaviours.Remove(b);
            invokes.RemoveAll(p => ReferenceEquals(p.owner, c));
            coroutines.RemoveAll(p => ReferenceEquals(p.owner, c));
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name, int args = 0)
        {
            if (methods.TryGetValue((type, name + args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name + args)] = m;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), message, args.Length);
            if (m != null) Call(c, m, args);
        }

        internal static object Call(Component c, string method)
        {
            MethodInfo m = Find(c.GetType(), method);
            if (m == null) { Report($"Trying to Invoke method: {c.GetType().Name}.{method} couldn't be called."); return null; }
            return Call(c, m, new object[0]);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                string where = inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
                Report($"{inner.GetType().Name}: {inner.Message} {where}");
                return null;
            }
        }

        /// <summary>Prints an error once for each host command, as a console would collapse repeats.</summary>
        internal static void Report(string line)
        {
            if (reported.Add(line)) Console.WriteLine(line);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            if (routine == null) return c;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report($"{e.GetType().Name}: {e.Message}"); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.waitFor = null;
            c.wakeTime = float.NegativeInfinity;
            // A yielded value matching none of these cases, null included, resumes on the next
            // frame; Unity resumes a WaitForEndOfFrame later in the same frame.
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.wakeTime = Time.time + w.seconds; break;
                case Coroutine other: c.waitFor = other; break;
                case IEnumerator inner: c.waitFor = StartCoroutine(c.owner, inner, null); break;
            }
        }

        internal static void RegisterScene(string name, Action build) => scenes[name] = build;

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Console.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        internal static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in roots.Where(r => !r.keep).ToList()) g.DestroyTree();
            Time.timeSinceLevelLoad = 0;
            Build(scenes[name]);
        }

        internal static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            List<Component> added = deferred.ToList();
            deferred.Clear();
            foreach (Behaviour b in added.OfType<Behaviour>())
                if (!b.destroyed && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset) Wake(b);
        }

        internal static void Frame()
        {
            // Every frame lasts a fixed sixtieth of a second times timeScale. At timeScale 0,
            // Time.time and WaitForSeconds stand still while unscaledTime still grows by 1/60.
            // Unity instead measures each frame's real duration.
            float dt = Time.timeScale / 60f;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.timeSinceLevelLoad += dt;
            Time.unscaledTime += 1 / 60f;
            foreach (Behaviour b in behaviours.ToList())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            // Only Start and Update are sent in a frame; unlike Unity, no FixedUpdate or
            // LateUpdate message is ever sent.
            foreach (Behaviour b in behaviours.ToList())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToList())
                if (invokes.Remove(p) && !p.owner.destroyed) Call(p.owner, p.method);
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && (c.waitFor == null ? c.wakeTime <= Time.time : c.waitFor.done)) Step(c);
            Input.EndFrame();
            LoadPendingScene();
        }

        internal static void Reset()
        {
            foreach (GameObject g in roots.ToList()) g.DestroyTree();
            roots.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            deferred.Clear();
            pendingScene = null;
            building = false;
            Time.Reset();
            Input.EndFrame();
            // Every reset seeds Random with 1, so runs repeat; Unity seeds it with a varying value
            // at startup.
            Random.InitState(1);
        }
    }
}
