using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MineTro.Utils;

namespace ZendeRel.Controls
{
    /// <summary>A control shown as a popup, and the control it was opened from.</summary>
    public class PopupInfo
    {
        bool popping;

        public PopupInfo(Control popup, Control owner)
        {
            if (popup == null)
                throw new ArgumentNullException("popup");
            Popup = popup;
            Owner = owner;
        }

        public Control Popup { get; private set; }

        public Control Owner { get; private set; }

        /// <summary>True while the popup is open.</summary>
        public bool Popping
        {
            get { return popping; }
            internal set
            {
                if (popping == value)
                    return;
                popping = value;
                if (PoppingChanged != null)
                    PoppingChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler PoppingChanged;
    }

    /// <summary>
    /// Keeps the open popups as a stack. Opening a popup closes those that do not hold its
    /// owner; a popup closes on Esc, on Popdown of any control inside it, when another window
    /// of the application is activated, and with all others when the application is
    /// deactivated, and when the mouse is pressed outside of them.
    /// </summary>
    public class PopupManager : IMessageFilter
    {
        readonly List<PopupInfo> open = new List<PopupInfo>();
        bool appActive = true;

        public PopupManager()
        {
            Application.AddMessageFilter(this);
        }

        public static PopupManager Shared
        {
            get { return Singleton<PopupManager>.Instance; }
        }

        /// <summary>
        /// A mouse press outside every open popup closes them, unless it is on the control a
        /// popup was opened from, which then decides itself, or in a window that is no form (the
        /// list of a combo box or a menu opened from a control in the popup).
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MBUTTONDOWN = 0x207, WM_NCLBUTTONDOWN = 0xA1;
            if (open.Count > 0 && (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN || m.Msg == WM_NCLBUTTONDOWN))
            {
                Control target = Control.FromChildHandle(m.HWnd), top = target;
                while (top != null && top.Parent != null)
                    top = top.Parent;
                if (IndexOf(target) < 0 && !open.Exists(i => i.Owner == target) && (top == null || top is Form))
                    Close(0);
            }
            return false;
        }

        /// <summary>Whether one of the application's windows is active. False closes every popup.</summary>
        public bool AppActive
        {
            get { return appActive; }
            set
            {
                if (appActive == value)
                    return;
                appActive = value;
                if (!value)
                    Close(0);
                if (AppActiveChanged != null)
                    AppActiveChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler AppActiveChanged;

        public void ShowPopup(PopupInfo info)
        {
            int i = IndexOf(info.Popup);
            if (i >= 0)
                Close(i);
            // Popups that do not hold the owner are closed, so a popup opened from another
            // popup keeps its parents open.
            Close(IndexOf(info.Owner) + 1);
            Form host = info.Popup as Form ?? HostOf(info.Popup);
            open.Add(info);
            AppActive = true;
            Form ownerForm = info.Owner == null ? null : info.Owner.FindForm();
            if (ownerForm != null)
            {
                if (host.Owner == null)
                    host.Owner = ownerForm;
                ownerForm.Activated -= owner_Activated;
                ownerForm.Activated += owner_Activated;
            }
            host.Deactivate -= host_Deactivate;
            host.Deactivate += host_Deactivate;
            host.Show();
            // A popup shown again keeps its place in the stack; it must come above its owner.
            host.BringToFront();
            info.Popping = true;
        }

        /// <summary>Closes the popup that holds control, and every popup opened above it.</summary>
        public void Popdown(Control control)
        {
            int i = IndexOf(control);
            if (i >= 0)
                Close(i);
        }

        /// <summary>A control that is not a form is shown inside a PopupControl at its location.</summary>
        static Form HostOf(Control popup)
        {
            PopupControl host = popup.Parent as PopupControl;
            if (host == null)
            {
                Point location = popup.Location;
                host = new PopupControl(popup);
                host.Location = location;
            }
            host.ClientSize = popup.Size;
            popup.Location = Point.Empty;
            return host;
        }

        static Form FormOf(Control popup)
        {
            return popup as Form ?? popup.FindForm();
        }

        /// <summary>The lowest open popup that holds control, or -1.</summary>
        int IndexOf(Control control)
        {
            for (int i = 0; control != null && i < open.Count; i++)
            {
                Form f = FormOf(open[i].Popup);
                if (control == open[i].Popup || open[i].Popup.Contains(control) || f == control || (f != null && f.Contains(control)))
                    return i;
            }
            return -1;
        }

        void Close(int index)
        {
            while (open.Count > index)
            {
                PopupInfo info = open[open.Count - 1];
                open.RemoveAt(open.Count - 1);
                Form f = FormOf(info.Popup);
                if (f != null)
                {
                    f.Deactivate -= host_Deactivate;
                    f.Hide();
                }
                info.Popping = false;
            }
        }

        void host_Deactivate(object sender, EventArgs e)
        {
            Form host = (Form)sender;
            if (host.IsHandleCreated)
                host.BeginInvoke(new MethodInvoker(CheckActive));
        }

        void owner_Activated(object sender, EventArgs e)
        {
            AppActive = true;
        }

        /// <summary>Runs once activation has settled after a popup lost it.</summary>
        void CheckActive()
        {
            Form active = Form.ActiveForm;
            if (active != null && IndexOf(active) >= 0)
                return;
            Close(0);
            AppActive = active != null;
        }
    }

    /// <summary>
    /// A borderless window that shows a control as a popup, placed on a side of an item or at a
    /// point, and unfolded in the AnimationDirection.
    /// </summary>
    public class PopupControl : Form
    {
        const int AnimationSteps = 6;
        Timer animation;
        int step;

        public PopupControl()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        public PopupControl(Control content)
            : this()
        {
            ClientSize = content.Size;
            content.Location = Point.Empty;
            Controls.Add(content);
        }

        public PopupSide PopupSide { get; set; }

        public AnimationDirection AnimationDirection { get; set; }

        /// <summary>Opens beside rect, given in owner's client coordinates.</summary>
        public void Popup(Control owner, Rectangle rect)
        {
            PopupAt(owner, owner.RectangleToScreen(rect));
        }

        /// <summary>Opens at a point on the screen.</summary>
        public void Popup(Control owner, Point screen)
        {
            PopupAt(owner, new Rectangle(screen, Size.Empty));
        }

        void PopupAt(Control owner, Rectangle screenItem)
        {
            Location = GetPopupLocation(screenItem, PopupSide, Size, Screen.FromRectangle(screenItem).WorkingArea);
            PopupManager.Shared.ShowPopup(new PopupInfo(this, owner));
        }

        /// <summary>
        /// Where a popup of the given size goes on the side of the item; it moves to the other
        /// side where it does not fit, and stays inside the working area.
        /// </summary>
        public static Point GetPopupLocation(Rectangle screenItem, PopupSide side, Size size, Rectangle workingArea)
        {
            Point p;
            switch (side)
            {
                case PopupSide.Right:
                    p = new Point(screenItem.Right, screenItem.Top);
                    if (p.X + size.Width > workingArea.Right)
                        p.X = screenItem.Left - size.Width;
                    break;
                case PopupSide.Topleft:
                    p = screenItem.Location;
                    if (p.X + size.Width > workingArea.Right)
                        p.X -= size.Width;
                    if (p.Y + size.Height > workingArea.Bottom)
                        p.Y -= size.Height;
                    break;
                default:
                    p = new Point(screenItem.Left, screenItem.Bottom);
                    if (p.Y + size.Height > workingArea.Bottom)
                        p.Y = screenItem.Top - size.Height;
                    break;
            }
            p.X = Math.Max(workingArea.Left, Math.Min(p.X, workingArea.Right - size.Width));
            p.Y = Math.Max(workingArea.Top, Math.Min(p.Y, workingArea.Bottom - size.Height));
            return p;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                PopupManager.Shared.Popdown(this);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing by the user only takes the popup down; it stays to be shown again.
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                PopupManager.Shared.Popdown(this);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && AnimationDirection != AnimationDirection.None && animation == null)
            {
                step = 1;
                Region = new Region(Unfolded());
                animation = new Timer();
                animation.Interval = 15;
                animation.Tick += animation_Tick;
                animation.Start();
            }
        }

        void animation_Tick(object sender, EventArgs e)
        {
            if (++step < AnimationSteps && Visible)
            {
                Region = new Region(Unfolded());
                return;
            }
            animation.Dispose();
            animation = null;
            Region = null;
        }

        /// <summary>The part shown at the current animation step.</summary>
        Rectangle Unfolded()
        {
            Size s = Size;
            int h = s.Height * step / AnimationSteps;
            if (AnimationDirection == AnimationDirection.Skidingup)
                return new Rectangle(0, s.Height - h, s.Width, h);
            // The first half of the steps unfolds the top row from the left, the rest goes down.
            int half = AnimationSteps / 2;
            if (step <= half)
                return new Rectangle(0, 0, s.Width * step / half, Math.Max(1, s.Height / AnimationSteps));
            return new Rectangle(0, 0, s.Width, h);
        }
    }
}
