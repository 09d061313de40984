// Stand-in for Unity's player loop (part of the engine stand-in): plays frames, sends messages by
// name, runs coroutines, destroys objects and loads the scenes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        /// <summary>Builders of the scenes by build index, registered by the host.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame, loadIndex = -1;

        /// <summary>The live scene objects, for the host's show and where.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => g.activeInHierarchy);

        /// <summary>Ends everything: objects, time, input, prefs, assets, scenes and the network.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); doomed.Clear(); pending.Clear(); Scenes.Clear();
            frame = 0; loadIndex = -1;
            Time.time = 0;
            Input.Set(new KeyCode[0], 0, 0);
            PlayerPrefs.DeleteAll();
            Resources.assets.Clear();
            Physics.touching.Clear();
            Cursor.lockState = CursorLockMode.None;
            Photon.Pun.PhotonNetwork.Reset();
        }

        /// <summary>Runs a builder with every Awake held back until it is done.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            var woken = pending.ToArray();
            pending.Clear();
            foreach (var b in woken) Wake(b);
        }

        /// <summary>Takes a built object out of the world: a prefab or another asset.</summary>
        public static void MakeAsset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (var child in go.transform.children) MakeAsset(child.gameObject);
        }

        public static void Frame()
        {
            frame++;
            // Each frame advances exactly one 0.02 s step and runs FixedUpdate once. In Unity the
            // frame time varies, and FixedUpdate may run zero or several times in a frame.
            Time.time = frame * Step;
            Broadcast(null);
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach (var co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (!co.done && co.frame < frame && Time.time + 1e-4f >= co.resumeAt) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            EndFrame();
        }

        /// <summary>The end of a frame: due destroys, then a scene load.</summary>
        public static void EndFrame()
        {
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time + 1e-4f)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            if (loadIndex < 0) return;
            int index = loadIndex;
            loadIndex = -1;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Build(Scenes[index]);
            SceneManagement.SceneManager.Loaded(index);
        }

        internal static void Load(int index) => loadIndex = index;

        static void Broadcast(string message)
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour b && Live(b))
                    {
                        if (!b.started)
                        {
                            b.started = true;
                            Call(b, "Start");
                        }
                        if (message != null && Live(b)) Call(b, message);
                    }
        }

        internal static bool Live(Behaviour b) => !b.destroyed && b.awake && b.enabled && b.gameObject.activeInHierarchy;

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a method by name, as Unity sends a message; what it throws is printed.</summary>
        internal static object Call(Component target, string name, params object[] args) => Invoke(Find(target.GetType(), name), target, args);

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == args.Length ? args : null);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException);
                return null;
            }
        }

        internal static void Print(Exception e)
            => Console.WriteLine($"{e.GetType().Name}: {e.Message} in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name}");

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (building)
            {
                pending.Add(b);
                return;
            }
            if (b.awake || b.destroyed || b.gameObject.asset || !b.gameObject.activeInHierarchy) return;
            b.awake = true;
            Call(b, "Awake");
            if (Live(b)) Call(b, "OnEnable");
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
            => new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Tree(t.gameObject)));

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value) return;
            var behaviours = Tree(go).SelectMany(g => g.components).OfType<MonoBehaviour>().Select(b => (b, was: b.gameObject.activeInHierarchy)).ToArray();
            go.activeSelf = value;
            foreach (var (b, was) in behaviours)
            {
                bool now = b.gameObject.activeInHierarchy;
                if (was && !now)
                {
                    if (b.awake && b.enabled) Call(b, "OnDisable");
                    StopCoroutines(b, null);
                }
                else if (!was && now)
                {
                    if (!b.awake) Wake(b);
                    else if (b.enabled) Call(b, "OnEnable");
                }
            }
        }

        internal static GameObject Clone(GameObject src, Transform parent, (Vector3, Quaternion)? place)
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(src, parent, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (Copied(f)) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            if (place is (Vector3 position, Quaternion rotation))
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            foreach (var c in Tree(root).SelectMany(g => g.components).ToArray()) Wake(c);
            return root;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
            go.transform.SetParent(parent, false);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (var child in src.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        // Unity copies serialized fields: the engine's own state, public fields and [SerializeField].
        static bool Copied(FieldInfo f)
            => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.DeclaringType.Assembly == typeof(Engine).Assembly || f.IsPublic
                || f.IsDefined(typeof(SerializeField)));

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var to) ? to : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void DestroyLater(Object obj, float t) => doomed.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                objects.Remove(go);
                go.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    // OnDisable is sent but OnDestroy never is, unlike Unity, which also calls
                    // OnDestroy on scripts of destroyed objects that had been active.
                    if (Live(b)) Call(b, "OnDisable");
                    StopCoroutines(b, null);
                }
                c.destroyed = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { routine = routine, owner = owner, name = name };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.frame = frame;
            bool more = false;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Print(e); }
            if (!more) co.done = true;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
            // nested coroutine or WaitForEndOfFrame, resumes it on the next frame after Update,
            // whereas Unity would wait for the nested routine to finish or resume at the end of
            // the same frame.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Stops the owner's coroutines started under that name, or all of them for null.</summary>
        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && (name == null || co.name == name)) co.done = true;
        }
    }
}
