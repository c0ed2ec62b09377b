/*
 * Wraps the native NSNumber class and keeps its number as a boxed double in the value field
 * inherited from NSValue. The factories convert int, float and bool to that double, and every
 * accessor reads it back through DoubleValue, which gives 0 when nothing is stored.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	
	
	/// <summary>
	/// Wraps the native NSNumber class, a subclass of NSValue. Handles become NSNumber wrappers
	/// through NCreateInstance.
	/// </summary>
	public class NSNumber : NSValue, INSCopying, INSCoding {
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSNumber (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				// This has its own cache apart from NSValue's, so NSNumber handles get the
				// NSNumber creator.
				if ((NSNumber._pclass == null)) {
					NSNumber._pclass =  GNUstep.Foundation.Class.GetClass ("NSNumber");
					(NSNumber._pclass).idCreator = new IdCreator (NSNumber.NCreateInstance);
				}
				return NSNumber._pclass;
			}
		}
		
		public override  Class Class () {
			return NSNumber.ObjectiveCClass;
		}
		
		internal unsafe  NSNumber(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSNumber() {
		}
		
		private static Class _pclass = null;

		/// <summary>
		/// Every factory stores a double, so NSValue's IsEqual treats NumberWithInt(1) and
		/// NumberWithDouble(1.0) as equal.
		/// </summary>
		public static NSNumber cls_NumberWithInt (int value) { return new NSNumber { value = (double)value }; }
		public static NSNumber cls_NumberWithFloat (float value) { return new NSNumber { value = (double)value }; }
		public static NSNumber cls_NumberWithDouble (double value) { return new NSNumber { value = value }; }
		public static NSNumber cls_NumberWithBool (bool value) { return new NSNumber { value = value ? 1.0 : 0.0 }; }
		/// <summary>
		/// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
		/// </summary>
		public int IntValue () { return (int)DoubleValue (); }
		public float FloatValue () { return (float)DoubleValue (); }
		public double DoubleValue () { return value == null ? 0 : (double)value; }
		/// <summary>
		/// Any nonzero value is true, so 0.5 gives true although IntValue gives 0.
		/// </summary>
		public bool BoolValue () { return DoubleValue () != 0; }
	}
}
#pragma warning restore 1591
