// The host: plays Unity's part for the Gamesstuff scripts. It builds each scene in code when it is loaded, reads
// the player's input as typed commands, one a line, runs the frames and prints what they show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Returned for unknown or empty commands and failed hit or fall guards, before any frame runs.
    /// </summary>
    const string Usage = "commands: wait N, right N, left N, jump, touch X Y [X Y], click X Y, hit NAME, fall DY";

    static List<GameObject> scene = new List<GameObject>();

    public static void Main()
    {
        Console.WriteLine(Start());
        string command;
        // Each line read until input ends prints one status line.
        while ((command = Console.ReadLine()) != null)
            Console.WriteLine(Run(command));
    }

    /// <summary>
    /// The list and hook must be set before LoadLevel(0) calls the hook; Time.time is not reset
    /// between calls.
    /// </summary>
    public static string Start()
    {
        //the build order; "dead" is loaded by name
        Application.levels = new[] { "level1", "level2", "level3", "level4", "level5", "level6", "win" };
        Application.loader = Load;
        Application.LoadLevel(0);
        return Show();
    }

    public static string Run(string command)
    {
        // A blank line has no first word, so FirstOrDefault gives null and Usage returns.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                Frames(int.Parse(words[1]));
                break;
            case "right":
            case "left":
                // 'right 10' holds the axis for ten frames.
                Input.axes["Horizontal"] = words[0] == "right" ? 1 : -1;
                Frames(int.Parse(words[1]));
                break;
            case "jump":
                Input.buttons.Add("Jump");
                Frames(1);
                break;
            case "touch":
                // Each X Y pair is one touch: 'touch 750 50 400 400' has five words, so 5 / 2 = 2
                // touches.
                Input.touches = Enumerable.Range(0, words.Length / 2)
                    .Select(i => new Touch { position = new Vector2(float.Parse(words[2 * i + 1]), float.Parse(words[2 * i + 2])) })
                    .ToArray();
                Frames(1);
                break;
            case "click":
                GUI.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                Frames(1);
                break;
            // Needs the named object in the current scene with a Collider; a name from another
            // level falls to Usage.
            case "hit" when Find(words[1])?.GetComponent<Collider>() != null:
                ContactPoint contact = new ContactPoint { otherCollider = Find(words[1]).GetComponent<Collider>() };
                // Every script in the scene receives the collision, not only the hero's.
                Send(Scripts(), "OnCollisionEnter", new Collision { contacts = new[] { contact } });
                Frames(1);
                break;
            // 'fall 20' from y 0 leaves the hero at y -20; scenes without a hero return Usage.
            case "fall" when Find("hero") != null:
                Find("hero").transform.position = Find("hero").transform.position + new Vector3(0, -float.Parse(words[1]), 0);
                Frames(1);
                break;
            default:
                return Usage;
        }

        Input.axes.Clear();
        Input.buttons.Clear();
        Input.touches = new Touch[0];
        GUI.click = null;
        return Show();
    }

    static void Load(string name)
    {
        scene = new List<GameObject>();
        if (name == "dead")
            Add(name).AddComponent<GameDie>();
        else if (name == "win")
            Add(name).AddComponent<GameFinish>();
        else
        {
            GameObject hero = Add("hero");
            hero.AddComponent<Animation>();
            hero.AddComponent<Rigidbody>();
            CharacterMove move = hero.AddComponent<CharacterMove>();
            move.moveTouchPad = Add("moveTouchPad").AddComponent<Joystick>();
            move.moveTouchPad.area = new Rect(0, 0, 200, 200);
            move.moveBackTouchPad = Add("moveBackTouchPad").AddComponent<Joystick>();
            // The back pad spans x 600 to 800, so 'touch 750 50' lands on it and 'touch 50 50' on
            // the first pad.
            move.moveBackTouchPad.area = new Rect(Screen.width - 200, 0, 200, 200);

            GameObject camera = Add("camera");
            camera.transform.position = new Vector3(0, 2, -10);
            camera.AddComponent<AudioSource>();
            PlatformCamera platformCamera = camera.AddComponent<PlatformCamera>();
            platformCamera.Hero = hero.transform;
            platformCamera.Skeleton = Skeleton("skeleton");
            platformCamera.Skeleton2 = Skeleton("skeletonw");
            platformCamera.dieSound = new AudioClip { name = "die" };

            // Named after its level, so 'hit level1Finish' passes Run's guard only in level1.
            Add(name + "Finish").AddComponent<Collider>();
            Add("music").AddComponent<PlayMusic>().MyAudio = new AudioClip { name = "music" };
        }

        // Sent only once the whole scene and its references exist.
        Send(Scripts(), "Start");
    }

    static GameObject Add(string name)
    {
        GameObject gameObject = new GameObject(name);
        scene.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// The Collider lets Run's hit guard pass; Show reports the Animation.
    /// </summary>
    static Transform Skeleton(string name)
    {
        GameObject skeleton = Add(name);
        skeleton.AddComponent<Animation>();
        skeleton.AddComponent<Collider>();
        return skeleton.transform;
    }

    static GameObject Find(string name) => scene.Find(gameObject => gameObject.name == name);

    static List<MonoBehaviour> Scripts() => scene.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList();

    //a message goes by name, as Unity's do; an IEnumerator answer runs as a coroutine
    static void Send(List<MonoBehaviour> scripts, string message, params object[] parameters)
    {
        foreach (MonoBehaviour script in scripts)
        {
            // GetMethod finds public methods only; a missing one yields null and the script is
            // skipped.
            if (script.GetType().GetMethod(message)?.Invoke(script, parameters) is IEnumerator routine)
                script.StartCoroutine(routine);
        }
    }

    /// <summary>
    /// Each frame adds 0.02 s, so 'wait 50' advances Time.time by 1; a zero count runs none.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Taken once per frame, so if a script loads a level mid-frame the old scripts still
            // get the rest of this frame's messages.
            List<MonoBehaviour> scripts = Scripts();
            Time.time += Time.deltaTime;
            // Only the last frame's GUI is shown; sounds collect over the whole command.
            GUI.drawn.Clear();
            foreach (MonoBehaviour script in scripts)
                script.ResumeCoroutines();
            Send(scripts, "FixedUpdate");
            Send(scripts, "Update");
            Send(scripts, "OnGUI");
        }
    }

    static string Show()
    {
        string line = Application.loadedLevelName;
        Transform hero = Find("hero")?.transform;
        // Camera and skeletons exist whenever the hero does, as Load builds them together; a null
        // clip prints nothing.
        if (hero != null)
            line += FormattableString.Invariant($" | hero {hero.position} yaw {hero.eulerAngles.y} {hero.animation.playing} force {hero.rigidbody.force}")
                + $" | camera {Find("camera").transform.position}"
                + $" | skeletons {Find("skeleton").transform.animation.playing} {Find("skeletonw").transform.animation.playing}";
        line += " | gui " + string.Join(" ", GUI.drawn) + " | played " + string.Join(" ", AudioSource.played);
        // Each result lists only sounds since the previous Show.
        AudioSource.played.Clear();
        return line;
    }
}
