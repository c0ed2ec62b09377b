using System;
using System.Collections.Generic;
using System.Reflection;

using BF = System.Reflection.BindingFlags;

namespace GNUstep.Foundation {
  public partial class Class : id {
    /// <summary>
    /// Lookup tables shared across all classes.
    /// </summary>
    internal static Dictionary <System.Reflection.Assembly, Assembly> checkedAssemblies
      = new Dictionary <System.Reflection.Assembly, System.Reflection.Assembly>();

    internal static Dictionary <string, System.Type> nstypes = new Dictionary <string, System.Type>();


    /* find the Class-instance in allclasses or create it, then return. */
    /* If their is no ClassPointer or ClassPointer is not a ClassObject return null */
    /* Returns a Class for ClassPointer */
    internal static Dictionary <nint, Class> allClasses = new Dictionary <nint, Class>();

    internal Class superclass = null;
    internal string _name;
    internal System.Type _type;
    internal IdCreator idCreator;

    /// <summary>
    /// Only pointers whose classInfo has bit 0 set are cached and wrapped; any other pointer gives
    /// null. A Class is created once per pointer and reused after that.
    /// </summary>
    internal static unsafe Class GetClass (objc_class *p) {
      Class _class = null;

      if (p == null)
	return null;
	
      // Check if the p is a class object and not a metaclass.
      // If it is a class object, try to get the Class instance for
      // p out of the all_Classes list.
      // If it not in allClasses, create a new one, add it to the
      // allClasses list and then return it.
      // Return null if it gets a ClassPointer that is not a ClassObject.
      if ((p->classInfo & 1) == 1){
	lock (allClasses) {
	  if (allClasses.TryGetValue ((nint)p, out _class))
	    return _class;
	  else {
	    _class = new Class (p);
	    allClasses [(nint)p] = _class;
	    return _class;
	  }
	}
      } else {
	return null;
      }
    }

    public string Name {
      get {
	return _name;
      }
    }

    public Class Superclass {
      get {
	return superclass;
      }
    }

    public System.Type NType {
      get {
	if(_type ==  null)
	  _type = GetType4Class();
	return _type;
      }
    }

    Class ()
    {
    }

    internal unsafe Class (objc_class *p)
    {
      _handle = (objc_object *)p;
      _name = new string (p->name);
      superclass = GetClass (p->super_class);
    }

    /// <summary>The runtime's class of that name, after the bound types are registered with it.</summary>
    public static Class GetClass (string name)
    {
      Module1.RegisterAssemblyTypes ();
      return GetClass ((nint)ObjC.Runtime.objc_getClass (name));
    }

    public static unsafe Class GetClass (nint p)
    {
      return GetClass ((objc_class *)p);
    }

    internal unsafe objc_class *ClassHandle {
      get {
	unsafe { return (objc_class *)_handle; }
      }
    }

  internal unsafe id NCreateInstance(objc_object * oid)
  {
    if(oid==null)
      throw new ArgumentNullException("oid");
    
    // The creator is looked up by reflection once and then cached.
    if (idCreator == null) {
      if(_type == null)
	_type = GetType4Class();
      /* Look for Managedness signatore */
      MethodInfo managedCreate = _type.GetMethod("NCreateInstance", BF.Static | BF.NonPublic);
      if(managedCreate == null)
	throw new InvalidOperationException (String.Format("Instantiate from incomplete Class {0}", _name));

      idCreator = (IdCreator)System.Delegate.CreateDelegate (typeof (IdCreator), managedCreate);
    }
    return idCreator(oid);
  }

  /// <summary>
  /// Walks up the superclass chain until a name is found in nstypes, so a native subclass with no
  /// binding is wrapped as its nearest bound ancestor.
  /// </summary>
  internal unsafe System.Type GetType4Class() {
    System.Threading.Monitor.Enter(nstypes);
    try {
      Class cls;

      // Called on every lookup, before nstypes is read, so types from newly loaded assemblies can
      // be found.
      Module1.RegisterAssemblyTypes();
      
      if(nstypes.ContainsKey(_name)) {
	return nstypes[_name];
      }
      
      cls = superclass;
      if(cls == null) {
	// Reached only when no class in the chain, up to the root, has a managed type.
	throw new ObjectiveCException (String.Format("No .NET Type For ObjectiveC Class {0}", _name));
      } else {
	return cls.GetType4Class();
      }
    } finally {
      System.Threading.Monitor.Exit(nstypes);
    }
  }
  }

  /* End of class Class */
}        // end namespace
