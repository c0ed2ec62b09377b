namespace SyvoRa.Preference {
	partial class KeyboardPreference {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyboardPreference));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.shortcutAutoArrange = new ZendeRel.Controls.ShortcutText();
			this.label7 = new System.Windows.Forms.Label();
			this.shortcutAttachTextGr = new ZendeRel.Controls.ShortcutText();
			this.shortcutCancelEdit = new ZendeRel.Controls.ShortcutText();
			this.label6 = new System.Windows.Forms.Label();
			this.shortcutSwitchMode = new ZendeRel.Controls.ShortcutText();
			this.shortcutStopEdit = new ZendeRel.Controls.ShortcutText();
			this.shortcutEdit = new ZendeRel.Controls.ShortcutText();
			this.shortcutAddSibling = new ZendeRel.Controls.ShortcutText();
			this.shortcutAddChild = new ZendeRel.Controls.ShortcutText();
			this.comboSettings = new System.Windows.Forms.ComboBox();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// panelButtons
			// 
			this.panelButtons.AccessibleDescription = null;
			this.panelButtons.AccessibleName = null;
			resources.ApplyResources(this.panelButtons, "panelButtons");
			this.panelButtons.BackgroundImage = null;
			this.panelButtons.Controls.Add(this.label8);
			this.panelButtons.Controls.Add(this.shortcutAutoArrange);
			this.panelButtons.Controls.Add(this.label7);
			this.panelButtons.Controls.Add(this.shortcutAttachTextGr);
			this.panelButtons.Controls.Add(this.shortcutCancelEdit);
			this.panelButtons.Controls.Add(this.label6);
			this.panelButtons.Controls.Add(this.label5);
			this.panelButtons.Controls.Add(this.label4);
			this.panelButtons.Controls.Add(this.label3);
			this.panelButtons.Controls.Add(this.label2);
			this.panelButtons.Controls.Add(this.label1);
			this.panelButtons.Controls.Add(this.shortcutSwitchMode);
			this.panelButtons.Controls.Add(this.shortcutStopEdit);
			this.panelButtons.Controls.Add(this.shortcutEdit);
			this.panelButtons.Controls.Add(this.shortcutAddSibling);
			this.panelButtons.Controls.Add(this.shortcutAddChild);
			this.panelButtons.Font = null;
			this.panelButtons.Name = "panelButtons";
			// 
			// label8
			// 
			this.label8.AccessibleDescription = null;
			this.label8.AccessibleName = null;
			resources.ApplyResources(this.label8, "label8");
			this.label8.Font = null;
			this.label8.Name = "label8";
			// 
			// shortcutAutoArrange
			// 
			this.shortcutAutoArrange.AccessibleDescription = null;
			this.shortcutAutoArrange.AccessibleName = null;
			resources.ApplyResources(this.shortcutAutoArrange, "shortcutAutoArrange");
			this.shortcutAutoArrange.BackColor = System.Drawing.Color.White;
			this.shortcutAutoArrange.BackgroundImage = null;
			this.shortcutAutoArrange.Font = null;
			this.shortcutAutoArrange.ForeColor = System.Drawing.Color.Red;
			this.shortcutAutoArrange.Name = "shortcutAutoArrange";
			this.shortcutAutoArrange.ReadOnly = true;
			this.shortcutAutoArrange.ShortcutChanged += new System.EventHandler(this.shortcutAutoArrange_ShortcutChanged);
			// 
			// label7
			// 
			this.label7.AccessibleDescription = null;
			this.label7.AccessibleName = null;
			resources.ApplyResources(this.label7, "label7");
			this.label7.Font = null;
			this.label7.Name = "label7";
			// 
			// shortcutAttachTextGr
			// 
			this.shortcutAttachTextGr.AccessibleDescription = null;
			this.shortcutAttachTextGr.AccessibleName = null;
			resources.ApplyResources(this.shortcutAttachTextGr, "shortcutAttachTextGr");
			this.shortcutAttachTextGr.BackColor = System.Drawing.Color.White;
			this.shortcutAttachTextGr.BackgroundImage = null;
			this.shortcutAttachTextGr.Font = null;
			this.shortcutAttachTextGr.ForeColor = System.Drawing.Color.Red;
			this.shortcutAttachTextGr.Name = "shortcutAttachTextGr";
			this.shortcutAttachTextGr.ReadOnly = true;
			this.shortcutAttachTextGr.ShortcutChanged += new System.EventHandler(this.shortcutAttachTextGr_ShortcutChanged);
			// 
			// shortcutCancelEdit
			// 
			this.shortcutCancelEdit.AccessibleDescription = null;
			this.shortcutCancelEdit.AccessibleName = null;
			resources.ApplyResources(this.shortcutCancelEdit, "shortcutCancelEdit");
			this.shortcutCancelEdit.BackColor = System.Drawing.Color.White;
			this.shortcutCancelEdit.BackgroundImage = null;
			this.shortcutCancelEdit.Font = null;
			this.shortcutCancelEdit.ForeColor = System.Drawing.Color.Red;
			this.shortcutCancelEdit.Name = "shortcutCancelEdit";
			this.shortcutCancelEdit.ReadOnly = true;
			this.shortcutCancelEdit.ShortcutChanged += new System.EventHandler(this.shortcutCancelEdit_ShortcutChanged);
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.Font = null;
			this.label6.Name = "label6";
			// 
			// shortcutSwitchMode
			// 
			this.shortcutSwitchMode.AccessibleDescription = null;
			this.shortcutSwitchMode.AccessibleName = null;
			resources.ApplyResources(this.shortcutSwitchMode, "shortcutSwitchMode");
			this.shortcutSwitchMode.BackColor = System.Drawing.Color.White;
			this.shortcutSwitchMode.BackgroundImage = null;
			this.shortcutSwitchMode.Font = null;
			this.shortcutSwitchMode.ForeColor = System.Drawing.Color.Red;
			this.shortcutSwitchMode.Name = "shortcutSwitchMode";
			this.shortcutSwitchMode.ReadOnly = true;
			this.shortcutSwitchMode.ShortcutChanged += new System.EventHandler(this.shortcutSwitchMode_ShortcutChanged);
			// 
			// shortcutStopEdit
			// 
			this.shortcutStopEdit.AccessibleDescription = null;
			this.shortcutStopEdit.AccessibleName = null;
			resources.ApplyResources(this.shortcutStopEdit, "shortcutStopEdit");
			this.shortcutStopEdit.BackColor = System.Drawing.Color.White;
			this.shortcutStopEdit.BackgroundImage = null;
			this.shortcutStopEdit.Font = null;
			this.shortcutStopEdit.ForeColor = System.Drawing.Color.Red;
			this.shortcutStopEdit.Name = "shortcutStopEdit";
			this.shortcutStopEdit.ReadOnly = true;
			this.shortcutStopEdit.ShortcutChanged += new System.EventHandler(this.shortcutStopEdit_ShortcutChanged);
			// 
			// shortcutEdit
			// 
			this.shortcutEdit.AccessibleDescription = null;
			this.shortcutEdit.AccessibleName = null;
			resources.ApplyResources(this.shortcutEdit, "shortcutEdit");
			this.shortcutEdit.BackColor = System.Drawing.Color.White;
			this.shortcutEdit.BackgroundImage = null;
			this.shortcutEdit.Font = null;
			this.shortcutEdit.ForeColor = System.Drawing.Color.Red;
			this.shortcutEdit.Name = "shortcutEdit";
			this.shortcutEdit.ReadOnly = true;
			this.shortcutEdit.ShortcutChanged += new System.EventHandler(this.shortcutEdit_ShortcutChanged);
			// 
			// shortcutAddSibling
			// 
			this.shortcutAddSibling.AccessibleDescription = null;
			this.shortcutAddSibling.AccessibleName = null;
			resources.ApplyResources(this.shortcutAddSibling, "shortcutAddSibling");
			this.shortcutAddSibling.BackColor = System.Drawing.Color.White;
			this.shortcutAddSibling.BackgroundImage = null;
			this.shortcutAddSibling.Font = null;
			this.shortcutAddSibling.ForeColor = System.Drawing.SystemColors.ControlText;
			this.shortcutAddSibling.Name = "shortcutAddSibling";
			this.shortcutAddSibling.ReadOnly = true;
			this.shortcutAddSibling.ShortcutChanged += new System.EventHandler(this.shortcutAddSibling_ShortcutChanged);
			// 
			// shortcutAddChild
			// 
			this.shortcutAddChild.AccessibleDescription = null;
			this.shortcutAddChild.AccessibleName = null;
			resources.ApplyResources(this.shortcutAddChild, "shortcutAddChild");
			this.shortcutAddChild.BackColor = System.Drawing.Color.White;
			this.shortcutAddChild.BackgroundImage = null;
			this.shortcutAddChild.Font = null;
			this.shortcutAddChild.ForeColor = System.Drawing.Color.Red;
			this.shortcutAddChild.Name = "shortcutAddChild";
			this.shortcutAddChild.ReadOnly = true;
			this.shortcutAddChild.ShortcutChanged += new System.EventHandler(this.shortcutAddChild_ShortcutChanged);
			// 
			// comboSettings
			// 
			this.comboSettings.AccessibleDescription = null;
			this.comboSettings.AccessibleName = null;
			resources.ApplyResources(this.comboSettings, "comboSettings");
			this.comboSettings.BackgroundImage = null;
			this.comboSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSettings.Font = null;
			this.comboSettings.FormattingEnabled = true;
			this.comboSettings.Name = "comboSettings";
			this.comboSettings.SelectedIndexChanged += new System.EventHandler(this.comboSettings_SelectedIndexChanged);
			// 
			// KeyboardPreference
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.comboSettings);
			this.Controls.Add(this.panelButtons);
			this.Font = null;
			this.Name = "KeyboardPreference";
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		private System.Windows.Forms.Label label1;         
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panelButtons;
		private ZendeRel.Controls.ShortcutText shortcutAddChild;
		private ZendeRel.Controls.ShortcutText shortcutAddSibling;
		private ZendeRel.Controls.ShortcutText shortcutEdit;
		private ZendeRel.Controls.ShortcutText shortcutStopEdit;
		private ZendeRel.Controls.ShortcutText shortcutSwitchMode;
		private System.Windows.Forms.ComboBox comboSettings;
		private ZendeRel.Controls.ShortcutText shortcutCancelEdit;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private ZendeRel.Controls.ShortcutText shortcutAttachTextGr;
		private System.Windows.Forms.Label label8;
		private ZendeRel.Controls.ShortcutText shortcutAutoArrange;
	}
}
