// Stand-in for DOTween (DG.Tweening): a tween moves a Transform's scale to its target over its
// duration, advanced each frame by a hidden object, as the engine runs. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutBack
    }

    public class Tweener
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal Ease ease = Ease.Linear;

        /// <summary>Unscaled time is all this stand-in has.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate) => this;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>Advances; true once the target is reached.</summary>
        internal bool Step(float delta)
        {
            elapsed += delta;
            float t = Math.Min(1, elapsed / duration);
            if (ease == Ease.OutBack)
                t = 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
            target.localScale = from + (to - from) * t;
            return elapsed >= duration;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var tween = new Tweener { target = target, from = target.localScale, to = endValue, duration = duration };
            DOTweenComponent.Running().tweens.Add(tween);
            return tween;
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent running;
        internal readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>The updater of the scene that runs now, made at the first tween.</summary>
        internal static DOTweenComponent Running()
        {
            if (running == null || !Engine.Holds(running.gameObject))
                running = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            return running;
        }

        void Update() => tweens.RemoveAll(t => t.Step(Time.deltaTime));
    }
}
