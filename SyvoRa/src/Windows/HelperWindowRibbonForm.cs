/*
 * Provides a ribbon helper window that stays out of the taskbar and hides instead of closing when
 * the user closes it. When AutoHide is on, it also hides while the application is inactive. The
 * visibility callers ask for is kept in shouldBeVisible and reapplied whenever AppActive or
 * AutoHide changes. The form also binds to a UI context, follows its current view and document
 * changes, and lets the context's shortcuts handle keys before normal dialog key processing.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MineTro.GUI;

namespace SyvoRa.Windows {

    public class HelperWindowRibbonForm : Office2007RibbonForm, IUIContextUser {

        /// <summary>
        /// Win32 WM_ACTIVATEAPP message, sent when the application owning this window gains or
        /// loses activation.
        /// </summary>
        private const int WM_ACTIVATEAPP = 28;
        private bool appActive;
        /// <summary>
        /// Last visibility asked for through SetVisibleCore, even while AutoHide keeps the window
        /// hidden.
        /// </summary>
        private bool shouldBeVisible;
        private bool autoHide;

        private IUIContext context;

        public HelperWindowRibbonForm()
            : base() {
            appActive = true;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            // Clearing Context detaches the handlers from the context. Dispose does the same, and
            // whichever assignment runs second returns early because the value is already null.
            this.Disposed += delegate (object sender, EventArgs e) {
                Context = null;
            };
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                Context = null;
            }
        }

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            if (m.Msg == WM_ACTIVATEAPP) {
                // A nonzero WParam means the application is being activated. With AutoHide on,
                // deactivation hides the window, and reactivation shows it again only if
                // shouldBeVisible is true.
                AppActive = m.WParam != IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets or sets the AppActive property to control if this window can be hidden when not active.
        /// </summary>
        public Boolean AppActive {
            get {
                return appActive;
            }
            set {
                appActive = value;
                SetVisibleCore(shouldBeVisible);
            }
        }

        /// <summary>
        /// Show, Hide and Visible all pass through here and update shouldBeVisible. With AutoHide
        /// on, a request to show while the app is inactive is recorded, but the window stays
        /// hidden.
        /// </summary>
        protected override void SetVisibleCore(bool value) {
            shouldBeVisible = value;
            if (AutoHide) {
                value = value && appActive;
            }
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// Gets or sets the auto hide property.
        /// </summary>
        public Boolean AutoHide {
            get {
                return autoHide;
            }
            set {
                if (autoHide == value) {
                    return;
                }
                autoHide = value;
                // Reapplies the requested visibility under the new setting.
                SetVisibleCore(shouldBeVisible);
            }
        }

        /// <summary>
        /// A user close is cancelled and turned into a hide, so the form can be shown again.
        /// Because Visible=false runs through SetVisibleCore, shouldBeVisible becomes false and
        /// reactivation will not reopen the window.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);
            switch (e.CloseReason) {
                case CloseReason.UserClosing:
                    e.Cancel = true;
                    this.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Application shortcuts get the first chance at the key; only keys they do not handle
        /// reach standard dialog key processing.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            if (Context != null && AppShortcut.HandleKey(Context, keyData)) {
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Moves the view and document subscriptions from the old context to the new one; the
        /// equality check prevents subscribing the same handlers twice. Afterwards CurrentView is
        /// resynced and OnDocumentChanged runs, so subclasses refresh for the new context.
        /// </summary>
        public virtual IUIContext Context {
            get {
                return context;
            }
            set {
                if (context == value) {
                    return;
                }
                if (context != null) {
                    context.CurrentViewChanged -= context_CurrentViewChanged;
                    context.DocumentChanged -= context_DocumentChanged;
                }
                context = value;
                if (context != null) {
                    context.CurrentViewChanged += context_CurrentViewChanged;
                    context.DocumentChanged += context_DocumentChanged;
                }
                CurrentView = context != null ? context.CurrentView : null;
                OnDocumentChanged();
            }
        }

        private void context_DocumentChanged(object sender, EventArgs e) {
            OnDocumentChanged();
        }

        private void context_CurrentViewChanged(object sender, EventArgs e) {
            if (context != null) {
                CurrentView = context.CurrentView;
            } else {
                CurrentView = null;
            }
        }

        private NovaView currentView;

        public virtual NovaView CurrentView {
            get {
                return currentView;
            }
            set {
                if (currentView == value) {
                    return;
                }
                currentView = value;
                OnCurrentViewChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hook for subclasses, called on each document change of the context and after every
        /// context switch.
        /// </summary>
        protected virtual void OnDocumentChanged() {
        }

        protected virtual void OnCurrentViewChanged(EventArgs e) {
            if (CurrentViewChanged != null) {
                CurrentViewChanged(this, e);
            }
        }

        public event EventHandler CurrentViewChanged;
    }

}
