/*
 * Maps the runtime class NSDecimalNumberHandler to a plain NSObject subclass that carries the
 * decimal behaviors interface. Its virtual Scale gives the same answer as the NSDecimalNumber
 * wrapper, short.MaxValue (32767), on every instance unless a subclass overrides it.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDecimalNumberHandler : NSObject, INSDecimalNumberBehaviors {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDecimalNumberHandler (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDecimalNumberHandler._pclass == null)) {
					NSDecimalNumberHandler._pclass =  GNUstep.Foundation.Class.GetClass ("NSDecimalNumberHandler");
					(NSDecimalNumberHandler._pclass).idCreator = new IdCreator (NSDecimalNumberHandler.NCreateInstance);
				}
				return NSDecimalNumberHandler._pclass;
			}
		}
		
		/// <summary>
		/// Virtual counterpart of the static ObjectiveCClass, so code holding a base-typed
		/// reference still gets this class.
		/// </summary>
		public override  Class Class () {
			return NSDecimalNumberHandler.ObjectiveCClass;
		}
		
		internal unsafe  NSDecimalNumberHandler(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSDecimalNumberHandler() {
		}
		
		private static Class _pclass = null;
		/// <summary>NSDecimalNoScale: no rounding to a scale.</summary>
		public virtual short Scale () { return short.MaxValue; }
	}
}
#pragma warning restore 1591
