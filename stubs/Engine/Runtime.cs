// Stand-in for UnityEngine's Time, Input, PlayerPrefs (in memory), Application, Debug, Resources and
// SceneManager (no Unity here): what the Host's frames and registrations feed them.
using System;
using System.Collections.Generic;
using System.IO;
using EngineStandIn;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        C,
        V,
        Escape
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Host.buttons.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is always true, unlike Unity, where it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static string loadedLevelName
        {
            get { return Host.sceneName; }
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (Host.assets.TryGetValue(path, out asset))
            {
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            string key = path + ":" + type.Name;
            if (cache.TryGetValue(key, out asset))
            {
                return asset;
            }
            // Assets are read at load time from a Resources folder beside the running program,
            // unlike Unity, which loads them from the built player; the first file found with the
            // requested name and any extension is used.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
            {
                return null;
            }
            string name = Path.GetFileName(path);
            string extension = Path.GetExtension(files[0]).ToLowerInvariant();
            // Only the image's size is taken from the file and no pixels are loaded, unlike a
            // Unity texture, which holds the image data.
            if (extension == ".png" || extension == ".jpg")
            {
                byte[] bytes = File.ReadAllBytes(files[0]);
                int width = bytes.Length > 24 ? bytes[18] << 8 | bytes[19] : 1;
                int height = bytes.Length > 24 ? bytes[22] << 8 | bytes[23] : 1;
                Texture2D texture = new Texture2D(width, height);
                texture.name = name;
                if (type == typeof(Sprite))
                {
                    Sprite sprite = new Sprite();
                    sprite.name = name;
                    sprite.texture = texture;
                    asset = sprite;
                }
                else
                {
                    asset = texture;
                }
            }
            else
            {
                TextAsset text = new TextAsset();
                text.name = name;
                text.text = File.ReadAllText(files[0]);
                asset = text;
            }
            if (!type.IsInstanceOfType(asset))
            {
                return null;
            }
            cache[key] = asset;
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            Scene scene = new Scene();
            scene.name = Host.sceneName;
            return scene;
        }
    }
}
