/*
 * Moves the four inherited style buttons from the base row layout into one vertical column.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
    internal class BranchStyleControlVertical : BranchStyleControl
    {
        public BranchStyleControlVertical()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.buttonXBaseLineStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseLineStyle.Location = new Point(1, 1);
            this.buttonXBaseLineStyle.Margin = new Padding(1);
            this.buttonXBaseRectangleStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseRectangleStyle.Location = new Point(1, 0x2b);
            this.buttonXBaseRectangleStyle.Margin = new Padding(1);
            this.buttonXBaseOvalStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseOvalStyle.Location = new Point(1, 0x55);
            this.buttonXBaseOvalStyle.Margin = new Padding(1);
            this.buttonXBaseFlexiStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseFlexiStyle.Location = new Point(0, 0x7f);
            this.buttonXBaseFlexiStyle.Margin = new Padding(1);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            this.BackColor = Color.Transparent;
            base.Name = "BranchStyleControlVertical";
            base.Size = new Size(0x2d, 0xa9);
            base.ResumeLayout(false);
        }
    }
}
