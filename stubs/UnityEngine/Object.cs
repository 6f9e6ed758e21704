// Stand-in for the Unity engine: objects, components and the scene hierarchy, with only the
// members the project's scripts (and the stand-ins beside them) call. PlayerLoop.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, Object has no == overload here, so a destroyed object does not compare equal
    /// to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Clones the object, or the object of the component, with its children; the clone of a
        /// component is returned as that component of the cloned object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = PlayerLoop.Clone(source, parent);
            if (original is GameObject)
            {
                return (T)(Object)clone;
            }
            return (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>The active scene's active objects and their components, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return PlayerLoop.roots.ToList().SelectMany(root => root.Walk()).OfType<T>().ToArray();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        /// <summary>A Transform type among the components (RectTransform) replaces the plain one.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type)))
            {
                AddComponent(type);
            }
            PlayerLoop.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (PlayerLoop.holdAwake == 0 && activeInHierarchy)
            {
                PlayerLoop.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>This object first, then its children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>This object first, then up its parents.</summary>
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            if (found == null && transform.parent != null)
            {
                return transform.parent.gameObject.GetComponentInParent<T>();
            }
            return found;
        }

        /// <summary>Skips inactive objects.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Walk().OfType<T>().ToArray();
        }

        /// <summary>
        /// Deactivating only clears the flag here; Unity would also call OnDisable on the scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && PlayerLoop.holdAwake == 0 && activeInHierarchy)
            {
                PlayerLoop.Awake(this);
            }
        }

        /// <summary>Calls the method on every component that has one; one returning IEnumerator
        /// runs as a coroutine.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (Component component in components.ToList())
            {
                received |= PlayerLoop.Call(component, methodName, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
            }
        }

        /// <summary>The active object with this name, anywhere in the active scene.</summary>
        public static GameObject Find(string name)
        {
            return FindObjectsOfType<GameObject>().FirstOrDefault(found => found.name == name);
        }

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return FindObjectsOfType<GameObject>().FirstOrDefault(found => found.tag == tag);
        }

        /// <summary>This object, its components and its active children's, when it is active.</summary>
        internal IEnumerable<Object> Walk()
        {
            if (!activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Component component in components.ToList())
            {
                yield return component;
            }
            foreach (Transform child in transform.children.ToList())
            {
                foreach (Object found in child.gameObject.Walk())
                {
                    yield return found;
                }
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, then once a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (PlayerLoop.Step(coroutine))
            {
                PlayerLoop.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Positions are not kept, so worldPositionStays changes nothing here.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            else
            {
                PlayerLoop.roots.Remove(gameObject);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                PlayerLoop.roots.Add(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Rect rect;
    }
}
