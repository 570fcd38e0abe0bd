// Stand-in for DOTween (namespace DG.Tweening): each tween moves its value from start to end over
// its duration as the host's frames pass (scaled time), then calls its OnComplete. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, elapsed;
        internal Object target;
        internal Action<float> apply;
        internal Action swap;
        internal TweenCallback onComplete;
    }
    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                // Progress here is linear in elapsed time, unlike DOTween, which eases with
                // OutQuad unless another ease is set.
                t.apply(t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration));
                if (t.elapsed >= t.duration)
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
        internal static Tweener To<T>(Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = get();
            var tw = new Tweener { target = target, duration = duration };
            tw.apply = f => set(lerp(start, end, f));
            tw.swap = () => { var s = start; start = end; end = s; set(start); };
            tweens.Add(tw);
            return tw;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 V(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        { return DOTween.To(t, () => t.position, v => t.position = v, endValue, duration, V); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        { return DOTween.To(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, V); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        { return DOTween.To(t, () => t.localScale, v => t.localScale = v, endValue, duration, V); }
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        { return DOTween.To(r, () => r.color, v => r.color = v, endValue, duration, Color.Lerp); }
        public static Tweener DOFade(this Image i, float endValue, float duration)
        {
            return DOTween.To(i, () => i.color.a, a => { var c = i.color; c.a = a; i.color = c; }, endValue, duration, (a, b, f) => a + (b - a) * f);
        }
        /// <summary>The new text appears letter by letter over the duration.</summary>
        public static Tweener DOText(this Text text, string endValue, float duration)
        {
            return DOTween.To(text, () => "", s => text.text = s, endValue, duration,
                (a, b, f) => b.Substring(0, (int)Math.Round(b.Length * f)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Swaps the ends: the value jumps to the end given and tweens back to where it was.</summary>
        public static T From<T>(this T t) where T : Tweener { t.swap(); return t; }
    }
}
