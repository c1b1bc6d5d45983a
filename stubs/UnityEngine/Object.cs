// Stand-in for the Unity engine: objects, their components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Components of active objects only, as the engine finds them.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable is sent, as Unity would send.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            // As the engine's serializer does, a serialized list or array field is never left null.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = field.FieldType;
                bool isList = type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                if (isList && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                {
                    field.SetValue(component, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // This object first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        // Finds the coroutine method by name, private ones too, and runs it to its first yield.
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Returns nothing, where Unity hands back a Coroutine for StopCoroutine; a coroutine
            // here runs on until it ends or its object goes inactive.
            Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;

        public Quaternion rotation { get; set; } = Quaternion.identity;
        // A parent's rotation doesn't pass to its children here: the scenes never turn a parent.
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * Vector3.forward;

        // Children move with their parent.
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 shift = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += shift;
                }
            }
        }

        // Setting the parent keeps the world position, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }
}
