// Stand-in for the Unity engine: a plain version of only what the project and its start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class Component {
    public GameObject gameObject;

    /// <summary>The first component of type T.</summary>
    public T GetComponent<T>() where T : Component {
        return (T)gameObject.components.Find(component => component is T);
    }
}

public class MonoBehaviour : Component {
    // The running routines, each with the scaled seconds it still waits.
    private static readonly Dictionary<IEnumerator, float> waits = new Dictionary<IEnumerator, float>();

    /// <summary>Writes a message to standard output.</summary>
    public static void print(object message) {
        Console.WriteLine(message);
    }

    /// <summary>Runs the routine to its first yield now; Frame moves it on.</summary>
    public void StartCoroutine(IEnumerator routine) {
        Resume(routine);
    }

    private static void Resume(IEnumerator routine) {
        waits.Remove(routine);
        if (routine.MoveNext()) {
            waits[routine] = routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
        }
    }

    /// <summary>Stops a running routine.</summary>
    public void StopCoroutine(IEnumerator routine) {
        waits.Remove(routine);
    }

    /// <summary>One frame of realSeconds: each running routine moves on.</summary>
    public static void Frame(float realSeconds) {
        Time.deltaTime = realSeconds * Time.timeScale;
        foreach (IEnumerator routine in new List<IEnumerator>(waits.Keys)) {
            if (waits.ContainsKey(routine) && (waits[routine] -= Time.deltaTime) <= 0f) {
                Resume(routine);
            }
        }
    }
}

public class WaitForSeconds(float seconds) {
    public readonly float seconds = seconds;
}

public class GameObject(string name) {
    public readonly string name = name;
    internal readonly List<Component> components = new List<Component>();
    public bool activeSelf { get; private set; } = true;

    /// <summary>Shows or hides the object, and prints which.</summary>
    public void SetActive(bool value) {
        activeSelf = value;
        Console.WriteLine(name + (value ? " shown" : " hidden"));
    }

    /// <summary>Adds a new component of type T.</summary>
    public T AddComponent<T>() where T : Component, new() {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>Calls the method, private too, on each component that has it.</summary>
    public void SendMessage(string methodName, object value = null) {
        foreach (Component component in components) {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class AudioSource : Component {
    /// <summary>Plays the clip; here it prints.</summary>
    public void Play() {
        Console.WriteLine(gameObject.name + " plays its sound");
    }
}

public static class AudioListener {
    public static float volume {
        get;
        set { Console.WriteLine("Volume " + (field = value)); }
    } = 1f;
}

public static class Application {
    public static bool isQuitting;

    public static string persistentDataPath {
        get { return Directory.GetCurrentDirectory(); }
    }

    /// <summary>Asks the player to quit.</summary>
    public static void Quit() {
        isQuitting = true;
    }

    /// <summary>Opens the address; here it prints.</summary>
    public static void OpenURL(string url) {
        Console.WriteLine("Opening " + url);
    }
}

public static class Time {
    public static float deltaTime;

    public static float timeScale {
        get;
        set { Console.WriteLine("Time scale " + (field = value)); }
    } = 1f;
}

public static class JsonUtility {
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>The object's public fields as JSON.</summary>
    public static string ToJson(object obj) {
        return JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    /// <summary>A new T with the fields read from JSON.</summary>
    public static T FromJson<T>(string json) {
        return JsonSerializer.Deserialize<T>(json, options);
    }
}
