namespace NScribe
{
	public partial class FontFallback
	{
		/// <summary> Drops the font link object. Nothing hands one to this class, so there is none to release.</summary>
		private unsafe void ReleaseLangFont()
		{
			langfont = null;
		}
	}
}
