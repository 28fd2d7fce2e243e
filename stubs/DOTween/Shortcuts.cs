// Stand-in for DOTween (DG.Tweening) shortcut extensions and modules (Sprite, UI, Audio, TextMeshPro):
// each tween reads and writes the property of its target component.
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A polyline from the tween's start position through the waypoints, walked at constant speed.
    public class Path
    {
        readonly Vector3[] points;
        readonly float[] lengths;

        internal Path(Vector3 start, Vector3[] waypoints)
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = start;
            waypoints.CopyTo(points, 1);
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        internal Vector3 Point(float t)
        {
            float d = t * lengths[lengths.Length - 1];
            for (int i = 1; i < points.Length; i++)
            {
                if (d > lengths[i] && i < points.Length - 1) continue;
                float segment = lengths[i] - lengths[i - 1];
                return segment > 0 ? points[i - 1] + (points[i] - points[i - 1]) * ((d - lengths[i - 1]) / segment) : points[i];
            }
            return points[0];
        }
    }
}

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        internal static Vector3 Add(Vector3 a, Vector3 b) { return a + b; }

        internal static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        internal static ColorWrapper Lerp(ColorWrapper a, ColorWrapper b, float t) { return Lerp(a.value, b.value, t); }
        internal static ColorWrapper Add(ColorWrapper a, ColorWrapper b)
        {
            return new Color(a.value.r + b.value.r, a.value.g + b.value.g, a.value.b + b.value.b, a.value.a + b.value.a);
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Transform target, DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3, VectorOptions>(target, getter, setter, endValue, duration, Lerp, Add);
        }

        static TweenerCore<float, float, FloatOptions> Float(object target, DOGetter<float> getter, DOSetter<float> setter,
            float endValue, float duration)
        {
            return DOTween.Make<float, FloatOptions>(target, getter, setter, endValue, duration, Lerp, (a, b) => a + b);
        }

        // Tweens only the alpha of a colour property.
        internal static TweenerCore<Color, Color, ColorOptions> Fade(object target, DOGetter<Color> getter,
            DOSetter<Color> setter, float endValue, float duration)
        {
            return DOTween.Make<Color, ColorOptions>(target, getter,
                v => { var c = getter(); setter(new Color(c.r, c.g, c.b, v.a)); },
                new Color(0, 0, 0, endValue), duration, Lerp, (a, b) => new Color(a.r, a.g, a.b, a.a + b.a));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
        {
            return Vector(target, () => target.position,
                v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return Vector(target, () => target.localScale,
                v => target.localScale = new Vector3(v.x, target.localScale.y, target.localScale.z), new Vector3(endValue, 0, 0), duration);
        }

        // Swings the scale around its start value `vibrato` half-waves long, back to the start at the end.
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato, float randomness,
            bool fadeOut)
        {
            // The randomness argument is ignored, and every axis follows one sine wave together;
            // DOTween's shake picks random directions for each vibrato step.
            var t = DOTween.Make<Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v, target.localScale,
                duration, (a, b, p) => a + strength * (MathF.Sin(p * vibrato * MathF.PI) * (fadeOut ? 1 - p : 1)), Add);
            t.ease = Ease.Linear;
            return t;
        }

        /// <summary>
        /// pathType, pathMode, resolution and gizmoColor are ignored, so the target walks straight
        /// lines between the points; in DOTween a CatmullRom path curves through them.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor)
        {
            return new TweenerCore<Vector3, Path, PathOptions>(target, duration)
            {
                getter = () => target.position, setter = v => target.position = v,
                capture = p => new Path(p, path), lerp = (a, b, t) => a.Point(t)
            };
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this TMP_Text target, float endValue, float duration)
        {
            return Fade(target, () => new Color(0, 0, 0, target.alpha), c => target.alpha = c.a, endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
        {
            return Float(target, () => target.volume, v => target.volume = v, Math.Clamp(endValue, 0, 1), duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.fillAmount, v => target.fillAmount = v, Math.Clamp(endValue, 0, 1), duration);
        }

        public static int DOKill(this Component target) { return DOTween.Kill(target); }
    }
}
