/*
 * Binds the runtime class NSException and holds the name, reason and user info of one exception.
 * Raise builds an exception and wraps it in an ObjectiveCException so managed code can throw it.
 */
namespace GNUstep.Foundation
{
	public partial class NSException : NSObject, INSCopying, INSCoding
	{
		private unsafe static new id NCreateInstance (objc_object* oid)
		{
			return new NSException (oid);
		}

		public static new unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSException");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSException (objc_object *oid)
			: base(oid)
		{
		}

		public NSException ()
		{
		}

		NSString name, reason;
		NSDictionary userInfo;

		/// <summary>
		/// Stores the three values as given; any of them may be null, and the getters then return
		/// null.
		/// </summary>
		public NSException InitWithNameReasonUserInfo (NSString aName, NSString aReason, NSDictionary aUserInfo)
		{
			name = aName;
			reason = aReason;
			userInfo = aUserInfo;
			return this;
		}

		/// <summary>A new exception of that name and reason, wrapped for throwing.</summary>
		internal static ObjectiveCException Raise (string aName, string aReason)
		{
			// Only builds the wrapper and does not throw it; the caller throws it. The message
			// reads as name, a colon, then reason.
			return new ObjectiveCException (new NSException ().InitWithNameReasonUserInfo (new NSString (aName), new NSString (aReason), null), aName + ": " + aReason);
		}

		public NSString Name () { return name; }
		public NSString Reason () { return reason; }
		public NSDictionary UserInfo () { return userInfo; }

		private static Class _pclass = null;
	}
}
