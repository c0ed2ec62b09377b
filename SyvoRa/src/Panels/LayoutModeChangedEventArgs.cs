/*
 * Event data carrying one LAYOUT value; it is set by the constructor but stays writable through
 * LayoutMode afterwards.
 */
using System;
using MineTro.Datas;
using MineTro.GUI;

namespace SyvoRa.Panels {
    public class LayoutModeChangedEventArgs: EventArgs {
        private LAYOUT _layoutMode;

        public LayoutModeChangedEventArgs(LAYOUT layoutMode) {
            this._layoutMode = layoutMode;
        }

        public LAYOUT LayoutMode {
            get { return _layoutMode; }
            set { _layoutMode = value; }
        }
    }
}
