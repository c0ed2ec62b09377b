namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_LOGATTR structure: the break properties of a character.
	/// </summary>
	public struct ScriptLogAttr
	{
		private byte _value;

		/// <summary> Gets a value indicating whether a line may break before this character.</summary>
		public bool SoftBreak { get { return (_value & 1) != 0; } }

		/// <summary> Gets a value indicating whether this character is white space.</summary>
		public bool WhiteSpace { get { return (_value >> 1 & 1) != 0; } }

		/// <summary> Gets a value indicating whether the caret may stop before this character.</summary>
		public bool CharStop { get { return (_value >> 2 & 1) != 0; } }

		/// <summary> Gets a value indicating whether a word starts at this character.</summary>
		public bool WordStop { get { return (_value >> 3 & 1) != 0; } }
	}
}
