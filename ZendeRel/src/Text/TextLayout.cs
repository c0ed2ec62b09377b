using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using NScribe;

namespace ZendeRel.Text
{
    /// <summary>
    /// The area of a text selection, as the boxes of its pieces line by line.
    /// </summary>
    public class TextSelectionArea : IEnumerable<RectangleF>
    {
        private readonly List<RectangleF> boxes = new List<RectangleF>();

        public void Add(RectangleF box)
        {
            // Boxes with no width or no height are dropped, so an empty selection stays IsEmpty.
            if (box.Width > 0 && box.Height > 0)
                boxes.Add(box);
        }

        public int Count
        {
            get { return boxes.Count; }
        }

        public bool IsEmpty
        {
            get { return boxes.Count == 0; }
        }

        /// <summary>The smallest rectangle holding every box.</summary>
        public RectangleF Bounds
        {
            get
            {
                if (boxes.Count == 0) return RectangleF.Empty;
                RectangleF b = boxes[0];
                // Starting from the first box keeps the origin out of the union, which starting
                // from Empty would add.
                foreach (RectangleF r in boxes) b = RectangleF.Union(b, r);
                return b;
            }
        }

        public bool Contains(PointF p)
        {
            foreach (RectangleF r in boxes)
                if (r.Contains(p)) return true;
            return false;
        }

        public IEnumerator<RectangleF> GetEnumerator()
        {
            return boxes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return boxes.GetEnumerator();
        }
    }

    /// <summary>
    /// What a paint of a document layout needs: where to draw, the part to draw, the selection
    /// and how.
    /// </summary>
    public class PaintUIEventArg : EventArgs
    {
        public Graphics Graphics;
        /// <summary>The part of the layout to paint, in layout units.</summary>
        public RectangleF Rectangle;
        public int SelectionStart;
        public int SelectionEnd;
        /// <summary>
        /// Defaults: the system highlight colour and antialiased text.
        /// </summary>
        public Color SelectionBack = SystemColors.Highlight;
        public bool Printing;
        /// <summary>Paints only lines that fit whole into the rectangle (e.g. for a printed page).</summary>
        public bool WholeLine;
        public FontQuality FontQuality = FontQuality.Antialiased;

        public PaintUIEventArg(Graphics graphics, RectangleF rectangle)
        {
            Graphics = graphics;
            Rectangle = rectangle;
        }
    }
}
