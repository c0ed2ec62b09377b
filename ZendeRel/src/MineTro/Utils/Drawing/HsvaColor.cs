/*
 * Converts between this hue, saturation, value and alpha form and System.Drawing.Color in both
 * directions through implicit operators; toward Color the alpha is clamped to 0-255.
 */
using System;
using System.Drawing;

namespace MineTro.Utils.Drawing
{
	/// <summary>
	/// A colour as hue (0-360), saturation and value (0-1) with an alpha of 0-255. It converts
	/// to and from Color both ways.
	/// </summary>
	[Serializable]
	public struct HsvaColor
	{
		public float Hue;
		public float Saturation;
		public float Value;
		public int Alpha;

		public HsvaColor(float hue, float saturation, float value, int alpha)
		{
			Hue = hue;
			Saturation = saturation;
			Value = value;
			Alpha = alpha;
		}

		public static implicit operator Color(HsvaColor c)
		{
			// Wraps any hue, negative ones too, into 0-360 and cuts it into six 60-degree sectors:
			// hue 90 with saturation 1 and value 1 gives h 1.5, sector 1 and f 0.5, so the colour
			// is (128, 255, 0).
			float h = ((c.Hue % 360) + 360) % 360 / 60;
			int i = (int)h;
			float f = h - i;
			float v = c.Value * 255;
			float p = v * (1 - c.Saturation);
			float q = v * (1 - c.Saturation * f);
			float t = v * (1 - c.Saturation * (1 - f));
			float[] rgb;
			switch (i)
			{
				case 0: rgb = new[] { v, t, p }; break;
				case 1: rgb = new[] { q, v, p }; break;
				case 2: rgb = new[] { p, v, t }; break;
				case 3: rgb = new[] { p, q, v }; break;
				case 4: rgb = new[] { t, p, v }; break;
				default: rgb = new[] { v, p, q }; break;
			}
			return Color.FromArgb(Math.Max(0, Math.Min(255, c.Alpha)),
				(int)Math.Round(rgb[0]), (int)Math.Round(rgb[1]), (int)Math.Round(rgb[2]));
		}

		public static implicit operator HsvaColor(Color c)
		{
			float max = Math.Max(c.R, Math.Max(c.G, c.B));
			float min = Math.Min(c.R, Math.Min(c.G, c.B));
			float d = max - min;
			float h = 0;
			if (d > 0)
			{
				// The largest channel picks the hue formula: (255,128,0) gives d 255 and h
				// 128/255, about 30 degrees. A grey has d 0, so it keeps hue 0 and saturation 0.
				if (max == c.R)
					h = (c.G - c.B) / d;
				else if (max == c.G)
					h = 2 + (c.B - c.R) / d;
				else
					h = 4 + (c.R - c.G) / d;
				h = (h * 60 + 360) % 360;
			}
			return new HsvaColor(h, max == 0 ? 0 : d / max, max / 255, c.A);
		}
	}
}
