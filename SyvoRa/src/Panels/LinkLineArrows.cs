/*
 * Keeps a panel of arrow controls in step with the link lines selected in the current map, and
 * writes user edits back to them. OnSet reads every selected link line and merges their start and
 * end arrow settings into one checkbox state and one slider value per setting. It disables the
 * whole control when no link line is selected. Each checkbox or slider handler sends its new value
 * to the map for all selected link lines, and the checkbox handlers then call OnSet again. The
 * ignoreChange flag stops the handlers from writing back while OnSet is itself setting control
 * values.
 */
#region

using System;
using GNUstep.Foundation;
using MineTro.Datas;

#endregion

namespace SyvoRa.Panels
{
	/// <summary>
	/// Summary description for LinkLineArrows.
	/// </summary>
	public partial class LinkLineArrows : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Source of the current map; while it is null, OnSet finds no link line and disables the
		/// control.
		/// </summary>
		SyvoRa.IUIContext context;
		/// <summary>
		/// True only while OnSet runs, so the change events raised by its own assignments are not
		/// sent back to the map.
		/// </summary>
		bool ignoreChange;

		public LinkLineArrows()
		{
			InitializeComponent();
		}

		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		public SyvoRa.IUIContext Context
		{
			// Setting the context refreshes the controls at once from its current selection.
			set { context = value; OnSet(); }
			get { return context; }
		}

		NMMap GetMap()
		{
			if (Context == null) {
				return null;
			}
			return Context.GetCurrentMap();
		}

		public void OnSet()
		{
			ignoreChange = true;
			// The finally block clears the flag even if reading the map throws; otherwise every
			// later user edit would be ignored.
			try {
				// For each end, check* stays true only if every link line has an arrow there, and
				// panel* stays true only if none has one; both false means a mix. -1 marks a value
				// not yet seen, and track* turns false once two arrowed lines differ.
				bool checkStart = true;
				bool panelStart = true;
				float valueStart = -1.0f;

				bool trackStartLen = true;
				float valueStartLen = -1.0f;

				bool trackStartWidth = true;
				float valueStartWidth = -1.0f;

				bool checkEnd = true;
				bool panelEnd = true;
				float valueEnd = -1.0f;

				bool trackEndLen = true;
				float valueEndLen = -1.0f;

				bool trackEndWidth = true;
				float valueEndWidth = -1.0f;

				bool foundLinkLine = false;
				bool foundGraphics = false;

				NMMap map = GetMap();
				if (map != null) {

					NSArray arr = map.SelectedGraphics();

					if (arr == null) {
						// An empty array stands in for a null selection, so the loop below runs
						// zero times.
						arr = new NSArray();
						arr.Init();
					}

					// A link line always sets foundGraphics itself, so every selected link line is
					// read. Other graphics only have their branch checked until the flag is set.
					foreach (NMGraphic g in arr) {
						if (!foundGraphics) {
							if (g is NMLinkLine) {
								foundGraphics = true;
							} else if (g.Branch().LinkedGraphics() != null && g.Branch().LinkedGraphics().Count() > 0) {
								foundGraphics = true;
							}
						}

						if (foundGraphics && g is NMLinkLine) {
							foundLinkLine = true;
							NMLinkLine line = (NMLinkLine)g;

							// Example: line A has a start arrow of length 10 and line B has none.
							// This leaves checkStart and panelStart both false and valueStart at
							// 10, so the checkbox shows indeterminate and the slider shows 10.
							if (line.StartArrowStyle() != 0) {
								panelStart = false;

								if (valueStart == -1.0f) {
									valueStart = line.StartArrowLength();
								} else if (valueStart != line.StartArrowLength()) {
									trackStartLen = false;
								}

								if (valueStartWidth == -1.0f) {
									valueStartWidth = line.StartArrowWidth();
								} else if (valueStartWidth != line.StartArrowWidth()) {
									trackStartWidth = false;
								}
							} else {
								checkStart = false;
							}

							if (line.EndArrowStyle() != 0) {
								panelEnd = false;

								if (valueEnd == -1.0f) {
									valueEnd = line.EndArrowLength();
								} else if (valueEnd != line.EndArrowLength()) {
									trackEndLen = false;
								}

								if (valueEndWidth == -1.0f) {
									valueEndWidth = line.EndArrowWidth();
								} else if (valueEndWidth != line.EndArrowWidth()) {
									trackEndWidth = false;
								}
							} else {
								checkEnd = false;
							}
						}
					}
				} // no graphics at all? disable

				if (foundLinkLine) {
					this.Enabled = true;
					// START

					if (checkStart) {
						this.checkArrowAtStart.Checked = true;
						panelArrowStart.Enabled = true;
					} else if (panelStart) {
						this.checkArrowAtStart.Checked = false;
						panelArrowStart.Enabled = false;
					} else {
						this.checkArrowAtStart.CheckState = System.Windows.Forms.CheckState.Indeterminate;
						panelArrowStart.Enabled = true;
					}

					// If the arrowed lines disagree (say 10 and 12), or none has an arrow, the
					// slider falls back to the preference default. The float is truncated, so 10.7
					// shows as 10.
					if (trackStartLen && valueStart != -1.0f) {
						this.trackStartArrowLength.Value = (int)valueStart;
					} else {
						this.trackStartArrowLength.Value = (int)NMPreferences.cls_LinkStartArrowLength();
					}

					if (trackStartWidth && valueStartWidth != -1.0f) {
						this.trackStartArrowWidth.Value = (int)valueStartWidth;
					} else {
						this.trackStartArrowWidth.Value = (int)NMPreferences.cls_LinkStartArrowWidth();
					}

					// END
					if (checkEnd) {
						this.checkArrowAtEnd.Checked = true;
						panelArrowEnd.Enabled = true;
					} else if (panelEnd) {
						this.checkArrowAtEnd.Checked = false;
						panelArrowEnd.Enabled = false;
					} else {
						this.checkArrowAtEnd.CheckState = System.Windows.Forms.CheckState.Indeterminate;
						panelArrowEnd.Enabled = true;
					}

					if (trackEndLen && valueEnd != -1.0f) {
						this.trackEndArrowLength.Value = (int)valueEnd;
					} else {
						this.trackEndArrowLength.Value = (int)NMPreferences.cls_LinkEndArrowLength();
					}

					if (trackEndWidth && valueEndWidth != -1.0f) {
						this.trackEndArrowWidth.Value = (int)valueEndWidth;
					} else {
						this.trackEndArrowWidth.Value = (int)NMPreferences.cls_LinkEndArrowWidth();
					}

				} else {
					// Reached when there is no map, no selection, or no link line among the
					// selected graphics.
					this.Enabled = false;
				}

			}
			finally {
				ignoreChange = false;
			}
		}

		private void checkArrowAtStart_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ignoreChange) return;

			NMMap map = GetMap();
			if (map == null) return;

			map.PublicSetSelectedLinkLinesHaveStartArrow(this.checkArrowAtStart.Checked);
			// Re-reads the lines so the checkbox and the enabled state of the arrow panel match
			// what the map now holds.
			this.OnSet();
		}

		private void trackStartArrowLength_ValueChanged(object sender, System.EventArgs e)
		{
			if (ignoreChange) return;

			NMMap map = GetMap();
			if (map == null) return;

			// Sliders send their integer value, cast to float, without calling OnSet afterwards.
			map.PublicSetSelectedLinkLinesStartArrowLength((float)this.trackStartArrowLength.Value);
		}

		private void trackStartArrowWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if (ignoreChange) return;

			NMMap map = GetMap();
			if (map == null) return;

			map.PublicSetSelectedLinkLinesStartArrowWidth((float)this.trackStartArrowWidth.Value);
		}

		private void checkArrowAtEnd_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ignoreChange) return;

			NMMap map = GetMap();
			if (map == null) return;

			map.PublicSetSelectedLinkLinesHaveEndArrow(this.checkArrowAtEnd.Checked);
			this.OnSet();
		}

		private void trackEndArrowLength_ValueChanged(object sender, System.EventArgs e)
		{
			if (ignoreChange) return;

			NMMap map = GetMap();
			if (map == null) return;

			map.PublicSetSelectedLinkLinesEndArrowLength((float)this.trackEndArrowLength.Value);
		}

		private void trackEndArrowWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if (ignoreChange) return;

			NMMap map = GetMap();
			if (map == null) return;

			map.PublicSetSelectedLinkLinesEndArrowWidth((float)this.trackEndArrowWidth.Value);
		}
	}
}
