#if !NotCode
using System;
using System.Globalization;
using NScribe;
using System.Runtime.CompilerServices;

namespace NScribe
{
/// <summary>
/// Provides a set of static methods providing Uniscribe services.
/// </summary>
public partial class Script
{
	/// <summary>
	/// Records a string of language-selection and national digit substitution commands.
	/// </summary>
	/// <param name="culture">
	/// Defines whether national digits or regular Latin digits are used to display 
	/// numbers.
	/// </param>
	/// <returns>Returns the string of commands.</returns>
	public static ScriptDigitSubstitute RecordDigitSubstitution(CultureInfo culture)
	{
		return new ScriptDigitSubstitute(culture);
	}

	/// <summary>
	/// Records a string of language-selection and national digit substitution commands.
	/// </summary>
	/// <returns>Returns the string of commands.</returns>
	/// <seealso cref="Script.RecordDigitSubstitution(CultureInfo)"/>
	public static ScriptDigitSubstitute RecordDigitSubstitution()
	{
		return RecordDigitSubstitution(null);
	}

	/// <summary>
	/// Returns a value indicating whether the characters in a buffer are characters of a
	/// complex script.
	/// </summary>
	/// <param name="text">The buffer to be analyzed.</param>
	/// <param name="flags">Flags controlling how the analysis is performed.</param>
	/// <returns>
	/// <code>true</code> if the rules of a complex script (such as rules associated
	/// with contextual or presentational forms) apply to characters; otherwise,
	/// <code>false</code>
	/// </returns>
	public static bool IsComplex(char[] text, SicFlag flags)
	{
		if(text == null)
		{
			throw new ArgumentNullException();
		}
		return IsComplex(text, 0, text.Length, flags);
	}

	/// <summary>
	/// Returns a value indicating whether the characters in a string are characters of
	/// a complex script.
	/// </summary>
	/// <param name="str">The string to be analyzed.</param>
	/// <param name="flags">Flags controlling how the analysis is performed.</param>
	/// <returns>
	/// <code>true</code> if the rules of a complex script (such as rules associated
	/// with contextual or presentational forms) apply to characters; otherwise,
	/// <code>false</code> 
	/// </returns>
	public static bool IsComplex(string str, SicFlag flags)
	{
		if(str == null)
		{
			throw new ArgumentNullException();
		}
		char[] text = str.ToCharArray();
		return IsComplex(text, 0, text.Length, flags);
	}

	/// <summary>
	/// Applies national digit substitution to an already initialized ScriptState, since
	/// this value is not changed by ScriptItemize. Use the ScriptItemize function if a new
	/// ScriptState must be initialized.
	/// </summary>
	/// <param name="culture">The culture to use for digit substitution.</param>
	/// <param name="sc">The script control settings for this item.</param>
	/// <param name="ss">
	/// Set by ApplyDigitSustitution if the wDefaultDigit member of the
	/// SCRIPT_STATE structure equals SCRIPT_DIGITSUBSTITUTE_CONTEXT or
	/// SCRIPT_DIGITSUBSTITUTE_ICONTEXT, as defined on the ScriptRecordDigitSubstitution()
	/// function. 
	/// </param>
	public static void ApplyDigitSubstitution(CultureInfo culture, ScriptControl sc, ref ScriptState ss)
	{
		ApplyDigitSubstitution(RecordDigitSubstitution(culture), sc, ref ss);
	}

	/// <summary>
	/// Applies national digit substitution to an already initialized ScriptState, since this
	/// value is not changed by ScriptItemize. Use the ScriptItemize function if a new
	/// ScriptState must be initialized.
	/// </summary>
	/// <param name="sc">The script control settings for this item.</param>
	/// <param name="ss">
	/// Set by ApplyDigitSubstitution if the wDefaultDigit member of the
	/// SCRIPT_STATE structure equals SCRIPT_DIGITSUBSTITUTE_CONTEXT or
	/// SCRIPT_DIGITSUBSTITUTE_ICONTEXT, as defined in the ScriptRecordDigitSubstitution()
	/// function. 
	/// </param>
	/// <seealso cref="ApplyDigitSubstitution(CultureInfo, ScriptControl, ref ScriptState)"/>
	public static void ApplyDigitSubstitution(ScriptControl sc, ref ScriptState ss)
	{
		ApplyDigitSubstitution(RecordDigitSubstitution(null), sc, ref ss);
	}

	/// <summary>
	/// Determines the location of potential word-wrap positions.
	/// </summary>
	/// <param name="text">Pointer to the character buffer.</param>
	/// <param name="pos">Start position.</param>
	/// <param name="len">Number of characters to analyze.</param>
	/// <param name="sa">Language analysis of the characters.</param>
	/// <param name="psla">Properties of potential character positions</param>
	public static void Break(char[] text, int pos, int len, ScriptAnalysis sa, SizedArray<ScriptLogAttr> psla)
	{
		psla.Length = len;
		Break(text, pos, len, sa, psla.Values, 0);
	}

	/// <summary>
	/// Retrieves font properties before a font is embedded.
	/// </summary>
	/// <param name="g">
	/// If <code>cache</code> does not contain the font properties for the currently
	/// selected font for <code>g</code>, does so and stores the font properties in
	/// <code>cache</code> for later use.
	/// </param>
	/// <param name="cache">An initialized pointer to hold font properties for the lifetime of the script cache.</param>
	/// <returns>Returns font properties wrapper.</returns>
	public static ScriptFontProperties GetFontProperties(GdiGraphics g, ScriptCache cache)
	{
		return new ScriptFontProperties(g, cache);
	}

	/// <summary>
	/// Retrieves logical glyph advance widths for the glyphs returned by ScriptShape.
	/// </summary>
	/// <param name="sa"> A SCRIPT_ANALYSIS structure for this item.</param>
	/// <param name="logClust">A pointer to an array of character clusters, returned by the ScriptShape function.</param>
	/// <param name="piAdvance">
	/// A pointer to an array that receives the advance widths of the corresponding glyphs,
	/// in logical order. 
	/// </param>
	/// <param name="psva">
	/// A pointer to an array that contains glyph attributes. A pointer to an array of
	/// SCRIPT_VISATTR structures, returned by ScriptShape
	/// </param>
	/// <param name="piDX">
	/// A pointer to an array (of size cChars) that receives the advance widths of the
	/// glyphs, in visual order. Each glyph is assigned an advance width that system will
	/// use to space (justify) clusters, according to the justification algorithm.
	/// </param>
	public static void GetLogicalWidths(ScriptAnalysis sa, SizedArray<ushort> logClust, SizedArray<float> piAdvance, SizedArray<ScriptVisattr> psva, SizedArray<float> piDX)
	{
		piDX.Length = logClust.Length;
		GetLogicalWidths(sa, logClust, piAdvance, psva, piDX.Values, 0);
	}

	/// <summary>
	/// Applies space to glyphs in an item to make it end flush with either side of a run.
	/// </summary>
	/// <param name="piDx">
	/// An array of the advance widths of all the glyphs in a run, in visual order. Each
	/// glyph is assigned an advance width that will used to space (justify) clusters
	/// according to the justification algorithm. 
	/// </param>
	/// <param name="pwLogClust">
	/// An array of cluster mappings that maps each character in psz to the glyph it resolves
	/// to. 
	/// </param>
	/// <param name="psva">
	/// A pointer to a SCRIPT_VISATTR structure that contains glyph attributes, returned by
	/// ScriptShape. 
	/// </param>
	/// <param name="piAdvance">
	/// An array of glyph advance widths.
	/// </param>
	/// <param name="psa">
	/// A pointer to a SCRIPT_ANALYSIS structure that specifies linguistic and display
	/// attributes for the item.
	/// </param>
	/// <param name="piJustify">
	/// An array of justified glyph widths.
	/// </param>
	public static void ApplyLogicalWidth(SizedArray<float> piDx, SizedArray<ushort> pwLogClust, SizedArray<ScriptVisattr> psva, SizedArray<float> piAdvance, ref ScriptAnalysis psa, SizedArray<float> piJustify)
	{
		ApplyLogicalWidth(piDx.Values, 0, pwLogClust, psva, piAdvance, ref psa, piJustify);
	}

	internal static UniscribeException ErrorResult(int err)
	{
		return new UniscribeException((ErrorCode) err, ErrorString(err));
	}
}
}
#endif
