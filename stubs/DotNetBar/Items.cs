// Stand-in for DevComponents DotNetBar's items (BaseItem, ButtonItem and the rest): components shown by item views and menus.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    internal interface IItemOwner
    {
        /// <summary>change: 1 added, -1 removed, 0 an item's look changed.</summary>
        void OnItems(BaseItem item, int change);
    }

    public class SubItemsCollection : CollectionBase
    {
        private readonly IItemOwner owner;
        internal SubItemsCollection(IItemOwner owner) { this.owner = owner; }

        public BaseItem this[int index] { get { return (BaseItem)List[index]; } }
        public int Add(BaseItem item) { return List.Add(item); }
        public void AddRange(BaseItem[] items) { foreach (BaseItem item in items) List.Add(item); }
        public void Insert(int index, BaseItem item) { List.Insert(index, item); }
        public void Remove(BaseItem item) { List.Remove(item); }
        public int IndexOf(BaseItem item) { return List.IndexOf(item); }
        internal bool Contains(BaseItem item) { return List.Contains(item); }

        protected override void OnInsertComplete(int index, object value)
        {
            ((BaseItem)value).owner = owner;
            owner.OnItems((BaseItem)value, 1);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            BaseItem item = (BaseItem)value;
            if (item.owner == owner) item.owner = null;
            owner.OnItems(item, -1);
        }

        protected override void OnClear()
        {
            foreach (BaseItem item in List)
                if (item.owner == owner) item.owner = null;
        }

        protected override void OnClearComplete() { owner.OnItems(null, -1); }
    }

    public class ShortcutsCollection : CollectionBase
    {
        public int Add(eShortcut shortcut) { return List.Add(shortcut); }
        internal eShortcut this[int index] { get { return (eShortcut)List[index]; } }

        internal bool Has(Keys keys)
        {
            foreach (eShortcut s in List)
                if (ToKeys(s) == keys) return true;
            return false;
        }

        /// <summary>Reads the keys off the value's name: CtrlShiftS is Control+Shift+S.</summary>
        internal static Keys ToKeys(eShortcut shortcut)
        {
            string n = shortcut.ToString();
            Keys k = Keys.None;
            if (n.StartsWith("Ctrl")) { k |= Keys.Control; n = n.Substring(4); }
            if (n.StartsWith("Shift")) { k |= Keys.Shift; n = n.Substring(5); }
            return k | (n == "Del" ? Keys.Delete : n == "Ins" ? Keys.Insert : (Keys)Enum.Parse(typeof(Keys), n));
        }

        /// <summary>The item whose shortcut is these keys, searched through the items of the controls under root.</summary>
        internal static ButtonItem Find(Control root, Keys keys)
        {
            IList items = root is ItemControl ? ((ItemControl)root).Items : root is Bar ? ((Bar)root).Items : null;
            ButtonItem found = items == null ? null : Find(items, keys);
            foreach (Control c in root.Controls)
                if (found == null) found = Find(c, keys);
            return found;
        }

        private static ButtonItem Find(IList items, Keys keys)
        {
            foreach (BaseItem item in items)
            {
                ButtonItem b = item as ButtonItem;
                if (b != null && b.Enabled && b.Shortcuts.Has(keys)) return b;
                b = Find(item.SubItems, keys);
                if (b != null) return b;
            }
            return null;
        }
    }

    public class BaseItem : Component, IItemOwner
    {
        private string text = "";
        private bool enabled = true, expanded;
        private readonly SubItemsCollection subItems;
        private Control view;
        internal IItemOwner owner;
        internal string tip;
        internal bool inMenu;

        public BaseItem() { subItems = new SubItemsCollection(this); }

        public string Name { get; set; }
        public string GlobalName { get; set; }
        public object Tag { get; set; }
        public bool BeginGroup { get; set; }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public SubItemsCollection SubItems { get { return subItems; } }
        public event EventHandler Click;
        public event EventHandler ExpandChange;

        public bool Expanded
        {
            get { return expanded; }
            set { if (expanded != value) { expanded = value; Changed(); OnExpandChange(); } }
        }

        /// <summary>The control that shows this item.</summary>
        public object ContainerControl { get { return View; } }
        /// <summary>The item's bounds in ContainerControl.</summary>
        public Rectangle DisplayRectangle { get { return View.ClientRectangle; } }

        protected virtual void OnClick() { if (Click != null) Click(this, EventArgs.Empty); }
        protected virtual void OnExpandChange() { if (ExpandChange != null) ExpandChange(this, EventArgs.Empty); }

        internal void RaiseClick() { OnClick(); }
        internal virtual string TipText { get { return tip; } }
        internal virtual Control Hosted { get { return null; } }
        internal virtual void LoadHosted() { }
        internal virtual Control CreateView() { return new LabelView(this); }
        internal bool HasView { get { return view != null && !view.IsDisposed; } }

        /// <summary>
        /// Each item in this stub gets its own control, made on first use and made again once the
        /// previous one is disposed, and ContainerControl and DisplayRectangle are read off that
        /// control. In DotNetBar, items are painted by the control that hosts them, and
        /// ContainerControl returns that host.
        /// </summary>
        internal Control View
        {
            get { if (!HasView) view = CreateView(); return view; }
        }

        internal void Changed()
        {
            if (HasView) ((IItemView)view).Sync();
            if (owner != null) owner.OnItems(this, 0);
        }

        void IItemOwner.OnItems(BaseItem item, int change) { Changed(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && HasView) view.Dispose();
            base.Dispose(disposing);
        }
    }

    public delegate void DotNetBarPopupEventHandler(object sender, PopupOpenEventArgs e);
    public class PopupOpenEventArgs : EventArgs { }

    public class PopupContainerControl : ContainerControl
    {
        public PopupContainerControl() { BackColor = SystemColors.Window; }
    }

    public class ButtonItem : BaseItem
    {
        private Image image;
        private bool isChecked;
        private string tooltip;
        private readonly ShortcutsCollection shortcuts = new ShortcutsCollection();
        private PopupContainerControl popup;
        private ContextMenuStrip menu;
        private Point? popupAt;
        private int closedAt = Environment.TickCount - 1000;

        public ButtonItem() { ShowSubItems = true; }
        public ButtonItem(string name) : this() { Name = name; }

        public string AlternateShortCutText { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public bool CanCustomize { get; set; }
        public string Category { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }
        public string KeyTips { get; set; }
        public bool ShowSubItems { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ePopupType PopupType { get; set; }
        public bool Checked { get { return isChecked; } set { if (isChecked != value) { isChecked = value; Changed(); } } }
        public Image Image { get { return image; } set { image = value; Changed(); } }
        public string Tooltip { get { return tooltip; } set { tooltip = value; Changed(); } }
        public ShortcutsCollection Shortcuts { get { return shortcuts; } }
        public PopupContainerControl PopupContainerControl { get { return popup; } }
        public event EventHandler PopupShowing;
        public event DotNetBarPopupEventHandler PopupOpen;

        /// <summary>Makes the popup container unless this item already has a live one.</summary>
        public void CreatePopupContainer(bool fireLoadEvents)
        {
            if (popup == null || popup.IsDisposed)
                popup = new PopupContainerControl();
        }

        /// <summary>Shows the sub-items as a menu at the given screen point.</summary>
        public void Popup(Point location)
        {
            popupAt = location;
            if (Expanded) ShowMenu(); else Expanded = true;
        }

        internal override string TipText { get { return tip ?? tooltip; } }
        internal override Control CreateView() { return new ButtonView(this); }
        internal bool Expandable { get { return ShowSubItems && (SubItems.Count > 0 || PopupType == ePopupType.Container); } }

        internal void Toggle()
        {
            // A click that just closed this item's menu does not open it again.
            if (Expanded || Environment.TickCount - closedAt > 300)
                Expanded = !Expanded;
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (AutoExpandOnClick && PopupType != ePopupType.Container && SubItems.Count > 0)
                Toggle();
        }

        protected override void OnExpandChange()
        {
            base.OnExpandChange();
            if (inMenu || PopupType == ePopupType.Container)
                return;
            if (Expanded) ShowMenu();
            else if (menu != null && menu.Visible) menu.Close();
        }

        internal void RaisePopupOpen()
        {
            if (PopupShowing != null) PopupShowing(this, EventArgs.Empty);
            if (PopupOpen != null) PopupOpen(this, new PopupOpenEventArgs());
        }

        private void ShowMenu()
        {
            RaisePopupOpen();
            Point at = popupAt ?? (HasView && View.IsHandleCreated ? View.PointToScreen(new Point(0, View.Height)) : Cursor.Position);
            popupAt = null;
            if (SubItems.Count == 0) { Expanded = false; return; }
            if (menu == null)
            {
                menu = new ContextMenuStrip();
                menu.ShowItemToolTips = true;
                menu.Closed += delegate { closedAt = Environment.TickCount; Expanded = false; };
            }
            Fill(menu.Items, SubItems);
            menu.Show(at);
        }

        /// <summary>Builds menu entries for the items; an entry with sub-items expands its item before its drop-down is filled.</summary>
        internal static void Fill(ToolStripItemCollection entries, SubItemsCollection items)
        {
            entries.Clear();
            foreach (BaseItem item in items)
            {
                if (item.BeginGroup && entries.Count > 0)
                    entries.Add(new ToolStripSeparator());
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Text);
                entry.Enabled = item.Enabled;
                entry.ToolTipText = item.TipText;
                ButtonItem b = item as ButtonItem;
                if (b != null)
                {
                    entry.Image = b.Image;
                    entry.Checked = b.Checked;
                    entry.ShortcutKeyDisplayString = b.KeysText();
                }
                BaseItem current = item;
                if (item.SubItems.Count > 0)
                {
                    entry.DropDownItems.Add(new ToolStripMenuItem());
                    entry.DropDownOpening += delegate
                    {
                        current.inMenu = true;
                        current.Expanded = true;
                        current.inMenu = false;
                        if (b != null) b.RaisePopupOpen();
                        Fill(entry.DropDownItems, current.SubItems);
                    };
                    entry.DropDownClosed += delegate { current.inMenu = true; current.Expanded = false; current.inMenu = false; };
                }
                else
                    entry.Click += delegate { current.RaiseClick(); };
                entries.Add(entry);
            }
        }

        private string KeysText()
        {
            if (!string.IsNullOrEmpty(AlternateShortCutText)) return AlternateShortCutText;
            return shortcuts.Count == 0 ? null : shortcuts[0].ToString().Replace("Ctrl", "Ctrl+").Replace("Shift", "Shift+");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (menu != null) menu.Dispose();
                if (popup != null) popup.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class RibbonTabItem : ButtonItem
    {
        private RibbonPanel panel;
        public RibbonPanel Panel { get { return panel; } set { panel = value; Changed(); } }
    }

    public class Office2007StartButton : ButtonItem { }

    public class SystemCaptionItem : BaseItem { }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);
    public class CheckBoxChangeEventArgs : EventArgs { }

    public class CheckBoxItem : BaseItem
    {
        private bool isChecked;
        public event CheckBoxChangeEventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Changed();
                if (CheckedChanged != null) CheckedChanged(this, new CheckBoxChangeEventArgs());
            }
        }

        internal override Control CreateView() { return new CheckView(this); }
    }

    public class LabelItem : BaseItem
    {
        private int width;
        public eBorderType BorderType { get; set; }
        public bool Stretch { get; set; }
        public int Width { get { return width; } set { width = value; Changed(); } }
    }

    public class ControlContainerItem : BaseItem
    {
        private Control control;
        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        /// <summary>Raised when the item's host is created while it holds no control.</summary>
        public event EventHandler ContainerLoadControl;
        public Control Control { get { return control; } set { control = value; Changed(); } }

        internal override Control Hosted { get { return control; } }
        internal override Control CreateView() { return new HostView(this); }

        internal override void LoadHosted()
        {
            if (control == null && ContainerLoadControl != null)
                ContainerLoadControl(this, EventArgs.Empty);
        }
    }

    public class ComboBoxItem : BaseItem
    {
        private readonly DevComponents.DotNetBar.Controls.ComboBoxEx combo = new DevComponents.DotNetBar.Controls.ComboBoxEx();
        public DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxEx { get { return combo; } }
        public string ControlText { get { return combo.Text; } }
        public int ItemHeight { get { return combo.ItemHeight; } set { combo.ItemHeight = value; } }
        public int SelectedIndex { get { return combo.SelectedIndex; } set { combo.SelectedIndex = value; } }
        public object SelectedItem { get { return combo.SelectedItem; } set { combo.SelectedItem = value; } }

        internal override Control Hosted { get { return combo; } }
        internal override Control CreateView() { return new HostView(this); }
    }

    public class ItemContainer : BaseItem
    {
        private eOrientation orientation;
        public eOrientation LayoutOrientation { get { return orientation; } set { orientation = value; Changed(); } }
        public Size MinimumSize { get; set; }
        public bool ResizeItemsToFit { get; set; }
        internal override Control CreateView() { return new ContainerView(this); }
    }

    public class DockContainerItem : BaseItem
    {
        private Control control;
        internal TabItem tab;

        public DockContainerItem() { }
        public DockContainerItem(string name) { Name = name; }

        public Control Control { get { return control; } set { control = value; Changed(); } }

        public bool Selected
        {
            get { Bar bar = owner as Bar; return bar != null && bar.Selected == this; }
            set { Bar bar = owner as Bar; if (value && bar != null) bar.Select(this, false); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && control != null) control.Dispose();
            base.Dispose(disposing);
        }
    }
}
