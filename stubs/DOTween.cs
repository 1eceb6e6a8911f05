// Stand-in for DOTween: the shortcut tweens the scripts call, stepped by a hidden driver object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InCubic, InQuart, InQuint, OutBack, OutQuad }

    public enum UpdateType { Normal, Fixed }

    public class Tween
    {
        internal readonly Component target;
        internal UpdateType updateType;
        internal bool done;
        readonly float duration;
        readonly Func<Action<float>> setup;
        Action<float> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;
        bool unscaled;
        TweenCallback onComplete;

        // setup reads the start value when the tween first steps and returns the setter for a fraction.
        internal Tween(Component target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            TweenDriver.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public Tween SetUpdate(UpdateType updateType)
        {
            this.updateType = updateType;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Step()
        {
            if (target == null)
            {
                done = true;
                return;
            }
            if (apply == null)
            {
                apply = setup();
            }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            // Float sums of frame times fall just short of round durations.
            float t = elapsed >= duration - 0.0001f ? 1 : elapsed / duration;
            apply(t < 1 ? Eval(t) : 1);
            if (t < 1)
            {
                return;
            }
            done = true;
            onComplete?.Invoke();
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.InQuart: return t * t * t * t;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
                default: return t * (2 - t);
            }
        }
    }

    // Made on first use (again after it is destroyed); steps its tweens in Update and FixedUpdate.
    class TweenDriver : MonoBehaviour
    {
        static TweenDriver instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenDriver>();
            }
            instance.tweens.Add(tween);
        }

        internal static void Kill(Component target)
        {
            if (instance == null)
            {
                return;
            }
            foreach (Tween tween in instance.tweens)
            {
                if (ReferenceEquals(tween.target, target))
                {
                    tween.done = true;
                }
            }
        }

        void Update()
        {
            Step(false);
        }

        void FixedUpdate()
        {
            Step(true);
        }

        // A snapshot, so tweens started from an OnComplete run from the next update.
        void Step(bool fixedStep)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.done && (tween.updateType == UpdateType.Fixed) == fixedStep)
                {
                    tween.Step();
                }
            }
            tweens.RemoveAll(tween => tween.done);
        }
    }

    public static class ShortcutExtensions
    {
        // Exact at both ends: t = 0 gives a, t = 1 gives b.
        static float Lerp(float a, float b, float t)
        {
            return a * (1 - t) + b * t;
        }

        static Tween Fade(Component target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float a = get().a;
                return t => { Color c = get(); c.a = Lerp(a, endValue, t); set(c); };
            });
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float a = target.alpha;
                return t => target.alpha = Lerp(a, endValue, t);
            });
        }

        public static Tween DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector2 a = target.sizeDelta;
                return t => target.sizeDelta = a * (1 - t) + endValue * t;
            });
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector2 a = target.anchoredPosition;
                return t => target.anchoredPosition = a * (1 - t) + endValue * t;
            });
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float a = target.localPosition.x;
                return t => { Vector3 p = target.localPosition; p.x = Lerp(a, endValue, t); target.localPosition = p; };
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 a = target.localScale;
                return t => target.localScale = a * (1 - t) + endValue * t;
            });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DORotate(this Rigidbody2D target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float a = target.rotation;
                return t => target.MoveRotation(Lerp(a, endValue, t));
            });
        }

        public static Tween DOMove(this Rigidbody2D target, Vector2 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector2 a = target.position;
                return t => target.MovePosition(a * (1 - t) + endValue * t);
            });
        }

        public static void DOKill(this Component target)
        {
            TweenDriver.Kill(target);
        }
    }
}
