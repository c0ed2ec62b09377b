/*
 * Builds a readable name of the running system from Environment.OSVersion, with a 32-bit or 64-bit
 * suffix.
 */
using System;

namespace ZendeRel.Utils
{
	public static class OSName
	{
		/// <summary>
		/// A readable name of the running system, e.g. "Windows 7 (6.1.7601) 64-bit".
		/// </summary>
		public static string GetOS()
		{
			OperatingSystem os = Environment.OSVersion;
			string name = os.VersionString;
			if (os.Platform == PlatformID.Win32NT)
			{
				Version v = os.Version;
				// Each entry is the "Major.Minor" version, followed straight away by the name.
				string[] names = { "5.0Windows 2000", "5.1Windows XP", "5.2Windows XP x64", "6.0Windows Vista", "6.1Windows 7", "6.2Windows 8", "6.3Windows 8.1", "10.0Windows 10" };
				foreach (string n in names)
					if (n.StartsWith(v.Major + "." + v.Minor + "W"))
						name = n.Substring(n.IndexOf('W')) + " (" + v + ")";
			}
			return name + (Environment.Is64BitOperatingSystem ? " 64-bit" : " 32-bit");
		}
	}
}
