/*
 * Gives the TextMetric partial class internal wrappers that forward to GdiGraphics.ip,
 * Gdi32.SelectObject, Gdi32.GetTextMetricsW and Kernel32.GetLastError.
 */
using Uniscribe;

namespace NScribe
{
	public partial class TextMetric
	{
		internal static float ip(int v) { return GdiGraphics.ip(v); }
		internal static unsafe void* SelectObject(HDC__* hdc, void* obj) { return Gdi32.SelectObject(hdc, obj); }
		internal static unsafe int GetTextMetricsW(HDC__* hdc, tagTEXTMETRICW* tm) { return Gdi32.GetTextMetricsW(hdc, tm); }
		internal static uint GetLastError() { return Kernel32.GetLastError(); }
	}
}
