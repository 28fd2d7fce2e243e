// Stand-in for DOTween (DG.Tweening, surrogate build): tweens, sequences and their settings, advanced by
// the engine stand-in's frame loop (EngineHost.Tick) and all killed on EngineHost.Resetting.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions { }
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct PathOptions { }
}

namespace DG.Tweening.Core.Surrogates
{
    public struct ColorWrapper
    {
        public Color value;
        public ColorWrapper(Color value) { this.value = value; }
        public static implicit operator Color(ColorWrapper v) { return v.value; }
        public static implicit operator ColorWrapper(Color v) { return new ColorWrapper(v); }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // T1 is the type of the tweened property, T2 the type of its start/end values.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 startValue, endValue;
        internal Func<T1, T2> capture;           // current property value -> start value
        internal Func<T2, T2, float, T1> lerp;   // start, end, eased position -> property value
        internal Func<T2, T2, T2> add;           // for SetRelative

        internal TweenerCore(object target, float duration) : base(target, duration) { }

        internal override void Startup()
        {
            startValue = capture(getter());
            if (isRelative) endValue = add(startValue, endValue);
        }

        internal override void Apply(float position) { setter(lerp(startValue, endValue, Eval(position))); }

        internal override void MakeFrom()
        {
            Startup();
            started = true;
            (startValue, endValue) = (endValue, startValue);
            Apply(0);
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// DOTween's own Ease enum starts with Unset and has many more members, so these four names
    /// match it but their numeric values do not.
    /// </summary>
    public enum Ease { Linear, OutQuad, InBack, OutBack }
    public enum LoopType { Yoyo }
    public enum PathType { Linear }
    public enum PathMode { Ignore }

    public abstract class Tween
    {
        internal readonly object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, started, completed, killed;
        internal TweenCallback onComplete, onUpdate;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.active.Add(this);
        }

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;
        internal float FullDuration => delay + duration * Math.Max(loops, 1);

        internal virtual void Startup() { }
        internal abstract void Apply(float position);

        // Puts the tween at `time` seconds after its delay; fires OnUpdate, and OnComplete once at the end.
        internal void Goto(float time)
        {
            if (!started) { started = true; Startup(); }
            bool done = duration <= 0 || loops >= 0 && time >= duration * loops;
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(time / duration);
            float position = done ? 1 : (time - loop * duration) / duration;
            if (loop % 2 == 1) position = 1 - position;
            Apply(position);
            onUpdate?.Invoke();
            if (done && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal float Eval(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return t * (2 - t);
            }
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete && !completed)
            {
                if (loops < 0) loops = 1;
                Goto(duration * loops);
            }
            killed = true;
            DOTween.active.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration) { }
        internal abstract void MakeFrom();
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> children = new List<(float, Tween)>();

        internal Sequence() : base(null, 0) { ease = Ease.Linear; }

        internal void Add(Tween t)
        {
            DOTween.active.Remove(t);
            children.Add((duration, t));
            duration += t.FullDuration;
        }

        internal override void Apply(float position)
        {
            float time = Eval(position) * duration;
            foreach (var (start, t) in children)
            {
                // A child that has completed is never moved again, so when a looping or yoyo
                // sequence passes over it a second time it stays at its end value. In DOTween, a
                // looped sequence replays its nested tweens.
                if (t.completed || t.killed || t.TargetDestroyed || time < start + t.delay) continue;
                t.Goto(time - start - t.delay);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.Tick += Update;
            EngineHost.Resetting += () => active.Clear();
        }

        static void Update(float deltaTime)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetDestroyed) { t.Kill(false); continue; }
                t.elapsed += deltaTime;
                if (t.elapsed < t.delay) continue;
                try
                {
                    t.Goto(t.elapsed - t.delay);
                }
                catch (Exception e)
                {
                    Debug.LogError("Tween callback failed, tween killed: " + e);
                    t.completed = true;
                }
                if (t.completed) t.Kill(false);
            }
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static TweenerCore<ColorWrapper, ColorWrapper, ColorOptions> To(DOGetter<ColorWrapper> getter,
            DOSetter<ColorWrapper> setter, ColorWrapper endValue, float duration)
        {
            return Make<ColorWrapper, ColorOptions>(null, getter, setter, endValue, duration, ShortcutExtensions.Lerp, ShortcutExtensions.Add);
        }

        public static int Kill(object target)
        {
            var hits = active.FindAll(t => Equals(t.target, target));
            foreach (var t in hits) t.Kill(false);
            return hits.Count;
        }

        internal static TweenerCore<T, T, O> Make<T, O>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue,
            float duration, Func<T, T, float, T> lerp, Func<T, T, T> add) where O : struct
        {
            return new TweenerCore<T, T, O>(target, duration)
            {
                getter = getter, setter = setter, endValue = endValue, capture = v => v, lerp = lerp, add = add
            };
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t) { s.Add(t); return s; }
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { t.Kill(complete); }
    }
}
