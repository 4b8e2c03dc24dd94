// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject): hierarchy, activation, cloning and the life-cycle messages, run by Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    /// <summary>
    /// The header text is dropped here, while Unity's attribute keeps it in its header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";
        public virtual string name { get => objectName; set => objectName = value ?? ""; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Only a GameObject can be cloned here, because Cloner casts the original to one and any
        /// other Object, such as a component, throws. Unity instead clones a component's whole
        /// GameObject and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        /// <summary>
        /// Destruction happens at once here, while Unity waits until the current frame ends. A
        /// Transform is also removed here, where Unity refuses to destroy one.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g) g.DestroyTree();
            else if (o is Component c) c.gameObject.RemoveComponent(c);
            else o.destroyed = true;
        }
        /// <summary>
        /// Any object is kept here by marking the root of its tree, while Unity honours this only
        /// for root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o is Component c ? c.gameObject : o as GameObject;
            if (g) g.transform.root.gameObject.keep = true;
        }
    }

    /// <summary>Creates prefab assets: objects outside the scene, never updated, cloned by Instantiate.</summary>
    public static class Prefab
    {
        public static GameObject New(string name)
        {
            var g = new GameObject(name);
            Runtime.roots.Remove(g);
            g.asset = true;
            return g;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Runtime.roots.Add(this);
        }

        internal bool IsAsset => transform.root.gameObject.asset;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Runtime.ActivationChanged(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Runtime.ComponentAdded(c);
            return c;
        }
        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b && b.isActiveAndEnabled) Runtime.Send(b, "OnDisable");
            Runtime.Forget(c);
            components.Remove(c);
            c.destroyed = true;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject g in transform.Tree(includeInactive).Select(t => t.gameObject))
                foreach (Component c in g.components)
                    if (c is T t) return t;
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree(includeInactive).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        internal void DestroyTree()
        {
            if (activeInHierarchy) Runtime.ActivationChanged(this, false);
            foreach (Transform t in transform.Tree(true).ToList())
            {
                foreach (Component c in t.gameObject.components) { Runtime.Forget(c); c.destroyed = true; }
                t.gameObject.destroyed = true;
            }
            if (transform.parent is null) Runtime.roots.Remove(this);
            else transform.parent.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        internal void Attach(GameObject g) { owner = g; }
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (parentT is null) Runtime.roots.Remove(gameObject); else parentT.children.Remove(this);
            parentT = p;
            if (p is null) { if (!gameObject.asset) Runtime.roots.Add(gameObject); }
            else p.children.Add(this);
            if (worldPositionStays) position = world;
            if (before != gameObject.activeInHierarchy) Runtime.ActivationChanged(gameObject, !before);
        }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        internal IEnumerable<Transform> Tree(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy && !gameObject.IsAsset) yield break;
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Tree(includeInactive)) yield return t;
        }

        /// <summary>
        /// Position only adds up the parents' offsets; Unity also applies each parent's rotation
        /// and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT is null ? value : value - parentT.position;
        }
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public Quaternion rotation { get => new Quaternion { eulerAngles = localEulerAngles }; set => localEulerAngles = value.eulerAngles; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        /// <summary>
        /// Only the y and z angles count here, and the setter forces x to 0 and y to 0 or 180.
        /// Unity uses the full rotation both ways.
        /// </summary>
        public Vector3 right
        {
            get
            {
                double y = localEulerAngles.y * Math.PI / 180, z = localEulerAngles.z * Math.PI / 180;
                return new Vector3((float)(Math.Cos(z) * Math.Cos(y)), (float)Math.Sin(z), (float)(-Math.Cos(z) * Math.Sin(y)));
            }
            set
            {
                bool back = value.x < 0;
                float z = (float)(Math.Atan2(value.y, back ? -value.x : value.x) * 180 / Math.PI);
                localEulerAngles = new Vector3(0, back ? 180 : 0, z < 0 ? z + 360 : z);
            }
        }
        /// <summary>
        /// Like right, this ignores the x angle, unlike Unity.
        /// </summary>
        public Vector3 up
        {
            get
            {
                double y = localEulerAngles.y * Math.PI / 180, z = localEulerAngles.z * Math.PI / 180;
                return new Vector3((float)(-Math.Sin(z) * Math.Cos(y)), (float)Math.Cos(z), (float)(Math.Sin(z) * Math.Sin(y)));
            }
        }
        public string Path => parentT is null ? name : parentT.Path + "/" + name;
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool awoken, started;
        /// <summary>
        /// Enabled is fixed at true here, while Unity lets scripts set it.
        /// </summary>
        public bool enabled { get; } = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Runtime.invokes.Add(new Runtime.Pending(this, methodName, Time.time + time));
        public void CancelInvoke() => Runtime.invokes.RemoveAll(p => ReferenceEquals(p.owner, this));
        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            Runtime.StartCoroutine(this, (IEnumerator)Runtime.Call(this, methodName), methodName);
        public void StopCoroutine(string methodName) => Runtime.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.name == methodName);
        public void StopAllCoroutines() => Runtime.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this));
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only constructs the object; Unity's CreateInstance also sends it Awake and
        /// OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal float wakeTime;
        internal Coroutine waitFor;
        internal bool done;
    }

    /// <summary>Instantiate: copies a GameObject tree, its components and their serialised fields,
    /// pointing references inside the copy into the copy.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            bool defer = Runtime.building;
            Runtime.building = true;
            GameObject dst = CloneTree(src, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            dst.transform.SetParent(parent, false);
            Runtime.building = defer;
            foreach (var (s, d) in pairs) Runtime.ComponentAdded(d);
            return dst;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            // The copy keeps the source name, while Unity appends "(Clone)" to the top copied
            // object's name.
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localEulerAngles = src.transform.localEulerAngles;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(g);
                g.components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CloneTree(child.gameObject, map, pairs);
                Runtime.roots.Remove(cg);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    // Readonly fields also pass this filter and are copied. Unity does not
                    // serialise them, so its clones keep their own initial values.
                    if (t.Assembly != engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(Remap(e, map));
                    return nl;
            }
            Type type = v.GetType();
            if (type.IsValueType || !type.IsSerializable || type.Assembly == engine || type.Namespace?.StartsWith("System") == true) return v;
            object copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
