/*
 * Maps the runtime class NSDecimalNumber to a wrapper under NSNumber. Its virtual Scale returns
 * short.MaxValue, 32767, for every instance unless a subclass overrides it.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDecimalNumber : NSNumber, INSDecimalNumberBehaviors {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDecimalNumber (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDecimalNumber._pclass == null)) {
					NSDecimalNumber._pclass =  GNUstep.Foundation.Class.GetClass ("NSDecimalNumber");
					(NSDecimalNumber._pclass).idCreator = new IdCreator (NSDecimalNumber.NCreateInstance);
				}
				return NSDecimalNumber._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDecimalNumber.ObjectiveCClass;
		}
		
		/// <summary>
		/// Adopts an existing native object pointer. NCreateInstance builds wrappers through this
		/// constructor.
		/// </summary>
		internal unsafe  NSDecimalNumber(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSDecimalNumber() {
		}
		
		/// <summary>
		/// Null until ObjectiveCClass is first read. It is private, so it caches NSDecimalNumber's
		/// class apart from the NSNumber wrapper's.
		/// </summary>
		private static Class _pclass = null;
		/// <summary>NSDecimalNoScale: no rounding to a scale.</summary>
		public virtual short Scale () { return short.MaxValue; }
	}
}
#pragma warning restore 1591
