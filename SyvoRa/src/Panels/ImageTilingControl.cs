/*
 * Offers three image buttons that act as a radio group for one TileModes value. A click goes to
 * CheckButton, which checks the clicked button, unchecks the other ButtonXBase children and sets
 * TileMode. The TileMode setter then raises TileModeChanged and calls CheckButton back for the
 * matching button. This loop ends because the setter does nothing when the value is unchanged.
 */
namespace SyvoRa.Panels
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class ImageTilingControl : UserControl
    {
        private TileModes _tilemode;
        private ButtonXBase buttonXCenterTile;
        private ButtonXBase buttonXImageBackground;
        private ButtonXBase buttonXImageInCenterTile;
        private IContainer components;

        public ImageTilingControl()
        {
            this.InitializeComponent();
            this.AutoSize = true;
        }

        private void buttonX_Click(object sender, EventArgs e)
        {
            this.CheckButton(sender);
        }

        /// <summary>
        /// Every ButtonXBase among the child controls ends up checked only if it is the sender.
        /// Trace: clicking the center-tile button in InCenterTile mode sets TileMode to CenterTile,
        /// and the setter calls back here with the same button. That inner pass sets CenterTile
        /// again, which changes nothing, so recursion stops after one level.
        /// </summary>
        private void CheckButton(object sender)
        {
            foreach (Control control in this.Controls)
            {
                if ((control != null) && (control is ButtonXBase))
                {
                    ButtonXBase base2 = control as ButtonXBase;
                    base2.Checked = base2 == sender;
                    if (base2.Checked)
                    {
                        if (base2 == this.buttonXCenterTile)
                        {
                            this.TileMode = TileModes.CenterTile;
                        }
                        if (base2 == this.buttonXImageBackground)
                        {
                            this.TileMode = TileModes.ImageBackground;
                        }
                        if (base2 == this.buttonXImageInCenterTile)
                        {
                            this.TileMode = TileModes.InCenterTile;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonXImageBackground = new ButtonXBase();
            this.buttonXCenterTile = new ButtonXBase();
            this.buttonXImageInCenterTile = new ButtonXBase();
            base.SuspendLayout();
            this.buttonXImageBackground.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXImageBackground.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXImageBackground.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.buttonXImageBackground.DrawnCursorStyle = Cursors.Default;
            this.buttonXImageBackground.Image = UIImages.tImageBackground;
            this.buttonXImageBackground.Location = new Point(0x66, 3);
            this.buttonXImageBackground.Name = "buttonXImageBackground";
            this.buttonXImageBackground.ShowAddImage = false;
            this.buttonXImageBackground.ShowCursorFullSize = false;
            this.buttonXImageBackground.ShowCursorIndicator = false;
            this.buttonXImageBackground.ShowDeleteCross = false;
            this.buttonXImageBackground.ShowPopupIndicator = false;
            this.buttonXImageBackground.Size = new Size(40, 40);
            this.buttonXImageBackground.TabIndex = 40;
            this.buttonXImageBackground.Click += new EventHandler(this.buttonX_Click);
            this.buttonXCenterTile.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXCenterTile.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXCenterTile.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.buttonXCenterTile.DrawnCursorStyle = Cursors.Default;
            this.buttonXCenterTile.Image = UIImages.tCenterTiling;
            this.buttonXCenterTile.Location = new Point(0x33, 3);
            this.buttonXCenterTile.Name = "buttonXCenterTile";
            this.buttonXCenterTile.ShowAddImage = false;
            this.buttonXCenterTile.ShowCursorFullSize = false;
            this.buttonXCenterTile.ShowCursorIndicator = false;
            this.buttonXCenterTile.ShowDeleteCross = false;
            this.buttonXCenterTile.ShowPopupIndicator = false;
            this.buttonXCenterTile.Size = new Size(40, 40);
            this.buttonXCenterTile.TabIndex = 0x27;
            this.buttonXCenterTile.Click += new EventHandler(this.buttonX_Click);
            this.buttonXImageInCenterTile.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXImageInCenterTile.Checked = true;
            this.buttonXImageInCenterTile.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXImageInCenterTile.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.buttonXImageInCenterTile.DrawnCursorStyle = Cursors.Default;
            this.buttonXImageInCenterTile.Image = UIImages.tImageInCenterTiling;
            this.buttonXImageInCenterTile.Location = new Point(0, 3);
            this.buttonXImageInCenterTile.Name = "buttonXImageInCenterTile";
            this.buttonXImageInCenterTile.ShowAddImage = false;
            this.buttonXImageInCenterTile.ShowCursorFullSize = false;
            this.buttonXImageInCenterTile.ShowCursorIndicator = false;
            this.buttonXImageInCenterTile.ShowDeleteCross = false;
            this.buttonXImageInCenterTile.ShowPopupIndicator = false;
            this.buttonXImageInCenterTile.Size = new Size(40, 40);
            this.buttonXImageInCenterTile.TabIndex = 0x26;
            this.buttonXImageInCenterTile.Click += new EventHandler(this.buttonX_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.buttonXImageBackground);
            base.Controls.Add(this.buttonXCenterTile);
            base.Controls.Add(this.buttonXImageInCenterTile);
            base.Name = "ImageTilingControl";
            base.Size = new Size(0x92, 0x2f);
            base.ResumeLayout(false);
        }

        public TileModes TileMode
        {
            get
            {
                return this._tilemode;
            }
            set
            {
                if (this._tilemode != value)
                {
                    this._tilemode = value;
                    // When TileMode is set from code, subscribers run before the buttons are
                    // updated to match.
                    if (this.TileModeChanged != null)
                    {
                        this.TileModeChanged(this, new TileModeChangedEventArgs(value));
                    }
                    switch (this.TileMode)
                    {
                        case TileModes.InCenterTile:
                            this.CheckButton(this.buttonXImageInCenterTile);
                            return;

                        case TileModes.CenterTile:
                            this.CheckButton(this.buttonXCenterTile);
                            return;

                        case TileModes.ImageBackground:
                            this.CheckButton(this.buttonXImageBackground);
                            return;
                    }
                    // A value outside the three named modes unchecks all three buttons.
                    this.buttonXCenterTile.Checked = this.buttonXImageBackground.Checked = this.buttonXImageInCenterTile.Checked = false;
                }
            }
        }

        public event EventHandler<TileModeChangedEventArgs> TileModeChanged;
    }
}
