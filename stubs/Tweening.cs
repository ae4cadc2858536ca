// Stand-in for the tween library: DOLocalMoveX moves localPosition.x to its end, evenly over its
// duration in scaled time, then calls OnComplete.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens join a shared running list that TickAll advances; each start x is read at creation,
    /// whereas DOTween reads it when the tween first updates.
    /// </summary>
    public delegate void TweenCallback();

    public class Tweener
    {
        internal static List<Tweener> running = new List<Tweener>();
        Transform target;
        float from;
        float to;
        float duration;
        float elapsed;
        TweenCallback onComplete;

        internal Tweener(Transform target, float to, float duration)
        {
            this.target = target;
            this.from = target.localPosition.x;
            this.to = to;
            this.duration = duration;
            running.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void TickAll(float dt)
        {
            foreach (Tweener t in running.ToArray())
            {
                t.elapsed += dt;
                float k = Mathf.Clamp01(t.elapsed / t.duration);
                if (t.target)
                {
                    t.target.localPosition = new Vector3(t.from + (t.to - t.from) * k, t.target.localPosition.y, t.target.localPosition.z);
                }
                if (k >= 1 || !t.target)
                {
                    running.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
