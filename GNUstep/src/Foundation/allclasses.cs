/*
 * Bridges managed code to native Objective-C objects. ObjcMarshaler converts between id wrappers
 * and raw object pointers for interop calls, and Protocol wraps the runtime's Protocol class. The
 * interfaces repeat Objective-C protocols as managed method lists, and their bool returns and
 * parameters are marshalled as a single byte. The enums give every member an explicit number so
 * the values can go straight to native code. IdCreator is the factory delegate that NSObject
 * subclasses store in their Class to build a managed wrapper from a native pointer.
 */
using System;
using GNUstep;
using GNUstep.Foundation;
namespace GNUstep.Foundation
{
  using System;
  using System.Runtime.InteropServices;
  using GNUstep.Foundation;
  /// <summary>
  /// An ICustomMarshaler whose managed-to-native direction hands out an id's existing Handle and
  /// whose native-to-managed direction defers to ObjcRuntime.GetId. It keeps no instance fields and
  /// allocates no native memory, so one shared instance and empty clean-up methods are enough.
  /// </summary>
  public class ObjcMarshaler : ICustomMarshaler
  {
    
    /// <summary>
    /// GetInstance returns this object for every cookie, so all marshalled values share it; that
    /// works because the class holds no per-call state.
    /// </summary>
    static ObjcMarshaler marshaler = new ObjcMarshaler();
    
    /// <summary>
    /// Left empty because marshalling here creates no temporary managed state that would need
    /// discarding.
    /// </summary>
    public virtual void CleanUpManagedData (object ManagedObj)
    {
    }
    
    /// <summary>
    /// Left empty because MarshalManagedToNative returns the object's existing Handle instead of
    /// allocating a native buffer, so there is nothing here to free.
    /// </summary>
    public virtual void CleanUpNativeData (IntPtr pNativeData)
    {
    }
    
    /// <summary>
    /// Any caller asking for a native size gets a SystemException; this marshaler only passes
    /// pointer-sized handles, never fixed-size blocks copied by value.
    /// </summary>
    public virtual int GetNativeDataSize ()
    {
      throw new System.SystemException ("GetNativeDataSize() NOT Implemented.");
    }
    
    /// <summary>
    /// Three outcomes: a managed null becomes IntPtr.Zero, so native code receives a nil pointer;
    /// an id or any subclass yields its Handle unchanged; anything else throws. For example,
    /// passing the string "abc" throws ArgumentException with the message "abc is Not a
    /// GNUstep.Foundation.id".
    /// </summary>
    public virtual IntPtr MarshalManagedToNative (object ManagedObj)
    {
      if (ManagedObj == null)
      {
        return IntPtr.Zero;
      }
      // The as cast yields null instead of throwing for objects that are not id, which sends them
      // on to the exception below.
      id i = ManagedObj as GNUstep.Foundation.id;
      if (i != null)
      {
        return i.Handle;
      }
      throw new System.ArgumentException (string.Format ("{0} is Not a GNUstep.Foundation.id", ManagedObj));
    }
    
    /// <summary>
    /// Turning the pointer into a managed object is left entirely to ObjcRuntime.GetId; this method
    /// adds no checks of its own, not even for a zero pointer.
    /// </summary>
    public virtual object MarshalNativeToManaged (IntPtr pNativeData)
    {
      return ObjcRuntime.GetId (pNativeData);
    }
    
    /// <summary>
    /// The cookie is ignored: whatever cookie a signature supplies, the same static instance comes
    /// back.
    /// </summary>
    public static ICustomMarshaler GetInstance (string cookie)
    {
      return marshaler;
    }
    
    public ObjcMarshaler () : base ()
    {
    }
  }
  
  /// <summary>
  /// Managed wrapper for the runtime's Protocol class, adding to id only the class lookup and a
  /// constructor that wraps a raw pointer.
  /// </summary>
  public class Protocol : id
  {
    
    /// <summary>
    /// Unlike wrappers that cache their Class in a static field, this performs the GetClass lookup
    /// by name on every access.
    /// </summary>
    public static Class ObjectiveCClass {
      get {
        return GNUstep.Foundation.Class.GetClass ("Protocol");
      }
    }
    
    /// <summary>
    /// Performs the same lookup as ObjectiveCClass, so an instance and the static property report
    /// the same class.
    /// </summary>
    public override Class Class ()
    {
      return GNUstep.Foundation.Class.GetClass ("Protocol");
    }
    
    /// <summary>
    /// Being internal, only code in this assembly can wrap an existing native pointer as a
    /// Protocol.
    /// </summary>
    internal unsafe Protocol (objc_object * p) : base (p) {}
  }
}
namespace GNUstep.AppKit
{
  using System;
  using System.Runtime.InteropServices;
  /// <summary>
  /// Each bool crosses as one byte (UnmanagedType.U1) instead of the four-byte Win32 BOOL that .NET
  /// marshals by default, which matches Objective-C's one-byte BOOL; without the attribute the
  /// value would be read at the wrong width.
  /// </summary>
  public interface IGSAppDelegateProtocol
  {
    /// <summary>
    /// The attribute applies to the return value of the method below; the blank line between them
    /// does not detach it.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationOpenFileWithoutUI (NSApplication _app, GNUstep.Foundation.NSString _filename);
    
    void ApplicationWillUnhide (GNUstep.Foundation.NSNotification _aNotification);
    
    void ApplicationWillHide (GNUstep.Foundation.NSNotification _aNotification);
    
    void ApplicationDidResignActive (GNUstep.Foundation.NSNotification _aNotification);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationPrintFile (NSApplication _theApplication, GNUstep.Foundation.NSString _filename);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationShouldOpenUntitledFile (NSApplication _sender);
    
    void ApplicationWillFinishLaunching (GNUstep.Foundation.NSNotification _aNotification);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationShouldHandleReopenHasVisibleWindows (NSApplication _theApplication, [MarshalAs (UnmanagedType.U1)] bool _flag);
    
    void ApplicationDidUpdate (GNUstep.Foundation.NSNotification _aNotification);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationShouldTerminate (GNUstep.Foundation.id _sender);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationOpenUntitledFile (NSApplication _app);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationOpenFile (NSApplication _app, GNUstep.Foundation.NSString _filename);
    
    void ApplicationWillUpdate (GNUstep.Foundation.NSNotification _aNotification);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationDelegateHandlesKey (NSApplication _sender, GNUstep.Foundation.NSString _key);
    
    void ApplicationDidHide (GNUstep.Foundation.NSNotification _aNotification);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationOpenTempFile (NSApplication _app, GNUstep.Foundation.NSString _filename);
    
    void ApplicationDidBecomeActive (GNUstep.Foundation.NSNotification _aNotification);
    
    void ApplicationWillResignActive (GNUstep.Foundation.NSNotification _aNotification);
    
    void ApplicationDidUnhide (GNUstep.Foundation.NSNotification _aNotification);
    
    void ApplicationWillBecomeActive (GNUstep.Foundation.NSNotification _aNotification);
    
    void ApplicationDidChangeScreenParameters (GNUstep.Foundation.NSNotification _aNotification);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ApplicationShouldTerminateAfterLastWindowClosed (GNUstep.Foundation.id _sender);
    
    void ApplicationWillTerminate (GNUstep.Foundation.NSNotification _aNotification);
    
    NSMenu ApplicationDockMenu (NSApplication _sender);
    
    void ApplicationDidFinishLaunching (GNUstep.Foundation.NSNotification _aNotification);
  }
  public interface IGSImageDelegateProtocol
  {
    NSImage ImageDidNotDrawInRect (GNUstep.Foundation.id _sender, GNUstep.Foundation.NSRect _aRect);
  }
  public interface INSChangeSpelling
  {
    void ChangeSpelling (GNUstep.Foundation.id _sender);
  }
  public interface INSColorPickingCustom
  {
    NSView ProvideNewView ([MarshalAs (UnmanagedType.U1)] bool _firstRequest);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool SupportsMode (int _mode);
    
    void SetColor (NSColor _aColor);
    
    int CurrentMode ();
  }
  public interface INSColorPickingDefault
  {
    NSImage ProvideNewButtonImage ();
    
    void SetMode (int _mode);
    
    void DetachColorList (NSColorList _aColorList);
    
    void AlphaControlAddedOrRemoved (GNUstep.Foundation.id _sender);
    
    void AttachColorList (NSColorList _aColorList);
    
    GNUstep.Foundation.id InitWithPickerMaskColorPanel (int _mask, NSColorPanel _colorPanel);
    
    void InsertNewButtonImageIn (NSImage _newImage, NSButtonCell _newButtonCell);
    
    void ViewSizeChanged (GNUstep.Foundation.id _sender);
  }
  public interface INSDraggingInfo
  {
    NSImage DraggedImage ();
    
    GNUstep.Foundation.NSPoint DraggingLocation ();
    
    int DraggingSequenceNumber ();
    
    uint DraggingSourceOperationMask ();
    
    GNUstep.Foundation.id DraggingSource ();
    
    NSWindow DraggingDestinationWindow ();
    
    void SlideDraggedImageTo (GNUstep.Foundation.NSPoint _screenPoint);
    
    GNUstep.Foundation.NSPoint DraggedImageLocation ();
    
    NSPasteboard DraggingPasteboard ();
  }
  public interface INSIgnoreMisspelledWords
  {
    void IgnoreSpelling (GNUstep.Foundation.id _sender);
  }
  /// <summary>
  /// Each method takes a character index, a point, modifier flags and the sender; the down and
  /// dragged variants answer with a one-byte bool, while the up variant returns nothing.
  /// </summary>
  public interface INSInputServerMouseTracker
  {
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool MouseDraggedOnCharacterIndexAtCoordinateWithModifierClient (uint _index, GNUstep.Foundation.NSPoint _point, uint _flags, GNUstep.Foundation.id _sender);
    
    void MouseUpOnCharacterIndexAtCoordinateWithModifierClient (uint _index, GNUstep.Foundation.NSPoint _point, uint _flags, GNUstep.Foundation.id _sender);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool MouseDownOnCharacterIndexAtCoordinateWithModifierClient (uint _index, GNUstep.Foundation.NSPoint _point, uint _flags, GNUstep.Foundation.id _sender);
  }
  public interface INSInputServiceProvider
  {
    void InputClientDisabled (GNUstep.Foundation.id _sender);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool WantsToHandleMouseEvents ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool WantsToInterpretAllKeystrokes ();
    
    void InputClientResignActive (GNUstep.Foundation.id _sender);
    
    void ActiveConversationChangedToNewConversation (GNUstep.Foundation.id _sender, int _newConversation);
    
    void MarkedTextSelectionChangedClient (GNUstep.Foundation.NSRange _newSelection, GNUstep.Foundation.id _sender);
    
    void InputClientEnabled (GNUstep.Foundation.id _sender);
    
    void InsertTextClient (GNUstep.Foundation.id _aString, GNUstep.Foundation.id _sender);
    
    void MarkedTextAbandoned (GNUstep.Foundation.id _sender);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool CanBeDisabled ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool WantsToDelayTextChangeNotifications ();
    
    void InputClientBecomeActive (GNUstep.Foundation.id _sender);
    
    void Terminate (GNUstep.Foundation.id _sender);
    
    void ActiveConversationWillChangeFromOldConversation (GNUstep.Foundation.id _sender, int _oldConversation);
  }
  /// <summary>
  /// Because it extends INSObject, INSCopying and INSCoding, an implementer must also supply the
  /// reference-counting, copying and archiving members alongside the menu item accessors below.
  /// </summary>
  public interface INSMenuItem : GNUstep.Foundation.INSObject, GNUstep.Foundation.INSCopying, GNUstep.Foundation.INSCoding
  {
    GNUstep.Foundation.id Target ();
    
    NSString KeyEquivalent ();
    
    void SetSubmenu (NSMenu _submenu);
    
    void SetKeyEquivalent (NSString _aKeyEquivalent);
    
    GNUstep.Foundation.id RepresentedObject ();
    
    NSImage Image ();
    
    void SetState (int _state);
    
    void SetTarget (GNUstep.Foundation.id _anObject);
    
    void SetTitleWithMnemonic (NSString _stringWithAmpersand);
    
    NSString UserKeyEquivalent ();
    
    void SetTitle (NSString _aString);
    
    void SetImage (NSImage _menuImage);
    
    NSImage OnStateImage ();
    
    void SetKeyEquivalentModifierMask (uint _mask);
    
    void SetMixedStateImage (NSImage _image);
    
    NSString Title ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool HasSubmenu ();
    
    NSString Mnemonic ();
    
    uint UserKeyEquivalentModifierMask ();
    
    void SetTag (int _anInt);
    
    void SetOnStateImage (NSImage _image);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool IsSeparatorItem ();
    
    uint MnemonicLocation ();
    
    NSMenu Submenu ();
    
    int Tag ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool IsEnabled ();
    
    NSImage OffStateImage ();
    
    void SetMnemonicLocation (uint _location);
    
    void SetRepresentedObject (GNUstep.Foundation.id _anObject);
    
    void SetOffStateImage (NSImage _image);
    
    void SetEnabled ([MarshalAs (UnmanagedType.U1)] bool _flag);
    
    NSMenu Menu ();
    
    uint KeyEquivalentModifierMask ();
    
    void SetMenu (NSMenu _menu);
    
    NSImage MixedStateImage ();
    
    int State ();
  }
  public interface INSMenuValidation
  {
    /// <summary>
    /// Takes the INSMenuItem interface rather than a concrete class, so any implementation of it
    /// can be passed in for validation.
    /// </summary>
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ValidateMenuItem (INSMenuItem _menuItem);
  }
  public interface INSMenuView
  {
    float ImageAndTitleOffset ();
    
    float KeyEquivalentWidth ();
    
    GNUstep.Foundation.NSPoint LocationForSubmenu (NSMenu _aSubmenu);
    
    void SetHighlightedItemIndex (int _index);
    
    int HighlightedItemIndex ();
    
    float StateImageWidth ();
    
    void SetMenu (NSMenu _menu);
    
    void Update ();
    
    void PerformActionWithHighlightingForItemAtIndex (int _index);
    
    void SizeToFit ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool TrackWithEvent (NSEvent _event);
    
    float ImageAndTitleWidth ();
    
    float KeyEquivalentOffset ();
    
    void DetachSubmenu ();
  }
  /// <summary>
  /// Drawing and mouse tracking each come in several overloads, with and without a character index
  /// and layout manager, and an implementer must provide every one of them.
  /// </summary>
  public interface INSTextAttachmentCell : GNUstep.Foundation.INSObject
  {
    GNUstep.Foundation.NSRect CellFrameForTextContainerProposedLineFragmentGlyphPositionCharacterIndex (NSTextContainer _textContainer, GNUstep.Foundation.NSRect _lineFrag, GNUstep.Foundation.NSPoint _position, uint _charIndex);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool WantsToTrackMouse ();
    
    GNUstep.Foundation.NSSize CellSize ();
    
    void DrawWithFrameInView (GNUstep.Foundation.NSRect _cellFrame, NSView _controlView);
    
    void HighlightWithFrameInView ([MarshalAs (UnmanagedType.U1)] bool _flag, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool TrackMouseInRectOfViewAtCharacterIndexUntilMouseUp (NSEvent _theEvent, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex, [MarshalAs (UnmanagedType.U1)] bool _flag);
    
    void DrawWithFrameInViewCharacterIndex (GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex);
    
    NSTextAttachment Attachment ();
    
    void DrawWithFrameInViewCharacterIndexLayoutManager (GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex, NSLayoutManager _layoutManager);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool WantsToTrackMouseForEventInRectOfViewAtCharacterIndex (NSEvent _theEvent, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, uint _charIndex);
    
    GNUstep.Foundation.NSPoint CellBaselineOffset ();
    
    void SetAttachment (NSTextAttachment _anObject);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool TrackMouseInRectOfViewUntilMouseUp (NSEvent _theEvent, GNUstep.Foundation.NSRect _cellFrame, NSView _controlView, [MarshalAs (UnmanagedType.U1)] bool _flag);
  }
  public interface INSTextInput
  {
    GNUstep.Foundation.NSRange MarkedRange ();
    
    uint CharacterIndexForPoint (GNUstep.Foundation.NSPoint _thePoint);
    
    GNUstep.Foundation.NSRange SelectedRange ();
    
    void InsertText (GNUstep.Foundation.id _aString);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool HasMarkedText ();
    
    GNUstep.Foundation.NSRect FirstRectForCharacterRange (GNUstep.Foundation.NSRange _theRange);
    
    void UnmarkText ();
    
    int ConversationIdentifier ();
    
    NSArray ValidAttributesForMarkedText ();
    
    NSAttributedString AttributedSubstringFromRange (GNUstep.Foundation.NSRange _theRange);
    
    void SetMarkedTextSelectedRange (GNUstep.Foundation.id _aString, GNUstep.Foundation.NSRange _selRange);
  }
  public interface INSUserInterfaceValidations
  {
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ValidateUserInterfaceItem (INSValidatedUserInterfaceItem _anItem);
  }
  /// <summary>
  /// ValidateUserInterfaceItem receives items through this interface, so Tag is the only member it
  /// can read from them.
  /// </summary>
  public interface INSValidatedUserInterfaceItem
  {
    int Tag ();
  }
  /// <summary>
  /// The members are listed in descending order, but each has an explicit number; native code sees
  /// only those numbers, so a new member must not reuse or shift them.
  /// </summary>
  [Serializable]
  public enum NSBezierPathElement : int
  {
    
    NSClosePathBezierPathElement = 3,
    
    NSCurveToBezierPathElement = 2,
    
    NSLineToBezierPathElement = 1,
    
    NSMoveToBezierPathElement = 0
  }
  [Serializable]
  public enum NSGlyphRelation : int
  {
    
    NSGlyphAbove = 1,
    
    NSGlyphBelow = 0
  }
  [Serializable]
  public enum NSLineCapStyle : int
  {
    
    NSSquareLineCapStyle = 2,
    
    NSRoundLineCapStyle = 1,
    
    NSButtLineCapStyle = 0
  }
  [Serializable]
  public enum NSLineJoinStyle : int
  {
    
    NSBevelLineJoinStyle = 2,
    
    NSRoundLineJoinStyle = 1,
    
    NSMiterLineJoinStyle = 0
  }
  [Serializable]
  public enum NSMultibyteGlyphPacking : int
  {
    
    NSFourByteGlyphPacking = 4,
    
    NSTwoByteGlyphPacking = 3,
    
    NSAsciiWithDoubleByteEUCGlyphPacking = 2,
    
    NSJapaneseEUCGlyphPacking = 1,
    
    NSOneByteGlyphPacking = 0
  }
  [Serializable]
  public enum NSTextAlignment : int
  {
    
    NSNaturalTextAlignment = 4,
    
    NSJustifiedTextAlignment = 3,
    
    NSCenterTextAlignment = 2,
    
    NSRightTextAlignment = 1,
    
    NSLeftTextAlignment = 0
  }
  [Serializable]
  public enum NSWindingRule : int
  {
    
    NSEvenOddWindingRule = 1,
    
    NSNonZeroWindingRule = 0
  }
  [Serializable]
  public enum NSWritingDirection : int
  {
    
    NSWritingDirectionRightToLeft = 1,
    
    NSWritingDirectionLeftToRight = 0,
    
    /// <summary>
    /// This is the only negative value among these enums, and the signed int underlying type is
    /// what lets -1 through.
    /// </summary>
    NSWritingDirectionNatural = -1
  }
}
namespace GNUstep.Foundation
{
  using System;
  using System.Runtime.InteropServices;
  using System.Text;
  public interface IGCFinalization
  {
    void GcFinalize ();
  }
  public interface INSCoding
  {
    void EncodeWithCoder (NSCoder _aCoder);
    
    id InitWithCoder (NSCoder _aDecoder);
  }
  public interface INSDecimalNumberBehaviors
  {
    short Scale ();
  }
  public interface INSLocking
  {
    void Lock ();
    
    void Unlock ();
  }
  /// <summary>
  /// Both operations have two overloads: one takes the type as a mutable StringBuilder and one as a
  /// string, and for deserialisation the cursor is either a uint array or a ref uint.
  /// </summary>
  public interface INSObjCTypeSerializationCallBack
  {
    /// <summary>
    /// Passing the object by ref lets the implementation replace the caller's reference, not just
    /// change the object it points to.
    /// </summary>
    void SerializeObjectAtOfObjCTypeIntoData (ref id _object, System.Text.StringBuilder _type, NSMutableData _data);
    
    void SerializeObjectAtOfObjCTypeIntoData (ref id _object, string _type, NSMutableData _data);
    
    /// <summary>
    /// Here the cursor is an array, so the implementation can hand back an updated position by
    /// writing to its element.
    /// </summary>
    void DeserializeObjectAtOfObjCTypeFromDataAtCursor (ref id _object, System.Text.StringBuilder _type, NSData _data, uint[] _cursor);
    
    /// <summary>
    /// The ref uint form lets the implementation write the updated cursor straight back into the
    /// caller's variable.
    /// </summary>
    void DeserializeObjectAtOfObjCTypeFromDataAtCursor (ref id _object, string _type, NSData _data, ref uint _cursor);
  }
  /// <summary>
  /// The reference-counting members come with the class and identity queries, and interfaces such
  /// as INSMenuItem inherit them all.
  /// </summary>
  public interface INSObject
  {
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool ConformsToProtocol (Protocol _aProtocol);
    
    uint RetainCount ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool IsKindOfClass (id _aClass);
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool IsProxy ();
    
    [return: MarshalAs (UnmanagedType.U1)]
    
    bool IsMemberOfClass (id _aClass);
    
    id Retain ();
    
    void Release ();
    
    id Autorelease ();
    
    id Self ();
  }
  public interface INSURLAuthenticationChallengeSender : INSObject
  {
    void ContinueWithoutCredentialForAuthenticationChallenge (NSURLAuthenticationChallenge _challenge);
    
    void UseCredentialForAuthenticationChallenge (NSURLCredential _credential, NSURLAuthenticationChallenge _challenge);
    
    void CancelAuthenticationChallenge (NSURLAuthenticationChallenge _challenge);
  }
  public interface INSURLHandleClient
  {
    void URLHandleResourceDataDidBecomeAvailable (NSURLHandle _sender, NSData _newData);
    
    void URLHandleResourceDidBeginLoading (NSURLHandle _sender);
    
    void URLHandleResourceDidFailLoadingWithReason (NSURLHandle _sender, NSString _reason);
    
    void URLHandleResourceDidFinishLoading (NSURLHandle _sender);
    
    void URLHandleResourceDidCancelLoading (NSURLHandle _sender);
  }
  public interface INSURLProtocolClient : INSObject
  {
    void URLProtocolWasRedirectedToRequestRedirectResponse (NSURLProtocol _protocol, NSURLRequest _request, NSURLResponse _redirectResponse);
    
    void URLProtocolDidFailWithError (NSURLProtocol _protocol, NSError _error);
    
    void URLProtocolDidFinishLoading (NSURLProtocol _protocol);
    
    void URLProtocolDidReceiveAuthenticationChallenge (NSURLProtocol _protocol, NSURLAuthenticationChallenge _challenge);
    
    void URLProtocolDidCancelAuthenticationChallenge (NSURLProtocol _protocol, NSURLAuthenticationChallenge _challenge);
    
    void URLProtocolDidLoadData (NSURLProtocol _protocol, NSData _data);
    
    void URLProtocolCachedResponseIsValid (NSURLProtocol _protocol, NSCachedURLResponse _cachedResponse);
  }
  /// <summary>
  /// Signature for notification handlers: it receives the NSNotification and returns nothing.
  /// </summary>
  public delegate void NSCallback(NSNotification obj);
  [System.Serializable]
  public enum NSPostingStyle : int
  {
    
    NSPostNow = 2,
    
    NSPostASAP = 1,
    
    NSPostWhenIdle = 0
  }
  /// <summary>
  /// A factory from a raw objc_object pointer to a managed id. It is unsafe because of the pointer
  /// parameter, and wrapper classes store one in their Class's idCreator field.
  /// </summary>
  internal unsafe delegate id IdCreator (objc_object * oid);
}
