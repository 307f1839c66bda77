// Stand-in for the Unity engine: objects, components and transforms, with only the members that
// src/ calls. Destroyed objects compare == null and refuse SetActive, as the engine's do.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool destroyed => false;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null, original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return Engine.Arrived(clone);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Arrived(original.Clone(parent, original.name + "(Clone)"));
        }

        /// <summary>
        /// Only a GameObject is accepted here: Unity also takes a component and keeps its object,
        /// where this cast throws InvalidCastException.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Destroys the whole GameObject; given a component, Unity destroys just that component,
        /// where this cast throws.
        /// </summary>
        public static void DestroyImmediate(Object target) => ((GameObject)target).Destroy();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, dead;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.roots.Add(transform);
        }

        internal override bool destroyed => dead;
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !dead && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (dead) throw new System.InvalidOperationException("The object " + name + " has been destroyed but you are still trying to access it.");
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !Engine.loading)
            {
                if (was) Engine.Disable(this); else Engine.Enable(this);
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && !Engine.loading && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            // A message that no script receives is dropped silently; Unity's SendMessage, which
            // requires a receiver by default, logs an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Send(methodName, value);
        }

        /// <summary>
        /// Names are matched whole; Unity reads a "/" in the name as a hierarchy path, which this
        /// stub does not.
        /// </summary>
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that is not defined gives null here; Unity throws UnityException for a tag missing
        /// from its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag);

        internal GameObject Clone(Transform parent, string cloneName)
        {
            var copy = new GameObject(cloneName) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                Component copied = component.Copy();
                copied.gameObject = copy;
                copy.components.Add(copied);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, child.name);
            return copy;
        }

        internal void Destroy()
        {
            transform.siblings.Remove(transform);
            MarkDead();
        }

        void MarkDead()
        {
            dead = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDead();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool destroyed => gameObject.dead;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>
        /// Calls the method of that name, public or private, as the engine sends its messages; a
        /// method without parameters is called without the value.
        /// </summary>
        internal void Send(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || gameObject.dead) return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal List<Transform> siblings => parentTransform?.children ?? Engine.roots;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Setting the parent keeps localPosition, so the world position moves; Unity keeps
                // the world position instead.
                siblings.Remove(this);
                parentTransform = value;
                siblings.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Parents in these scenes are never rotated or scaled, so only positions add up.
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value;
        }
    }
}
