// Stand-in for DOTween (not its code): scale tweens on transforms, advanced each frame by the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Action onComplete;
        internal Action<float> apply;

        public void Kill() => DOTween.active.Remove(this);

        internal void Step(float seconds)
        {
            elapsed += seconds;
            var loop = duration <= 0 ? int.MaxValue : (int)(elapsed / duration);
            if (loops != -1 && loop >= loops)
            {
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                Kill();
                onComplete?.Invoke();
                return;
            }
            var t = elapsed / duration - loop;
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween() => EngineStandIn.FrameEnded += seconds => { foreach (var t in active.ToList()) if (active.Contains(t)) t.Step(seconds); };

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var start = target.localScale;
            var end = new Vector3(endValue, endValue, endValue);
            // Progress is linear here, while DOTween eases tweens by default (OutQuad).
            return DOTween.Add(new Tweener
            {
                duration = duration,
                apply = t => { if (target != null) target.localScale = start + new Vector3((end.x - start.x) * t, (end.y - start.y) * t, (end.z - start.z) * t); }
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
