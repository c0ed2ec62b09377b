using System;
using System.Drawing;
using Uniscribe;

namespace NScribe
{
	/// <summary>
	/// Encapsulates a Win32 GDI solid brush (HBRUSH).
	/// </summary>
	public class GdiBrush : IDisposable
	{
		private IntPtr hbrush;

		/// <summary> Creates a solid brush of the given colour.</summary>
		public GdiBrush(Color color)
		{
			hbrush = Gdi32.CreateSolidBrush((uint) (color.R | color.G << 8 | color.B << 16));
		}

		/// <summary> Gets the Win32 HBRUSH.</summary>
		public IntPtr HBRUSH
		{
			get
			{
				if(hbrush == IntPtr.Zero) throw new ObjectDisposedException("GdiBrush");
				return hbrush;
			}
		}

		/// <summary> Gets a value indicating whether the brush has been released.</summary>
		public bool Disposed
		{
			get { return hbrush == IntPtr.Zero; }
		}

		public unsafe void Dispose()
		{
			if(hbrush != IntPtr.Zero) Gdi32.DeleteObject((void*) hbrush);
			hbrush = IntPtr.Zero;
		}
	}
}
