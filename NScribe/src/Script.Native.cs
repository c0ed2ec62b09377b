using System;
using Uniscribe;

namespace NScribe
{
	public partial class Script
	{
		/// <summary>
		/// Breaks text into items of one script and one bidi level. <code>items</code> gets one entry per item
		/// and a closing entry at <code>items[items.Length]</code> whose CharPos is <code>len</code>.
		/// </summary>
		/// <param name="text">The character buffer.</param>
		/// <param name="pos">Start position.</param>
		/// <param name="len">Number of characters to itemize.</param>
		/// <param name="sc">The script control settings.</param>
		/// <param name="ss">The initial state, whose bidi level is the paragraph's.</param>
		/// <param name="items">Receives the items; their CharPos count from <code>pos</code>.</param>
		public static unsafe void Itemize(char[] text, int pos, int len, ScriptControl sc, ScriptState ss, SizedArray<ScriptItem> items)
		{
			CheckRange(text, pos, len);
			items.Length = len + 1;
			int count;
			fixed(char* p = text)
			fixed(ScriptItem* pi = items.Values)
			{
				int hr = Usp10.ScriptItemize(p + pos, len, len + 1, (uint*) &sc, (ushort*) &ss, (SCRIPT_ITEM*) pi, &count);
				if(hr != 0) throw ErrorResult(hr);
			}
			items.Length = count;
		}

		/// <summary>
		/// Generates the glyphs of an item, in visual order, and the cluster of each character.
		/// </summary>
		/// <param name="g">The device context whose font is used, or null to use <code>cache</code> only.</param>
		public static unsafe void Shape(GdiGraphics g, ScriptCache cache, char[] text, int pos, int len, ref ScriptAnalysis sa,
			SizedArray<ushort> glyphs, SizedArray<ushort> logClust, SizedArray<ScriptVisattr> visattr)
		{
			CheckRange(text, pos, len);
			int max = len * 3 / 2 + 16;
			logClust.Length = len;
			glyphs.Length = max;
			visattr.Length = max;
			int count;
			fixed(char* p = text)
			fixed(ScriptAnalysis* psa = &sa)
			fixed(void** psc = &cache.cache)
			fixed(ushort* pg = glyphs.Values)
			fixed(ushort* pc = logClust.Values)
			fixed(ScriptVisattr* pv = visattr.Values)
			{
				int hr = Usp10.ScriptShape(g == null ? null : g.HDC, psc, p + pos, len, max, (SCRIPT_ANALYSIS*) psa, pg, pc, (ushort*) pv, &count);
				if(hr != 0) throw ErrorResult(hr);
			}
			glyphs.Length = count;
			visattr.Length = count;
		}

		/// <summary>
		/// Gives the advance width and offset of each glyph.
		/// </summary>
		/// <returns>The width of the whole item.</returns>
		public static unsafe float Place(GdiGraphics g, ScriptCache cache, SizedArray<ushort> glyphs, SizedArray<ScriptVisattr> visattr,
			ref ScriptAnalysis sa, SizedArray<float> advances, SizedArray<GOffset> offsets)
		{
			int n = glyphs.Length;
			int[] adv = new int[n];
			int* abc = stackalloc int[3];
			offsets.Length = n;
			fixed(ScriptAnalysis* psa = &sa)
			fixed(void** psc = &cache.cache)
			fixed(ushort* pg = glyphs.Values)
			fixed(ScriptVisattr* pv = visattr.Values)
			fixed(int* pa = adv)
			fixed(GOffset* po = offsets.Values)
			{
				int hr = Usp10.ScriptPlace(g == null ? null : g.HDC, psc, pg, n, (ushort*) pv, (SCRIPT_ANALYSIS*) psa, pa, (tagGOFFSET*) po, abc);
				if(hr != 0) throw ErrorResult(hr);
			}
			advances.Length = n;
			for(int i = 0; i < n; i++) advances[i] = GdiGraphics.ip(adv[i]);
			return GdiGraphics.ip(abc[0] + abc[1] + abc[2]);
		}

		/// <summary>
		/// Draws the glyphs of an item at (x, y), the top left of its first glyph in visual order.
		/// </summary>
		/// <param name="justify">Justified advances to use in place of <code>advances</code>, or null.</param>
		public static unsafe void TextOut(GdiGraphics g, ScriptCache cache, float x, float y, ScriptAnalysis sa, SizedArray<ushort> glyphs,
			SizedArray<float> advances, SizedArray<float> justify, SizedArray<GOffset> offsets)
		{
			int[] adv = ToInts(advances), jus = justify == null ? null : ToInts(justify);
			fixed(void** psc = &cache.cache)
			fixed(ushort* pg = glyphs.Values)
			fixed(int* pa = adv)
			fixed(int* pj = jus)
			fixed(GOffset* po = offsets == null ? null : offsets.Values)
			{
				int hr = Usp10.ScriptTextOut(g.HDC, psc, GdiGraphics.iq(x), GdiGraphics.iq(y), (SCRIPT_ANALYSIS*) &sa, pg, glyphs.Length, pa, pj, (tagGOFFSET*) po);
				if(hr != 0) throw ErrorResult(hr);
			}
		}

		/// <summary>
		/// Gives the x offset, from the item's left edge, of the leading or trailing edge of a character.
		/// </summary>
		public static unsafe float CPtoX(int cp, bool trailing, SizedArray<ushort> logClust, SizedArray<ScriptVisattr> visattr,
			SizedArray<float> advances, ScriptAnalysis sa)
		{
			int[] adv = ToInts(advances);
			int x;
			fixed(ushort* pc = logClust.Values)
			fixed(ScriptVisattr* pv = visattr.Values)
			fixed(int* pa = adv)
			{
				int hr = Usp10.ScriptCPtoX(cp, trailing, logClust.Length, adv.Length, pc, (ushort*) pv, pa, (SCRIPT_ANALYSIS*) &sa, &x);
				if(hr != 0) throw ErrorResult(hr);
			}
			return GdiGraphics.ip(x);
		}

		/// <summary>
		/// Gives the character at an x offset from the item's left edge; -1 or the item's length when x is
		/// before its start or after its end.
		/// </summary>
		/// <param name="trailing">1 when x is on the trailing half of the character, else 0.</param>
		public static unsafe int XtoCP(float x, SizedArray<ushort> logClust, SizedArray<ScriptVisattr> visattr,
			SizedArray<float> advances, ScriptAnalysis sa, out int trailing)
		{
			int[] adv = ToInts(advances);
			int cp, tr;
			fixed(ushort* pc = logClust.Values)
			fixed(ScriptVisattr* pv = visattr.Values)
			fixed(int* pa = adv)
			{
				int hr = Usp10.ScriptXtoCP(GdiGraphics.iq(x), logClust.Length, adv.Length, pc, (ushort*) pv, pa, (SCRIPT_ANALYSIS*) &sa, &cp, &tr);
				if(hr != 0) throw ErrorResult(hr);
			}
			trailing = tr;
			return cp;
		}

		/// <summary>
		/// Returns a value indicating whether characters of a buffer need complex script processing.
		/// </summary>
		public static unsafe bool IsComplex(char[] text, int pos, int len, SicFlag flags)
		{
			CheckRange(text, pos, len);
			fixed(char* p = text)
			{
				int hr = Usp10.ScriptIsComplex(p + pos, len, (uint) flags);
				if(hr < 0) throw ErrorResult(hr);
				return hr == 0;
			}
		}

		/// <summary>
		/// Applies national digit substitution to a ScriptState.
		/// </summary>
		public static unsafe void ApplyDigitSubstitution(ScriptDigitSubstitute sds, ScriptControl sc, ref ScriptState ss)
		{
			if(sds == null) throw new ArgumentNullException("sds");
			fixed(SCRIPT_DIGITSUBSTITUTE* p = &sds.value)
			fixed(ScriptState* pss = &ss)
			{
				int hr = Usp10.ScriptApplyDigitSubstitution(p, (uint*) &sc, (ushort*) pss);
				if(hr != 0) throw ErrorResult(hr);
			}
		}

		/// <summary>
		/// Determines the break properties of each character, written to <code>psla</code> from <code>offset</code>.
		/// </summary>
		public static unsafe void Break(char[] text, int pos, int len, ScriptAnalysis sa, ScriptLogAttr[] psla, int offset)
		{
			CheckRange(text, pos, len);
			if(offset < 0 || offset + len > psla.Length) throw new ArgumentOutOfRangeException("offset");
			fixed(char* p = text)
			fixed(ScriptLogAttr* pl = psla)
			{
				int hr = Usp10.ScriptBreak(p + pos, len, (SCRIPT_ANALYSIS*) &sa, (byte*) (pl + offset));
				if(hr != 0) throw ErrorResult(hr);
			}
		}

		/// <summary>
		/// Gives the advance width of each character, in logical order, written to <code>piDX</code> from <code>offset</code>.
		/// </summary>
		public static unsafe void GetLogicalWidths(ScriptAnalysis sa, SizedArray<ushort> logClust, SizedArray<float> piAdvance,
			SizedArray<ScriptVisattr> psva, float[] piDX, int offset)
		{
			int n = logClust.Length;
			if(offset < 0 || offset + n > piDX.Length) throw new ArgumentOutOfRangeException("offset");
			int[] adv = ToInts(piAdvance), dx = new int[n];
			fixed(ushort* pc = logClust.Values)
			fixed(ScriptVisattr* pv = psva.Values)
			fixed(int* pa = adv)
			fixed(int* pd = dx)
			{
				int hr = Usp10.ScriptGetLogicalWidths((SCRIPT_ANALYSIS*) &sa, n, adv.Length, pa, pc, (ushort*) pv, pd);
				if(hr != 0) throw ErrorResult(hr);
			}
			for(int i = 0; i < n; i++) piDX[offset + i] = GdiGraphics.ip(dx[i]);
		}

		/// <summary>
		/// Turns character widths (read from <code>piDx</code> at <code>offset</code>) into glyph widths in <code>piJustify</code>.
		/// </summary>
		public static unsafe void ApplyLogicalWidth(float[] piDx, int offset, SizedArray<ushort> pwLogClust, SizedArray<ScriptVisattr> psva,
			SizedArray<float> piAdvance, ref ScriptAnalysis psa, SizedArray<float> piJustify)
		{
			int n = pwLogClust.Length, glyphs = piAdvance.Length;
			if(offset < 0 || offset + n > piDx.Length) throw new ArgumentOutOfRangeException("offset");
			int[] dx = new int[n], adv = ToInts(piAdvance), jus = new int[glyphs];
			for(int i = 0; i < n; i++) dx[i] = GdiGraphics.iq(piDx[offset + i]);
			int* abc = stackalloc int[3];
			fixed(ushort* pc = pwLogClust.Values)
			fixed(ScriptVisattr* pv = psva.Values)
			fixed(ScriptAnalysis* pa = &psa)
			fixed(int* pd = dx)
			fixed(int* pad = adv)
			fixed(int* pj = jus)
			{
				int hr = Usp10.ScriptApplyLogicalWidth(pd, n, glyphs, pc, (ushort*) pv, pad, (SCRIPT_ANALYSIS*) pa, abc, pj);
				if(hr != 0) throw ErrorResult(hr);
			}
			piJustify.Length = glyphs;
			for(int i = 0; i < glyphs; i++) piJustify[i] = GdiGraphics.ip(jus[i]);
		}

		/// <summary>
		/// Gets the properties of every script Uniscribe knows, indexed by the script number of a ScriptAnalysis.
		/// </summary>
		public static unsafe ScriptPropertiesArray GetProperties()
		{
			ScriptPropertiesArray all = ScriptPropertiesArray.allProperties;
			if(all == null)
			{
				all = new ScriptPropertiesArray();
				fixed(SCRIPT_PROPERTIES*** pp = &all.g_ppScriptProperties)
				fixed(int* pn = &all.maxScript)
				{
					int hr = Usp10.ScriptGetProperties(pp, pn);
					if(hr != 0) throw ErrorResult(hr);
				}
				ScriptPropertiesArray.allProperties = all;
			}
			return all;
		}

		/// <summary>
		/// Gets the system's message for an HRESULT or Win32 error code.
		/// </summary>
		public static string ErrorString(int err)
		{
			return Kernel32.FormatMessage(err);
		}

		internal static int[] ToInts(SizedArray<float> values)
		{
			int[] result = new int[values.Length];
			for(int i = 0; i < result.Length; i++) result[i] = GdiGraphics.iq(values[i]);
			return result;
		}

		private static void CheckRange(char[] text, int pos, int len)
		{
			if(text == null) throw new ArgumentNullException("text");
			if(pos < 0 || len < 0 || pos + len > text.Length) throw new ArgumentOutOfRangeException();
		}
	}
}
