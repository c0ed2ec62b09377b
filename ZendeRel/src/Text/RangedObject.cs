using System;
using System.Collections.Generic;

namespace ZendeRel.Text
{
    /// <summary>
    /// Objects placed at single offsets of a range, e.g. the graphics of a document, each at its
    /// U+FFFC character. The objects move with insertions and removals.
    /// </summary>
    [Serializable]
    public class RangedObject
    {
        /// <summary>An object and its offset.</summary>
        [Serializable]
        public class RangedItem
        {
            private readonly int location;
            private readonly object value;

            public RangedItem(int location, object value)
            {
                this.location = location;
                this.value = value;
            }

            public int Location { get { return location; } }
            public object Value { get { return value; } }
        }

        private readonly List<RangedItem> items = new List<RangedItem>();
        private int length;

        public RangedObject(int length)
        {
            this.length = length;
        }

        public int Length { get { return length; } }
        public int Count { get { return items.Count; } }
        public RangedItem this[int index] { get { return items[index]; } }

        /// <summary>Puts the graphic at offset, replacing what was there; null removes it.</summary>
        public void Set(int offset, DocumentGraphic graphic)
        {
            int i = IndexAtOffset(offset);
            if (i >= 0 && items[i].Location == offset)
                items.RemoveAt(i--);
            if (graphic != null)
                items.Insert(i + 1, new RangedItem(offset, graphic));
        }

        /// <summary>The last item at or before offset; -1 when there is none.</summary>
        public int IndexAtOffset(int offset)
        {
            int i = items.Count - 1;
            while (i >= 0 && items[i].Location > offset) i--;
            return i;
        }

        /// <summary>A copy of the part from offset with len positions, its items moved to start at 0.</summary>
        public RangedObject Subrange(int offset, int len)
        {
            RangedObject result = new RangedObject(len);
            foreach (RangedItem item in items)
                if (item.Location >= offset && item.Location < offset + len)
                    result.items.Add(new RangedItem(item.Location - offset, item.Value));
            return result;
        }

        public void Replace(int offset, int len, RangedObject range)
        {
            Remove(offset, len);
            if (range == null) return;
            int i = 0;
            while (i < items.Count && items[i].Location < offset) i++;
            for (int j = i; j < items.Count; j++)
                items[j] = new RangedItem(items[j].Location + range.length, items[j].Value);
            foreach (RangedItem item in range.items)
                items.Insert(i++, new RangedItem(item.Location + offset, item.Value));
            length += range.length;
        }

        public void Remove(int offset, int len)
        {
            if (len <= 0) return;
            items.RemoveAll(item => item.Location >= offset && item.Location < offset + len);
            for (int j = 0; j < items.Count; j++)
                if (items[j].Location >= offset + len)
                    items[j] = new RangedItem(items[j].Location - len, items[j].Value);
            length -= len;
        }
    }

    /// <summary>
    /// Read access to a <see cref="RangedObject"/>.
    /// </summary>
    public class ReadOnlyRangedObject
    {
        private readonly RangedObject range;

        public ReadOnlyRangedObject(RangedObject range)
        {
            if (range == null) throw new ArgumentNullException("range");
            this.range = range;
        }

        public int Length { get { return range.Length; } }
        public int Count { get { return range.Count; } }
        public RangedObject.RangedItem this[int index] { get { return range[index]; } }
        public int IndexAtOffset(int offset) { return range.IndexAtOffset(offset); }
        public RangedObject Subrange(int offset, int len) { return range.Subrange(offset, len); }
    }
}
