/*
 * A row-header cell that only paints a background, and repaints itself on every mouse enter,
 * leave, press and release so the look follows the hover and capture state. With visual styles it
 * fills a light body, draws a rule along the bottom and a 4-pixel gradient strip on the right
 * edge, and adds a steel-blue outlined, translucent highlight while the cell both holds capture
 * and is hovered. Without visual styles it draws a flat control fill, framed dark while the host
 * control has capture and with a raised 3D border otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using ZendeRel.Controls;

namespace ZendeRel.Cells
{
    public class RowHeaderCell : Cell
    {
        public override void OnMouseLeave (CellMouseEventArgs e)
        {
            InvalidateCell(e);
        }

        public override void OnMouseEnter (CellMouseEventArgs e)
        {
            InvalidateCell(e);
        }

        public override void OnMouseDown (CellMouseEventArgs e)
        {
            // The base handler runs before the invalidation, so the repaint sees whatever state
            // the base handler has set.
            base.OnMouseDown(e);
            InvalidateCell(e);
        }

        public override void OnMouseUp (CellMouseEventArgs e)
        {
            base.OnMouseUp(e);
            InvalidateCell(e);
        }

        public override void RenderBackground (CellPaintEventArgs e)
        {
            Rectangle r = e.CellInfo.ClientCellRect;
            if (Application.RenderWithVisualStyles)
            {
                Brush b = null;
                Brush sep = null;
                Pen bord = SystemPens.Control;

                bool hilite = false;

                // Pressed state: capture and hover together select the highlighted look drawn
                // after the fills.
                if (e.CellInfo.IsCapture && e.CellInfo.IsMouseHover)
                {
                    hilite = true;
                    b = Brushes.WhiteSmoke;
                    // The gradient runs across the last 5 pixels (r.Right - 5 to r.Right), and the
                    // strip filled with it covers the last 4.
                    sep = e.DrawCache.GetBrush(new Point(r.Right - 5, 0), new Point(r.Right, 0), Color.WhiteSmoke, SystemColors.ControlDark);
                }
                else if (e.CellInfo.IsMouseHover)
                {
                    b = Brushes.Snow;
                    sep = e.DrawCache.GetBrush(new Point(r.Right - 5, 0), new Point(r.Right, 0), Color.Orange, SystemColors.ControlDark);
                }
                else
                {
                    b = Brushes.WhiteSmoke;
                    sep = e.DrawCache.GetBrush(new Point(r.Right - 5, 0), new Point(r.Right, 0), Color.WhiteSmoke, SystemColors.ControlDark);
                }
                e.Graphics.FillRectangle(b, r);
                // The bottom rule stops 5 pixels short of each side.
                e.Graphics.DrawLine(bord, r.X + 5, r.Bottom - 1, r.Right - 5, r.Bottom - 1);
                e.Graphics.FillRectangle(sep, r.Right - 4, r.Y, 4, r.Height);

                if (hilite)
                {
                    // The outline is inset: a 100x20 rect at 0,0 becomes 1,1,97,17, which leaves a
                    // 1-pixel margin inside the cell on every side.
                    r.X += 1;
                    r.Width -= 3;
                    r.Y += 1;
                    r.Height -= 3;
                    e.Graphics.DrawRectangle(Pens.SteelBlue, r);
                    // Alpha 32 of 255 gives a faint tint over the outlined area.
                    e.Graphics.FillRectangle(e.DrawCache.GetBrush(Color.FromArgb(32, Color.LightSteelBlue)), r);
                }
            }
            else
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, r);
                // This tests the host control's capture, not the cell's IsCapture used in the
                // visual-styles branch.
                if (e.CellInfo.HostControl.Capture)
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                else
                    ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
            }
        }

        public override void Render (CellPaintEventArgs e)
        {
            RenderBackground(e);
        }
    }
}
