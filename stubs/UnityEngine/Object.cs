// Stand-in for the game engine (UnityEngine): objects, game objects, components and transforms.
// Only what the game's scripts call, with the engine's behaviour where a script relies on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _NextId = 1;
        readonly int _Id = _NextId++;
        internal bool _Destroyed;
        string _Name = string.Empty;

        public virtual string name { get { return _Name; } set { _Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._Destroyed, bNull = b is null || b._Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && _Destroyed); }
        public override int GetHashCode() { return _Id; }
        /// <summary>
        /// Uses the short type name, while the engine prints the namespace-qualified one, such as
        /// UnityEngine.Transform.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { if (!(obj is null)) Engine.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject._DontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation, null); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy) { T c = go.GetComponent<T>(); if (c != null) return c; }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _Components = new List<Component>();
        internal bool _ActiveSelf = true;
        internal bool _IsAsset;
        internal bool _DontDestroy;
        /// <summary>
        /// Any string is accepted here; the engine throws when a tag is set that is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            _Components.Add(t);
            Engine.Register(this);
            foreach (Type c in components) if (!typeof(Transform).IsAssignableFrom(c)) AddComponent(c);
        }

        public Transform transform { get { return (Transform)_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (_Destroyed || _IsAsset) return false;
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject._ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            _ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            _Components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in _Components) if (c is T t && !c._Destroyed) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in _Components) if (type.IsInstanceOfType(c) && !c._Destroyed) return c; return null; }
        public T[] GetComponents<T>() { return _Components.Where(c => !c._Destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject go in Hierarchy(includeInactive)) { T c = go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Hierarchy(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();
        }
        /// <summary>
        /// Checks every ancestor, inactive ones included, while the engine's overload without
        /// includeInactive returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !_IsAsset) yield break;
            if (!includeInactive && !_ActiveSelf) yield break;
            yield return this;
            foreach (Transform child in transform._Children.ToArray())
                foreach (GameObject go in child.gameObject.Hierarchy(includeInactive)) yield return go;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in _Components.ToArray())
                if (c is MonoBehaviour mb && !c._Destroyed) received |= Engine.SendTo(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                GameObject root = Find(parts[0]);
                Transform t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return Engine.SceneObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        GameObject _GameObject;
        public GameObject gameObject { get { return _GameObject; } internal set { _GameObject = value; } }
        public Transform transform { get { return _GameObject.transform; } }
        public override string name { get { return _GameObject.name; } set { _GameObject.name = value; } }
        public string tag { get { return _GameObject.tag; } set { _GameObject.tag = value; } }
        public bool CompareTag(string t) { return _GameObject.tag == t; }
        public T GetComponent<T>() { return _GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return _GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _GameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _Enabled = true;
        public bool enabled
        {
            get { return _Enabled; }
            set { if (_Enabled == value) return; _Enabled = value; Engine.EnabledChanged(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine._Done = true; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _Parent;
        internal readonly List<Transform> _Children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        Quaternion _LocalRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get { return _LocalRotation; } set { _LocalRotation = value.Normalized(); } }
        public Transform parent { get { return _Parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t._Parent != null) t = t._Parent; return t; } }
        public int childCount { get { return _Children.Count; } }
        public Transform GetChild(int index) { return _Children[index]; }
        public IEnumerator GetEnumerator() { return _Children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (_Parent != null) _Parent._Children.Remove(this);
            _Parent = p;
            if (p != null) p._Children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Vector3 lossyScale { get { return _Parent == null ? localScale : Vector3.Scale(_Parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return _Parent == null ? localPosition : _Parent.TransformPoint(localPosition); }
            set { localPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation; }
            set { localRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        /// <summary>Moves in the transform's own axes.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t._Children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        /// <summary>
        /// Maps straight onto localPosition and ignores anchors and pivot, whereas the engine
        /// measures it from the anchor reference point, so the two agree only when that point
        /// coincides with the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Holds one type; the engine's attribute also has m_Type1 and m_Type2 and constructors
        /// taking two or three types.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
}
