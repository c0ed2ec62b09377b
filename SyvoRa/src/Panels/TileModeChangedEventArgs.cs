/*
 * Carries the TileModes value that ImageTilingControl's TileModeChanged event reports; the
 * constructor stores the new mode, and the setter assigns only a differing value.
 */
namespace SyvoRa.Panels
{
    using System;

    public class TileModeChangedEventArgs : EventArgs
    {
        private TileModes _tileMode;

        public TileModeChangedEventArgs(TileModes mode)
        {
            this._tileMode = mode;
        }

        public TileModes TileMode
        {
            get
            {
                return this._tileMode;
            }
            set
            {
                if (this._tileMode != value)
                {
                    this._tileMode = value;
                }
            }
        }
    }
}
