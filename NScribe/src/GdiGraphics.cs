using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using NScribe;

namespace NScribe
{
	/// <summary>
	/// Encapsulates a Win32 device context.
	/// </summary>
	/// <remarks>
	/// This class is the managed equivalent of the Win32 HDC unmanaged resource.
	/// </remarks>
	public partial class GdiGraphics :  IDisposable
	{
		internal GdiUnit gdiUnit;
		internal FontQuality fQuality;
		internal int mul;
		internal int div;
		internal Graphics graphics;
		internal int SavedDC;
		///<summary>Clipping region of the device context.</summary>
		internal unsafe void* hregion;
		///<summary>Pointer to the Win32 GDI DC handle.</summary>
		internal unsafe HDC__* hdc;
		///<summary>Pointer to the Win32 GDI Bitmap handle.</summary>
		internal unsafe HBITMAP__* hbitmap;
		internal GdiFont selFont;
		internal GdiBrush selBrush;
		internal GdiPen selPen;

		/// <summary>
		/// Initializes a new <code>GdiGraphics</code> instance.
		/// </summary>
		/// <param name="unit">The target GDI unit, which also defines a mapping mode.</param>
		/// <param name="fq">Font rendering quality.</param>
		/// <param name="bmp">
		/// The bitmap from which this <code>GdiGraphics</code> object determines what and how to paint.
		/// </param>
		public unsafe GdiGraphics(GdiUnit unit, FontQuality fq, Bitmap bmp)
		{
			if(bmp == null)
			{
				throw new ArgumentNullException();
			}
			gdiUnit = unit;
			fQuality = fq;
			// A memory DC with no window, owned by this object and removed by DeleteDC in
			// RunFinalizer.
			hdc = CreateCompatibleDC(null);
			// GetHbitmap produces a new GDI bitmap, so the DC draws into that copy and not into
			// bmp itself. RunFinalizer deletes it.
			IntPtr hbmp = bmp.GetHbitmap();
			hbitmap = (HBITMAP__*) (void*) hbmp;
			SelectObject(hdc, (void*) hbmp);
			// Graphics mode 2 is the advanced mode, which the world transform set through
			// Transform relies on. It has to be set before that assignment.
			SetGraphicsMode(hdc, 2);
			// Background mode 1 is transparent, so text is drawn without filling its cell
			// background.
			SetBkMode(hdc, 1);
			// Mapping mode 1 is text mode, one logical unit per device pixel. The unit scaling is
			// handled by mul and div instead.
			SetMapMode(hdc, 1);
			SetupMulDiv();
			this.Transform = new Matrix();
		}

		/// <summary>
		/// Initializes a new <code>GdiGraphics</code> instance.
		/// </summary>
		/// <param name="unit">The target GDI unit, which also defines a mapping mode.</param>
		/// <param name="fq">Font rendering quality.</param>
		/// <param name="g">
		/// The <code>Graphics</code> object from which this <code>GdiGraphics</code> object is derived.
		/// </param>
		public unsafe GdiGraphics(GdiUnit unit, FontQuality fq, Graphics g)
		{
			if(g == null)
			{
				throw new ArgumentException();
			}
			// The transform is read before GetHdc, because the Graphics object is locked while its
			// HDC is out.
			Matrix mx = g.Transform;
			gdiUnit = unit;
			fQuality = fq;
			// The clip region must also be taken before GetHdc. It is released again after
			// ReleaseHdc in RunFinalizer.
			IntPtr hrgn = g.Clip.GetHrgn(g);
			hregion = (void*) hrgn;
			IntPtr hdc = g.GetHdc();
			this.hdc = (HDC__*) (void*) hdc;
			// The DC state is saved so that RunFinalizer can undo the mode and clip changes before
			// the HDC goes back to g.
			SavedDC = SaveDC((HDC__*) (void*) hdc);
			graphics = g;
			SetGraphicsMode(this.hdc, 2);
			SetBkMode(this.hdc, 1);
			SetMapMode(this.hdc, 1);
			void* nhrgn = hregion;
			if(nhrgn != null)
			{
				SelectObject(this.hdc, nhrgn);
			}
			SetupMulDiv();
			this.Transform = mx;
		}


		/// <summary>
		/// Order matters here. RestoreDC runs first, then the HDC is returned, and only then is the
		/// clip region released. A DC obtained from a Graphics is never deleted here.
		/// </summary>
		private unsafe void RunFinalizer()
		{
			HDC__* hdc = this.hdc;
			if(hdc != null)
			{
				if(graphics != null)
				{
					RestoreDC(hdc, SavedDC);
					void* nhrgn = hregion;
					graphics.ReleaseHdc((IntPtr) (void*)this.hdc);
					if(nhrgn != null)
					{
						IntPtr hrgn =  (IntPtr) nhrgn;
						graphics.Clip.ReleaseHrgn(hrgn);
					}
				}
				else
				{
					DeleteDC(hdc);
					DeleteObject (hbitmap);
				}
			}
			// Clearing the handles makes later calls throw ObjectDisposedException and makes a
			// repeat dispose do nothing.
			this.hdc = null;
			hbitmap = null;
			hregion = null;
			graphics = null;
		}

		///<summary> Gets the Win32 HDC of this <code>GdiGraphics</code>.</summary>
		public unsafe HDC__* HDC
		{
			get
			{
				HDC__* hdc = this.hdc;
				if(hdc == null) throw new ObjectDisposedException("hdc");
				return hdc;
			}
		}

		///<summary> Gets the GdiUnit of this <code>GdiGraphics</code>.</summary>
		public GdiUnit GdiUnit
		{
			get { return gdiUnit; }
		}

		///<summary> Gets the FontQuality of this <code>GdiGraphics</code>.</summary>
		public FontQuality FontQuality
		{
			get { return fQuality; }
		}

		/// <summary> Selects a GDI pen object into the device context.
		/// </summary>
		/// <param name="pen">An object of type <code>GdiPen</code> to select into the device context.</param>
		public unsafe void Select (GdiPen pen)
		{
			if(pen != null)
			{
				HDC__* hdc = this.hdc;
				if(hdc == null) throw new ObjectDisposedException("hdc");

				SelectObject(hdc, (void*) pen.HPEN);
				selPen = pen;
			}
		}

		/// <summary> Selects a GDI brush object into the device context.
		/// </summary>
		/// <param name="brush">An object of type <code>GdiBrush</code> to select into the device context.</param>
		public unsafe void Select (GdiBrush brush)
		{
			if(brush != null)
			{
				HDC__* hdc = this.hdc;
				if(hdc == null) throw new ObjectDisposedException("hdc");

				SelectObject(hdc, (void*) brush.HBRUSH);
				selBrush = brush;
			}
		}

		/// <summary> Selects a color to use when drawing text into the device context.
		/// </summary>
		/// <param name="textColor">A <code>Color</code> to use when drawing text into the device context.</param>
		public unsafe void Select (Color textColor)
		{
			HDC__* hdc = this.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			
			HDC__* _this = hdc;
			// Packs the colour as 0x00BBGGRR, the COLORREF layout, and drops alpha. For example,
			// R=0x12 G=0x34 B=0x56 gives 0x563412.
			uint argb = (uint) textColor.B << 8;
			uint argbint = (textColor.G | argb) << 8;

			SetTextColor(_this, textColor.R | argbint);
		}

		/// <summary> Selects a GDI font object into the device context.
		/// </summary>
		/// <param name="font">An object of type <code>GdiFont</code> to select into the device context.</param>
		public unsafe void Select (GdiFont font)
		{
			if(font != null)
			{
				HDC__* hdc = this.hdc;
				if(hdc == null) throw new ObjectDisposedException("hdc");

				SelectObject(hdc, (void*) font.HFont);
				selFont = font;
			}
		}

		/// <summary> Paints a region defined by a rectangle using the current brush and
		/// the specified raster-operation code.
		/// </summary>
		/// <param name="rect">The update rectangle.</param>
		/// <param name="op">Specifies the raster operation code used to fill the specified region.</param>
		public unsafe void FillRectangle(RectangleF rect, RasterOp op)
		{
			HDC__* hdc = this.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			if(PatBlt(hdc, iq(rect.X), iq(rect.Y),
				iq(rect.Width), iq(rect.Height), (uint) op) == 0)
			{
				// PatBlt reports failure as 0, and the parameterless Win32Exception picks up the
				// last Win32 error.
				throw new Win32Exception();
			}
		}

		/// <summary> Paints a region defined by a rectangle using the current brush,
		/// copying the brush pattern.
		/// </summary>
		/// <param name="rect">The update rectangle.</param>
		public void FillRectangle(RectangleF rect)
		{
			FillRectangle(rect, RasterOp.PatCopy);
		}

		/// <summary> Draws a line with the current pen from one point to another.
		/// </summary>
		/// <param name="x0">X-coordinate of the start of the line.</param>
		/// <param name="y0">Y-coordinate of the start of the line.</param>
		/// <param name="x1">X-coordinate of the end of the line.</param>
		/// <param name="y1">Y-coordinate of the end of the line.</param>
		public unsafe void DrawLine(float x0, float y0, float x1, float y1)
		{
			HDC__* hdc = this.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			if(MoveToEx(hdc, iq(x0),
				iq(y0), null) == 0
				)
			{
				throw new Win32Exception((int) GetLastError());
			}
			// The handle is read and checked again before the second GDI call.
			hdc = this.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			if(LineTo(hdc, iq(x1), iq(y1)) == 0)
			{
				throw new Win32Exception((int) GetLastError());
			}
		}

		/// <summary> Draws a line with the current pen from one point to another.
		/// </summary>
		/// <param name="p0">Start of the line.</param>
		/// <param name="p1">End of the line.</param>
		public void DrawLine(Point p0, PointF p1)
		{
			DrawLine((float)p0.X, (float)p0.Y, p1.X, p1.Y);
		}

		/// <summary> Rertieves the value of a specified
		/// capability of the device context.
		/// </summary>
		/// <param name="dci">Indicates the type of capability to retrieve.</param>
		/// <returns>Returns the value of the type of capability specified by <code>dci</code> parameter.</returns>
		public unsafe int GetDeviceCaps(DeviceCapIndex dci)
		{
			HDC__* hdc = this.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			return GetDeviceCaps(hdc, (int) dci);
		}

		/// <summary> Draws a string using the currently selected
		/// font at the specified location and character spacing.
		/// </summary>
		/// <param name="x">X-coordinate of the string.</param>
		/// <param name="y">Y-coordinate of the string.</param>
		/// <param name="str">The text to draw.</param>
		/// <param name="lpDx">
		/// An optional pointer to an array of character-width values denoting the intercharacter spacing.
		/// </param>
		public void ETextOut(float x, float y, string str, SizedArray<float> lpDx)
		{
			if(str == null)
			{
				throw new ArgumentNullException();
			}
			char[] cstr = str.ToCharArray();
			ETextOut (x, y, cstr, 0, str.Length, lpDx);
		}

		/// <summary> Draws all or part of an image using the specified raster-operation code.
		/// </summary>
		/// <param name="dstRect">The rectangle on which to draw.</param>
		/// <param name="src">The image to draw.</param>
		/// <param name="srcRect">The area of the image to draw.</param>
		/// <param name="op">Specifies the raster operation code used to draw the image.</param>
		public unsafe void DrawImage(RectangleF dstRect, GdiGraphics src, RectangleF srcRect, RasterOp op)
		{
			if(src == null) throw new ArgumentNullException("img");
			HDC__* hdc = src.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			HDC__* _this = hdc;

			hdc = this.hdc;
			if(hdc == null) throw new ObjectDisposedException("hdc");
			// The result of StretchBlt is ignored, so a failed copy does not throw.
			StretchBlt(hdc, iq(dstRect.X), iq(dstRect.Y),
				iq(dstRect.Width), iq(dstRect.Height), _this,
				iq(srcRect.X), iq(srcRect.Y),
				iq(srcRect.Width), iq(srcRect.Height), (uint) op);
		}

		/// <summary> Sets the ratio used to translate pixels to actual metrics of the device. 
		/// The ratio is dependant upon the state of this <code>GdiGraphics</code> object.
		/// </summary>
		private unsafe void SetupMulDiv()
		{
			div = 1;
			mul = 1;
			switch(gdiUnit)
			{
				case GdiUnit.HundredthDisplay:
				case GdiUnit.TenthDisplay:
				case GdiUnit.Display:
				{
					// Index 2 is TECHNOLOGY. Values 0, 2 and 6 take the printer-style scaling
					// below.
					int t = GetDeviceCaps(hdc, 2);
					switch(t)
					{
						case 0:
						case 2:
						case 6:
							// Index 88 is LOGPIXELSX, the horizontal DPI, so a 96-DPI display
							// gives mul 96 and div 100.
							mul = GetDeviceCaps(hdc, 88);
							div = 100;
							break;
						default:
							div = 1;
							mul = 1;
							break;
					}
					break;
				}
				case GdiUnit.HundredthDocument:
				case GdiUnit.TenthDocument:
				case GdiUnit.Document:
				// Document units are 1/300 inch, so at 96 DPI mul/div is 96/300.
				mul = GetDeviceCaps(hdc, 88);
				div = 300;
				break;
				case GdiUnit.TenthPixel:
				case GdiUnit.Pixel:
				div = 1;
				mul = 1;
				break;
				case GdiUnit.TenthPoint:
				case GdiUnit.Point:
				mul = GetDeviceCaps(hdc, 88);
				div = 72;
				break;
				case GdiUnit.ThousandthInch:
				case GdiUnit.HundredthInch:
				mul = GetDeviceCaps(hdc, 88);
				div = 1;
				break;
				case GdiUnit.HundredthMillimeter:
				case GdiUnit.TenthMillimeter:
				// Millimetres use DPI*10/254, e.g. 96 DPI gives 960/254, about 3.78 pixels per mm.
				mul = GetDeviceCaps(hdc, 88) * 10;
				div = 254;
				break;
			}
			// The second pass scales div for the sub-unit, so HundredthMillimeter becomes
			// 960/25400.
			switch(gdiUnit)
			{
				case GdiUnit.HundredthDisplay:
				case GdiUnit.HundredthDocument:
				case GdiUnit.HundredthInch:
				case GdiUnit.HundredthMillimeter:
				div = div * 100;
				break;
				case GdiUnit.TenthDocument:
				case GdiUnit.TenthDisplay:
				case GdiUnit.TenthMillimeter:
				case GdiUnit.TenthPixel:
				case GdiUnit.TenthPoint:
				div = div * 10;
				break;
				case GdiUnit.ThousandthInch:
				div = div * 1000;
				break;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing) RunFinalizer();
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
