// Stand-in for the Unity engine (UnityEngine), which these machines lack: only the members this
// project calls, each doing the work its code expects of the engine. No rendering, physics or scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of all that the scene holds; a destroyed object counts as null, as in the engine.
    /// </summary>
#pragma warning disable CS0660, CS0661
    public class Object
#pragma warning restore CS0660, CS0661
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destruction takes effect at once here, and a destroyed GameObject's children stay in the
        /// world; Unity delays Destroy until the end of the frame and also destroys the children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                PlayerLoop.gameObjects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Components on inactive GameObjects are included here, unlike Unity's
            // FindObjectsOfType, which skips inactive objects by default.
            return PlayerLoop.gameObjects.SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// A copy of the object with copies of its components, named as the engine names it.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only this object's own components are copied here, each shallowly, while Unity's
            // Instantiate also copies the child objects.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            return copy;
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.gameObjects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours and changes its children's activeInHierarchy.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even when the GameObject is inactive, whereas Unity waits until the
            // object is first active.
            PlayerLoop.Awake(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Searches this object first, then its children and theirs.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? PlayerLoop.gameObjects.Where(child => child.transform.parent == transform)
                .Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(this, routine);
        }
    }

    /// <summary>
    /// The engine's player loop, driven by the host: Awake when a component is added, Start on the
    /// next frame, coroutines resumed once their wait has passed. One static world.
    /// </summary>
    public static class PlayerLoop
    {
        const float frameTime = 0.02f;
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static int frame;

        static float time => frame * frameTime;

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Call(behaviour, "Awake");
                unstarted.Add(behaviour);
            }
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds waitForSeconds ? waitForSeconds.seconds : 0f;
                coroutines.Add((owner, routine, time + wait));
            }
        }

        /// <summary>
        /// Runs frames for the given number of seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int last = frame + (int)Math.Round(seconds / frameTime); frame < last;)
            {
                frame++;
                foreach (MonoBehaviour behaviour in unstarted.ToArray())
                {
                    unstarted.Remove(behaviour);
                    if (behaviour)
                    {
                        Call(behaviour, "Start");
                    }
                }
                foreach (var coroutine in coroutines.Where(coroutine => coroutine.resumeAt <= time).ToArray())
                {
                    coroutines.Remove(coroutine);
                    if (coroutine.owner)
                    {
                        Resume(coroutine.owner, coroutine.routine);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys every object, leaving an empty scene.
        /// </summary>
        public static void Clear()
        {
            gameObjects.ToList().ForEach(Object.Destroy);
            unstarted.Clear();
            coroutines.Clear();
            frame = 0;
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

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1f };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * random.Next(1000001) / 1000000f;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Saved values, kept in memory here.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        /// <summary>
        /// The stand-in's own: every saved value, for the host to show.
        /// </summary>
        public static IReadOnlyDictionary<string, int> saved => values;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// The app's bundle id; the host sets it here.
        /// </summary>
        public static string identifier { get; set; }

        /// <summary>
        /// No browser here: writes the address it would open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
    }
}
