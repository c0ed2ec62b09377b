// Stand-in for the Windows header types (windef.h, wingdi.h, usp10.h, mlang.h) that NScribe's native calls use.
using System.Runtime.InteropServices;

/// <summary>Opaque device context handle.</summary>
public struct HDC__ { private int unused; }

/// <summary>Opaque bitmap handle.</summary>
public struct HBITMAP__ { private int unused; }

/// <summary>Opaque font handle.</summary>
public struct HFONT__ { private int unused; }

/// <summary>The MLang font link interface; only ever held through a pointer.</summary>
public struct IMLangFontLink2 { private int unused; }

/// <summary>TEXTMETRICW, 60 bytes.</summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct tagTEXTMETRICW
{
	public int tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth,
		tmMaxCharWidth, tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
	public char tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar;
	public byte tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
}

/// <summary>GOFFSET: the offset of a combining glyph.</summary>
public struct tagGOFFSET { public int du; public int dv; }

/// <summary>SCRIPT_PROPERTIES: two DWORDs of bit fields.</summary>
public struct SCRIPT_PROPERTIES { public uint bits0; public uint bits1; }

/// <summary>SCRIPT_ANALYSIS: eScript:10, fRTL, fLayoutRTL, fLinkBefore, fLinkAfter, fLogicalOrder, fNoGlyphIndex; then SCRIPT_STATE.</summary>
public struct SCRIPT_ANALYSIS { public ushort bits; public ushort state; }

/// <summary>SCRIPT_ITEM.</summary>
public struct SCRIPT_ITEM { public int iCharPos; public SCRIPT_ANALYSIS a; }

/// <summary>SCRIPT_FONTPROPERTIES.</summary>
public struct SCRIPT_FONTPROPERTIES
{
	public int cBytes;
	public ushort wgBlank, wgDefault, wgInvalid, wgKashida;
	public int iKashidaWidth;
}

/// <summary>SCRIPT_DIGITSUBSTITUTE: NationalDigitLanguage:16, TraditionalDigitLanguage:16; DigitSubstitute:8; reserved.</summary>
public struct SCRIPT_DIGITSUBSTITUTE { public uint languages; public uint substitute; public uint reserved; }
