namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_VISATTR structure: the visual attributes of a glyph.
	/// </summary>
	public struct ScriptVisattr
	{
		private ushort _value;
	}
}
