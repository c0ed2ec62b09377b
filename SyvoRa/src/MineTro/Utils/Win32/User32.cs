using System;
using System.Windows.Forms;

namespace MineTro.Utils.Win32
{
    public static class User32
    {
        const uint SWP_NOACTIVATE = 0x10;

        /// <summary>
        /// Only the z-order part is done, on the managed window (no user32 here): with the
        /// insert-after handle 0 (top) the window is raised, without activation when
        /// SWP_NOACTIVATE is set. Position and size are not changed.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
                return false;
            if (hWndInsertAfter == 0)
            {
                Form f = c as Form;
                if (f != null && (flags & SWP_NOACTIVATE) == 0)
                    f.Activate();
                else
                    c.BringToFront();
            }
            return true;
        }
    }
}
