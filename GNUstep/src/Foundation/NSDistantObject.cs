/*
 * Maps the runtime class NSDistantObject to a subclass of the NSProxy wrapper, so it inherits that
 * wrapper's identity and reference-counting members.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	public class NSDistantObject : NSProxy, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSDistantObject (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSDistantObject._pclass == null)) {
					NSDistantObject._pclass =  GNUstep.Foundation.Class.GetClass ("NSDistantObject");
					(NSDistantObject._pclass).idCreator = new IdCreator (NSDistantObject.NCreateInstance);
				}
				return NSDistantObject._pclass;
			}
		}
		
		public override  Class Class () {
			return NSDistantObject.ObjectiveCClass;
		}
		
		internal unsafe  NSDistantObject(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSDistantObject() {
		}
		
		private static Class _pclass = null;
		/// <summary>
		/// Writes nothing to aCoder.
		/// </summary>
		public virtual void EncodeWithCoder (NSCoder aCoder) { }
		/// <summary>
		/// Ignores aDecoder and returns this same instance unchanged, so the result is never null.
		/// </summary>
		public virtual id InitWithCoder (NSCoder aDecoder) { return this; }
	}
}
#pragma warning restore 1591
