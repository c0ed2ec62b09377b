/*
 * Keeps a set of Animation objects drawn over a ScrollView and drives their repainting with a
 * WinForms timer that exists only while the collection is non-empty. Add, Remove and Clear
 * invalidate each affected animation's bounds, converted to control coordinates and grown by one
 * pixel, and then report the count change. Going from zero to non-zero creates and starts the
 * timer, and going back to zero stops and disposes it. Each tick invalidates only the animations
 * that report NeedRepaint, and Paint draws every animation into a given Graphics and clip. Removed
 * and cleared animations are disposed, so the collection owns what it holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZendeRel.Utils;

namespace ZendeRel.Controls
{
    public class AnimationCollection: ICollection<Animation>
    {
        /// <summary>
        /// A 50 ms interval gives about 20 ticks per second.
        /// </summary>
        const int AnimPeriodMs = 50;

        ScrollView view;
        Set<Animation> animations = new Set<Animation>();
        Timer animTimer;

        public AnimationCollection (ScrollView view)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            this.view = view;
        }

        #region ICollection<Animation> Members

        public void Add (Animation item)
        {
            // A null item is ignored, with no invalidation and no timer change.
            if (item == null)
                return;

            int oldCount = animations.Count;
            animations.Add(item);
            Invalidate(item);
            // The count from before the insert lets CountChanged start the timer only on the
            // 0-to-1 transition.
            CountChanged(oldCount, Count);
        }

        public void Clear ()
        {
            int oldCount = animations.Count;
            foreach (Animation a in animations)
            {
                // Invalidation reads Bounds, so it has to happen before Dispose.
                Invalidate(a);
                a.Dispose();
            }
            animations.Clear();

            CountChanged(oldCount, Count);
        }

        public bool Remove (Animation item)
        {
            // A null item is reported as removed without touching the set.
            if (item == null)
                return true;

            int oldCount = animations.Count;
            bool removed = animations.Remove(item);
            if (removed)
            {
                Invalidate(item);
                item.Dispose();
            }

            // When nothing was removed, old and new counts match and CountChanged does nothing.
            CountChanged(oldCount, Count);
            return removed;
        }

        void CountChanged (int oldCount, int newCount)
        {
            // Only the transitions to and from zero matter. The timer field is null whenever the
            // collection is empty.
            if (oldCount == 0 && newCount > 0)
            {
                // Start the timer.
                this.animTimer = new Timer();
                this.animTimer.Interval = AnimPeriodMs;
                this.animTimer.Tick += new EventHandler(animTimer_Tick);
                this.animTimer.Start();
            }
            else if (oldCount > 0 && newCount == 0)
            {
                // Stop the timer.
                this.animTimer.Stop();
                this.animTimer.Dispose();
                this.animTimer = null;
            }
        }

        void animTimer_Tick (object sender, EventArgs e)
        {
            UpdateAnimations();
        }

        public void UpdateAnimations ()
        {
            // The tick only marks areas dirty. The actual drawing happens when Paint is called
            // with a Graphics.
            foreach (Animation a in animations)
                if (a.NeedRepaint)
                    Invalidate(a);
        }

        public void Paint (Graphics g, Rectangle clip)
        {
            foreach (Animation a in animations)
                a.Paint(g, clip);
        }

        void Invalidate (Animation a)
        {
            Rectangle r = view.ToControl(a.Bounds);
            // The rect is grown by one pixel on every side, so 10,10,20,20 becomes 9,9,22,22, and
            // the edges are repainted too.
            r.Inflate(1, 1);
            view.Invalidate(r);
        }

        public bool Contains (Animation item)
        {
            return animations.Contains(item);
        }

        public void CopyTo (Animation[] array, int arrayIndex)
        {
            animations.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return animations.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IEnumerable<Animation> Members

        public IEnumerator<Animation> GetEnumerator ()
        {
            return animations.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
