// Stand-in for the game engine's UI, events, event system, scene manager and navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Func<Delegate, Delegate> remap);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { _Calls.Add(call); }
        public void RemoveListener(UnityAction call) { _Calls.Remove(call); }
        public void RemoveAllListeners() { _Calls.Clear(); }
        public int GetPersistentEventCount() { return _Calls.Count; }
        public void Invoke() { foreach (UnityAction a in _Calls.ToList()) Engine.Guard(() => a()); }
        internal override UnityEventBase CloneWith(Func<Delegate, Delegate> remap)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction a in _Calls) copy._Calls.Add((UnityAction)remap(a));
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> _Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _Calls.Remove(call); }
        public void RemoveAllListeners() { _Calls.Clear(); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in _Calls.ToList()) Engine.Guard(() => a(arg)); }
        internal override UnityEventBase CloneWith(Func<Delegate, Delegate> remap)
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
            foreach (UnityAction<T0> a in _Calls) copy._Calls.Add((UnityAction<T0>)remap(a));
            return copy;
        }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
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
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }
        public float minValue, maxValue = 1f;
        float _Value;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return _Value; }
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v != _Value) { _Value = v; onValueChanged.Invoke(v); } }
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public sealed class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }

    public sealed class GraphicRaycaster : Behaviour { }
    public class ScrollRect : Behaviour { public RectTransform content; }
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
        public enum InputButton { Left, Right, Middle }
        public Vector2 position, pressPosition, delta;
        public InputButton button;
        public GameObject pointerPress, pointerDrag;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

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
        public bool IsValid() { return !string.IsNullOrEmpty(name); }
    }

    public enum LoadSceneMode { Single, Additive }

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
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f;
        public bool isStopped, updateRotation = true;
        Vector3? _Destination;

        public Vector3 destination { get { return _Destination ?? transform.position; } set { SetDestination(value); } }
        public bool hasPath { get { return _Destination.HasValue; } }
        public float remainingDistance { get { return _Destination.HasValue ? Flat(_Destination.Value - transform.position).magnitude : 0f; } }
        public Vector3 velocity { get; private set; }
        public bool SetDestination(Vector3 target) { _Destination = target; return true; }
        public void ResetPath() { _Destination = null; }
        public bool Warp(Vector3 position) { transform.position = position; return true; }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        void IEngineTick.Tick(float dt)
        {
            velocity = Vector3.zero;
            if (!_Destination.HasValue || isStopped || dt <= 0f) return;
            Vector3 to = Flat(_Destination.Value - transform.position);
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f) return;
            float step = Math.Min(speed * dt, dist - stoppingDistance * 0.99f); // ends inside the stopping distance
            Vector3 dir = to / dist;
            transform.position += dir * step;
            velocity = dir * speed;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }
}
