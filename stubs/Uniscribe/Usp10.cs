// Stand-in for the Uniscribe (usp10) calls NScribe makes: runs split by script and by the Unicode bidi class of their
// characters, one glyph (the character itself) per character, advances measured with System.Drawing.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Uniscribe
{
	/// <summary>
	/// Only six scripts exist here: any letter outside the Hebrew and Arabic ranges counts as Latin
	/// (2), whereas Uniscribe gives each writing system its own script, such as Thai or Devanagari.
	/// </summary>
	public static unsafe class Usp10
	{
		private const int S_OK = 0, S_FALSE = 1;
		private const int E_PENDING = unchecked((int) 0x8000000A), E_INVALIDARG = unchecked((int) 0x80070057),
			E_OUTOFMEMORY = unchecked((int) 0x8007000E);

		// Scripts: their numbers are the eScript of SCRIPT_ANALYSIS.
		private const int Undefined = 0, Control = 1, Latin = 2, Digit = 3, Hebrew = 4, Arabic = 5;
		// SCRIPT_PROPERTIES: langid:16, fNumeric, fComplex, ..., bCharSet at bit 20, fControl at bit 28; fCDM is bit 1 of the second DWORD.
		private static readonly uint[,] scriptBits =
		{
			{ 0, 0 }, { 1u << 28, 0 }, { 0x09, 0 }, { 1u << 16, 0 },
			{ 0x0D | 1u << 17 | 177u << 20, 2 }, { 0x01 | 1u << 17 | 178u << 20, 2 },
		};
		private static SCRIPT_PROPERTIES** properties;

		// Unicode bidi classes.
		private const int L = 0, R = 1, AL = 2, EN = 3, ES = 4, ET = 5, AN = 6, CS = 7, NSM = 8, BN = 9, B = 10, S = 11, WS = 12, ON = 13;

		internal static int ScriptOf(char c)
		{
			if (c >= '0' && c <= '9') return Digit;
			if (c >= '\u0590' && c <= '\u05FF' || c >= '\uFB1D' && c <= '\uFB4F') return Hebrew;
			if (c >= '\u0600' && c <= '\u06FF' || c >= '\u0750' && c <= '\u077F' || c >= '\uFB50' && c <= '\uFDFF'
				|| c >= '\uFE70' && c <= '\uFEFE') return Arabic;
			if (char.IsControl(c)) return Control;
			return char.IsLetter(c) ? Latin : Undefined;
		}

		internal static bool IsMark(char c)
		{
			UnicodeCategory cat = char.GetUnicodeCategory(c);
			return cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark;
		}

		private static bool IsZeroWidth(char c)
		{
			return IsMark(c) || char.IsControl(c) || char.GetUnicodeCategory(c) == UnicodeCategory.Format;
		}

		/// <summary>
		/// Characters not listed are classed by their .NET category, so letters of other
		/// right-to-left scripts such as Syriac or Thaana come out L here, while the Unicode data
		/// Uniscribe follows makes them right-to-left.
		/// </summary>
		internal static int BidiClass(char c)
		{
			switch (c)
			{
				case '\n': case '\r': case '\u001C': case '\u001D': case '\u001E': case '\u0085': case '\u2029': return B;
				case '\t': case '\u000B': case '\u001F': return S;
				case '+': case '-': return ES;
				case ',': case '.': case ':': case '/': case '\u00A0': case '\u060C': return CS;
				case '#': case '%': case '\u00B0': case '\u066A': return ET;
			}
			if (c >= '0' && c <= '9' || c >= '\u06F0' && c <= '\u06F9') return EN;
			if (c >= '\u0660' && c <= '\u066C') return AN;
			if (IsMark(c)) return NSM;
			int script = ScriptOf(c);
			if (script == Hebrew) return R;
			if (script == Arabic) return AL;
			UnicodeCategory cat = char.GetUnicodeCategory(c);
			if (cat == UnicodeCategory.CurrencySymbol) return ET;
			if (cat == UnicodeCategory.SpaceSeparator || c == '\f') return WS;
			if (cat == UnicodeCategory.Control || cat == UnicodeCategory.Format) return BN;
			return char.IsLetter(c) || cat == UnicodeCategory.SpacingCombiningMark || cat == UnicodeCategory.LetterNumber ? L : ON;
		}

		private static bool Neutral(int t)
		{
			return t == B || t == S || t == WS || t == ON;
		}

		/// <summary>Embedding levels of one paragraph by the implicit bidi rules (no explicit embeddings).</summary>
		private static int[] Levels(char* s, int n, int e, bool arabicNumContext)
		{
			int[] orig = new int[n], t = new int[n], lvl = new int[n];
			int sos = (e & 1) != 0 ? R : L;
			for (int i = 0; i < n; i++) t[i] = orig[i] = BidiClass(s[i]);
			for (int i = 0; i < n; i++) // W1
				if (t[i] == NSM) t[i] = i == 0 ? sos : (t[i - 1] == B || t[i - 1] == S ? ON : t[i - 1]);
			int last = arabicNumContext ? AL : sos;
			for (int i = 0; i < n; i++) // W2, W3
			{
				if (t[i] == L || t[i] == R || t[i] == AL) last = t[i];
				else if (t[i] == EN && last == AL) t[i] = AN;
			}
			for (int i = 0; i < n; i++) if (t[i] == AL) t[i] = R;
			for (int i = 1; i + 1 < n; i++) // W4
			{
				if (t[i] == ES && t[i - 1] == EN && t[i + 1] == EN) t[i] = EN;
				else if (t[i] == CS && t[i - 1] == t[i + 1] && (t[i - 1] == EN || t[i - 1] == AN)) t[i] = t[i - 1];
			}
			for (int i = 0; i < n; i++) // W5
			{
				if (t[i] != ET) continue;
				int j = i;
				while (j < n && t[j] == ET) j++;
				if (i > 0 && t[i - 1] == EN || j < n && t[j] == EN) for (int k = i; k < j; k++) t[k] = EN;
				i = j - 1;
			}
			for (int i = 0; i < n; i++) if (t[i] == ES || t[i] == ET || t[i] == CS || t[i] == BN) t[i] = ON; // W6
			last = sos;
			for (int i = 0; i < n; i++) // W7
			{
				if (t[i] == L || t[i] == R) last = t[i];
				else if (t[i] == EN && last == L) t[i] = L;
			}
			for (int i = 0; i < n; i++) // N1, N2
			{
				if (!Neutral(t[i])) continue;
				int j = i;
				while (j < n && Neutral(t[j])) j++;
				int before = i == 0 ? sos : (t[i - 1] == L ? L : R), after = j == n ? sos : (t[j] == L ? L : R);
				for (int k = i; k < j; k++) t[k] = before == after ? before : sos;
				i = j - 1;
			}
			for (int i = 0; i < n; i++) // I1, I2
			{
				if ((e & 1) == 0) lvl[i] = t[i] == R ? e + 1 : t[i] == AN || t[i] == EN ? e + 2 : e;
				else lvl[i] = t[i] == R ? e : e + 1;
			}
			for (int i = n - 1, trailing = 1; i >= 0; i--) // L1: separators and the white space before them
			{
				if (orig[i] == B || orig[i] == S) { lvl[i] = e; trailing = 1; }
				else if (trailing == 1 && (orig[i] == WS || orig[i] == BN)) lvl[i] = e;
				else trailing = 0;
			}
			return lvl;
		}

		/// <summary>
		/// The control argument is ignored here, so settings such as merging neutral items or
		/// context digits change nothing, unlike Uniscribe, which applies them while itemizing.
		/// </summary>
		public static int ScriptItemize(char* s, int n, int maxItems, uint* control, ushort* state, SCRIPT_ITEM* items, int* count)
		{
			if (s == null || n <= 0 || maxItems < 2 || items == null || count == null) return E_INVALIDARG;
			ushort ss = state != null ? *state : (ushort) 0;
			int[] lvl = Levels(s, n, ss & 0x1F, (ss >> 11 & 1) != 0);
			int[] scr = new int[n];
			for (int i = 0; i < n; i++) scr[i] = ScriptOf(s[i]);
			// Neutrals and marks join the script next to them at the same level: before them, else after them.
			for (int i = 1; i < n; i++)
				if (scr[i] == Undefined && lvl[i] == lvl[i - 1] && scr[i - 1] != Control) scr[i] = scr[i - 1];
			for (int i = n - 2; i >= 0; i--)
				if (scr[i] == Undefined && lvl[i] == lvl[i + 1] && scr[i + 1] != Control) scr[i] = scr[i + 1];
			int k = 0;
			for (int i = 0; i < n; i++)
			{
				if (i > 0 && lvl[i] == lvl[i - 1] && scr[i] == scr[i - 1]) continue;
				if (k + 1 >= maxItems) return E_OUTOFMEMORY;
				items[k].iCharPos = i;
				items[k].a.bits = (ushort) (scr[i] | ((lvl[i] & 1) != 0 ? 3 << 10 : 0));
				items[k].a.state = (ushort) (ss & ~0x1F | lvl[i]);
				k++;
			}
			items[k].iCharPos = n;
			items[k].a = new SCRIPT_ANALYSIS();
			*count = k;
			return S_OK;
		}

		/// <summary>The font a call works with: the cached one, else the DC's, which is then cached.</summary>
		private static int Font(HDC__* hdc, void** cache, out FontObj f)
		{
			f = null;
			if (cache == null) return E_INVALIDARG;
			if (*cache != null) f = (FontObj) GCHandle.FromIntPtr((IntPtr) (*cache)).Target;
			else if (hdc == null) return E_PENDING;
			else
			{
				f = Gdi32.SelectedFont(hdc);
				if (f == null) return E_INVALIDARG;
				*cache = (void*) GCHandle.ToIntPtr(GCHandle.Alloc(f));
			}
			return S_OK;
		}

		public static int ScriptFreeCache(void** cache)
		{
			if (cache != null && *cache != null)
			{
				GCHandle.FromIntPtr((IntPtr) (*cache)).Free();
				*cache = null;
			}
			return S_OK;
		}

		/// <summary>
		/// Only these four bracket pairs are mirrored here; Uniscribe mirrors every character the
		/// Unicode data marks as mirrored, such as « and ».
		/// </summary>
		private static char Mirror(char c)
		{
			int i = "()[]{}<>".IndexOf(c);
			return i < 0 ? c : ")(][}{><"[i];
		}

		public static int ScriptShape(HDC__* hdc, void** cache, char* s, int n, int maxGlyphs, SCRIPT_ANALYSIS* sa,
			ushort* glyphs, ushort* logClust, ushort* visattr, int* count)
		{
			FontObj f;
			int hr = Font(hdc, cache, out f);
			if (hr != S_OK) return hr;
			if (s == null || n <= 0 || sa == null) return E_INVALIDARG;
			if (maxGlyphs < n) return E_OUTOFMEMORY;
			bool rtl = (sa->bits >> 10 & 1) != 0;
			for (int i = 0; i < n; i++)
			{
				int g = rtl ? n - 1 - i : i;
				char c = s[i];
				glyphs[g] = rtl ? Mirror(c) : c;
				logClust[i] = (ushort) g;
				// uJustification (blank 4, character 2, none 0), fClusterStart, fDiacritic, fZeroWidth.
				int v = (c == ' ' ? 4 : IsZeroWidth(c) ? 0 : 2) | 1 << 4;
				if (IsMark(c)) v |= 1 << 5;
				if (IsZeroWidth(c)) v |= 1 << 6;
				visattr[g] = (ushort) v;
			}
			*count = n;
			return S_OK;
		}

		/// <summary>
		/// Every glyph offset comes out zero and the ABC width is the plain sum with no A or C
		/// overhang, whereas Uniscribe takes combining-mark offsets and overhangs from the font.
		/// </summary>
		public static int ScriptPlace(HDC__* hdc, void** cache, ushort* glyphs, int n, ushort* visattr, SCRIPT_ANALYSIS* sa,
			int* advance, tagGOFFSET* offset, int* abc)
		{
			FontObj f;
			int hr = Font(hdc, cache, out f);
			if (hr != S_OK) return hr;
			int sum = 0;
			for (int i = 0; i < n; i++)
			{
				advance[i] = (visattr[i] >> 6 & 1) != 0 ? 0 : Gdi32.Width(f, (char) glyphs[i]);
				offset[i] = new tagGOFFSET();
				sum += advance[i];
			}
			if (abc != null)
			{
				abc[0] = abc[2] = 0;
				abc[1] = sum;
			}
			return S_OK;
		}

		public static int ScriptTextOut(HDC__* hdc, void** cache, int x, int y, SCRIPT_ANALYSIS* sa, ushort* glyphs, int n,
			int* advance, int* justify, tagGOFFSET* offset)
		{
			FontObj f;
			int hr = Font(hdc, cache, out f);
			if (hr != S_OK) return hr;
			if (hdc == null || sa == null) return E_INVALIDARG;
			return Gdi32.DrawGlyphs(hdc, x, y, glyphs, n, justify != null ? justify : advance, offset, (sa->bits >> 10 & 1) != 0)
				? S_OK : E_INVALIDARG;
		}

		/// <summary>
		/// Soft breaks fall only after white space or between a hyphen and a following letter or
		/// digit, where Uniscribe applies each script's line-breaking rules, for example between
		/// Chinese ideographs.
		/// </summary>
		public static int ScriptBreak(char* s, int n, SCRIPT_ANALYSIS* sa, byte* logAttr)
		{
			if (s == null || n <= 0 || logAttr == null) return E_INVALIDARG;
			for (int i = 0; i < n; i++)
			{
				char c = s[i];
				bool ws = char.IsWhiteSpace(c), inner = IsMark(c) || char.IsLowSurrogate(c);
				// fSoftBreak, fWhiteSpace, fCharStop, fWordStop.
				int b = (ws ? 2 : 0) | (inner ? 0 : 4);
				if (i > 0 && !ws && !inner && (char.IsWhiteSpace(s[i - 1]) || s[i - 1] == '-' && char.IsLetterOrDigit(c))) b |= 1;
				if (char.IsLetterOrDigit(c) && (i == 0 || !char.IsLetterOrDigit(s[i - 1]))) b |= 8;
				logAttr[i] = (byte) b;
			}
			return S_OK;
		}

		/// <summary>
		/// SIC_COMPLEX matches only Hebrew and Arabic here; Uniscribe counts every script that
		/// needs complex shaping, such as Thai or the Indic scripts.
		/// </summary>
		public static int ScriptIsComplex(char* s, int n, uint flags)
		{
			if (s == null || n < 0) return E_INVALIDARG;
			for (int i = 0; i < n; i++)
			{
				int script = ScriptOf(s[i]), bidi = BidiClass(s[i]);
				if ((flags & 1) != 0 && (script == Hebrew || script == Arabic)) return S_OK; // SIC_COMPLEX
				if ((flags & 2) != 0 && script == Digit) return S_OK; // SIC_ASCIIDIGIT
				if ((flags & 4) != 0 && (bidi == WS || bidi == ON)) return S_OK; // SIC_NEUTRAL
			}
			return S_FALSE;
		}

		public static int ScriptGetLogicalWidths(SCRIPT_ANALYSIS* sa, int nChars, int nGlyphs, int* glyphWidth, ushort* logClust,
			ushort* visattr, int* dx)
		{
			for (int i = 0; i < nChars; i++)
			{
				if (logClust[i] >= nGlyphs) return E_INVALIDARG;
				dx[i] = glyphWidth[logClust[i]];
			}
			return S_OK;
		}

		public static int ScriptApplyLogicalWidth(int* dx, int nChars, int nGlyphs, ushort* logClust, ushort* visattr,
			int* advance, SCRIPT_ANALYSIS* sa, int* abc, int* justify)
		{
			int sum = 0;
			for (int i = 0; i < nChars; i++)
			{
				if (logClust[i] >= nGlyphs) return E_INVALIDARG;
				justify[logClust[i]] = dx[i];
				sum += dx[i];
			}
			if (abc != null)
			{
				abc[0] = abc[2] = 0;
				abc[1] = sum;
			}
			return S_OK;
		}

		public static int ScriptCPtoX(int cp, bool trailing, int nChars, int nGlyphs, ushort* logClust, ushort* visattr,
			int* advance, SCRIPT_ANALYSIS* sa, int* x)
		{
			bool rtl = (sa->bits >> 10 & 1) != 0;
			int total = 0;
			for (int i = 0; i < nGlyphs; i++) total += advance[i];
			if (cp < 0 || cp >= nChars)
			{
				*x = (cp < 0) == rtl ? total : 0;
				return S_OK;
			}
			int g = logClust[cp], before = 0;
			for (int i = 0; i < g; i++) before += advance[i];
			*x = before + (trailing != rtl ? advance[g] : 0);
			return S_OK;
		}

		public static int ScriptXtoCP(int x, int nChars, int nGlyphs, ushort* logClust, ushort* visattr, int* advance,
			SCRIPT_ANALYSIS* sa, int* cp, int* trailing)
		{
			bool rtl = (sa->bits >> 10 & 1) != 0;
			int start = 0;
			for (int g = 0; g < nGlyphs; start += advance[g], g++)
			{
				if (x < start || x >= start + advance[g]) continue;
				for (int i = 0; i < nChars; i++)
					if (logClust[i] == g)
					{
						*cp = i;
						*trailing = (x >= start + advance[g] / 2.0) != rtl ? 1 : 0;
						return S_OK;
					}
			}
			// Before the start of the run: -1 trailing; after its end: nChars leading.
			bool beforeStart = x < 0 != rtl;
			*cp = beforeStart ? -1 : nChars;
			*trailing = beforeStart ? 1 : 0;
			return S_OK;
		}

		public static int ScriptGetFontProperties(HDC__* hdc, void** cache, SCRIPT_FONTPROPERTIES* p)
		{
			FontObj f;
			int hr = Font(hdc, cache, out f);
			if (hr != S_OK) return hr;
			if (p == null || p->cBytes != sizeof(SCRIPT_FONTPROPERTIES)) return E_INVALIDARG;
			p->wgBlank = ' ';
			p->wgDefault = p->wgInvalid = 0;
			p->wgKashida = '\u0640';
			p->iKashidaWidth = Gdi32.Width(f, '\u0640');
			return S_OK;
		}

		/// <summary>
		/// The table holds only the six scripts above, so count is 6, while Uniscribe's table has
		/// an entry for each script it supports.
		/// </summary>
		public static int ScriptGetProperties(SCRIPT_PROPERTIES*** pp, int* count)
		{
			int n = scriptBits.GetLength(0);
			lock (Gdi32.Lock)
			{
				if (properties == null)
				{
					SCRIPT_PROPERTIES** table = (SCRIPT_PROPERTIES**) Marshal.AllocHGlobal(n * (IntPtr.Size + sizeof(SCRIPT_PROPERTIES)));
					SCRIPT_PROPERTIES* p = (SCRIPT_PROPERTIES*) (table + n);
					for (int i = 0; i < n; i++)
					{
						p[i].bits0 = scriptBits[i, 0];
						p[i].bits1 = scriptBits[i, 1];
						table[i] = p + i;
					}
					properties = table;
				}
			}
			if (pp != null) *pp = properties;
			if (count != null) *count = n;
			return S_OK;
		}

		public static int ScriptRecordDigitSubstitution(int lcid, SCRIPT_DIGITSUBSTITUTE* sds)
		{
			if (sds == null) return E_INVALIDARG;
			CultureInfo c;
			try { c = lcid == 0x400 ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(lcid); }
			catch (ArgumentException) { return E_INVALIDARG; }
			uint lang = (uint) c.LCID & 0x3FF;
			DigitShapes shape = c.NumberFormat.DigitSubstitution;
			// SCRIPT_DIGITSUBSTITUTE_CONTEXT 0, _NONE 1, _NATIONAL 2.
			sds->languages = lang | lang << 16;
			sds->substitute = shape == DigitShapes.Context ? 0u : shape == DigitShapes.None ? 1u : 2u;
			sds->reserved = 0;
			return S_OK;
		}

		public static int ScriptApplyDigitSubstitution(SCRIPT_DIGITSUBSTITUTE* sds, uint* control, ushort* state)
		{
			if (sds == null) return E_INVALIDARG;
			if (control != null)
				*control = *control & ~0x1FFFFu | sds->languages & 0xFFFF | (sds->substitute == 0 ? 1u << 16 : 0);
			if (state != null)
				*state = (ushort) (*state & ~(1 << 8) | (sds->substitute != 1 ? 1 << 8 : 0));
			return S_OK;
		}
	}
}
