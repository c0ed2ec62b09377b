using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Security.Permissions;
using BC=System.Reflection.BindingFlags;
using Enc=System.Text.Encoding;
using RefEmit=System.Reflection.Emit;


namespace GNUstep.Foundation
{
  /// <summary>
  /// Keeps the mapping from native pointers to managed wrappers, so each native object gets at most
  /// one live wrapper.
  /// </summary>
  public sealed class ObjcRuntime {
    /* Table of objects allocated in Objective C, indexed by their Objective C object
     * pointer values. */
    static Dictionary <nint, WeakReference> objects = new Dictionary <nint, WeakReference>();
    static NSAutoreleasePool memory_pool;
    static int sweepAt = 4096;

    //
    // This function returns the .NET virtual object representing
    // the underlying Objective-C object `objc_object* oid'.
    // If there is no .NET object in place yet, it is created first.
    public static unsafe id GetId(nint p){
      return GetId((objc_object*)p);
    }

    /// <summary>
    /// Returns the registered wrapper when it is still alive; otherwise it drops the stale entry
    /// and builds a new wrapper of the matching managed type.
    /// </summary>
    internal static unsafe id GetId(objc_object* oid){
      if(oid==null)
	return null;

      System.Threading.Monitor.Enter(objects);
      try {
	WeakReference wr = null;
	id obj = null;

	// Register, Unregister and this lookup all key by the whole pointer.
	nint oid_int = (nint)oid;
	if(objects.TryGetValue(oid_int, out wr)){
	  try {
	    obj = (id)wr.Target;
	    if(obj != null)
	      return obj;
	  } catch(InvalidOperationException) {}

	  objects.Remove (oid_int);
	}
	if ( Module1.class_isMetaClass((objc_class *)oid) !=0) {
	  return Class.GetClass((objc_class *)oid);
	} else {
	  // Reads the object's first word as its class pointer.
	  Class _class = Class.GetClass(*(nint *)oid); // must create the ClassObject when accessing isa
	  if (_class == null) {
	    throw new ObjectiveCException ("No class for Object");
	  }
	  // The creator is expected to register the new wrapper itself, so nothing is added here.
	  return _class.NCreateInstance(oid); //NCreateInstance signs up to objects-map
	}
      } finally {
	System.Threading.Monitor.Exit(objects);
      }
    }

  internal static unsafe void Register(id obj){
    if(obj!=null && obj._handle != null){
      System.Threading.Monitor.Enter(objects);
      try {
	nint h = obj.Handle;
	// The indexer overwrites any earlier entry for the same pointer.
	objects [h] = new WeakReference(obj);
	ObjC.Runtime.object_setWrapper (h, obj);
	// Wrappers die unseen, so the table is swept whenever it has doubled since the last sweep.
	if (objects.Count >= sweepAt) {
	  ClearDeadIds ();
	  sweepAt = Math.Max (4096, 2 * objects.Count);
	}
      } finally {
	System.Threading.Monitor.Exit(objects);
      }
    }
  }

  internal static unsafe void Unregister(id obj){
    if(obj!=null && obj._handle != null){
      System.Threading.Monitor.Enter(objects);
      try {
	nint h = obj.Handle;
	objects.Remove (h);
	ObjC.Runtime.object_setWrapper (h, null);
      } finally {
	System.Threading.Monitor.Exit(objects);
      }
    }
  }

    //
    // This method is called by the object container to clear up any
    // objects that are no longer referenced from both our side (the
    // mono side) and the Objective-C runtime
    //
    public static void ClearDeadIds(){
      System.Threading.Monitor.Enter(objects);
      try {
	// Dead keys are gathered first and removed afterwards, because removing while enumerating the
	// dictionary throws.
	var removelist = new List<nint>(objects.Count);
	var kenum = objects.Keys.GetEnumerator();
	while (kenum.MoveNext()) {
	  if(!objects[kenum.Current].IsAlive)
	    removelist.Add(kenum.Current);
	}
	// A dead wrapper held the last reference (while others hold one the runtime keeps it alive),
	// so its object is released with it.
	for (int i=0; i < removelist.Count; i++) {
	  objects.Remove(removelist [i]);
	  ObjC.Runtime.objc_release (removelist [i]);
	}
      } finally {
	System.Threading.Monitor.Exit(objects);
      }
    }

	}
}
