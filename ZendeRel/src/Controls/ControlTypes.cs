using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    public enum ListSelectionMode
    {
        Single,
        Range,
        Multiple
    }

    public delegate void ListSelectionChangedHandler(object sender, ListSelectionChangedEventArgs e);

    /// <summary>What opened a context menu: a mouse click or the menu key.</summary>
    public enum ContextMenuReason
    {
        Mouse,
        Keyboard
    }

    /// <summary>
    /// What dragging does in a ScrollView: nothing, drag its value out to other controls, or
    /// drag and drop within this one control only.
    /// </summary>
    public enum DragBehavior
    {
        None,
        ForDrag,
        SingleDragControl
    }

    public enum ScrollBarPolicy
    {
        /// <summary>The bar shows when the view is larger than the control.</summary>
        Auto,
        /// <summary>No bar; the view is fitted to the control along that side.</summary>
        Never
    }

    [Flags]
    public enum SnapEdge
    {
        None = 0,
        LeftOutside = 1,
        LeftInside = 2,
        RightOutside = 4,
        RightInside = 8,
        TopOutside = 16,
        TopInside = 32,
        BottomOutside = 64,
        BottomInside = 128,
        AllMask = 255
    }

    public delegate Rectangle GetSnapRectangle(Form form);

    public delegate void OnPaintDelegate(PaintEventArgs e);

    /// <summary>Where a popup opens against the item or point it belongs to.</summary>
    public enum PopupSide
    {
        /// <summary>Below the item, running to the right from its left edge.</summary>
        BottomRight,
        /// <summary>Right of the item, running down from its top edge.</summary>
        Right,
        /// <summary>With its top-left corner on the point.</summary>
        Topleft
    }

    /// <summary>How a popup unfolds when it opens.</summary>
    public enum AnimationDirection
    {
        None,
        /// <summary>From its left edge to the right, then the rest from the top down.</summary>
        LeftRightTop,
        /// <summary>From its bottom edge upwards.</summary>
        Skidingup
    }

    /// <summary>
    /// How an editor control is laid over its rectangle: Inline keeps the control's own height,
    /// Bulk stretches it over the whole rectangle.
    /// </summary>
    public enum EditorType
    {
        Inline,
        Bulk
    }

    /// <summary>A value editor that EditorManager shows in place.</summary>
    public interface IEditor
    {
        Control EditingControl { get; }
        EditorType EditorType { get; }
        void EditingStarted();
        /// <summary>Commits the edited value.</summary>
        void EditingStopped();
    }

    /// <summary>Holds the custom colours a colour picker offers.</summary>
    public interface ICustomColorsProvider
    {
        Color[] CustomColors { get; set; }
        event EventHandler<EventArgs> CustomColorsChanged;
    }

    public class MovingEventArgs : EventArgs
    {
        public MovingEventArgs(Point point)
        {
            Point = point;
        }

        /// <summary>The proposed location; a handler may change it.</summary>
        public Point Point { get; set; }
    }

    public class ColorEventArgs : EventArgs
    {
        public ColorEventArgs(Color color)
        {
            Color = color;
        }

        /// <summary>The colour picked, or Color.Empty when none was.</summary>
        public Color Color { get; private set; }
    }
}
