/*
 * Stand-in for DOTween: fades, moves and size changes that run over game time, sequences that
 * Append, Insert, AppendInterval and AppendCallback in order, and endless Yoyo loops. A tween
 * takes its start value when it starts; one placed in a sequence is run by that sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        internal int loops = 1;
        internal LoopType loopType;

        internal Tween(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            if (begin != null) Engine.tweens.Add(this);
        }

        internal virtual float Duration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Moves the tween on by dt; true once it is complete.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            return Goto(elapsed);
        }

        internal virtual bool Goto(float t)
        {
            if (apply == null) apply = begin();
            if (duration <= 0) { apply(1); return true; }
            int loop = (int)(t / duration);
            float p = t / duration - loop;
            bool done = loops >= 0 && loop >= loops;
            if (done) { loop = loops - 1; p = 1; }
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p);
            return done;
        }

        internal static Tween To(float duration, Func<float> getter, Action<float> setter, float target)
        {
            // The value moves linearly from its start to the target. DOTween uses an OutQuad ease
            // by default, so timed values differ from it mid-tween.
            return new Tween(duration, () => { float from = getter(); return p => setter(from + (target - from) * p); });
        }

        internal static Tween To(float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 target)
        {
            return new Tween(duration, () => { Vector3 from = getter(); return p => setter(from + (target - from) * p); });
        }
    }

    public class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> items = new List<Item>();
        float end;

        internal Sequence() : base(0, null) { Engine.tweens.Add(this); }

        internal override float Duration { get { return end; } }

        public Sequence Append(Tween t) { return Insert(end, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            Engine.tweens.Remove(t);
            items.Add(new Item { at = atPosition, tween = t });
            end = Math.Max(end, atPosition + t.Duration);
            return this;
        }

        public Sequence AppendInterval(float interval) { end += interval; return this; }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = end, callback = callback });
            return this;
        }

        internal override bool Goto(float t)
        {
            foreach (Item item in items)
            {
                if (item.done || t < item.at) continue;
                if (item.callback != null) { item.done = true; item.callback(); }
                else item.done = item.tween.Goto(t - item.at);
            }
            return t >= end && items.TrueForAll(i => i.done);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class ShortcutExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tween.To(duration, () => target.alpha, v => target.alpha = v, endValue);
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return Tween.To(duration, () => target.color.a, v => target.color.a = v, endValue);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return Tween.To(duration, () => target.position.y, v => target.position = new Vector3(target.position.x, v, target.position.z), endValue);
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tween.To(duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tween DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return Tween.To(duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue);
        }
    }
}
