using System;
using System.Runtime.InteropServices;

namespace ZendeRel.Utils
{
    public static class Gdi32
    {
        [DllImport("GDI32", SetLastError = true)]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        /// <summary>
        /// Indices for GetDeviceCaps that give the device's dots per inch.
        /// </summary>
        public const int LOGPIXELSX = 88; // Logical pixels/inch in X
        public const int LOGPIXELSY = 90; // Logical pixels/inch in Y
    }
}
