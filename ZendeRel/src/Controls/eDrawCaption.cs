/*
 * Bit flags stored in a uint, one distinct bit each from 1 to 32, so members combine with | and
 * are tested with &.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using sysP = System.Drawing.Printing;
using sysC = System.Collections.Generic;

using Microsoft.Win32;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace ZendeRel.Controls
{
    [Flags]
    public enum eDrawCaption : uint
    {
        DC_ACTIVE = 1u,
        DC_SMALLCAP = 2u,
        DC_ICON = 4u,
        DC_TEXT = 8u,
        DC_INBUTTON = 16u,
        DC_GRADIENT = 32u,
    }
}
