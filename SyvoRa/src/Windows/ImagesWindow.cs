/*
 * Tool window with two tabs: a gallery of adornment images whose items are dragged as the
 * Adornment data type, and an ImageDetail view for the graphics library.
 */
using System.Windows.Forms;
using MineTro.GUI;
using MineTro.Resources;
using System.Drawing;
using DevComponents.DotNetBar;
using TabControl = DevComponents.DotNetBar.TabControl;

namespace SyvoRa.Windows
{
    public class ImagesWindow : HelperWindow
    {
        ImageGallery adornments;
        ImageDetail graphicLib;
        public ImagesWindow()
        {
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ClientSize = new System.Drawing.Size(280, 320);
            this.Text = MsgStr.Images;
            BackColor = Color.AliceBlue;

            TabControl tabControl1 = new TabControl();
            tabControl1.Style = eTabStripStyle.Office2007Dock;
            tabControl1.Dock = DockStyle.Fill;
            // Setting Parent puts the tab control in the form, where Fill docking makes it cover
            // the client area.
            tabControl1.Parent = this;

            TabControlPanel tbpAdornments = AddTab(MsgStr.Adornments, tabControl1);
            TabControlPanel tbpGraphics = AddTab(MsgStr.GraphicsLib, tabControl1);

            adornments = new ImageGallery();
            // The gallery's images come from the shared adornment image set.
            adornments.MasterCollection = ImageGallery.GetModel(Images.Adornments);
            adornments.Dock = DockStyle.Fill;
            adornments.Parent = tbpAdornments;
            adornments.DragType = NMDataTypes.Adornment;

            graphicLib = new ImageDetail();
            graphicLib.Dock = DockStyle.Fill;
            graphicLib.Parent = tbpGraphics;
        }
        private static TabControlPanel AddTab(string title, TabControl parent)
        {
            TabControlPanel tab = new TabControlPanel();
            TabItem tabItem = new TabItem();
            tabItem.AttachedControl = tab;
            tabItem.Text = title;
            // Builds the item's name from its hash code.
            tabItem.Name = "ti" + tabItem.GetHashCode();
            tab.TabItem = tabItem;
            // A tab needs both entries: the TabItem in Tabs for its header, and the panel in
            // Controls for the content it shows.
            parent.Tabs.Add(tabItem);
            parent.Controls.Add(tab);
            tab.AntiAlias = true;
            tab.Dock = DockStyle.Fill;
            tab.DockPadding.All = 1;
            return tab;
        }
    }
}
