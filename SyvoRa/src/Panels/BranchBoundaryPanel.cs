/*
 * Shows and edits the boundary settings of the selected branches in the current map, using a "Has
 * Boundary" check box and a settings control that is enabled while the box is not unchecked.
 * UpdateUI merges the selected branches into the controls, shows a tri-state box where branches
 * disagree and otherwise takes the first boundary branch's value, and then snapshots what it
 * showed. Edits go back through the two change handlers, which write to the selected branches and
 * call UpdateUI again. The _isUpdating flag stops the handlers from writing back while UpdateUI is
 * setting the controls itself.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using MineTro.Datas;
using System.Collections; 
using MineTro.GUI; 
using ZendeRel.Controls;																				/*IMPORT_ZENDEREL*/
using ZendeRel;																				/*IMPORT_ZENDEREL*/

namespace SyvoRa.Panels
{
	public class BranchBoundaryPanel : BasePanel
	{																									
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox checkHasBoundary;
		private BoundarySettingsControl boundarySettingsControl;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The settings control starts disabled; checkHasBoundary_CheckedChanged enables it once
		/// the box leaves the unchecked state.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkHasBoundary = new System.Windows.Forms.CheckBox();
			this.boundarySettingsControl = new BoundarySettingsControl();
			this.SuspendLayout();
			// 
			// checkHasBoundary
			// 
			this.checkHasBoundary.AutoSize = true;
			this.checkHasBoundary.Location = new System.Drawing.Point(8, 6);
			this.checkHasBoundary.Name = "checkHasBoundary";
			this.checkHasBoundary.Size = new System.Drawing.Size(93, 17);
			this.checkHasBoundary.TabIndex = 20;
			this.checkHasBoundary.Text = "Has Boundary";
			this.checkHasBoundary.UseVisualStyleBackColor = true;
			this.checkHasBoundary.CheckedChanged += new System.EventHandler(this.checkHasBoundary_CheckedChanged);
			// 
			// boundarySettingsControl
			// 
			this.boundarySettingsControl.AutoSize = true;
			this.boundarySettingsControl.BoundaryMargin = 0F;
			this.boundarySettingsControl.CornerRadius = 0F;
			this.boundarySettingsControl.CornerStyle = BOUNDARY_CORNER.ROUNDED;
			this.boundarySettingsControl.DefaultFillColor = System.Drawing.Color.Empty;
			this.boundarySettingsControl.DefaultLineColor = System.Drawing.Color.Empty;
			this.boundarySettingsControl.DrawFill = false;
			this.boundarySettingsControl.DrawFillCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.boundarySettingsControl.DrawLine = false;
			this.boundarySettingsControl.DrawLineCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.boundarySettingsControl.Enabled = false;
			this.boundarySettingsControl.FillColor = System.Drawing.Color.Empty;
			this.boundarySettingsControl.InheritLineColorCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.boundarySettingsControl.InheritParentsLineColor = false;
			this.boundarySettingsControl.LineColor = System.Drawing.Color.Empty;
			this.boundarySettingsControl.LineWidth = 1F;
			this.boundarySettingsControl.Location = new System.Drawing.Point(8, 21);
			this.boundarySettingsControl.Name = "boundarySettingsControl";
			this.boundarySettingsControl.Size = new System.Drawing.Size(297, 270);
			this.boundarySettingsControl.TabIndex = 21;
			this.boundarySettingsControl.BoundarySettingChanged += new System.EventHandler(this.boundarySettingsControl_BoundarySettingChanged);
			// 
			// BranchBoundaryPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.boundarySettingsControl);
			this.Controls.Add(this.checkHasBoundary);
			this.Name = "BranchBoundaryPanel";
			this.Size = new System.Drawing.Size(334, 321);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// InitializeComponent has to run first because the following lines use the controls it
		/// creates; the default colors come from preferences before UpdateUI loads the current
		/// selection.
		/// </summary>
		public BranchBoundaryPanel(IUIContext context) : base(context)
		{
			InitializeComponent();																	
			checkHasBoundary.Text = MsgStr.HasBoundary;
			boundarySettingsControl.DefaultFillColor = NMPreferences.cls_FillColor();
			boundarySettingsControl.DefaultLineColor = NMPreferences.cls_LineColor();  
			UpdateUI(); 
		}

		/// <summary>
		/// True while UpdateUI sets control values, so change events raised by those assignments
		/// are not written back to the branches.
		/// </summary>
		bool _isUpdating ; 

		// Control values as last shown by UpdateUI, used to tell which settings the user edited.
		CheckState _shownDrawFill, _shownDrawLine, _shownInherit;
		System.Drawing.Color _shownFillColor, _shownLineColor;
		NM_LINE _shownLineStyle;
		BOUNDARY_CORNER _shownCornerStyle;
		float _shownCornerRadius, _shownLineWidth, _shownMargin;

		/// <summary>
		/// Called from UpdateUI's finally block, so a snapshot is taken after every refresh,
		/// including the early return and the case with no current map.
		/// </summary>
		private void RememberShownSettings()
		{
			_shownDrawFill = boundarySettingsControl.DrawFillCheckState;
			_shownDrawLine = boundarySettingsControl.DrawLineCheckState;
			_shownInherit = boundarySettingsControl.InheritLineColorCheckState;
			_shownFillColor = boundarySettingsControl.FillColor;
			_shownLineColor = boundarySettingsControl.LineColor;
			_shownLineStyle = boundarySettingsControl.LineStyle;
			_shownCornerStyle = boundarySettingsControl.CornerStyle;
			_shownCornerRadius = boundarySettingsControl.CornerRadius;
			_shownLineWidth = boundarySettingsControl.LineWidth;
			_shownMargin = boundarySettingsControl.BoundaryMargin;
		}

		private void UpdateUI()
		{
			_isUpdating = true;
			try
			{
				NMMap map = Context.GetCurrentMap();
				if (map != null) {
					
					// Each pair starts true and is cleared by the first branch that disagrees;
					// when both end up false the branches are mixed, and GetCheckState turns that
					// into Indeterminate.
					bool hasBoundaryAllOn  = true;
					bool hasBoundaryAllOff = true; 

					bool drawFillAllOn = true;
					bool drawFillAllOff = true;
					System.Drawing.Color fillColor = System.Drawing.Color.Empty;

					bool inheritLineColorAllOn = true;
					bool inheritLineColorAllOff = true;

					bool drawLineAllOn = true;
					bool drawLineAllOff = true;
					System.Drawing.Color lineColor = System.Drawing.Color.Empty;

					// -1 marks "no boundary branch seen yet", so only the first boundary branch's
					// style, width, corner and margin are shown: with widths 2 and 3 selected, 2
					// is displayed.
					int  lineStyle = -1; 
					float lineWidth = -1; 
					int cornerStyle = -1; 
					float curveRadius = -1; 
					float boundaryMargin = -1 ; 
					foreach(NMMapBranch b in (IEnumerable)map.SelectedBranches()){
						if(b.HasBoundary())	{
							hasBoundaryAllOff = false;
							if(b.BoundaryDrawsFill()){
								drawFillAllOff = false; 
								// Fill color comes from the first fill-drawing branch whose color
								// is not Empty; later colors are ignored.
								if(b.BoundaryFillColor() != null && fillColor == System.Drawing.Color.Empty)
									fillColor = b.BoundaryFillColor(); 
							}else {
								drawFillAllOn = false; 
							}
							if(b.BoundaryInheritsLineColor()){
								inheritLineColorAllOff = false;
							}else{
								inheritLineColorAllOn = false;
							}
							if(b.BoundaryDrawsLine()){
								drawLineAllOff = false;
							}else{
								drawLineAllOn = false;
							}
							// Line color is read only from branches that don't inherit their
							// parent's line color.
							if( ! b.BoundaryInheritsLineColor())
								if(b.BoundaryLineColor() != null && lineColor == System.Drawing.Color.Empty)
									lineColor = b.BoundaryLineColor();
							if(lineStyle == -1)
								lineStyle = b.BoundaryLineStyle();
							if(lineWidth == -1)
								lineWidth = b.BoundaryLineWidth();
							if(cornerStyle == -1)
								cornerStyle = b.BoundaryCornerStyle();
							if(curveRadius == -1)
								curveRadius = b.BoundaryCurveRadius();
							if(boundaryMargin == -1) 
								boundaryMargin = b.BoundaryMargin(); 
						}else {
							hasBoundaryAllOn = false; 
						}
					}
					if(hasBoundaryAllOn) {
						checkHasBoundary.Checked = true; 
					}else {
						if(hasBoundaryAllOff) {
							checkHasBoundary.Checked = false; 
							// When no selected branch has a boundary, the settings control keeps
							// its earlier values; the finally block still snapshots them.
							return;
						}else {
							checkHasBoundary.CheckState = CheckState.Indeterminate; 
						}
					}
					boundarySettingsControl.DrawFillCheckState = GetCheckState(drawFillAllOn, drawFillAllOff); 
					boundarySettingsControl.FillColor = fillColor; //should return empty if not set.

					boundarySettingsControl.InheritLineColorCheckState = GetCheckState(inheritLineColorAllOn, inheritLineColorAllOff); 
					boundarySettingsControl.LineColor = lineColor; //should return empty if not set.

					boundarySettingsControl.DrawLineCheckState = GetCheckState(drawLineAllOn, drawLineAllOff); 
					boundarySettingsControl.LineStyle = (NM_LINE)lineStyle; 
					boundarySettingsControl.LineWidth = lineWidth; //should return -1 if not set.
					boundarySettingsControl.CornerStyle = (BOUNDARY_CORNER)cornerStyle; 
					boundarySettingsControl.CornerRadius = curveRadius; 
					boundarySettingsControl.BoundaryMargin = boundaryMargin; 
				}
			}finally{
				RememberShownSettings();
				_isUpdating = false; 
			}
		}

		/// <summary>
		/// allOn is tested first, so when no branch was counted and both flags are still true, the
		/// result is Checked.
		/// </summary>
		private CheckState GetCheckState(bool allOn, bool allOff)
		{
			if(allOn)
				return CheckState.Checked; 
			if(allOff)
				return CheckState.Unchecked; 
			return CheckState.Indeterminate; 
		}

		private void checkHasBoundary_CheckedChanged(object sender, EventArgs e)
		{
			// This runs even during UpdateUI, so a programmatic change to the box also switches
			// the settings on or off; Indeterminate keeps them enabled.
			boundarySettingsControl.Enabled = (checkHasBoundary.CheckState != CheckState.Unchecked); 
			if(! _isUpdating) {
				NMMap map = Context.GetCurrentMap();
				if(map != null) {
					foreach(NMMapBranch b in (IEnumerable)map.SelectedBranches()){
						// Every selected branch gets the same value; CheckBox.Checked is true for
						// both Checked and Indeterminate.
						b.PublicSetHasBoundary(checkHasBoundary.Checked); 
					}
				}
				UpdateUI(); 
			}
		}

		private void boundarySettingsControl_BoundarySettingChanged(object sender, EventArgs e)
		{

			if (!_isUpdating)
			{

				NMMap map = Context.GetCurrentMap();
				if (map != null)
				{
					
					// Only settings that differ from what UpdateUI last showed are written to
					// every boundary branch, so untouched per-branch values are kept.
					foreach (NMMapBranch b in (IEnumerable)map.SelectedBranches())
					{
						// Branches without a boundary are skipped, so editing a setting never adds
						// one.
						if (b.HasBoundary())
						{

							// Example: if only the line width changed from 2 to 4, only the width
							// test below passes, and each boundary branch gets width 4 while
							// keeping its own fill and colors.
							if (boundarySettingsControl.DrawFillCheckState != _shownDrawFill)
								b.PublicSetBoundaryDrawsFill(boundarySettingsControl.DrawFill);
							if (boundarySettingsControl.DrawLineCheckState != _shownDrawLine)
								b.PublicSetBoundaryDrawsLine(boundarySettingsControl.DrawLine);
							if (boundarySettingsControl.FillColor != _shownFillColor)
								b.PublicSetBoundaryFillColor(boundarySettingsControl.FillColor);
							if (boundarySettingsControl.InheritLineColorCheckState != _shownInherit)
								b.PublicSetBoundaryInheritsLineColor(boundarySettingsControl.InheritParentsLineColor);
							if (boundarySettingsControl.LineColor != _shownLineColor)
								b.PublicSetBoundaryLineColor(boundarySettingsControl.LineColor); 
							if (boundarySettingsControl.LineStyle != _shownLineStyle)
								b.PublicSetBoundaryLineStyle((int)boundarySettingsControl.LineStyle);
							if (boundarySettingsControl.CornerStyle != _shownCornerStyle)
								b.PublicSetBoundaryCornerStyle((int)boundarySettingsControl.CornerStyle);
							if (boundarySettingsControl.CornerRadius != _shownCornerRadius)
								b.PublicSetBoundaryCurveRadiusIsCommitting(boundarySettingsControl.CornerRadius, true);
							if (boundarySettingsControl.LineWidth != _shownLineWidth)
								b.PublicSetBoundaryLineWidthIsCommitting(boundarySettingsControl.LineWidth, true);
							if (boundarySettingsControl.BoundaryMargin != _shownMargin)
								b.PublicSetBoundaryMarginIsCommitting(boundarySettingsControl.BoundaryMargin, true); 
						}

					}
					// The refresh takes a new snapshot, so the next edit is compared with the
					// values now on the branches.
					UpdateUI();
				}
			}
		}

	}
} 
