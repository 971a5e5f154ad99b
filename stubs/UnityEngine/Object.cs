// Stand-in for Unity: Object, GameObject, Component, Transform, Behaviour and MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;

        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj ? this == obj : other == null && this.destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity delays destruction until the end of the current frame; this stub destroys at once,
        /// so the object reads as null and its OnDisable and OnDestroy run within this call.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component component)
            {
                component.gameObject.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // One scene here: no scene load ever destroys anything.
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (!(original is GameObject source))
            {
                throw new NotSupportedException("Only GameObjects are instantiated here.");
            }
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            foreach (GameObject go in copy.Tree())
            {
                go.offScene = false;
                Engine.objects.Add(go);
            }
            copy.Refresh();
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        internal bool offScene;
        internal bool live;
        internal bool hidden;

        public GameObject(string name) : this(name, false, false)
        {
        }

        // An asset is off the scene: not found, not updated, no messages, not destroyed.
        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            this.offScene = asset;
            this.transform = rect ? new RectTransform() : new Transform();
            this.transform.gameObject = this;
            this.components.Add(this.transform);
            if (!asset)
            {
                Engine.objects.Add(this);
                this.live = true;
            }
        }

        public Transform transform { get; }

        /// <summary>
        /// Unity accepts only layers 0 to 31 and logs an error otherwise; this stub stores any int.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => this.activeSelf && (this.transform.parent is null || this.transform.parent.gameObject.activeInHierarchy);

        internal Behaviour[] Behaviours => this.components.OfType<Behaviour>().ToArray();

        /// <summary>
        /// Unlike Unity, a name containing '/' is not read as a path; only whole names match, and
        /// the earliest added match wins.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.live && !go.hidden);

        public void SetActive(bool value)
        {
            this.activeSelf = value;
            this.Refresh();
        }

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => this.components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)this.Attach(typeof(T));

        public void SendMessage(string methodName, object value)
        {
            if (!this.live)
            {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Engine.Send(behaviour, methodName, value) || Engine.Send(behaviour, methodName);
            }
            if (!received)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            this.components.Add(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        internal void Remove(Component component)
        {
            (component as Behaviour)?.Shut();
            this.components.RemoveAll(c => ReferenceEquals(c, component));
            component.destroyed = true;
        }

        // Brings each behaviour in line with whether the object is now active in the scene.
        internal void Refresh()
        {
            bool now = !this.offScene && this.activeInHierarchy;
            if (now == this.live)
            {
                return;
            }
            this.live = now;
            foreach (Behaviour behaviour in this.Behaviours)
            {
                behaviour.Refresh();
            }
            foreach (Transform child in this.transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        internal void DestroyTree()
        {
            if (this.offScene)
            {
                return;
            }
            this.transform.SetParentOnly(null);
            GameObject[] tree = this.Tree().ToArray();
            foreach (GameObject go in tree)
            {
                go.offScene = true;
                go.live = false;
            }
            foreach (Behaviour behaviour in tree.SelectMany(go => go.Behaviours))
            {
                behaviour.Shut();
            }
            foreach (GameObject go in tree)
            {
                Engine.objects.RemoveAll(o => ReferenceEquals(o, go));
                go.components.ForEach(c => c.destroyed = true);
                go.destroyed = true;
            }
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(this.transform.children.SelectMany(c => c.gameObject.Tree()));

        // Builds the same objects and component types, off the scene.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(this.name, this.transform is RectTransform, true);
            copy.layer = this.layer;
            copy.activeSelf = this.activeSelf;
            copy.transform.SetParentOnly(parent);
            copy.transform.localPosition = this.transform.localPosition;
            copy.transform.localScale = this.transform.localScale;
            if (copy.transform is RectTransform rect)
            {
                rect.anchoredPosition3D = ((RectTransform)this.transform).anchoredPosition3D;
            }
            // Unity's Instantiate copies each component's serialized field values; here only the
            // component type and the enabled flag carry over, so other fields start at their
            // defaults.
            foreach (Component component in this.components.Skip(1))
            {
                Component added = copy.Attach(component.GetType());
                if (added is Behaviour behaviour)
                {
                    behaviour.isEnabled = ((Behaviour)component).isEnabled;
                }
            }
            foreach (Transform child in this.transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public override string name
        {
            get => this.gameObject.name;
            set => this.gameObject.name = value;
        }

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => this.gameObject.GetComponents<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        public Transform parent { get; private set; }

        public int childCount => this.children.Count;

        // Position is relative to the parent's, without rotation or scale.
        public Vector3 position
        {
            get => this.parent is null ? this.localPosition : this.parent.position + this.localPosition;
            set => this.localPosition = this.parent is null ? value : value - this.parent.position;
        }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform GetChild(int index) => this.children[index];

        public void SetParent(Transform parent)
        {
            Vector3 world = this.position;
            this.SetParentOnly(parent);
            this.position = world;
            this.gameObject.Refresh();
        }

        internal void SetParentOnly(Transform parent)
        {
            this.parent?.children.RemoveAll(c => ReferenceEquals(c, this));
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D { get; set; }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool running;
        internal bool started;

        public bool enabled
        {
            get => this.isEnabled;
            set
            {
                this.isEnabled = value;
                this.Refresh();
            }
        }

        // Awake once the object is first active; OnEnable/OnDisable as enabled-and-active changes.
        internal void Refresh()
        {
            if (this.gameObject.live && !this.awoken)
            {
                this.awoken = true;
                Engine.Send(this, "Awake");
            }
            bool on = this.awoken && this.isEnabled && this.gameObject.live && !this.destroyed;
            if (on != this.running)
            {
                this.running = on;
                Engine.Send(this, on ? "OnEnable" : "OnDisable");
            }
        }

        internal void Shut()
        {
            if (this.running)
            {
                this.running = false;
                Engine.Send(this, "OnDisable");
            }
            if (this.awoken)
            {
                Engine.Send(this, "OnDestroy");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
