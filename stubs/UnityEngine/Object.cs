// Stand-in for Unity's engine (UnityEngine): objects, components and the transform hierarchy.
// A plain stand-in that lets the game's scripts run; no rendering, no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _ultimoId;
        internal int id = ++_ultimoId;
        internal bool destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }

        static bool EsNulo(Object o) => (object)o == null || o.destroyed;

        // A destroyed Object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b) => EsNulo(a) || EsNulo(b) ? EsNulo(a) && EsNulo(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !EsNulo(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && EsNulo(this);
        public override int GetHashCode() => id;

        internal Object NuevaCopia()
        {
            Object copia = (Object)MemberwiseClone();
            copia.id = ++_ultimoId;
            return copia;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);
        public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _activo = true;
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _activo;
        public bool activeInHierarchy => _activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed)
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            _activo = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T componente = new T { gameObject = this };
            components.Add(componente);
            return componente;
        }

        public Component GetComponent(Type type) => components.Find(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.FindAll(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// Inactive GameObjects are searched too, unlike Unity, whose GetComponentInParent skips
        /// components on inactive GameObjects by default.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => gameObject.GetComponentInParent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Transform : Component
    {
        Transform _parent;
        Vector3 _local;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localPosition { get => _local; set => _local = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            // Only parent position and scale are applied here, unlike Unity, whose world position
            // also follows the parents' rotation; this stub has no rotation.
            get => _parent == null ? _local : _parent.position + Vector3.Scale(_parent.lossyScale, _local);
            set => _local = _parent == null ? value : Vector3.Divide(value - _parent.position, _parent.lossyScale);
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 mundo = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = mundo;
            }
        }
    }
}
