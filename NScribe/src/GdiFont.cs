using System;
using System.Drawing;
using Uniscribe;

namespace NScribe
{
	/// <summary>
	/// Encapsulates a Win32 GDI font (HFONT).
	/// </summary>
	public class GdiFont : IDisposable
	{
		private IntPtr hfont;

		/// <summary> Creates the GDI font of <code>font</code> for use on <code>g</code>, at <code>g</code>'s font quality.</summary>
		public GdiFont(Font font, GdiGraphics g)
		{
			if(font == null) throw new ArgumentNullException("font");
			if(g == null) throw new ArgumentNullException("g");
			// The em height in device pixels, then in g's logical units; negative asks for the character height.
			float pixels = font.SizeInPoints * g.GetDeviceCaps(DeviceCapIndex.LogPixelsY) / 72f;
			int height = -GdiGraphics.iq(pixels * g.div / g.mul);
			hfont = Gdi32.CreateFontW(height, font.Bold ? 700 : 400, font.Italic, font.Underline, font.Strikeout,
				(int) g.FontQuality, font.Name);
		}

		/// <summary> Gets the Win32 HFONT.</summary>
		public IntPtr HFont
		{
			get
			{
				if(hfont == IntPtr.Zero) throw new ObjectDisposedException("GdiFont");
				return hfont;
			}
		}

		/// <summary> Gets a value indicating whether the font has been released.</summary>
		public bool Disposed
		{
			get { return hfont == IntPtr.Zero; }
		}

		/// <summary> Retrieves the metrics of this font as selected into <code>g</code>.</summary>
		public TextMetric GetMetric(GdiGraphics g)
		{
			return new TextMetric(this, g);
		}

		public unsafe void Dispose()
		{
			if(hfont != IntPtr.Zero) Gdi32.DeleteObject((void*) hfont);
			hfont = IntPtr.Zero;
		}
	}
}
