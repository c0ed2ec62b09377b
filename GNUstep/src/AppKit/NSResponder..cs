/*
 * Managed face of the runtime's NSResponder class; it carries no state beyond the native pointer
 * passed to the base.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
  public class NSResponder :
      NSObject,
      INSCoding
  {
    private static unsafe id NCreateInstance(objc_object* oid)
    {
      return new NSResponder(oid);
    }

    public static unsafe Class ObjectiveCClass
    {
      get
      {
        if (_pclass == null)
        {
          _pclass = GNUstep.Foundation.Class.GetClass("NSResponder");
          _pclass.idCreator = new IdCreator(NCreateInstance);
        }
        return _pclass;
      }
    }

    /// <summary>
    /// Returns the class cached by ObjectiveCClass, which looks it up on the first call.
    /// </summary>
    public override Class Class()
    {
      return ObjectiveCClass;
    }

    internal unsafe NSResponder(objc_object* oid) : base(oid)
    {
    }

    public NSResponder()
    {
    }

    private static Class _pclass = null;
  }
}
