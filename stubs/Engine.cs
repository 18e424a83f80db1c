// Stand-in for the Unity engine's player loop and services: scenes and prefabs that the start
// registers, the frame (Awake, Start, FixedUpdate, Update, 2D triggers, end-of-frame destroys and
// scene loads), Time, Random, Application, PlayerPrefs (kept in a file), Debug, Resources and
// SceneManager. Engine is the host side that the start (example/) drives; the rest is what the
// game's scripts call. Only the members they use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time in one frame, before Time.timeScale.</summary>
        public const float FixedStep = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> destroyQueue = new HashSet<GameObject>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static string pendingScene;

        /// <summary>Exceptions thrown by the scripts; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>A new start of the player: no scene, time running, Random seeded.</summary>
        public static void Reset(int seed)
        {
            objects.Clear(); destroyQueue.Clear(); resources.Clear(); scenes.Clear(); contacts.Clear(); Errors.Clear();
            pendingScene = null;
            Time.timeScale = 1f;
            Random.rng = new System.Random(seed);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes an object tree out of the scene as a prefab, under a Resources name if given.</summary>
        public static GameObject Prefab(GameObject go, string resourceName = null)
        {
            foreach (GameObject o in Tree(go)) { o.isPrefab = true; objects.Remove(o); }
            if (resourceName != null) resources[resourceName] = go;
            return go;
        }

        /// <summary>Replaces the scene with a new build of the named one, then wakes its objects.</summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects) Kill(o);
            objects.Clear(); destroyQueue.Clear(); resources.Clear(); contacts.Clear();
            pendingScene = null;
            loading = true;
            try { scenes[name](); } finally { loading = false; }
            foreach (GameObject o in objects.ToList()) AwakeTree(o);
        }

        /// <summary>The scene's live objects, active or not.</summary>
        public static IEnumerable<GameObject> Scene => objects.Where(o => !o.destroyed);

        /// <summary>An active object of the scene by name.</summary>
        public static GameObject Find(string name) => Scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>A tap on a button: calls a public method, with its argument, on a named active object.</summary>
        public static bool Press(string objectName, string method, string arg = null)
        {
            GameObject go = Find(objectName);
            foreach (Component c in go?.components ?? new List<Component>())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                Call(c, m, ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType) });
                return true;
            }
            return false;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            List<GameObject> live = objects.ToList();
            foreach (GameObject go in live.Where(Runs))
            {
                foreach (Component c in go.components.ToList().Where(k => !k.started))
                {
                    c.started = true;
                    Send(c, "Start");
                }
                go.started = true;
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (GameObject go in live.Where(Runs))
                    foreach (Component c in go.components.ToList().Where(k => k.started))
                        if (Runs(go)) Send(c, message);
            Triggers();
            foreach (GameObject go in destroyQueue.ToList()) Kill(go);
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (pendingScene != null) Load(pendingScene);
        }

        static bool Runs(GameObject go) => !go.destroyed && go.activeInHierarchy;

        /// <summary>Enter once, Stay while they overlap, Exit when they part (exits first).</summary>
        static void Triggers()
        {
            List<Collider2D> cols = objects.Where(o => o.started && Runs(o))
                .SelectMany(o => o.components.OfType<Collider2D>()).OrderBy(c => c.Min.x).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count && cols[j].Min.x < cols[i].Max.x; j++)
                    if (cols[j].Min.y < cols[i].Max.y && cols[i].Min.y < cols[j].Max.y)
                        now.Add(cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]));
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Touch(p, "OnTriggerExit2D");
            foreach (var p in now) Touch(p, contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            contacts = now;
        }

        static void Touch((Collider2D a, Collider2D b) p, string message)
        {
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
            {
                GameObject go = self.gameObject;
                if (go.destroyed || destroyQueue.Contains(go) || (message != "OnTriggerExit2D" && destroyQueue.Contains(other.gameObject))) continue;
                foreach (Component c in go.components.ToList()) Send(c, message, other);
            }
        }

        static void Send(Component c, string message, Collider2D other = null)
        {
            Type t = c.GetType();
            if (!messages.TryGetValue((t, message), out MethodInfo m))
            {
                Type[] args = other is null && !message.StartsWith("OnTrigger") ? Type.EmptyTypes : new[] { typeof(Collider2D) };
                for (Type k = t; m == null && k != typeof(Component); k = k.BaseType)
                    m = k.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                messages[(t, message)] = m;
            }
            if (m != null) Call(c, m, other is null ? null : new object[] { other });
        }

        static void Call(Component c, MethodInfo m, object[] args)
        {
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.Error.WriteLine($"{c.GetType().Name}.{m.Name}: {e.InnerException}");
            }
        }

        /// <summary>Runs Awake on the not yet woken components of an active tree in the scene.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (loading || go.isPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList().Where(k => !k.awoken))
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));

        static void Kill(GameObject go)
        {
            foreach (GameObject o in Tree(go).ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
        }

        /// <summary>
        /// Copies a tree into the scene with every component's fields; a field that points into the
        /// copied tree (an object or a component) is pointed at the copy.
        /// </summary>
        internal static GameObject Copy(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyNode(source, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
                    }
            AwakeTree(root);
            return root;
        }

        static GameObject CopyNode(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(s.name) { tag = s.tag, layer = s.layer, activeSelf_ = s.activeSelf_ };
            map[s] = go;
            map[s.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = s.transform.localPosition;
            go.transform.localEulerAngles = s.transform.localEulerAngles;
            foreach (Component c in s.components)
            {
                Component k = c.CloneComponent();
                k.gameObject = go;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in s.transform.children.ToList()) CopyNode(child.gameObject, go.transform, map);
            return go;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        /// <summary>The fixed frame step times timeScale: 0 while paused.</summary>
        public static float deltaTime => Engine.FixedStep * timeScale;
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>The folder in the environment variable PERSISTENT_DATA_PATH, else one under the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    /// <summary>Integers by key, kept in playerprefs.txt in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;

        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    /// <summary>Unity's console: here, standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is rebuilt at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
