/*
 * Builds the document-wide display switches, one check box per row of a static table. Each box
 * reads its document setting at construction and writes it back, with its notification, when
 * toggled. Hiding settings are shown inverted, so a checked box always means the thing is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MineTro.Datas;

namespace SyvoRa.Panels
{
	/// <summary>
	/// What the maps of the document show unless a map sets its own: the document-level twin of
	/// MapViewSettingsPanel.
	/// </summary>
	public class DocumentViewSettingsPanel : BasePanel
	{
		/// <summary>Setting key, box text, whether the setting hides (the box shows its inverse), notification.</summary>
		static readonly object[][] options = {
			new object[] { "HideAllCheckboxes", "Checkboxes", true, "HideCheckboxesChanged" },
			new object[] { "HidePriorities", "Priorities", true, "HidePrioritiesChanged" },
			new object[] { "HidePercentComplete", "Percentage complete", true, "HidePercentageCompleteChanged" },
			new object[] { "HideTextIndicators", "Text indicators", true, "HideTextIndicatorsChanged" },
			new object[] { "HideSWTextIndicators", "Screenwriter indicators", true, "HideSWTextIndicatorsChanged" },
			new object[] { "ShowLinks", "Link lines", false, "ShowLinkLinesChanged" },
			new object[] { "ShowAttachedGraphics", "Attached graphics", false, "HideAttachedGraphicsChanged" },
			new object[] { "ShowShadows", "Shadows", false, "GraphicNeedsRedraw" },
			new object[] { "DisplayingBoundaries", "Boundaries", false, "GraphicNeedsRedraw" },
			new object[] { "DisplayingOutlineNumbers", "Outline numbers", false, "GraphicNeedsRedraw" },
		};

		public DocumentViewSettingsPanel(IUIContext context) : base(context)
		{
			Controls.Add(new Label() { Text = "Show in this document:", AutoSize = true, Location = new Point(8, 8) });
			for (int i = 0; i < options.Length; i++)
			{
				// option and check are fresh locals on each pass, so every CheckedChanged handler
				// below captures its own row.
				object[] option = options[i];
				// Rows are 24 pixels apart under the label, so the tenth box lands at y = 32 + 24
				// * 9 = 248.
				CheckBox check = new CheckBox() { Text = (string)option[1], AutoSize = true, Location = new Point(16, 32 + 24 * i) };
				// The box is set before its handler is attached, so this value is not written
				// back. Example: HidePriorities true with hide flag true gives true != true, an
				// unchecked "Priorities" box.
				NMMapsDoc doc = GetMapsDoc();
				if (doc != null)
					check.Checked = doc.Setting<bool>((string)option[0]) != (bool)option[2];
				check.CheckedChanged += delegate
				{
					// Checking "Priorities" stores true != true = false under HidePriorities.
					if (IsMapDocNotNull())
						GetMapsDoc().Set((string)option[0], check.Checked != (bool)option[2], (string)option[3]);
				};
				Controls.Add(check);
			}
		}
	}
}
