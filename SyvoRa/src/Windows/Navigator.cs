/*
 * A tool window hosting a NavigatorView that fills its client area; it is sized to the view's
 * initial size and kept off the taskbar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;

using GNUstep.Foundation;
using GNUstep.AppKit;
using MineTro.GUI;

namespace SyvoRa.Windows {
  [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
  public class Navigator : HelperWindow {
    private NavigatorView view = null;

    public Navigator() {
      view = new NavigatorView();

      this.ShowInTaskbar = false;
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.ClientSize = view.Size;

      this.Text = MsgStr.Navigator;
      view.Dock = DockStyle.Fill;

      view.Parent = this;
    }
    /// <summary>
    /// Passes each change of the helper window's current view on to the NavigatorView, so the
    /// navigator follows the active view.
    /// </summary>
    protected override void OnCurrentViewChanged(EventArgs e) {
      base.OnCurrentViewChanged(e);

      view.View = this.CurrentView;
    }
  }
}
