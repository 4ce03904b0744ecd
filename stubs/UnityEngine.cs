// Stand-in for the Unity engine, which can't run here: what the scripts call, the scene and the frame
// loop; no physics, nothing rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal static readonly List<(Object owner, IEnumerator routine)> routines = new();
    internal bool dead;

    public static implicit operator bool(Object obj) => obj != null && !obj.dead;

    internal void Kill()
    {
        dead = true;
        if (this is Component component)
            component.gameObject.components.Remove(component);
        else if (GameObject.scene.Remove((GameObject)this))
            ((GameObject)this).components.ForEach(c => c.dead = true);
    }

    internal static void Run(Object owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine));
    }

    internal static IEnumerator Later(float time, Action action)
    {
        yield return new WaitForSecondsRealtime(time);
        action();
    }

    public static void Destroy(Object obj, float t = 0f) => Run(obj, Later(t, obj.Kill));

    static GameObject Of(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

    /// <summary>For a component, copies its object and returns the copy's.</summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        var from = Of(original);
        var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
        copy.components.Clear();
        copy.components.AddRange(from.components.Select(c => (Component)c.MemberwiseClone()));
        copy.components.ForEach(c => c.gameObject = copy);
        return (T)(original is Component c ? copy.components[from.components.IndexOf(c)] : (Object)copy);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var copy = Instantiate(original);
        // The rotation is ignored, unlike Unity, which gives the copy that rotation.
        Of(copy).transform.position = position;
        return copy;
    }

    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    public string name, tag = "Untagged";
    public bool activeSelf = true;

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        scene.Add(this);
        // RectTransform is added after this plain Transform, so the transform property returns the
        // plain one, unlike Unity, where a RectTransform replaces the Transform.
        foreach (var type in types.Prepend(typeof(Transform)))
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
        }
    }

    public Transform transform => GetComponent<Transform>();

    /// <summary>The stand-in's own: takes the object out of the scene.</summary>
    public GameObject AsPrefab()
    {
        scene.Remove(this);
        return this;
    }

    public static GameObject Find(string name) => FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);

    public static GameObject FindWithTag(string tag) => FindObjectsOfType<GameObject>().FirstOrDefault(g => g.tag == tag);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// A message no behaviour handles is silently dropped here, unlike Unity's default, which logs
    /// an error when no receiver exists.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>())
            behaviour.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class MonoBehaviour : Component
{
    internal bool started;

    internal object Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void Invoke(string methodName, float time) => StartCoroutine(Later(time, () => Call(methodName)));

    public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

    public void StartCoroutine(IEnumerator routine) => Run(this, routine);
}

public class Transform : Component
{
    public Vector3 position;
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
}

public static class Time
{
    public static float timeScale = 1f, time;

    /// <summary>The stand-in's own: advances the clock and runs a frame.</summary>
    public static void Frame(float seconds)
    {
        // The clock advances by the full seconds whatever timeScale holds, unlike Unity, where a
        // timeScale of 0 stops Time.time.
        time += seconds;
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Only Start and Update are called; this stub never calls Awake or OnEnable, which
            // Unity calls when an object is created.
            if (!behaviour.started)
                behaviour.Call("Start");
            behaviour.started = true;
            behaviour.Call("Update");
        }
        for (var i = 0; i < Object.routines.Count; i++)
        {
            var (owner, routine) = Object.routines[i];
            if (!owner || routine.Current is not WaitForSecondsRealtime { keepWaiting: true } && !routine.MoveNext())
                Object.routines.RemoveAt(i--);
        }
    }
}

public class WaitForSecondsRealtime(float time)
{
    readonly float until = Time.time + time;

    public bool keepWaiting => Time.time < until;
}

public record struct Vector2(float x, float y)
{
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public record struct Vector3(float x, float y, float z = 0f)
{
    public static Vector3 up => new(0f, 1f);

    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public static readonly Quaternion identity;
}

public record struct Bounds(Vector3 size);

public record Sprite(Bounds bounds);

public enum ForceMode
{
    Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

    public void AddTorque(float x, float y, float z, ForceMode mode) => angularVelocity += new Vector3(x, y, z);
}

public class Collider : Component;

public record Collision(GameObject gameObject);

public class ParticleSystem : Component;

public class Animator : Component
{
    public string[] triggers = [];

    public void SetTrigger(string name) => triggers = [.. triggers, name];
}

public class AudioSource : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public static class Screen
{
    public static int width = 1920, height = 1080;
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);

    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}

public class TooltipAttribute(string tooltip) : Attribute
{
    public readonly string tooltip = tooltip;
}

public class ExecuteInEditMode : Attribute;
