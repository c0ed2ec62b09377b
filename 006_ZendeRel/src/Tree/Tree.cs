using System;

using Microsoft.Win32;

using ZendeRel.Utils;
using System.Windows.Forms;

namespace ZendeRel.Tree
{
    public enum TreeSelectionMode
    {
        Single,
        Multiple
    }

    public delegate void TreeSelectionChangedHandler(object sender, TreeSelectionChangedEventArgs e);
}
