/*
 * Gives GOffset the same int-to-float and rounding float-to-int conversions that GdiGraphics uses.
 */
namespace NScribe
{
	public partial struct GOffset
	{
		private static float ip(int v) { return GdiGraphics.ip(v); }
		private static int iq(float v) { return GdiGraphics.iq(v); }
	}
}
