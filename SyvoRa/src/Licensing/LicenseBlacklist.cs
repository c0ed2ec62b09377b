/*
 * Holds lists of license keys, serial keys and serial key ranges read from XML, with one shared
 * instance built lazily from the embedded blacklist resource. The XmlArrayItem attributes name the
 * item elements of each list in that XML.
 */
using System;
using MineTro.GUI.XmlSerialization;
using System.Collections.Generic;
using SyvoRa.Licensing;


namespace SyvoRa.Licensing
{
	[Serializable]
	public class LicenseBlacklist
	{
		public static LicenseBlacklist Shared
		{
			get
			{
				// The lock lets only one caller deserialize; later calls return the cached
				// instance.
				lock (typeof(LicenseBlacklist))
				{

					if (_shared == null)
					{
						System.Xml.Serialization.XmlSerializer serialiser =
							new System.Xml.Serialization.XmlSerializer(
								typeof(LicenseBlacklist));

						using (System.IO.StringReader xmlReader =
							new System.IO.StringReader(LicenseResources.blacklist))
						{
							_shared = (LicenseBlacklist)serialiser.Deserialize(xmlReader);
						}
					}

					return _shared;
				}
			}
		}

		private volatile static LicenseBlacklist _shared;
		
		/// <summary>
		/// Each entry is read from a "license" element inside this property's array element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("license")]
		
		public List<string> LicenceKeys	{
			get {
				return _licenseKeys;
			}
			set {
				_licenseKeys = value;
			}
		}
		
		/// <summary>
		/// Initialised non-null, so XML that lacks this list still yields an empty list.
		/// </summary>
		private List<string> _licenseKeys = new List<string>();
		/// <summary>
		/// Each entry is read from a "key" element inside this property's array element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("key")]
		
		
		public List<string> SerialKeys	{
			get {
				return _serialKeys;
			}
			set {
				_serialKeys = value;
			}
		}
		
		private List<string> _serialKeys = new List<string>();
		
		public List<SerialKeyRange> SerialKeyRanges	{
			get {
				return _serialKeyRanges;
			}
			set {
				_serialKeyRanges = value;
			}
		}
		
		private List<SerialKeyRange> _serialKeyRanges = new List<SerialKeyRange>();
	}
	
	/// <summary>
	/// Begin and End are plain strings, and nothing here compares or orders them. The parameterless
	/// constructor serves XmlSerializer.
	/// </summary>
	[Serializable]
	public class SerialKeyRange
	{
		public SerialKeyRange()
		{
		}

		public SerialKeyRange(string begin, string end)
		{
			_begin = begin;
			_end = end;
		}

		public string Begin
		{
			get
			{
				return _begin;
			}

			set
			{
				_begin = value;
			}
		}
		private string _begin;

		public string End
		{
			get
			{
				return _end;
			}

			set
			{
				_end = value;
			}
		}
		private string _end;
	}
}
