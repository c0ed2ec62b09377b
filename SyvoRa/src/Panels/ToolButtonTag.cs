/*
 * Declares an enum of three values, numbered zero through two.
 */
#region Using

using System.Resources;
using System.Windows.Forms;
using DotNetBar;

#endregion

namespace SyvoRa.Panels
{
	public enum ToolButtonTag
	{
		None,
		One,
		Infinite
	}
}
