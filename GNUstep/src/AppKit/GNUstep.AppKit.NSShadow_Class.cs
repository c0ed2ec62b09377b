/*
 * Binds NSShadow to its runtime class and keeps the color, offset and blur radius in managed
 * fields. Init fills in the default color, while the getters and setters read and write the fields
 * directly with no checks.
 */
namespace GNUstep.AppKit
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class NSShadow : NSObject, INSCopying, INSCoding
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new NSShadow (oid);
		}

		static private Class _pclass = null;

		/// <summary>
		/// This stays null until Init or SetShadowColor assigns it.
		/// </summary>
		NSColor shadowColor;
		NSSize shadowOffset;
		float shadowBlurRadius;

		/// <summary>No offset, no blur, black at one third opacity.</summary>
		public override id Init ()
		{
			// Only the color is set here. The offset stays a zero NSSize and the blur radius stays
			// 0, which are the field defaults. The alpha 1f/3 is about 0.333.
			shadowColor = NSColor.cls_ColorWithCalibratedRedGreenBlueAlpha (0, 0, 0, 1f / 3);
			return this;
		}

		/// <summary>
		/// Each setter stores the value exactly as given, with no range check, so a negative blur
		/// radius or a null color is kept as it is.
		/// </summary>
		public NSColor ShadowColor () { return shadowColor; }
		public void SetShadowColor (NSColor color) { shadowColor = color; }
		public NSSize ShadowOffset () { return shadowOffset; }
		public void SetShadowOffset (NSSize offset) { shadowOffset = offset; }
		public float ShadowBlurRadius () { return shadowBlurRadius; }
		public void SetShadowBlurRadius (float radius) { shadowBlurRadius = radius; }
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("NSShadow");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe NSShadow (objc_object* oid) 
			: base (oid)
				{
			}
		
		public NSShadow () : base () 
		{
		}
	}
}
