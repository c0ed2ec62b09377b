/*
 * Fills the corner cell with the host control's background color, enlarging the rectangle by one
 * pixel each way.
 */
using System.Drawing;
using ZendeRel.Cells;

namespace ZendeRel.Cells
{
    public class CornerHeaderCell : Cell
    {
        public override void Render(CellPaintEventArgs e)
        {
            Rectangle rect = e.CellInfo.ClientCellRect;
            rect.Width += 1; rect.Height += 1;
            e.Graphics.FillRectangle(e.DrawCache.GetBrush(e.CellInfo.HostControl.BackColor), rect);
        }
    }
}
