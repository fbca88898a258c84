// Stand-in for the DOTween plugin (DG.Tweening), a small working replacement: colour tweens, sequences, loops, eases, delayed calls.
using System;
using System.Collections.Generic;
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear, InOutSine }

    /// <summary>
    /// There is no Kill, Pause or Play here, unlike DOTween, so a tween stops only by finishing, by
    /// its target being destroyed, or by a Host reset.
    /// </summary>
    public class Tween
    {
        static List<Tween> live = new List<Tween>();
        static bool hooked;

        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// The default here is Linear, the first enum value, unlike DOTween, whose default ease is
        /// OutQuad.
        /// </summary>
        internal Ease ease;
        internal bool ignoreTimeScale;
        internal TweenCallback onComplete;

        internal Tween ()
        {
            if (!hooked)
            {
                hooked = true;
                Host.FrameUpdate += Tick;
                Host.Resetting += Clear;
            }
            live.Add(this);
        }

        internal virtual bool Dead
        {
            get { return false; }
        }

        internal virtual void Apply (float p)
        {
        }

        internal void Drop ()
        {
            live.Remove(this);
        }

        internal bool Goto (float time)
        {
            int count = Math.Max(loops, 1);
            bool done = loops != -1 && time >= duration * count;
            int n = 0;
            float p = 1;
            if (done)
            {
                n = count - 1;
            }
            else if (duration > 0)
            {
                n = (int)(time / duration);
                p = time / duration - n;
            }
            if (loopType == LoopType.Yoyo && n % 2 == 1)
            {
                p = 1 - p;
            }
            Apply(ease == Ease.InOutSine ? -(MathF.Cos(MathF.PI * p) - 1) / 2 : p);
            return done;
        }

        static void Tick ()
        {
            foreach (Tween t in live.ToArray())
            {
                if (t.Dead)
                {
                    t.Drop();
                    continue;
                }
                t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.Goto(t.elapsed))
                {
                    t.Drop();
                    if (t.onComplete != null)
                    {
                        t.onComplete();
                    }
                }
            }
        }

        static void Clear ()
        {
            live.Clear();
            hooked = false;
            Host.FrameUpdate -= Tick;
            Host.Resetting -= Clear;
        }
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal Func<Color> get;
        internal Action<Color> set;
        internal Func<Color, Color> end;
        Color from, to;
        bool begun;

        internal override bool Dead
        {
            get { return target == null; }
        }

        internal override void Apply (float p)
        {
            if (!begun)
            {
                begun = true;
                from = get();
                to = end(from);
            }
            set(Color.Lerp(from, to, p));
        }
    }

    public class Sequence : Tween
    {
        List<Tween> tweens = new List<Tween>();

        internal override bool Dead
        {
            get { return tweens.Exists(t => t.Dead); }
        }

        public Sequence Append (Tween t)
        {
            t.Drop();
            tweens.Add(t);
            // Only one cycle of each appended tween counts toward the sequence length, unlike
            // DOTween, where an appended tween's loops lengthen the sequence.
            duration += t.duration;
            return this;
        }

        internal override void Apply (float p)
        {
            float time = p * duration, offset = 0;
            foreach (Tween t in tweens)
            {
                if (time >= offset)
                {
                    t.Goto(time - offset);
                }
                offset += t.duration;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence ()
        {
            return new Sequence();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall (float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween { duration = delay, ignoreTimeScale = ignoreTimeScale, onComplete = callback };
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T> (this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T> (this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To (UnityEngine.Object target, Func<Color> get, Action<Color> set, Func<Color, Color> end, float duration)
        {
            return new Tweener { target = target, get = get, set = set, end = end, duration = duration };
        }

        public static Tweener DOColor (this Material mat, Color endValue, float duration)
        {
            return To(mat, () => mat.color, c => mat.color = c, c => endValue, duration);
        }

        public static Tweener DOColor (this Light light, Color endValue, float duration)
        {
            return To(light, () => light.color, c => light.color = c, c => endValue, duration);
        }

        public static Tweener DOFade (this Text text, float endValue, float duration)
        {
            return To(text, () => text.color, c => text.color = c, c => new Color(c.r, c.g, c.b, endValue), duration);
        }
    }
}
