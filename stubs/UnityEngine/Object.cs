// Stand-in for the Unity engine: objects, game objects, components and their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: each game object keeps its Transform first and then its other
    /// components, Instantiate copies a tree and awakens it, Destroy queues objects on the host,
    /// and MonoBehaviour messages and coroutines are found by reflection and stepped by the host.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Only one required type is held; Unity's RequireComponent also has constructors for two
        /// and three types, stored in m_Type1 and m_Type2.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    /// <summary>
    /// The bounds are dropped here, while Unity's RangeAttribute keeps them in public min and max
    /// fields.
    /// </summary>
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public enum Space { World, Self }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Instantiate<Object>(original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate<Object>(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = original is Component c ? c.gameObject : (GameObject)(Object)original;
            return Copy(original, root.transform.position, root.transform.rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, position, rotation);

        // Copies the original's tree into the scene; fields pointing into that tree point at the copies.
        static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(root, null, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in map.Values)
                if (o is Component comp) RemapFields(comp, map);
            if (!Host.building) copy.AwakeTree();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            Transform st = source.transform;
            Transform t = st is RectTransform ? go.AddComponent<RectTransform>() : go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr) { ((RectTransform)t).anchoredPosition = sr.anchoredPosition; ((RectTransform)t).sizeDelta = sr.sizeDelta; }
            if (parent != null) t.SetParent(parent, false);
            map[st] = t;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseCloneComponent();
                clone.go = go;
                clone.ResetEngineState();
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in st.children.ToList()) CopyTree(child.gameObject, t, map);
            return go;
        }

        static void RemapFields(Component comp, Dictionary<Object, Object> map)
        {
            for (Type type = comp.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "go") continue;
                    object v = f.GetValue(comp);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) arr.SetValue(m, i);
                        f.SetValue(comp, arr);
                    }
                }
        }

        internal object MemberwiseCloneComponent() => MemberwiseClone();

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            Host.pendingDestroys.Add((obj, Time.time + t));
        }

        internal virtual void DestroyNow() { destroyed = true; }
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        internal int order = ++Host.orderCounter;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            this.components.Add(new Transform { go = this });
            Host.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (activeInHierarchy && !Host.building) AwakeTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform rt) return rt;
                var rect = new RectTransform { go = this };
                rect.TakeOver(transform);
                components[0] = rect;
                return rect;
            }
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (!Host.building && !asset && activeInHierarchy) c.AwakeOnce();
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent(typeof(T)) is T found) return found;
            return default;
        }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            if (GetComponent(typeof(T)) is T found) return found;
            foreach (Transform child in transform.children)
                if (child.gameObject.GetComponentInChildren<T>() is T f && f != null) return f;
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, false);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, true);
        /// <summary>
        /// Components are reached even when the object is inactive, whereas Unity sends no messages
        /// to inactive objects.
        /// </summary>
        void SendMessage(string methodName, object value, bool hasArg)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                received |= b.Message(methodName, value, hasArg);
            if (!received) Host.Log("error: SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// The name must match exactly here; Unity's GameObject.Find also reads a name containing
        /// '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// Any tag string is accepted here, while Unity throws a UnityException for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // Awakens every component not yet awakened, of this object and its active children.
        internal void AwakeTree()
        {
            if (!activeInHierarchy || asset) return;
            foreach (Component c in components.ToList()) c.AwakeOnce();
            foreach (Transform child in transform.children.ToList()) child.gameObject.AwakeTree();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            transform.parent?.children.Remove(transform);
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awakened;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public new string name { get => go.name; set => go.name = value; }
        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        internal void AwakeOnce()
        {
            if (awakened || destroyed) return;
            awakened = true;
            OnEngineAwake();
        }
        internal virtual void OnEngineAwake() { }
        internal virtual void ResetEngineState() { awakened = false; destroyed = false; }

        internal override void DestroyNow()
        {
            // A Transform is removed like any other component here, while Unity refuses to destroy
            // a Transform and logs an error.
            destroyed = true;
            go.components.Remove(this);
        }
        public override string ToString() => go.name + " (" + GetType().Name + ")";
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // The message's method: the most derived declaration of that name, of any access, taking one parameter
        // when there is an argument and none when there is not, else the other.
        internal static MethodInfo FindMessage(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
            var all = new List<MethodInfo>();
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1));
            found = all.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? all.FirstOrDefault();
            return methods[(type, name, hasArg)] = found;
        }

        internal bool Message(string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMessage(GetType(), name, hasArg);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasArg ? ConvertArg(arg, ps[0].ParameterType) : null };
            // As in Unity, an exception in a script is logged and the frame goes on.
            try
            {
                if (m.Invoke(this, args) is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Host.LogError(GetType().Name + "." + name, e.InnerException);
            }
            return true;
        }

        static object ConvertArg(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            return Convert.ChangeType(arg, type);
        }

        internal override void OnEngineAwake() => Message("Awake");
        internal override void ResetEngineState() { base.ResetEngineState(); started = false; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            co.Advance();
            if (!co.done) Host.coroutines.Add(co);
            return co;
        }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object waiting;
        float resumeAt;
        int yieldedFrame;

        internal void Advance()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { done = true; Host.LogError(owner.GetType().Name + " coroutine", e); }
            waiting = done ? null : routine.Current;
            yieldedFrame = Host.frameCount;
            if (waiting is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        internal bool AtEndOfFrame => waiting is WaitForEndOfFrame;

        internal bool Ready => waiting switch
        {
            WaitForSeconds _ => Time.time >= resumeAt - 1e-5f,
            WaitForEndOfFrame _ => false,
            AsyncOperation op => op.isDone,
            WWW www => www.isDone,
            Coroutine co => co.done,
            _ => Host.frameCount > yieldedFrame,
        };
    }
}
