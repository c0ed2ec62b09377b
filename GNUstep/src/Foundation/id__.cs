/*
 * Base wrapper that ties a managed object to one native object pointer, _handle. Both constructors
 * register the wrapper with ObjcRuntime so GetId can find it again. The pointer constructor adds a
 * retain, while the default constructor allocates a new native object and owns its first
 * reference. Release and Dispose unregister the wrapper, release the native object and clear the
 * handle. After that IsDisposed is true.
 */
using System;

namespace GNUstep.Foundation
{
	public partial class id : IDisposable
	{
	  internal unsafe objc_object* _handle;

    internal unsafe id (objc_object* p)
    {
		if (p == null)
			throw new ArgumentNullException();

		_handle = p;

		// Registering first lets ObjcRuntime.GetId return this wrapper for p, not build a second
		// one.
		ObjcRuntime.Register(this);

		// We keep things alive when .Net thinks they are in use
		if (this is INSObject)
			((INSObject)this).Retain();
    }


    /// <summary>
    /// Allocates the native object of this wrapper's class; the wrapper owns its one reference.
    /// </summary>
    public id ()
    {
		// Class is virtual, so the subclass's ObjectiveCClass decides which native class is
		// allocated; a null class leaves the handle null.
		Class c = Class ();
		if (c == null)
			return;
		unsafe {
			_handle = (objc_object*)ObjC.Runtime.class_createInstance ((IntPtr)c.ClassHandle, 0);
		}
		ObjcRuntime.Register (this);
    }

    /// <summary>What the runtime raises for a message it holds no method for.</summary>
    internal ObjectiveCException Unrecognized (string selector)
    {
		// Builds a message such as "-[NSArray foo]: unrecognized selector sent to instance
		// 0x1a2b", naming the managed type and giving the handle in hex.
		return NSException.Raise ("NSInvalidArgumentException", string.Format ("-[{0} {1}]: unrecognized selector sent to instance 0x{2:x}", GetType ().Name, selector, (long)Handle));
    }

    public virtual NSString Description ()
    {
		// The managed type name is used when no runtime class is bound.
		return new NSString (string.Format ("<{0}: 0x{1:x}>", Class () == null ? GetType ().Name : Class ().Name, (long)Handle));
    }

	//
	// Method to be implemented in all bound classes.
    public virtual Class Class()
    {
      unsafe{
		return null;

	}
    }

		public override string ToString()
		{
			return Description().ToString();
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode();
		}

		public override bool Equals (object o)
		{
			return base.Equals (o);
		}

		public unsafe bool IsDisposed {
			get {
				return (this._handle == (objc_object*)IntPtr.Zero) != false;
			}
		}

		public nint Handle {
      get { 
		unsafe
			{
	       		return (IntPtr)_handle; 
			}
      		}
    	}

		void Release ()
		{
			unsafe
			{
			IntPtr p = (IntPtr)this._handle;
			// A cleared handle skips everything, so a second Dispose does no further release.
			if (p != IntPtr.Zero) {
				ObjcRuntime.Unregister (this);

				if (this is INSObject){
					try {
						((INSObject)this).Release();
					} catch (Exception ex) {
						// The exception is wrapped with the class name, or a placeholder when
						// Class returns null.
						if (this.Class() != null)
							throw new SystemException (this.Class()._name + ".Release() caused an exception.", ex);
						else
							throw new SystemException ("(Unknown Class).Release() caused an exception.", ex);
					}
				}
				// Cleared after the release, so IsDisposed turns true only once the native
				// reference is given back.
				this._handle = (objc_object*)IntPtr.Zero;
			}
			}
		}

    internal unsafe id Reinit(objc_object *new_innerself)
    {
	// Moving to the same pointer keeps the registration as it is.
	if (new_innerself == this._handle)
		return this;
	
	ObjcRuntime.Unregister (this);
	
	this._handle = new_innerself;
	// A null pointer leaves the wrapper unregistered with a null handle, and the null return
	// reports it.
	if (new_innerself == null)
		return null;
	
	ObjcRuntime.Register (this);
	return this;
    }

    /// <summary>
    /// Any nonzero byte is true, not only 1.
    /// </summary>
    static internal bool GetBool (byte b)
    {
	return (b == 0) ? false : true;
    }

    static internal byte GetOBool (bool b)
    {
	return (byte) ((b == false) ? 0 : 1);
    }

    /// <summary>
    /// Does the same work as the pointer constructor for a wrapper that already exists: null
    /// throws, then it registers and retains.
    /// </summary>
    private unsafe void Init(objc_object *p)
    {
	if (p == null)
	    throw new ArgumentNullException();

	_handle = p;

	ObjcRuntime.Register(this);

	if (this is INSObject)
	    ((INSObject)this).Retain();
    }

		#region IDisposable support

		protected virtual void Dispose(bool disposing)
		{
			// Only explicit disposal releases the native object.
			if (disposing)
				Release();
		}

		public void Dispose()
		{
			Dispose(true);
			// Take yourself off the Finalization queue
			GC.SuppressFinalize (this);
		}


		#endregion

	}    // end class
}        // end namespace
