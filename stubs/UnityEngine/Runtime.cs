// Stand-in for Unity's runtime services: Debug, Time, Input, Screen, Resources (prefabs made on demand),
// PlayerPrefs, Application, yield instructions, and the components the game only names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message); }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape, Return, Space, Backspace }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; public int fingerId; }

    /// <summary>Keys are set by the host for one frame; there is no mouse or touch.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        /// <summary>The stand-in's own: the key is released during the next frame.</summary>
        public static void SetKeyUp(KeyCode key) { keysUp.Add(key); }
        internal static void EndFrame() { keysUp.Clear(); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        /// <summary>
        /// Mouse buttons always read as up and not held, the pointer stays at zero and there are no
        /// touches, unlike Unity, which reports the real mouse and touch input.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
    }

    public static class Screen
    {
        public static int width = 750, height = 1334;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public struct Ray { public Vector3 origin, direction; }
    public struct RaycastHit { public Vector3 point; }

    /// <summary>No scene is loaded, so there is nothing to hit.</summary>
    public static class Physics
    {
        /// <summary>
        /// Always misses and leaves hit at its default, whatever the ray, unlike Unity, which tests
        /// the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = default(RaycastHit); return false; }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Gives 0 for any names, unlike Unity, which sets the bit of each named layer.
        /// </summary>
        public static int GetMask(params string[] layerNames) { return 0; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Camera>()).FirstOrDefault(); } }
        /// <summary>
        /// The screen point is ignored: the ray starts at the camera and points along world
        /// forward, unlike Unity, which casts through the given point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = transform.position, direction = Vector3.forward }; }
    }

    public class BoxCollider : Component { public Vector3 size; }
    public class Rigidbody : Component { public Vector3 angularVelocity; }
    public class MeshRenderer : Component { }
    public class Animation : Behaviour { }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class Material : Object { public Color color = Color.white; }

    /// <summary>
    /// Prefabs and art are not shipped. A prefab load gives an asset named after the path's last segment, carrying the
    /// script of that class name; a sprite load gives a blank sprite; text assets are the files under Resources/.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (assets.TryGetValue(key, out var cached) && cached) return cached;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (type == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, last + ".*").FirstOrDefault() : null;
                if (file == null) return null;
                asset = new TextAsset { name = last, text = File.ReadAllText(file) };
            }
            else if (type == typeof(Sprite)) asset = new Sprite { name = last };
            else
            {
                // Any other path gives a new object, unlike Unity, which gives null for a path
                // with no asset.
                var go = new GameObject(last, true);
                Type script = typeof(Component).IsAssignableFrom(type) ? type : Prefabs.ScriptNamed(last);
                Component c = script != null ? go.AddComponent(script) : null;
                asset = type == typeof(GameObject) || type == typeof(Object) ? (Object)go : c;
            }
            assets[key] = asset;
            return asset;
        }
    }

    /// <summary>What the stand-in's prefabs hold.</summary>
    static class Prefabs
    {
        static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();

        internal static Type ScriptNamed(string name)
        {
            if (!scripts.TryGetValue(name, out var type))
                scripts[name] = type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);
            return type;
        }

        /// <summary>Engine, UI and NGUI component types (NGUI's carry AddComponentMenu), not the game's own scripts.</summary>
        static bool Fillable(Type t)
        {
            if (t == typeof(GameObject)) return true;
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && (t.Assembly == typeof(Object).Assembly || t.GetCustomAttribute<AddComponentMenu>() != null);
        }

        /// <summary>
        /// Each unset public field of a script whose type is a GameObject, an engine, UI or NGUI component or an array of
        /// those gets a fresh active child named after the field (two for an array, numbered), as the prefab would hold.
        /// </summary>
        internal static void FillFields(MonoBehaviour script)
        {
            if (Fillable(script.GetType())) return;
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(script) != null || f.DeclaringType.Assembly == typeof(Object).Assembly || RunTimeState.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                if (f.FieldType.IsArray && Fillable(f.FieldType.GetElementType()))
                {
                    var arr = Array.CreateInstance(f.FieldType.GetElementType(), 2);
                    for (int i = 0; i < 2; i++) arr.SetValue(Child(script, f.Name + i, f.FieldType.GetElementType()), i);
                    f.SetValue(script, arr);
                }
                else if (Fillable(f.FieldType)) f.SetValue(script, Child(script, f.Name, f.FieldType));
            }
        }

        /// <summary>Fields the scripts set themselves while running: the prefabs leave them empty.</summary>
        static readonly HashSet<string> RunTimeState = new HashSet<string> { "Main_v.currentWeapon" };

        static object Child(MonoBehaviour script, string name, Type type)
        {
            var go = new GameObject(name);
            go.transform.SetParent(script.transform, false);
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        /// <summary>
        /// Each write goes to the file at once, unlike Unity, which writes to disk on Save or on
        /// quitting.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void Save()
        {
            System.IO.File.WriteAllLines(File, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value ?? "")));
        }
    }

    public static class Application
    {
        /// <summary>From the setting PERSISTENT_DATA_PATH; by default "save" under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Only sets the flag that the host loop checks, whereas Unity ends the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quitRequested = true; }
        /// <summary>The battle scene is not written: the load is done at once.</summary>
        public static AsyncOperation LoadLevelAsync(int index) { return new AsyncOperation(); }
    }

    public class YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
