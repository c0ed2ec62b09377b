/*
 * Wraps the runtime's NSURL. The class is resolved by name once and cached, and native pointers
 * become NSURL objects through NCreateInstance. The INSURLHandleClient callbacks are implemented
 * explicitly, each one throwing.
 */
namespace GNUstep.Foundation 
{
    public class NSURL: NSObject ,INSURLHandleClient,INSCopying,INSCoding
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSURL(oid);
        }

        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSURL");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSURL.ObjectiveCClass;
        }

        internal unsafe NSURL (objc_object *oid) : base(oid)
        {
        }

        public NSURL () {}
        
		private static Class _pclass = null;
		// Messages the stand-in runtime holds no method for.
		void INSURLHandleClient.URLHandleResourceDataDidBecomeAvailable (NSURLHandle _sender, NSData _newData) { throw Unrecognized ("URLHandleResourceDataDidBecomeAvailable"); }
		/// <summary>
		/// Explicit members are reachable only through an INSURLHandleClient reference. Like the
		/// one above, each throws whatever Unrecognized builds from its own name, so a handle
		/// reporting progress ends in an exception.
		/// </summary>
		void INSURLHandleClient.URLHandleResourceDidBeginLoading (NSURLHandle _sender) { throw Unrecognized ("URLHandleResourceDidBeginLoading"); }
		void INSURLHandleClient.URLHandleResourceDidFailLoadingWithReason (NSURLHandle _sender, NSString _reason) { throw Unrecognized ("URLHandleResourceDidFailLoadingWithReason"); }
		void INSURLHandleClient.URLHandleResourceDidFinishLoading (NSURLHandle _sender) { throw Unrecognized ("URLHandleResourceDidFinishLoading"); }
		void INSURLHandleClient.URLHandleResourceDidCancelLoading (NSURLHandle _sender) { throw Unrecognized ("URLHandleResourceDidCancelLoading"); }
	}
}
