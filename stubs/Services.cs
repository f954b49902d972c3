/*
 * Stand-ins for Unity's services that the game scripts call: Debug, Random, Screen, Input (fed a
 * touch or a mouse release for one frame by the host), Resources (JSON tables beside the program,
 * prefabs registered by the host, blank sprites named after their path), PlayerPrefs (kept in the
 * file named by PLAYERPREFS_FILE, default playerprefs.txt) and SceneManager (builders registered
 * by the host run at the end of the frame).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random(1);
        internal static void Seed(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return min >= max ? min : generator.Next(min, max); }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Touch? touch;
        static bool mouseUp;

        /// <summary>Host: a finger at this screen point for the next frame.</summary>
        public static void SetTouch(Vector2 position) { touch = new Touch { position = position }; }
        /// <summary>Host: the mouse button is released in the next frame.</summary>
        public static void SetMouseUp() { mouseUp = true; }
        internal static void Clear() { touch = null; mouseUp = false; }

        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index) { return touch.Value; }
        public static bool GetMouseButtonUp(int button) { return mouseUp && button == 0; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host: an asset at this path; a built object becomes a prefab and leaves the scene.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                prefab.transform.SetParent(null);
                Engine.roots.Remove(prefab);
                prefab.isAsset = true;
            }
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        public static Object Load(string path, Type type)
        {
            return type == typeof(Sprite) ? new Sprite { name = path } : Load(path);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFile;

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
                if (file == loadedFile) return values;
                loadedFile = file;
                values.Clear();
                if (File.Exists(file))
                    foreach (string[] parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    {
                        string value = Uri.UnescapeDataString(parts[2]);
                        values[Uri.UnescapeDataString(parts[0])] = parts[1] == "i" ? int.Parse(value) : parts[1] == "f" ? (object)float.Parse(value, CultureInfo.InvariantCulture) : value;
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void Save()
        {
            Dictionary<string, object> current = Values;
            File.WriteAllLines(loadedFile, current.Select(p =>
                Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString())));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host: the builder that makes the scene of this name.</summary>
        public static void Register(string sceneName, Action builder) { Engine.sceneBuilders[sceneName] = builder; }

        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
