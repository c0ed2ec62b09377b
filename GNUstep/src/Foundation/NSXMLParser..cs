/*
 * Represents the runtime's NSXMLParser as an NSObject subclass. ObjectiveCClass looks the class up
 * once and registers the creator that wraps native pointers.
 */
namespace GNUstep.Foundation 
{
    public class NSXMLParser: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSXMLParser(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSXMLParser");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            // Returns the cached class, resolving it first if needed.
            return (Class)NSXMLParser.ObjectiveCClass;
        }

        internal unsafe NSXMLParser (objc_object *oid) : base(oid)
        {
        }

        public NSXMLParser () {}
        
		private static Class _pclass = null;
	}
}
