using System.Globalization;
using Uniscribe;

namespace NScribe
{
	/// <summary>
	/// Wraps SCRIPT_DIGITSUBSTITUTE: how a culture wants its digits shown.
	/// </summary>
	public class ScriptDigitSubstitute
	{
		internal SCRIPT_DIGITSUBSTITUTE value;

		/// <summary> Records the digit substitution of <code>culture</code>; null means the user's default.</summary>
		public unsafe ScriptDigitSubstitute(CultureInfo culture)
		{
			fixed(SCRIPT_DIGITSUBSTITUTE* p = &value)
			{
				// 0x400 is LOCALE_USER_DEFAULT.
				int hr = Usp10.ScriptRecordDigitSubstitution(culture == null ? 0x400 : culture.LCID, p);
				if(hr != 0) throw Script.ErrorResult(hr);
			}
		}
	}
}
