// Stand-in for the Unity engine's player loop (not the engine): the console player (player/) registers
// its scenes and prefabs here and runs the frames; the scripts' Awake, OnEnable, Start, FixedUpdate,
// Update, LateUpdate, coroutines and Invokes are called by name, in the order that Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static KeyCode? pressed;
        static int frame;
        internal static float time;
        internal static bool loading;
        internal static string activeScene = string.Empty;
        internal static string pendingScene;

        /// <summary>
        /// Set by Application.Quit; the player ends when it sees it.
        /// </summary>
        public static bool quit;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Builds a prefab's template, which Resources.Load returns; it stays out of the world.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            loading = true;
            GameObject template = build();
            loading = false;
            Remove(template, false);
            prefabs[path] = template;
        }

        /// <summary>
        /// The key reads as pressed during the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressed = key;
        }

        public static GameObject Find(string path, bool includeInactive)
        {
            string[] parts = path.Split('/');
            return GameObject.all.FirstOrDefault(g => (includeInactive || g.activeInHierarchy) && Matches(g.transform, parts));
        }

        static bool Matches(Transform transform, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, transform = transform.parent)
            {
                if (transform == null || transform.gameObject.name != parts[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// One frame; the input (a button press) is handled after the pending Starts, as Unity's event
        /// system handles it in the frame's updates.
        /// </summary>
        public static void Frame(Action input = null)
        {
            frame++;
            time += Time.deltaTime;
            Input.down = pressed;
            pressed = null;
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.started && Alive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Each("FixedUpdate");
            if (input != null) input();
            Each("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner != null && !Alive(coroutine.owner)) coroutines.Remove(coroutine);
                else if (coroutine.frame < frame && !Step(coroutine.routine)) coroutines.Remove(coroutine);
            }
            Each("LateUpdate");
            foreach (Invocation invocation in invokes.Where(i => i.time <= time + 0.0001f).ToList())
            {
                invokes.Remove(invocation);
                if (!invocation.owner.gameObject.destroyed) Send(invocation.owner, invocation.method);
            }
            foreach (Object obj in destroys.ToList())
            {
                if (obj is GameObject gameObject) Remove(gameObject, true);
                else if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                    behaviours.Remove(component as MonoBehaviour);
                }
            }
            destroys.Clear();
            Input.down = null;
            if (pendingScene != null) LoadScene();
        }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(root, true);
            activeScene = name;
            Console.WriteLine("Scene " + name);
            int first = GameObject.all.Count;
            loading = true;
            build();
            loading = false;
            foreach (GameObject root in GameObject.all.Skip(first).Where(g => g.transform.parent == null).ToList())
            {
                if (root.activeInHierarchy) Enable(root, false);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return behaviours.Where(b => b.awoken && b.gameObject.activeInHierarchy).ToList();
        }

        static bool Alive(MonoBehaviour behaviour)
        {
            return behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour);
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.started && Alive(behaviour)) Send(behaviour, method);
            }
        }

        static void Remove(GameObject gameObject, bool destroy)
        {
            foreach (Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject, destroy);
            GameObject.all.Remove(gameObject);
            behaviours.RemoveAll(b => b.gameObject == gameObject);
            if (!destroy) return;
            gameObject.destroyed = true;
            if (gameObject.transform.parent != null) gameObject.transform.parent.children.Remove(gameObject.transform);
        }

        /// <summary>
        /// Awake (once) and OnEnable for the scripts of an object that came on, then of its active children.
        /// </summary>
        internal static void Enable(GameObject gameObject, bool activation)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!gameObject.activeInHierarchy) return;
                if (!behaviour.awoken) Awaken(behaviour);
                else if (activation) Send(behaviour, "OnEnable");
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy) Enable(child.gameObject, activation);
            }
        }

        /// <summary>
        /// A script's first coming on: Awake, then OnEnable.
        /// </summary>
        internal static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
            Send(behaviour, "OnEnable");
        }

        /// <summary>
        /// Calls a script's method by name, as Unity does; an exception is logged and the loop goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string name)
        {
            MethodInfo method;
            if (!methods.TryGetValue((behaviour.GetType(), name), out method))
            {
                method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                methods[(behaviour.GetType(), name)] = method;
            }
            try
            {
                if (method != null) method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// A coroutine with no owner (a stand-in's own) runs until it ends.
        /// </summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine)) coroutines.Add(new Coroutine { owner = owner, routine = routine, frame = frame });
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }
    }
}
