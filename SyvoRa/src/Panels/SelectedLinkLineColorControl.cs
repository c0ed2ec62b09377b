/*
 * Binds the link line color picker to the selected link lines of the current map, taken from an
 * IUIContext. It listens for the selection-changed notification while it has a window handle. On a
 * selection change in its own map, or when Context changes, it rebuilds the shown mode and color
 * from the selection. User changes are written to the map's selected link lines and then read back
 * through the same rebuild. A flag stops the rebuild's own property assignments from being written
 * back.
 */
using System;

namespace SyvoRa.Panels
{
    using GNUstep.AppKit;
    using GNUstep.Foundation;
    using MineTro.Datas;
    using MineTro.GUI;
    using MineTro.Utils;

    /// <summary>
    /// A color control for a link line, bound to a document (context)
    /// </summary>
    public class SelectedLinkLineColorControl : LinkLineColorControl
    {
        public SelectedLinkLineColorControl()
        {
        }

        void HookupGnuEvents()
        {
            NotificationTable observers = ObjectiveCBridge.Observers;
            NotificationTable table = observers;
            // Adds this handler to the multicast delegate stored under the notification name,
            // keeping any other observers.
            observers["SelectedGraphicsChangedNotification"] = (Action<NSNotification>)System.Delegate.Combine(table["SelectedGraphicsChangedNotification"], new Action<NSNotification>(OnSelectionChanged));
        }

        void UnhookGnuEvents()
        {
            NotificationTable observers = ObjectiveCBridge.Observers;
            NotificationTable table = observers;
            // Delegate.Remove matches on target and method, so a new delegate for the same method
            // removes the one added at hook-up; if none was added, the list stays as it was.
            observers["SelectedGraphicsChangedNotification"] = (Action<NSNotification>)System.Delegate.Remove(table["SelectedGraphicsChangedNotification"], new Action<NSNotification>(OnSelectionChanged));
        }

        void OnSelectionChanged(NSNotification n)
        {
            // Notifications for other maps are ignored.
            if (n != null && n.Object() != null && n.Object() == GetMap())
            {
                UpdateUI();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The subscription is skipped in the designer.
            if (!this.DesignMode)
                HookupGnuEvents();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            UnhookGnuEvents();
        }

        IUIContext _context;
        public IUIContext Context
        {
            get { return _context; }
            set 
            {
                if (_context != value)
                {
                    _context = value;
                    UpdateUI();
                }
            }
        }

        NMMap GetMap()
        {
            if (Context != null)
                return Context.GetCurrentMap();
            return null;
        }

        bool _ignoreChanges;

        void UpdateUI()
        {
            _ignoreChanges = true;
            try
            {
                NSColor ac = null;
                // Values gathered over the selection: ct is the first link line's mode and cc
                // whether all lines share it; ac is the first custom-mode line's stroke color and
                // sc whether all custom lines share it; at is whether any link line is selected.
                bool sc = true;
                int ct = -1; // ColorMode
                bool cc = true;
                bool at = false;
                NMMap mp = GetMap();
                NSArray sg = (mp) == null ? null : mp.SelectedGraphics();
                if (sg== null)
                {
                    sg = new NSArray();
                    sg.Init();
                }
                foreach (NMGraphic g in sg)
                {
                    if (g.Branch().LinkedGraphics().ContainsObject(g) || g is NMLinkLine)
                    {
                        if (g is NMLinkLine)
                        {
                            at = true;
                            NMLinkLine tl = (NMLinkLine)g;
                            if (ct == -1)
                                ct = tl.ColorMode();
                            else if (tl.ColorMode() != ct)
                                cc = false;
                            if (tl.ColorMode() == (int)LinkLineColorSetting.CustomColor)
                            {
                                if (ac == null)
                                {
                                    ac = g.InheritedStrokeColor();
                                }
                                else if (!ac.IsEqual(g.InheritedStrokeColor()))
                                {
                                    sc = false;
                                }
                            }
                        }
                    }
                }
                // The control is disabled when no link line is selected.
                Enabled = at;
                // Mixed modes, for example one line in mode 0 and another in mode 2, show
                // Undefined; with no link lines ct stays -1, which casts to Undefined too.
                if (!cc)
                    ColorSetting = LinkLineColorSetting.Undefined;
                else
                    ColorSetting = (LinkLineColorSetting)ct;
                // Differing custom colors fall back to the preference's default link line color.
                if (sc)
                    CustomColor = ac;
                else
                    CustomColor = NMPreferences.cls_LinkLineColor();
            }
            finally
            {
                _ignoreChanges = false;
            }
        }

        protected override void OnColorSettingChanged(GenericEventArgs<LinkLineColorSetting> e)
        {
            base.OnColorSettingChanged(e);
            // Undefined is never written back, since it stands for no single mode.
            if (!_ignoreChanges && e.Value != LinkLineColorSetting.Undefined)
            {
                NMMap mp = GetMap();
                if (mp != null)
                {
                    mp.PublicSetSelectedLinkLineColorModeTo((int)e.Value);
                    // Rebuilds from the map after writing so the control shows what the map now
                    // holds.
                    UpdateUI();
                }
            }
        }
        protected override void OnCustomColorChanged(GenericEventArgs<System.Drawing.Color> e)
        {
            base.OnCustomColorChanged(e);
            if (!_ignoreChanges)
            {
                NMMap mp = GetMap();
                // The base raises the event only in custom mode; this check repeats that condition
                // before changing the map.
                if (mp != null && ColorSetting == LinkLineColorSetting.CustomColor)
                {
                    mp.PublicSetSelectedLinkLineColorTo(e.Value);
                    UpdateUI();
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SelectedLinkLineColorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SelectedLinkLineColorControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
