// Stand-in for the game engine's UI, events, event system, scene manager and navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Func<Delegate, Delegate> remap);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { _Calls.Add(call); }
        public void RemoveAllListeners() { _Calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in _Calls.ToList()) Engine.Guard(() => a()); }
        internal override UnityEventBase CloneWith(Func<Delegate, Delegate> remap)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction a in _Calls) copy._Calls.Add((UnityAction)remap(a));
            return copy;
        }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent _OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return _OnClick; } set { _OnClick = value; } }
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        float _Value;
        /// <summary>
        /// Only clamps; the engine's Slider also rounds when wholeNumbers is set and raises
        /// onValueChanged on a change, and neither exists here.
        /// </summary>
        public float value
        {
            get { return _Value; }
            set { _Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public sealed class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public int pixelDragThreshold = 10;
        public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        /// <summary>Runs the handler on every active component of the object that implements it; an
        /// exception is logged as the engine does. Returns whether any handled it.</summary>
        public static bool Execute<T>(GameObject target, Action<T> handler) where T : IEventSystemHandler
        {
            bool any = false;
            foreach (Component c in target.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.enabled)) { any = true; Engine.Guard(() => handler(h)); }
            return any;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        /// <summary>Switches at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(sceneName, op);
            return op;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>The navigation stand-in: while enabled with a destination it moves straight toward it on
    /// the ground plane at speed, facing its way, and stops within stoppingDistance.</summary>
    public sealed class NavMeshAgent : Behaviour, IEngineTick
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3? _Destination;

        /// <summary>
        /// Always returns true; the engine's agent returns false when the destination cannot be
        /// requested, such as when it is not on a NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { _Destination = target; return true; }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        void IEngineTick.Tick(float dt)
        {
            if (!_Destination.HasValue || dt <= 0f) return;
            Vector3 to = Flat(_Destination.Value - transform.position);
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f) return;
            float step = Math.Min(speed * dt, dist - stoppingDistance * 0.99f); // ends inside the stopping distance
            Vector3 dir = to / dist;
            transform.position += dir * step;
            transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }
}
