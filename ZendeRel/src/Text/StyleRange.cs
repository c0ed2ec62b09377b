using System;
using System.Collections.Generic;
using MineTro.Utils;

namespace ZendeRel.Text
{
    /// <summary>
    /// A style over a stretch of a range.
    /// </summary>
    public class StyleItem<T>
    {
        public int Location;
        public int Length;
        public T Style;

        public StyleItem(int location, int length, T style)
        {
            Location = location;
            Length = length;
            Style = style;
        }
    }

    /// <summary>
    /// Styles over a range of positions, kept as stretches of equal styles in order.
    /// </summary>
    public class StyleRange<T> where T : IStyle, ICloneable
    {
        private readonly List<StyleItem<T>> items = new List<StyleItem<T>>();

        public StyleRange(T defaultStyle, int length)
        {
            items.Add(new StyleItem<T>(0, length, defaultStyle));
        }

        public int Count
        {
            get { return items.Count; }
        }

        public StyleItem<T> this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>Gives the stretch from pos with len positions the style.</summary>
        public void SetStyle(T style, int pos, int len)
        {
            if (len <= 0) return;
            int a = Split(pos), b = Split(pos + len);
            items.RemoveRange(a, b - a);
            items.Insert(a, new StyleItem<T>(pos, len, style));
            Join();
        }

        /// <summary>Takes the features named by flag from the model into each style of the stretch.</summary>
        public void Apply(int pos, int len, T model, object flag)
        {
            if (len <= 0) return;
            int a = Split(pos), b = Split(pos + len);
            for (int i = a; i < b; i++)
                items[i].Style = (T)items[i].Style.Apply(model, flag);
            Join();
        }

        private int Split(int pos)
        {
            for (int i = 0; i < items.Count; i++)
            {
                StyleItem<T> it = items[i];
                if (it.Location == pos) return i;
                if (pos < it.Location + it.Length)
                {
                    items.Insert(i + 1, new StyleItem<T>(pos, it.Location + it.Length - pos, it.Style));
                    it.Length = pos - it.Location;
                    return i + 1;
                }
            }
            return items.Count;
        }

        private void Join()
        {
            for (int i = items.Count - 1; i > 0; i--)
                if (object.Equals(items[i].Style, items[i - 1].Style))
                {
                    items[i - 1].Length += items[i].Length;
                    items.RemoveAt(i);
                }
        }
    }
}
