using System.Collections.Generic;
using ZendeRel.Utils;

namespace ZendeRel.Controls {
    /// <summary>
    /// This is an improvement of the ListSelectionModel of JFC.
    /// </summary>
    public class ListSelectionModel {
        // The selection mode
        private ListSelectionMode mode;
        // List selection change event handler
        private ListSelectionChangedHandler ck;
        /// <summary>
        /// Holds the ranges selected before the current anchor-lead range; only used in Multiple
        /// mode and read as ordered, so the first range has the lowest minimum and the last the
        /// highest maximum.
        /// </summary>
        private ZendeRel.Utils.OrderedSet<Range> selections = new OrderedSet<Range>();

        // Selection anchor index
        private int anchor = -1;
        // Selection lead index
        private int lead = -1;
        // Is adjusting indicator
        private bool isAdjusting;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public ListSelectionModel() {
        }

        /// <summary>
        /// Gets the maximum selected index of all selections.
        /// </summary>
        public int MaxIndex {
            get {
                // The lead is the starting value, so an empty selection returns -1; Single mode
                // returns the lead alone.
                int result = lead;
                switch (SelectionMode) {
                    case ListSelectionMode.Multiple :
                        if (selections.Count > 0) {
                            Range r2 = (Range)selections[selections.Count - 1];
                            if (r2.Maximum > result) {
                                result = r2.Maximum;
                            }
                        }
                        // Multiple mode also includes the live anchor-lead range, which is not yet
                        // stored in the set.
                        goto case ListSelectionMode.Range;
                    case ListSelectionMode.Range :
                        Range r1 = new Range(anchor, lead);
                        if (r1.Maximum > result) {
                            result = r1.Maximum;
                        }
                        break;
                    default:
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the minium selected index of all selections.
        /// </summary>
        public int MinIndex {
            get {
                // Starts from the lead, so in Single mode or with nothing selected the result is
                // the lead itself or -1.
                int result = lead;
                switch (SelectionMode) {
                    case ListSelectionMode.Multiple :
                        if (selections.Count > 0) {
                            Range r2 = (Range)selections[0];
                            if (r2.Minimum < result) {
                                result = r2.Minimum;
                            }
                        }
                        goto case ListSelectionMode.Range;
                    case ListSelectionMode.Range :
                        Range r1 = new Range(anchor, lead);
                        if (r1.Minimum < result) {
                            result = r1.Minimum;
                        }
                        break;
                    default:
                        break;
                }
                return result;
            }
        }

        public bool IsSelected(int index) {
            switch (SelectionMode) {
                case ListSelectionMode.Multiple :
                    // FloorIndex finds the range at or just below the index; only that one range
                    // can contain the index, since the ranges are ordered.
                    int i = selections.FloorIndex(new Range(index));
                    if (i > -1) {
                        Range r0 = (Range)selections[i];
                        if (r0.Contains(index)) {
                            return true;
                        }
                    }
                    // A miss in the stored ranges still falls through to check the live
                    // anchor-lead range.
                    goto case ListSelectionMode.Range;
                case ListSelectionMode.Range :
                    return new Range(anchor, lead).Contains(index);
                case ListSelectionMode.Single :
                default:
                    return index == Lead;
            }
        }

        public bool IsSelected(int min_index, int max_index) {
            switch (SelectionMode) {
                case ListSelectionMode.Multiple :
                    if (selections.Count > 0) {
                        Range r1 = (Range)selections[0];
                        Range r2 = (Range)selections[selections.Count - 1];
                        // Only tests overlap with the span from the lowest to the highest stored
                        // index, so a query that falls into a gap between ranges still returns
                        // true.
                        if (min_index <= r2.Maximum &&
                            max_index >= r1.Minimum) {
                            return true;
                        }
                    }
                    goto case ListSelectionMode.Range;
                case ListSelectionMode.Range :
                    Range r = new Range(anchor, lead);
                    return min_index <= r.Maximum && max_index >= r.Minimum;
                case ListSelectionMode.Single :
                default :
                    return min_index <= Lead && max_index >= Lead;
            }
        }

        /// <summary>
        /// Returns true, if the selection is empty.
        /// </summary>
        public bool IsEmpty {
            get {
                // In Single and Range modes only the anchor and lead count, and an empty selection
                // has both at -1.
                ListSelectionMode mode = SelectionMode;
                if (mode == ListSelectionMode.Multiple && selections.Count > 0) {
                    return false;
                }
                return anchor < 0 && lead < 0;
            }
        }

        /// <summary>
        /// Gets or sets the selection mode.
        /// </summary>
        public ListSelectionMode SelectionMode {
            get {
                return mode;
            }
            set {
                if (mode == value) return;
                // Changing the mode clears the selection first, because the stored ranges and
                // anchor-lead meaning differ between modes; Clear fires a change event.
                Clear();
                mode = value;
            }
        }

        /// <summary>
        /// Fires an event to notify anyone interested.
        /// </summary>
        protected void OnSelectionChanged(ListSelectionChangedEventArgs e) {
            if (ck != null) {
                ck(this, e);
            }
        }

        public event ListSelectionChangedHandler SelectionChanged {
            add {
                ck += value;
            }
            remove {
                ck -= value;
            }
        }

        /// <summary>
        /// Clears the selections.
        /// </summary>
        public virtual void Clear() {
            // The bounds have to be read before the state is reset, because MinIndex and MaxIndex
            // derive from anchor, lead and the stored ranges.
            int min = MinIndex;
            int max = MaxIndex;
            anchor = lead = -1;
            selections.Clear();
            // No event fires when nothing was selected.
            if (min > -1 || max > -1) {
                OnSelectionChanged(new ListSelectionChangedEventArgs(min, max, isAdjusting));
            }
        }

        /// <summary>
        /// Clears the selection of a range of items without
        /// firing an event.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="last"></param>
        private void RemoveRangeSilent(int first, int last) {
            if (selections.Count == 0) {
                return;
            }
            int i;
            Range r = new Range(first, last);
            // Repeatedly takes the stored range at or below the end of the removal range, cuts out
            // the overlap and adds back the parts outside it, until no stored range reaches into
            // the removal range.
            while ((i = selections.FloorIndex(
                    new Range(r.Maximum, r.Maximum))) > -1) {
                Range range = (Range)selections[i];
                if (range.Maximum < r.Minimum) {
                    return;
                }
                selections.Remove(range);
                // The piece below the removal range is kept only when the stored range starts
                // below it.
                if (range.Minimum < r.Minimum) {
                    selections.Add(new Range(range.Minimum, r.Minimum - 1));
                }
                if (range.Maximum > r.Maximum) {
                    selections.Add(new Range(r.Maximum + 1, range.Maximum));
                }
            }
        }

        /// <summary>
        /// Gets or sets the anchor of the selection.
        /// The anchor is the first selected index of a range of items.
        /// It remains fixed, while the lead may be moved around.
        /// </summary>
        public virtual int Anchor {
            get {
                return anchor;
            }
            set {
                // All negative values are folded to -1, the marker for no anchor.
                if (value < 0) {
                    value = -1;
                }

                int min;
                int max;
                switch (SelectionMode) {
                    case ListSelectionMode.Multiple :
                        // In Multiple mode the previous anchor-lead range is kept as a stored
                        // range before a new anchor starts.
                        if (anchor > -1) {
                            selections.Add(new Range(anchor, lead));
                        }
                        break;
                    default :
                        min = MinIndex;
                        max = MaxIndex;
                        selections.Clear();
                        if (min > -1 || max > -1) {
                            // Other modes drop the old selection and report it as adjusting,
                            // because the event for the new anchor follows right after.
                            OnSelectionChanged(new ListSelectionChangedEventArgs(min, max, true));
                        }
                        break;
                }
                // A new anchor always starts a one-item range with the lead on the same index.
                lead = anchor = value;
                // Removes the new anchor index from the stored ranges so that it is not held both
                // in a range and as the live selection.
                RemoveRangeSilent(anchor, lead);
                OnSelectionChanged(new ListSelectionChangedEventArgs(anchor, anchor, isAdjusting));
            }
        }

        /// <summary>
        /// Gets or sets the lead of the selection.
        /// The lead is the last selected item.
        /// </summary>
        public virtual int Lead {
            get {
                return lead;
            }
            set {
                if (value < 0) {
                    value = -1;
                }
                // While an anchor exists the lead cannot be cleared; only the Anchor setter can
                // clear both.
                if (anchor > -1 && value < 0) {
                    return;
                }
                if (lead == value) {
                    return;
                }
                // With no anchor, the first lead also becomes the anchor and raises that event.
                if (anchor < 0 && value > -1) {
                    this.Anchor = value;
                    return;
                }

                int oldAnchor = anchor;
                int oldLead = lead;
                // The stored ranges give up what the new anchor-lead range covers.
                RemoveRangeSilent(anchor, value);
                anchor = oldAnchor;
                lead = value;

                // Reports the span from the old to the new lead; the two indices are not put in
                // order.
                OnSelectionChanged(new ListSelectionChangedEventArgs(oldLead, lead, isAdjusting));
            }
        }

        /// <summary>
        /// If the selection changing is part of a set of selection change
        /// events, e.g. made by dragging the mouse, this
        /// adjustment property may indicate that some of these events may follow.
        /// </summary>
        public bool IsAdjusting {
            get { return isAdjusting; }
            set {
                // Changing the flag fires no event; it only sets the IsAdjusting of later events.
                if (isAdjusting == value) return;
                isAdjusting = value;
            }
        }
    }
}
