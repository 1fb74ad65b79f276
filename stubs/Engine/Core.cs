// Plain stand-in of the game engine (namespace UnityEngine): the object tree, the life cycle and the
// frame loop that the game's scripts rely on. Not the engine; it only lets the project's code run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { Loop.toDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? ((Component)o).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.persistent = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Loop.Clone(original); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            return Loop.objects.Where(g => g.activeInHierarchy && !g.destroyed)
                .SelectMany(g => g.comps).Where(t.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here, whereas Unity throws when a tag that is not defined
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool selfActive = true, inScene, persistent;
        internal List<Component> comps = new List<Component>();
        readonly Transform tr;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            inScene = !Loop.buildingPrefab;
            if (inScene) Loop.objects.Add(this);
            tr = new Transform { gameObject = this, awoken = true };
            comps.Add(tr);
        }

        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            comps.Add(c);
            Loop.Created(c);
            return c;
        }
        public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Loop.ActiveChanged(this, value);
        }

        /// <summary>
        /// A method that no script has is skipped silently here, while Unity's default SendMessage
        /// logs an error for a message without a receiver.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (var mb in comps.OfType<MonoBehaviour>().ToArray()) Loop.Call(mb, method, value);
        }

        /// <summary>
        /// A name containing '/' is compared whole here, unlike Unity, which reads it as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Loop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);
        }
        /// <summary>
        /// An undefined tag just finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Loop.objects.Where(g => g.tag == tag && g.activeInHierarchy && !g.destroyed).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var c in tr.children.ToArray())
                foreach (var g in c.gameObject.Tree()) yield return g;
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        internal bool awoken, started;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls no OnEnable or OnDisable, whereas Unity's enabled
        /// property calls them.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentTr;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTr; }
            set
            {
                var world = position;
                if (parentTr != null) parentTr.children.Remove(this);
                parentTr = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }
        public Vector3 position
        {
            // World position is the parent's position plus the local offset; parent rotation and
            // scale are ignored, though Unity applies both.
            get { return parentTr == null ? localPosition : parentTr.position + localPosition; }
            set { localPosition = parentTr == null ? value : value - parentTr.position; }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        /// <summary>
        /// Moves along world axes, whereas Unity's Translate(Vector3) moves along the object's own
        /// axes by default.
        /// </summary>
        public void Translate(Vector3 v) { position = position + v; }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
        internal WWW www;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(string method)
        {
            return StartCoroutine((IEnumerator)Loop.Find(GetType(), method, 0).Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            routines.Add(c);
            Loop.Advance(this, c);
            return c;
        }
        public void StopAllCoroutines() { routines.Clear(); }
        public void Invoke(string method, float delay) { Loop.invokes.Add(Tuple.Create(this, method, Time.time + delay)); }
    }

    /// <summary>The host's side of the stand-in: scenes, frames and printed lines.</summary>
    public static class Loop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static bool buildingPrefab;
        static readonly Stack<List<Component>> deferred = new Stack<List<Component>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene, pendingScene;
        public static bool Quit;
        public static int Frame;
        public static Action<string> Print = Console.WriteLine;

        /// <summary>Fresh state: no objects, time zero, PlayerPrefs read from the given file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (var g in objects) Kill(g, false);
            objects.Clear(); toDestroy.Clear(); invokes.Clear(); Input.held.Clear(); Input.down.Clear();
            LeanTween.tweens.Clear(); Holoville.HOTween.HOTween.tweens.Clear(); PathologicalGames.PoolManager.Pools.Clear();
            // Random gets a fixed seed of 1 here, so runs repeat; Unity's generator starts from a
            // different seed on each launch.
            Frame = 0; Scene = pendingScene = null; Quit = false; Random.rnd = new System.Random(1);
            PlayerPrefs.Open(prefsFile);
        }

        public static void Load(string scene)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.persistent).ToArray()) Kill(g, true);
            objects.RemoveAll(g => g.destroyed);
            Scene = scene;
            Print("[scene] " + scene);
            Build(Scenes[scene]);
        }

        /// <summary>Runs the builder; Awake waits until the whole of what it makes exists.</summary>
        public static void Build(Action build)
        {
            deferred.Push(new List<Component>());
            try { build(); }
            finally { foreach (var c in deferred.Pop()) Wake(c); }
        }

        /// <summary>Makes a prefab: objects outside the scene that Instantiate clones.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = false; }
        }

        public static void Step()
        {
            Frame++;
            foreach (var mb in Live(false)) if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in Live(true)) Call(mb, "FixedUpdate");
            Physics2D.Step();
            // No LateUpdate is ever called in this frame loop, unlike Unity, which calls it after
            // Update.
            foreach (var mb in Live(true)) Call(mb, "Update");
            foreach (var mb in Live(false))
                foreach (var c in mb.routines.ToArray())
                    if (c.frame < Frame && Time.time >= c.wakeAt - 0.0001f && mb.routines.Contains(c))
                    {
                        if (c.www != null) c.www.Wait();
                        Advance(mb, c);
                    }
            foreach (var i in invokes.Where(i => Time.time >= i.Item3 - 0.0001f).ToArray())
            {
                invokes.Remove(i);
                if (i.Item1 != null) Call(i.Item1, i.Item2);
            }
            LeanTween.Step();
            Holoville.HOTween.HOTween.Step();
            foreach (var o in toDestroy.ToArray())
                if (o is GameObject g) Kill(g, true);
                else if (o is Component c && c != null) { c.destroyed = true; c.gameObject.comps.Remove(c); }
            toDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
            Input.down.Clear();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
        }

        /// <summary>Enabled scripts on active objects; with onlyStarted, those whose Start has run.</summary>
        static IEnumerable<MonoBehaviour> Live(bool onlyStarted)
        {
            return objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.comps.OfType<MonoBehaviour>().ToArray())
                .Where(mb => mb.enabled && mb.awoken && !mb.destroyed && (mb.started || !onlyStarted));
        }

        static void Kill(GameObject root, bool disable)
        {
            if (disable && root.activeInHierarchy && !root.destroyed) Disable(root);
            foreach (var g in root.Tree().ToArray())
            {
                // Destroyed scripts get no OnDestroy call here; Unity calls OnDestroy on each of
                // them.
                g.destroyed = true;
                foreach (var c in g.comps) c.destroyed = true;
            }
            if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
        }

        internal static void Created(Component c)
        {
            if (!c.gameObject.inScene) return;
            // Unity calls Awake and OnEnable inside AddComponent; here, while a builder runs, they
            // wait until the builder finishes.
            if (deferred.Count > 0) deferred.Peek().Add(c); else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            if (!(c is MonoBehaviour mb)) return;
            Call(mb, "Awake");
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject root, bool active)
        {
            if (!active) { Disable(root); return; }
            foreach (var g in root.Tree().Where(g => g.activeInHierarchy).ToArray())
                foreach (var c in g.comps.ToArray())
                    if (!c.awoken) { if (deferred.Count == 0) Wake(c); }
                    else if (c is MonoBehaviour mb && mb.enabled) Call(mb, "OnEnable");
        }

        /// <summary>OnDisable for a root that was active and its children that were active under it.</summary>
        static void Disable(GameObject root)
        {
            foreach (var mb in root.comps.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.awoken) continue;
                mb.routines.Clear();
                if (mb.enabled) Call(mb, "OnDisable");
            }
            foreach (var child in root.transform.children.ToArray())
                if (child.gameObject.selfActive) Disable(child.gameObject);
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            var key = type.FullName + "." + name + "/" + args;
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length >= args
                        && x.GetParameters().Skip(args).All(p => p.IsOptional));
            return methods[key] = m;
        }

        /// <summary>Calls a message method if the script has it; an exception is printed, as the engine logs it.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return;
            var args = m.GetParameters().Select((p, i) => i == 0 && arg != null ? arg : p.DefaultValue).ToArray();
            Guard(() => m.Invoke(mb, args));
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
            }
        }

        internal static void Advance(MonoBehaviour mb, Coroutine c)
        {
            c.www = null;
            c.frame = Frame;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { mb.routines.Remove(c); return; }
            var y = c.routine.Current;
            c.wakeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            c.www = y as WWW;
        }

        /// <summary>Clones a tree; public fields are copied and references inside it point at the clone.</summary>
        internal static Object Clone(Object original)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Build(() =>
            {
                CloneTree(root, null, map).name = root.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component src && !(src is Transform))
                        foreach (var f in Fields(src.GetType()))
                            f.SetValue(pair.Value, Remap(f.GetValue(src), map));
            });
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, selfActive = g.selfActive };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.parentTr = parent;
            if (parent != null) parent.children.Add(copy.transform);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localScale = g.transform.localScale;
            copy.transform.localRotation = g.transform.localRotation;
            foreach (var c in g.comps.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (var child in g.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            // Only public fields are copied; Unity's Instantiate also copies private fields marked
            // SerializeField.
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // Generic lists get a new copy, but arrays and nested plain objects stay shared with
            // the original, whereas Unity copies serialized arrays and classes.
            if (v is IList list && !(v is Array) && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return v;
        }
    }
}
