namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_STATE structure.
	/// </summary>
	public struct ScriptState
	{
		private ushort _value;

		/// <summary> Gets or sets the bidi embedding level (uBidiLevel, bits 0-4).</summary>
		public BidiLevel BidiLevel
		{
			get { return (BidiLevel) (_value & 0x1F); }
			set { _value = (ushort) (_value & ~0x1F | (byte) value & 0x1F); }
		}

		/// <summary> Gets or sets whether digits at the start of text are shown as Arabic numbers (bit 11).</summary>
		public bool ArabicNumContext
		{
			get { return (_value & 1 << 11) != 0; }
			set { _value = (ushort) (value ? _value | 1 << 11 : _value & ~(1 << 11)); }
		}

		/// <summary> Determines whether the specified object is an equal ScriptState.</summary>
		public override bool Equals(object obj)
		{
			// Only an exact ScriptState type is equal, and a boxed subclass cannot exist because
			// this is a struct.
			if(obj != null && obj.GetType() == typeof(ScriptState))
			{
				ScriptState other = (ScriptState) obj;
				return _value == other._value;
			}
			return false;
		}

		/// <summary> Returns the hash code for this instance.</summary>
		public override int GetHashCode()
		{
			// The 16-bit value fits in the hash code without any loss.
			return _value;
		}
	}
}
