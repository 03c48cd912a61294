// Stand-in for the Unity engine's object model and player loop: no renderer, no physics. Objects,
// components, coroutines and scenes behave as the game's scripts expect of Unity; Engine is the
// side that the host (example/) drives: it boots the build's scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects add themselves to one list when constructed, and each Engine frame walks the active
    /// ones: it starts new behaviours, runs Update, resumes the coroutines that are due, then runs
    /// OnGUI. A pending scene load follows, which destroys every object not marked HideAndDontSave,
    /// builds the next scene and sends Awake to its new objects. Messages are found by reflection,
    /// public or not, and cached by type and name.
    /// </summary>
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61
    }

    public class Object
    {
        public string name;

        public HideFlags hideFlags;

        internal bool destroyed;

        /// <summary>
        /// Only the bool conversion is defined here, so a destroyed object still compares unequal
        /// to null with ==. In Unity, == null is true for it.
        /// </summary>
        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

        /// <summary>
        /// A GameObject gets only OnDisable here, while Unity also sends OnDestroy.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.Destroy(gameObject);
            }

            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            this.AddComponent(typeof(Transform));
            foreach (Type type in components)
            {
                this.AddComponent(type);
            }
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform => this.GetComponent<Transform>();

        public GUIText guiText => this.GetComponent<GUIText>();

        /// <summary>
        /// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => this.activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

        public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();

        /// <summary>The active object of that name, or null, as Unity finds it.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public AudioSource audio => this.gameObject.GetComponent<AudioSource>();

        public Rigidbody rigidbody => this.gameObject.GetComponent<Rigidbody>();
    }

    public class Behaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute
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

    /// <summary>
    /// The player loop at a fixed 60 frames a second. A frame runs Start (before a behaviour's
    /// first Update), Update, the coroutines and OnGUI once, then loads the scene asked for.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        private static readonly List<Routine> routines = new List<Routine>();

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private static IList<(string name, Action build)> scenes;

        private static double clock;

        private static int frames;

        internal static int pendingLevel = -1;

        public static bool quit { get; internal set; }

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Starts the app afresh with these build scenes and loads scene 0.</summary>
        public static void Boot(IList<(string name, Action build)> buildScenes)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            scenes = buildScenes;
            objects.Clear();
            routines.Clear();
            clock = 0;
            frames = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.touches = new Touch[0];
            Input.acceleration = new Vector3(0, 0, 0);
            GUI.skin = new GUISkin();
            quit = false;
            Load(0);
        }

        /// <summary>Runs one frame with this frame's key held and GUI click, if any.</summary>
        public static void Frame(KeyCode? key = null, Vector2? click = null)
        {
            frames++;
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            Time.realtimeSinceStartup = frames / 60f;
            Input.key = key;
            foreach (MonoBehaviour behaviour in Active())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }

            foreach (MonoBehaviour behaviour in Active())
            {
                Send(behaviour, "Update", null);
            }

            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (frames > routine.frame && Time.time >= routine.until)
                {
                    Step(routine);
                }
            }

            GUI.drawn.Clear();
            GUI.click = click;
            foreach (MonoBehaviour behaviour in Active())
            {
                GUI.matrix = default;
                Send(behaviour, "OnGUI", null);
            }

            GUI.click = null;
            Input.key = null;
            if (pendingLevel >= 0)
            {
                Load(pendingLevel);
            }
        }

        /// <summary>Sends a message to every behaviour of an object; one that returns IEnumerator runs as a coroutine.</summary>
        public static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        internal static int IndexOf(string sceneName)
        {
            for (int i = 0; i < scenes.Count; i++)
            {
                if (scenes[i].name == sceneName)
                {
                    return i;
                }
            }

            throw new ArgumentException("Scene '" + sceneName + "' is not in the build.");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }

            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, "OnDisable", null);
            }

            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }

        private static void Load(int index)
        {
            pendingLevel = -1;
            foreach (GameObject gameObject in objects.Where(o => o.hideFlags != HideFlags.HideAndDontSave).ToList())
            {
                Destroy(gameObject);
            }

            Application.loadedLevel = index;
            int first = objects.Count;
            scenes[index].build();
            Console.WriteLine("scene: " + scenes[index].name + " (" + index + ")");
            foreach (GameObject gameObject in objects.Skip(first).ToList())
            {
                Send(gameObject, "Awake", null);
            }
        }

        private static List<MonoBehaviour> Active() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            if (behaviour.destroyed)
            {
                return;
            }

            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = messages[(type, message)] = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }

            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            if (method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine)
            {
                StartCoroutine(behaviour, routine);
            }
        }

        private static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.frame = frames;
                routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                routines.Add(routine);
            }
        }

        private sealed class Routine
        {
            public MonoBehaviour owner;

            public IEnumerator body;

            public int frame;

            public float until;
        }
    }
}
