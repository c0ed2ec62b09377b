using System;

namespace NScribe
{
	/// <summary>
	/// Managed equivalent of the SCRIPT_ANALYSIS structure.
	/// </summary>
	public struct ScriptAnalysis
	{
		private ushort _value;

		/// <summary> The state of the item.</summary>
		public ScriptState S;

		/// <summary> Gets the properties of the item's script (eScript, bits 0-9).</summary>
		public ScriptProperties ScriptProperties
		{
			get { return Script.GetProperties()[_value & 0x3FF]; }
		}

		/// <summary> Determines whether the specified object is an equal ScriptAnalysis.</summary>
		public override bool Equals(object obj)
		{
			if(obj != null && obj.GetType() == typeof(ScriptAnalysis))
			{
				ScriptAnalysis other = (ScriptAnalysis) obj;
				return _value == other._value && S.Equals(other.S);
			}
			return false;
		}

		/// <summary> Returns the hash code for this instance.</summary>
		public override int GetHashCode()
		{
			// The state goes in the low 16 bits and _value in the high 16 bits, so equal structs
			// hash the same.
			return S.GetHashCode() | _value << 16;
		}
	}
}
