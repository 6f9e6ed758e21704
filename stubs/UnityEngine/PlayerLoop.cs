// Stand-in for the Unity engine's player loop, driven by a host (the example, the tests): it loads
// the scenes the host registered, calls the scripts' Awake, Start and Update, steps coroutines,
// and clones and destroys objects as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<Object> destroyQueue = new HashSet<Object>();
        /// <summary>Above zero while a scene or a clone is put together: Awake waits for the whole.</summary>
        internal static int holdAwake;
        internal static string sceneName = string.Empty;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The builder puts the scene's objects together, as Unity loads a scene file.</summary>
        public static void Register(string scene, Action build)
        {
            builders[scene] = build;
        }

        /// <summary>One frame: a scene asked for loads, Start, Update, coroutines, then Destroy.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            if (pendingScene != null)
            {
                Load();
            }
            foreach (Component component in Object.FindObjectsOfType<Component>().Where(component => !component.started))
            {
                if (component.gameObject.activeInHierarchy && !component.destroyed)
                {
                    component.started = true;
                    Call(component, "Start");
                }
            }
            foreach (Component component in Object.FindObjectsOfType<Component>())
            {
                if (component.started && component.gameObject.activeInHierarchy && !component.destroyed)
                {
                    Call(component, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (Ready(coroutine) && !Step(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (Object obj in destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
        }

        static void Load()
        {
            Debug.Log("Loading scene " + pendingScene);
            foreach (GameObject root in roots.ToList())
            {
                DestroyNow(root);
            }
            coroutines.Clear();
            sceneName = pendingScene;
            pendingScene = null;
            holdAwake++;
            builders[sceneName]();
            holdAwake--;
            foreach (GameObject root in roots.ToList().Where(root => root.activeSelf))
            {
                Awake(root);
            }
        }

        internal static void Awake(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToList())
            {
                Awake(component);
            }
            foreach (Transform child in gameObject.transform.children.ToList().Where(child => child.gameObject.activeSelf))
            {
                Awake(child.gameObject);
            }
        }

        internal static void Awake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
        }

        static bool Ready(Coroutine coroutine)
        {
            switch (coroutine.routine.Current)
            {
                case WaitForSeconds _:
                    return Time.time >= coroutine.resumeAt;
                case WWW www:
                    return www.isDone;
                // Any other yielded value, null included, resumes the routine at the next frame.
                // Unity waits until a yielded IEnumerator or Coroutine has finished, while this
                // stub resumes without waiting for it.
                default:
                    return true;
            }
        }

        /// <summary>Runs the routine to its next yield; false when it has ended or thrown.</summary>
        internal static bool Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            if (coroutine.routine.Current is WaitForSeconds wait)
            {
                coroutine.resumeAt = Time.time + wait.seconds;
            }
            return true;
        }

        /// <summary>
        /// Calls the most derived method of that name, public or not, taking as many arguments;
        /// an exception is logged, as Unity does. False when the component has no such method.
        /// </summary>
        internal static bool Call(Component component, string methodName, params object[] args)
        {
            (Type, string, int) key = (component.GetType(), methodName, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(found => found.Name == methodName && found.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                if (method.Invoke(component, args) is IEnumerator routine && component is MonoBehaviour behaviour)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Call(component, "OnDestroy");
                return;
            }
            GameObject gameObject = (GameObject)obj;
            foreach (Component part in gameObject.components)
            {
                part.destroyed = true;
                Call(part, "OnDestroy");
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            if (gameObject.transform.parent != null)
            {
                gameObject.transform.parent.children.Remove(gameObject.transform);
            }
            roots.Remove(gameObject);
        }

        /// <summary>
        /// Copies the object and its children with their components' serialized fields (public or
        /// [SerializeField]); references inside the copied hierarchy point at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            holdAwake++;
            GameObject clone = CloneTree(source, copies);
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(pair => pair.Key is Component))
            {
                (pair.Key as ISerializationCallbackReceiver)?.OnBeforeSerialize();
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Serialized))
                    {
                        // Only Object references are mapped to their copies. An instance of a
                        // serializable class, also one held in a list, is shared between original
                        // and copy here, whereas Unity's Instantiate gives the copy its own
                        // instance.
                        field.SetValue(pair.Value, Copy(field.GetValue(pair.Key), copies));
                    }
                }
                (pair.Value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            }
            holdAwake--;
            if (holdAwake == 0 && clone.activeInHierarchy)
            {
                Awake(clone);
            }
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(source.name, source.transform.GetType());
            clone.tag = source.tag;
            clone.SetActive(source.activeSelf);
            copies[source] = clone;
            copies[source.transform] = clone.transform;
            foreach (Component component in source.components.Skip(1))
            {
                copies[component] = clone.AddComponent(component.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copies).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        static bool Serialized(FieldInfo field)
        {
            Type type = field.FieldType;
            return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                && !type.IsInterface && !typeof(Delegate).IsAssignableFrom(type)
                && (!type.IsGenericType || type.GetGenericTypeDefinition() == typeof(List<>));
        }

        static object Copy(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj)
            {
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Copy(array.GetValue(i), copies), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Copy(item, copies));
                }
                return copy;
            }
            return value;
        }
    }
}
