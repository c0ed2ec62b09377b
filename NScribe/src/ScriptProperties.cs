using System;
using System.Globalization;

namespace NScribe
{
	/// <summary>
	/// Describes the properties of a script, wrapping a SCRIPT_PROPERTIES structure.
	/// </summary>
	public class ScriptProperties
	{
		/// <summary>
		/// Held so the property table that properties points into stays reachable for as long as
		/// this object exists.
		/// </summary>
		internal ScriptPropertiesArray owner;
		internal unsafe SCRIPT_PROPERTIES* properties;

		///<summary> Gets the language of the script.</summary>
		public unsafe CultureInfo Langid
		{
			// The low 16 bits of the first DWORD hold the primary language id; 0 (no language) is the
			// invariant culture.
			get
			{
				int langid = *(int*) properties & 0xFFFF;
				return langid == 0 ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(langid);
			}
		}

		///<summary> Gets a value indicating whether the script contains only digits.</summary>
		public unsafe bool Numeric
		{
			// Flags in the first DWORD start at bit 16. Bit 16 is numeric, then complex, word
			// breaking and caret info.
			get { return (*(uint*) properties >> 16 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the script requires special shaping or layout.</summary>
		public unsafe bool Complex
		{
			get { return (*(uint*) properties >> 17 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the script requires word breaking.</summary>
		public unsafe bool NeedsWordBreaking
		{
			get { return (*(uint*) properties >> 18 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the script requires caret information.</summary>
		public unsafe bool NeedsCaretInfo
		{
			get { return (*(uint*) properties >> 19 & 1) != 0; }
		}

		///<summary> Gets the character set of the script.</summary>
		public unsafe CharSet CharSet
		{
			// Bits 20 to 27 hold the character set, and the byte cast drops the flags above them.
			get { return (CharSet) (byte) (*(uint*) properties >> 20); }
		}

		///<summary> Gets a value indicating whether the script contains only control characters.</summary>
		public unsafe bool Control
		{
			get { return (*(uint*) properties >> 28 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the script is the private use area.</summary>
		public unsafe bool PrivateUseArea
		{
			get { return (*(uint*) properties >> 29 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the script uses character justification.</summary>
		public unsafe bool NeedsCharacterJustify
		{
			get { return (*(uint*) properties >> 30 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether invalid glyphs are generated.</summary>
		public unsafe bool InvalidGlyph
		{
			get { return (*(uint*) properties >> 31 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether invalid log attributes are generated.</summary>
		public unsafe bool InvalidLogAttr
		{
			// The remaining flags are in the second DWORD, starting at bit 0.
			get { return (*((uint*) properties + 1) & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the script contains combining diacritical marks.</summary>
		public unsafe bool CDM
		{
			get { return (*((uint*) properties + 1) >> 1 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether the character set is ambiguous.</summary>
		public unsafe bool AmbiguousCharSet
		{
			get { return (*((uint*) properties + 1) >> 2 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether cluster sizes vary.</summary>
		public unsafe bool ClusterSizeVaries
		{
			get { return (*((uint*) properties + 1) >> 3 & 1) != 0; }
		}

		///<summary> Gets a value indicating whether invalid sequences are rejected.</summary>
		public unsafe bool RejectInvalid
		{
			get { return (*((uint*) properties + 1) >> 4 & 1) != 0; }
		}

		internal unsafe ScriptProperties(ScriptPropertiesArray owner, SCRIPT_PROPERTIES* properties)
		{
			// Only the pointer is stored, and the structure is read again on every property
			// access.
			this.properties = properties;
			this.owner = owner;
		}

		internal unsafe SCRIPT_PROPERTIES* Value
		{
			get { return properties; }
		}
	}

	/// <summary>
	/// The table of properties of all scripts known to Uniscribe.
	/// </summary>
	public class ScriptPropertiesArray
	{
		internal unsafe SCRIPT_PROPERTIES** g_ppScriptProperties;
		internal int maxScript;
		internal static ScriptPropertiesArray allProperties;

		///<summary> Gets the properties of the script with the specified index.</summary>
		public unsafe ScriptProperties this[int index]
		{
			get
			{
				// Valid indices are 0 to maxScript-1. Anything else throws instead of reading past
				// the table.
				if(index >= 0 && index < maxScript)
				{
					return new ScriptProperties(this, g_ppScriptProperties[index]);
				}
				throw new ArgumentOutOfRangeException();
			}
		}

		///<summary> Gets the number of scripts.</summary>
		public int Count
		{
			get { return maxScript; }
		}

		internal ScriptPropertiesArray()
		{
		}
	}
}
