// Stand-in for the Unity engine's object model (not a rebuild of Unity): objects, components,
// transforms and the script base class, with only the members that src/ and the start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// This Object doesn't override == as Unity's does, so a destroyed object still differs from
    /// null; only the destroyed flag marks it.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj) => Host.destroyLater(obj);

        /// <summary>
        /// Only a GameObject is copied here; Unity also takes a component, copies its whole
        /// GameObject and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Host.instantiate(original as GameObject) as T;

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only Awake is raised on activation here; OnEnable and OnDisable, which Unity also
            // calls, never run.
            if (!was && activeInHierarchy)
                Host.wake(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            attach(component);
            if (activeInHierarchy)
                Host.wake(this);
            return component;
        }

        internal void attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
                Host.serializedDefaults(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// The name is compared with each object's own name only, so a hierarchy path, which
        /// Unity's Find accepts, finds nothing.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.allObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject?.name ?? ""; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Host.startCoroutine(this, routine);

        public void StopAllCoroutines() => Host.stopCoroutines(this);

        public void Invoke(string methodName, float time) => Host.invoke(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invoke(this, methodName, time, repeatRate);

        // Calls the named method, public or not, as an animation event or an Invoke does.
        internal bool call(string methodName, params object[] args)
        {
            var key = (GetType(), methodName, args.Length);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    args.Select(a => a.GetType()).ToArray(), null);
            if (method == null)
                return false;
            Host.guard(() => method.Invoke(this, args));
            return true;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles { get; set; }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// Parents' rotation and scale play no part here, and SetParent ignores worldPositionStays
        /// and keeps localPosition, so reparenting moves the world position, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            attachTo(newParent);
            if (!was && gameObject.activeInHierarchy)
                Host.wake(gameObject);
        }

        internal void attachTo(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Host.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                Host.roots.Add(gameObject);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) =>
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
