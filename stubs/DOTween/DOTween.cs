// Stand-in for DOTween: tweens really move their value from start to end over their duration on the
// frame loop (linear ease), with relative ends, loops with yoyo and sequences.
// A tween whose target is destroyed stops (safe mode).
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal object target;
        internal bool inSequence;
        private float _elapsed;
        internal bool started;

        protected Tween()
        {
            TweenRunner.Add(this);
        }

        public bool active { get; internal set; } = true;

        public float Duration(bool includeLoops = true) => includeLoops && loops > 1 ? duration * loops : duration;

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        /// <summary>Moves the tween by the frame's time; false once it is over.</summary>
        internal bool Advance(float dt)
        {
            if (!active || TargetDestroyed)
            {
                active = false;
                return false;
            }
            _elapsed += dt;
            bool finished = loops >= 0 && _elapsed >= Duration();
            Goto(finished ? Duration() : _elapsed, finished);
            if (finished)
            {
                active = false;
                onComplete?.Invoke();
            }
            return !finished;
        }

        /// <summary>Puts the tween at a time from its start, loops included.</summary>
        internal void Goto(float position, bool atEnd)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            if (duration <= 0f)
            {
                Apply(1f);
                return;
            }
            int loop = Math.Min((int)(position / duration), loops < 0 ? int.MaxValue : loops - 1);
            float t = Mathf.Clamp01((position - loop * duration) / duration);
            if (atEnd && loops > 0)
            {
                loop = loops - 1;
                t = 1f;
            }
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            Apply(backwards ? 1f - t : t);
        }

        internal abstract void Startup();

        internal abstract void Apply(float t);
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> _items = new List<(float, Tween)>();
        private float _lastStart;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Join(Tween t) => Insert(_lastStart, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            t.inSequence = true;
            _items.Add((atPosition, t));
            _lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float t)
        {
            float position = t * duration;
            foreach (var (start, tween) in _items)
            {
                float local = position - start;
                if (local >= 0f)
                {
                    tween.Goto(Math.Min(local, tween.Duration()), local >= tween.Duration());
                }
                else if (tween.started)
                {
                    // Played backwards past its start.
                    tween.Goto(0f, false);
                }
            }
        }
    }

    public static class DOTween
    {
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3>(null, () => getter(), v => setter(v), endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float>(null, () => getter(), v => setter(v), endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    internal static class TweenRunner
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static TweenRunner()
        {
            FrameLoop.TweenUpdate += (dt, unscaled) => Update(dt);
        }

        internal static void Add(Tween t) => _tweens.Add(t);

        /// <summary>Stops the tweens of a target without completing them; their callbacks never run.</summary>
        internal static int Kill(object target)
        {
            List<Tween> killed = _tweens.Where(t => t.active && t.target == target).ToList();
            killed.ForEach(t => t.active = false);
            return killed.Count;
        }

        private static void Update(float dt)
        {
            foreach (Tween t in _tweens.ToList())
            {
                if (t.inSequence && t.active && !t.TargetDestroyed)
                {
                    continue;
                }
                if (!t.Advance(dt))
                {
                    _tweens.Remove(t);
                }
            }
            _tweens.RemoveAll(t => !t.active || t.TargetDestroyed);
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>A tween of one value from where it starts to its end.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> _getter;
        private readonly Action<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private readonly T _endValue;
        private T _from;
        private T _to;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            this.duration = duration;
            _lerp = lerp;
            _add = add;
        }

        internal override void Startup()
        {
            _from = _getter();
            _to = isRelative && _add != null ? _add(_from, _endValue) : _endValue;
        }

        internal override void Apply(float t)
        {
            if (!TargetDestroyed)
            {
                _setter(_lerp(_from, _to, t));
            }
        }
    }
}
