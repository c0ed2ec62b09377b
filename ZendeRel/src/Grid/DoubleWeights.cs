using System;
using System.Collections.Generic;
using ZendeRel.Utils;

namespace ZendeRel.Grid
{
    /// <summary>
    /// Event args for when a value has changed
    /// </summary>
    public class UIntWeightChangedEventArgs : EventArgs
    {
        /// <summary>
        /// -1 means the default value changed, which affects every index; the parameterless
        /// constructor leaves it at -1.
        /// </summary>
        private int changedIndex = -1;

        public UIntWeightChangedEventArgs()
        { }

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="index">index changed (-1 for all)</param>
        public UIntWeightChangedEventArgs(int index)
        {
            // -1 is the only negative index allowed, because it is the "all indexes" marker.
            if (index < -1)
                throw new ArgumentOutOfRangeException("index");

            this.changedIndex = index;
        }

        /// <summary>
        /// The index changed, or -1 in the case of the default value changed
        /// </summary>
        public int ChangedIndex
        {
            get
            {
                return changedIndex;
            }
        }
    }

    /// <summary>
    /// <para>An extension of memory to afford storing zero and positive values. Values are enforced
    /// into a range, within which the values are stored if they are different to the default value.</para>
    /// <para>Useful for heights and widths amongst other things.</para>
    /// </summary>
    public class UIntWeights
    {
        /// <summary>
        /// Equals and GetHashCode use Index only, so two entries for the same index are equal
        /// whatever their Value.
        /// </summary>
        struct CellValue
        {
            public int Index;
            public float Value;

            public CellValue(int index, float val)
            {
                this.Index = index;
                this.Value = val;
            }

            public override bool Equals(object obj)
            {
                if (obj is CellValue)
                {
                    CellValue c = (CellValue)obj;
                    return Index == c.Index;
                }

                return false;
            }

            public override int GetHashCode()
            {
                return Index;
            }
        }

        OrderedSet<CellValue> values;
        float minimum;
        float maximum;
        float defaultVal;

        /// <summary>
        /// Constructs a new instance of <see cref="UIntWeights"/>
        /// </summary>
        /// <param name="min">The minimum value this object will accept.</param>
        /// <param name="max">The maximum value this object will accept.</param>
        /// <param name="def">The default value.</param>
        public UIntWeights(float min, float max, float def)
        {
            // Values are sizes, so the range must start at zero or above and satisfy min <= def <=
            // max.
            if (min < 0)
                throw new ArgumentOutOfRangeException("min");

            if (max < min)
                throw new ArgumentOutOfRangeException("max");

            if (def < min ||
                max < def)
                throw new ArgumentOutOfRangeException("def");
                
            values = new OrderedSet<CellValue>(SetComparer);
            this.minimum = min;
            this.maximum = max;
            this.defaultVal = def;
        }

        /// <summary>
        /// Orders entries by Index ascending and ignores Value; SumTo, ResetAfter and the searches
        /// depend on this order.
        /// </summary>
        int SetComparer(CellValue v1, CellValue v2)
        {
            return v1.Index - v2.Index;
        }

        /// <summary>
        /// Lets the set be searched with a bare index, without building a CellValue.
        /// </summary>
        int IndexComparer(int i1, CellValue v2)
        {
            return i1 - v2.Index;
        }

        /// <summary>
        /// Indexer to get and set the value at a given index within MinValue and MaxValue.
        /// </summary>
        /// <param name="index">The index of the property.</param>
        /// <returns>The value at the requested index, or DefaultValue if the value has not been set.</returns>
        public virtual float this[int index]
        {
            get
            {
                int floor = values.FloorIndex(IndexComparer, index);

                // A negative floor means no entry is stored at or below index.
                if (floor < 0)
                    return DefaultValue;

                CellValue val = values[floor];
                if (val.Index == index)
                    return val.Value;
                else
                    return DefaultValue;
            }
            set
            {
                // Out-of-range input is clamped, not rejected; with min 0 and max 100, setting 150
                // stores 100.
                if (value < MinimumValue)
                    value = MinimumValue;

                if (value > MaximumValue)
                    value = MaximumValue;

                // Comparing with the effective value makes the call a no-op, raising no event,
                // when nothing would change.
                if (value == this[index])
                    return;

                if (value == DefaultValue)
                {
                    ResetAt(index);
                    return;
                }

                values.Add(new CellValue(index, value));

                OnValueChanged(new UIntWeightChangedEventArgs(index));
            }
        }

        /// <summary>
        /// The minimum range of this object. 
        /// Retrieving values lower than this range will return this value.
        /// Setting values lower than this range will set this value.
        /// </summary>
        public virtual float MinimumValue
        {
            get
            {
                return minimum;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");

                // A minimum above the maximum is clamped to it instead of throwing.
                if (value > MaximumValue)
                    value = MaximumValue;

                if (value == MinimumValue)
                    return;

                // The default is raised first so it stays inside the range. That raises its own
                // event; entries clamped by UpdateSet raise none.
                if (defaultVal < value)
                    DefaultValue = value;

                minimum = value;


                UpdateSet();
            }
        }

        /// <summary>
        /// The maximum range of this object.
        /// Retrieving values larger than this range will return this value.
        /// Setting values larger than this range will set this value.
        /// </summary>
        public virtual float MaximumValue
        {
            get
            {
                return maximum;
            }
            set
            {
                if (value < MinimumValue)
                    value = MinimumValue;

                if (value == MaximumValue)
                    return;

                // The default is lowered first so it stays inside the range. Negative input needs
                // no check, since it is clamped up to the minimum, which is never below zero.
                if (defaultVal > value)
                    DefaultValue = value;

                maximum = value;

                UpdateSet();
            }
        }

        /// <summary>
        /// The default for unset values.
        /// Setting a value to this default value will effectively remove it from the value set.
        /// If no value is set it will report this value.
        /// </summary>
        public virtual float DefaultValue
        {
            get
            {
                return defaultVal;
            }
            set
            {
                if (value < MinimumValue)
                    value = MinimumValue;

                if (value > MaximumValue)
                    value = MaximumValue;

                // Equal values return early, so no UpdateSet runs and no event is raised.
                if (DefaultValue == value)
                    return;

                this.defaultVal = value;

                // Entries that now equal the new default are dropped, and the event is raised only
                // after that.
                UpdateSet();

                OnValueChanged(new UIntWeightChangedEventArgs());
            }
        }

        /// <summary>
        /// Brings stored entries back into [min, max] and drops those equal to the default. With
        /// min 10, max 50 and default 20, an entry of 60 becomes 50, an entry of 5 becomes 10, and
        /// an entry of 20 is removed.
        /// </summary>
        private void UpdateSet()
        {
            int index = values.Count;

            // Walks from the end so RemoveAt does not shift the entries still to be visited.
            while (index-- > 0)
            {
                CellValue val = values[index];
                if (val.Value >= MinimumValue &&
                    val.Value <= MaximumValue &&
                    val.Value != DefaultValue)
                {
                    continue;
                }

                float temp = val.Value;
                if (temp < MinimumValue)
                    temp = MinimumValue;

                if (temp > MaximumValue)
                    temp = MaximumValue;

                if (temp == DefaultValue)
                {
                    values.RemoveAt(index);
                }
                else
                {
                    // Re-added under the same Index, which compares equal to the old entry.
                    values.Add(new CellValue(val.Index, temp));
                }                
            }
        }

        /// <summary>
        /// Calculates the sum of follow the value of index beginning at 0.
        /// The value of index is not included. This is used to calculate offsets
        /// given indexes to weights.
        /// </summary>
        /// <param name="index">The end (exclusive) of the value range to sum.</param>
        /// <returns>The result of sum(floor(index)).</returns>
        public virtual float SumTo(int index)
        {
            // Every index in the range starts at the default; stored entries add only their
            // difference from it. With default 20 and entry 2 = 50, SumTo(4) = 80 + 30 = 110.
            float result = index * DefaultValue;

            // For a negative index the result is minus the widths of index..-1. With default 20
            // and entry -2 = 50, SumTo(-3) = -60 - 30 = -90.
            if (index < 0)
            {
                // If we're going backwards, then subtract the other direction
                foreach (CellValue val in values)
                {
                    // The break relies on ascending Index order: after the first non-negative
                    // entry, no later entry can be inside the range.
                    if (val.Index >= 0)
                        break;

                    if (val.Index >= index)
                        result -= (val.Value - DefaultValue);
                }
            }
            else
            {
                foreach (CellValue val in values)
                {
                    // Ignore intrinsic values
                    if (val.Index < 0)
                        continue;

                    // See if the end condition was hit in the value set
                    if (val.Index >= index)
                        break;

                    result += (val.Value - DefaultValue);
                }
            }

            return result;
        }

        /// <summary>
        /// <para>Returns all values set from index 0 to index MaxValue.</para>
        /// <para>This includes both default and processed values, in the natural order,
        /// as an enumerable.</para>
        /// </summary>
        /// <returns>An enumerable of all values in MaxValue range.</returns>
        public IEnumerable<float> GetValues()
        {
            return GetValuesFrom(0);
        }

        /// <summary>
        /// <para>Returns all values set from index specified to index MaxValue.</para>
        /// <para>This includes both default and processed values, in the natural order,
        /// as an enumerable.</para>
        ///  </summary>
        /// <returns>An enumerable of all values in MaxValue range.</returns>
        public IEnumerable<float> GetValuesFrom(int index)
        {
            float cur = MinimumValue;
            int curIndex = index;

            // A ceiling equal to Count means no entry lies at or after index, and only the
            // trailing default is yielded.
            int listIndex = values.CeilingIndex(IndexComparer, curIndex);
            if (listIndex < values.Count)
            {
                // Gaps between entries are filled with the default. The sequence ends one past the
                // last stored index, so it is finite. From 0 with default 20 and entry 2 = 50, it
                // yields 20, 20, 50, 20.
                foreach (CellValue val in values.GetEnumerableAt(listIndex))
                {
                    for (; curIndex < val.Index; curIndex++)
                    {
                        // default val to fill in between.
                        yield return DefaultValue;
                    }

                    cur = val.Value;
                    curIndex++;

                    yield return cur;
                }
            }

            yield return DefaultValue;
        }

        /// <summary>
        /// Gets only non default indexes in order. This is useful with Value
        /// to find only the non-default values in the set.
        /// </summary>
        public IEnumerable<int> GetNonDefaultIndexes()
        {
            // Yields indexes in ascending order, negative ones included.
            foreach (CellValue val in values)
            {
                yield return val.Index;
            }
        }

        /// <summary>
        /// Returns the index at the position given. This index may be from intrinsic
        /// values, so it's unlikely to have anything do with displayed values. Instead
        /// it is mostly useful for finding where a point lies in the index as sequential,
        /// which you'd then pass to a sequential table.
        /// </summary>
        /// <param name="value">The value to be found the index of.</param>
        /// <returns>The index that is most accurate to the value.</returns>
        public virtual int GetIndexAt(float value)
        {
            // Positions before zero map to -1 without looking at negative-index entries.
            if (value < 0)
                return -1;

            // With a zero default only stored entries have width, so a linear scan replaces
            // estimation. A position past the total width throws.
            if (DefaultValue == 0)
            {
                // we can't use mod/division for offseting or sum, as we're dealing with defaults of 0
                float cur = 0;

                foreach (CellValue val in values)
                {
                    // ignore intrinsic values
                    if (val.Index < 0)
                        continue;

                    // Width is cumulative. With entries 1 = 10 and 4 = 5, position 12 falls in
                    // index 4.
                    if(cur + val.Value > value)
                        return val.Index;

                    cur += val.Value;
                }

                throw new ArgumentOutOfRangeException("value");
            }
            else
            {
                // estimate the index, then walk to where the width falls within index lists.
                int x = (int)(value / DefaultValue);
                float x0 = SumTo(x);
                float w = this[x];

                while (value >= x0 + w)
                {
                    x++;
                    x0 += w;
                    w = this[x];
                }

                // The x > 0 guard keeps the result from going below zero.
                while (value < x0 && x > 0)
                {
                    x--;
                    x0 -= (this[x]);
                }

                return x;
            }
        }

        /// <summary>
        /// Resets all values back to Default Value.
        /// </summary>
        public virtual void Reset()
        {
            values.Clear();
            // One -1 event stands for all cleared entries.
            OnValueChanged(new UIntWeightChangedEventArgs());
        }

        /// <summary>
        /// Resets the value at index back to Default Value. Only if it has been set.
        /// </summary>
        public virtual void ResetAt(int index)
        {
            // Reset so value equals Default
            int floor = values.FloorIndex(IndexComparer, index);

            if (floor < 0)
                return;

            if (values[floor].Index == index)
            {
                values.RemoveAt(floor);

                // The event is raised only when an entry was actually stored for that index.
                OnValueChanged(new UIntWeightChangedEventArgs(index));
            }
        }

        /// <summary>
        /// Resets all values from index (inclusive) to non-existant.
        /// </summary>
        public virtual void ResetAfter(int index)
        {
            int valCount = values.Count;
            while (valCount-- > 0)
            {
                CellValue val = values[valCount];
                // Because entries are sorted, the first entry below index ends the scan; one event
                // is raised per removed entry.
                if (val.Index < index)
                    break;

                values.RemoveAt(valCount);
                OnValueChanged(new UIntWeightChangedEventArgs(val.Index));
            }
        }

        /// <summary>
        /// Raised whenever a value has changed.
        /// </summary>
        public event EventHandler<UIntWeightChangedEventArgs> ValueChanged;

        protected virtual void OnValueChanged(UIntWeightChangedEventArgs ev)
        {
            if (ValueChanged != null)
                ValueChanged(this, ev);
        }
    }
}
