/*
 * A tree cell that sizes each node as its text plus an 18-by-16-pixel leading area, and toggles
 * expansion instead of editing when activated.
 */
namespace SyvoRa.Windows
{
    using MineTro.GUI;
    using MineTro.Resources;
    using ZendeRel.Tree;
    using ZendeRel.Utils;
    using System.Drawing;
    using System.Windows.Forms;

    public class ImageGalleryCell : DefaultTreeCell<TextBox>
    {
        public override Size Measure(ZendeRel.Tree.TreeNode node)
        {
            // Leading area of 16 plus 2 pixels wide; for example, text measuring 40x13 gives
            // 58x16.
            Size size = new Size(0x10, 0x10);
            size.Width += 2;
            Size size2 = new Size();
            using (ScreenGraphics graphics = new ScreenGraphics())
            {
                size2 = Size.Ceiling(graphics.Graphics.MeasureString("" + node.Value, base.Font));
            }
            if (size.Height > size2.Height)
            {
                size2.Height = size.Height;
            }
            size2.Width += size.Width;
            return size2;
        }

        public override bool StartEditing(TreeCellEventArgs e)
        {
            e.Node.Expanded = !e.Node.Expanded;
            // Returning false leaves the cell out of edit mode.
            return false;
        }
    }
}
