// A plain stand-in for Unity's engine (UnityEngine), not Unity itself: sound, saved data, the
// application, UI and scenes, with only the members that the game's scripts call. Sound is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        /// <summary>
        /// For the host: a silent placeholder clip.
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// Prints a line for each clip it plays: the object, "#2" for its second source, and the clip.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Say(clip, loop ? " (loop)" : "");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Say(clip, "");
        }

        void Say(AudioClip played, string how)
        {
            int index = Array.IndexOf(GetComponents<AudioSource>(), this);
            Console.WriteLine("♪ " + gameObject.name + (index > 0 ? " #" + (index + 1) : "") + ": " + played.name + how);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            // Nothing is drawn here, so a trigger has no animation to start.
        }
    }

    /// <summary>
    /// Kept in a file beside the program, so they last between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key)
        {
            int value;
            int.TryParse(GetString(key), out value);
            return value;
        }

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Application
    {
        /// <summary>
        /// For the host: set by Quit; the host ends then.
        /// </summary>
        public static bool hasQuit;

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    /// <summary>
    /// Reads its URL's content at once; a file: URL.
    /// </summary>
    public class WWW
    {
        public string text;

        public WWW(string url)
        {
            text = File.ReadAllText(new Uri(url).LocalPath);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            /// <summary>
            /// For the host: a click.
            /// </summary>
            public void Invoke()
            {
                listeners.ForEach(listener => listener());
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        /// <summary>
        /// The scene's live objects.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.objects.Where(o => !o.destroyed).ToArray();
        }
    }

    /// <summary>
    /// A loaded scene replaces the old one at the end of the frame: the old scene's objects are
    /// destroyed, the new one is built by the host and starts, and its name is printed.
    /// </summary>
    public static class SceneManager
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active;
        static string next;

        /// <summary>
        /// For the host: how a scene is built, as the editor's scene file holds it.
        /// </summary>
        public static void Add(string name, Action build)
        {
            builders[name] = build;
        }

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        internal static void EndFrame()
        {
            if (next != null)
            {
                objects.ForEach(o => o.destroyed = true);
                active = next;
                next = null;
                Console.WriteLine("scene " + active);
                builders[active]();
            }
            objects.RemoveAll(o => o.destroyed);
        }
    }
}
