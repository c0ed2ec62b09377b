namespace SyvoRa.Panels
{
    partial class CanvasSettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanvasSettingsControl));
			this.pictureBoxChain = new System.Windows.Forms.PictureBox();
			this.label8 = new System.Windows.Forms.Label();
			this.trackTextImageYOffset = new MineTro.GUI.TrackText();
			this.label7 = new System.Windows.Forms.Label();
			this.trackTextImageXOffset = new MineTro.GUI.TrackText();
			this.label6 = new System.Windows.Forms.Label();
			this.trackTextImageOpacity = new MineTro.GUI.TrackText();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.trackTextImageHeight = new MineTro.GUI.TrackText();
			this.label3 = new System.Windows.Forms.Label();
			this.trackTextImageWidth = new MineTro.GUI.TrackText();
			this.buttonOriginalSize = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.buttonSet = new System.Windows.Forms.Button();
			this.pictureBoxCanvasImage = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.colorWellCanvasColor = new ZendeRel.Controls.ColorWell();
			this.label1 = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.imageTilingControl = new SyvoRa.Panels.ImageTilingControl();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxChain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvasImage)).BeginInit();
			this.SuspendLayout();
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// trackTextImageYOffset
			// 
			resources.ApplyResources(this.trackTextImageYOffset, "trackTextImageYOffset");
			this.trackTextImageYOffset.Maximum = new decimal(new int[] {
            2500,
            0,
            0,
            0});
			this.trackTextImageYOffset.MaxMarkers = 11;
			this.trackTextImageYOffset.Minimum = new decimal(new int[] {
            2500,
            0,
            0,
            -2147483648});
			this.trackTextImageYOffset.Name = "trackTextImageYOffset";
			this.trackTextImageYOffset.Precision = 0;
			this.trackTextImageYOffset.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.trackTextImageYOffset.ValueChanged += new System.EventHandler(this.trackTextImageYOffset_ValueChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// trackTextImageXOffset
			// 
			resources.ApplyResources(this.trackTextImageXOffset, "trackTextImageXOffset");
			this.trackTextImageXOffset.Maximum = new decimal(new int[] {
            2500,
            0,
            0,
            0});
			this.trackTextImageXOffset.MaxMarkers = 11;
			this.trackTextImageXOffset.Minimum = new decimal(new int[] {
            2500,
            0,
            0,
            -2147483648});
			this.trackTextImageXOffset.Name = "trackTextImageXOffset";
			this.trackTextImageXOffset.Precision = 0;
			this.trackTextImageXOffset.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.trackTextImageXOffset.ValueChanged += new System.EventHandler(this.trackTextImageXOffset_ValueChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// trackTextImageOpacity
			// 
			resources.ApplyResources(this.trackTextImageOpacity, "trackTextImageOpacity");
			this.trackTextImageOpacity.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.trackTextImageOpacity.MaxMarkers = 11;
			this.trackTextImageOpacity.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.trackTextImageOpacity.Name = "trackTextImageOpacity";
			this.trackTextImageOpacity.Precision = 0;
			this.trackTextImageOpacity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.trackTextImageOpacity.ValueChanged += new System.EventHandler(this.trackTextImageOpacity_ValueChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// trackTextImageHeight
			// 
			resources.ApplyResources(this.trackTextImageHeight, "trackTextImageHeight");
			this.trackTextImageHeight.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.trackTextImageHeight.MaxMarkers = 11;
			this.trackTextImageHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trackTextImageHeight.Name = "trackTextImageHeight";
			this.trackTextImageHeight.Precision = 0;
			this.trackTextImageHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trackTextImageHeight.ValueChanged += new System.EventHandler(this.trackTextImageHeight_ValueChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// trackTextImageWidth
			// 
			resources.ApplyResources(this.trackTextImageWidth, "trackTextImageWidth");
			this.trackTextImageWidth.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.trackTextImageWidth.MaxMarkers = 11;
			this.trackTextImageWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trackTextImageWidth.Name = "trackTextImageWidth";
			this.trackTextImageWidth.Precision = 0;
			this.trackTextImageWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.trackTextImageWidth.ValueChanged += new System.EventHandler(this.trackTextImageWidth_ValueChanged);
			// 
			// buttonOriginalSize
			// 
			resources.ApplyResources(this.buttonOriginalSize, "buttonOriginalSize");
			this.buttonOriginalSize.Name = "buttonOriginalSize";
			this.buttonOriginalSize.UseVisualStyleBackColor = true;
			this.buttonOriginalSize.Click += new System.EventHandler(this.buttonOriginalSize_Click);
			// 
			// buttonClear
			// 
			resources.ApplyResources(this.buttonClear, "buttonClear");
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// buttonSet
			// 
			resources.ApplyResources(this.buttonSet, "buttonSet");
			this.buttonSet.Name = "buttonSet";
			this.buttonSet.UseVisualStyleBackColor = true;
			this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// colorWellCanvasColor
			// 
			resources.ApplyResources(this.colorWellCanvasColor, "colorWellCanvasColor");
			this.colorWellCanvasColor.MinimumSize = new System.Drawing.Size(15, 15);
			this.colorWellCanvasColor.Name = "colorWellCanvasColor";
			this.colorWellCanvasColor.WellColor = System.Drawing.Color.White;
			this.colorWellCanvasColor.WellColorChanged += new System.EventHandler(this.colorWellCanvasColor_WellColorChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// imageTilingControl
			// 
			resources.ApplyResources(this.imageTilingControl, "imageTilingControl");
			this.imageTilingControl.Name = "imageTilingControl";
			this.imageTilingControl.TileMode = SyvoRa.Panels.TileModes.InCenterTile;
			// 
			// pictureBoxChain
			// 
			this.pictureBoxChain.Image = global::SyvoRa.UIImages.ChainLinked;
			resources.ApplyResources(this.pictureBoxChain, "pictureBoxChain");
			this.pictureBoxChain.Name = "pictureBoxChain";
			this.pictureBoxChain.TabStop = false;
			this.pictureBoxChain.Click += new System.EventHandler(this.pictureBoxChain_Click);
			// 
			// pictureBoxCanvasImage
			// 
			this.pictureBoxCanvasImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.pictureBoxCanvasImage, "pictureBoxCanvasImage");
			this.pictureBoxCanvasImage.Name = "pictureBoxCanvasImage";
			this.pictureBoxCanvasImage.TabStop = false;
			// 
			// CanvasSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.imageTilingControl);
			this.Controls.Add(this.pictureBoxChain);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.trackTextImageYOffset);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.trackTextImageXOffset);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.trackTextImageOpacity);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.trackTextImageHeight);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.trackTextImageWidth);
			this.Controls.Add(this.buttonOriginalSize);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonSet);
			this.Controls.Add(this.pictureBoxCanvasImage);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.colorWellCanvasColor);
			this.Controls.Add(this.label1);
			this.Name = "CanvasSettingsControl";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxChain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvasImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion

		private ZendeRel.Controls.ColorWell colorWellCanvasColor;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonOriginalSize;
		private System.Windows.Forms.Button buttonClear;
		private System.Windows.Forms.Button buttonSet;
		private System.Windows.Forms.PictureBox pictureBoxCanvasImage;
		private System.Windows.Forms.Label label2;
		private MineTro.GUI.TrackText trackTextImageHeight;
		private System.Windows.Forms.Label label3;
		private MineTro.GUI.TrackText trackTextImageWidth;
		private ImageTilingControl imageTilingControl;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private MineTro.GUI.TrackText trackTextImageOpacity;
		private System.Windows.Forms.Label label6;
		private MineTro.GUI.TrackText trackTextImageYOffset;
		private System.Windows.Forms.Label label7;
		private MineTro.GUI.TrackText trackTextImageXOffset;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.PictureBox pictureBoxChain;
	}
}
