// Stand-in for DOTween (DG.Tweening): tweens that really run over the headless player's game time.
// Duration 0 sets the end value at once; tweens of a destroyed target stop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, InOutSine, InOutQuad }
    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease;
        internal Action<float> apply;
        internal bool killed;
        internal bool Dead => killed || target is UnityEngine.Object o && o == null;

        public virtual void Kill() => killed = true;

        /// <summary>Advances by dt; true once finished.</summary>
        internal virtual bool Step(float dt)
        {
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Eased(t));
            return t >= 1;
        }

        float Eased(float t) => ease switch
        {
            Ease.InOutSine => (float)(1 - Math.Cos(Math.PI * t)) / 2,
            Ease.InOutQuad => t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2,
            _ => t,
        };
    }

    public class Tweener : Tween { }

    /// <summary>Plays its tweens one after another; they leave the active list, so DOKill and DOComplete of
    /// their target don't reach them.</summary>
    public class Sequence : Tween
    {
        readonly List<Tween> _tweens = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            _tweens.Add(tween);
            return this;
        }

        public override void Kill()
        {
            base.Kill();
            _tweens.ForEach(t => t.Kill());
        }

        internal override bool Step(float dt)
        {
            while (_tweens.Count > 0)
            {
                if (!_tweens[0].Dead && !_tweens[0].Step(dt)) return false;
                _tweens.RemoveAt(0);
                dt = 0;
            }
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        /// <summary>The start value is read when the tween first runs.</summary>
        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, float duration, Func<T, float, T> at)
        {
            var tween = new Tweener { target = target, duration = duration };
            bool begun = false;
            T from = default;
            tween.apply = t =>
            {
                if (!begun) { begun = true; from = get(); }
                set(at(from, t));
            };
            if (duration > 0) return Add(tween);
            tween.apply(1);
            return tween;
        }

        internal static void Update(float dt)
        {
            foreach (var tween in active.ToList())
            {
                if (tween.Dead || tween.Step(dt)) active.Remove(tween);
            }
        }

        /// <summary>Kills the tweens of target, first setting their end values when complete.</summary>
        internal static void Stop(object target, bool complete) =>
            active.Where(t => t.target == target).ToList().ForEach(t =>
            {
                if (complete) t.apply(1);
                t.Kill();
                active.Remove(t);
            });
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) => a + (b - a) * t;
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration) =>
            DOTween.To(transform, () => transform.position, v => transform.position = v, duration, (from, t) => Lerp(from, endValue, t));

        public static Tweener DOMoveY(this Transform transform, float endValue, float duration) =>
            DOTween.To(transform, () => transform.position.y, v => { var p = transform.position; p.y = v; transform.position = p; }, duration, (from, t) => Lerp(from, endValue, t));

        public static Tweener DOLocalMoveX(this Transform transform, float endValue, float duration) =>
            DOTween.To(transform, () => transform.localPosition.x, v => transform.localPosition.x = v, duration, (from, t) => Lerp(from, endValue, t));

        public static Tweener DOScaleY(this Transform transform, float endValue, float duration) =>
            DOTween.To(transform, () => transform.localScale.y, v => transform.localScale.y = v, duration, (from, t) => Lerp(from, endValue, t));

        public static Tweener DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.To(transform, () => transform.eulerAngles, v => transform.eulerAngles = v, duration, (from, t) => Lerp(from, endValue, t));

        /// <summary>Shakes the scale by punch, dying out, and ends back at the start.</summary>
        public static Tweener DOPunchScale(this Transform transform, Vector3 punch, float duration, int vibrato, float elasticity) =>
            DOTween.To(transform, () => transform.localScale, v => transform.localScale = v, duration,
                (from, t) => from + punch * (float)(Math.Sin(Math.PI * vibrato * t) * (1 - t)));

        public static Tweener DOColor(this SpriteRenderer renderer, Color endValue, float duration) =>
            DOTween.To(renderer, () => renderer.color, v => renderer.color = v, duration,
                (from, t) => new Color(Lerp(from.r, endValue.r, t), Lerp(from.g, endValue.g, t), Lerp(from.b, endValue.b, t), Lerp(from.a, endValue.a, t)));

        public static Tweener DOFade(this AudioSource source, float endValue, float duration) =>
            DOTween.To(source, () => source.volume, v => source.volume = v, duration, (from, t) => Lerp(from, endValue, t));

        public static Tweener DOFloat(this Material material, float endValue, string property, float duration) =>
            DOTween.To(material, () => material.GetFloat(property), v => material.SetFloat(property, v), duration, (from, t) => Lerp(from, endValue, t));

        public static void DOKill(this Component target) => DOTween.Stop(target, false);

        public static void DOComplete(this Component target) => DOTween.Stop(target, true);
    }
}
