using Uniscribe;

namespace NScribe
{
	/// <summary>
	/// Wraps SCRIPT_FONTPROPERTIES: the glyphs of a font that have special meaning.
	/// </summary>
	public class ScriptFontProperties
	{
		private SCRIPT_FONTPROPERTIES value;

		/// <summary> Retrieves the properties of the font selected into <code>g</code>, or kept in <code>cache</code>.</summary>
		public unsafe ScriptFontProperties(GdiGraphics g, ScriptCache cache)
		{
			value.cBytes = sizeof(SCRIPT_FONTPROPERTIES);
			fixed(SCRIPT_FONTPROPERTIES* p = &value)
			fixed(void** psc = &cache.cache)
			{
				int hr = Usp10.ScriptGetFontProperties(g == null ? null : g.HDC, psc, p);
				if(hr != 0) throw Script.ErrorResult(hr);
			}
		}

		/// <summary> Gets the glyph of the blank.</summary>
		public ushort Blank { get { return value.wgBlank; } }

		/// <summary> Gets the glyph shown for a character the font lacks.</summary>
		public ushort Default { get { return value.wgDefault; } }

		/// <summary> Gets the glyph shown for an invalid character sequence.</summary>
		public ushort Invalid { get { return value.wgInvalid; } }

		/// <summary> Gets the kashida glyph.</summary>
		public ushort Kashida { get { return value.wgKashida; } }

		/// <summary> Gets the width of the kashida glyph.</summary>
		public float KashidaWidth { get { return GdiGraphics.ip(value.iKashidaWidth); } }
	}
}
