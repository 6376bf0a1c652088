// Stand-in for Unity's Application, Debug, Screen, PlayerPrefs, WWW, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>A folder the host sets: UNITY_PERSISTENT_DATA_PATH, else a per-user default.</summary>
        public static string persistentDataPath
        {
            get
            {
                // In Unity this folder is fixed per platform and cannot be set; this stub lets the
                // host set it and creates the folder on every read if it is missing.
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BilliardsTrickShot");
                }
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set
            {
                // Stand-in only: the host points the game at a folder.
                _persistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        /// <summary>The program's folder.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
    }

    public static class Debug
    {
        /// <summary>Stand-in only: everything logged, for the host and the tests.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Stand-in only: whether the log is printed to the console.</summary>
        public static bool Print = true;

        private static void Write(string text)
        {
            Messages.Add(text);
            if (Print)
            {
                Console.WriteLine(text);
            }
        }

        public static void Log(object message) => Write(Convert.ToString(message, CultureInfo.InvariantCulture));

        public static void LogError(object message) => Write("Error: " + message);

        public static void LogException(Exception exception) => Write("Exception: " + exception);
    }

    public static class Screen
    {
        /// <summary>Set by the host: the device's screen in pixels.</summary>
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Keeps its values in a file in the persistent folder.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                _values[line.Substring(0, eq)] = line.Substring(eq + 1);
                            }
                        }
                    }
                }
                return _values;
            }
        }

        /// <summary>Stand-in only: forgets the values in memory; the next read loads the file again.</summary>
        public static void Reload() => _values = null;

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Unlike Unity, which keeps changes in memory until Save or a normal quit, every set
            // here rewrites the whole file at once.
            Save();
        }

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key, int defaultValue = 0)
            => Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
    }

    /// <summary>Reads file:// and jar:file://FOLDER!/PATH at once; any other address fails (no network).</summary>
    public class WWW
    {
        /// <summary>
        /// Unlike Unity's WWW, which loads over later frames and reports failure through error,
        /// this reads the file in the constructor and is done at once. It has no error, so a
        /// missing file or any other address just gives an empty byte array.
        /// </summary>
        public WWW(string url)
        {
            string path = null;
            if (url.StartsWith("jar:file://", StringComparison.Ordinal) && url.Contains('!'))
            {
                int bang = url.IndexOf('!');
                path = url.Substring("jar:file://".Length, bang - "jar:file://".Length) + url.Substring(bang + 1);
            }
            else if (url.StartsWith("file://", StringComparison.Ordinal))
            {
                path = url.Substring("file://".Length);
            }
            if (path != null && File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                bytes = Array.Empty<byte>();
            }
            isDone = true;
        }

        public bool isDone { get; }
        public byte[] bytes { get; }
    }

    public class TextAsset : Object
    {
        public TextAsset()
        {
        }

        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Text from the Resources folder; any art is a blank placeholder named by its path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Folder, path)))
                    ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Folder, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
                    : null;
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            // Unity's Load returns null when no asset is at the path. Here any type but TextAsset
            // is created fresh, even through a non-public constructor, so such a load never fails
            // and each call gives a new object.
            var asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            asset.name = path;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }
}
