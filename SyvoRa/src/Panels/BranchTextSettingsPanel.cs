/*
 * Shows and edits the text settings (font, text colour, maximum text width) of the branches
 * selected in the current map. UpdateUI reads the whole selection and reduces it to one value per
 * control. The _isUpdating flag stops the change events those writes raise from being written back
 * to the branches. Each edit handler applies the control's value to every selected branch and then
 * calls UpdateUI again, so mixed selections show their merged state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZendeRel.Controls;
using GNUstep.Foundation;
using GNUstep.AppKit;

using MineTro.Datas;
using MineTro.GUI.Text;

namespace SyvoRa.Panels
{
	public class BranchTextSettingsPanel : BasePanel
	{
		/// <summary>
		/// True only while UpdateUI is writing to the controls. The change handlers test it so that
		/// filling the controls never changes the map.
		/// </summary>
		private bool _isUpdating;
		
		public BranchTextSettingsPanel(IUIContext context):base(context)
		{
			InitializeComponent();
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			UpdateUI();
		}
		protected override void OnSelectionChanged()
		{
			base.OnSelectionChanged ();
			UpdateUI();
		}
	
		/// <summary>
		/// Walks the selection once, merging per-branch values. For example, if two of three
		/// branches have a width constraint, the checkbox becomes Indeterminate. If their widths
		/// are 120, 120 and 200, the slider falls back to the preference default.
		/// </summary>
		private void UpdateUI()
		{
			_isUpdating = true;
			try
			{										
				NMMap map = this.GetMap();
				if(map!=null)
				{					
					NSArray selectedBranches = map.SelectedBranches();
					// With nothing selected, the panel is disabled and the controls keep their
					// last values.
					this.Enabled = (selectedBranches.Count() > 0);
					if(selectedBranches.Count() > 0)
					{
						Color foregroundColor = Color.Empty;
						bool equalForegroundColor = true;
						int maxWidth = -1;
						bool equalMaxWidth = true;
						bool maxWidthSetNone = true;
						bool maxWidthSetAll = true;
						foreach( NMMapBranch br in selectedBranches )
						{
							NMGraphic gr = br.EnclosedTextArea();
							if(br.TextMaxWidthSet())
							{
								maxWidthSetNone = false;
							}
							else
							{
								maxWidthSetAll = false;
							}
							// -1 marks that no width has been recorded yet, so the first branch's
							// width becomes the one the others are compared with.
							if(maxWidth == -1)
							{
								maxWidth = (int)br.TextMaxWidth();
							}
							else if(maxWidth != br.TextMaxWidth())
							{
								equalMaxWidth = false;
							}
							
							// Color.Empty means no colour has been found yet. Branches without
							// text are passed over until one with text supplies the colour at
							// index 0.
							if(foregroundColor == Color.Empty)
							{								
								if(gr!=null)
								{
									NSAttributedString attText = ((NMTextArea)gr).Text();
									uint length = (uint)(attText==null?0:attText.Length());
									if(length > 0)
									{
										NSRange longestRange = new NSRange();
										foregroundColor = (Color)((NSColor)attText.AttributeAtIndexEffectiveRange(NSStringDocument.NSForegroundColorAttributeName, 0, ref longestRange));
										// If the run holding the first character's colour does not
										// span the whole text, that branch has more than one
										// colour.
										if(longestRange.length != length)
										{
											equalForegroundColor = false;
										}
									}
								}
							}
							else if(equalForegroundColor && gr!=null)
							{
								NSAttributedString attText = ((NMTextArea)gr).Text();
								uint length = (uint)(attText==null?0:attText.Length());
								if(length > 0)
								{
									NSRange longestRange = new NSRange();									
									Color currentColor = (Color)((NSColor)attText.AttributeAtIndexEffectiveRange(NSStringDocument.NSForegroundColorAttributeName, 0, ref longestRange));
									if(currentColor != foregroundColor)
									{
										equalForegroundColor = false;
									}
									if(longestRange.length != length)
									{
										equalForegroundColor = false;
									}
								}
							}
						}
						// Checked when all branches are constrained, Unchecked when none are, and
						// Indeterminate when they are mixed.
						checkBoxConstrainTextMaximumWidth.CheckState = maxWidthSetAll?CheckState.Checked:maxWidthSetNone?CheckState.Unchecked:CheckState.Indeterminate;
						trackTextWidth.Enabled = !maxWidthSetNone;
						if(equalMaxWidth)
						{
							trackTextWidth.Value = maxWidth;
						}
						else
						{
							int d = (int)NMPreferences.cls_ConstrainedWidth();
							trackTextWidth.Value = d;
						}
						// Mixed colours, or no text at all, show as black.
						if(equalForegroundColor && foregroundColor!=Color.Empty)
						{
							colorWellTextcolor.WellColor = foregroundColor;
						}
						else
						{
							colorWellTextcolor.WellColor = Color.Black;
						}
					}
				}
			}
			finally
			{
				// Cleared in finally so that an exception cannot leave the handlers silenced.
				_isUpdating = false;
			}
		}

		/// <summary>
		/// Seeds the dialog with the font at the start of the first selected branch that has
		/// non-empty text, or with the panel's font if there is none. The chosen font is then
		/// applied to every selected branch that has a text area.
		/// </summary>
		private void buttonSetFont_Click(object sender, System.EventArgs e)
		{
			if(IsMapNotNull())
			{
				Font fnt = this.Font;
				foreach( NMMapBranch br in GetMap().SelectedBranches() )
				{	
					NMGraphic gr = br.EnclosedTextArea();
					NSAttributedString attText = gr==null?null:((NMTextArea)gr).Text();
					uint length = (uint)(attText==null?0:attText.Length());
					if(length > 0)
					{
						NSFont nsFont = (NSFont)attText.FontAttributesInRange(new NSRange()).ObjectForKey(NSStringDocument.NSFontAttributeName);
						fnt = FontManager.GetFont(nsFont);
						break;
					}
				}
			
				using( FontDialog fontDialog = new FontDialog() )
				{
					fontDialog.Font			= fnt;
					fontDialog.FontMustExist= true;
					fontDialog.ShowColor	= false;										
					fontDialog.ShowEffects	= false;
					if(fontDialog.ShowDialog() == DialogResult.OK)
					{
						Font font = fontDialog.Font;
						NSFont nsFont = FontManager.GetFont(font);
						foreach( NMMapBranch br in GetMap().SelectedBranches() )
						{
							if(br.EnclosedTextArea()!=null)
								br.EnclosedTextArea().PublicSetFont(nsFont);
						}
						OnWorkDone();
					}
				}	
			}
		}

		private void checkBoxConstrainTextMaximumWidth_CheckedChanged(object sender, System.EventArgs e)
		{
			// The slider stays usable for both Checked and Indeterminate.
			trackTextWidth.Enabled = !(checkBoxConstrainTextMaximumWidth.CheckState == CheckState.Unchecked);
			if(!_isUpdating && IsMapNotNull())
			{
				foreach( NMMapBranch br in GetMap().SelectedBranches() )
				{	
					// Keeps each branch's current width and only switches the constraint.
					// CheckBox.Checked is also true in the Indeterminate state.
					br.PublicContstrainToWidthTurnOn(br.TextMaxWidth(), this.checkBoxConstrainTextMaximumWidth.Checked);
				}
				// Re-reads the selection so the controls show the merged result.
				UpdateUI();
			}			
		}

		private void colorWell_WellColorChanged(object sender, System.EventArgs e)
		{
			if(!_isUpdating && IsMapNotNull())
			{
				foreach( NMMapBranch br in GetMap().SelectedBranches() )
				{
					if(br.EnclosedTextArea()!=null)
						br.EnclosedTextArea().PublicSetForegroundColor((NSColor)(Color)this.colorWellTextcolor.WellColor);
				}
				UpdateUI();
			}
		}

		private void trackTextWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if(!_isUpdating && IsMapNotNull())
			{
				foreach( NMMapBranch br in GetMap().SelectedBranches() )
				{	
					// Moving the slider turns the constraint on for every selected branch, using
					// the slider's whole-number value (20–300).
					br.PublicContstrainToWidthTurnOn((float)trackTextWidth.Value, true);
				}
				UpdateUI();
			}			
		}


		//
		//	COMPONENTS
		//
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer's component container.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchTextSettingsPanel));
			this.colorWellTextcolor = new ZendeRel.Controls.ColorWell();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonSetFont = new System.Windows.Forms.Button();
			this.checkBoxConstrainTextMaximumWidth = new System.Windows.Forms.CheckBox();
			this.trackTextWidth = new MineTro.GUI.TrackText();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// colorWellTextcolor
			// 
			resources.ApplyResources(this.colorWellTextcolor, "colorWellTextcolor");
			this.colorWellTextcolor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellTextcolor.Name = "colorWellTextcolor";
			this.colorWellTextcolor.WellColor = System.Drawing.Color.White;
			this.colorWellTextcolor.WellColorChanged += new System.EventHandler(this.colorWell_WellColorChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// buttonSetFont
			// 
			resources.ApplyResources(this.buttonSetFont, "buttonSetFont");
			this.buttonSetFont.Name = "buttonSetFont";
			this.buttonSetFont.UseVisualStyleBackColor = true;
			this.buttonSetFont.Click += new System.EventHandler(this.buttonSetFont_Click);
			// 
			// checkBoxConstrainTextMaximumWidth
			// 
			resources.ApplyResources(this.checkBoxConstrainTextMaximumWidth, "checkBoxConstrainTextMaximumWidth");
			this.checkBoxConstrainTextMaximumWidth.Name = "checkBoxConstrainTextMaximumWidth";
			this.checkBoxConstrainTextMaximumWidth.UseVisualStyleBackColor = true;
			this.checkBoxConstrainTextMaximumWidth.CheckedChanged += new System.EventHandler(this.checkBoxConstrainTextMaximumWidth_CheckedChanged);
			// 
			// trackTextWidth
			// 
			resources.ApplyResources(this.trackTextWidth, "trackTextWidth");
			this.trackTextWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.trackTextWidth.MaxMarkers = 11;
			this.trackTextWidth.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.trackTextWidth.Name = "trackTextWidth";
			this.trackTextWidth.Precision = 0;
			this.trackTextWidth.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.trackTextWidth.ValueChanged += new System.EventHandler(this.trackTextWidth_ValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// BranchTextSettingsPanel
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label2);
			this.Controls.Add(this.trackTextWidth);
			this.Controls.Add(this.checkBoxConstrainTextMaximumWidth);
			this.Controls.Add(this.buttonSetFont);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.colorWellTextcolor);
			this.Name = "BranchTextSettingsPanel";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private ZendeRel.Controls.ColorWell colorWellTextcolor;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSetFont;
		private System.Windows.Forms.CheckBox checkBoxConstrainTextMaximumWidth;
		private MineTro.GUI.TrackText trackTextWidth;
		private System.Windows.Forms.Label label2;	
	}
}
