using System;
using System.Drawing;

namespace ZendeRel.Utils
{
	/// <summary>
	/// A Graphics on the screen, for measuring outside of painting. The desktop window's
	/// Graphics is the same on Windows and under Mono, where USER32 has no GetDC.
	/// </summary>
	public class ScreenGraphics : IDisposable
	{
		readonly Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);

		public Graphics Graphics
		{
			get { return graphics; }
		}

		public void Dispose()
		{
			graphics.Dispose();
		}
	}
}
