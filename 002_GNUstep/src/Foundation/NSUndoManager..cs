namespace GNUstep.Foundation 
{
    /// <summary>
    /// Wrapper for the native NSUndoManager class.
    /// </summary>
    public class NSUndoManager: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSUndoManager(oid);
        }

        /// <summary>
        /// The class is looked up by name only while _pclass is null; the factory is registered at
        /// the same moment.
        /// </summary>
        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSUndoManager");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSUndoManager.ObjectiveCClass;
        }

        internal unsafe NSUndoManager (objc_object *oid) : base(oid)
        {
        }

        public NSUndoManager () {}
        
		private static Class _pclass = null;
	}
}
