// Stand-in for the DOTween tween engine (DG.Tweening): DOTween.To, sequences, and the Transform
// shortcuts the game calls. A tween runs linearly on engine time from the value it finds when it
// starts; a sequence plays its parts in turn; OnComplete runs when it is done. Ease is taken and
// not applied.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists here. DOTween's Ease has many curves and its tweens default to OutQuad,
    /// so durations match but the values midway through a tween differ.
    /// </summary>
    public enum Ease
    {
        Linear
    }

    /// <summary>
    /// Only Fast exists here, and DOLocalRotate ignores its mode and always slerps along the
    /// shortest path. DOTween's RotateMode also has FastBeyond360 and the axis-add modes.
    /// </summary>
    public enum RotateMode
    {
        Fast
    }

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal TweenCallback onComplete;
        // Reads the start values when the tween starts and gives what sets the value at t in 0..1.
        internal Func<Action<float>> begin;
        private Action<float> apply;

        /// <summary>Plays dt seconds; the time left over once done, negative while still playing.</summary>
        internal virtual float Advance(float dt)
        {
            if (apply == null)
            {
                apply = begin != null ? begin() : t => { };
            }
            elapsed += dt;
            apply(duration <= 0 ? 1 : Math.Min(1, elapsed / duration));
            if (elapsed < duration)
            {
                return -1;
            }
            onComplete?.Invoke();
            return elapsed - duration;
        }
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        private readonly List<Tween> parts = new List<Tween>();
        private int index;

        public Sequence Append(Tween t)
        {
            DOTween.playing.Remove(t);
            parts.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            parts.Add(new Tween { duration = interval });
            return this;
        }

        internal override float Advance(float dt)
        {
            while (index < parts.Count)
            {
                dt = parts[index].Advance(dt);
                if (dt < 0)
                {
                    return -1;
                }
                index++;
            }
            onComplete?.Invoke();
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        internal static T Play<T>(T t) where T : Tween
        {
            playing.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in playing.ToArray())
            {
                if (playing.Contains(t) && t.Advance(dt) >= 0)
                {
                    playing.Remove(t);
                }
            }
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new TweenerCore<float, float, FloatOptions>
            {
                duration = duration,
                begin = () =>
                {
                    float from = getter();
                    return t => setter(from + (endValue - from) * t);
                }
            });
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Play(new Tweener
            {
                duration = duration,
                begin = () =>
                {
                    int from = getter();
                    return t => setter((int)Math.Round(from + (endValue - from) * t));
                }
            });
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion to = Quaternion.Euler(endValue);
            return DOTween.Play(new Tweener
            {
                duration = duration,
                begin = () =>
                {
                    Quaternion from = target.localRotation;
                    return t => target.localRotation = Quaternion.Slerp(from, to, t);
                }
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(new Tweener
            {
                duration = duration,
                begin = () =>
                {
                    float from = target.localPosition.y;
                    return t => target.localPosition.y = from + (endValue - from) * t;
                }
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new Tweener
            {
                duration = duration,
                begin = () =>
                {
                    Vector3 from = target.localPosition;
                    return t => target.localPosition = new Vector3(from.x + (endValue.x - from.x) * t, from.y + (endValue.y - from.y) * t, from.z + (endValue.z - from.z) * t);
                }
            });
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
