// The start of the game on this machine, where the engine does not run: it builds the scene, then
// plays the engine's part (Awake, Start, Update each frame, coroutines, touches) and prints what
// changed on the screen, in sound and in ads. Typed commands, one a line: "click NAME" touches an
// object, "key NAME" presses a key (Escape is the phone's back key).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// All state here is static and lasts as long as the process, so Run expects empty sets; the tests
/// get that by loading a fresh copy of the assemblies for every run.
/// </summary>
public static class Program
{
    const float FrameTime = 0.02f;

    /// <summary>
    /// Awake and Start each reach a behaviour at most once, and a behaviour on an inactive object
    /// gets them in the first frame in which its object is active.
    /// </summary>
    static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static readonly Dictionary<GameObject, string> screen = new Dictionary<GameObject, string>();

    public static void Main(string[] args)
    {
        Run(args.Length > 0 ? args[0] : Application.persistentDataPath, Console.In);
    }

    // dataFolder is Application.persistentDataPath, where the game keeps its files.
    public static void Run(string dataFolder, TextReader commands)
    {
        // The full path is stored because PlayerPrefs and screenshots combine file names with it,
        // so a relative folder is resolved once, against the current directory.
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        bool quit = false;
        // Quit only raises this event; the loop checks the flag before reading the next line, so
        // commands typed after a quit are never read.
        Application.quitting += () => quit = true;
        Scene.Build();
        RunFrames();
        string line;
        while (!quit && (line = commands.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // Only single spaces separate words: "click  X" with two spaces yields three words and
            // gets the usage line, while a blank line becomes one empty word and prints nothing.
            string[] words = line.Trim().Split(' ');
            KeyCode key;
            if (words.Length == 2 && words[0] == "click")
                Click(words[1]);
            else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
            {
                // Frame clears the key after its Updates, so GetKeyDown sees it in exactly one
                // frame; TryParse also accepts a number, so "key 27" presses Escape.
                Input.keyDown = key;
                RunFrames();
            }
            else if (words[0] != "")
                Console.WriteLine("commands: click NAME, key NAME");
        }
        if (quit)
            Console.WriteLine("the game has quit");
    }

    // A touch reaches only an active object that is not on the Ignore Raycast layer.
    static void Click(string name)
    {
        GameObject target = GameObject.All.Find(o => o.name == name);
        if (target == null || !target.activeInHierarchy || target.layer == LayerMask.NameToLayer("Ignore Raycast"))
        {
            Console.WriteLine(name + " cannot be touched now");
            return;
        }
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
            Send(behaviour, "OnMouseDown");
        // Prints what OnMouseDown changed by itself, before any frame runs.
        Report("[0.00s] ");
        RunFrames();
    }

    // Runs one frame, then more while coroutines wait, printing the changes after each.
    static void RunFrames()
    {
        float start = Time.time;
        do
        {
            Frame();
            // Times count from this command, so the first frame prints 0.02s; while screen is
            // still empty, the whole starting screen prints without a time.
            Report(screen.Count == 0 ? "" : string.Format("[{0:0.00}s] ", Time.time - start));
        } while (Coroutine.Running.Count > 0);
    }

    static void Frame()
    {
        Time.time += FrameTime;
        // Collecting the behaviours first lets messages create objects or components without
        // disturbing this loop; anything added waits for the next frame.
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        foreach (GameObject gameObject in GameObject.All)
            behaviours.AddRange(gameObject.GetComponents<MonoBehaviour>());
        // Three passes keep the engine's order within a frame: every Awake before any Start, and
        // every Start before any Update, each pass in scene order.
        foreach (MonoBehaviour behaviour in behaviours)
            if (behaviour.gameObject.activeInHierarchy && awoken.Add(behaviour))
                Send(behaviour, "Awake");
        foreach (MonoBehaviour behaviour in behaviours)
            if (behaviour.gameObject.activeInHierarchy && awoken.Contains(behaviour) && started.Add(behaviour))
                Send(behaviour, "Start");
        foreach (MonoBehaviour behaviour in behaviours)
            if (behaviour.gameObject.activeInHierarchy && started.Contains(behaviour))
                Send(behaviour, "Update");
        Coroutine.ResumeDue();
        Input.keyDown = KeyCode.None;
    }

    static void Send(MonoBehaviour behaviour, string message)
    {
        // Non-public methods count, as the engine also calls a private Awake or Update, and a
        // missing method is skipped; Invoke passes no arguments, so only parameterless methods can
        // run.
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
            return;
        try
        {
            method.Invoke(behaviour, null);
        }
        catch (TargetInvocationException e)
        {
            // The run goes on after a throwing message, and the tests fail any output that
            // contains "exception".
            Console.WriteLine("exception in " + behaviour.GetType().Name + "." + message + " on " + behaviour.name + ": " + e.InnerException);
        }
    }

    static void Report(string prefix)
    {
        foreach (GameObject gameObject in GameObject.All)
        {
            string now = Describe(gameObject);
            string before;
            // An object seen for the first time has no entry yet, so it is always printed once.
            if (!screen.TryGetValue(gameObject, out before) || before != now)
                Console.WriteLine(prefix + gameObject.name + ": " + now);
            screen[gameObject] = now;
        }
    }

    static string Describe(GameObject gameObject)
    {
        // An AudioSource or an AdMobPlugin decides the whole description. Play sets isPlaying to
        // loop, so only a looping source stays "playing".
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        if (audio != null)
            return "sound " + (audio.isPlaying ? "playing" : "stopped") + (audio.mute ? ", muted" : "");
        AdMobPlugin adMob = gameObject.GetComponent<AdMobPlugin>();
        if (adMob != null)
            return "banner " + (adMob.shown ? "shown" : "hidden");
        Renderer renderer = gameObject.renderer;
        // Example: ClickEffectOKBtn is active but its renderer is disabled, so it reads "hidden,
        // sprite UI/ClickEffectOKBtn", because placeholder sprites are named after their paths.
        string shown = gameObject.activeInHierarchy && (renderer == null || renderer.enabled) ? "shown" : "hidden";
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        if (sprite != null)
            shown += ", sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name);
        TextMesh text = gameObject.GetComponent<TextMesh>();
        if (text != null)
            shown += ", text \"" + text.text + "\"";
        return shown;
    }
}
