using System;
using System.Drawing;
using Uniscribe;

namespace NScribe
{
	/// <summary>
	/// Encapsulates a Win32 GDI solid pen (HPEN).
	/// </summary>
	public class GdiPen : IDisposable
	{
		private IntPtr hpen;

		/// <summary> Creates a solid pen of the given colour and width in logical units.</summary>
		public GdiPen(Color color, int width)
		{
			hpen = Gdi32.CreatePen(0, width, (uint) (color.R | color.G << 8 | color.B << 16));
		}

		/// <summary> Gets the Win32 HPEN.</summary>
		public IntPtr HPEN
		{
			get
			{
				if(hpen == IntPtr.Zero) throw new ObjectDisposedException("GdiPen");
				return hpen;
			}
		}

		public unsafe void Dispose()
		{
			if(hpen != IntPtr.Zero) Gdi32.DeleteObject((void*) hpen);
			hpen = IntPtr.Zero;
		}
	}
}
