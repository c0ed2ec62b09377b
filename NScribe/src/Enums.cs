using System;

namespace NScribe
{
	/// <summary> Uniscribe and Win32 error codes, as HRESULT or Win32 error values.</summary>
	public enum ErrorCode
	{
		/// <summary> E_FAIL.</summary>
		UnknownError = unchecked((int) 0x80004005)
	}

	/// <summary> GDI character sets.</summary>
	public enum CharSet : byte
	{
		Ansi = 0,
		Default = 1,
		Hebrew = 177,
		Arabic = 178
	}

	/// <summary> The unit in which a <code>GdiGraphics</code> takes its coordinates.</summary>
	public enum GdiUnit
	{
		HundredthDisplay, TenthDisplay, Display, Dip,
		HundredthDocument, TenthDocument, Document,
		TenthPixel, Pixel,
		TenthPoint, Point,
		ThousandthInch, HundredthInch,
		HundredthMillimeter, TenthMillimeter
	}

	/// <summary> Font rendering quality, as the LOGFONT quality values.</summary>
	public enum FontQuality
	{
		Antialiased = 4,
		ClearType = 5
	}

	/// <summary> Raster operation codes.</summary>
	public enum RasterOp : uint
	{
		PatCopy = 0x00F00021
	}

	/// <summary> Indices of device capabilities.</summary>
	public enum DeviceCapIndex
	{
		Technology = 2,
		LogPixelsX = 88,
		LogPixelsY = 90
	}

	/// <summary> Flags controlling how <code>Script.IsComplex</code> analyzes the text.</summary>
	[Flags]
	public enum SicFlag
	{
		Complex = 1,
		AsciiDigit = 2,
		Neutral = 4
	}

	/// <summary> The bidirectional embedding level of text.</summary>
	public enum BidiLevel : byte
	{
		LeftToRight = 0,
		RightToLeft = 1
	}
}
