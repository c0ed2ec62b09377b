/*
 * Adds to GdiGraphics a world transform in the object's own units, a text-drawing call with
 * optional per-character spacing, and the float-to-int conversions and thin GDI wrappers used
 * elsewhere. Float coordinates are rounded with iq before they reach GDI, and GDI failures are
 * reported as UniscribeException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Uniscribe;

namespace NScribe
{
	public partial class GdiGraphics
	{
		/// <summary> Gets or sets the world transform of the device context, in this object's units.</summary>
		public unsafe Matrix Transform
		{
			get
			{
				// The device transform is scaled by div/mul so it reads in this object's units;
				// e.g. with mul 2 and div 1, a device scale of 2 reads back as 1.
				Matrix m = Gdi32.GetWorldTransform(HDC);
				m.Scale((float) div / mul, (float) div / mul, MatrixOrder.Append);
				return m;
			}
			set
			{
				HDC__* hdc = HDC;
				// The stand-in GDI draws through the Graphics the HDC came from.
				if(graphics != null) Gdi32.AttachGraphics(hdc, graphics);
				// Logical units are this object's units; mul/div scales them to device pixels.
				Matrix m = value.Clone();
				// The scale is appended after the caller's matrix, e.g. mul 2 and div 1 turn a
				// scale of 1 into 2. Scale works in place, hence the clone, which leaves the
				// caller's matrix as it was.
				m.Scale((float) mul / div, (float) mul / div, MatrixOrder.Append);
				// A zero result from SetWorldTransform means failure.
				if(Gdi32.SetWorldTransform(hdc, m) == 0) throw new UniscribeException("SetWorldTransform failed.");
			}
		}

		/// <summary> Draws characters using the currently selected font at the specified location and spacing.
		/// </summary>
		public unsafe void ETextOut(float x, float y, char[] str, int pos, int len, SizedArray<float> lpDx)
		{
			if(str == null) throw new ArgumentNullException();
			// pos and len must lie within str; lpDx, when given, is rounded to whole units by
			// ToInts.
			if(pos < 0 || len < 0 || pos + len > str.Length) throw new ArgumentOutOfRangeException();
			int[] dx = lpDx == null ? null : Script.ToInts(lpDx);
			fixed(char* p = str)
			fixed(int* pdx = dx)
			{
				// Drawing starts at str[pos]; x and y are rounded, and a zero result becomes an
				// exception carrying the last Win32 error and its message.
				if(Gdi32.ExtTextOutW(HDC, iq(x), iq(y), p + pos, len, pdx) == 0)
					throw new UniscribeException((ErrorCode) (int) GetLastError(), Script.ErrorString((int) GetLastError()));
			}
		}

		/// <summary>
		/// ip passes GDI integers through as floats; iq rounds with Math.Round, which sends halves
		/// to the even neighbour, e.g. 2.5 to 2 and 3.5 to 4.
		/// </summary>
		internal static float ip(int v) { return v; }
		internal static int iq(float v) { return (int) Math.Round(v); }

		/// <summary>
		/// These wrappers pass straight to Gdi32 and Kernel32 and return their raw results
		/// unchecked.
		/// </summary>
		internal static unsafe HDC__* CreateCompatibleDC(HDC__* hdc) { return Gdi32.CreateCompatibleDC(hdc); }
		internal static unsafe void* SelectObject(HDC__* hdc, void* obj) { return Gdi32.SelectObject(hdc, obj); }
		internal static unsafe int SetGraphicsMode(HDC__* hdc, int mode) { return Gdi32.SetGraphicsMode(hdc, mode); }
		internal static unsafe int SetBkMode(HDC__* hdc, int mode) { return Gdi32.SetBkMode(hdc, mode); }
		internal static unsafe int SetMapMode(HDC__* hdc, int mode) { return Gdi32.SetMapMode(hdc, mode); }
		internal static unsafe int SaveDC(HDC__* hdc) { return Gdi32.SaveDC(hdc); }
		internal static unsafe int RestoreDC(HDC__* hdc, int level) { return Gdi32.RestoreDC(hdc, level); }
		internal static unsafe int DeleteDC(HDC__* hdc) { return Gdi32.DeleteDC(hdc); }
		internal static unsafe int DeleteObject(void* obj) { return Gdi32.DeleteObject(obj); }
		internal static unsafe uint SetTextColor(HDC__* hdc, uint color) { return Gdi32.SetTextColor(hdc, color); }
		internal static unsafe int PatBlt(HDC__* hdc, int x, int y, int w, int h, uint rop) { return Gdi32.PatBlt(hdc, x, y, w, h, rop); }
		internal static unsafe int MoveToEx(HDC__* hdc, int x, int y, Point* old) { return Gdi32.MoveToEx(hdc, x, y, old); }
		internal static unsafe int LineTo(HDC__* hdc, int x, int y) { return Gdi32.LineTo(hdc, x, y); }
		internal static unsafe int GetDeviceCaps(HDC__* hdc, int index) { return Gdi32.GetDeviceCaps(hdc, index); }
		internal static uint GetLastError() { return Kernel32.GetLastError(); }
		internal static unsafe int StretchBlt(HDC__* hdc, int x, int y, int w, int h, HDC__* src, int sx, int sy, int sw, int sh, uint rop)
		{
			return Gdi32.StretchBlt(hdc, x, y, w, h, src, sx, sy, sw, sh, rop);
		}
	}
}
