// Stand-in for the game engine's built-in components and services: time, log, input, application,
// screen, player prefs, camera, audio (silent), sprites, colliders with the trigger physics, and the
// legacy Animation and the Animator.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString(), false); }
        public static void LogError(object message) { Engine.Write("Error: " + message, true); }
        public static void LogException(Exception exception) { Engine.Write("Exception: " + exception, true); }
    }

    public enum KeyCode { Escape, Mouse0 }

    /// <summary>Keys and the mouse, fed by the host: a key pressed is "down" for one frame and held
    /// until the host releases it.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> _Down = new HashSet<KeyCode>(), _Held = new HashSet<KeyCode>(), _Up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return _Down.Contains(key); }
        public static bool GetKey(KeyCode key) { return _Held.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return _Down.Contains(KeyCode.Mouse0 + button); }

        public static void PressKey(KeyCode key) { _Down.Add(key); _Held.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (_Held.Remove(key)) _Up.Add(key); }
        public static void ReleaseAll() { foreach (KeyCode k in _Held.ToList()) ReleaseKey(k); }
        internal static void EndFrame() { _Down.Clear(); _Up.Clear(); }
        internal static void Clear() { _Down.Clear(); _Held.Clear(); _Up.Clear(); }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// Always Android, unlike Unity, which reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.SaveFolder); return Path.GetFullPath(Engine.SaveFolder); } }
        public static void Quit() { Engine.Write("Application.Quit", false); Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.Write("OpenURL: " + url, false); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 x 720 and 320 dpi, unlike Unity, which reports the device's display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Key-value settings kept in a file in the save folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _Values;
        static string _Path;

        static Dictionary<string, string> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
            if (_Values == null || _Path != path)
            {
                _Path = path;
                _Values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return _Values;
        }
        /// <summary>
        /// Each set writes the whole file at once, where Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, string value) { Values()[key] = value; Save(); }
        public static void Save() { File.WriteAllLines(_Path ?? Path.Combine(Application.persistentDataPath, "playerprefs.txt"), Values().Select(p => p.Key + "\t" + p.Value)); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                // The Camera component's own enabled flag is not checked here; Unity's Camera.main
                // takes only an enabled camera.
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
        /// <summary>A ray from the camera through a screen point, the screen mapped onto a plane one unit
        /// ahead (no renderer here); an orthographic camera's screen spans 2 x orthographicSize in height.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // A perspective camera's field of view is ignored and every ray points along its
            // forward axis, unlike Unity's rays, which fan out through the screen point.
            float h = orthographic ? 2f * orthographicSize : 1f, w = orthographic ? h * Screen.width / Screen.height : 1f;
            Vector3 local = new Vector3(pos.x / Screen.width - 0.5f, pos.y / Screen.height - 0.5f, 1f);
            return new Ray(transform.TransformPoint(new Vector3(local.x * w, local.y * h, 0f)), transform.rotation * Vector3.forward);
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays no sound; keeps the play state and counts one-shots.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public int oneShotCount;
        /// <summary>
        /// Nothing ends a clip here, so isPlaying stays true until Stop or Pause; Unity clears it
        /// when a clip that does not loop finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { oneShotCount++; }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collider : Component
    {
        bool _Enabled = true;
        public bool isTrigger;
        public bool enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual float Radius { get { return 0.5f; } }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override float Radius { get { return radius; } }
        internal override Vector3 Center { get { return center; } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override float Radius { get { return radius; } }
        internal override Vector3 Center { get { return center; } }
    }

    /// <summary>The trigger stand-in: enabled colliders on active objects are spheres at their world
    /// position; a pair starting to overlap, one of them a trigger, sends OnTriggerEnter to both objects'
    /// scripts, and OnTriggerExit when it ends. A collider disabled loses its contacts without a message.</summary>
    public static class Physics
    {
        internal static void Step(HashSet<(Collider, Collider)> contacts, List<Component> components)
        {
            List<Collider> live = components.OfType<Collider>().Where(c => !c._Destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            HashSet<Collider> liveSet = new HashSet<Collider>(live);
            contacts.RemoveWhere(p => !liveSet.Contains(p.Item1) || !liveSet.Contains(p.Item2));
            List<Vector3> pos = live.Select(c => c.transform.TransformPoint(c.Center)).ToList();
            // Every shape is a sphere of its radius times the largest scale axis, so a capsule's
            // height counts for nothing, unlike in Unity.
            List<float> rad = live.Select(c => { Vector3 s = c.transform.lossyScale; return c.Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }).ToList();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // No Rigidbody is needed for a pair to report, unlike Unity, which sends
                    // trigger messages only when one of the two has one.
                    if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger)) continue;
                    bool touching = Vector3.Distance(pos[i], pos[j]) <= rad[i] + rad[j];
                    bool had = contacts.Contains((a, b));
                    if (touching && !had) { contacts.Add((a, b)); Notify(a, b, "OnTriggerEnter"); }
                    else if (!touching && had) { contacts.Remove((a, b)); Notify(a, b, "OnTriggerExit"); }
                }
        }

        static void Notify(Collider a, Collider b, string message)
        {
            foreach (GameObject go in Receivers(a)) go.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            foreach (GameObject go in Receivers(b)) go.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        static IEnumerable<GameObject> Receivers(Collider c)
        {
            yield return c.gameObject;
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) yield return rb.gameObject;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    [Serializable] // each copy of an Animation owns its states
    public sealed class AnimationState
    {
        public string name;
        public float length = 1f, time;
        public WrapMode wrapMode;
    }

    /// <summary>The legacy Animation stand-in: clips by name with a length; CrossFade plays at once,
    /// the queued forms after the current clip ends; Once clips stop at their length.</summary>
    public sealed class Animation : Behaviour, IEngineTick
    {
        readonly Dictionary<string, AnimationState> _States = new Dictionary<string, AnimationState>();
        readonly List<string> _Queue = new List<string>();
        AnimationState _Current;
        public WrapMode wrapMode;
        public AnimationClip clip;
        bool _AutoPlayed;

        public void AddClip(AnimationClip c, string newName)
        {
            _States[newName] = new AnimationState { name = newName, length = c.length, wrapMode = c.wrapMode };
        }
        public AnimationState this[string name] { get { return _States.TryGetValue(name, out AnimationState s) ? s : null; } }
        public bool IsPlaying(string name) { return _Current != null && _Current.name == name; }
        /// <summary>The clip now playing, for the host's show command.</summary>
        public string playingClip { get { return _Current?.name; } }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            _Queue.Clear();
            _Current = s; s.time = 0f;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        public AnimationState CrossFadeQueued(string name) { return Queue(name); }
        public AnimationState PlayQueued(string name) { return Queue(name); }
        AnimationState Queue(string name)
        {
            if (_Current == null) { Play(name); return _Current; }
            _Queue.Add(name);
            return this[name];
        }

        void IEngineTick.Tick(float dt)
        {
            if (!_AutoPlayed) { _AutoPlayed = true; if (clip != null && _Current == null) Play(clip.name); }
            if (_Current == null) return;
            _Current.time += dt;
            WrapMode mode = _Current.wrapMode == WrapMode.Default ? wrapMode : _Current.wrapMode;
            bool ends = mode == WrapMode.Once || mode == WrapMode.Default;
            // Once a pass ends, a queued clip takes over even from a looping one, where Unity
            // plays a clip queued after a looping clip only once that clip is stopped.
            if (_Current.time < _Current.length || !(ends || _Queue.Count > 0)) return;
            if (_Queue.Count > 0)
            {
                string next = _Queue[0];
                _Queue.RemoveAt(0);
                List<string> rest = _Queue.ToList();
                Play(next);
                _Queue.AddRange(rest);
            }
            else _Current = null;
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    /// <summary>The Animator stand-in: keeps its parameters; the current state is the layer's default
    /// state, "Base Layer.Idle".</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _Params = new Dictionary<string, bool>();
        const string _State = "Base Layer.Idle";
        public readonly List<string> triggers = new List<string>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }
        public void SetBool(string name, bool value) { _Params[name] = value; }
        /// <summary>
        /// Triggers are only recorded and never consumed, unlike Unity, which clears a trigger once
        /// a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        /// <summary>The bools that are on, for the host's show command.</summary>
        public IEnumerable<string> boolsOn { get { return _Params.Where(p => p.Value).Select(p => p.Key); } }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { fullPathHash = StringToHash(_State) };
        }
    }
}
