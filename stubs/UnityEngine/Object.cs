// Stand-in for the Unity engine (UnityEngine): the object model (Object, GameObject, components, transforms).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return (object)o == null || o._destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = go.CloneInto(null, map);
            copy.name = go.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) Cloning.RemapFields(c, map);
            UnityHost.Awaken(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj, float t = 0f) { UnityHost.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { UnityHost.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject._scene = -1;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return UnityHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _template;
        internal int _scene;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform._gameObject = this;
            _components.Add(transform);
            UnityHost.Register(this);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }
        internal bool IsLive { get { var root = transform.root.gameObject; return !_destroyed && !root._template && UnityHost.IsSceneLive(root._scene); } }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool wasActive = activeInHierarchy;
            _active = value;
            if (wasActive && !value) UnityHost.Deactivated(this);
            else if (value) UnityHost.Awaken(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (type == typeof(RectTransform))
            {
                var rt = new RectTransform();
                transform.MoveInto(rt);
                _components[0] = rt;
                transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type);
            c._gameObject = this;
            Cloning.InitSerialized(c);
            _components.Add(c);
            if (c is MonoBehaviour mb) UnityHost.Register(mb);
            UnityHost.Awaken(this);
            return c;
        }

        public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!_active && !includeInactive) return;
            list.AddRange(_components.OfType<T>());
            foreach (var child in transform._children) child.gameObject.Collect(list, includeInactive);
        }

        public static GameObject Find(string name)
        {
            return UnityHost.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return UnityHost.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal GameObject CloneInto(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, _active = _active };
            map[this] = copy;
            if (transform is RectTransform) copy.AddComponent<RectTransform>();
            map[transform] = copy.transform;
            copy.transform._localPosition = transform._localPosition;
            copy.transform._localRotation = transform._localRotation;
            copy.transform._localScale = transform._localScale;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in _components.Skip(1))
            {
                var cc = (Component)Cloning.Shallow(c);
                cc._gameObject = copy;
                cc.ResetState();
                copy._components.Add(cc);
                if (cc is MonoBehaviour mb) UnityHost.Register(mb);
                map[c] = cc;
            }
            foreach (var child in transform._children.ToList()) child.gameObject.CloneInto(copy.transform, map);
            return copy;
        }
    }

    static class Cloning
    {
        static readonly MethodInfo _memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        public static object Shallow(object o) { return _memberwise.Invoke(o, null); }

        // Unity's serialization copy: references to the copied hierarchy point at the copies, serializable
        // classes and arrays are copied, other references stay.
        public static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (var t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(target, Remap(f.GetValue(target), map));
        }

        // As Unity's deserialization does, serialized fields of strings, arrays, lists and serializable
        // classes are never null.
        public static void InitSerialized(object target)
        {
            for (var t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(target) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && (ft.IsDefined(typeof(SerializableAttribute), false) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        var value = Activator.CreateInstance(ft);
                        InitSerialized(value);
                        f.SetValue(target, value);
                    }
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is Delegate || value is string) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                map[value] = copy;
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = Shallow(value);
            map[value] = clone;
            RemapFields(clone, map);
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool CompareTag(string t) { return _gameObject.CompareTag(t); }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        internal virtual void ResetState() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool _awoken, _started, _enabledCalled;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_awoken && gameObject.activeInHierarchy && value != _enabledCalled)
                {
                    _enabledCalled = value;
                    UnityHost.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
        internal override void ResetState() { _awoken = _started = _enabledCalled = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = UnityHost.FindMethod(GetType(), methodName, Type.EmptyTypes);
            return UnityHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { UnityHost.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { UnityHost.StopCoroutines(this, null); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { StartInvoke(methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { UnityHost.StopCoroutines(this, "invoke:" + methodName); }

        void StartInvoke(string methodName, float time, float repeatRate)
        {
            UnityHost.StartCoroutine(this, InvokeRoutine(methodName, time, repeatRate), "invoke:" + methodName);
        }

        IEnumerator InvokeRoutine(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                UnityHost.Call(this, methodName);
                if (repeatRate < 0) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Transform : Component
    {
        internal Vector3 _localPosition, _localScale = Vector3.one;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3? _eulerHint;
        Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            if (_parent != null) _parent._children.Remove(this);
            _parent = p;
            if (p != null) p._children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        internal void MoveInto(Transform t)
        {
            t._gameObject = _gameObject; t._localPosition = _localPosition; t._localRotation = _localRotation; t._localScale = _localScale;
            t._parent = _parent;
            if (_parent != null) _parent._children[_parent._children.IndexOf(this)] = t;
            foreach (var c in _children) { c._parent = t; t._children.Add(c); }
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; _eulerHint = null; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles
        {
            get { return _eulerHint ?? _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); _eulerHint = value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return rotation * Vector3.Scale(lossyScale, p) + position; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public void Rotate(float x, float y, float z) { localRotation = _localRotation * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
