// Stand-in for the Unity engine: a scene held in memory, nothing drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        var copy = new GameObject(original.name);
        (original as GameObject).components.Skip(1).ToList().ForEach(component => copy.Attach((Component)component.MemberwiseClone()));
        copy.transform.parent = parent;
        return copy as T;
    }

    /// <summary>
    /// Removes the object at once, and only that object; Unity destroys it at the end of the frame,
    /// together with its children.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.scene.Remove((GameObject)obj);

    /// <summary>
    /// Unlike Unity, this also returns components on inactive objects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => GameObject.scene.SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components)
        {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, value == null ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() =>
        GetComponent<T>() ?? transform.Cast<Transform>().Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component, IEnumerable
{
    public Transform parent;
    public Vector3 position;

    public IEnumerator GetEnumerator() => GameObject.scene.Select(o => o.transform).Where(t => t.parent == this).ToArray().GetEnumerator();
}

public struct Vector3
{
    public float x, y, z;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class CharacterController : Behaviour { }

public class Animator : Behaviour
{
    public bool applyRootMotion;
    public string stateName;

    public void Play(string stateName) => this.stateName = stateName;
}

public class AudioSource : Behaviour
{
    public bool isPlaying;

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class SerializeField : Attribute { }

public static class Random { }

public enum KeyCode { Tab }

public static class Input
{
    public static KeyCode? keyDown, keyUp;

    /// <summary>
    /// Stays true on every frame until keyDown changes, whereas Unity reports true only in the
    /// frame the key goes down.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => keyDown == key;

    public static bool GetKeyUp(KeyCode key) => keyUp == key;
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogWarning(object message) => Log(message);

    public static void LogError(object message) => Log(message);
}
