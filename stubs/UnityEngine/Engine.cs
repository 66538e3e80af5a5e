// Stand-in for the game engine's player loop: scenes, the frame loop, script callbacks, time,
// Invoke, coroutines, destruction, Instantiate, the trigger physics and the log. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A component the engine itself advances once a frame (agents, animations).</summary>
    internal interface IEngineTick { void Tick(float deltaTime); }

    public static class Engine
    {
        /// <summary>
        /// Each frame advances time by this fixed step times timeScale, not by the real time that
        /// passed. In Unity, deltaTime changes from frame to frame. At timeScale 1, thirty frames
        /// make one second.
        /// </summary>
        public const float FrameStep = 1f / 30f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> Log = new List<string>();
        public static int ErrorCount;
        public static TextWriter Output = Console.Out;
        public static string SaveFolder = "save";
        public static bool QuitRequested;
        /// <summary>Called once a frame after the scripts' Update (the add-ons' own updates).</summary>
        public static event Action FrameUpdate;
        public static string ActiveScene = string.Empty;

        static readonly List<GameObject> _Objects = new List<GameObject>();
        static readonly List<Component> _Components = new List<Component>();
        static readonly HashSet<Component> _Awoken = new HashSet<Component>(), _Started = new HashSet<Component>();
        static readonly List<InvokeEntry> _Invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> _DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<(Collider, Collider)> _Contacts = new HashSet<(Collider, Collider)>();
        static readonly List<AsyncOperation> _PendingLoads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> _Methods = new Dictionary<(Type, string), MethodInfo>();
        static string _PendingScene;
        static bool _Loading;

        class InvokeEntry { public MonoBehaviour Target; public string Method; public float Time; }

        #region scenes
        /// <summary>Destroys everything, even objects kept across loads, and forgets the time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _Objects.ToArray()) DestroyNow(go);
            _Objects.Clear(); _Components.Clear(); _Awoken.Clear(); _Started.Clear();
            _Invokes.Clear(); _Coroutines.Clear(); _DestroyQueue.Clear(); _Contacts.Clear(); _PendingLoads.Clear();
            _PendingScene = null; ActiveScene = string.Empty; QuitRequested = false; ErrorCount = 0; Log.Clear();
            Time.time = 0f; Time.timeScale = 1f; Time.frameCount = 0; Time.deltaTime = 0f;
            Input.Clear();
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            _PendingScene = name;
            if (op != null) _PendingLoads.Add(op);
        }

        /// <summary>Loads a scene at once: every object not kept across loads is destroyed, the scene's builder
        /// makes its objects, then every active component wakes.</summary>
        public static void LoadScene(string name)
        {
            _PendingScene = null;
            if (!Scenes.TryGetValue(name, out Action builder))
            {
                // An unknown scene only logs a message here, and the pending loads are still
                // marked done. Unity reports an error for a scene that is not in the build.
                Debug.Log("Scene '" + name + "' is not built yet.");
                foreach (AsyncOperation op in _PendingLoads) op.isDone = true;
                _PendingLoads.Clear();
                return;
            }
            foreach (GameObject go in _Objects.ToArray())
                if (go.transform.parent == null && !go._DontDestroy) DestroyNow(go);
            _Contacts.Clear();
            ActiveScene = name;
            _Loading = true;
            try { builder(); }
            finally { _Loading = false; }
            foreach (GameObject go in _Objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Wake(go);
            foreach (AsyncOperation op in _PendingLoads) op.isDone = true;
            _PendingLoads.Clear();
        }
        #endregion

        #region objects
        /// <summary>Every object of the loaded scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects() { return _Objects.ToArray(); }

        internal static void Register(GameObject go) { _Objects.Add(go); }

        /// <summary>Takes a built object out of the scene and keeps it as a prefab asset: it is not found,
        /// woken or updated; Instantiate makes live copies of it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.Hierarchy(true).ToList())
            {
                g._IsAsset = true;
                _Objects.Remove(g);
                foreach (Component c in g._Components) _Components.Remove(c);
            }
            return go;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject._IsAsset) return;
            _Components.Add(c);
            if (!_Loading && c.gameObject.activeInHierarchy) WakeComponent(c);
        }

        internal static void Wake(GameObject root)
        {
            foreach (GameObject go in root.Hierarchy(false).ToList())
                foreach (Component c in go._Components.ToList()) WakeComponent(c);
        }

        static void WakeComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || c._Destroyed) return;
            if (_Awoken.Add(c)) Call(mb, "Awake");
            if (mb.enabled && !c._Destroyed && c.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go) { Wake(go); }

        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in root.Hierarchy(true).ToList())
                foreach (Component c in go._Components.ToList())
                    if (c is MonoBehaviour mb)
                    {
                        foreach (Coroutine co in _Coroutines) if (co._Owner == mb) co._Done = true;
                        if (mb.enabled && _Awoken.Contains(mb)) Call(mb, "OnDisable");
                    }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !_Awoken.Contains(mb) || !b.gameObject.activeInHierarchy) return;
            Call(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (_DestroyQueue.Any(e => ReferenceEquals(e.Key, obj))) return;
            _DestroyQueue.Add(new KeyValuePair<Object, float>(obj, t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform._Children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go._Components.ToList()) DestroyComponent(c);
                if (go.transform._Parent != null) go.transform._Parent._Children.Remove(go.transform);
                go._Destroyed = true;
                _Objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                DestroyComponent(comp);
                comp.gameObject._Components.Remove(comp);
            }
            else obj._Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && _Awoken.Contains(mb))
            {
                if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c._Destroyed = true;
            _Components.Remove(c);
            _Awoken.Remove(c); _Started.Remove(c);
        }
        #endregion

        #region frame
        /// <summary>Runs one frame: pending Starts, FixedUpdate, triggers, Update, Invoke, coroutines, the
        /// add-ons' updates, LateUpdate, then the destructions and the scene switch asked for in the frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            // FixedUpdate runs exactly once a frame and uses the same step as Update. Unity runs
            // it zero or more times a frame on its own fixed timestep.
            foreach (MonoBehaviour mb in Live()) Call(mb, "FixedUpdate");
            Physics.Step(_Contacts, _Components);
            foreach (MonoBehaviour mb in Live()) Call(mb, "Update");
            foreach (Component c in _Components.ToArray())
                if (c is IEngineTick tick && !c._Destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled))
                    Guard(() => tick.Tick(Time.deltaTime));
            RunInvokes();
            RunCoroutines();
            if (FrameUpdate != null) Guard(FrameUpdate);
            foreach (MonoBehaviour mb in Live()) Call(mb, "LateUpdate");

            for (int i = _DestroyQueue.Count - 1; i >= 0; i--)
            {
                KeyValuePair<Object, float> e = _DestroyQueue[i];
                float left = e.Value - Time.deltaTime;
                if (e.Value <= 0f || left <= 0f) { _DestroyQueue.RemoveAt(i); DestroyNow(e.Key); }
                else _DestroyQueue[i] = new KeyValuePair<Object, float>(e.Key, left);
            }
            Input.EndFrame();
            if (_PendingScene != null) LoadScene(_PendingScene);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 4; pass++)
            {
                List<MonoBehaviour> pending = _Components.OfType<MonoBehaviour>()
                    .Where(mb => !_Started.Contains(mb) && _Awoken.Contains(mb) && mb.enabled && mb.gameObject.activeInHierarchy).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb._Destroyed || !_Started.Add(mb)) continue;
                    MethodInfo m = FindMethod(mb.GetType(), "Start", null);
                    if (m != null && m.ReturnType == typeof(IEnumerator))
                        Guard(() => StartCoroutine(mb, (IEnumerator)m.Invoke(mb, null)));
                    else Call(mb, "Start");
                }
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (Component c in _Components.ToArray())
                if (c is MonoBehaviour mb && !mb._Destroyed && mb.enabled && _Started.Contains(mb) && mb.gameObject.activeInHierarchy)
                    yield return mb;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in _Invokes.ToArray())
            {
                if (e.Target._Destroyed) { _Invokes.Remove(e); continue; }
                e.Time -= Time.deltaTime;
                if (e.Time > 0f) continue;
                _Invokes.Remove(e);
                Call(e.Target, e.Method);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            _Invokes.Add(new InvokeEntry { Target = mb, Method = method, Time = time });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { _Invokes.RemoveAll(e => e.Target == mb && e.Method == method); }
        #endregion

        #region coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { _Owner = owner };
            co._Stack.Push(routine);
            _Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in _Coroutines.ToArray())
            {
                if (co._Done || co._Owner._Destroyed || !co._Owner.gameObject.activeInHierarchy) { co._Done = true; _Coroutines.Remove(co); continue; }
                if (co._YieldFrame == Time.frameCount) continue;
                object w = co._Wait;
                if (w is WaitForSeconds wfs) { co._Left -= Time.deltaTime; if (co._Left > 0f) continue; }
                else if (w is AsyncOperation op) { if (!op.isDone) continue; }
                else if (w is Coroutine other) { if (!other._Done) continue; }
                Step(co);
                if (co._Done) _Coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            while (co._Stack.Count > 0)
            {
                IEnumerator top = co._Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(Unwrap(ex)); co._Done = true; return; }
                if (!more) { co._Stack.Pop(); continue; }
                object w = top.Current;
                if (w is IEnumerator nested) { co._Stack.Push(nested); continue; }
                co._Wait = w;
                co._YieldFrame = Time.frameCount;
                if (w is WaitForSeconds wfs) co._Left = wfs.m_Seconds;
                return;
            }
            co._Done = true;
        }
        #endregion

        #region calls
        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var key = (type, name + (arg == null ? "" : "|" + arg.GetType().FullName));
            if (_Methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo best = null;
            for (Type t = type; t != null && best == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) { best = m; break; }
                    if (ps.Length == 0 && (best == null || arg == null)) best = m;
                    else if (ps.Length == 1 && arg == null && best == null) best = m;
                }
            _Methods[key] = best;
            return best;
        }

        /// <summary>Calls a script's method by name, as the engine does for its messages; an exception is
        /// logged and the frame goes on. Returns whether the script has such a method.</summary>
        internal static bool SendTo(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            Guard(() => m.Invoke(mb, args));
            return true;
        }

        static void Call(MonoBehaviour mb, string name) { if (!mb._Destroyed) SendTo(mb, name, null); }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception ex) { Debug.LogException(Unwrap(ex)); }
        }

        static Exception Unwrap(Exception ex)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            return ex;
        }

        internal static void Write(string line, bool error)
        {
            Log.Add(line);
            if (error) ErrorCount++;
            Output?.WriteLine(line);
        }
        #endregion

        #region instantiate
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map, null);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Transform ft)
                {
                    Transform tt = (Transform)pair.Value;
                    tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
                }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) Wake(copy);
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, Transform parent)
        {
            bool rect = src.transform is RectTransform;
            GameObject go = new GameObject(src.name, rect ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag; go._ActiveSelf = src._ActiveSelf;
            if (rect)
            {
                RectTransform from = (RectTransform)src.transform, to = (RectTransform)go.transform;
                // Of a RectTransform, only sizeDelta is copied here, together with the local
                // position, rotation and scale that are set later. Unity's Instantiate also copies
                // the rect's anchors and pivot.
                to.sizeDelta = from.sizeDelta;
            }
            if (parent != null) { go.transform._Parent = parent; parent._Children.Add(go.transform); }
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src._Components)
            {
                if (c is Transform || c._Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go._Components.Add(nc);
                _Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform._Children) CloneTree(child.gameObject, map, go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field of each script class is copied here, private and
                    // non-serialized ones included. Unity's Instantiate copies only serialized
                    // fields, so its clones do not take the original's values for the other
                    // fields.
                    if (f.Name == "_GameObject") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object) return v;
            // Delegates, and later dictionaries, are copied here and rebound to the cloned
            // objects. Unity does not serialize either kind, so a clone it makes does not get the
            // original's values for them.
            if (v is Delegate d) return RemapDelegate(d, map);
            if (v is Array arr)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) copy.Add(Remap(o, map));
                return copy;
            }
            if (v is Events.UnityEventBase ev) return ev.CloneWith(d => RemapDelegate(d, map));
            if (v is IDictionary dict)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in dict) copy[Remap(e.Key, map)] = Remap(e.Value, map);
                return copy;
            }
            if (!v.GetType().IsValueType && v.GetType().IsSerializable)
            {
                object copy = Activator.CreateInstance(v.GetType(), true);
                map[v] = copy;
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, Remap(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        internal static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate one = part;
                if (part.Target != null && map.TryGetValue(part.Target, out object target))
                    one = Delegate.CreateDelegate(part.GetType(), target, part.Method);
                result = Delegate.Combine(result, one);
            }
            return result;
        }
        #endregion
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _Owner;
        internal readonly Stack<IEnumerator> _Stack = new Stack<IEnumerator>();
        internal object _Wait;
        internal float _Left;
        internal int _YieldFrame;
        internal bool _Done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
