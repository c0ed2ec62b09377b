/*
 * Stores attributes over a row of positions as a list of runs, each a length and one attribute
 * table, whose lengths add up to Length. Edits work on whole runs: Split first puts run boundaries
 * at the offsets of the edit, then runs are removed, inserted or given new tables, and Normalize
 * drops empty runs, joins equal neighbours and clears the cached AttributedItem array. Count, the
 * indexer, IndexAtOffset and GetAttributes read that cache. ReadOnlyAttributedRange wraps a live
 * instance rather than a copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZendeRel.Text
{
    /// <summary>
    /// Attributes over a range of positions (characters or lines), kept as runs of equal
    /// attributes. A range of length 0 still holds one empty run with its attributes, so new
    /// text can take them.
    /// </summary>
    [Serializable]
    public class AttributedRange : ICloneable
    {
        [Serializable]
        private struct Run
        {
            public int Length;
            public ReadonlyHashtable Attributes;

            public Run(int length, ReadonlyHashtable attributes)
            {
                Length = length;
                Attributes = attributes;
            }
        }

        private List<Run> runs;
        /// <summary>
        /// Built on demand by Items and set back to null by Normalize after each edit; it is not
        /// serialised and is rebuilt on first use.
        /// </summary>
        [NonSerialized]
        private AttributedItem[] items;

        public AttributedRange(int length, IDictionary attributes)
        {
            runs = new List<Run>();
            runs.Add(new Run(length, ReadonlyHashtable.From(attributes)));
        }

        /// <summary>
        /// Takes the list as it is, without copying it, so callers pass a list nothing else holds.
        /// </summary>
        private AttributedRange(List<Run> runs)
        {
            this.runs = runs;
        }

        public int Length
        {
            get
            {
                // Adds up every run on each call, so its cost grows with the number of runs.
                int n = 0;
                foreach (Run r in runs) n += r.Length;
                return n;
            }
        }

        /// <summary>The number of runs.</summary>
        public int Count
        {
            get { return Items.Length; }
        }

        public AttributedItem this[int index]
        {
            get { return Items[index]; }
        }

        private AttributedItem[] Items
        {
            get
            {
                if (items == null)
                {
                    items = new AttributedItem[runs.Count];
                    // Each item's location is the sum of the lengths of the runs before it: runs
                    // of 5 and 3 give items at 0 and 5.
                    for (int i = 0, loc = 0; i < runs.Count; loc += runs[i].Length, i++)
                        items[i] = new AttributedItem(loc, runs[i].Length, runs[i].Attributes);
                }
                return items;
            }
        }

        /// <summary>The run holding the offset; an offset at or past the end gives the last run.</summary>
        public int IndexAtOffset(int offset)
        {
            AttributedItem[] all = Items;
            int lo = 0, hi = all.Length - 1;
            while (lo < hi)
            {
                // The midpoint rounds up so that lo = mid always moves forward. With items at 0, 5
                // and 9, offset 7: mid 1 (5 <= 7) gives lo 1, then mid 2 (9 > 7) gives hi 1, and
                // the result is 1. An offset below 0 gives run 0.
                int mid = (lo + hi + 1) / 2;
                if (all[mid].Location <= offset) lo = mid; else hi = mid - 1;
            }
            return lo;
        }

        public AttributedItem GetAttributes(int offset)
        {
            return Items[IndexAtOffset(offset)];
        }

        /// <summary>A copy of the part from offset with len positions; len 0 keeps the attributes at offset.</summary>
        public AttributedRange Subrange(int offset, int len)
        {
            // A zero-length copy still holds the attributes found at offset, so text typed there
            // can take them.
            if (len <= 0)
                return new AttributedRange(0, GetAttributes(offset).Attributes);
            List<Run> result = new List<Run>();
            int pos = 0;
            foreach (Run r in runs)
            {
                // Keeps only the overlap of each run with the requested part. Runs 0-5 and 5-8
                // with offset 3 and len 4 give runs of 2 and 2.
                int s = Math.Max(pos, offset), e = Math.Min(pos + r.Length, offset + len);
                if (s < e) result.Add(new Run(e - s, r.Attributes));
                pos += r.Length;
            }
            return new AttributedRange(result);
        }

        public void Replace(int offset, int len, AttributedRange range)
        {
            // The new runs go in at the same offset where the old ones were removed.
            Remove(offset, len);
            if (range != null)
                Insert(offset, range.runs);
        }

        public void Replace(int offset, int len, ReadOnlyAttributedRange range)
        {
            Replace(offset, len, range == null ? null : range.range);
        }

        public void Remove(int offset, int len)
        {
            if (len <= 0) return;
            // The start must be split first. Splitting the end first would let the start split
            // insert a run ahead of it and leave b pointing one run too early.
            int a = Split(offset), b = Split(offset + len);
            // Keeps the attributes of the first removed run, so a range emptied by the removal
            // still has them on its one empty run.
            ReadonlyHashtable first = runs[a].Attributes;
            runs.RemoveRange(a, b - a);
            if (runs.Count == 0)
                runs.Add(new Run(0, first));
            Normalize();
        }

        private void Insert(int offset, List<Run> source)
        {
            // Zero-length runs in the source are not taken, and the list is left unchanged when
            // nothing remains.
            List<Run> add = source.FindAll(r => r.Length > 0);
            if (add.Count == 0) return;
            // The empty placeholder run is dropped so that the inserted runs replace its
            // attributes instead of sitting beside it.
            if (runs.Count == 1 && runs[0].Length == 0)
                runs.Clear();
            runs.InsertRange(runs.Count == 0 ? 0 : Split(offset), add);
            Normalize();
        }

        /// <summary>Replaces the attributes of the range with a copy of these.</summary>
        public void SetAttributes(int offset, int len, IDictionary attributes)
        {
            // Converted once, so every run in the range gets the same table.
            ReadonlyHashtable a = ReadonlyHashtable.From(attributes);
            Change(offset, len, delegate { return a; });
        }

        /// <summary>Adds these attributes to the range, over the ones it has.</summary>
        public void AddAttributes(int offset, int len, IDictionary attributes)
        {
            Change(offset, len, delegate(ReadonlyHashtable old)
            {
                // Copies the old table and writes the new keys over it, so keys that are not given
                // keep their values.
                Hashtable h = old.ToHashtable();
                if (attributes != null)
                    foreach (DictionaryEntry e in attributes) h[e.Key] = e.Value;
                return new ReadonlyHashtable(h);
            });
        }

        /// <summary>Sets one attribute on the range; null removes it.</summary>
        public void SetAttribute(int offset, int len, object key, object value)
        {
            Change(offset, len, delegate(ReadonlyHashtable old)
            {
                Hashtable h = old.ToHashtable();
                if (value == null) h.Remove(key); else h[key] = value;
                return new ReadonlyHashtable(h);
            });
        }

        public void ChangeAttributes(int offset, int len, Converter<ReadonlyHashtable, ReadonlyHashtable> change)
        {
            Change(offset, len, change);
        }

        private void Change(int offset, int len, Converter<ReadonlyHashtable, ReadonlyHashtable> change)
        {
            if (len <= 0) return;
            int a = Split(offset), b = Split(offset + len);
            for (int i = a; i < b; i++)
                runs[i] = new Run(runs[i].Length, change(runs[i].Attributes) ?? ReadonlyHashtable.Empty);
            Normalize();
        }

        /// <summary>Makes a run start at offset and returns its index (Count when offset is the end).</summary>
        private int Split(int offset)
        {
            // Throws for any offset outside 0 to Length. Length itself is allowed and returns the
            // run count.
            if (offset < 0 || offset > Length) throw new ArgumentOutOfRangeException("offset");
            int pos = 0;
            for (int i = 0; i < runs.Count; i++)
            {
                // An offset already at a run boundary returns that run without splitting anything.
                if (pos == offset) return i;
                Run r = runs[i];
                if (offset < pos + r.Length)
                {
                    // Cuts the run in two with the same attributes. Runs of 5 and 3 split at 6
                    // become 5, 1 and 2, and the result is 2.
                    runs[i] = new Run(offset - pos, r.Attributes);
                    runs.Insert(i + 1, new Run(pos + r.Length - offset, r.Attributes));
                    return i + 1;
                }
                pos += r.Length;
            }
            return runs.Count;
        }

        /// <summary>Drops empty runs (keeping one if all are empty) and joins equal neighbours.</summary>
        private void Normalize()
        {
            items = null;
            // The runs.Count > 1 condition keeps the first run when all of them are empty, so a
            // range of length 0 keeps its attributes.
            for (int i = runs.Count - 1; i >= 0 && runs.Count > 1; i--)
                if (runs[i].Length == 0) runs.RemoveAt(i);
            // Runs whose tables are equal by Equals are joined. Merging from the end keeps the
            // index i - 1 valid after each RemoveAt.
            for (int i = runs.Count - 1; i > 0; i--)
                if (runs[i].Attributes.Equals(runs[i - 1].Attributes))
                {
                    runs[i - 1] = new Run(runs[i - 1].Length + runs[i].Length, runs[i].Attributes);
                    runs.RemoveAt(i);
                }
        }

        public object Clone()
        {
            // Copies the list of runs, but the attribute tables are shared with the original
            // rather than copied.
            return new AttributedRange(new List<Run>(runs));
        }

        /// <summary>
        /// Wraps this instance rather than copying it, so the read-only view sees later edits.
        /// </summary>
        public static explicit operator ReadOnlyAttributedRange(AttributedRange range)
        {
            return range == null ? null : new ReadOnlyAttributedRange(range);
        }

        /// <summary>One run: where it starts, how long it is and its attributes.</summary>
        public class AttributedItem
        {
            /// <summary>
            /// Each item is a snapshot; items taken before an edit keep their old location and
            /// length.
            /// </summary>
            private readonly int location, length;
            private readonly ReadonlyHashtable attributes;

            internal AttributedItem(int location, int length, ReadonlyHashtable attributes)
            {
                this.location = location;
                this.length = length;
                this.attributes = attributes;
            }

            public int Location { get { return location; } }
            public int Length { get { return length; } }
            public int NextLocation { get { return location + length; } }
            public IDictionary Attributes { get { return attributes; } }

            public Hashtable ToHashtable()
            {
                return attributes.ToHashtable();
            }
        }
    }

    /// <summary>
    /// Read access to an <see cref="AttributedRange"/>.
    /// </summary>
    public class ReadOnlyAttributedRange
    {
        /// <summary>
        /// Internal so that AttributedRange.Replace can reach the wrapped range when it is given a
        /// read-only view.
        /// </summary>
        internal readonly AttributedRange range;

        public ReadOnlyAttributedRange(AttributedRange range)
        {
            if (range == null) throw new ArgumentNullException("range");
            this.range = range;
        }

        public int Length { get { return range.Length; } }
        public int Count { get { return range.Count; } }
        public AttributedRange.AttributedItem this[int index] { get { return range[index]; } }
        public int IndexAtOffset(int offset) { return range.IndexAtOffset(offset); }
        public AttributedRange.AttributedItem GetAttributes(int offset) { return range.GetAttributes(offset); }
        /// <summary>
        /// Returns a new, editable copy, so the read-only view itself cannot be changed through it.
        /// </summary>
        public AttributedRange Subrange(int offset, int len) { return range.Subrange(offset, len); }
    }
}
