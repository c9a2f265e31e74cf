// Stand-in for the Unity engine's player loop, scene loading, time, input, saved settings and math.
// The host (the example, the tests) builds a scene, as a scene file would, and calls Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The host's scenes in build order, and what builds scene n.
        public static string[] scenesInBuild = new string[0];
        public static Action<int> buildScene;
        public static int sceneAsked = -1;
        internal static AsyncOperation loading;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float wait;
        }

        /// <summary>
        /// One frame of the given seconds: Awake, Start once, Update, then coroutines and Invokes
        /// whose scaled wait is over, then a scene load that was asked for.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            Routine[] due = routines.ToArray();
            bool awoke = true;
            while (awoke)
            {
                awoke = false;
                foreach (MonoBehaviour behaviour in Live())
                    if (!behaviour.awoken) { behaviour.awoken = awoke = true; Call(behaviour, "Awake", null); }
            }
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.enabled && !behaviour.started) { behaviour.started = true; Call(behaviour, "Start", null); }
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.enabled && behaviour.started) Call(behaviour, "Update", null);
            foreach (Routine routine in due)
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait > 0 && !routine.owner.destroyed) continue;
                routines.Remove(routine);
                if (routine.owner.destroyed) continue;
                if (routine.method != null) Call(routine.owner, routine.method, null);
                else Run(routine);
            }
            // A load is ready at the end of one frame and replaces the scene at the end of the next.
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = 0.9f;
                else { loading.progress = 1; LoadScene(sceneAsked); }
            }
        }

        /// <summary>
        /// Ends the scene (every object not given to DontDestroyOnLoad) and builds scene index.
        /// </summary>
        public static void LoadScene(int index)
        {
            loading = null;
            foreach (GameObject o in objects.ToArray())
                if (o.transform.parent == null && !o.kept) Object.Destroy(o);
            Application.loadedLevel = index;
            buildScene(index);
        }

        // Input.GetKeyDown reads it in the next frame.
        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        /// <summary>
        /// A new run of the game: no objects, nothing saved, normal time.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            keysPressed.Clear();
            loading = null;
            sceneAsked = -1;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject o in objects.ToArray())
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
                    if (!behaviour.destroyed && o.activeInHierarchy) yield return behaviour;
        }

        internal static void Run(Routine routine)
        {
            if (!routine.steps.MoveNext()) return;
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.wait = wait == null ? 0 : wait.seconds;
            routines.Add(routine);
        }

        internal static bool Call(object target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public class AsyncOperation
    {
        public float progress;
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(string name)
        {
            // Unity's LoadLevel loads without handing back an AsyncOperation. This stub instead
            // goes through LoadLevelAsync and marks the load ready at once, so Engine.Step swaps
            // the scene at the end of the next frame. A name missing from scenesInBuild gives
            // index -1, which is passed on to buildScene.
            LoadLevelAsync(Array.IndexOf(Engine.scenesInBuild, name)).progress = 0.9f;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            Engine.sceneAsked = index;
            return Engine.loading = new AsyncOperation();
        }

        /// <summary>
        /// This stub only prints the address. Unity opens it in the system's browser or URL
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
        /// <summary>
        /// This stub only prints a line and the game keeps running. Unity's Application.Quit closes
        /// the player, and the editor ignores it.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application.Quit"); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
        /// <summary>
        /// Save does nothing in this stub. Unity writes the saved settings to disk, but here they
        /// last only in memory for the run.
        /// </summary>
        public static void Save() { }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        // Degrees, turned about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z)
        {
            double toHalfRadians = Math.PI / 360;
            float cx = (float)Math.Cos(x * toHalfRadians), sx = (float)Math.Sin(x * toHalfRadians);
            float cy = (float)Math.Cos(y * toHalfRadians), sy = (float)Math.Sin(y * toHalfRadians);
            float cz = (float)Math.Cos(z * toHalfRadians), sz = (float)Math.Sin(z * toHalfRadians);
            return new Quaternion {
                x = sx * cy * cz + cx * sy * sz,
                y = cx * sy * cz - sx * cy * sz,
                z = cx * cy * sz - sx * sy * cz,
                w = cx * cy * cz + sx * sy * sz
            };
        }

        // v + w t + q x t with t = 2 q x v; the all-zero default leaves v as it is.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 t = Cross(q, v);
            t = new Vector3(2 * t.x, 2 * t.y, 2 * t.z);
            Vector3 u = Cross(q, t);
            return new Vector3(v.x + q.w * t.x + u.x, v.y + q.w * t.y + u.y, v.z + q.w * t.z + u.z);
        }

        static Vector3 Cross(Quaternion q, Vector3 v)
        {
            return new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }
}
