/*
 * Owner-drawn combo boxes that list line styles or boundary corner styles and paint each item as a
 * sample stroke in place of text. LoadData fills each list. The typed Selected properties read and
 * set the chosen value, and fall back to the first style when nothing is selected. LineDropBox
 * loads itself, starts on the first item and raises ValueChanged whenever the selected index
 * changes. CornerStyleCombo builds one connected path per corner style.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MineTro.GUI
{
    /// <summary>
    /// A drop-down list of line styles, each drawn as a sample: ONE_LINE solid, STRAIGHT dashed,
    /// LineSegmented_Uniform dotted (as the map draws them).
    /// </summary>
    public class LineStyleCombo : ComboBox
    {
        public LineStyleCombo()
        {
            // OnDrawItem paints every item. DropDownList prevents free text, so the selection can
            // only be one of the loaded values.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void LoadData()
        {
            Items.Clear();
            foreach (NM_LINE line in new[] { NM_LINE.ONE_LINE, NM_LINE.STRAIGHT, NM_LINE.LineSegmented_Uniform })
                Items.Add(line);
        }

        public NM_LINE SelectedLine
        {
            // With nothing selected, SelectedItem is null and the getter returns ONE_LINE.
            get { return SelectedItem is NM_LINE ? (NM_LINE)SelectedItem : NM_LINE.ONE_LINE; }
            set { SelectedItem = value; }
        }

        public static void DrawLine(Graphics g, Rectangle r, NM_LINE line, Color color)
        {
            using (Pen pen = new Pen(color, 2))
            {
                // STRAIGHT is dashed and LineSegmented_Uniform is dotted; any other value is drawn
                // solid.
                pen.DashStyle = line == NM_LINE.STRAIGHT ? DashStyle.Dash : line == NM_LINE.LineSegmented_Uniform ? DashStyle.Dot : DashStyle.Solid;
                // The line runs through the vertical middle, inset 4 px on each side. For bounds
                // at (0,0) sized 100×16, it goes from (4,8) to (96,8).
                int y = r.Top + r.Height / 2;
                g.DrawLine(pen, r.Left + 4, y, r.Right - 4, y);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when the closed box has no selection; then only the background and focus
            // are drawn.
            if (e.Index >= 0)
                DrawLine(e.Graphics, e.Bounds, (NM_LINE)Items[e.Index], Enabled ? e.ForeColor : SystemColors.GrayText);
            e.DrawFocusRectangle();
        }
    }

    /// <summary>
    /// A compact line-style picker for ribbons and panels; ValueChanged follows every change of
    /// SelectedLine. With ResizeDropPanel the list opens as wide as the box.
    /// </summary>
    public class LineDropBox : LineStyleCombo
    {
        public event EventHandler ValueChanged;

        public LineDropBox()
        {
            // Selecting index 0 here runs OnSelectedIndexChanged before anyone can subscribe, so
            // ValueChanged reaches no outside handler at construction.
            LoadData();
            SelectedIndex = 0;
        }

        public bool ResizeDropPanel { get; set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnDropDown(EventArgs e)
        {
            // The width is copied just before the base opens the list, so the list follows the
            // box's current width.
            if (ResizeDropPanel)
                DropDownWidth = Width;
            base.OnDropDown(e);
        }
    }

    /// <summary>
    /// A drop-down list of boundary corner styles, each drawn as a sample corner.
    /// </summary>
    public class CornerStyleCombo : ComboBox
    {
        public CornerStyleCombo()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void LoadData()
        {
            Items.Clear();
            foreach (BOUNDARY_CORNER corner in new[] { BOUNDARY_CORNER.SHARP_CORNERS, BOUNDARY_CORNER.BOUNDARY_CORNER_SQUARE, BOUNDARY_CORNER.ROUNDED })
                Items.Add(corner);
        }

        public BOUNDARY_CORNER SelectedCorner
        {
            get { return SelectedItem is BOUNDARY_CORNER ? (BOUNDARY_CORNER)SelectedItem : BOUNDARY_CORNER.SHARP_CORNERS; }
            set { SelectedItem = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Rectangle r = new Rectangle(e.Bounds.Left + 6, e.Bounds.Top + 3, 3 * e.Bounds.Height, 2 * e.Bounds.Height);
                using (Pen pen = new Pen(Enabled ? e.ForeColor : SystemColors.GrayText, 2))
                using (GraphicsPath path = new GraphicsPath())
                {
                    // d is the size of the corner. For an item height of 18, d = 12.
                    int d = e.Bounds.Height - 6;
                    switch ((BOUNDARY_CORNER)Items[e.Index])
                    {
                        case BOUNDARY_CORNER.ROUNDED:
                            // The ellipse spans 2d, starts at 180° and sweeps 90°, giving a
                            // quarter arc from the left side up to (Left+d, Top).
                            path.AddArc(r.Left, r.Top, 2 * d, 2 * d, 180, 90);
                            break;
                        case BOUNDARY_CORNER.BOUNDARY_CORNER_SQUARE:
                            // A bevel: the left edge rises to Top+d, then a diagonal runs to
                            // (Left+d, Top).
                            path.AddLine(r.Left, r.Bottom, r.Left, r.Top + d);
                            path.AddLine(r.Left, r.Top + d, r.Left + d, r.Top);
                            break;
                        default:
                            path.AddLine(r.Left, r.Bottom, r.Left, r.Top);
                            break;
                    }
                    // GraphicsPath joins this shared top edge to the previous segment's end. For
                    // sharp corners, that join fills the gap from (Left, Top).
                    path.AddLine(r.Left + d, r.Top, r.Right, r.Top);
                    e.Graphics.DrawPath(pen, path);
                }
            }
            e.DrawFocusRectangle();
        }
    }
}
