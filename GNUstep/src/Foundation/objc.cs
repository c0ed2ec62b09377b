using System;
using System.Drawing;
using System.Reflection;

// Namespaces the files import although they use no type from them.

namespace Mono.Cocoa.ObjectiveCClassic { }
namespace Mono.Cocoa.Foundation { }
namespace GNUstep.CoreGraphics.NVMDocument { }
namespace GNUstep.RichPad { }
namespace GNUstep.Foundation.NVMFoundation { }
namespace GNUstep.Foundation.NVMTaskCouncil { }

namespace GNUstep.Foundation
{
	/// <summary>An object block of the runtime: the class pointer comes first.</summary>
	public unsafe struct objc_object
	{
		public objc_class* isa;
	}

	/// <summary>A class block of the runtime; classInfo bit 0 marks a class, bit 1 a metaclass.</summary>
	public unsafe struct objc_class
	{
		public objc_class* isa, super_class;
		public sbyte* name;
		public nint version, classInfo, instance_size;
	}

	/// <summary>The bridge's entry points into the Objective-C runtime (stubs/ObjC).</summary>
	internal static unsafe class Module1
	{
		internal static int class_isMetaClass(objc_class* c)
		{
			return ObjC.Runtime.class_isMetaClass((IntPtr)c) ? 1 : 0;
		}

		/// <summary>
		/// Enters every id subclass of the assemblies built on this one into Class.nstypes and
		/// registers its class, superclass first, with the runtime under its type name.
		/// </summary>
		internal static void RegisterAssemblyTypes()
		{
			lock (Class.nstypes) {
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
					if (Class.checkedAssemblies.ContainsKey(a))
						continue;
					Class.checkedAssemblies[a] = a;
					var own = typeof(id).Assembly;
					if (a != own && !Array.Exists(a.GetReferencedAssemblies(), n => n.Name == own.GetName().Name))
						continue;
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (var t in types)
						if (t != null && t.IsSubclassOf(typeof(id)) && !t.ContainsGenericParameters)
							Register(t);
				}
			}
		}

		static IntPtr Register(Type t)
		{
			if (!Class.nstypes.ContainsKey(t.Name))
				Class.nstypes[t.Name] = t;
			var p = ObjC.Runtime.objc_getClass(t.Name);
			if (p == IntPtr.Zero) {
				p = ObjC.Runtime.objc_allocateClassPair(t.BaseType == typeof(id) ? IntPtr.Zero : Register(t.BaseType), t.Name, 0);
				ObjC.Runtime.objc_registerClassPair(p);
			}
			return p;
		}
	}

	public interface INSCopying { }
	public interface INSMutableCopying { }

	public struct NSRange
	{
		public uint location, length;
		public NSRange(uint location, uint length) { this.location = location; this.length = length; }
	}

	public struct NSPoint
	{
		public float x, y;
		public NSPoint(float x, float y) { this.x = x; this.y = y; }
		public static explicit operator PointF(NSPoint p) { return new PointF(p.x, p.y); }
	}

	public struct NSSize
	{
		public float width, height;
		public NSSize(float width, float height) { this.width = width; this.height = height; }
		public static explicit operator NSSize(SizeF s) { return new NSSize(s.Width, s.Height); }
	}

	public struct NSRect
	{
		public NSPoint origin;
		public NSSize size;
	}
}
