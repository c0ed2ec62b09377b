/*
 * Lets the user choose how link lines get their color: from the start branch, from the end branch,
 * or a custom color picked in a color well. The three radio buttons map to the
 * LinkLineColorSetting values. ColorSetting keeps them in sync in both directions and raises
 * ColorSettingChanged on each real change. CustomColor reads and writes the color well and raises
 * CustomColorChanged only while custom mode is selected. Both raise methods are virtual so
 * subclasses can react to the user's choices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
    using MineTro.Utils;

    /// <summary>
    /// User interface for picking which color to use for link lines
    /// </summary>
    public class LinkLineColorControl : UserControl
    {
        /// <summary>
        /// To which color selection binds a link line.
        /// </summary>
        public enum LinkLineColorSetting
        {
            /// <summary>
            /// There is no valid setting at the current time,
            /// either because no link line is selected or because several with contradictive settings are.
            /// </summary>
            Undefined = -1,
            /// <summary>
            /// The linkline takes the color to use from the start branch
            /// </summary>
            StartColor = 0,
            /// <summary>
            /// The link line takes the color from the end branch
            /// </summary>
            EndColor = 1,
            /// <summary>
            /// The line link has a specific color
            /// </summary>
            CustomColor = 2
        }

        public LinkLineColorControl()
        {
            InitializeComponent();
        }

        // No radio button is checked at first, so no setting is shown.
        LinkLineColorSetting _colorSetting = LinkLineColorSetting.Undefined;

        /// <summary>
        /// Which coloring mode to use for the link line(s)
        /// </summary>
        public virtual LinkLineColorSetting ColorSetting
        {
            get { return _colorSetting; }
            set
            {
                // The equality check ends the loop that checking a radio button starts: that
                // button's CheckedChanged handler sets this property again with the same value and
                // returns here.
                if (Equals(_colorSetting, value))
                    return;
                _colorSetting = value;
                switch (value)
                {
                    case LinkLineColorSetting.StartColor:
                        radioLinkStartColor.Checked = true;
                        break;
                    case LinkLineColorSetting.EndColor:
                        radioLinkEndColor.Checked = true;
                        break;
                    case LinkLineColorSetting.CustomColor:
                        radioLinkDefinedColor.Checked = true;
                        break;
                    case LinkLineColorSetting.Undefined:
                    default:
                        // Undefined, or any value outside the enum, unchecks all three buttons so
                        // no mode appears selected.
                        radioLinkStartColor.Checked = radioLinkEndColor.Checked = radioLinkDefinedColor.Checked = false;
                        break;
                }
                // Raised only after the field and the radio buttons match the new value, so
                // handlers can read either one.
                OnColorSettingChanged(new GenericEventArgs<LinkLineColorSetting>(value));
            }
        }

        protected virtual void OnColorSettingChanged(GenericEventArgs<LinkLineColorSetting> e)
        {
            if (ColorSettingChanged != null)
                ColorSettingChanged(this, e);
        }

        public event EventHandler<GenericEventArgs<LinkLineColorSetting>> ColorSettingChanged;

        public virtual Color CustomColor
        {
            get { return colorLink.WellColor; }
            set 
            {
                colorLink.WellColor = value;
                // The well always takes the new color, but the change is announced only in custom
                // mode; in start or end mode the color is just kept for display.
                if (ColorSetting == LinkLineColorSetting.CustomColor)
                    OnCustomColorChanged(new GenericEventArgs<Color>(value));
            }
        }

        protected virtual void OnCustomColorChanged(GenericEventArgs<Color> e)
        {
            if (CustomColorChanged != null)
                CustomColorChanged(this, e);
        }
        public event EventHandler<GenericEventArgs<Color>> CustomColorChanged;


        /// <summary>
        /// Wired to all three radio buttons. It reads the whole group rather than the sender, so
        /// both uncheck and check events resolve to the one checked button, or to Undefined if none
        /// is checked.
        /// </summary>
        void radioLinkDefinedColor_CheckedChanged(object sender, EventArgs e)
        {
            if (radioLinkDefinedColor.Checked)
                ColorSetting = LinkLineColorSetting.CustomColor;
            else if (radioLinkEndColor.Checked)
                ColorSetting = LinkLineColorSetting.EndColor;
            else if (radioLinkStartColor.Checked)
                ColorSetting = LinkLineColorSetting.StartColor;
            else
                ColorSetting = LinkLineColorSetting.Undefined;
            // The color well is usable only while custom mode is chosen.
            colorLink.Enabled = radioLinkDefinedColor.Checked;
        }

        void colorLink_WellColorChanged(object sender, EventArgs e)
        {
            // Routes a user pick through the property so the custom-mode event rule applies.
            CustomColor = colorLink.WellColor;
        }
        
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkLineColorControl));
            this.panelLinkLine = new System.Windows.Forms.GroupBox();
            this.colorLink = new ZendeRel.Controls.ColorWell();
            this.radioLinkDefinedColor = new System.Windows.Forms.RadioButton();
            this.radioLinkEndColor = new System.Windows.Forms.RadioButton();
            this.radioLinkStartColor = new System.Windows.Forms.RadioButton();
            this.panelLinkLine.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLinkLine
            // 
            resources.ApplyResources(this.panelLinkLine, "panelLinkLine");
            this.panelLinkLine.Controls.Add(this.colorLink);
            this.panelLinkLine.Controls.Add(this.radioLinkDefinedColor);
            this.panelLinkLine.Controls.Add(this.radioLinkEndColor);
            this.panelLinkLine.Controls.Add(this.radioLinkStartColor);
            this.panelLinkLine.Name = "panelLinkLine";
            this.panelLinkLine.TabStop = false;
            // 
            // colorLink
            // 
            resources.ApplyResources(this.colorLink, "colorLink");
            this.colorLink.MinimumSize = new System.Drawing.Size(15, 15);
            this.colorLink.Name = "colorLink";
            this.colorLink.WellColor = System.Drawing.Color.White;
            this.colorLink.WellColorChanged += new System.EventHandler(this.colorLink_WellColorChanged);
            // 
            // radioLinkDefinedColor
            // 
            resources.ApplyResources(this.radioLinkDefinedColor, "radioLinkDefinedColor");
            this.radioLinkDefinedColor.Name = "radioLinkDefinedColor";
            this.radioLinkDefinedColor.TabStop = true;
            this.radioLinkDefinedColor.Tag = "2";
            this.radioLinkDefinedColor.UseVisualStyleBackColor = true;
            this.radioLinkDefinedColor.CheckedChanged += new System.EventHandler(this.radioLinkDefinedColor_CheckedChanged);
            // 
            // radioLinkEndColor
            // 
            resources.ApplyResources(this.radioLinkEndColor, "radioLinkEndColor");
            this.radioLinkEndColor.Name = "radioLinkEndColor";
            this.radioLinkEndColor.TabStop = true;
            this.radioLinkEndColor.Tag = "1";
            this.radioLinkEndColor.UseVisualStyleBackColor = true;
            this.radioLinkEndColor.CheckedChanged += new System.EventHandler(this.radioLinkDefinedColor_CheckedChanged);
            // 
            // radioLinkStartColor
            // 
            resources.ApplyResources(this.radioLinkStartColor, "radioLinkStartColor");
            this.radioLinkStartColor.Name = "radioLinkStartColor";
            this.radioLinkStartColor.TabStop = true;
            this.radioLinkStartColor.Tag = "0";
            this.radioLinkStartColor.UseVisualStyleBackColor = true;
            this.radioLinkStartColor.CheckedChanged += new System.EventHandler(this.radioLinkDefinedColor_CheckedChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelLinkLine);
            this.Name = "LinkLineColorControl";
            this.panelLinkLine.ResumeLayout(false);
            this.panelLinkLine.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private GroupBox panelLinkLine;
        private RadioButton radioLinkDefinedColor;
        private RadioButton radioLinkEndColor;
        private RadioButton radioLinkStartColor;
        private ZendeRel.Controls.ColorWell colorLink;
    }
}
