/*
 * Provides a four-button picker for a branch style in which at most one button is checked and the
 * BranchTypes value stays in step with the buttons. A mouse-up on a button goes through
 * CheckButton, which checks that button, unchecks the rest and writes BranchType. The BranchType
 * setter then re-syncs the buttons through UpdateUI and raises BranchTypeSelected. The _isUpdating
 * flag stops that round trip from recursing. Two independent flags choose which of four image sets
 * the buttons show.
 */
namespace SyvoRa.Panels
{
    using DevComponents.DotNetBar;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class BranchStyleControl : UserControl
    {        
        private bool _showBPSIndicator;
        private bool _siblings;
        private EventHandler<BranchTypeSelectionChangedEventArgs> _branchTypeSelected;
        
        private IContainer components;
        /// <summary>
        /// Set only while UpdateUI runs, so CheckButton changes check marks without writing
        /// BranchType back and re-entering the setter.
        /// </summary>
        private bool _isUpdating;

        protected ButtonXBase buttonXBaseLineStyle;
        protected ButtonXBase buttonXBaseRectangleStyle;
        protected ButtonXBase buttonXBaseOvalStyle;
        protected ButtonXBase buttonXBaseFlexiStyle;
        private BranchTypes _branchType;

        public BranchStyleControl()
        {
            this.InitializeComponent();
        }

        private void UpdateUI()
        {
            _isUpdating = true;
            try
            {
                SetSelection(this.BranchType);
            }
            finally
            {
                _isUpdating = false;
            }
        }

        public event EventHandler<BranchTypeSelectionChangedEventArgs> BranchTypeSelected
        {
            add
            {
                this._branchTypeSelected += value;
            }
            remove
            {
                this._branchTypeSelected -= value;
            }
        }

        public BranchTypes BranchType
        {
            
            get
            {
                return _branchType;
            }
            set 
            {
                if (_branchType != value)
                {
                    _branchType = value;
                    UpdateUI();
                }

                // Raised on every assignment, even one repeating the current value, so clicking
                // the already checked button still notifies listeners; the buttons are re-synced
                // only when the value changes.
                if (_branchTypeSelected != null)
                    _branchTypeSelected(this, new BranchTypeSelectionChangedEventArgs(value));
            }
        }

        public bool ShowBPSIndicator
        {
            get
            {
                return _showBPSIndicator;
            }
            set
            {
                if (_showBPSIndicator != value)
                {
                    _showBPSIndicator = value;
                    this.UpdateButtonImages(value, this.ShowSiblingsImages);   
                }
            }
        }

        /// <summary>
        /// Chooses among four image sets: siblings picks the sibling variants and bps the suggest
        /// variants, so bps true with siblings false gives tSuggestLineBranch on the line button.
        /// </summary>
        private void UpdateButtonImages(bool bps, bool siblings)
        {
            if (siblings)
            {
                this.buttonXBaseFlexiStyle.Image = bps ? UIImages.tSuggestSiblingFlexiBranch : UIImages.tSiblingFlexiBranch;
                this.buttonXBaseLineStyle.Image = bps ? UIImages.tSuggestSiblingLineBranch : UIImages.tSiblingLineBranch;
                this.buttonXBaseOvalStyle.Image = bps ? UIImages.tSuggestSiblingOvalBranch : UIImages.tSiblingOvalBranch;
                this.buttonXBaseRectangleStyle.Image = bps ? UIImages.tSuggestSiblingRectangleBranch : UIImages.tSiblingRectangleBranch;
            }
            else
            {
                this.buttonXBaseFlexiStyle.Image = bps ? UIImages.tSuggestFlexiBranch : UIImages.tFlexiBranch;
                this.buttonXBaseLineStyle.Image = bps ? UIImages.tSuggestLineBranch : UIImages.tLineBranch;
                this.buttonXBaseOvalStyle.Image = bps ? UIImages.tSuggestOvalBranch : UIImages.tOvalBranch;
                this.buttonXBaseRectangleStyle.Image = bps ? UIImages.tSuggestRectangleBranch : UIImages.tRectangleBranch;
            }
        }

        public bool ShowSiblingsImages
        {
            get
            {
                return _siblings;
            }

            set
            {
                if (_siblings != value)
                {
                    _siblings = value;
                    // By this point ShowSiblingsImages already returns the new value.
                    this.UpdateButtonImages(this.ShowBPSIndicator, this.ShowSiblingsImages);
                }
            }
        }

        private void buttonXBase_Click(object sender, EventArgs e)
        {
            // Attached to each button's FilteredMouseUp, so sender is normally one of the four
            // buttons; any other sender is ignored.
            if (sender is ButtonXBase)
            {
                CheckButton(sender as ButtonXBase);
            }
        }

        /// <summary>
        /// Walks every ButtonXBase child, not just the four fields, checking only the given one.
        /// Outside UpdateUI it also stores the clicked button's type in BranchType, whose setter
        /// calls back here under _isUpdating to re-check the same button.
        /// </summary>
        private void CheckButton(ButtonXBase button)
        {
            ButtonXBase buttonXBase;
            foreach (Control control in this.Controls)
            {
                if (control is ButtonXBase)
                {
                    buttonXBase = control as ButtonXBase;
                    buttonXBase.Checked = buttonXBase == button;

                    if (!_isUpdating && buttonXBase == button)
                    {
                        this.BranchType = GetSelection4Button(buttonXBase);
                    }
                }
            }
        }

        private void SetSelection(BranchTypes type)
        {
            switch (type)
            {
                case BranchTypes.Line:
                    CheckButton(this.buttonXBaseLineStyle);
                    break;
                case BranchTypes.Rectangle:
                    CheckButton(this.buttonXBaseRectangleStyle);
                    break;
                case BranchTypes.Oval:
                    CheckButton(this.buttonXBaseOvalStyle);
                    break;
                case BranchTypes.Flexibranch:
                    CheckButton(this.buttonXBaseFlexiStyle);
                    break;
                // Undefined or any other value leaves no button checked.
                default:
                    this.buttonXBaseFlexiStyle.Checked = 
                    this.buttonXBaseLineStyle.Checked =
                    this.buttonXBaseOvalStyle.Checked = 
                    this.buttonXBaseRectangleStyle.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Maps a button back to its type by reference; a button other than the four gives
        /// Undefined, which SetSelection turns into no check marks.
        /// </summary>
        private BranchTypes GetSelection4Button(ButtonXBase button)
        {
            if (button == this.buttonXBaseFlexiStyle)
                return BranchTypes.Flexibranch;
            if (button == this.buttonXBaseLineStyle)
                return BranchTypes.Line;
            if (button == this.buttonXBaseOvalStyle)
                return BranchTypes.Oval;
            if (button == this.buttonXBaseRectangleStyle)
                return BranchTypes.Rectangle;

            return BranchTypes.Undefined;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the buttons out in a row at x 3, 50, 97 and 144, each 41 by 40 and 47 apart, with
        /// tab order running from line to flexi; the starting images are the plain set, matching
        /// both image flags being false.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonXBaseRectangleStyle = new ButtonXBase();
            this.buttonXBaseLineStyle = new ButtonXBase();
            this.buttonXBaseOvalStyle = new ButtonXBase();
            this.buttonXBaseFlexiStyle = new ButtonXBase();
            base.SuspendLayout();
            this.buttonXBaseRectangleStyle.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXBaseRectangleStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseRectangleStyle.ColorTable = eButtonColor.Flat;
            this.buttonXBaseRectangleStyle.DrawnCursorStyle = Cursors.Default;
            this.buttonXBaseRectangleStyle.Image = UIImages.tRectangleBranch;
            this.buttonXBaseRectangleStyle.Location = new Point(50, 3);            
            this.buttonXBaseRectangleStyle.Name = "buttonXBaseRectangleStyle";
            this.buttonXBaseRectangleStyle.ShowAddImage = false;
            this.buttonXBaseRectangleStyle.ShowCursorFullSize = false;
            this.buttonXBaseRectangleStyle.ShowCursorIndicator = false;
            this.buttonXBaseRectangleStyle.ShowDeleteCross = false;
            this.buttonXBaseRectangleStyle.ShowPopupIndicator = false;
            this.buttonXBaseRectangleStyle.Size = new Size(0x29, 40);
            this.buttonXBaseRectangleStyle.TabIndex = 1;
            this.buttonXBaseRectangleStyle.FilteredMouseUp += new EventHandler(this.buttonXBase_Click);
            this.buttonXBaseLineStyle.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXBaseLineStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseLineStyle.ColorTable = eButtonColor.Flat;
            this.buttonXBaseLineStyle.DrawnCursorStyle = Cursors.Default;
            this.buttonXBaseLineStyle.Image = UIImages.tLineBranch;
            this.buttonXBaseLineStyle.Location = new Point(3, 3);            
            this.buttonXBaseLineStyle.Name = "buttonXBaseLineStyle";
            this.buttonXBaseLineStyle.ShowAddImage = false;
            this.buttonXBaseLineStyle.ShowCursorFullSize = false;
            this.buttonXBaseLineStyle.ShowCursorIndicator = false;
            this.buttonXBaseLineStyle.ShowDeleteCross = false;
            this.buttonXBaseLineStyle.ShowPopupIndicator = false;
            this.buttonXBaseLineStyle.Size = new Size(0x29, 40);
            this.buttonXBaseLineStyle.TabIndex = 0;
            this.buttonXBaseLineStyle.FilteredMouseUp += new EventHandler(this.buttonXBase_Click);
            this.buttonXBaseOvalStyle.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXBaseOvalStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseOvalStyle.ColorTable = eButtonColor.Flat;
            this.buttonXBaseOvalStyle.DrawnCursorStyle = Cursors.Default;
            this.buttonXBaseOvalStyle.Image = UIImages.tOvalBranch;
            this.buttonXBaseOvalStyle.Location = new Point(0x61, 3);            
            this.buttonXBaseOvalStyle.Name = "buttonXBaseOvalStyle";
            this.buttonXBaseOvalStyle.ShowAddImage = false;
            this.buttonXBaseOvalStyle.ShowCursorFullSize = false;
            this.buttonXBaseOvalStyle.ShowCursorIndicator = false;
            this.buttonXBaseOvalStyle.ShowDeleteCross = false;
            this.buttonXBaseOvalStyle.ShowPopupIndicator = false;
            this.buttonXBaseOvalStyle.Size = new Size(0x29, 40);
            this.buttonXBaseOvalStyle.TabIndex = 2;
            this.buttonXBaseOvalStyle.FilteredMouseUp += new EventHandler(this.buttonXBase_Click);
            this.buttonXBaseFlexiStyle.AccessibleRole = AccessibleRole.PushButton;
            this.buttonXBaseFlexiStyle.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonXBaseFlexiStyle.ColorTable = eButtonColor.Flat;
            this.buttonXBaseFlexiStyle.DrawnCursorStyle = Cursors.Default;
            this.buttonXBaseFlexiStyle.Image = UIImages.tFlexiBranch;
            this.buttonXBaseFlexiStyle.Location = new Point(0x90, 3);            
            this.buttonXBaseFlexiStyle.Name = "buttonXBaseFlexiStyle";
            this.buttonXBaseFlexiStyle.ShowAddImage = false;
            this.buttonXBaseFlexiStyle.ShowCursorFullSize = false;
            this.buttonXBaseFlexiStyle.ShowCursorIndicator = false;
            this.buttonXBaseFlexiStyle.ShowDeleteCross = false;
            this.buttonXBaseFlexiStyle.ShowPopupIndicator = false;
            this.buttonXBaseFlexiStyle.Size = new Size(0x29, 40);
            this.buttonXBaseFlexiStyle.TabIndex = 3;
            this.buttonXBaseFlexiStyle.FilteredMouseUp += new EventHandler(this.buttonXBase_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSize = true;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.buttonXBaseFlexiStyle);
            base.Controls.Add(this.buttonXBaseOvalStyle);
            base.Controls.Add(this.buttonXBaseRectangleStyle);
            base.Controls.Add(this.buttonXBaseLineStyle);
            base.Name = "BranchStyleControl";
            base.Size = new Size(0xbd, 0x2f);
            base.ResumeLayout(false);
        }
    }
}
