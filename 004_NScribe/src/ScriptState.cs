namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_STATE structure.
	/// </summary>
	public struct ScriptState
	{
		private ushort _value;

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
