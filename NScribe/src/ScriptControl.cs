namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_CONTROL structure.
	/// </summary>
	public struct ScriptControl
	{
		private uint _value;
	}
}
