using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DotNetBar;
using MineTro.Datas;
using MineTro.GUI;

namespace SyvoRa.Panels
{
    /// <summary>
    /// Undefined is zero, so a default value means no branch shape is set.
    /// </summary>
    public enum BranchTypes 
    { 
        Undefined = 0, 
        Line, 
        Rectangle, 
        Oval, 
        Flexibranch 
    };
    
    /// <summary>
    /// Order here sets the order of the style entries in the outline format popup menu.
    /// </summary>
    public enum OutlineFormat
    {
        FormatNumeric,
        FormatUpperCaseAlpha,
        FormatLowerCaseAlpha,
        FormatUpperCaseRoman,
        FormatLowerCaseRoman
    };

    public enum TileModes
    {
        InCenterTile = 0,
        CenterTile = 1,
        ImageBackground = 2
    }

    /// <summary>
    /// Inherit, as distinct from True and False, allows an option to take its setting from
    /// elsewhere.
    /// </summary>
    public enum DisplayOptions : int { False = 0, True = 1, Inherit = 2 }
}
