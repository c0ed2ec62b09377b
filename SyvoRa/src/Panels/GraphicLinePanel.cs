/*
 * Property panel that shows and edits the stroke of the map's selected graphics: line drawing,
 * color inheritance, custom color, style and width. OnSet scans the selection and fills every
 * control, with ignoreChange raised so the controls' change events do not write back. Each handler
 * applies its control's value to the matching selected graphics. The two checkbox handlers call
 * OnSet afterwards, because toggling them changes what the other controls enable and show.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using GNUstep.Foundation;
using GNUstep.AppKit;
using MineTro;
using MineTro.GUI;
using MineTro.Datas;

namespace SyvoRa.Panels {
  public class GraphicLinePanel : BasePanel {
    private System.ComponentModel.IContainer components;
    private CheckBox checkInheritLineColor;
    private ZendeRel.Controls.ColorWell colorLine;
    private CheckBox checkDrawLine;
    private Label label1;
    private Label label2;
    private MineTro.GUI.LineDropBox lineStyleBox;
    private Label label3;
    private MineTro.GUI.TrackText trackLineWidth;
    private SelectedLinkLineColorControl selectedLinkLineColorControl1;
    /// <summary>
    /// True while OnSet fills the controls; every change handler returns at once while it is set.
    /// </summary>
    private bool ignoreChange = false;

    /// <summary> 
    /// 使用されているすべてのリソースをクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region コンポーネント デザイナで生成されたコード

    /// <summary> 
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphicLinePanel));
      this.checkInheritLineColor = new System.Windows.Forms.CheckBox();
      this.colorLine = new ZendeRel.Controls.ColorWell();
      this.checkDrawLine = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.lineStyleBox = new MineTro.GUI.LineDropBox();
      this.label3 = new System.Windows.Forms.Label();
      this.trackLineWidth = new MineTro.GUI.TrackText();
      this.selectedLinkLineColorControl1 = new SyvoRa.Panels.SelectedLinkLineColorControl();
      this.SuspendLayout();
      // 
      // checkInheritLineColor
      // 
      resources.ApplyResources(this.checkInheritLineColor, "checkInheritLineColor");
      this.checkInheritLineColor.Name = "checkInheritLineColor";
      this.checkInheritLineColor.UseVisualStyleBackColor = true;
      this.checkInheritLineColor.CheckedChanged += new System.EventHandler(this.checkInheritLineColor_CheckedChanged);
      // 
      // colorLine
      // 
      resources.ApplyResources(this.colorLine, "colorLine");
      this.colorLine.MinimumSize = new System.Drawing.Size(15, 15);
      this.colorLine.Name = "colorLine";
      this.colorLine.WellColor = System.Drawing.Color.White;
      this.colorLine.WellColorChanged += new System.EventHandler(this.colorLine_WellColorChanged);
      // 
      // checkDrawLine
      // 
      resources.ApplyResources(this.checkDrawLine, "checkDrawLine");
      this.checkDrawLine.Name = "checkDrawLine";
      this.checkDrawLine.UseVisualStyleBackColor = true;
      this.checkDrawLine.CheckedChanged += new System.EventHandler(this.checkDrawLine_CheckedChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // lineStyleBox
      // 
      this.lineStyleBox.BackColor = System.Drawing.SystemColors.Window;
      resources.ApplyResources(this.lineStyleBox, "lineStyleBox");
      this.lineStyleBox.Name = "lineStyleBox";
      this.lineStyleBox.ResizeDropPanel = true;
      this.lineStyleBox.SelectedLine = MineTro.GUI.NM_LINE.ONE_LINE;
      this.lineStyleBox.ValueChanged += new System.EventHandler(this.lineStyleBox_ValueChanged);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // trackLineWidth
      // 
      resources.ApplyResources(this.trackLineWidth, "trackLineWidth");
      this.trackLineWidth.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
      this.trackLineWidth.MaxMarkers = 11;
      this.trackLineWidth.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
      this.trackLineWidth.Name = "trackLineWidth";
      this.trackLineWidth.Precision = 1;
      this.trackLineWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
      this.trackLineWidth.ValueChanged += new System.EventHandler(this.trackLineWidth_ValueChanged);
      // 
      // selectedLinkLineColorControl1
      // 
      resources.ApplyResources(this.selectedLinkLineColorControl1, "selectedLinkLineColorControl1");
      this.selectedLinkLineColorControl1.BackColor = System.Drawing.Color.Transparent;
      this.selectedLinkLineColorControl1.ColorSetting = SyvoRa.Panels.LinkLineColorControl.LinkLineColorSetting.StartColor;
      this.selectedLinkLineColorControl1.Context = null;
      this.selectedLinkLineColorControl1.CustomColor = System.Drawing.Color.White;
      this.selectedLinkLineColorControl1.Name = "selectedLinkLineColorControl1";
      // 
      // GraphicLinePanel
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.selectedLinkLineColorControl1);
      this.Controls.Add(this.trackLineWidth);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.lineStyleBox);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.checkDrawLine);
      this.Controls.Add(this.colorLine);
      this.Controls.Add(this.checkInheritLineColor);
      this.Name = "GraphicLinePanel";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion



    /// <summary>
    /// Context is handed to the link-line color control after InitializeComponent, because the
    /// designer code sets it to null.
    /// </summary>
    public GraphicLinePanel(IUIContext context)
      : base(context) {
      InitializeComponent();

      selectedLinkLineColorControl1.Context = context;
    }


    public override void OnSet() {
      // Cleared in the finally block, so an exception during the scan cannot leave the handlers
      // muted.
      ignoreChange = true;

      try {
        // drawableExist and graphicExist are always set together, by the same statement.
        bool drawableExist = false;
        bool graphicExist = false;
        bool allDrawsStroke = true;
        bool allNotDrawsStroke = true;
        bool allInherits = true;
        bool allNotInherits = true;
        bool someCustomed = false;
        bool sameColor = true;
        NSColor color = null;

        float commonStrokeWidth = -1f;
        bool sameStrokeWidth = true;

        int commonStrokeStyle = -1;
        bool sameStrokeStyle = true;

        bool linkLineExists = false;

        // With no map or no selection an empty array is scanned, which disables the check boxes,
        // the color well and the width track.
        NMMap m = GetMap();
        NSArray graphics = m == null ? null : m.SelectedGraphics();
        if (graphics == null) {
          graphics = new NSArray();
          graphics.Init();
        }

        foreach (NMGraphic g in graphics) {
          // Only branch-linked graphics and link lines count. Link lines feed only the style and
          // width checks; the draw, inherit and color tallies skip them.
          if (!(g.Branch().LinkedGraphics().ContainsObject(g) || g is NMLinkLine)) {
            continue;
          }

          if (!linkLineExists && g is NMLinkLine) {
            linkLineExists = true;
          }

          // A link line is recorded before this test, so one that cannot draw a stroke still
          // enables the width track.
          if (!g.CanDrawStroke()) {
            continue;
          }

          if (!(g is NMLinkLine)) {
            graphicExist = drawableExist = true;
            if (g.DrawsStroke()) {
              allNotDrawsStroke = false;
            } else {
              allDrawsStroke = false;
            }

            if (g.InheritsStroke()) {
              allNotInherits = false;
            } else {
              allInherits = false;
            }

            // Color only matters for graphics that draw their stroke; someCustomed marks any such
            // graphic that does not inherit its stroke.
            if (g.DrawsStroke()) {
              if (!g.InheritsStroke()) {
                someCustomed = true;
              }
              if (color == null) {
                color = g.InheritedStrokeColor();
              } else if (!(color.IsEqual(g.InheritedStrokeColor()))) {
                sameColor = false;
              }
            }
          }

          // -1 means "not yet seen" (0 is the solid line), so the first style becomes the
          // reference. With no graphic seen, the style box is disabled.
          if (commonStrokeStyle == -1) {
            commonStrokeStyle = g.StrokeStyle();
          } else if (commonStrokeStyle != g.StrokeStyle()) {
            sameStrokeStyle = false;
          }

          // Uses the same sentinel as the style: the first width becomes the reference, and any
          // different width clears sameStrokeWidth.
          if (commonStrokeWidth == -1.0f) {
            commonStrokeWidth = g.StrokeWidth();
          } else if (commonStrokeWidth != g.StrokeWidth()) {
            sameStrokeWidth = false;
          }
        }

        checkDrawLine.Enabled = drawableExist && graphicExist;
        checkInheritLineColor.Enabled = drawableExist && graphicExist;
        // Shows three states: all inheriting checks the box, none unchecks it, and a mix shows
        // Indeterminate. For example, one inheriting and one custom graphic clear both allInherits
        // and allNotInherits.
        if (drawableExist) {
          if (allInherits) {
            checkInheritLineColor.Checked = true;
          } else if (allNotInherits) {
            checkInheritLineColor.Checked = false;
          } else {
            checkInheritLineColor.CheckState = System.Windows.Forms.CheckState.Indeterminate;
          }

          // The color well is editable only if some drawn stroke is custom; mixed colors fall back
          // to the preference line color.
          if (someCustomed) {
            colorLine.Enabled = true;
            if (sameColor) {
              colorLine.WellColor = (Color)color;
            } else {
              colorLine.WellColor = (Color)NMPreferences.cls_LineColor();
            }
          } else {
            colorLine.Enabled = false;
          }
        } else {
          colorLine.Enabled = false;
        }
        if (graphicExist || linkLineExists) {
          trackLineWidth.Enabled = true;

          if (graphicExist) {
            if (allDrawsStroke) {
              checkDrawLine.Checked = true;
            } else if (allNotDrawsStroke) {
              checkDrawLine.Checked = false;
            } else {
              checkDrawLine.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            }
          }

          // Mixed widths, or no width recorded, show the preference line width.
          if (sameStrokeWidth && commonStrokeWidth != -1.0f) {
            trackLineWidth.Value = (decimal)commonStrokeWidth;
          } else {
            trackLineWidth.Value = (decimal)NMPreferences.cls_LineWidth();
          }

          // Mixed styles show the single line.
          if (commonStrokeStyle != -1) {
            lineStyleBox.Enabled = true;
            if (sameStrokeStyle) {
              lineStyleBox.SelectedLine = (NM_LINE)commonStrokeStyle;
            } else {
              lineStyleBox.SelectedLine = NM_LINE.ONE_LINE;
            }
          } else {
            lineStyleBox.Enabled = false;
          }
        } else {
          trackLineWidth.Enabled = false;
        }
      } finally {
        ignoreChange = false;
      }
    }

    /// <summary>
    /// Only branch-linked graphics take the flag; link lines are left unchanged. OnSet then
    /// refreshes the panel, which can enable or disable the color well.
    /// </summary>
    private void checkInheritLineColor_CheckedChanged(object sender, EventArgs e) {
      if (ignoreChange) {
        return;
      }

      NMMap m = GetMap();
      if (m == null) {
        return;
      }

      foreach (NMGraphic g in m.SelectedGraphics()) {
        if (g.Branch().LinkedGraphics().ContainsObject(g)) {
          g.PublicSetInheritsStroke(checkInheritLineColor.Checked);
        }
      }

      OnSet();
    }

    private void checkDrawLine_CheckedChanged(object sender, EventArgs e) {
      if (ignoreChange) {
        return;
      }

      NMMap m = GetMap();
      if (m == null) {
        return;
      }

      foreach (NMGraphic g in m.SelectedGraphics()) {
        if (g.Branch().LinkedGraphics().ContainsObject(g)) {
          g.PublicSetDrawsStroke(checkDrawLine.Checked);
        }
      }

      OnSet();
    }

    /// <summary>
    /// Applies the well's color, converted to NSColor, to branch-linked graphics only. The panel is
    /// not refreshed afterwards.
    /// </summary>
    private void colorLine_WellColorChanged(object sender, EventArgs e) {
      if (ignoreChange) {
        return;
      }

      NMMap m = GetMap();
      if (m == null) {
        return;
      }

      foreach (NMGraphic g in m.SelectedGraphics()) {
        if (g.Branch().LinkedGraphics().ContainsObject(g)) {
          g.PublicSetStrokeColor((NSColor)colorLine.WellColor);
        }
      }
    }

    /// <summary>
    /// Unlike the check boxes, style and width also apply to selected link lines, which matches how
    /// OnSet counts them.
    /// </summary>
    private void lineStyleBox_ValueChanged(object sender, EventArgs e) {
      if (ignoreChange) {
        return;
      }

      NMMap m = GetMap();
      if (m == null) {
        return;
      }

      foreach (NMGraphic g in m.SelectedGraphics()) {
        if (g.Branch().LinkedGraphics().ContainsObject(g) || g is NMLinkLine) {
          g.PublicSetStrokeStyle((int)lineStyleBox.SelectedLine);
        }
      }
    }

    private void trackLineWidth_ValueChanged(object sender, EventArgs e) {
      if (ignoreChange) {
        return;
      }

      NMMap m = GetMap();
      if (m == null) {
        return;
      }

      foreach (NMGraphic g in m.SelectedGraphics()) {
        if (g.Branch().LinkedGraphics().ContainsObject(g) || g is NMLinkLine) {
          g.PublicSetStrokeWidth((float)trackLineWidth.Value);
        }
      }
    }
  }
}
