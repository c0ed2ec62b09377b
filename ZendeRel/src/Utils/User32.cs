/*
 * Imports three user32 functions: getting and releasing a window's device context, and getting the
 * handle of the focused window.
 */
using System;
using System.Runtime.InteropServices;

namespace ZendeRel.Utils
{
    public static class User32
    {
        [DllImport("USER32", SetLastError = true)]
        public extern static IntPtr GetDC(IntPtr hWnd);

        [DllImport("USER32", SetLastError = true)]
        public extern static IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

        [DllImport("USER32", SetLastError = true)]
        public extern static IntPtr GetFocus();
    }
}
