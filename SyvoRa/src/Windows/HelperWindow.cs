/*
 * Base form for tool windows that stay out of the taskbar, can hide while the application is
 * inactive, and pass keystrokes to application shortcuts. WndProc tracks activation in AppActive.
 * SetVisibleCore records the requested visibility and, with AutoHide on, shows the window only
 * while the application is active, so changing AppActive or AutoHide reapplies the recorded
 * request. The Context property moves event subscriptions to a new IUIContext, mirrors its current
 * view into CurrentView and calls the OnDocumentChanged hook.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MineTro.Datas;
using MineTro.GUI;

namespace SyvoRa.Windows
{
    /// <summary>
    /// Changes visibility when app is hidden.
    /// Does not activate as app activated.
    /// </summary>
    public class HelperWindow : Office2007Form, IUIContextUser
    {
        public HelperWindow()
        {
            // Clearing Context on disposal unhooks the window's handlers from the context's
            // events.
            Disposed += delegate { Context = null; };
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                Context = null;
        }
        #region WndProc
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_ACTIVATEAPP)
            {
                // WM_ACTIVATEAPP carries a nonzero WParam when the application is activated and
                // zero when it is deactivated.
                AppActive = (m.WParam != IntPtr.Zero);
            }
        }
        bool appActive = true;
        public bool AppActive
        {
            get
            {
                return appActive;
            }
            set
            {
                appActive = value;
                // Reapplies the requested visibility so AutoHide takes effect straight away.
                SetVisibleCore(shouldBeVisible);
            }
        }
        const int WM_ACTIVATEAPP = 0x001C;
        #endregion WndProc
        #region SetVisibleCore
        /// <summary>
        /// Last visibility requested by callers, kept apart from actual visibility so it can be
        /// restored on activation or when AutoHide is turned off.
        /// </summary>
        bool shouldBeVisible = false;
        protected override void SetVisibleCore(bool value)
        {
            shouldBeVisible = value;
            // Example: with AutoHide on, a Show while the app is inactive stores true but passes
            // false on. Activation then sets AppActive true, whose setter calls this again with
            // true, and the window appears.
            if (AutoHide)
            {
                value = value && appActive;
            }
            base.SetVisibleCore(value);
        }
        bool autoHide = false;
        public bool AutoHide
        {
            get
            {
                return autoHide;
            }
            set
            {
                if (autoHide == value) return;
                autoHide = value;
                SetVisibleCore(shouldBeVisible);
            }
        }
        #endregion SetVisibleCore
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            switch (e.CloseReason)
            {
                case CloseReason.UserClosing:
                    // A user close only hides the window so the same instance can be shown again;
                    // other close reasons proceed normally.
                    e.Cancel = true;
                    Visible = false;
                    break;
            }
        }
        /// <summary>
        /// AppShortcut for HelperWindow's
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Application shortcuts get the key first, and normal dialog key handling runs only if
            // none handles it.
            if (Context != null &&
                AppShortcut.HandleKey(Context, keyData))
                return true;
            return base.ProcessDialogKey(keyData);
        }
        #region Context
        IUIContext context;
        /// <summary>
        /// May be null.
        /// </summary>
        public virtual IUIContext Context
        {
            get
            {
                return context;
            }
            set
            {
                if (context == value)
                    return;
                // Handlers leave the old context before joining the new one, so a replaced context
                // no longer calls into this window.
                if (context != null)
                {
                    context.CurrentViewChanged -= context_CurrentViewChanged;
                    context.DocumentChanged -= context_DocumentChanged;
                }

                context = value;
                
                if (context != null)
                {
                    context.CurrentViewChanged += context_CurrentViewChanged;
                    context.DocumentChanged +=context_DocumentChanged;
                }
                // CurrentViewChanged is raised only if the view actually differs.
                CurrentView = (context == null) ? null : 
                    context.CurrentView;
                OnDocumentChanged();
            }
        }

        void context_DocumentChanged(object sender, EventArgs e)
        {
            OnDocumentChanged();
        }

        void context_CurrentViewChanged(object sender, EventArgs e)
        {
            if (context != null)
            {
                CurrentView = context.CurrentView;
            }
            else
            {
                CurrentView = null;
            }
        }
        NovaView currentView;
        /// <summary>
        /// below "Current" may be different from corresponding value in Context.
        /// This is so that we can set all windows to same value without progagating things.
        /// </summary>
        public virtual NovaView CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                if (currentView == value)
                    return;
                currentView = value;
                OnCurrentViewChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Empty hook for subclasses, called when Context changes or the context reports a document
        /// change.
        /// </summary>
        protected virtual void OnDocumentChanged()
        {
        }
        protected virtual void OnCurrentViewChanged(EventArgs e)
        {
            if (CurrentViewChanged != null)
                CurrentViewChanged(this, e);
        }
        public event EventHandler CurrentViewChanged;
        #endregion Context

    }
}
