// Stand-in for the Unity engine, not Unity's code: a plain scene of GameObjects and a frame loop that
// calls the scripts' Awake, Start, Update, coroutines, Invoke and messages as Unity would. It holds only
// the members that src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ScriptableObject { }
    public class WaitForEndOfFrame { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public static class Time
    {
        // The stand-in's clock: 1/60 s a frame, and it goes on counting while the app is in the background.
        public static float realtimeSinceStartup { get { return (float)Engine.clock; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                behaviour.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

        // Calls the method on every script of this object, as a button or the Android side does.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= behaviour.Call(methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        private readonly List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent) { parent.children.Add(this); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Calls a method of the script by name, private ones included; false when it has none.
        internal bool Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            return true;
        }

        // Runs the coroutine at once to its first yield; what it yields resumes it at the end of a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.endOfFrame.Add(routine);
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((Engine.clock + time, this, methodName));
        }

        public static T FindObjectOfType<T>() { return Engine.behaviours.OfType<T>().FirstOrDefault(); }

        // No scene is unloaded here, so there is nothing to keep.
        public static void DontDestroyOnLoad(GameObject target) { }
    }

    // The stand-in's own driver, not a Unity API: the example and the tests run frames, send the app
    // to the background and clear the scene with it.
    public static class Engine
    {
        internal static double clock;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<IEnumerator> endOfFrame = new List<IEnumerator>();
        internal static readonly List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();

        // Each frame: Start once before a script's first Update, then Update, then the coroutines
        // waiting for the frame's end, then the Invokes that are due.
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                clock += 1.0 / 60;
                List<MonoBehaviour> current = behaviours.ToList();
                foreach (MonoBehaviour behaviour in current.Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                foreach (MonoBehaviour behaviour in current)
                {
                    behaviour.Call("Update");
                }
                List<IEnumerator> waiting = endOfFrame;
                endOfFrame = new List<IEnumerator>();
                foreach (IEnumerator routine in waiting)
                {
                    if (routine.MoveNext())
                    {
                        endOfFrame.Add(routine);
                    }
                }
                foreach (var invoke in invokes.Where(x => x.due <= clock).ToList())
                {
                    invokes.Remove(invoke);
                    invoke.target.Call(invoke.method);
                }
            }
        }

        public static void Background(float seconds)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                behaviour.Call("OnApplicationPause", true);
            }
            clock += seconds;
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                behaviour.Call("OnApplicationPause", false);
            }
        }

        // A new scene on a clock that starts again from 0; PlayerPrefs are kept.
        public static void Clear()
        {
            clock = 0;
            objects.Clear();
            behaviours.Clear();
            endOfFrame.Clear();
            invokes.Clear();
        }
    }
}
