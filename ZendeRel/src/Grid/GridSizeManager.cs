using System;
using System.Collections.Generic;

namespace ZendeRel.Grid
{
    /// <summary>
    /// Calculates preferred, minimum, and maximum sizes of grid cells and adjusts them to fill
    /// a whole area.
    /// </summary>
    public class GridSizeManager
    {
        private UIntWeights sizes;
        private UIntWeights weights;
        private float length;
        private int count;
        /// <summary>
        /// Suppression counter. Resize returns at once while it is nonzero, so batched changes and
        /// Resize's own writes to sizes do not re-enter it through ValueChanged.
        /// </summary>
        private int ignoreChanges;

        public GridSizeManager(float min, float max, float def)
        {
            sizes = new UIntWeights(min, max, def);
            sizes.ValueChanged += sizes_ValueChanged;
            weights = new UIntWeights(0, float.MaxValue, 0);
            weights.ValueChanged += weights_ValueChanged;
        }

        void weights_ValueChanged(object sender, UIntWeightChangedEventArgs e)
        {
            Resize();
        }

        void sizes_ValueChanged(object sender, UIntWeightChangedEventArgs e)
        {
            Resize();
        }


        /// <summary>
        /// Shows or hides cells by number
        /// </summary>
        /// <value>Amount of cells that should show up in the grid.</value>
        public int Count
        {
            get { return count; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == count)
                    return;
                count = value;
                // Resetting cells past the new count may raise many change events. They are muted
                // and followed by a single Resize.
                ignoreChanges++;
                try
                {
                    sizes.ResetAfter(value);
                    weights.ResetAfter(value);
                }
                finally
                {
                    ignoreChanges--;
                }
                Resize();
            }
        }

        /// <summary>
        /// Determines how long cells should stretch when there is extra space available.
        /// </summary>
        public float Length
        {
            get { return length; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == length)
                    return;
                length = value;
                Resize();
            }
        }

        /// <summary>
        /// Adjust <see cref="Sizes"/> so cells fill out <see cref="Length"/>.
        /// </summary>
        private void Resize()
        {
            // There is nothing to spread with no cells, zero length, or an update already in
            // progress. A zero weight sum means no cell is allowed to stretch.
            if (Count == 0 || Length == 0 || ignoreChanges != 0)
                return;

            var weightSum = weights.SumTo(Count);
            if (weightSum <= 0)
                return;

            ignoreChanges++;
            try
            {
                // Spare space is shared by weight. Example: Length 100 with sizes summing to 70
                // and weights 1 and 2 gives unit 10, so those cells gain 10 and 20.
                var remaining = Length - sizes.SumTo(Count);
                var oldRemaining = 0f;
                var unit = remaining / weightSum;
                // Repeats while some space is left, because Sizes may not take the whole
                // increment. The loop stops once remaining changes sign or stops changing. 3e-45
                // is about the smallest positive float.
                while ((oldRemaining == 0 || remaining * oldRemaining > 3e-45f) &&
                       Math.Abs(remaining - oldRemaining) > 3e-45f)
                {
                    oldRemaining = remaining;
                    foreach (var i in GetHeavyIndexes())
                        sizes[i] += unit * weights[i];
                    remaining = Length - sizes.SumTo(Count);
                    unit = remaining / weightSum;
                }
            }
            finally
            {
                ignoreChanges--;
            }
        }

        private IEnumerable<int> GetHeavyIndexes()
        {
            // A nonzero default weight makes every visible cell a candidate. Otherwise only the
            // explicitly set indexes are scanned, with negatives skipped.
            if (weights.DefaultValue != 0)
            {
                for (var i = 0; i < Count; i++)
                    if (weights[i] != 0)
                        yield return i;
            }
            else
            {
                foreach (var i in weights.GetNonDefaultIndexes())
                    if (i >= 0 && weights[i] != 0)
                        yield return i;
            }
        }

        /// <summary>
        /// Controls how preferred sizes of cells are affected by expansion of the grid.
        /// </summary>
        /// <value>
        /// Value of 0 means cell preferred size is unaffected by expansion.
        /// Value of 1 means cell is given equal priority with other cells.
        /// Value of 2 means cell receives twice the space as a cell with weight of 1.
        /// Value of 3 means cell receives three times the space as a cell with weight of 1.
        /// And so on...
        /// </value>
        public UIntWeights Weights
        {
            get { return weights; }
        }

        /// <summary>
        /// Controls how preferred sizes of cells are determined
        /// </summary>
        public UIntWeights Sizes
        {
            get { return sizes; }
        }

        /// <summary>
        /// Estimates the preferred amount of space the grid should consume.
        /// </summary>
        public float GetPreferredSize(int nCell, float proposed)
        {
            // Clamps proposed between a lower and an upper total. Weightless cells add their own
            // size to both totals, and weighted cells add the minimum or the maximum. With no
            // weights the result is simply the sizes sum.
            var weightSum = Weights.SumTo(nCell);
            if (weightSum == 0)
                return Sizes.SumTo(nCell);
            float preferred = 0;
            float maximum = 0;
            for (var i = 0; i < nCell; i++)
            {
                var weight = Weights[i];
                if (weight == 0)
                {
                    var size = Sizes[i];
                    preferred += size;
                    maximum += size;
                }
                else
                {
                    preferred += Sizes.MinimumValue;
                    maximum += Sizes.MaximumValue;
                }
            }
            if (proposed < preferred)
                return preferred;
            if (proposed > maximum)
                return maximum;
            return proposed;
        }

        public void Resize(int nCell, float length)
        {
            // Sets both values with their separate resizes muted, then runs one Resize.
            ignoreChanges++;
            try
            {
                Count = nCell;
                Length = length;
            }
            finally
            {
                ignoreChanges--;
            }
            Resize();
        }
    }
}
