// Stand-in for the Unity engine (not the engine): the objects, components and transforms of the
// UnityEngine namespace, with only the members that the game's scripts call. Host.cs runs their loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.destroys.Add(obj);
        }

        /// <summary>
        /// Keeps a root object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// Copies an object tree with its components; references inside the tree point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // Only a GameObject can be copied in this stub, so passing a component fails the cast.
            // Unity also takes a component: it clones that component's object and returns the copy
            // of the component.
            GameObject copy = Copy((GameObject)(Object)original, null, copies);
            copy.name += "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object pointed))
                            field.SetValue(component, pointed);
                    }
                }
            }
            if (copy.activeInHierarchy) Host.Enable(copy, false);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)source.MemberwiseClone();
            copies[source] = copy;
            copy.components = new List<Component>();
            GameObject.all.Add(copy);
            foreach (Component component in source.components)
            {
                // MemberwiseClone copies fields shallowly, so a list or array held by a script
                // stays shared between the original and the copy. Only direct Object fields are
                // remapped to the copies. Unity copies serialized collections along with the
                // object.
                Component clone = (Component)component.MemberwiseClone();
                copies[component] = clone;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.Attach(clone);
            }
            copy.transform = (Transform)copies[source.transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            if (parent != null) parent.children.Add(copy.transform);
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object in the world, in creation order; prefab templates are not in it.
        /// </summary>
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        internal bool destroyed;
        bool active = true;
        /// <summary>
        /// Any string can be set as the tag here. Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            all.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Host.behaviours.Add(behaviour);
        }

        /// <summary>
        /// Outside a scene's building, a script added to an active object gets Awake and OnEnable at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour && !Host.loading && activeInHierarchy) Host.Awaken(behaviour);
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

        /// <summary>
        /// Turning an inactive object on gives its scripts Awake (the first time) and OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Turning an object off sends no OnDisable in this stub, while Unity calls OnDisable
            // on its enabled scripts.
            active = value;
            if (!was && activeInHierarchy && !Host.loading) Host.Enable(this, true);
        }

        /// <summary>
        /// Sees active objects only; takes a name or a path such as "Canvas/Mask".
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.Find(name, false);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this to false here does not stop Start or the updates that Host calls. Unity
        /// skips those for a disabled script.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the first step at once, then one step a frame while the object is active.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, time = Host.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent { get; internal set; }

        public Vector3 position
        {
            // Only parent offsets are added. Unity also applies each parent's rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Takes a path below this transform, inactive children included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                found = found == null ? null : found.children.FirstOrDefault(c => c.gameObject.name == part);
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }
}
