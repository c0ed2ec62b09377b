/*
 * Creates on demand, and reuses, one helper form of type T for a document window, recreating it
 * once it has been disposed. GetValidForm sets the form's owner and context, hooks its Activated,
 * VisibleChanged and Disposed events, and attaches a FormSnapper that ties the form's position to
 * the owner. The Visible property shows or hides the form through GetValidForm, and the hooked
 * events are raised again as this object's own Activated and VisibleChanged events.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa.Panels {
    public class HelperWindowCommand<T> where T : System.Windows.Forms.Form, new() {

        /// <summary>
        /// Null until first needed, and replaced whenever it has been disposed.
        /// </summary>
        private T form;

        DocumentForm owner;
        public HelperWindowCommand(DocumentForm df) {
            owner = df;
        }
        // this method should: 
        // always return a valid form (even if the previous form was disposed)
        // set the owner of the form
        // hook up the shutdown and visibility events
        public T GetValidForm() {
            if (form == null || form.IsDisposed) {
                form = new T();
                form.Owner = owner;
                if (form is IUIContextUser) {
                    ((IUIContextUser)form).Context = owner;
                }
                // Disposal goes to the same handler as visibility changes, so a closed form also
                // raises VisibleChanged and brings the owner forward.
                form.Disposed += new EventHandler(form_VisibleChanged);
                form.VisibleChanged += new EventHandler(form_VisibleChanged);

                form.Activated += new EventHandler(form_Activated);

                // Each new form gets a fresh snapper, and the one bound to the old form is
                // disposed first.
                if (snapper != null) {
                    snapper.Dispose();
                }
                snapper = new ZendeRel.Controls.FormSnapper(owner, form);

                if (form is ZendeRel.Controls.OrientableToolForm) {
                    ((ZendeRel.Controls.OrientableToolForm)(object)form).Moving += new EventHandler<ZendeRel.Controls.MovingEventArgs>(HelperWindowCommand_Moving);
                }
                snapper.AutoSnapping = true;
            }
            return form;
        }

        ZendeRel.Controls.FormSnapper snapper;


        void form_Activated(object sender, EventArgs e) {
            OnActivated();
            // keep the owner anchored at the front
            if (owner != null) {
                MineTro.Utils.Win32.User32.SetWindowPos(owner.Handle, 0, 0, 0, 0, 0, 19u);
                DocumentForm.ActiveDocumentForm = owner;
            }
        }

     

        /// <summary>
        /// The point is passed by reference so the snapper can adjust the moving form's position
        /// before it is written back to the event args.
        /// </summary>
        void HelperWindowCommand_Moving(object sender, ZendeRel.Controls.MovingEventArgs e) {
            System.Drawing.Point p = e.Point;
            snapper.OnSlaveMoving(ref p);
            e.Point=p;
        }


        void form_VisibleChanged(object sender, EventArgs e) {
            OnVisibleChanged();
            owner.BringToFront();
        }

        public DocumentForm Owner {
            get { return owner; }
        }


        public virtual bool Visible {
            get {
                if (form == null) { return false; } return form.Visible;
            }
            set {
                // Returning when the value is unchanged also ensures form is not null in the hide
                // branch, because Visible reads false while no form exists.
                if (Visible == value) { return; }
                if (value) {
                    Form f = GetValidForm();
                    f.Visible = true;
                    if (f.WindowState == FormWindowState.Minimized) { f.WindowState = FormWindowState.Normal; }
                    f.BringToFront();
                } else {
                    // The owner is activated before hiding, provided it still exists, so focus
                    // goes to it as the helper disappears.
                    if (form.Owner != null && !form.Owner.IsDisposed) {
                        form.Owner.Activate();
                    }
                    form.Visible = false;
                }
            }
        }

        public event EventHandler Activated;
        protected virtual void OnActivated() {
            if (Activated != null) { Activated(this, EventArgs.Empty); }
        }
        public event EventHandler VisibleChanged;
        protected virtual void OnVisibleChanged() {
            if (VisibleChanged != null) { VisibleChanged(this, EventArgs.Empty); }
            // Re-snaps after every show, hide or disposal; snapper is set in GetValidForm before
            // the handlers that lead here are hooked, so it is not null here.
            snapper.AutoSnap();
        }
        

    }
}
