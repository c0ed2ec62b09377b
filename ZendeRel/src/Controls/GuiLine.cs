/*
 * Paints the caption at the left, vertically centred, when there is text and the control is at
 * least one font height tall. The etched line then starts 2 pixels past the caption; a caption as
 * wide as the control or wider leaves no line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>A separator: its caption (when as tall as a line of text), followed by an etched line to the right edge.</summary>
    public class GuiLine : Control
    {
        public GuiLine()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            // Tabbing and clicking skip it.
            SetStyle(ControlStyles.Selectable, false);
            Size = new Size(150, 16);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int x = 0;
            if (!string.IsNullOrEmpty(Text) && Height >= Font.Height)
            {
                Size s = TextRenderer.MeasureText(e.Graphics, Text, Font);
                TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, (Height - s.Height) / 2), ForeColor);
                x = s.Width + 2;
            }
            // A dark line with a light one just below gives the etched look.
            int y = Height / 2;
            if (x < Width)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, x, y + 1, Width, y + 1);
            }
            base.OnPaint(e);
        }
    }
}
