// Stand-in for the Unity engine's frame loop, not Unity's code: the example and the tests run the
// scene one frame at a time through it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    /// <summary>The scene: every GameObject made and not destroyed, active or not.</summary>
    public static readonly List<GameObject> objects = new List<GameObject>();
    static readonly HashSet<Component> started = new HashSet<Component>();
    static readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
    static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    /// <summary>One frame of Time.deltaTime with these keys held.</summary>
    public static void Frame(IEnumerable<KeyCode> keys)
    {
        Input.Hold(keys);
        foreach (var component in Active())
            if (started.Add(component) && Send(component, "Start") is IEnumerator routine) Run(routine);
        foreach (var routine in routines.Keys.ToList())
            if (Time.time >= routines[routine] && !(routine.Current is Coroutine inner && routines.ContainsKey(inner.routine)))
                Advance(routine);
        foreach (var component in Active()) Send(component, "Update");
        foreach (var component in Active()) Send(component, "LateUpdate");
        foreach (var body in Active().OfType<Rigidbody2D>()) body.Step();
        Collide(Active().OfType<Collider2D>().ToList());
        Time.frames++;
    }

    /// <summary>Empties the scene and resets time, input and what was asked, for the next stage.</summary>
    public static void Clear()
    {
        objects.Clear();
        started.Clear();
        routines.Clear();
        touching.Clear();
        Input.Hold(new KeyCode[0]);
        Time.frames = 0;
        SceneManager.loadedScene = null;
        Application.quitRequested = false;
    }

    internal static void Run(IEnumerator routine)
    {
        routines[routine] = 0;
        Advance(routine);
    }

    // A routine waits for the frame whose time reaches its WaitForSeconds, or for the next frame
    // (and, after a Coroutine, for the frame that ends it);
    // half a frame of slack keeps float sums from costing a frame.
    static void Advance(IEnumerator routine)
    {
        if (!routine.MoveNext()) routines.Remove(routine);
        else routines[routine] = Time.time - Time.deltaTime / 2
            + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
    }

    internal static object Send(Component target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            ?.Invoke(target, args);

    static List<Component> Active() =>
        objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

    static void Collide(List<Collider2D> colliders)
    {
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    touching.Remove((a, b));
                else if (touching.Add((a, b)))
                {
                    Enter(a, b);
                    Enter(b, a);
                }
            }
    }

    static void Enter(Collider2D self, Collider2D other)
    {
        foreach (var component in self.gameObject.components.ToList()) Send(component, "OnTriggerEnter2D", other);
    }
}
