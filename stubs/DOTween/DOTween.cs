// Stand-in for DOTween: tweens run by a hidden behaviour's Update, so Engine.Frame drives them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }

    public abstract class Tween
    {
        internal bool speedBased;
        internal int loops = 1;
        internal bool killed;

        public void Kill() => this.killed = true;

        // False once the tween is over.
        internal abstract bool Step(float deltaTime);
    }

    // Moves the x of a RectTransform's anchoredPosition3D, linearly (Linear is the only ease here).
    public class Tweener : Tween
    {
        private readonly RectTransform target;
        private readonly float end;
        private readonly bool snapping;
        private float duration;
        private float start;
        private float elapsed = -1;
        private int loopsDone;

        internal Tweener(RectTransform target, float end, float duration, bool snapping)
        {
            this.target = target;
            this.end = end;
            this.duration = duration;
            this.snapping = snapping;
            TweenRunner.Add(this);
        }

        internal override bool Step(float deltaTime)
        {
            if (this.killed || !this.target)
            {
                return false;
            }
            if (this.elapsed < 0)
            {
                this.start = this.target.anchoredPosition3D.x;
                this.duration = this.speedBased ? Math.Abs(this.end - this.start) / this.duration : this.duration;
                this.elapsed = 0;
            }
            this.elapsed += deltaTime;
            while (this.elapsed >= this.duration)
            {
                if (this.duration <= 0 || (this.loops >= 0 && ++this.loopsDone >= this.loops))
                {
                    this.Set(this.end);
                    return false;
                }
                this.elapsed -= this.duration;
            }
            this.Set(this.start + (this.end - this.start) * this.elapsed / this.duration);
            return true;
        }

        private void Set(float x)
        {
            Vector3 at = this.target.anchoredPosition3D;
            this.target.anchoredPosition3D = new Vector3(this.snapping ? (float)Math.Round(x) : x, at.y, at.z);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos3DX(this RectTransform target, float endValue, float duration, bool snapping = false) => new Tweener(target, endValue, duration, snapping);
    }

    public static class TweenSettingsExtensions
    {
        // Speed based: the duration is read as units a second.
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            t.speedBased = true;
            return t;
        }

        // -1 loops for ever, each loop restarting from the start value.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        /// <summary>
        /// The ease argument is ignored in this stub, so every tween moves linearly. DOTween
        /// applies the chosen ease, and without SetEase it uses its default, OutQuad.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (!runner)
            {
                runner = new GameObject("[DOTween]") { hidden = true }.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(tween);
        }

        private void Update()
        {
            this.tweens.RemoveAll(tween => !tween.Step(Time.deltaTime));
        }
    }
}
