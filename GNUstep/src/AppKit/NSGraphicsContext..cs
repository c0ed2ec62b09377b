/*
 * Wraps the runtime class NSGraphicsContext. ObjectiveCClass looks it up by name once, caches it
 * in _pclass and registers NCreateInstance, so a native object pointer can be wrapped as an
 * NSGraphicsContext.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
  public class NSGraphicsContext :
      NSObject
  {

    private static unsafe id NCreateInstance(objc_object* oid)
    {
      return new NSGraphicsContext(oid);
    }

    public static unsafe Class ObjectiveCClass
    {
      get
      {
        if (_pclass == null)
        {
          _pclass = GNUstep.Foundation.Class.GetClass("NSGraphicsContext");
          _pclass.idCreator = new IdCreator(NCreateInstance);
        }
        return _pclass;
      }
    }

    public override Class Class()
    {
      return ObjectiveCClass;
    }

    internal unsafe NSGraphicsContext(objc_object* oid) : base(oid)
    {
    }

    public NSGraphicsContext()
    {
    }

    private static Class _pclass = null;
  }
}
