// Stand-in for the GNUstep Objective-C runtime (libobjc): managed, with class and object blocks in unmanaged memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObjC
{
	/// <summary>
	/// Class block: isa, super_class, name, version, info (bit 0 class, bit 1 metaclass), instance_size.
	/// Object block: isa, retain count, GCHandle of the managed wrapper. The wrapper owns one reference;
	/// while anyone else holds one the wrapper is kept alive, otherwise it is held weakly.
	/// </summary>
	public static unsafe class Runtime
	{
		public const int CLS_CLASS = 1, CLS_META = 2;
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
		static readonly HashSet<IntPtr> metas = new HashSet<IntPtr>();

		static IntPtr* Block(int words)
		{
			var p = (IntPtr*)Marshal.AllocHGlobal(words * IntPtr.Size);
			for (int i = 0; i < words; i++)
				p[i] = IntPtr.Zero;
			return p;
		}

		public static IntPtr objc_getClass(string name)
		{
			lock (classes)
				return classes.TryGetValue(name, out var c) ? c : IntPtr.Zero;
		}

		/// <summary>Makes a class and its metaclass; Zero when the name is taken.</summary>
		public static IntPtr objc_allocateClassPair(IntPtr superclass, string name, int extraBytes)
		{
			lock (classes) {
				if (classes.ContainsKey(name))
					return IntPtr.Zero;
				IntPtr* cls = Block(6), meta = Block(6), sup = (IntPtr*)superclass;
				meta[0] = sup == null ? (IntPtr)meta : ((IntPtr*)sup[0])[0];	// the root metaclass
				meta[1] = sup == null ? (IntPtr)cls : sup[0];
				meta[2] = cls[2] = Marshal.StringToHGlobalAnsi(name);
				meta[4] = (IntPtr)CLS_META;
				cls[0] = (IntPtr)meta;
				cls[1] = superclass;
				cls[4] = (IntPtr)CLS_CLASS;
				cls[5] = (IntPtr)(3 * IntPtr.Size + extraBytes);
				lock (metas)
					metas.Add((IntPtr)meta);
				return (IntPtr)cls;
			}
		}

		public static void objc_registerClassPair(IntPtr cls)
		{
			lock (classes)
				classes[Marshal.PtrToStringAnsi(((IntPtr*)cls)[2])] = cls;
		}

		/// <summary>Answered from the runtime's own table, so any pointer may be asked.</summary>
		public static bool class_isMetaClass(IntPtr p)
		{
			lock (metas)
				return metas.Contains(p);
		}

		public static IntPtr class_createInstance(IntPtr cls, int extraBytes)
		{
			if (cls == IntPtr.Zero)
				return IntPtr.Zero;
			IntPtr* o = Block(3 + (extraBytes + IntPtr.Size - 1) / IntPtr.Size);
			o[0] = cls;
			o[1] = (IntPtr)1;
			return (IntPtr)o;
		}

		/// <summary>Ignored for class blocks, whose isa is a metaclass.</summary>
		public static void object_setWrapper(IntPtr obj, object wrapper)
		{
			lock (metas) {
				IntPtr* o = (IntPtr*)obj;
				if (obj == IntPtr.Zero || metas.Contains(o[0]))
					return;
				if (o[2] != IntPtr.Zero)
					GCHandle.FromIntPtr(o[2]).Free();
				o[2] = wrapper == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(wrapper, (long)o[1] > 1 ? GCHandleType.Normal : GCHandleType.Weak));
			}
		}

		static object object_getWrapper(IntPtr obj)
		{
			lock (metas)
				return obj == IntPtr.Zero || ((IntPtr*)obj)[2] == IntPtr.Zero ? null : GCHandle.FromIntPtr(((IntPtr*)obj)[2]).Target;
		}

		public static long object_getRetainCount(IntPtr obj)
		{
			return obj == IntPtr.Zero ? 0 : (long)((IntPtr*)obj)[1];
		}

		public static IntPtr objc_retain(IntPtr obj)
		{
			if (obj != IntPtr.Zero)
				lock (metas) {
					IntPtr* o = (IntPtr*)obj;
					o[1] = (IntPtr)((long)o[1] + 1);
					if ((long)o[1] == 2 && o[2] != IntPtr.Zero)
						object_setWrapper(obj, object_getWrapper(obj));
				}
			return obj;
		}

		/// <summary>The last release frees the block.</summary>
		public static void objc_release(IntPtr obj)
		{
			if (obj != IntPtr.Zero)
				lock (metas) {
					IntPtr* o = (IntPtr*)obj;
					o[1] = (IntPtr)((long)o[1] - 1);
					if ((long)o[1] == 1 && o[2] != IntPtr.Zero)
						object_setWrapper(obj, object_getWrapper(obj));
					else if ((long)o[1] <= 0) {
						if (o[2] != IntPtr.Zero)
							GCHandle.FromIntPtr(o[2]).Free();
						Marshal.FreeHGlobal(obj);
					}
				}
		}
	}
}
