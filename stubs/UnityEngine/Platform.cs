// Stand-in for the Unity engine and the phone (not the engine): Application, Screen, Input, Time,
// PlayerPrefs, Resources, Debug and WWW of the UnityEngine namespace. What would reach the phone is
// printed; the phone's language comes from LANG, PERSISTENT_DATA_PATH sets the app's data folder,
// OFFLINE (any value) makes internetReachability say NotReachable and SCREEN_SIZE (WIDTHxHEIGHT) sets
// the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Russian,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Application
    {
        /// <summary>
        /// Russian for a LANG that starts with "ru", English for any other.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        public static NetworkReachability internetReachability
        {
            get { return Environment.GetEnvironmentVariable("OFFLINE") == null ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static string identifier
        {
            get { return "com.example.lawn"; }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lawn");
                return Directory.CreateDirectory(path).FullName;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Host.quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;

        static readonly int[] size = (Environment.GetEnvironmentVariable("SCREEN_SIZE") ?? "720x1280").Split('x').Select(int.Parse).ToArray();

        public static int width { get { return size[0]; } }

        public static int height { get { return size[1]; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        /// <summary>
        /// In screen pixels; the player sets it.
        /// </summary>
        public static Vector3 mousePosition;
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
        }
    }

    /// <summary>
    /// Kept in a file in the app's data folder, so a restart sees the values.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string File
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith("i:") ? int.Parse(value.Substring(2)) : defaultValue;
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith("s:") ? value.Substring(2) : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:" + value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:" + value);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A prefab that the player registered under the path, else the sprite in Resources/PATH.png
        /// beside the program, else null.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (Host.prefabs.TryGetValue(path, out prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!System.IO.File.Exists(file)) return null;
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(System.IO.File.ReadAllBytes(file));
            texture.name = Path.GetFileName(path);
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR " + message);
        }
    }

    /// <summary>
    /// Does its GET in the constructor (through the http_proxy setting, if any); error is null on
    /// success and says what went wrong otherwise.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly byte[] bytes = new byte[0];
        public readonly string error;

        public WWW(string url)
        {
            try
            {
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(bytes);
                return texture;
            }
        }
    }
}
