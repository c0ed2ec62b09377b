using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace ZendeRel.Grid
{
    /// <summary>
    /// Single selects one cell, Row one whole row; Multiple and Continuous select whole rows,
    /// any set of them or one unbroken range.
    /// </summary>
    public enum GridSelectionMode
    {
        Single,
        Multiple,
        Continuous,
        Row
    }
    
    public enum GridSelectionKind
    {
        Row,
        Column,
        Cell
    }

    /// <summary>
    /// Values are bits. Both is 3; AutoResize (4) is a separate bit and is not part of Both.
    /// </summary>
    public enum ResizeMode
    {
        NoResize = 0,
        ResizeWithHeader = 1,
        ResizeWithGrid = 2,
        AutoResize = 4,
        /// <summary>Columns are resized by dragging their border in the header or in the grid.</summary>
        Both = ResizeWithHeader | ResizeWithGrid,
    }
}
