// Stand-in for DOTween (DG.Tweening): tweens that really interpolate over the engine's simulated
// frames, with delay, the eases the game uses, loops, callbacks, sequences and Kill.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, InQuad, OutQuad, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal TweenCallback onStart, onUpdate, onComplete;
        internal bool started, killed, inSequence;

        internal Tween() { DOTween.Add(this); }

        internal float Length { get { return delay + duration * Math.Max(loops, 1); } }

        /// <summary>Moves the tween on by dt; returns what is left of dt once it completes, else -1.</summary>
        internal float Advance(float dt)
        {
            if (killed) return dt;
            if (delay > 0) { float d = Math.Min(delay, dt); delay -= d; dt -= d; if (delay > 0) return -1; }
            if (!started) { started = true; Begin(); DOTween.Callback(onStart); }
            elapsed += dt;
            while (elapsed >= duration && (loops < 0 || loop < loops - 1))
            {
                elapsed -= duration; loop++;
                if (duration <= 0) break;
            }
            bool done = loops >= 0 && loop >= loops - 1 && elapsed >= duration;
            float p = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            Apply(Eval(p), loopType == LoopType.Incremental ? loop : 0);
            DOTween.Callback(onUpdate);
            if (!done) return -1;
            killed = true;
            DOTween.Callback(onComplete);
            return elapsed - duration;
        }

        float Eval(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.OutBack: const float s = 1.70158f; p -= 1; return p * p * ((s + 1) * p + s) + 1;
                default: return -p * (p - 2);
            }
        }

        protected virtual void Begin() { }
        protected abstract void Apply(float position, int loopsDone);

        internal void Complete()
        {
            if (killed) return;
            if (!started) { started = true; Begin(); DOTween.Callback(onStart); }
            Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1, loopType == LoopType.Incremental ? Math.Max(loops - 1, 0) : 0);
            killed = true;
            DOTween.Callback(onComplete);
        }
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float, int> apply;
        internal Tweener(object target, float duration, Action begin, Action<float, int> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
        }
        protected override void Begin() { begin?.Invoke(); }
        protected override void Apply(float position, int loopsDone) { apply(position, loopsDone); }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        float played;

        public Sequence Append(Tween t)
        {
            t.inSequence = true;
            items.Add(t);
            duration = items.Sum(i => i.Length);
            return this;
        }

        protected override void Apply(float position, int loopsDone)
        {
            float to = position * duration, dt = to - played;
            played = to;
            foreach (Tween t in items)
            {
                if (dt <= 0) break;
                if (t.killed) continue;
                float left = t.Advance(dt);
                dt = left < 0 ? 0 : left;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Engine.Frame += () => Update(Engine.FrameTime); }

        internal static void Add(Tween t) { tweens.Add(t); }

        static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !t.inSequence && !(t.target is UnityEngine.Object o ? (bool)o : true)) { tweens.Remove(t); continue; }
                if (!t.inSequence && t.Advance(dt) >= 0) tweens.Remove(t);
            }
        }

        internal static void Callback(TweenCallback c)
        {
            if (c != null) Engine.Guard(() => c());
        }

        public static int Kill(object target, bool complete = false)
        {
            Tween[] found = tweens.Where(t => !t.killed && Equals(t.target, target)).ToArray();
            foreach (Tween t in found) { if (complete) t.Complete(); t.killed = true; }
            return found.Length;
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(null, duration, () => from = getter(), (p, l) => setter(from + (endValue - from) * p));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return new Tweener(null, duration, () => from = getter(), (p, l) => setter((int)Math.Round(from + (endValue - from) * p)));
        }

        internal static Tweener Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Func<Vector3, Vector3> end, float duration)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return new Tweener(target, duration, () => { from = getter(); change = end(from) - from; }, (p, l) => setter(from + change * (l + p)));
        }

        internal static Tweener Punch(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            // Here elasticity only scales the swing, so an elasticity near 0 leaves almost no
            // motion. In DOTween, elasticity sets how far the punch swings back past the start
            // value, and at 0 the target still moves out to the punch.
            return new Tweener(target, duration, () => from = getter(), (p, l) =>
                setter(p >= 1 ? from : from + punch * ((1 - p) * Mathf.Sin(p * vibrato * Mathf.PI) * Math.Max(elasticity, 0.01f))));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Vector(t, () => t.position, v => t.position = v, f => endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Vector(t, () => t.localPosition, v => t.localPosition = v, f => endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return DOTween.Vector(t, () => t.localPosition, v => t.localPosition = v, f => new Vector3(endValue, f.y, f.z), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Vector(t, () => t.localScale, v => t.localScale = v, f => endValue, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Vector(t, () => t.localEulerAngles, v => t.localEulerAngles = v, f => f + endValue, duration);
        }

        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return DOTween.Punch(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, vibrato, elasticity);
        }

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return DOTween.Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity);
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Fade(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        static Tweener Fade(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = getter(), (p, l) => setter(from + (endValue - from) * p));
        }
    }
}
