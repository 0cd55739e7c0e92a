// Stand-in for the Unity engine, which does not run here: only the members that the game's
// scripts call, plus what the example host needs to build a scene and run its frames. Nothing is
// drawn: Resources gives blank placeholder sprites named after their paths, and a screen capture
// is a blank image.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The scene is never unloaded here, so nothing needs keeping across loads; a missing
        // target is refused, as by the engine.
        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null)
                throw new ArgumentNullException("target");
        }
    }

    public class GameObject : Object
    {
        // Every object of the scene, in the order it was made; the host runs them in this order.
        public static readonly List<GameObject> All = new List<GameObject>();

        readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public int layer;
        bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (component is T)
                    found.Add((T)component);
            return found.ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // Like the engine's, it sees only objects that are active in the hierarchy.
        public static GameObject Find(string name)
        {
            return All.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    // The clips are blank: a source that does not loop is done as soon as it starts.
    public class AudioSource : Component
    {
        public bool loop;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = loop;
            Console.WriteLine("sound: " + gameObject.name + " plays" + (mute ? ", muted" : ""));
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return new Coroutine(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A coroutine runs at once up to its first yield, then goes on once its wait is over, after the
    // frame's Updates.
    public class Coroutine
    {
        public static readonly List<Coroutine> Running = new List<Coroutine>();

        readonly IEnumerator routine;
        float resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            if (MoveNext())
                Running.Add(this);
        }

        bool MoveNext()
        {
            if (!routine.MoveNext())
                return false;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }

        // The host calls this once a frame.
        public static void ResumeDue()
        {
            foreach (Coroutine coroutine in Running.ToArray())
                if (Time.time > coroutine.resumeAt && !coroutine.MoveNext())
                    Running.Remove(coroutine);
        }
    }

    public static class Time
    {
        // Game time in seconds; the host moves it on each frame.
        public static float time;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path;
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    // The saved game: PlayerPrefs.txt in persistentDataPath, a "key=value" line each.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                        values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values())
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        // The key that went down in this frame; the host sets it for one frame.
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "Menu background": return 8;
            }
            return -1;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DressUp");

        const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC";

        // A relative name lands in persistentDataPath.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
            Console.WriteLine("screen captured: " + path);
        }

        public static event Action quitting;

        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }
    }
}
