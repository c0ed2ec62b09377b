namespace SyvoRa.Panels
{
    partial class DocumentTaskSettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.resourceEditControl1 = new MineTro.GUI.ResourceEditControl();
            this.panelListPlaceholder = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.guiLine1 = new ZendeRel.Controls.GuiLine();
            this.documentTaskCheckboxControl1 = new SyvoRa.Panels.DocumentTaskCheckboxControl();
            this.panelListPlaceholder.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // resourceEditControl1
            // 
            this.resourceEditControl1.AutoSize = true;
            this.resourceEditControl1.Location = new System.Drawing.Point(0, 37);
            this.resourceEditControl1.MinimumSize = new System.Drawing.Size(354, 422);
            this.resourceEditControl1.Name = "resourceEditControl1";
            this.resourceEditControl1.Size = new System.Drawing.Size(354, 447);
            this.resourceEditControl1.TabIndex = 0;
            // 
            // panelListPlaceholder
            // 
            this.panelListPlaceholder.Controls.Add(this.panel1);
            this.panelListPlaceholder.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelListPlaceholder.Location = new System.Drawing.Point(0, 0);
            this.panelListPlaceholder.Name = "panelListPlaceholder";
            this.panelListPlaceholder.Size = new System.Drawing.Size(143, 484);
            this.panelListPlaceholder.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonRemove);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 456);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(143, 28);
            this.panel1.TabIndex = 0;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(62, 2);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(21, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Text = "-";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(35, 2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(21, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "+";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.resourceEditControl1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(143, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(357, 484);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.guiLine1);
            this.panel3.Controls.Add(this.documentTaskCheckboxControl1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(357, 37);
            this.panel3.TabIndex = 1;
            // 
            // guiLine1
            // 
            this.guiLine1.BackColor = System.Drawing.Color.DarkGray;
            this.guiLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.guiLine1.Location = new System.Drawing.Point(0, 36);
            this.guiLine1.Name = "guiLine1";
            this.guiLine1.Size = new System.Drawing.Size(357, 1);
            this.guiLine1.TabIndex = 1;
            this.guiLine1.Text = "guiLine1";
            // 
            // documentTaskCheckboxControl1
            // 
            this.documentTaskCheckboxControl1.BackColor = System.Drawing.Color.Transparent;
            this.documentTaskCheckboxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentTaskCheckboxControl1.Location = new System.Drawing.Point(0, 0);
            this.documentTaskCheckboxControl1.Name = "documentTaskCheckboxControl1";
            this.documentTaskCheckboxControl1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.documentTaskCheckboxControl1.Size = new System.Drawing.Size(357, 37);
            this.documentTaskCheckboxControl1.TabIndex = 0;
            // 
            // DocumentTaskSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelListPlaceholder);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "DocumentTaskSettingsPanel";
            this.Size = new System.Drawing.Size(500, 484);
            this.panelListPlaceholder.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MineTro.GUI.ResourceEditControl resourceEditControl1;
        private System.Windows.Forms.Panel panelListPlaceholder;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private DocumentTaskCheckboxControl documentTaskCheckboxControl1;
        private ZendeRel.Controls.GuiLine guiLine1;
    }
}
