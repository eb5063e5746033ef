// Stand-in for the Unity engine (UnityEngine): a plain replacement holding only what the scripts in
// src/ and the example call. It keeps one loaded scene in memory and runs the scripts' lifecycle
// (Awake, OnEnable, Start, Update, OnDisable) by name; Engine is the host's side of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        /// <summary>
        /// Only this bool conversion sees destruction in the stub. Unity also overloads == so that
        /// a destroyed object equals null, but here o == null stays a plain reference test.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value) Engine.Wake(behaviour);
                else if (behaviour.enabled) Engine.Call(behaviour, "OnDisable");
            }
        }

        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>Only the turn about Y is used.</summary>
        public Vector3 eulerAngles;

        public void Translate(Vector3 v)
        {
            double turn = eulerAngles.y * Math.PI / 180;
            // Only the Y turn is applied, with cos and sin rounded to six places, so a 90-degree
            // turn gives exactly 0 and 1. Unity applies the full rotation.
            float cos = (float)Math.Round(Math.Cos(turn), 6), sin = (float)Math.Round(Math.Sin(turn), 6);
            position = new Vector3(position.x + v.x * cos + v.z * sin, position.y + v.y,
                position.z - v.x * sin + v.z * cos);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled) Console.WriteLine("Sound: " + name + " plays " + clip.name);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime is a fixed 0.02 s times timeScale, unlike Unity's measured frame time, so a
        /// speed of 15 per second moves 0.3 each frame.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.HeldKeys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("Debug.Log: " + message);
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) =>
            Engine.Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Engine.Prefs[key] = value;
        public static float GetFloat(string key) => Engine.Prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => Engine.Prefs[key] = value;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel => Array.IndexOf(Engine.BuildScenes, loadedLevelName);
        public static void LoadLevel(string name) => Engine.PendingLevel = name;
        public static void LoadLevel(int index) => LoadLevel(Engine.BuildScenes[index]);
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>The host's side of the stand-in: the loaded scene, the frames, the keys held and the saved prefs.</summary>
    public static class Engine
    {
        public static string[] BuildScenes = new string[0];
        public static Action<string> BuildScene;
        internal const float Step = 0.02f;
        public static bool QuitRequested;
        internal static string PendingLevel;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static readonly SortedDictionary<string, object> Prefs = new SortedDictionary<string, object>();

        /// <summary>Unloads the loaded scene and has the host build the named one.</summary>
        public static void Load(string name)
        {
            foreach (var o in Objects)
            {
                foreach (var c in o.components)
                {
                    // Unloading calls OnDisable but never OnDestroy, unlike Unity, which calls
                    // OnDestroy on each object of the unloaded scene.
                    if (o.activeSelf && c is MonoBehaviour b && b.enabled) Call(b, "OnDisable");
                    c.destroyed = true;
                }
                o.destroyed = true;
            }
            Objects.Clear();
            PendingLevel = null;
            Application.loadedLevelName = name;
            BuildScene(name);
            Console.WriteLine("Scene loaded: " + name);
        }

        /// <summary>One frame: Start for behaviours new to it, then Update; a level asked for is loaded at its end.</summary>
        public static void Frame()
        {
            foreach (var starting in new[] { true, false })
            {
                foreach (var b in Objects.ToArray().SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.gameObject.activeSelf || !b.enabled || b.started != !starting) continue;
                    b.started = true;
                    Call(b, starting ? "Start" : "Update");
                }
            }
            if (PendingLevel != null) Load(PendingLevel);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
