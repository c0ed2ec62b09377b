/*
 * Wraps part of the AppKit class tree as C# types over Objective-C objects: views, controls, text,
 * buttons, cells, windows, panels, the application, images, events and colour lists. Each type
 * answers its runtime class by looking up its own AppKit name through Class.GetClass. Each type is
 * either built around an existing runtime object through its internal pointer constructor, which
 * its private static NCreateInstance calls, or made with the public parameterless constructor. The
 * C# inheritance follows the AppKit one: NSButton derives from NSControl and NSView, NSButtonCell
 * from NSActionCell and NSCell, and NSColorPanel from NSPanel and NSWindow.
 */
using GNUstep.Foundation;

namespace GNUstep.AppKit
{
  // Wrappers of the AppKit base classes that the other wrappers derive from or take as arguments.
  public class NSView : NSResponder
  {
    /// <summary>
    /// Builds the wrapper for an object pointer that already exists in the runtime. Every class
    /// below repeats this factory with its own type, so the wrapper it returns has the matching C#
    /// class and not a base class.
    /// </summary>
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSView(oid); }
    /// <summary>
    /// The class is looked up by name on every call. The string must match the runtime class name
    /// exactly, and a wrong name makes instances report another class.
    /// </summary>
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSView"); }
    /// <summary>
    /// Passes the pointer unchanged to the base constructor. Every wrapper in the chain therefore
    /// refers to the same runtime object.
    /// </summary>
    internal unsafe NSView(objc_object* oid) : base(oid) { }
    public NSView() { }
  }
  public class NSControl : NSView
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSControl(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSControl"); }
    internal unsafe NSControl(objc_object* oid) : base(oid) { }
    public NSControl() { }
  }
  public class NSText : NSView
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSText(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSText"); }
    internal unsafe NSText(objc_object* oid) : base(oid) { }
    public NSText() { }
  }
  public class NSButton : NSControl
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSButton(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSButton"); }
    internal unsafe NSButton(objc_object* oid) : base(oid) { }
    public NSButton() { }
  }
  /// <summary>
  /// Cells derive straight from NSObject and not from NSView, as in AppKit. Because of this, a cell
  /// cannot be passed where a view is taken.
  /// </summary>
  public class NSCell : NSObject
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSCell(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSCell"); }
    internal unsafe NSCell(objc_object* oid) : base(oid) { }
    public NSCell() { }
  }
  public class NSActionCell : NSCell
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSActionCell(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSActionCell"); }
    internal unsafe NSActionCell(objc_object* oid) : base(oid) { }
    public NSActionCell() { }
  }
  public class NSButtonCell : NSActionCell
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSButtonCell(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSButtonCell"); }
    internal unsafe NSButtonCell(objc_object* oid) : base(oid) { }
    public NSButtonCell() { }
  }
  /// <summary>
  /// Windows derive from NSResponder beside NSView and not through it, so a window is not a view
  /// here either.
  /// </summary>
  public class NSWindow : NSResponder
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSWindow(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSWindow"); }
    internal unsafe NSWindow(objc_object* oid) : base(oid) { }
    public NSWindow() { }
  }
  public class NSPanel : NSWindow
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSPanel(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSPanel"); }
    internal unsafe NSPanel(objc_object* oid) : base(oid) { }
    public NSPanel() { }
  }
  public class NSColorPanel : NSPanel
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSColorPanel(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSColorPanel"); }
    internal unsafe NSColorPanel(objc_object* oid) : base(oid) { }
    public NSColorPanel() { }
  }
  public class NSApplication : NSResponder
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSApplication(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSApplication"); }
    internal unsafe NSApplication(objc_object* oid) : base(oid) { }
    public NSApplication() { }
  }
  public class NSImage : NSObject
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSImage(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSImage"); }
    internal unsafe NSImage(objc_object* oid) : base(oid) { }
    public NSImage() { }
  }
  public class NSEvent : NSObject
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSEvent(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSEvent"); }
    internal unsafe NSEvent(objc_object* oid) : base(oid) { }
    public NSEvent() { }
  }
  public class NSColorList : NSObject
  {
    private static unsafe id NCreateInstance(objc_object* oid) { return new NSColorList(oid); }
    public override Class Class() { return GNUstep.Foundation.Class.GetClass("NSColorList"); }
    internal unsafe NSColorList(objc_object* oid) : base(oid) { }
    public NSColorList() { }
  }
}
