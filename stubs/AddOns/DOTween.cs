// Replacement for the DOTween tweening add-on (DG.Tweening): the tweens the game's scripts make
// really move their targets over time, advanced by the engine stand-in once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal object _Target;
        internal float _Duration, _Elapsed;
        internal int _Loops = 1;
        internal LoopType _LoopType;
        internal bool _Relative, _Killed, _Nested;

        public float Duration(bool includeLoops = true) { return includeLoops && _Loops > 1 ? _Duration * _Loops : _Duration; }

        /// <summary>Moves the tween to a time within one pass.</summary>
        internal abstract void Goto(float t);

        /// <summary>Advances by dt; returns false once finished.</summary>
        internal bool Advance(float dt)
        {
            _Elapsed += dt;
            int cycle = _Duration <= 0f ? 0 : (int)(_Elapsed / _Duration);
            bool done = _Loops >= 0 && cycle >= _Loops;
            if (done) cycle = _Loops - 1;
            float t = done ? _Duration : _Elapsed - cycle * _Duration;
            if (_LoopType == LoopType.Yoyo && cycle % 2 == 1) t = _Duration - t;
            Goto(t);
            return !done;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> _Get;
        readonly Action<Vector3> _Set;
        readonly Vector3 _EndValue;
        Vector3 _From, _To;
        bool _Captured;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            _Target = target; _Get = getter; _Set = setter; _EndValue = endValue; _Duration = duration;
            DOTween.Add(this);
        }

        internal override void Goto(float t)
        {
            if (_Target is UnityEngine.Object o && o == null) { _Killed = true; return; }
            if (!_Captured) { _Captured = true; _From = _Get(); _To = _Relative ? _From + _EndValue : _EndValue; }
            // Moves linearly, unlike DOTween, whose default ease is OutQuad.
            _Set(Vector3.LerpUnclamped(_From, _To, _Duration <= 0f ? 1f : Mathf.Clamp01(t / _Duration)));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> _Items = new List<KeyValuePair<float, Tween>>();
        float _LastAppendAt;

        internal Sequence() { DOTween.Add(this); }

        public Sequence Append(Tween t) { _LastAppendAt = _Duration; Put(_Duration, t); return this; }
        public Sequence Join(Tween t) { Put(_LastAppendAt, t); return this; }
        public Sequence Insert(float atPosition, Tween t) { Put(atPosition, t); return this; }

        void Put(float at, Tween t)
        {
            t._Nested = true;
            _Items.Add(new KeyValuePair<float, Tween>(at, t));
            _Duration = Math.Max(_Duration, at + t.Duration());
        }

        internal override void Goto(float t)
        {
            foreach (KeyValuePair<float, Tween> item in _Items)
                if (t >= item.Key && !item.Value._Killed) item.Value.Goto(Math.Min(t - item.Key, item.Value._Duration));
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> _Tweens = new List<Tween>();
        static bool _Hooked;

        /// <summary>
        /// Only starts the per-frame updates; every argument is ignored and null comes back, where
        /// DOTween returns its settings object.
        /// </summary>
        public static object Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { Hook(); return null; }

        static void Hook()
        {
            if (_Hooked) return;
            _Hooked = true;
            Engine.FrameUpdate += Update;
        }

        internal static void Add(Tween t) { Hook(); _Tweens.Add(t); }

        static void Update()
        {
            foreach (Tween t in _Tweens.ToList())
            {
                if (t._Nested || t._Killed || !t.Advance(Time.deltaTime)) _Tweens.Remove(t);
            }
        }

        public static Sequence Sequence() { return new Sequence(); }
        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(setter.Target, getter, setter, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t._Relative = true; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t._Loops = loops; t._LoopType = loopType; return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, () => t.position, v => t.position = v, endValue, duration);
        }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => new Vector3(t.position.x, 0f, 0f), v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0f, 0f), duration);
        }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => new Vector3(0f, t.position.y, 0f), v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0f, endValue, 0f), duration);
        }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => new Vector3(0f, t.localPosition.y, 0f), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0f, endValue, 0f), duration);
        }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Quaternion from = Quaternion.identity, to = Quaternion.Euler(endValue);
            bool captured = false;
            return new Tweener(t, () => Vector3.zero, v =>
            {
                if (!captured) { captured = true; from = t.rotation; }
                t.rotation = Quaternion.Slerp(from, to, v.x);
            }, Vector3.right, duration);
        }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return new Tweener(t, () => new Vector3(0f, t.localScale.y, 0f), v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), new Vector3(0f, endValue, 0f), duration);
        }
    }
}
