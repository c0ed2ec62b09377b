/*
 * A three-button tool panel that switches the current map's layout assistance mode between free,
 * assisted and controlled. Each click handler writes its mode to the map and then calls
 * OnWorkDone. OnSet reads the map's derived mode back and focuses the matching button, so focus
 * reflects the active mode. Every method does nothing when GetMap returns null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MineTro.GUI;

namespace SyvoRa.Panels {
	public class ToolLayoutPanel: BasePanel {
		System.ComponentModel.IContainer components = null;
		ButtonXBase buttonFreeLayout;
		ButtonXBase buttonAssistedLayout;
		ButtonXBase buttonControlledLayout;
		
		#region Construction

		public ToolLayoutPanel(IUIContext context) : base(context) {
			InitializeComponent();
		}
		#endregion


		public override void OnSet() {
			MineTro.Datas.NMMap map = GetMap();
			if (map == null) return;
			// The derived mode comes back as an int and is cast to LAYOUT; any value outside the
			// three known cases shares the free branch.
			switch((LAYOUT)map.DerivedLayoutAssistanceMode()) {
				case LAYOUT.LAYOUT_FREE:
				default:
					buttonFreeLayout.Focus();
					break;
				case LAYOUT.LAYOUT_ASSISTED:
					buttonAssistedLayout.Focus();
					break;
				case LAYOUT.LAYOUT_CONTROLLED:
					buttonControlledLayout.Focus();
					break;
			}
		}

		void buttonFreeLayout_Click(object sender, EventArgs e) {
			MineTro.Datas.NMMap map = GetMap();
			if (map == null) return;
			map.PublicSetLayoutAssistanceModeForceLocal((int)LAYOUT.LAYOUT_FREE, 0);
			// OnWorkDone runs only after the new mode has been written, never when there is no
			// map.
			OnWorkDone();
		}

		void buttonAssistedLayout_Click(object sender, EventArgs e) {
			MineTro.Datas.NMMap map = GetMap();
			if (map == null) return;
			map.PublicSetLayoutAssistanceModeForceLocal((int)LAYOUT.LAYOUT_ASSISTED, 0);
			OnWorkDone();
		}

		void buttonControlledLayout_Click(object sender, EventArgs e) {
			MineTro.Datas.NMMap map = GetMap();
			if (map == null) return;
			map.PublicSetLayoutAssistanceModeForceLocal((int)LAYOUT.LAYOUT_CONTROLLED, 0);
			OnWorkDone();
		}

		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The buttons are 41 pixels wide and start 47 pixels apart (x = 3, 50, 97), which leaves a
		/// 6-pixel gap and fits the 144-pixel panel width.
		/// </summary>
		private void InitializeComponent() {
			this.buttonFreeLayout = new ButtonXBase();
			this.buttonAssistedLayout = new ButtonXBase();
			this.buttonControlledLayout = new ButtonXBase();
			this.SuspendLayout();
			// 
			// buttonFreeLayout
			// 
			this.buttonFreeLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonFreeLayout.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonFreeLayout.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonFreeLayout.Image = global::SyvoRa.UIImages.t1FreeLayout;
			this.buttonFreeLayout.Location = new System.Drawing.Point(3, 3);
			this.buttonFreeLayout.Name = "buttonFreeLayout";
			this.buttonFreeLayout.Size = new System.Drawing.Size(41, 40);
			this.buttonFreeLayout.TabIndex = 0;
			this.buttonFreeLayout.Click += new System.EventHandler(this.buttonFreeLayout_Click);
			// 
			// buttonAssistedLayout
			// 
			this.buttonAssistedLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonAssistedLayout.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonAssistedLayout.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonAssistedLayout.Image = global::SyvoRa.UIImages.t1AssistedLayout;
			this.buttonAssistedLayout.Location = new System.Drawing.Point(50, 3);
			this.buttonAssistedLayout.Name = "buttonAssistedLayout";
			this.buttonAssistedLayout.Size = new System.Drawing.Size(41, 40);
			this.buttonAssistedLayout.TabIndex = 1;
			this.buttonAssistedLayout.Click += new System.EventHandler(this.buttonAssistedLayout_Click);
			// 
			// buttonControlledLayout
			// 
			this.buttonControlledLayout.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonControlledLayout.ColorScheme.DockSiteBackColorGradientAngle = 0;
			this.buttonControlledLayout.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonControlledLayout.Image = global::SyvoRa.UIImages.t1ControlledLayout;
			this.buttonControlledLayout.Location = new System.Drawing.Point(97, 3);
			this.buttonControlledLayout.Name = "buttonControlledLayout";
			this.buttonControlledLayout.Size = new System.Drawing.Size(41, 40);
			this.buttonControlledLayout.TabIndex = 2;
			this.buttonControlledLayout.Click += new System.EventHandler(this.buttonControlledLayout_Click);
			// 
			// ToolLayoutPanel
			// 
			this.Controls.Add(this.buttonControlledLayout);
			this.Controls.Add(this.buttonAssistedLayout);
			this.Controls.Add(this.buttonFreeLayout);
			this.Name = "ToolLayoutPanel";
			this.Size = new System.Drawing.Size(144, 49);
			this.ResumeLayout(false);

		}
	}
}
