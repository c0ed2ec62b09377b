/*
 * Managed wrapper of the runtime's NSURLCredential, declared INSCopying. Its code caches the
 * runtime class after a single lookup and turns native pointers into NSURLCredential objects.
 */
namespace GNUstep.Foundation 
{
    public class NSURLCredential: NSObject ,INSCopying
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURLCredential(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURLCredential");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURLCredential.ObjectiveCClass;
        }

        internal unsafe NSURLCredential (objc_object *oid) : base(oid)
        {
        }

        public NSURLCredential () {}
        
		/// <summary>
		/// Stays null until ObjectiveCClass is first read.
		/// </summary>
		private static Class _pclass = null;
	}
}
