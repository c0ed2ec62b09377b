/*
 * Edits the look of the link lines in the current map selection. OnSet reads every selected link
 * line and loads the shared width and style into the controls, or defaults when they differ. The
 * ValueChanged handlers write the control values back to the selected link lines. _ignoreChange
 * stops those handlers from writing back while OnSet fills the controls itself. The constructor
 * passes the UI context on to the arrow and colour child controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
	public class LinkLineAppearancePanel : BasePanel
	{
		#region Fields
		/// <summary>
		/// True only inside OnSet, so the ValueChanged events raised by its own control updates are
		/// not written back to the map.
		/// </summary>
		bool _ignoreChange = false;
		#endregion

		private System.ComponentModel.IContainer components;
		private SyvoRa.Panels.LinkLineArrows linkLineArrows1;
		private SyvoRa.Panels.SelectedLinkLineColorControl selectedLinkLineColorControl1;
		private MineTro.GUI.TrackText trackLineWidth;
		private System.Windows.Forms.Label label3;
		private MineTro.GUI.LineDropBox lineStyleBox;
		private System.Windows.Forms.Label label2;

		#region Constructor
		public LinkLineAppearancePanel(SyvoRa.IUIContext context)
			: base(context)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//pass the context to all of the controls
			linkLineArrows1.Context = context;
			selectedLinkLineColorControl1.Context = context;
		}
		#endregion
		
		#region Overrides
		public override void OnSet()
		{
			base.OnSet();

			// The finally block clears the flag even if reading the selection throws, so later
			// user edits are not silently ignored.
			_ignoreChange = true;

			try
			{
				bool anyLinkLinesSelected = false;

				// -1 for width and 0 for style mean that nothing has been recorded yet.
				float foundStrokeWidth = -1;
				bool allStrokeWidthsSame = true;

				int foundLineStyle = 0;
				bool allLineStylesSame = true;

				MineTro.Datas.NMMap map = GetMap();

				// With no map, an empty array is used, so the loop runs zero times and the panel
				// ends up disabled.
				GNUstep.Foundation.NSArray graphicArray = map != null ? map.SelectedGraphics() : null;

				if (graphicArray == null)
				{
					graphicArray = new GNUstep.Foundation.NSArray();
					graphicArray.Init();
				}
				
				// Graphics that are not link lines are skipped. For example, widths 2, 2 and 3
				// clear allStrokeWidthsSame, and the width falls back to the preference value.
				foreach(MineTro.Datas.NMGraphic graphic in graphicArray)
				{
					if (graphic is MineTro.Datas.NMLinkLine)
					{
						anyLinkLinesSelected = true;

						if(foundLineStyle == 0)
						{
							foundLineStyle = graphic.StrokeStyle();
						}
						else if(foundLineStyle != graphic.StrokeStyle())
						{
							allLineStylesSame = false;
						}

						if(foundStrokeWidth == -1)
						{
							foundStrokeWidth = graphic.StrokeWidth();
						}
						else if(foundStrokeWidth != graphic.StrokeWidth())
						{
							allStrokeWidthsSame = false;
						}

					}
				}

				this.Enabled = anyLinkLinesSelected;

				// A single shared width is shown as is; mixed widths, or no link lines at all,
				// show the preference line width.
				if(allStrokeWidthsSame && foundStrokeWidth != -1)
				{
					trackLineWidth.Value = (decimal)foundStrokeWidth;
				}
				else
				{
					trackLineWidth.Value = (decimal)MineTro.Datas.NMPreferences.cls_LineWidth();
				}

				// With no link lines, allLineStylesSame stays true and the style 0 sentinel is
				// cast to NM_LINE.
				if(allLineStylesSame)
				{
					lineStyleBox.SelectedLine = (MineTro.GUI.NM_LINE)foundLineStyle;
				}
				else
				{
					lineStyleBox.SelectedLine = MineTro.GUI.NM_LINE.LineSegmented_Uniform;
				}

			}
			finally
			{
				_ignoreChange = false;
			}
		}
		#endregion

		#region event handling
		private void lineStyleBox_ValueChanged(object sender, EventArgs e)
		{
			if(_ignoreChange) return;

			MineTro.Datas.NMMap map = GetMap();

			if(map == null) return;

			// The style is set on each selected link line one by one, while the width handler
			// below makes a single map-wide call.
			foreach(MineTro.Datas.NMGraphic graphic in map.SelectedGraphics())
			{
				if (graphic is MineTro.Datas.NMLinkLine)
				{
					graphic.PublicSetStrokeStyle((int)lineStyleBox.SelectedLine);
				}
			}

		}

		private void trackLineWidth_ValueChanged(object sender, EventArgs e)
		{
			if(_ignoreChange) return;
			
			MineTro.Datas.NMMap map = GetMap();
			if(map == null) return;

			// The slider range is 0.0 to 10.0 with one decimal place, as set in
			// InitializeComponent.
			map.PublicSetSelectedLinkLineWidth((float)trackLineWidth.Value);
		}
		#endregion

		#region Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkLineAppearancePanel));
			this.linkLineArrows1 = new SyvoRa.Panels.LinkLineArrows();
			this.selectedLinkLineColorControl1 = new SyvoRa.Panels.SelectedLinkLineColorControl();
			this.trackLineWidth = new MineTro.GUI.TrackText();
			this.label3 = new System.Windows.Forms.Label();
			this.lineStyleBox = new MineTro.GUI.LineDropBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// linkLineArrows1
			// 
			this.linkLineArrows1.AccessibleDescription = null;
			this.linkLineArrows1.AccessibleName = null;
			resources.ApplyResources(this.linkLineArrows1, "linkLineArrows1");
			this.linkLineArrows1.BackColor = System.Drawing.Color.Transparent;
			this.linkLineArrows1.BackgroundImage = null;
			this.linkLineArrows1.Font = null;
			this.linkLineArrows1.Name = "linkLineArrows1";
			// 
			// selectedLinkLineColorControl1
			// 
			this.selectedLinkLineColorControl1.AccessibleDescription = null;
			this.selectedLinkLineColorControl1.AccessibleName = null;
			resources.ApplyResources(this.selectedLinkLineColorControl1, "selectedLinkLineColorControl1");
			this.selectedLinkLineColorControl1.BackColor = System.Drawing.Color.Transparent;
			this.selectedLinkLineColorControl1.BackgroundImage = null;
			this.selectedLinkLineColorControl1.ColorSetting = SyvoRa.Panels.LinkLineColorControl.LinkLineColorSetting.StartColor;
			this.selectedLinkLineColorControl1.Context = null;
			this.selectedLinkLineColorControl1.CustomColor = System.Drawing.Color.White;
			this.selectedLinkLineColorControl1.Font = null;
			this.selectedLinkLineColorControl1.Name = "selectedLinkLineColorControl1";
			// 
			// trackLineWidth
			// 
			this.trackLineWidth.AccessibleDescription = null;
			this.trackLineWidth.AccessibleName = null;
			resources.ApplyResources(this.trackLineWidth, "trackLineWidth");
			this.trackLineWidth.BackgroundImage = null;
			this.trackLineWidth.Font = null;
			this.trackLineWidth.Maximum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	65536});
			this.trackLineWidth.MaxMarkers = 11;
			this.trackLineWidth.Minimum = new decimal(new int[] {
																	0,
																	0,
																	0,
																	65536});
			this.trackLineWidth.Name = "trackLineWidth";
			this.trackLineWidth.Precision = 1;
			this.trackLineWidth.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  65536});
			this.trackLineWidth.ValueChanged += new System.EventHandler(this.trackLineWidth_ValueChanged);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// lineStyleBox
			// 
			this.lineStyleBox.AccessibleDescription = null;
			this.lineStyleBox.AccessibleName = null;
			resources.ApplyResources(this.lineStyleBox, "lineStyleBox");
			this.lineStyleBox.BackColor = System.Drawing.SystemColors.Window;
			this.lineStyleBox.BackgroundImage = null;
			this.lineStyleBox.Font = null;
			this.lineStyleBox.Name = "lineStyleBox";
			this.lineStyleBox.ResizeDropPanel = true;
			this.lineStyleBox.SelectedLine = MineTro.GUI.NM_LINE.LineSegmented_Uniform;
			this.lineStyleBox.ValueChanged += new System.EventHandler(this.lineStyleBox_ValueChanged);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// LinkLineAppearancePanel
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.trackLineWidth);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lineStyleBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.selectedLinkLineColorControl1);
			this.Controls.Add(this.linkLineArrows1);
			this.Font = null;
			this.Name = "LinkLineAppearancePanel";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
