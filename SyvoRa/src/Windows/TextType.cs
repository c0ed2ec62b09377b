using System.Windows.Forms;
using DotNetBar;

namespace SyvoRa.Windows
{
    /// <summary>
    /// Which text pane a text window shows.
    /// </summary>
    public enum TextType { ScreenWriter, Notes };
}
