#region Using

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SyvoRa.Preference
{
	/// <summary>
	/// Implemented by each preference page so it can reload its controls from the stored settings.
	/// </summary>
	public interface IPreferencePanel
	{
		/// <summary>
		/// When the code calls it, the preference panel should update all controls
		/// to reflect the preference settings.
		/// </summary>
		void Setup();
	}

	/// <summary>
	/// Identifies one page of the preferences dialog.
	/// </summary>
	public enum PrefPanel
	{
		Color,
		Text,
		Layout,
		Display,
		LinkLine,
		SavePrint,
		ScreenWriter,
		Keyboard
	}
}
