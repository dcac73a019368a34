// Stand-in for DOTween: tweens that reach their end value over their duration on the player's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();

        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly float startTime;
        private readonly Action<float> apply;
        private TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            startTime = Time.time;
            running.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // Eased out as DOTween's default; a destroyed target ends the tween silently.
        private bool Step()
        {
            if (target == null)
            {
                return true;
            }
            float t = duration <= 0f ? 1f : Math.Min(1f, (Time.time - startTime) / duration);
            apply(1f - (1f - t) * (1f - t));
            if (t < 1f)
            {
                return false;
            }
            if (onComplete != null)
            {
                onComplete();
            }
            return true;
        }

        // Drops the target's running tweens where they stand; the count dropped.
        internal static int Kill(UnityEngine.Object target)
        {
            return running.RemoveAll(tween => tween.target == target);
        }

        // Stepped once a frame by the stand-in engine; a reset drops the running tweens.
        static Tween()
        {
            StandIn.Engine.Updating += StepAll;
            StandIn.Engine.Resetting += running.Clear;
        }

        private static void StepAll()
        {
            foreach (Tween tween in running.ToArray())
            {
                bool done = true;
                try
                {
                    done = tween.Step();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (done)
                {
                    running.Remove(tween);
                }
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) : base(target, duration, apply)
        {
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(UnityEngine.Object target, float duration, Action<float> apply)
        {
            return new Tweener(target, duration, apply);
        }

        public static int DOKill(this Component target)
        {
            return Tween.Kill(target);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return To(target, duration, e => target.position = from + (endValue - from) * e);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.position.x;
            return To(target, duration, e =>
            {
                Vector3 p = target.position;
                p.x = from + (endValue - from) * e;
                target.position = p;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            return To(target, duration, e =>
            {
                Vector3 p = target.position;
                p.y = from + (endValue - from) * e;
                target.position = p;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return To(target, duration, e => target.localScale = from + (endValue - from) * e);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float from = target.anchoredPosition.x;
            return To(target, duration, e =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = from + (endValue - from) * e;
                target.anchoredPosition = p;
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return To(target, duration, e => target.alpha = from + (endValue - from) * e);
        }
    }
}
