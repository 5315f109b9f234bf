// Stand-in for the Unity engine: the host's part, what Unity's player does and scripts cannot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static string pendingLoad;
        static string persistentDataPath;
        internal static bool building;
        internal static int frameCount, orderCounter;

        public static float FrameLength = 0.02f;
        public static int ScreenWidth = 1024, ScreenHeight = 768;
        public static bool InternetReachable = true;
        public static string SceneName { get; private set; }
        public static bool Quitted { get; internal set; }
        public static readonly List<string> LogLines = new List<string>();
        public static IReadOnlyList<GameObject> Objects => objects;

        public static string PersistentDataPath
        {
            get
            {
                if (persistentDataPath == null)
                {
                    persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-host-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(persistentDataPath);
                }
                return persistentDataPath;
            }
        }

        public static void Log(string line)
        {
            LogLines.Add(line);
            Console.WriteLine(line);
        }

        internal static void LogError(string where, Exception e) =>
            Log("error: " + where + ": " + e.GetType().Name + " " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        // Scenes in build order.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        internal static string SceneAt(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : null;
        internal static bool HasScene(string name) => scenes.Any(s => s.name == name);

        internal static void RequestLoad(string name)
        {
            if (HasScene(name)) pendingLoad = name;
            else Log("error: scene '" + name + "' is not in the build");
        }

        public static void LoadScene(string name)
        {
            Action build = scenes.FirstOrDefault(s => s.name == name).build;
            if (build == null) { Log("error: scene '" + name + "' is not in the build"); return; }
            Clear();
            SceneName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            Log("scene loaded " + name);
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) c.AwakeOnce();
        }

        static void Clear()
        {
            foreach (GameObject go in objects.ToList()) go.DestroyNow();
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            asyncLoads.Clear();
            pendingLoad = null;
            Physics.Clear();
        }

        // A GameObject that is an asset: out of the scene, never awakened or updated.
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        // Sets a serialized field (or property) of any access, as the inspector does.
        public static void Set(object target, string member, object value)
        {
            MemberInfo m = Member(target, member);
            if (m is FieldInfo f) f.SetValue(target, value);
            else ((PropertyInfo)m).SetValue(target, value);
        }

        public static T Get<T>(object target, string member)
        {
            MemberInfo m = Member(target, member);
            return (T)(m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target));
        }

        // The field, else the property, of that name, of any access, on the type or its bases.
        static MemberInfo Member(object target, string member)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                if (((MemberInfo)t.GetField(member, all) ?? t.GetProperty(member, all)) is MemberInfo m) return m;
            throw new MissingMemberException(target.GetType().Name, member);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameLength); i > 0 && !Quitted; i--) Step();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour b) => b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b)) b.Message(message);
        }

        // One frame, in the order of a Unity frame.
        public static void Step()
        {
            Time.deltaTime = FrameLength;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.awakened && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Message("Start");
                }
            // FixedUpdate runs exactly once a frame here, with Time.deltaTime at FrameLength,
            // unlike Unity, which runs it zero or more times a frame on its own fixed timestep.
            Send("FixedUpdate");
            Physics.Simulate();
            Physics.MouseMessages();
            EventSystems.BaseInputModule.ProcessAll();
            Send("Update");
            RunCoroutines(false);
            Send("LateUpdate");
            GUI.labels.Clear();
            GUI.color = Color.white;
            Send("OnGUI");
            RunCoroutines(true);
            foreach (var d in pendingDestroys.ToList())
                if (d.at <= Time.time + 1e-5f)
                {
                    pendingDestroys.Remove(d);
                    d.obj.DestroyNow();
                }
            if (pendingLoad != null) LoadScene(pendingLoad);
            foreach (AsyncOperation op in asyncLoads.ToList()) op.Advance();
            Application.TakeScreenshot();
            Input.EndFrame();
            Time.time += FrameLength;
            frameCount++;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (!co.owner.gameObject.activeInHierarchy || co.AtEndOfFrame != endOfFrame || !(endOfFrame || co.Ready)) continue;
                co.Advance();
                if (co.done) coroutines.Remove(co);
            }
        }

        // Input state.
        public static void Press(float x, float y) { Move(x, y); Input.SetButton(true); }
        public static void Move(float x, float y) => Input.mouse = new Vector3(x, y, 0);
        public static void Release() => Input.SetButton(false);
        public static void Touch(params Vector2[] points) => Input.SetTouches(points);
        public static void Lift() => Input.SetTouches(new Vector2[0]);
        public static void Key(KeyCode key, bool held) => Input.SetKey(key, held);
        public static void Axis(string name, float value) => Input.axes[name] = value;

        // A fresh world: no objects, no scenes, empty PlayerPrefs, time 0.
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            PlayerPrefs.values.Clear();
            Resources.cache.Clear();
            Input.Clear();
            GUI.labels.Clear();
            GUI.skin = new GUISkin();
            LogLines.Clear();
            SceneName = null;
            Quitted = false;
            Time.time = 0;
            frameCount = 0;
            FrameLength = 0.02f;
            ScreenWidth = 1024;
            ScreenHeight = 768;
            InternetReachable = true;
            persistentDataPath = null;
        }
    }
}
