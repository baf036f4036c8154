// Stand-in for DOTween (DG.Tweening): linear tweens and sequences advanced on every engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();
        internal TweenCallback onComplete;
        internal bool nested;
        internal bool done;
        // Stopped by Kill or because a target was destroyed; OnComplete does not run.
        internal bool killed;

        protected Tween()
        {
            running.Add(this);
            // Keeps exactly one subscription however many tweens are made.
            Engine.Updated -= Tick;
            Engine.Updated += Tick;
        }

        private static void Tick()
        {
            foreach (var t in running.ToArray())
            {
                if (t.nested || t.done || t.Step(Time.deltaTime) >= 0f)
                    running.Remove(t);
            }
        }

        public bool IsPlaying()
        {
            return !done;
        }

        public abstract void Complete();

        /// <summary>
        /// This Kill takes no complete argument and never completes the tween, unlike DOTween's
        /// Kill(bool complete = false).
        /// </summary>
        public void Kill()
        {
            done = killed = true;
        }

        // Advances by dt; returns the time left over once the tween has ended, or -1 while it runs.
        internal abstract float Step(float dt);

        internal abstract void Rewind();

        internal void End()
        {
            done = true;
            onComplete?.Invoke();
        }
    }

    // One value tween: begin reads the start value and returns the setter for progress 0..1.
    public sealed class Tweener : Tween
    {
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;
        private float elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override float Step(float dt)
        {
            if (done)
                return dt;
            if (target == null)
            {
                done = killed = true;
                return dt;
            }
            apply ??= begin();
            elapsed += dt;
            if (elapsed < duration - 1e-4f)
            {
                apply(elapsed / duration);
                return -1f;
            }
            apply(1f);
            End();
            return Math.Max(0f, elapsed - duration);
        }

        public override void Complete()
        {
            if (done)
                return;
            done = true;
            if (target == null)
            {
                killed = true;
                return;
            }
            apply ??= begin();
            apply(1f);
            End();
        }

        internal override void Rewind()
        {
            done = killed = false;
            apply = null;
            elapsed = 0f;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> items = new List<Tween>();
        private int index;
        private int loops = 1;
        private int pass;

        public Sequence Append(Tween t)
        {
            t.nested = true;
            items.Add(t);
            return this;
        }

        // Number of passes; -1 repeats forever.
        public Sequence SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        internal override float Step(float dt)
        {
            if (done)
                return dt;
            for (; index < items.Count; index++)
            {
                dt = items[index].Step(dt);
                if (dt < 0f)
                    return -1f;
                if (items[index].killed)
                {
                    done = killed = true;
                    return dt;
                }
            }
            if (++pass < loops || loops < 0)
            {
                // The next pass starts on the next frame and reads its start values again.
                Rewind();
                return -1f;
            }
            End();
            return dt;
        }

        public override void Complete()
        {
            if (done)
                return;
            for (; index < items.Count; index++)
            {
                items[index].Complete();
                killed |= items[index].killed;
            }
            if (killed)
                done = true;
            else
                End();
        }

        internal override void Rewind()
        {
            done = killed = false;
            index = 0;
            foreach (var t in items)
                t.Rewind();
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
