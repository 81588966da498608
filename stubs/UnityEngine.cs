// Stand-in for the parts of the Unity engine (UnityEngine) that the game's scripts call, not Unity's
// code: plain objects and components, no renderer and no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }

    /// <summary>Removes a GameObject from the scene, or a component from its object.</summary>
    public static void Destroy(Object obj)
    {
        // Removes the object at once, so it is gone for the rest of the frame; Unity destroys it
        // only after the current Update loop.
        if (obj is GameObject gameObject) Engine.objects.Remove(gameObject);
        else if (obj is Component component) component.gameObject.components.Remove(component);
    }

    /// <summary>A new GameObject named after the original with "(Clone)", holding copies of its components.</summary>
    public static GameObject Instantiate(GameObject original)
    {
        var clone = new GameObject(original.name + "(Clone)");
        clone.components.Clear();
        clone.components.AddRange(original.components.Select(c => c.CopyTo(clone)));
        return clone;
    }

    public override string ToString() => name;
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    public Component AddComponent(Type componentType)
    {
        // Sends no Awake to the new component, unlike Unity, which calls Awake as soon as a
        // component is added to an active object.
        var component = (Component)Activator.CreateInstance(componentType);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    /// <summary>
    /// Sends OnDisable on deactivation but nothing on activation, unlike Unity, which sends
    /// OnEnable when an object becomes active.
    /// </summary>
    public void SetActive(bool value)
    {
        if (activeSelf && !value)
            foreach (var component in components) Engine.Send(component, "OnDisable");
        activeSelf = value;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
}

public class MonoBehaviour : Component
{
    public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
    {
        Engine.Run(routine);
        return new Coroutine { routine = routine };
    }
}

/// <summary>Yielded by a routine, holds it until this one ends.</summary>
public class Coroutine
{
    internal System.Collections.IEnumerator routine;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Time
{
    /// <summary>
    /// A fixed 0.02 s, so time is the frame count times 0.02; in Unity deltaTime changes from frame
    /// to frame.
    /// </summary>
    public const float deltaTime = 0.02f;
    internal static int frames;
    public static float time => frames * deltaTime;
}

public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, Space, Q, D, S, RightShift }

public static class Input
{
    static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

    internal static void Hold(IEnumerable<KeyCode> keys)
    {
        var now = new HashSet<KeyCode>(keys);
        pressed = new HashSet<KeyCode>(now.Except(held));
        held = now;
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

    public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
        ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

    static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool quitRequested { get; internal set; }

    public static void Quit()
    {
        // Only records the request and prints it, where Unity's Quit closes the running player.
        quitRequested = true;
        Console.WriteLine("Application.Quit()");
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 down => new Vector2(0, -1);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public class Animator : Component
{
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetFloat(string name, float value) => floats[name] = value;
    public void SetBool(string name, bool value) => bools[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1, 1, 1, 1);
    public int sortingOrder;
}

public class AudioSource : Component
{
    public float volume = 1;
}

/// <summary>MovePosition takes effect at the frame's physics step, keeping z; the frame's last call wins.</summary>
public class Rigidbody2D : Component
{
    Vector2? next;

    public Vector2 position => transform.position;
    public void MovePosition(Vector2 position) => next = position;

    internal void Step()
    {
        if (next is Vector2 position) transform.position = new Vector3(position.x, position.y, transform.position.z);
        next = null;
    }
}

/// <summary>A circle: objects get OnTriggerEnter2D when two active colliders begin to overlap.</summary>
public class Collider2D : Component
{
    public float radius = 0.5f;
}

public class CanvasRenderer
{
    float alpha = 1;
    public void SetAlpha(float alpha) => this.alpha = alpha;
    public float GetAlpha() => alpha;
    public override string ToString() => "alpha " + alpha;
}
