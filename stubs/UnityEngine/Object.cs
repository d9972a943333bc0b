// Stand-in for the Unity engine: objects, components and behaviours. Host runs their messages.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Objects register with Host when built, and a destroyed flag makes them compare equal to
    /// null. Instantiate copies a tree through Host.Copy, and Destroy queues objects there.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static implicit operator bool(Object _o) => !ReferenceEquals(_o, null) && !_o.destroyed;
        public static bool operator ==(Object _a, Object _b) => (bool)_a == (bool)_b && (!_a || ReferenceEquals(_a, _b));
        public static bool operator !=(Object _a, Object _b) => !(_a == _b);
        public override bool Equals(object _o) => base.Equals(_o);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>
        /// Only GameObjects can be instantiated here; a component fails this cast, where Unity
        /// would copy its whole object.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object => (T)(Object)Host.Copy((GameObject)(Object)_original);

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            GameObject go = Host.Copy((GameObject)(Object)_original);
            go.transform.SetParent(_parent, false);
            return (T)(Object)go;
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            GameObject go = Host.Copy((GameObject)(Object)_original);
            go.transform.position = _position;
            go.transform.rotation = _rotation;
            return (T)(Object)go;
        }

        public static void Destroy(Object _obj, float _t = 0f) => Host.Destroy(_obj, _t);

        public static void DontDestroyOnLoad(Object _target) => ((GameObject)_target).kept = true;

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool asset;

        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string _name = "GameObject")
        {
            name = _name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, this calls no Awake or OnEnable; the behaviour gets them only if a
            // later Host.Wake reaches it.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            activeInHierarchy ? new[] { GetComponent<T>() }.Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null) : default;

        public T GetComponentInParent<T>()
        {
            T c = GetComponent<T>();
            return c != null || transform.parent == null ? c : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive(bool _value)
        {
            // Deactivating sends no OnDisable, and reactivating wakes only behaviours never
            // awoken, so OnEnable is not sent again as it is in Unity.
            activeSelf = _value;
            if (_value && !asset)
            {
                Host.Wake(Host.Tree(this).ToList());
            }
        }

        public void SendMessage(string _methodName)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                Host.Call(m, _methodName);
            }
        }

        public static GameObject Find(string _name) => Host.objects.FirstOrDefault(o => o.name == _name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        // Runtime state that a copy made by Instantiate must not share with its original.
        internal virtual void Cloned()
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator _routine) => Host.StartCoroutine(this, _routine);

        public void InvokeRepeating(string _methodName, float _time, float _repeatRate) =>
            Host.timers.Add(new Host.Timer { owner = this, method = _methodName, next = Time.time + _time, rate = _repeatRate });

        internal override void Cloned()
        {
            awoken = started = false;
        }
    }

    // A parent's position carries its children; its rotation does not move them, as nothing is drawn.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void SetParent(Transform _parent, bool _worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = _parent;
            parent?.children.Add(this);
            if (_worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }
}
