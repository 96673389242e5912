// Stand-in for the Unity engine: the scene graph (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). The life cycle and the frame loop that drive it are in UnityHost.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        // Read by == from the computer opponent's worker thread, so it is the only state == touches.
        internal volatile bool _destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed;
            bool bNull = (object)b == null || b._destroyed;
            if ((object)a == null || (object)b == null) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return (object)o != null && !o._destroyed; }
        public override bool Equals(object other) { return (other == null || other is Object) && this == (other as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return UnityHost.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)UnityHost.Clone(original); }
        public static void Destroy(Object obj) { UnityHost.QueueDestroy(obj); }
        public static T FindObjectOfType<T>() where T : Object { return UnityHost.FindOfType<T>(); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component c ? c._go : null);
            if (go == null) return;
            if (go._transform._parent != null) UnityHost.Print("DontDestroyOnLoad only works for root GameObjects (" + go.name + ")");
            else go._keep = true;
        }

        // Instantiate of an asset (Sprite, Material, ...): a copy named "<name>(Clone)".
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy._destroyed = false;
            copy.name = name + "(Clone)";
            return copy;
        }

        internal void CheckAlive()
        {
            if (_destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly Transform _transform;
        internal bool _activeSelf = true;
        internal bool _live;      // Awake/OnEnable have run for the current activation
        internal bool _template;  // a prefab loaded by Resources: never in the world, never runs
        internal bool _keep;      // DontDestroyOnLoad

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inWorld)
        {
            this.name = name;
            _transform = new Transform();
            _transform._go = this;
            _components.Add(_transform);
            if (inWorld)
            {
                UnityHost.Roots.Add(this);
                _live = true;
            }
        }

        public Transform transform { get { CheckAlive(); return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed) return false;
                for (Transform t = _transform; t != null; t = t._parent)
                    if (!t._go._activeSelf || t._go._template) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            CheckAlive();
            if (_activeSelf == value) return;
            _activeSelf = value;
            if (value) UnityHost.Activate(this);
            else UnityHost.Deactivate(this);
        }

        public T GetComponent<T>()
        {
            CheckAlive();
            foreach (Component c in _components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            CheckAlive();
            return (T)UnityHost.AddComponent(this, typeof(T));
        }

        // On this object and its descendants that are active in the hierarchy.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go._components)
                if (c is T found) list.Add(found);
            foreach (Transform child in go._transform._children) Collect(child._go, list);
        }

        public void SendMessage(string methodName) { UnityHost.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { UnityHost.SendMessage(this, methodName, value, true); }
    }

    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject { get { CheckAlive(); return _go; } }
        public Transform transform { get { return gameObject._transform; } }

        // A component's name is its object's name.
        public override string name
        {
            get { return _go != null ? _go.name : base.name; }
            set { if (_go != null) _go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public sealed class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _euler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        // Kept in [0, 360) as Unity reports them.
        public Vector3 localEulerAngles
        {
            get { return _euler; }
            set { _euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        private static float Wrap(float a)
        {
            a %= 360f;
            return a < 0 ? a + 360f : a;
        }

        /// <summary>
        /// Read-only in this stub; Unity's Transform.parent can also be set.
        /// </summary>
        public Transform parent { get { return _parent; } }
        public int childCount { get { return _children.Count; } }
        /// <summary>
        /// A bad index throws the list's ArgumentOutOfRangeException here, unlike Unity, which
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return _children[index]; }

        // Unity keeps the world position by default; the stand-in keeps the local position (the
        // scripts set it right after).
        public void SetParent(Transform parent) { UnityHost.SetParent(this, parent); }

        // A direct child by name, active or not ("a/b" walks down, as in Unity).
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t._children)
                    if (c._go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // World position from the parents' positions, scales and z rotations.
        public Vector3 position
        {
            // This stub gives position only a getter; Unity's Transform.position can also be set.
            get
            {
                Vector3 p = localPosition;
                for (Transform t = _parent; t != null; t = t._parent)
                {
                    Vector3 s = t.localScale;
                    float x = p.x * s.x, y = p.y * s.y;
                    double r = t.localEulerAngles.z * Math.PI / 180.0;
                    float c = (float)Math.Cos(r), sn = (float)Math.Sin(r);
                    p = new Vector3(x * c - y * sn, x * sn + y * c, p.z * s.z) + t.localPosition;
                }
                return p;
            }
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b) UnityHost.EnabledChanged(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _onEnabled;
    }
}
