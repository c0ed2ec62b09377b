/*
 * Maps the runtime class NSNotification to a managed wrapper and keeps a notification's name,
 * sender object and user info in managed fields. Only the static factory fills those fields in.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSNotification : NSObject, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSNotification (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSNotification._pclass == null)) {
					NSNotification._pclass =  GNUstep.Foundation.Class.GetClass ("NSNotification");
					(NSNotification._pclass).idCreator = new IdCreator (NSNotification.NCreateInstance);
				}
				return NSNotification._pclass;
			}
		}
		
		public override  Class Class () {
			return NSNotification.ObjectiveCClass;
		}
		
		internal unsafe  NSNotification(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSNotification() {
		}
		
		private static Class _pclass = null;

		/// <summary>
		/// name, anObject and userInfo stay null on instances made by either constructor. The
		/// accessors below return them as stored.
		/// </summary>
		NSString name;
		id anObject;
		NSDictionary userInfo;

		public static NSNotification cls_NotificationWithNameObjectUserInfo (NSString aName, id anObject, NSDictionary aUserInfo)
		{
			// Uses the public constructor and then assigns the fields directly, so every argument,
			// null included, is kept exactly as given.
			var n = new NSNotification ();
			n.name = aName;
			n.anObject = anObject;
			n.userInfo = aUserInfo;
			return n;
		}

		public NSString Name ()
		{
			return name;
		}

		public id Object ()
		{
			return anObject;
		}

		public NSDictionary UserInfo ()
		{
			return userInfo;
		}
	}
}
#pragma warning restore 1591
