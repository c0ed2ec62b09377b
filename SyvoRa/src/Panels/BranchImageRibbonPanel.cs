/*
 * Shows the picture and the text position of the branches selected in the current map, and writes
 * a position the user picks back to those branches. UpdateUI rebuilds the display when the panel
 * is set, when the selection changes, or when a branch of this map posts a redraw notification. It
 * reads picture bytes from the document's cached data by filename. While UpdateUI runs,
 * _isUpdating is true, so the shared CheckedChanged handler of the three radio buttons ignores the
 * checks UpdateUI makes itself. Checks made outside UpdateUI reach the handler's loop, which sets
 * the chosen position on every selected branch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MineTro.Datas;
using MineTro.GUI;

using GNUstep.Foundation;

namespace SyvoRa.Panels
{
    public class BranchImageRibbonPanel : BasePanel
    {
        #region Fields

        /// <summary>
        /// True only inside UpdateUI. It lets radioButtonAbove_CheckedChanged tell checks made by
        /// the code apart from checks made by the user.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Holds the last position picked with a radio button. The handler writes this value to the
        /// branches.
        /// </summary>
        private TEXT_REL_POS _textPosition;

        #endregion
        #region Components

        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// All three radio buttons share panel1 and one CheckedChanged handler,
        /// radioButtonAbove_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonBelow;
        private System.Windows.Forms.RadioButton radioButtonCentered;
        private System.Windows.Forms.RadioButton radioButtonAbove;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructors
        public BranchImageRibbonPanel(IUIContext context)
            : base(context)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }

        #endregion

        #region Event Handlers
        public override void OnSet()
        {
            base.OnSet();
            // Refreshes the display as soon as the panel is set, so it does not wait for the first
            // selection change.
            this.UpdateUI();
        }

        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            this.UpdateUI();
        }

        /// <summary>
        /// A branch of this map that gets or loses its picture asks for a redraw; the panel then
        /// shows the new picture too.
        /// </summary>
        protected override void RegisterGNUstep()
        {
            base.RegisterGNUstep();
            ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] += NGraphicNeedsRedraw;
        }

        protected override void UnregisterGNUstep()
        {
            // Removes the same handler that RegisterGNUstep adds, so notifications stop reaching
            // this panel once it is unregistered.
            base.UnregisterGNUstep();
            ObjectiveCBridge.Observers["GraphicNeedsRedrawNotification"] -= NGraphicNeedsRedraw;
        }

        private void NGraphicNeedsRedraw(NSNotification n)
        {
            // Notifications whose object is not a branch, or whose branch belongs to another map,
            // are ignored.
            NMMapBranch branch = n.Object() as NMMapBranch;
            if (branch != null && branch.Map() == this.GetMap())
                this.UpdateUI();
        }

        #endregion

        #region Methods

        private void UpdateUI()
        {
            // Every radio button change below is made with this flag set, so none of them is
            // written back to the branches.
            _isUpdating = true;

            try
            {
                // With no map, nothing is changed and the panel keeps its previous state.
                if (this.IsMapNotNull())
                {
                    //get the selected branches
                    NSArray selectedBranches = this.GetMap().SelectedBranches();

                    //if we have selected branches and their count is more 
                    //than 0 enable and update
                    if (selectedBranches != null && selectedBranches.Count() > 0)
                    {
                        this.Enabled = true;

                        //if there's only one branch selected
                        if (selectedBranches.Count() == 1)
                        {
                            // With one branch selected, its picture and position are shown as they
                            // are, even when it has no picture.
                            NMMapBranch branch = (NMMapBranch)selectedBranches.ObjectAtIndex(0);

                            if (branch != null)
                            {
                                SetImageForBranch(branch);
                                TEXT_REL_POS position = (TEXT_REL_POS)branch.TextRelativePosition();
                                SetTextPosition(position);
                            }
                        }
                        //if more than one branch is selected
                        else
                        {
                            //used to see if all branches have the same 
                            //positions 
                            bool hasSameImage = true;
                            NSString filenameFound = null;

                            bool isRelativePositionUnique = true;
                            int currentPosition = -1;

                            // For several branches, a position or picture is shown only if all
                            // non-null branches agree on it. For example, positions ABOVE, ABOVE,
                            // BELOW clear the radios. Pictures "a" and "a" show "a", while
                            // pictures "a" and none clear the picture.
                            foreach (NMMapBranch branch in selectedBranches)
                            {
                                if (branch != null)
                                {
                                    // The value -1 marks "no position seen yet"; the first
                                    // non-null branch replaces it.
                                    if (currentPosition == -1)
                                    {
                                        currentPosition = branch.TextRelativePosition();
                                    }
                                    else if (currentPosition != branch.TextRelativePosition())
                                    {
                                        isRelativePositionUnique = false;
                                    }
                                }

                                // Null entries are skipped before the picture check, so they do
                                // not clear hasSameImage.
                                if (branch == null)
                                {
                                    continue;
                                }

                                NMGraphic graphic = branch.EnclosedImage();
                                // Once hasSameImage is false, this test fails for every later
                                // branch, so the flag stays false.
                                if (graphic != null && graphic.ImageFilename() != null
                                    && hasSameImage != false)
                                {
                                    if (filenameFound == null)
                                    {
                                        filenameFound = graphic.ImageFilename();
                                    }
                                    else
                                    {
                                        hasSameImage = filenameFound == graphic.ImageFilename();
                                    }
                                }
                                else
                                {
                                    hasSameImage = false;
                                }

                            }

                            // If every entry was null, currentPosition is still -1 here.
                            // SetTextPosition then falls to its default case unless -1 matches one
                            // of the three named positions.
                            if (isRelativePositionUnique == true)
                            {
                                SetTextPosition((TEXT_REL_POS)currentPosition);
                            }
                            else
                            {
                                DeSelectTextPosition();
                            }

                            if (hasSameImage == true)
                            {
                                // If no non-null branch was seen, filenameFound is null and
                                // SetImageForFilename returns null, so the picture is cleared.
                                this.pictureBoxImage.Image = SetImageForFilename(filenameFound);
                            }
                            else
                            {
                                this.pictureBoxImage.Image = null;
                            }
                        }
                    }
                    else
                    {
                        // With nothing selected, the panel is disabled so no position can be
                        // picked with no branch to receive it.
                        this.Enabled = false;
                        DeSelectTextPosition();
                        this.pictureBoxImage.Image = null;
                    }
                }
            }
            finally
            {
                // Resetting the flag in finally keeps the handler from staying muted if anything
                // above throws.
                _isUpdating = false;
            }
        }

        /// <summary>
        /// A branch without an enclosed image clears the picture, because image stays null.
        /// </summary>
        private void SetImageForBranch(NMMapBranch branch)
        {
            Image image = null;

            NMGraphic graphic = branch.EnclosedImage();
            if (graphic != null)
            {
                NSString nsFilename = graphic.ImageFilename();
                image = this.SetImageForFilename(nsFilename);
            }

            this.pictureBoxImage.Image = image;
        }

        /// <summary>
        /// Looks up the filename as a key in the document's cached data and decodes the stored
        /// bytes into an Image. It returns null for a null filename or a missing entry, and sets
        /// nothing itself.
        /// </summary>
        private Image SetImageForFilename(NSString nsFilename)
        {
            Image image = null;
            if (nsFilename != null)
            {
                NSData imageData = (NSData)this.GetMapsDoc().
                    ObjectForKeyInCachedData(nsFilename);
                if (imageData != null)
                {
                    image = ImageUtil.GetImage(imageData);
                }
            }
            
            return image;
        }

        /// <summary>
        /// Called only from UpdateUI, so checking a button here never writes back to the branches.
        /// Values other than the three named ones clear all buttons.
        /// </summary>
        private void SetTextPosition(TEXT_REL_POS textPosition)
        {
            switch (textPosition)
            {
                case TEXT_REL_POS.TEXT_REL_POS_ABOVE:
                    radioButtonAbove.Checked = true;
                    break;
                case TEXT_REL_POS.TEXT_REL_POS_CENTER:
                    radioButtonCentered.Checked = true;
                    break;
                case TEXT_REL_POS.TEXT_REL_POS_BELOW:
                    radioButtonBelow.Checked = true;
                    break;
                default:
                    DeSelectTextPosition();
                    break;
            }
        }

        private void DeSelectTextPosition()
        {
            this.radioButtonAbove.Checked = this.radioButtonCentered.Checked = 
                this.radioButtonBelow.Checked = false;
        }

        public TEXT_REL_POS TextPosition
        {
            set
            {
                // The setter only stores the value and has no other effect.
                if (_textPosition != value)
                {
                    _textPosition = value;
                }
            }
            get { return _textPosition; }
        }

        /// <summary>
        /// Handles CheckedChanged for all three buttons, so one click can run it more than once.
        /// Each run reads whichever button is checked and writes that position to every selected
        /// branch. If no button is checked, the previously stored TextPosition is written.
        /// </summary>
        private void radioButtonAbove_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isUpdating)
            {
                if (this.IsMapNotNull())
                {
                    if (radioButtonAbove.Checked)
                    {
                        this.TextPosition = TEXT_REL_POS.TEXT_REL_POS_ABOVE;

                    }
                    if (radioButtonBelow.Checked)
                    {
                        this.TextPosition = TEXT_REL_POS.TEXT_REL_POS_BELOW;
                    }
                    if (radioButtonCentered.Checked)
                    {
                        this.TextPosition = TEXT_REL_POS.TEXT_REL_POS_CENTER;
                    }

                    // Sends the position to all currently selected branches, not only to one.
                    NSArray selectedBranches = this.GetMap().SelectedBranches();
                    foreach (NMMapBranch branch in selectedBranches)
                    {
                        branch.PublicSetTextRelativePosition((int)this.TextPosition);
                    }
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // Releases the designer container, if one was created, before the base class
                    // disposes the controls.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        ///<summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchImageRibbonPanel));
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonBelow = new System.Windows.Forms.RadioButton();
            this.radioButtonCentered = new System.Windows.Forms.RadioButton();
            this.radioButtonAbove = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxImage
            // 
            resources.ApplyResources(this.pictureBoxImage, "pictureBoxImage");
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.radioButtonBelow);
            this.panel1.Controls.Add(this.radioButtonCentered);
            this.panel1.Controls.Add(this.radioButtonAbove);
            this.panel1.Name = "panel1";
            // 
            // radioButtonBelow
            // 
            resources.ApplyResources(this.radioButtonBelow, "radioButtonBelow");
            this.radioButtonBelow.Name = "radioButtonBelow";
            this.radioButtonBelow.TabStop = true;
            this.radioButtonBelow.UseVisualStyleBackColor = true;
            this.radioButtonBelow.CheckedChanged += new System.EventHandler(this.radioButtonAbove_CheckedChanged);
            // 
            // radioButtonCentered
            // 
            resources.ApplyResources(this.radioButtonCentered, "radioButtonCentered");
            this.radioButtonCentered.Name = "radioButtonCentered";
            this.radioButtonCentered.TabStop = true;
            this.radioButtonCentered.UseVisualStyleBackColor = true;
            this.radioButtonCentered.CheckedChanged += new System.EventHandler(this.radioButtonAbove_CheckedChanged);
            // 
            // radioButtonAbove
            // 
            resources.ApplyResources(this.radioButtonAbove, "radioButtonAbove");
            this.radioButtonAbove.Name = "radioButtonAbove";
            this.radioButtonAbove.TabStop = true;
            this.radioButtonAbove.UseVisualStyleBackColor = true;
            this.radioButtonAbove.CheckedChanged += new System.EventHandler(this.radioButtonAbove_CheckedChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBoxImage);
            this.DoubleBuffered = true;
            this.Name = "BranchImageRibbonPanel";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
