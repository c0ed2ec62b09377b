// Stand-in for the serial-number checker, whose algorithm is not part of this code: it refuses
// every serial and grants nothing, so no key can pass.
namespace MineTro.Datas
{
	using GNUstep.Foundation;

	public class LicenseManager : NSObject
	{
		/// <summary>Refuses every serial.</summary>
		public bool CheckSerialNumber(NSString serial) { return false; }

		public NSString SerialNumber() { return ""; }
		public int NumberOfUsers() { return 0; }
		public int LicenseVersionNumber() { return 0; }
		public int LicensedModules() { return 0; }
		public int Module1Expiry() { return 0; }
		public int Module2Expiry() { return 0; }
		public int Module3Expiry() { return 0; }
		public NSDate ExpiryDate1() { return null; }
		public NSDate ExpiryDate2() { return null; }
	}
}
