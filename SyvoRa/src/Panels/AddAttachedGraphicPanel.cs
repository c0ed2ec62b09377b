/*
 * Small panel of four buttons that attach an oval, rectangle, text or image graphic to the current
 * map. Each click handler reads the current map from the shared context and stops without
 * finishing if there is none. Otherwise it may record the chosen class as the document's default
 * attached-graphic class, then asks NMHelper to add the graphic and signals completion through
 * OnWorkDone. The checkbox starts checked, so by default every attach also changes the stored
 * default.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MineTro.Datas;

namespace SyvoRa.Panels
{
    public class AddAttachedGraphicPanel : BasePanel
    {
        private IContainer components;
        private ButtonXBase buttonAttachOval;
        private ButtonXBase buttonAttachRect;
        private ButtonXBase buttonAttachText;
        private ButtonXBase buttonAttachImage;
        private CheckBox checkMakeDefault;

        public AddAttachedGraphicPanel(IUIContext context) : base(context)
        {
            InitializeComponent();
            // The designer text is replaced with the localized string from MsgStr after
            // InitializeComponent has created the checkbox.
            checkMakeDefault.Text = MsgStr.MakeThisTheDefault;
        }

        private void buttonAttachOval_Click(object sender, EventArgs e)
        {

            var map = Context.GetCurrentMap();
            // With no map open the handler returns before OnWorkDone, so the panel is not reported
            // as finished.
            if (map == null)
            {
                return;
            }
            // The default is stored before the graphic is added, and only while the checkbox is
            // ticked.
            if (checkMakeDefault.Checked)
            {
                Context.GetMapsDocument().SetMDAttachedGraphicClassIdentifier((int)MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_OVAL);
            }
            // An empty SizeF (0 by 0) is passed as the size argument; the rectangle and text
            // handlers below do the same with their own class.
            MineTro.GUI.NMHelper.AddAttachedGraphic(map, MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_OVAL, default(System.Drawing.SizeF));
            OnWorkDone();
        }

        private void buttonAttachRect_Click(object sender, EventArgs e)
        {

            var map = Context.GetCurrentMap();
            if (map == null)
            {
                return;
            }
            if (checkMakeDefault.Checked)
            {
                Context.GetMapsDocument().SetMDAttachedGraphicClassIdentifier((int)MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_RECTANGLE);
            }
            MineTro.GUI.NMHelper.AddAttachedGraphic(map, MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_RECTANGLE, default(System.Drawing.SizeF));
            OnWorkDone();
        }

        private void buttonAttachText_Click(object sender, EventArgs e)
        {

            var map = Context.GetCurrentMap();
            if (map == null)
            {
                return;
            }
            if (checkMakeDefault.Checked)
            {
                Context.GetMapsDocument().SetMDAttachedGraphicClassIdentifier((int)MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_TEXT);
            }
            MineTro.GUI.NMHelper.AddAttachedGraphic(map, MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_TEXT, default(System.Drawing.SizeF));
            OnWorkDone();
        }

        private void buttonAttachImage_Click(object sender, EventArgs e)
        {
            var map = Context.GetCurrentMap();
            if (map == null)
            {
                return;
            }
            if (checkMakeDefault.Checked)
            {
                Context.GetMapsDocument().SetMDAttachedGraphicClassIdentifier((int)MineTro.GUI.GRAPHIC_CLASS.GRAPHIC_IMAGE);
            }
            // Images go through AddAttachedImage, which takes only the map, instead of
            // AddAttachedGraphic with a class and size.
            MineTro.GUI.NMHelper.AddAttachedImage(map);
            OnWorkDone();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAttachOval = new ButtonXBase();
            this.buttonAttachRect = new ButtonXBase();
            this.buttonAttachText = new ButtonXBase();
            this.buttonAttachImage = new ButtonXBase();
            this.checkMakeDefault = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // buttonAttachOval
            this.buttonAttachOval.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAttachOval.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAttachOval.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAttachOval.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAttachOval.Image = UIImages.t1AttachGraphicOval;
            this.buttonAttachOval.Location = new System.Drawing.Point(3, 3);
            this.buttonAttachOval.Name = "buttonAttachOval";
            this.buttonAttachOval.ShowAddImage = false;
            this.buttonAttachOval.ShowCursorFullSize = false;
            this.buttonAttachOval.ShowCursorIndicator = false;
            this.buttonAttachOval.ShowDeleteCross = false;
            this.buttonAttachOval.ShowPopupIndicator = false;
            this.buttonAttachOval.Size = new System.Drawing.Size(41, 40);
            this.buttonAttachOval.TabIndex = 0;
            this.buttonAttachOval.Click += new System.EventHandler(this.buttonAttachOval_Click);
            // buttonAttachRect
            this.buttonAttachRect.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAttachRect.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAttachRect.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAttachRect.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAttachRect.Image = UIImages.t1AttachRectangleGraphic;
            this.buttonAttachRect.Location = new System.Drawing.Point(50, 3);
            this.buttonAttachRect.Name = "buttonAttachRect";
            this.buttonAttachRect.ShowAddImage = false;
            this.buttonAttachRect.ShowCursorFullSize = false;
            this.buttonAttachRect.ShowCursorIndicator = false;
            this.buttonAttachRect.ShowDeleteCross = false;
            this.buttonAttachRect.ShowPopupIndicator = false;
            this.buttonAttachRect.Size = new System.Drawing.Size(41, 40);
            this.buttonAttachRect.TabIndex = 1;
            this.buttonAttachRect.Click += new System.EventHandler(this.buttonAttachRect_Click);
            // buttonAttachText
            this.buttonAttachText.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAttachText.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAttachText.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAttachText.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAttachText.Image = UIImages.t1AttachTextGraphic;
            this.buttonAttachText.Location = new System.Drawing.Point(97, 3);
            this.buttonAttachText.Name = "buttonAttachText";
            this.buttonAttachText.ShowAddImage = false;
            this.buttonAttachText.ShowCursorFullSize = false;
            this.buttonAttachText.ShowCursorIndicator = false;
            this.buttonAttachText.ShowDeleteCross = false;
            this.buttonAttachText.ShowPopupIndicator = false;
            this.buttonAttachText.Size = new System.Drawing.Size(41, 40);
            this.buttonAttachText.TabIndex = 2;
            this.buttonAttachText.Click += new System.EventHandler(this.buttonAttachText_Click);
            // buttonAttachImage
            this.buttonAttachImage.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAttachImage.ColorScheme.DockSiteBackColorGradientAngle = 0;
            this.buttonAttachImage.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAttachImage.DrawnCursorStyle = System.Windows.Forms.Cursors.Default;
            this.buttonAttachImage.Image = UIImages.tAttachGraphicImage;
            this.buttonAttachImage.Location = new System.Drawing.Point(144, 3);
            this.buttonAttachImage.Name = "buttonAttachImage";
            this.buttonAttachImage.ShowAddImage = false;
            this.buttonAttachImage.ShowCursorFullSize = false;
            this.buttonAttachImage.ShowCursorIndicator = false;
            this.buttonAttachImage.ShowDeleteCross = false;
            this.buttonAttachImage.ShowPopupIndicator = false;
            this.buttonAttachImage.Size = new System.Drawing.Size(41, 40);
            this.buttonAttachImage.TabIndex = 3;
            this.buttonAttachImage.Click += new System.EventHandler(this.buttonAttachImage_Click);
            // checkMakeDefault
            this.checkMakeDefault.AutoSize = true;
            this.checkMakeDefault.Checked = true;
            this.checkMakeDefault.CheckState = CheckState.Checked;
            this.checkMakeDefault.Location = new System.Drawing.Point(3, 49);
            this.checkMakeDefault.Name = "checkMakeDefault";
            this.checkMakeDefault.Size = new System.Drawing.Size(125, 17);
            this.checkMakeDefault.TabIndex = 4;
            this.checkMakeDefault.Text = "Make this the default";
            this.checkMakeDefault.UseVisualStyleBackColor = true;
            // AddAttachedGraphicPanel
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.checkMakeDefault);
            this.Controls.Add(this.buttonAttachImage);
            this.Controls.Add(this.buttonAttachText);
            this.Controls.Add(this.buttonAttachRect);
            this.Controls.Add(this.buttonAttachOval);
            this.Name = "AddAttachedGraphicPanel";
            this.Size = new System.Drawing.Size(190, 71);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
