// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): objects in a scene, their components and their tree. A destroyed
// object equals null, as in Unity. Only the members the game's scripts and the start use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (Dead(a) && Dead(b));

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !Dead(o);

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the whole tree of a GameObject.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy((GameObject)(Object)original);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.localEulerAngles = rotation.euler;
            return (T)(Object)copy;
        }

        /// <summary>Destroys a GameObject and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !Dead(go)) Engine.destroyQueue.Add(go);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool isPrefab;
        internal bool started;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => activeSelf_ && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf_ = value;
            if (value) Engine.AwakeTree(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.AwakeTree(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            c.OnAdded();
        }

        /// <summary>The first active object in the scene with the tag.</summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        static int count;
        internal GameObject gameObject_;
        internal bool awoken, started;
        internal int id = ++count;

        public GameObject gameObject { get => gameObject_; internal set => gameObject_ = value; }
        public Transform transform => gameObject_.transform;
        public string tag => gameObject_.tag;
        public T GetComponent<T>() => gameObject_.GetComponent<T>();

        /// <summary>Adds what the component needs beside it, as Unity's RequireComponent does.</summary>
        internal virtual void OnAdded() { }

        internal Component CloneComponent()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            c.id = ++count;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    /// <summary>
    /// Position is the parent's position plus localPosition; rotation is kept as Euler angles,
    /// the parent's added to the object's own.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        Vector3 euler;
        Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent_ is null ? localPosition : parent_.position + localPosition;
            set => localPosition = parent_ is null ? value : value - parent_.position;
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get => parent_;
            set
            {
                Vector3 p = position;
                parent_?.children.Remove(this);
                parent_ = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation => Quaternion.Euler(parent_ is null ? euler : parent_.rotation.euler + euler);

        public void Rotate(Vector3 eulers) => localEulerAngles = euler + eulers;

        static float Wrap(float a) => ((a % 360f) + 360f) % 360f;
    }
}
