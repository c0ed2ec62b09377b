using System;
using System.Drawing;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using SyvoRa.Panels;

namespace SyvoRa.Panels
{
    partial class BranchLayoutSettingsPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchLayoutSettingsPanel));
            this.label1 = new System.Windows.Forms.Label();
            this.trackTextLineWidth = new global::MineTro.GUI.TrackText();
            this.label2 = new System.Windows.Forms.Label();
            this.lineStyleComboLine = new global::MineTro.GUI.LineStyleCombo();
            this.label3 = new System.Windows.Forms.Label();
            this.lineStyleComboConnection = new global::MineTro.GUI.LineStyleCombo();
            this.guiLine1 = new ZendeRel.Controls.GuiLine();
            this.checkBoxRectangleRoundedCorners = new System.Windows.Forms.CheckBox();
            this.trackTextRadius = new global::MineTro.GUI.TrackText();
            this.label4 = new System.Windows.Forms.Label();
            this.guiLine2 = new ZendeRel.Controls.GuiLine();
            this.buttonAutoArrangeSelectedBranches = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // trackTextLineWidth
            // 
            resources.ApplyResources(this.trackTextLineWidth, "trackTextLineWidth");
            this.trackTextLineWidth.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.trackTextLineWidth.MaxMarkers = 11;
            this.trackTextLineWidth.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.trackTextLineWidth.Name = "trackTextLineWidth";
            this.trackTextLineWidth.Precision = 1;
            this.trackTextLineWidth.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.trackTextLineWidth.ValueChanged += new System.EventHandler(this.trackTextLineWidth_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lineStyleComboLine
            // 
            this.lineStyleComboLine.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lineStyleComboLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineStyleComboLine.FormattingEnabled = true;
            resources.ApplyResources(this.lineStyleComboLine, "lineStyleComboLine");
            this.lineStyleComboLine.Name = "lineStyleComboLine";
            this.lineStyleComboLine.SelectedIndexChanged += new System.EventHandler(this.lineStyleComboLine_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lineStyleComboConnection
            // 
            this.lineStyleComboConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lineStyleComboConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineStyleComboConnection.FormattingEnabled = true;
            resources.ApplyResources(this.lineStyleComboConnection, "lineStyleComboConnection");
            this.lineStyleComboConnection.Name = "lineStyleComboConnection";
            this.lineStyleComboConnection.SelectedIndexChanged += new System.EventHandler(this.lineStyleComboConnection_SelectedIndexChanged);
            // 
            // guiLine1
            // 
            this.guiLine1.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.guiLine1, "guiLine1");
            this.guiLine1.Name = "guiLine1";
            // 
            // checkBoxRectangleRoundedCorners
            // 
            resources.ApplyResources(this.checkBoxRectangleRoundedCorners, "checkBoxRectangleRoundedCorners");
            this.checkBoxRectangleRoundedCorners.Name = "checkBoxRectangleRoundedCorners";
            this.checkBoxRectangleRoundedCorners.UseVisualStyleBackColor = true;
            this.checkBoxRectangleRoundedCorners.CheckedChanged += new System.EventHandler(this.checkBoxRectangleRoundedCorners_CheckedChanged);
            // 
            // trackTextRadius
            // 
            resources.ApplyResources(this.trackTextRadius, "trackTextRadius");
            this.trackTextRadius.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            65536});
            this.trackTextRadius.MaxMarkers = 11;
            this.trackTextRadius.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.trackTextRadius.Name = "trackTextRadius";
            this.trackTextRadius.Precision = 1;
            this.trackTextRadius.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.trackTextRadius.ValueChanged += new System.EventHandler(this.trackTextRadius_ValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // guiLine2
            // 
            this.guiLine2.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.guiLine2, "guiLine2");
            this.guiLine2.Name = "guiLine2";
            // 
            // buttonAutoArrangeSelectedBranches
            // 
            resources.ApplyResources(this.buttonAutoArrangeSelectedBranches, "buttonAutoArrangeSelectedBranches");
            this.buttonAutoArrangeSelectedBranches.Name = "buttonAutoArrangeSelectedBranches";
            this.buttonAutoArrangeSelectedBranches.UseVisualStyleBackColor = true;
            this.buttonAutoArrangeSelectedBranches.Click += new System.EventHandler(this.buttonAutoArrangeSelectedBranches_Click);
            // 
            // BranchLayoutSettingsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonAutoArrangeSelectedBranches);
            this.Controls.Add(this.guiLine2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.trackTextRadius);
            this.Controls.Add(this.checkBoxRectangleRoundedCorners);
            this.Controls.Add(this.guiLine1);
            this.Controls.Add(this.lineStyleComboConnection);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lineStyleComboLine);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.trackTextLineWidth);
            this.Controls.Add(this.label1);
            this.Name = "BranchLayoutSettingsPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private TrackText trackTextLineWidth;
        private System.Windows.Forms.Label label2;
        private LineStyleCombo lineStyleComboLine;
        private System.Windows.Forms.Label label3;
        private LineStyleCombo lineStyleComboConnection;
        private ZendeRel.Controls.GuiLine guiLine1;
        private System.Windows.Forms.CheckBox checkBoxRectangleRoundedCorners;
        private TrackText trackTextRadius;
        private System.Windows.Forms.Label label4;
        private ZendeRel.Controls.GuiLine guiLine2;
        private System.Windows.Forms.Button buttonAutoArrangeSelectedBranches;
    }
}
