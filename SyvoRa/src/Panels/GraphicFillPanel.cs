/*
 * Keeps the panel's fill controls in step with the fill settings of the selected graphics of the
 * current map, and writes user edits back to those graphics. redoValueSetting reads each selected
 * graphic that its branch links and that can draw a fill. It folds their draw, inherit and colour
 * settings into the two check boxes and the colour well, then enables or disables the panel. The
 * three change handlers push the edited value onto each linked selected graphic, and the check box
 * handlers then call OnSet, which runs the refresh again. The shared ignoreChange flag keeps the
 * refresh's own control updates from being taken as user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using ZendeRel.Controls;
using GNUstep.AppKit;

namespace SyvoRa.Panels {
    public class GraphicFillPanel : BasePanel {
        /// <summary>
        /// Set to true while redoValueSetting writes to the controls, so the change handlers return
        /// without touching any graphic; without it each Checked or WellColor assignment made by
        /// the refresh would be written back to the selection.
        /// </summary>
        bool ignoreChange = false;

        private System.ComponentModel.IContainer components;

        public GraphicFillPanel(IUIContext context) : base(context) {
            InitializeComponent();
        }

#region Controls

        /// <summary>
        /// Each pair of flags tracks "all" and "none": allDraw stays true only if every counted
        /// graphic draws a fill, and allDraw2 only if none does. For example, one graphic that
        /// draws and one that doesn't clear both flags, so the box becomes Indeterminate.
        /// </summary>
        void redoValueSetting() {
            ignoreChange=true;
            // The finally block clears ignoreChange even if reading the map or a graphic throws,
            // so later user edits are not silently ignored.
            try {
                bool hasSelectedGraphics=false;
                bool allDraw=true,allDraw2=true,allInherit=true,allInherit2=true;
                bool allSameFill=true,inheritedFill=false;
                NSColor aFill=null;

                NMMap map=this.GetMap();
                NSArray graphics=map!=null ? map.SelectedGraphics() : null;
                // With no map or no selection an empty array is used, so the loop runs zero times
                // and the panel ends up disabled.
                if(graphics==null) {
                    graphics=new NSArray();
                    graphics.Init();
                }

                foreach(NMGraphic graphic in graphics) {
                    // A graphic counts only if its branch's linked graphics contain it and it can
                    // draw a fill; any other graphic leaves every flag unchanged.
                    if(graphic.Branch().LinkedGraphics().ContainsObject(graphic) && graphic.CanDrawFill()) {
                        hasSelectedGraphics=true;
                        if(graphic.DrawsFill()) {
                            allDraw2=false;
                        } else {
                            allDraw=false;
                        }
                        if(graphic.InheritsFill()) {
                            allInherit2=false;
                        }else {
                            allInherit=false;
                        }
                        if(graphic.DrawsFill()) {
                            // inheritedFill becomes true as soon as one fill-drawing graphic does
                            // not inherit its fill, and below it decides whether the colour well
                            // is enabled.
                            if(!graphic.InheritsFill()) {
                                inheritedFill=true;
                            }
                            // Colours are compared only among graphics that draw a fill: aFill
                            // keeps the first one's inherited fill colour, and any later mismatch
                            // clears allSameFill.
                            if(aFill==null) {
                                aFill=graphic.InheritedFillColor();
                            } else {
                                if(!aFill.IsEqual(graphic.InheritedFillColor())) {
                                    allSameFill=false;
                                }
                            }
                        }
                    }
                }

                if(hasSelectedGraphics) {
                    this.Enabled=true;
                    if(allInherit) {
                        checkInheritFill.Checked=true;
                    } else if(allInherit2) {
                        checkInheritFill.Checked=false;
                    } else {
                        checkInheritFill.CheckState=CheckState.Indeterminate;
                    }

                    if(allDraw) {
                        checkDrawFill.Checked=true;
                    } else if(allDraw2) {
                        checkDrawFill.Checked=false;
                    } else {
                        checkDrawFill.CheckState=CheckState.Indeterminate;
                    }

                    if(inheritedFill) {
                        this.colorFill.Enabled=true;
                        // Mixed colours show the preference default fill colour rather than any
                        // single graphic's colour.
                        if(allSameFill) {
                            colorFill.WellColor=(Color)aFill;
                        } else {
                            colorFill.WellColor=(Color)NMPreferences.cls_FillColor();
                        }
                    } else {
                        this.colorFill.Enabled=false;
                    }
                } else {
                    // When nothing countable is selected, the whole panel is disabled and the
                    // controls keep their previous values.
                    this.Enabled=false;
                }
            } finally {
                ignoreChange=false;
            }

        }

#endregion

#region Interface Builder Actions

        /// <summary>
        /// Applies the box's new state to every selected graphic its branch links, without the
        /// CanDrawFill test the refresh uses, then calls OnSet so the controls are rebuilt from the
        /// result.
        /// </summary>
        private void checkInheritFill_CheckedChanged(object sender, System.EventArgs e) {
            if(ignoreChange) {
                return;
            }
            NMMap map=GetMap();
            if(map==null) { return; }
            foreach(NMGraphic graphic in map.SelectedGraphics()) {
                if(graphic.Branch().LinkedGraphics().ContainsObject(graphic)) {
                    graphic.PublicSetInheritsFill(checkInheritFill.Checked);
                }
            }
            OnSet();
        }

        private void checkDrawFill_CheckedChanged(object sender, System.EventArgs e) {
            if(ignoreChange) {
                return;
            }
            NMMap map=GetMap();
            if(map==null) { return; }
            foreach(NMGraphic graphic in map.SelectedGraphics()) {
                if(graphic.Branch().LinkedGraphics().ContainsObject(graphic)) {
                    graphic.PublicSetDrawsFill(checkDrawFill.Checked);
                }
            }
            OnSet();
        }

#endregion

#region overridden methods
        /// <summary>
        /// Rebuilds every control from the current selection by calling redoValueSetting; the check
        /// box handlers call it after their edits.
        /// </summary>
        public override void OnSet() {
            redoValueSetting();
        }
#endregion

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphicFillPanel));
            this.checkInheritFill = new System.Windows.Forms.CheckBox();
            this.checkDrawFill = new System.Windows.Forms.CheckBox();
            this.colorFill = new ZendeRel.Controls.ColorWell();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkInheritFill
            // 
            resources.ApplyResources(this.checkInheritFill, "checkInheritFill");
            this.checkInheritFill.Name = "checkInheritFill";
            this.checkInheritFill.UseVisualStyleBackColor = true;
            this.checkInheritFill.CheckedChanged += new System.EventHandler(this.checkInheritFill_CheckedChanged);
            // 
            // checkDrawFill
            // 
            resources.ApplyResources(this.checkDrawFill, "checkDrawFill");
            this.checkDrawFill.Name = "checkDrawFill";
            this.checkDrawFill.UseVisualStyleBackColor = true;
            this.checkDrawFill.CheckedChanged += new System.EventHandler(this.checkDrawFill_CheckedChanged);
            // 
            // colorFill
            // 
            resources.ApplyResources(this.colorFill, "colorFill");
            this.colorFill.MinimumSize = new System.Drawing.Size(15, 15);
            this.colorFill.Name = "colorFill";
            this.colorFill.WellColor = System.Drawing.Color.White;
            this.colorFill.WellColorChanged += new System.EventHandler(this.colorFill_WellColorChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // GraphicFillPanel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.colorFill);
            this.Controls.Add(this.checkDrawFill);
            this.Controls.Add(this.checkInheritFill);
            this.Name = "GraphicFillPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Designer controls
        private System.Windows.Forms.CheckBox checkInheritFill;
        private System.Windows.Forms.CheckBox checkDrawFill;
        private ZendeRel.Controls.ColorWell colorFill;
        private System.Windows.Forms.Label label1;
        #endregion

        /// <summary>
        /// Writes the well's colour, converted to NSColor, to each linked selected graphic; unlike
        /// the check box handlers, it does not call OnSet afterwards.
        /// </summary>
        private void colorFill_WellColorChanged(object sender, EventArgs e) {
            if(ignoreChange) {
                return;
            }
            NMMap map=GetMap();
            if(map==null) { return; }
            foreach(NMGraphic graphic in map.SelectedGraphics()) {
                if(graphic.Branch().LinkedGraphics().ContainsObject(graphic)) {
                    graphic.PublicSetFillColor((NSColor)colorFill.WellColor);
                }
            }
        }
    }
}
