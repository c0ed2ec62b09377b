namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_ITEM structure: an item of text and its analysis.
	/// </summary>
	public struct ScriptItem
	{
		/// <summary> The offset of the item's first character.</summary>
		public int CharPos;

		/// <summary> The analysis of the item.</summary>
		public ScriptAnalysis A;
	}
}
