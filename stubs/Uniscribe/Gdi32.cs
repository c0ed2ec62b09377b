// Stand-in for the gdi32 and kernel32 calls NScribe makes: device contexts and GDI objects kept in managed tables,
// drawing through System.Drawing (the owning Graphics, its HDC released around each draw, or a memory DC's bitmap).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace Uniscribe
{
	/// <summary>A font object: a System.Drawing font sized in logical units, with its measured advances.</summary>
	internal class FontObj
	{
		public Font Font;
		public int Quality;
		public Dictionary<char, int> Widths = new Dictionary<char, int>();
	}

	internal class BrushObj { public Color Color; }

	internal class PenObj { public Color Color; public int Width; }

	/// <summary>The state of one device context.</summary>
	internal class Dc
	{
		public bool Memory;
		public Graphics Owner;
		public Bitmap Surface;
		public IntPtr Font, Brush, Pen;
		public uint TextColor;
		public int BkMode = 2, MapMode = 1, GraphicsMode = 1;
		public float[] Xform = { 1, 0, 0, 1, 0, 0 };
		public Point Pos;
		public Stack<Dc> Saved = new Stack<Dc>();

		public Dc Copy()
		{
			Dc d = (Dc) MemberwiseClone();
			d.Xform = (float[]) Xform.Clone();
			return d;
		}
	}

	public static unsafe class Gdi32
	{
		internal static readonly object Lock = new object();
		private static readonly Dictionary<IntPtr, Dc> dcs = new Dictionary<IntPtr, Dc>();
		private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
		private static IntPtr stockFont, stockBrush, stockPen;
		private static Graphics measure;
		internal static readonly StringFormat Typographic;

		static Gdi32()
		{
			Typographic = (StringFormat) StringFormat.GenericTypographic.Clone();
			Typographic.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			stockFont = NewObject(new FontObj { Font = new Font(FontFamily.GenericSansSerif, 16, GraphicsUnit.Pixel) });
			stockBrush = NewObject(new BrushObj { Color = Color.White });
			stockPen = NewObject(new PenObj { Color = Color.Black, Width = 1 });
		}

		private static IntPtr NewObject(object o)
		{
			IntPtr h = Marshal.AllocHGlobal(1);
			lock (Lock) objects[h] = o;
			return h;
		}

		internal static T Object<T>(IntPtr h) where T : class
		{
			object o;
			lock (Lock) objects.TryGetValue(h, out o);
			return o as T;
		}

		/// <summary>The state of a DC. An HDC this library did not make is one taken from a Graphics.</summary>
		internal static Dc Get(HDC__* hdc)
		{
			if (hdc == null)
			{
				Kernel32.LastError = 6;
				return null;
			}
			lock (Lock)
			{
				Dc dc;
				if (!dcs.TryGetValue((IntPtr) hdc, out dc))
				{
					dc = new Dc { Font = stockFont, Brush = stockBrush, Pen = stockPen };
					dcs[(IntPtr) hdc] = dc;
				}
				return dc;
			}
		}

		/// <summary>Names the Graphics an HDC was taken from, so drawing can go through it.</summary>
		public static void AttachGraphics(HDC__* hdc, Graphics g)
		{
			Dc dc = Get(hdc);
			if (dc != null) dc.Owner = g;
		}

		internal static FontObj SelectedFont(HDC__* hdc)
		{
			Dc dc = Get(hdc);
			return dc == null ? null : Object<FontObj>(dc.Font);
		}

		/// <summary>Runs a drawing action on the DC's surface in device pixels, with the DC's world transform.</summary>
		internal static bool Paint(HDC__* hdc, Action<Graphics, Dc> paint)
		{
			Dc dc = Get(hdc);
			if (dc == null) return false;
			Graphics g = dc.Owner;
			if (g == null && dc.Surface == null)
			{
				Kernel32.LastError = 6;
				return false;
			}
			// A Graphics refuses to draw while its HDC is out, so the HDC goes back for the draw.
			if (g != null) g.ReleaseHdc((IntPtr) hdc);
			else g = Graphics.FromImage(dc.Surface);
			try
			{
				GraphicsState st = g.Save();
				// The clip stays where it is on the device while the transform changes.
				Region clip = g.Clip;
				if (clip.IsInfinite(g))
				{
					clip.Dispose();
					clip = null;
				}
				else
				{
					Matrix toDevice = g.Transform;
					toDevice.Scale(g.PageScale * UnitScale(g.PageUnit, g.DpiX), g.PageScale * UnitScale(g.PageUnit, g.DpiY), MatrixOrder.Append);
					clip.Transform(toDevice);
				}
				g.PageUnit = GraphicsUnit.Pixel;
				g.PageScale = 1;
				float[] x = dc.Xform;
				Matrix m = new Matrix(x[0], x[1], x[2], x[3], x[4], x[5]);
				g.Transform = m;
				if (clip != null && m.IsInvertible)
				{
					m.Invert();
					clip.Transform(m);
					g.Clip = clip;
				}
				if (clip != null) clip.Dispose();
				paint(g, dc);
				g.Restore(st);
			}
			finally
			{
				if (dc.Owner != null) dc.Owner.GetHdc();
				else g.Dispose();
			}
			return true;
		}

		/// <summary>Device pixels per page unit.</summary>
		private static float UnitScale(GraphicsUnit unit, float dpi)
		{
			switch (unit)
			{
				case GraphicsUnit.Point: return dpi / 72;
				case GraphicsUnit.Inch: return dpi;
				case GraphicsUnit.Document: return dpi / 300;
				case GraphicsUnit.Millimeter: return dpi / 25.4f;
				default: return 1;
			}
		}

		internal static Color ToColor(uint colorref)
		{
			return Color.FromArgb((int) (colorref & 0xFF), (int) (colorref >> 8 & 0xFF), (int) (colorref >> 16 & 0xFF));
		}

		internal static TextRenderingHint Hint(int quality)
		{
			switch (quality)
			{
				case 3: return TextRenderingHint.SingleBitPerPixelGridFit;
				case 5: case 6: return TextRenderingHint.ClearTypeGridFit;
				default: return TextRenderingHint.AntiAlias;
			}
		}

		/// <summary>The advance of a character in a font, in logical units, measured once.</summary>
		internal static int Width(FontObj f, char c)
		{
			lock (Lock)
			{
				int w;
				if (!f.Widths.TryGetValue(c, out w))
				{
					if (measure == null)
					{
						measure = Graphics.FromImage(new Bitmap(1, 1));
						measure.PageUnit = GraphicsUnit.Pixel;
						measure.TextRenderingHint = TextRenderingHint.AntiAlias;
					}
					w = (int) Math.Round(measure.MeasureString(c.ToString(), f.Font, PointF.Empty, Typographic).Width);
					f.Widths[c] = w;
				}
				return w;
			}
		}

		public static HDC__* CreateCompatibleDC(HDC__* hdc)
		{
			IntPtr h = Marshal.AllocHGlobal(1);
			lock (Lock) dcs[h] = new Dc { Memory = true, Font = stockFont, Brush = stockBrush, Pen = stockPen };
			return (HDC__*) h;
		}

		public static int DeleteDC(HDC__* hdc)
		{
			lock (Lock)
			{
				Dc dc;
				if (!dcs.TryGetValue((IntPtr) hdc, out dc) || !dc.Memory) return 0;
				dcs.Remove((IntPtr) hdc);
			}
			Marshal.FreeHGlobal((IntPtr) hdc);
			return 1;
		}

		public static void* SelectObject(HDC__* hdc, void* obj)
		{
			Dc dc = Get(hdc);
			if (dc == null || obj == null) return null;
			IntPtr h = (IntPtr) obj, old;
			object o = Object<object>(h);
			if (o is FontObj) { old = dc.Font; dc.Font = h; }
			else if (o is BrushObj) { old = dc.Brush; dc.Brush = h; }
			else if (o is PenObj) { old = dc.Pen; dc.Pen = h; }
			else if (o is Bitmap) { old = IntPtr.Zero; dc.Surface = (Bitmap) o; }
			else if (dc.Memory)
			{
				// A bitmap handle from Bitmap.GetHbitmap.
				Bitmap b = Image.FromHbitmap(h);
				lock (Lock) objects[h] = b;
				old = IntPtr.Zero;
				dc.Surface = b;
			}
			else
			{
				// A clip region from Region.GetHrgn: the owning Graphics already clips to it.
				return (void*) 2;
			}
			return (void*) old;
		}

		[DllImport("gdiplus.dll")]
		private static extern int GdipDisposeImage(IntPtr image);

		public static int DeleteObject(void* obj)
		{
			IntPtr h = (IntPtr) obj;
			object o;
			lock (Lock)
			{
				if (h == stockFont || h == stockBrush || h == stockPen || !objects.TryGetValue(h, out o)) return 0;
				objects.Remove(h);
			}
			if (o is FontObj) ((FontObj) o).Font.Dispose();
			if (o is Bitmap)
			{
				((Bitmap) o).Dispose();
				GdipDisposeImage(h);
			}
			else Marshal.FreeHGlobal(h);
			return 1;
		}

		public static int SetGraphicsMode(HDC__* hdc, int mode)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			int old = dc.GraphicsMode;
			dc.GraphicsMode = mode;
			return old;
		}

		/// <summary>
		/// The background mode is only stored: text never gets an opaque background fill here,
		/// unlike GDI in OPAQUE mode.
		/// </summary>
		public static int SetBkMode(HDC__* hdc, int mode)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			int old = dc.BkMode;
			dc.BkMode = mode;
			return old;
		}

		/// <summary>
		/// The map mode is only stored: drawing always takes logical units as device pixels, unlike
		/// GDI, which maps coordinates by the mode.
		/// </summary>
		public static int SetMapMode(HDC__* hdc, int mode)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			int old = dc.MapMode;
			dc.MapMode = mode;
			return old;
		}

		public static uint SetTextColor(HDC__* hdc, uint color)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0xFFFFFFFF;
			uint old = dc.TextColor;
			dc.TextColor = color;
			return old;
		}

		public static int SaveDC(HDC__* hdc)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			dc.Saved.Push(dc.Copy());
			return dc.Saved.Count;
		}

		public static int RestoreDC(HDC__* hdc, int level)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			if (level < 0) level = dc.Saved.Count + 1 + level;
			if (level < 1 || level > dc.Saved.Count) return 0;
			Dc s = null;
			while (dc.Saved.Count >= level) s = dc.Saved.Pop();
			if (dc.Saved.Count == 0 && !dc.Memory)
			{
				// Back to the state the HDC was handed out in: it is about to go back to its Graphics.
				lock (Lock) dcs.Remove((IntPtr) hdc);
				return 1;
			}
			s.Saved = dc.Saved;
			s.Owner = dc.Owner;
			lock (Lock) dcs[(IntPtr) hdc] = s;
			return 1;
		}

		public static int SetWorldTransform(HDC__* hdc, Matrix m)
		{
			Dc dc = Get(hdc);
			if (dc == null || dc.GraphicsMode != 2) return 0;
			dc.Xform = m.Elements;
			return 1;
		}

		public static Matrix GetWorldTransform(HDC__* hdc)
		{
			Dc dc = Get(hdc);
			if (dc == null) return null;
			float[] x = dc.Xform;
			return new Matrix(x[0], x[1], x[2], x[3], x[4], x[5]);
		}

		public static int GetDeviceCaps(HDC__* hdc, int index)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			// Only TECHNOLOGY and LOGPIXELSX/Y are answered and every other index gives 0; the
			// resolution is always 96, where GDI reports the device's own.
			switch (index)
			{
				case 2: return 1; // TECHNOLOGY: raster display
				case 88: case 90: return 96; // LOGPIXELSX/Y of a display or bitmap DC
				default: return 0;
			}
		}

		public static IntPtr CreateFontW(int height, int weight, bool italic, bool underline, bool strikeOut, int quality, string face)
		{
			FontStyle style = (weight >= 600 ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0)
				| (underline ? FontStyle.Underline : 0) | (strikeOut ? FontStyle.Strikeout : 0);
			// Unlike GDI, a positive height (cell height) and a negative one (character height)
			// both give an em of that many pixels, and 0 gives 1 pixel rather than a default size.
			Font f = new Font(face, Math.Max(1, Math.Abs(height)), style, GraphicsUnit.Pixel);
			return NewObject(new FontObj { Font = f, Quality = quality });
		}

		public static IntPtr CreateSolidBrush(uint color)
		{
			return NewObject(new BrushObj { Color = ToColor(color) });
		}

		/// <summary>
		/// The style is ignored, so every pen draws a solid line, unlike GDI's dashed and null
		/// pens.
		/// </summary>
		public static IntPtr CreatePen(int style, int width, uint color)
		{
			return NewObject(new PenObj { Color = ToColor(color), Width = width });
		}

		public static int PatBlt(HDC__* hdc, int x, int y, int w, int h, uint rop)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			Color c;
			// Raster operations other than these three fail here, though GDI also takes others
			// such as DSTINVERT and PATINVERT.
			switch (rop)
			{
				case 0x00F00021: c = Object<BrushObj>(dc.Brush).Color; break; // PATCOPY
				case 0x00000042: c = Color.Black; break; // BLACKNESS
				case 0x00FF0062: c = Color.White; break; // WHITENESS
				default: Kernel32.LastError = 87; return 0;
			}
			return Paint(hdc, (g, d) => { using (SolidBrush b = new SolidBrush(c)) g.FillRectangle(b, x, y, w, h); }) ? 1 : 0;
		}

		public static int MoveToEx(HDC__* hdc, int x, int y, Point* old)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			if (old != null) *old = dc.Pos;
			dc.Pos = new Point(x, y);
			return 1;
		}

		public static int LineTo(HDC__* hdc, int x, int y)
		{
			Dc dc = Get(hdc);
			if (dc == null) return 0;
			PenObj p = Object<PenObj>(dc.Pen);
			Point from = dc.Pos;
			dc.Pos = new Point(x, y);
			return Paint(hdc, (g, d) => { using (Pen pen = new Pen(p.Color, Math.Max(1, p.Width))) g.DrawLine(pen, from.X, from.Y, x, y); }) ? 1 : 0;
		}

		public static int StretchBlt(HDC__* hdc, int x, int y, int w, int h, HDC__* src, int sx, int sy, int sw, int sh, uint rop)
		{
			Dc s = Get(src);
			if (s == null || s.Surface == null || rop != 0x00CC0020) // SRCCOPY from a memory DC only
			{
				Kernel32.LastError = 87;
				return 0;
			}
			return Paint(hdc, (g, d) => g.DrawImage(s.Surface, new Rectangle(x, y, w, h), sx, sy, sw, sh, GraphicsUnit.Pixel)) ? 1 : 0;
		}

		public static int GetTextMetricsW(HDC__* hdc, tagTEXTMETRICW* tm)
		{
			FontObj f = SelectedFont(hdc);
			if (f == null || tm == null) return 0;
			FontFamily ff = f.Font.FontFamily;
			FontStyle st = f.Font.Style;
			float em = f.Font.Size, units = ff.GetEmHeight(st);
			*tm = new tagTEXTMETRICW();
			tm->tmAscent = (int) Math.Round(em * ff.GetCellAscent(st) / units);
			tm->tmDescent = (int) Math.Round(em * ff.GetCellDescent(st) / units);
			tm->tmHeight = tm->tmAscent + tm->tmDescent;
			tm->tmInternalLeading = Math.Max(0, tm->tmHeight - (int) Math.Round(em));
			tm->tmExternalLeading = Math.Max(0, (int) Math.Round(em * ff.GetLineSpacing(st) / units) - tm->tmHeight);
			tm->tmAveCharWidth = Width(f, 'x');
			tm->tmMaxCharWidth = Math.Max(Width(f, 'W'), Width(f, 'M'));
			tm->tmWeight = f.Font.Bold ? 700 : 400;
			tm->tmDigitizedAspectX = tm->tmDigitizedAspectY = 96;
			tm->tmFirstChar = ' ';
			tm->tmLastChar = '\uFFFC';
			tm->tmDefaultChar = '?';
			tm->tmBreakChar = ' ';
			tm->tmItalic = (byte) (f.Font.Italic ? 1 : 0);
			tm->tmUnderlined = (byte) (f.Font.Underline ? 1 : 0);
			tm->tmStruckOut = (byte) (f.Font.Strikeout ? 1 : 0);
			tm->tmCharSet = 1; // DEFAULT_CHARSET
			return 1;
		}

		public static int ExtTextOutW(HDC__* hdc, int x, int y, char* str, int count, int* dx)
		{
			FontObj f = SelectedFont(hdc);
			if (f == null) return 0;
			ushort[] glyphs = new ushort[count];
			int[] adv = new int[count];
			for (int i = 0; i < count; i++)
			{
				glyphs[i] = str[i];
				adv[i] = dx != null ? dx[i] : Width(f, str[i]);
			}
			fixed (ushort* pg = glyphs) fixed (int* pa = adv) return DrawGlyphs(hdc, x, y, pg, count, pa, null, false) ? 1 : 0;
		}

		/// <summary>Draws glyphs (one per character) in visual order at their advances; a zero-width mark is drawn
		/// with its base so the font places it.</summary>
		internal static bool DrawGlyphs(HDC__* hdc, int x, int y, ushort* glyphs, int n, int* adv, tagGOFFSET* off, bool rtl)
		{
			FontObj f = SelectedFont(hdc);
			if (f == null) return false;
			string[] text = new string[n];
			int[] pos = new int[n];
			for (int i = 0, px = x; i < n; px += adv[i], i++)
			{
				pos[i] = px;
				if (Usp10.IsMark((char) glyphs[i])) continue;
				string s = ((char) glyphs[i]).ToString();
				for (int j = rtl ? i - 1 : i + 1; j >= 0 && j < n && Usp10.IsMark((char) glyphs[j]); j += rtl ? -1 : 1)
					s += (char) glyphs[j];
				text[i] = s;
			}
			return Paint(hdc, (g, dc) =>
			{
				g.TextRenderingHint = Hint(f.Quality);
				using (SolidBrush b = new SolidBrush(ToColor(dc.TextColor)))
					for (int i = 0; i < n; i++)
						if (text[i] != null && !char.IsControl(text[i][0]))
							g.DrawString(text[i], f.Font, b, pos[i] + (off != null ? off[i].du : 0), y + (off != null ? off[i].dv : 0), Typographic);
			});
		}
	}

	/// <summary>Stand-in for the kernel32 error calls.</summary>
	public static class Kernel32
	{
		[ThreadStatic]
		internal static int LastError;

		public static uint GetLastError()
		{
			return (uint) LastError;
		}

		public static string FormatMessage(int code)
		{
			switch ((uint) code)
			{
				case 6: return "The handle is invalid.";
				case 87: return "The parameter is incorrect.";
				case 0x8000000A: return "The data necessary to complete this operation is not yet available.";
				case 0x80070057: return "One or more arguments are invalid.";
				case 0x8007000E: return "Ran out of memory.";
				default: return string.Format("Unknown error 0x{0:X8}.", code);
			}
		}
	}
}
