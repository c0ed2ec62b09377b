using System;

namespace ZendeRel.Controls {
    /// <summary>
    /// The selection change event args for a list.
    /// </summary>
    public class ListSelectionChangedEventArgs : EventArgs {
        /// <summary>
        /// Unlike the ListSelectionModel range, nothing here orders the two indices; in the Lead
        /// setter the first index is the old lead and may be greater than the last one.
        /// </summary>
        private int firstIndex;
        private int lastIndex;
        /// <summary>
        /// Copied from the model when the event is created, so a later change of the model's flag
        /// does not change it.
        /// </summary>
        private bool isAdjusting;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="firstIndex">The index of the first item of the range
        /// of items whose selection has changed.
        /// </param>
        /// <param name="lastIndex">The index of the last item of the range
        /// of items whose selection has changed.
        /// </param>
        /// <param name="isAdjusting">
        /// If the selection changing event is part of a set of selection change
        /// events, e.g. made by dragging the mouse, this
        /// parameter indicates that some of these events may follow and further
        /// change the selection.
        /// </param>
        public ListSelectionChangedEventArgs(int firstIndex, int lastIndex, bool isAdjusting)
       : base(){
            this.firstIndex = firstIndex;
            this.lastIndex = lastIndex;
            // Any index is accepted, including -1, which the list model uses for no selection.
            this.isAdjusting = isAdjusting;
        }

        /// <summary>
        /// Gets the index of the first item of the range
        /// of items whose selection has changed.
        /// </summary>
        public int FirstIndex {
            get { return firstIndex; }
        }

        /// <summary>
        /// Gets the index of the last item of the range
        /// of items whose selection has changed.
        /// </summary>
        public int LastIndex {
            get { return lastIndex; }
        }

        /// <summary>
        /// If the selection changing event is part of a set of selection change
        /// events, e.g. made by dragging the mouse, this
        /// parameter indicates that some of these events may follow and further
        /// change the selection.
        /// </summary>
        public bool IsAdjusting {
            get { return isAdjusting; }
        }
    }
}
