using DevComponents.DotNetBar;

namespace ZendeRel.DotNetBar
{
    /// <summary>The ribbon of the document window.</summary>
    public class CustomRibbonControl : RibbonControl
    {
    }
}
