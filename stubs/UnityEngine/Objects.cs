// A plain stand-in for Unity's engine (UnityEngine), not Unity itself: only the members that the
// game's scripts call, plus the few calls that the host needs to build a scene, step a frame and set
// input. Objects, components and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A live copy of the prefab's components with their field values.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame; the object's Invokes and coroutines stop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name) : this(name, true)
        {
        }

        GameObject(string name, bool live)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (live)
            {
                SceneManager.objects.Add(this);
            }
        }

        /// <summary>
        /// For the host: an object that only Instantiate copies; it never runs.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Calls the named method, private too, once after that much game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = Engine.Find(GetType(), methodName);
            Engine.Schedule(this, time, () => method.Invoke(this, null));
        }

        /// <summary>
        /// Runs to the first yield at once, then goes on the next frame, or after a WaitForSeconds.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Engine.Schedule(this, wait == null ? Time.deltaTime : wait.seconds, () => StartCoroutine(routine));
            }
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// For the host: the frame loop. A frame runs Update, then the Invokes and coroutines that are
    /// due, then ends: destroyed objects go, a loaded scene replaces the old one, and new objects
    /// Start, so each Start runs before that object's first Update.
    /// </summary>
    public static class Engine
    {
        class Timer
        {
            public MonoBehaviour owner;
            public int frame;
            public Action action;
        }

        static List<Timer> timers = new List<Timer>();

        public static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
            {
                if (!behaviour.gameObject.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Timer timer in timers.Where(t => t.frame <= Time.frameCount).ToList())
            {
                timers.Remove(timer);
                if (!timer.owner.gameObject.destroyed)
                {
                    Run(timer.action);
                }
            }
            Input.EndFrame();
            SceneManager.EndFrame();
            timers.RemoveAll(t => t.owner.gameObject.destroyed);

            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, float seconds, Action action)
        {
            timers.Add(new Timer { owner = owner, frame = Time.frameCount + (int)Math.Round(seconds / Time.deltaTime), action = action });
        }

        /// <summary>
        /// The most derived declaration of a method without parameters, private ones too.
        /// </summary>
        internal static MethodInfo Find(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        static List<MonoBehaviour> Live()
        {
            return SceneManager.objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = Find(behaviour.GetType(), name);
            if (method != null)
            {
                Run(() => method.Invoke(behaviour, null));
            }
        }

        // As in Unity, a script's exception is logged and the game goes on.
        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.GetBaseException());
            }
        }
    }
}
