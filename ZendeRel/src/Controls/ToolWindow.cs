/*
 * An Office2007Form kept out of the taskbar whose background follows the shared colour settings.
 * It hides instead of closing when a user, owner or MDI parent closes it. It tracks application
 * activation from WM_ACTIVATEAPP messages in AppActive.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace ZendeRel.Controls
{
	public class ToolWindow : Office2007Form
	{
	 
        private const int WM_ACTIVATEAPP = 0x001C;


		private bool shouldBeVisible;
        private bool appActive = true;

        public ToolWindow()
        {
             this.ShowInTaskbar = false;
        }


        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!DesignMode)
            {
                // The handler is removed in Dispose; otherwise the shared settings object would
                // keep this form alive and keep updating it.
                ControlUserSettings.Instance.ColorSettingsChanged += Instance_ColorSettingsChanged;
                BackColor = ControlUserSettings.Instance.DefaultContainerBackgroundColor;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if(disposing && !DesignMode)
            {
                ControlUserSettings.Instance.ColorSettingsChanged -= Instance_ColorSettingsChanged;
            }
        }

        void Instance_ColorSettingsChanged(object sender, EventArgs e)
        {
            BackColor = ControlUserSettings.Instance.DefaultContainerBackgroundColor;
        }
          
        protected override void WndProc( ref Message m)
        {
            base.WndProc( ref m);
            if (m.Msg == WM_ACTIVATEAPP)
            {
                // WM_ACTIVATEAPP carries a nonzero wParam when the application is being activated
                // and zero when it is deactivated.
                AppActive = m.WParam != IntPtr.Zero;
            }
        }

        public  bool AppActive
        {
            get { return appActive; }
            set
            {
                appActive = value;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Clears any cancel set by base handling or event handlers, so only the cases below
            // decide.
            e.Cancel = false;
            // A modal dialog really closes, so that ShowDialog returns and enables its owner again.
            if (Modal)
                return;
            switch (e.CloseReason)
            {
                // Closes from shutdown, Task Manager and Application.Exit go through so the
                // application can end.
                case CloseReason.WindowsShutDown:
                case CloseReason.TaskManagerClosing:
                case CloseReason.ApplicationExitCall:
                    break;
                case CloseReason.None:
                case CloseReason.UserClosing:
                case CloseReason.MdiFormClosing:
                case CloseReason.FormOwnerClosing:
                    // Detaching the owner and hiding keeps the window alive for reuse;
                    // FormOwnerClosing is cancelled too, so the window outlives its owner.
                    Owner = null;
                    e.Cancel = true;
                    Visible = false; 
                    break;
            }
        }
        protected override void SetVisibleCore(bool value)
        {
            shouldBeVisible = value;
            base.SetVisibleCore(value);
        }
	}
}
