using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace ZendeRel.Grid
{
    public enum GridSelectionMode
    {
        Single,
        Multiple,
        Continuous
    }
    
    public enum GridSelectionKind
    {
        Row,
        Column,
        Cell
    }

    public enum ResizeMode
    {
        NoResize,
        ResizeWithHeader,
        ResizeWithGrid,
        AutoResize,
    }
}
