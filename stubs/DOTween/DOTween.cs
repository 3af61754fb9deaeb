/*
 * A small replacement for DOTween (namespace DG.Tweening): tweens and sequences that really move
 * their values by their ease, in scaled or unscaled time, ticked from the Update of a hidden kept
 * object, with the shortcuts the game calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these two eases exist here, while DOTween offers many more. Any value other than Linear
    /// is evaluated as the bounce curve.
    /// </summary>
    public enum Ease { Linear, OutBounce }

    /// <summary>
    /// Only Normal exists, and SetUpdate ignores the type. DOTween also has late, fixed and manual
    /// updates.
    /// </summary>
    public enum UpdateType { Normal }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.Linear;
        internal bool independentUpdate, complete;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease newEase)
        {
            ease = newEase;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            independentUpdate = isIndependentUpdate;
            return this;
        }

        public Tween SetUpdate(UpdateType updateType, bool isIndependentUpdate) => SetUpdate(isIndependentUpdate);

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Moves to the given time since the tween began.</summary>
        internal abstract void Goto(float time);

        /// <summary>True when a target of the tween has been destroyed: the tween is killed.</summary>
        internal abstract bool TargetDestroyed { get; }

        protected void Complete()
        {
            complete = true;
            onComplete?.Invoke();
        }
    }

    public sealed class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal Func<Action<float>> begin;
        private Action<float> apply;

        internal override bool TargetDestroyed => !(target is null) && !target;

        internal override void Goto(float time)
        {
            // the start value is read when the tween starts
            apply ??= begin();
            float progress = duration > 0 ? Math.Min(time / duration, 1f) : 1f;
            apply(progress >= 1f ? 1f : Evaluate(ease, progress));
            if (progress >= 1f)
            {
                Complete();
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Linear)
            {
                return t;
            }
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();
        private float lastStart;

        internal override bool TargetDestroyed => items.Any(item => item.tween.TargetDestroyed);

        /// <summary>Starts after everything added before it.</summary>
        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Join(tween);
        }

        /// <summary>Starts with the last appended tween.</summary>
        public Sequence Join(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            items.Add((lastStart, tween));
            duration = Math.Max(duration, lastStart + tween.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach ((float start, Tween tween) in items)
            {
                if (!tween.complete && time >= start)
                {
                    tween.Goto(time - start);
                }
            }
            if (time >= duration)
            {
                Complete();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static GameObject updater;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!updater)
            {
                tweens.Clear();
                updater = new GameObject("[DOTween]");
                updater.AddComponent<DOTweenUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static Tween To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return Add(new Tweener { target = target, duration = duration, begin = begin });
        }
    }

    internal class DOTweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            foreach (Tween tween in DOTween.tweens.ToList())
            {
                if (tween.TargetDestroyed)
                {
                    tween.complete = true;
                    continue;
                }
                tween.elapsed += tween.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                tween.Goto(tween.elapsed);
            }
            DOTween.tweens.RemoveAll(tween => tween.complete);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(start, Vector3.one * endValue, t);
            });
        }

        /// <summary>Shakes about the start rotation, vibrato times over the duration, fading out and ending on it.</summary>
        public static Tween DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            return DOTween.To(target, duration, () =>
            {
                Quaternion start = target.rotation;
                // The randomness argument is ignored: each of the vibrato shakes is an independent
                // random offset of up to strength degrees. DOTween uses randomness to limit how
                // far each shake turns from the one before.
                Vector3[] shakes = Enumerable.Range(0, Math.Max(vibrato, 1)).Select(i => UnityEngine.Random.insideUnitSphere * strength).ToArray();
                return t => target.rotation = start * Quaternion.Euler(shakes[Math.Min((int)(t * shakes.Length), shakes.Length - 1)] * (1 - t));
            });
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, start + (endValue - start) * t);
            });
        }

        public static Tween DOAnchorMax(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector2 start = target.anchorMax;
                return t => target.anchorMax = Vector2.LerpUnclamped(start, endValue, t);
            });
        }

        public static Tween DOAnchorMin(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector2 start = target.anchorMin;
                return t => target.anchorMin = Vector2.LerpUnclamped(start, endValue, t);
            });
        }
    }
}
