/*
 * Routes the designer-wired CheckedChanged events of the map settings panel to two shared
 * processing methods. Each call passes the box, the map's current value and a setter. Boundaries
 * and outline numbers get local setters here that write through SetLocal with the redraw
 * notification. The other options hand over the map's own methods as the setter.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
	/// <summary>
	/// The handlers of the boundary and outline-number boxes and of the "use document setting"
	/// boxes that the designer wires.
	/// </summary>
	public partial class MapViewSettingsPanel
	{
		/// <summary>
		/// Has the setter shape the processing methods take: the value and forceLocal, passed
		/// straight to SetLocal under the same key and notification that DocumentViewSettingsPanel
		/// uses for boundaries.
		/// </summary>
		void DisplayBoundaries(bool value, int forceLocal)
		{
			GetMap().SetLocal("DisplayingBoundaries", value, forceLocal, "GraphicNeedsRedraw");
		}

		void DisplayOutlineNumbers(bool value, int forceLocal)
		{
			GetMap().SetLocal("DisplayingOutlineNumbers", value, forceLocal, "GraphicNeedsRedraw");
		}

		/// <summary>
		/// The last argument is false here and in the outline-number handler; the map's value is
		/// read when the event fires, not cached.
		/// </summary>
		private void checkBoxBoundaries_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxBoundaries, GetMap().DisplayingBoundaries(), DisplayBoundaries, false);
		}

		private void checkBoxOutlineNumber_CheckedChanged(object sender, EventArgs e)
		{
			ProcessDisplayOptionChanged(checkBoxOutlineNumber, GetMap().DisplayingOutlineNumbers(), DisplayOutlineNumbers, false);
		}

		private void checkBoxUseDocumentSettingCheckBoxes_CheckedChanged(object sender, EventArgs e)
		{
			// The value is cast to DisplayOptions before it is passed. The third argument is true
			// for the five Hide settings and false for the Show and Displaying ones, the same
			// split as the hides column of DocumentViewSettingsPanel's options.
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingCheckBoxes, (DisplayOptions)GetMap().HideAllCheckboxes(), true, GetMap().HideAllCheckboxes);
		}

		private void checkBoxUseDocumentSettingPriorities_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingPriorities, (DisplayOptions)GetMap().HidePriorities(), true, GetMap().HidePriorities);
		}

		private void checkBoxUseDocumentSettingPercentageComplete_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingPercentageComplete, (DisplayOptions)GetMap().HidePercentComplete(), true, GetMap().HidePercentComplete);
		}

		private void checkBoxUseDocumentSettingTextIndicators_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingTextIndicators, (DisplayOptions)GetMap().HideTextIndicators(), true, GetMap().HideTextIndicators);
		}

		private void checkBoxUseDocumentSettingScreenwriterTextIndicators_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingScreenwriterTextIndicators, (DisplayOptions)GetMap().HideSWTextIndicators(), true, GetMap().HideSWTextIndicators);
		}

		private void checkBoxUseDocumentSettingLinkLines_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingLinkLines, (DisplayOptions)GetMap().ShowingLinks(), false, GetMap().ShowLinks);
		}

		private void checkBoxUseDocumentSettingAttachedGraphics_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingAttachedGraphics, (DisplayOptions)GetMap().ShowingAttachedGraphics(), false, GetMap().ShowAttachedGraphics);
		}

		private void checkBoxUseDocumentSettingShadows_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingShadows, (DisplayOptions)GetMap().ShowingShadows(), false, GetMap().ShowShadows);
		}

		private void checkBoxUseDocumentSettingBoundaries_CheckedChanged(object sender, EventArgs e)
		{
			// Boundaries and outline numbers reuse the local setters above instead of a map
			// method, so both kinds of box write through the same SetLocal call.
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingBoundaries, (DisplayOptions)GetMap().DisplayingBoundaries(), false, DisplayBoundaries);
		}

		private void checkBoxUseDocumentSettingOutlineNumbers_CheckedChanged(object sender, EventArgs e)
		{
			ProcessUseDocumentSettingDisplayOptionCheckedChanged(checkBoxUseDocumentSettingOutlineNumbers, (DisplayOptions)GetMap().DisplayingOutlineNumbers(), false, DisplayOutlineNumbers);
		}
	}
}
