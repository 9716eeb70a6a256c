// Stand-in for the Unity engine: only the members that src/, the example and the tests use, and one
// frame loop (Engine.Step). No rendering, no sound, no physics beyond moving bodies by their force.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Input
{
    static Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

    /// <summary>
    /// An axis that was never set gives 0 here, unlike Unity, which throws for an axis not defined
    /// in its input settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
    /// <summary>
    /// Keys and buttons share one set here, unlike Unity, where GetKeyDown reads keys and
    /// GetButtonDown reads configured buttons.
    /// </summary>
    public static bool GetKeyDown(string name) => down.Contains(name);

    // The host's side: a press or release counts for one frame.
    public static void Press(string name) => down.Add(name);
    public static void Release(string name) => up.Add(name);
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}

public class GameObject
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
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
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject { tag = original.tag };
        copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
        copy.transform = copy.GetComponent<Transform>();
        copy.transform.position = position;
        return copy;
    }

    /// <summary>
    /// Removes the object at once, unlike Unity, which delays destruction until after the current
    /// frame's Update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);

    // Unity calls Start, Update and messages by name, private ones included.
    internal void Send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

/// <summary>
/// Bodies feel no gravity here, unlike Unity, where a Rigidbody2D falls by default.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float mass = 1;
    internal Vector2 force;

    public void AddForce(Vector2 force)
    {
        this.force.x += force.x;
        this.force.y += force.y;
    }
}

public class Collider2D : Component { }

/// <summary>
/// These effectors only hold their values and push no bodies, unlike Unity's.
/// </summary>
public class PointEffector2D : Component
{
    public float forceMagnitude;
}

public class BuoyancyEffector2D : Component
{
    public float flowAngle, flowMagnitude;
}

public class AudioClip { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class ParticleSystem : Component
{
    float myRate;
    public EmissionModule emission => new EmissionModule { mySystem = this };

    public struct EmissionModule
    {
        internal ParticleSystem mySystem;
        public float rateOverTime { get => mySystem.myRate; set => mySystem.myRate = value; }
    }
}

public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    static IEnumerable<T> All<T>(IEnumerable<GameObject> owners) => owners.SelectMany(o => o.components).OfType<T>().ToList();

    public static void Step(float dt)
    {
        SceneManager.LoadPending();
        Time.deltaTime = dt;
        Time.time += dt;
        IEnumerable<MonoBehaviour> scripts = All<MonoBehaviour>(objects);
        foreach (MonoBehaviour script in scripts.Where(started.Add))
        {
            script.Send("Start");
        }
        foreach (MonoBehaviour script in scripts.Where(s => objects.Contains(s.gameObject)))
        {
            script.Send("Update");
        }
        foreach (var invoke in invokes.FindAll(i => i.due <= Time.time))
        {
            invokes.Remove(invoke);
            if (objects.Contains(invoke.script.gameObject))
            {
                invoke.script.Send(invoke.method);
            }
        }
        foreach (Rigidbody2D body in All<Rigidbody2D>(objects))
        {
            body.velocity.x += body.force.x / body.mass * dt;
            body.velocity.y += body.force.y / body.mass * dt;
            body.transform.position.x += body.velocity.x * dt;
            body.transform.position.y += body.velocity.y * dt;
            body.force = new Vector2();
        }
        Input.down.Clear();
        Input.up.Clear();
    }

    // What the physics engine does when a collider enters a trigger: OnTriggerEnter2D on each script.
    public static void Trigger(GameObject target, Collider2D other)
    {
        foreach (MonoBehaviour script in All<MonoBehaviour>(objects.Where(o => o == target)))
        {
            script.Send("OnTriggerEnter2D", other);
        }
    }
}
