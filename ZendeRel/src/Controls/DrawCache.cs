using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZendeRel.Controls
{
    /// <summary>
    /// Keeps the brushes used while painting, so that each colour or gradient is made once.
    /// </summary>
    public class DrawCache : IDisposable
    {
        Dictionary<object, Brush> brushes = new Dictionary<object, Brush>();

        public bool IsDisposed
        {
            get { return brushes == null; }
        }

        public Brush GetBrush(Color color)
        {
            Brush b;
            if (!brushes.TryGetValue(color, out b))
                brushes[color] = b = new SolidBrush(color);
            return b;
        }

        /// <summary>A linear gradient from color1 at p1 to color2 at p2.</summary>
        public Brush GetBrush(Point p1, Point p2, Color color1, Color color2)
        {
            object key = Tuple.Create(p1, p2, color1, color2);
            Brush b;
            if (!brushes.TryGetValue(key, out b))
                brushes[key] = b = new LinearGradientBrush(p1, p2, color1, color2);
            return b;
        }

        public void Dispose()
        {
            if (brushes == null)
                return;
            foreach (Brush b in brushes.Values)
                b.Dispose();
            brushes = null;
        }
    }

    /// <summary>Places an item of a given size inside a container along one side.</summary>
    public sealed class Alignment
    {
        public static readonly Alignment Top = new Alignment(0);
        public static readonly Alignment Center = new Alignment(1);
        public static readonly Alignment Bottom = new Alignment(2);
        public static readonly Alignment Near = Top;
        public static readonly Alignment Far = Bottom;

        readonly int halves;

        Alignment(int halves)
        {
            this.halves = halves;
        }

        /// <summary>The item's offset: 0, half the spare room, or all of it.</summary>
        public int GetLocation(int containerSize, int itemSize)
        {
            return (containerSize - itemSize) * halves / 2;
        }
    }

    /// <summary>
    /// USER32 calls. Under Mono there is no USER32; the calls then do nothing.
    /// </summary>
    public static class NativeFunctions
    {
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        static extern IntPtr SetWindowLongNative(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;
            return SetWindowLongNative(hWnd, nIndex, dwNewLong);
        }
    }

    public static class Snapshot
    {
        /// <summary>A picture of what the control shows in rect (client coordinates).</summary>
        public static Image GetSnapshot(Control control, Rectangle rect)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, rect.Width), Math.Max(1, rect.Height));
            using (Graphics g = Graphics.FromImage(bmp))
                g.CopyFromScreen(control.PointToScreen(rect.Location), Point.Empty, rect.Size);
            return bmp;
        }
    }

    public static class Win32
    {
        public enum ShowWindowCmd
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5
        }

        /// <summary>
        /// Shows or hides the form. SW_SHOWNOACTIVATE shows it without taking the focus from the
        /// active window.
        /// </summary>
        public static void ShowWindow(Form form, ShowWindowCmd cmd)
        {
            if (cmd == ShowWindowCmd.SW_HIDE)
            {
                form.Hide();
                return;
            }
            Form active = Form.ActiveForm;
            form.Show();
            if (cmd == ShowWindowCmd.SW_SHOWNOACTIVATE && active != null && active != form)
                active.Activate();
        }
    }

    /// <summary>
    /// Something drawn over a ScrollView for a while, e.g. a highlight that fades. The
    /// AnimationCollection repaints it while NeedRepaint is true.
    /// </summary>
    public abstract class Animation : IDisposable
    {
        public abstract bool NeedRepaint { get; }

        /// <summary>The area it covers, in view coordinates.</summary>
        public abstract Rectangle Bounds { get; }

        public abstract void Paint(Graphics g, Rectangle clip);

        public virtual void Dispose()
        {
        }
    }
}
