// Stand-in for Unity's small services (part of the engine stand-in): time, input set by the host for
// each frame, logging, in-memory PlayerPrefs, Random, the cursor, Resources and the attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Engine.Step;
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Escape, LeftShift, LeftControl, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        /// <summary>The host's part: what is held and how the mouse moves in the coming frame.</summary>
        public static void Set(IEnumerable<KeyCode> keys, float moveX, float moveY)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            mouseX = moveX;
            mouseY = moveY;
        }

        static KeyCode Code(string name) => Enum.Parse<KeyCode>(name, true);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);

        /// <summary>
        /// Horizontal and Vertical jump straight to -1, 0 or 1 from the keys, and any other name
        /// gives 0 here; Unity's default axes ease towards the key state over several frames, and
        /// Unity throws an ArgumentException for an axis that isn't set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0
        };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, kept in memory; Unity's PlayerPrefs also hold floats and strings and save
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        public static void InitState(int seed) => source = new System.Random(seed);
        /// <summary>The upper bound is excluded, as in Unity's int overload.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host's part: registers a prefab under its path; it takes no part in frames.</summary>
        public static void Add(string path, GameObject prefab)
        {
            Engine.MakeAsset(prefab);
            assets[path.Replace('\\', '/')] = prefab;
        }

        public static Object Load(string path) => assets.TryGetValue(path.Replace('\\', '/'), out var o) ? o : null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
