#if !NotCode
using System;
using System.Runtime;

namespace NScribe
{
/// <summary>
/// Makes available a font object that can be used to create LOGFONT structures
/// for specific character sets.
/// </summary>
public partial class FontFallback : IDisposable
{
	private unsafe IMLangFontLink2* langfont;

	/// <summary>
	/// Releases the resources used by the FontFallback object.
	/// </summary>
	/// <param name="disposing"><code>true</code> to release the font link object;
	/// <code>false</code> to release nothing.
	/// </param>
	protected virtual void Dispose(bool disposing)
	{
		if(disposing)
		{
			ReleaseLangFont();
		}
	}

	/// <summary>
	/// Releases all resources used by this object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}
#endif
