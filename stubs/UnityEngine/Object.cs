// A plain stand-in for the Unity engine, not the engine: objects, components and the behaviour
// base class, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // Like Unity's: a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindAnyObjectByType<T>() where T : Object => FindFirstObjectByType<T>();

        public static T FindFirstObjectByType<T>() where T : Object =>
            Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>Carried out at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only Awake runs for components that have just become active. Unlike Unity, no
            // OnEnable or OnDisable is ever called.
            activeSelf = value;
            Engine.AwakeActive();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // While a scene builder runs, Awake is held back until the build ends. Unity instead
            // runs Awake inside AddComponent when the object is active.
            Engine.AwakeActive();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Only active objects are found, as in Unity.</summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);

        internal bool IsUnder(GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() =>
            Engine.Active().Where(o => o.IsUnder(gameObject)).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a world position kept apart from the parent. Unlike Unity, moving a parent does
        /// not move the objects under it.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>Hiding a parent hides what is in it.</summary>
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the named method after that much scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
