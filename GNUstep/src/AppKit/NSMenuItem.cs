/*
 * Wraps a native NSMenuItem object for managed code. The first read of ObjectiveCClass caches the
 * native class and registers NCreateInstance, which builds an NSMenuItem around each native
 * pointer handed to it; Class() returns that same cached value. All INSMenuItem members, getters
 * and setters alike, are explicit implementations that throw whatever Unrecognized returns for
 * their own name, so no menu item state such as title, tag, target or images is stored or read
 * here.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
    /// <summary>
    /// Proxy for the native NSMenuItem. Native objects of this class come back wrapped as
    /// NSMenuItem once the factory below is registered.
    /// </summary>
    public class NSMenuItem : NSObject, INSMenuItem
    {
        /// <summary>
        /// Declared new to hide the base static property; reading it through the base type performs
        /// the base lookup instead.
        /// </summary>
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                // Lazy lookup. The check is not locked, so two threads racing here may each look
                // up the class and assign the factory.
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSMenuItem");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        /// <summary>
        /// Called through the idCreator delegate; it creates a new proxy on every call and does not
        /// reuse one for the same pointer.
        /// </summary>
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSMenuItem (oid);
	    }
	
	    /// <summary>
	    /// Delegates to ObjectiveCClass, so calling it on an instance also triggers the first-time
	    /// lookup if nothing else has.
	    /// </summary>
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		/// <summary>
		/// Binds the proxy to an existing native pointer; being internal, it leaves code outside
		/// this assembly only the parameterless constructor.
		/// </summary>
		internal unsafe NSMenuItem (objc_object* oid) : base (oid)
		{
		}
		
		public NSMenuItem () : base ()
		{
		}

	    /// <summary>
	    /// Static cache shared by every NSMenuItem; it stays null until ObjectiveCClass is first
	    /// read.
	    /// </summary>
	    private static Class _pclass = null;
	    // Messages the stand-in runtime holds no method for.
	    GNUstep.Foundation.id INSMenuItem.Target () { throw Unrecognized ("Target"); }
	    /// <summary>
	    /// KeyEquivalent and the members below are explicit implementations, visible only through
	    /// an INSMenuItem reference and never as public methods of NSMenuItem.
	    /// </summary>
	    NSString INSMenuItem.KeyEquivalent () { throw Unrecognized ("KeyEquivalent"); }
	    void INSMenuItem.SetSubmenu (NSMenu _submenu) { throw Unrecognized ("SetSubmenu"); }
	    void INSMenuItem.SetKeyEquivalent (NSString _aKeyEquivalent) { throw Unrecognized ("SetKeyEquivalent"); }
	    GNUstep.Foundation.id INSMenuItem.RepresentedObject () { throw Unrecognized ("RepresentedObject"); }
	    NSImage INSMenuItem.Image () { throw Unrecognized ("Image"); }
	    /// <summary>
	    /// Setters such as SetState throw before storing anything, so there is no value for a later
	    /// State call to read; State throws as well.
	    /// </summary>
	    void INSMenuItem.SetState (int _state) { throw Unrecognized ("SetState"); }
	    void INSMenuItem.SetTarget (GNUstep.Foundation.id _anObject) { throw Unrecognized ("SetTarget"); }
	    void INSMenuItem.SetTitleWithMnemonic (NSString _stringWithAmpersand) { throw Unrecognized ("SetTitleWithMnemonic"); }
	    NSString INSMenuItem.UserKeyEquivalent () { throw Unrecognized ("UserKeyEquivalent"); }
	    void INSMenuItem.SetTitle (NSString _aString) { throw Unrecognized ("SetTitle"); }
	    void INSMenuItem.SetImage (NSImage _menuImage) { throw Unrecognized ("SetImage"); }
	    NSImage INSMenuItem.OnStateImage () { throw Unrecognized ("OnStateImage"); }
	    void INSMenuItem.SetKeyEquivalentModifierMask (uint _mask) { throw Unrecognized ("SetKeyEquivalentModifierMask"); }
	    void INSMenuItem.SetMixedStateImage (NSImage _image) { throw Unrecognized ("SetMixedStateImage"); }
	    NSString INSMenuItem.Title () { throw Unrecognized ("Title"); }
	    bool INSMenuItem.HasSubmenu () { throw Unrecognized ("HasSubmenu"); }
	    NSString INSMenuItem.Mnemonic () { throw Unrecognized ("Mnemonic"); }
	    uint INSMenuItem.UserKeyEquivalentModifierMask () { throw Unrecognized ("UserKeyEquivalentModifierMask"); }
	    void INSMenuItem.SetTag (int _anInt) { throw Unrecognized ("SetTag"); }
	    void INSMenuItem.SetOnStateImage (NSImage _image) { throw Unrecognized ("SetOnStateImage"); }
	    bool INSMenuItem.IsSeparatorItem () { throw Unrecognized ("IsSeparatorItem"); }
	    uint INSMenuItem.MnemonicLocation () { throw Unrecognized ("MnemonicLocation"); }
	    NSMenu INSMenuItem.Submenu () { throw Unrecognized ("Submenu"); }
	    int INSMenuItem.Tag () { throw Unrecognized ("Tag"); }
	    bool INSMenuItem.IsEnabled () { throw Unrecognized ("IsEnabled"); }
	    NSImage INSMenuItem.OffStateImage () { throw Unrecognized ("OffStateImage"); }
	    void INSMenuItem.SetMnemonicLocation (uint _location) { throw Unrecognized ("SetMnemonicLocation"); }
	    void INSMenuItem.SetRepresentedObject (GNUstep.Foundation.id _anObject) { throw Unrecognized ("SetRepresentedObject"); }
	    void INSMenuItem.SetOffStateImage (NSImage _image) { throw Unrecognized ("SetOffStateImage"); }
	    void INSMenuItem.SetEnabled (bool _flag) { throw Unrecognized ("SetEnabled"); }
	    NSMenu INSMenuItem.Menu () { throw Unrecognized ("Menu"); }
	    uint INSMenuItem.KeyEquivalentModifierMask () { throw Unrecognized ("KeyEquivalentModifierMask"); }
	    void INSMenuItem.SetMenu (NSMenu _menu) { throw Unrecognized ("SetMenu"); }
	    NSImage INSMenuItem.MixedStateImage () { throw Unrecognized ("MixedStateImage"); }
	    int INSMenuItem.State () { throw Unrecognized ("State"); }
	}
}
