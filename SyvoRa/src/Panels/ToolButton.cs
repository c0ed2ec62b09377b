/*
 * A 32x32 tool-palette button that adds a tag badge on top of ButtonXBase's painting. Setting
 * ButtonTag repaints and raises ButtonTagChanged only when the value changes. OnPaint then draws a
 * 16x16 badge at (2,2) for the One and Infinite tags.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using MineTro.Datas;
using MineTro.GUI;
using MineTro.EditActions;
using MineTro.GUI.EditViewStates;

namespace SyvoRa.Panels {
  public class ToolButton : ButtonXBase {
    #region Variable
    private ToolButtonTag buttonTag = ToolButtonTag.None;
    #endregion

    protected override Size DefaultSize {
      get {
        return new Size(32, 32);
      }
    }

    [
    DefaultValue( ToolButtonTag.None )
    ]
    public ToolButtonTag ButtonTag {
      get { 
        return buttonTag;
      }

      set {
        if (buttonTag == value) { 
          return; 
        }

        buttonTag = value;
        Invalidate();
        OnButtonTagChanged( EventArgs.Empty );
      }
    }

    protected virtual void OnButtonTagChanged(EventArgs e) {
      if (this.ButtonTagChanged != null) {
        this.ButtonTagChanged(this, e);
      }
    }

    public event EventHandler ButtonTagChanged;

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      
      Rectangle source = new Rectangle(new Point(0, 0), new Size(16, 16));
      Rectangle target = source;
      target.Location = new Point(2, 2);

      // Other tags, including None, draw no badge. The badge is painted after the base overlays,
      // so it lies over them.
      switch(this.ButtonTag) {
      case ToolButtonTag.One:
        e.Graphics.DrawImage(
          UIImages.toolPalette1, target, source, GraphicsUnit.Pixel);
        break;
      case ToolButtonTag.Infinite:
        e.Graphics.DrawImage(
          UIImages.toolPaletteInfinite, target, source, GraphicsUnit.Pixel);
        break;
      }
    }
  }
}
