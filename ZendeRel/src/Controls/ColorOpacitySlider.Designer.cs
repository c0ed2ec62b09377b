namespace ZendeRel.Controls
{
    partial class ColorOpacitySlider
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "ColorOpacityPicker";
            this.Size = new System.Drawing.Size(34, 190);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColorOpacityPicker_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorOpacityPicker_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColorOpacityPicker_MouseUp);
            this.SizeChanged += new System.EventHandler(this.ColorOpacityPicker_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
