// A plain stand-in for Unity's engine API, not Unity: just the members that the Gamesstuff scripts and their
// host (example/) call, with Unity's names and shapes. Where Unity would draw, play or simulate, it keeps plain
// state that the host sets or shows. No physics, no sound, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
}

public struct Touch
{
    public Vector2 position;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Max(float a, float b) => Math.Max(a, b);
}

public enum QueueMode
{
    PlayNow
}

public static class Time
{
    // the host lets time go by, a frame at a time
    public static float time;
    /// <summary>
    /// A fixed step here; in Unity deltaTime is measured anew each frame.
    /// </summary>
    public static float deltaTime = 0.02F;
}

public static class Screen
{
    public static int width = 800;
}

public static class Input
{
    // what the player holds this frame: the host sets it
    public static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static HashSet<string> buttons = new HashSet<string>();
    public static Touch[] touches = new Touch[0];

    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
}

public static class GUI
{
    // the point clicked this frame (origin top-left, as GUI's Rects), and what was drawn: the host sets and shows them
    public static Vector2? click;
    public static List<string> drawn = new List<string>();

    public static bool Button(Rect position, string text)
    {
        drawn.Add("[" + text + "]");
        return click.HasValue && position.Contains(click.Value);
    }

    public static void Label(Rect position, string text) => drawn.Add(text);
}

public static class PlayerPrefs
{
    static Dictionary<string, string> strings = new Dictionary<string, string>();

    public static void SetString(string key, string value) => strings[key] = value;
    public static string GetString(string key) => strings.GetValueOrDefault(key, "");
}

public static class Application
{
    // the build order, and the hook through which a load asks the host to build the scene
    public static string[] levels;
    public static Action<string> loader;
    public static string loadedLevelName;

    public static void LoadLevel(string name)
    {
        loadedLevelName = name;
        loader(name);
    }

    public static void LoadLevel(int index) => LoadLevel(levels[index]);
}

public class Object
{
    public string name;
}

public class GameObject : Object
{
    public List<Component> components = new List<Component>();
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public Animation animation => gameObject.GetComponent<Animation>();
    public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    public AudioSource audio => gameObject.GetComponent<AudioSource>();
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 eulerAngles;

    // moves in the object's own space, turned by its yaw: facing -90, forward is -x
    public void Translate(Vector3 translation)
    {
        // Only yaw turns the move, unlike Unity, which uses the whole rotation.
        double yaw = eulerAngles.y * Math.PI / 180;
        float cos = (float)Math.Cos(yaw), sin = (float)Math.Sin(yaw);
        position = position + new Vector3(translation.x * cos + translation.z * sin, translation.y, translation.z * cos - translation.x * sin);
    }
}

public class MonoBehaviour : Component
{
    List<IEnumerator> waiting = new List<IEnumerator>();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add(routine);
    }

    // the host goes on with the coroutines that are due, once a frame
    public void ResumeCoroutines()
    {
        foreach (IEnumerator routine in waiting.ToArray())
        {
            // Only WaitForSeconds yields work here: yield return null, which Unity resumes the
            // next frame, throws.
            if (((WaitForSeconds)routine.Current).until <= Time.time)
            {
                waiting.Remove(routine);
                StartCoroutine(routine);
            }
        }
    }
}

public class WaitForSeconds
{
    public float until;

    public WaitForSeconds(float seconds)
    {
        until = Time.time + seconds;
    }
}

public class Animation : Component
{
    // the clip now playing: clips here never end
    public string playing;

    public bool isPlaying => playing != null;
    public bool IsPlaying(string name) => playing == name;
    public void Play(string animation) => playing = animation;
    public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => playing = animation;
}

public class Rigidbody : Component
{
    // the sum of the forces on the body
    public Vector3 force;

    /// <summary>
    /// Forces only add up here and nothing clears or applies them; Unity applies them in the next
    /// physics step.
    /// </summary>
    public void AddForce(Vector3 force) => this.force = this.force + force;
}

public class AudioClip : Object
{
    public float length;
}

public class AudioSource : Component
{
    // the clips played: the host shows them
    public static List<string> played = new List<string>();

    public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => played.Add(clip.name);
}

public class Collider : Component
{
}

public struct ContactPoint
{
    public Collider otherCollider;
}

public class Collision
{
    public ContactPoint[] contacts;
}
