/*
 * Shows three image buttons as a one-of-three layout mode picker. A mouse-up or a Space key
 * release on any button goes to CheckButton, which checks that button, unchecks the others and
 * writes the matching mode into LayoutMode. The LayoutMode setter raises LayoutModeChanged and
 * then calls UpdateUI, which re-checks the button for the new mode. All three buttons share the
 * same two handlers, and GetLayoutForButton tells them apart by reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using MineTro.GUI;

namespace SyvoRa.Panels
{
	public class LayoutModeControl : UserControl
	{		
		#region Private Fields
		private	System.ComponentModel.IContainer components = null;
		private ButtonXBase buttonXBaseControlledLayout;
		private ButtonXBase buttonXBaseAssistedLayout;
		private ButtonXBase buttonXBaseFreeLayout;
		/// <summary>
		/// Starting at UNDEF means the first assignment of any real mode counts as a change, so it
		/// always raises the event; no button is checked before then.
		/// </summary>
		private LAYOUT _layoutMode = LAYOUT.LayoutMode_UNDEF;		
		#endregion

		#region Constructors, Destructors
		public LayoutModeControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.AutoSize = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonXBaseControlledLayout = new ButtonXBase();
			this.buttonXBaseAssistedLayout = new ButtonXBase();
			this.buttonXBaseFreeLayout = new ButtonXBase();
			this.SuspendLayout();
			// 
			// buttonXBaseControlledLayout
			// 
			this.buttonXBaseControlledLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseControlledLayout.BackColor = System.Drawing.Color.AliceBlue;
			// 
			// 
			// 
			this.buttonXBaseControlledLayout.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseControlledLayout.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseControlledLayout.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseControlledLayout.Image = global::SyvoRa.UIImages.t1ControlledLayout;
			this.buttonXBaseControlledLayout.Location = new System.Drawing.Point(97, 3);
			this.buttonXBaseControlledLayout.Name = "buttonXBaseControlledLayout";
			this.buttonXBaseControlledLayout.ShowAddImage = false;
			this.buttonXBaseControlledLayout.ShowCursorFullSize = false;
			this.buttonXBaseControlledLayout.ShowCursorIndicator = false;
			this.buttonXBaseControlledLayout.ShowDeleteCross = false;
			this.buttonXBaseControlledLayout.ShowPopupIndicator = false;
			this.buttonXBaseControlledLayout.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseControlledLayout.TabIndex = 5;
			this.buttonXBaseControlledLayout.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseFreeLayout_KeyUp);
			this.buttonXBaseControlledLayout.FilteredMouseUp += new System.EventHandler(this.buttonXBaseFreeLayout_Click);
			// 
			// buttonXBaseAssistedLayout
			// 
			this.buttonXBaseAssistedLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseAssistedLayout.BackColor = System.Drawing.Color.AliceBlue;
			// 
			// 
			// 
			this.buttonXBaseAssistedLayout.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseAssistedLayout.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseAssistedLayout.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseAssistedLayout.Image = global::SyvoRa.UIImages.t1AssistedLayout;
			this.buttonXBaseAssistedLayout.Location = new System.Drawing.Point(50, 3);
			this.buttonXBaseAssistedLayout.Name = "buttonXBaseAssistedLayout";
			this.buttonXBaseAssistedLayout.ShowAddImage = false;
			this.buttonXBaseAssistedLayout.ShowCursorFullSize = false;
			this.buttonXBaseAssistedLayout.ShowCursorIndicator = false;
			this.buttonXBaseAssistedLayout.ShowDeleteCross = false;
			this.buttonXBaseAssistedLayout.ShowPopupIndicator = false;
			this.buttonXBaseAssistedLayout.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseAssistedLayout.TabIndex = 4;
			this.buttonXBaseAssistedLayout.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseFreeLayout_KeyUp);
			this.buttonXBaseAssistedLayout.FilteredMouseUp += new System.EventHandler(this.buttonXBaseFreeLayout_Click);
			// 
			// buttonXBaseFreeLayout
			// 
			this.buttonXBaseFreeLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.buttonXBaseFreeLayout.BackColor = System.Drawing.Color.AliceBlue;
			// 
			// 
			// 
			this.buttonXBaseFreeLayout.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonXBaseFreeLayout.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			this.buttonXBaseFreeLayout.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
			this.buttonXBaseFreeLayout.Image = global::SyvoRa.UIImages.t1FreeLayout;
			this.buttonXBaseFreeLayout.Location = new System.Drawing.Point(3, 3);
			this.buttonXBaseFreeLayout.Name = "buttonXBaseFreeLayout";
			this.buttonXBaseFreeLayout.ShowAddImage = false;
			this.buttonXBaseFreeLayout.ShowCursorFullSize = false;
			this.buttonXBaseFreeLayout.ShowCursorIndicator = false;
			this.buttonXBaseFreeLayout.ShowDeleteCross = false;
			this.buttonXBaseFreeLayout.ShowPopupIndicator = false;
			this.buttonXBaseFreeLayout.Size = new System.Drawing.Size(41, 40);
			this.buttonXBaseFreeLayout.TabIndex = 3;
			this.buttonXBaseFreeLayout.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonXBaseFreeLayout_KeyUp);
			this.buttonXBaseFreeLayout.FilteredMouseUp += new System.EventHandler(this.buttonXBaseFreeLayout_Click);
			// 
			// LayoutModeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.buttonXBaseControlledLayout);
			this.Controls.Add(this.buttonXBaseAssistedLayout);
			this.Controls.Add(this.buttonXBaseFreeLayout);
			this.Name = "LayoutModeControl";
			this.Size = new System.Drawing.Size(144, 48);
			this.ResumeLayout(false);

		}
		#endregion

		#region Functions
		private void UpdateUI()
		{
			// Only the button whose mode equals LayoutMode is checked; for UNDEF none match, so
			// the buttons keep their current check states.
			if(GetLayoutForButton(buttonXBaseAssistedLayout) == LayoutMode)
			{
				CheckButton(buttonXBaseAssistedLayout);
			}	
			
			if(GetLayoutForButton(buttonXBaseControlledLayout) == LayoutMode)
			{
				CheckButton(buttonXBaseControlledLayout);
			}	
			
			if(GetLayoutForButton(buttonXBaseFreeLayout) == LayoutMode)
			{
				CheckButton(buttonXBaseFreeLayout);
			}			
		}

		private void CheckButton(ButtonXBase button)
		{
			// Every ButtonXBase child is visited, so exactly the passed button ends up checked and
			// all others are cleared.
			for (int ctr = 0; ctr < this.Controls.Count; ctr++)
			{
				if(this.Controls[ctr] != null && 
					this.Controls[ctr] is ButtonXBase )
				{
					ButtonXBase checkButton = this.Controls[ctr] as 
						ButtonXBase;

					if(checkButton == button)
					{
						checkButton.Checked = true;
						// After a click this enters the setter, whose UpdateUI calls CheckButton
						// again for the same button; that second write carries an equal value, so
						// the setter's guard ends the cycle.
						LayoutMode = GetLayoutForButton(checkButton);
					}
					else
					{
						checkButton.Checked = false;
					}
				}			
			}
		}

		private LAYOUT GetLayoutForButton(ButtonXBase button)
		{
			if(button == buttonXBaseFreeLayout)
			{
				return LAYOUT.LayoutMode_Unlayed;
			}

			if(button == buttonXBaseAssistedLayout)
			{
				return LAYOUT.LayoutMode_Assisted;
			}

			if(button == buttonXBaseControlledLayout)
			{
				return LAYOUT.LayoutMode_Controlled;
			}

			// Any control that is not one of the three buttons maps to UNDEF.
			return LAYOUT.LayoutMode_UNDEF;
		}
		#endregion
		
		#region Event Handling
		public event EventHandler<LayoutModeChangedEventArgs> LayoutModeChanged;

		private void FireLayoutModeChangedEvent()
		{
			if(LayoutModeChanged != null)
			{
				LayoutModeChanged (this, new LayoutModeChangedEventArgs(LayoutMode));
			}
		}
		#endregion
		
		#region Properties
		public LAYOUT LayoutMode
		{
			get {return _layoutMode; }
			set 
			{
				// The equality check stops duplicate events and breaks the setter, UpdateUI,
				// CheckButton, setter loop.
				if(_layoutMode != value)
				{
					_layoutMode = value;
					// The event is raised before UpdateUI, so listeners run while the buttons
					// still show the previous selection.
					FireLayoutModeChangedEvent();
					UpdateUI();
				}
			}			
		}
		#endregion

		#region event handling
		private void buttonXBaseFreeLayout_Click(object sender, EventArgs e)
		{
			if(sender is ButtonXBase)
			{
				CheckButton(sender as ButtonXBase);
			}
		}

		private void buttonXBaseFreeLayout_KeyUp(object sender, KeyEventArgs e)
		{
			// Only a plain Space release selects; other keys and modified Space are ignored.
			if(sender is ButtonXBase && e.KeyData == Keys.Space)
			{
				CheckButton(sender as ButtonXBase);
			}
		}
		#endregion

		
	}
}
