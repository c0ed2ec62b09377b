/*
 * Delivers notifications to managed subscribers through a Notification event on each center.
 * Subscribing installs a delegate that points at NetNotifyed. PostNotification, also reached
 * through the name-based post methods, hands the notification's native handle to that delegate.
 * The delegate turns the handle back into an NSNotification and raises the event.
 * cls_DefaultCenter returns one shared center.
 */
#pragma warning disable 1591

namespace GNUstep.Foundation { 
	using System.Collections.Generic;
	using Mono.Cocoa.ObjectiveCClassic;
	using Mono.Cocoa.Foundation;
	using MineTro.Datas;
	
	
	public partial class NSNotificationCenter : NSObject, IGCFinalization {
		
		private static System.Collections.Generic.Dictionary<GNUstep.Foundation.NSNotificationCenter, MineTro.Datas.NMNotificationDelegate> callbacks;

		/// <summary>
		/// Stays null until the first subscription. While it is null, PostNotification does
		/// nothing, so posts made before anyone subscribes are dropped.
		/// </summary>
		private NSInternalCallback myCallback;

		private GNUstep.Foundation.NSCallback eventQueue;
		
		private static unsafe id NCreateInstance (objc_object* oid) {
			return new NSNotificationCenter (oid);
		}
		
		public static unsafe new Class ObjectiveCClass {
			get {
				if ((NSNotificationCenter._pclass == null)) {
					NSNotificationCenter._pclass =  GNUstep.Foundation.Class.GetClass ("NSNotificationCenter");
					(NSNotificationCenter._pclass).idCreator = new IdCreator (NSNotificationCenter.NCreateInstance);
				}
				return NSNotificationCenter._pclass;
			}
		}
		
		public override  Class Class () {
			return NSNotificationCenter.ObjectiveCClass;
		}
		
		internal unsafe  NSNotificationCenter(objc_object* oid) : 
				base(oid) {
		}
		
		public  NSNotificationCenter() {
		}

		private unsafe void NetNotifyed(objc_object* notification){
			// If every subscriber has been removed, eventQueue is null and delivery stops here
			// even though myCallback is still set. A handle that does not resolve to an
			// NSNotification makes the cast throw InvalidCastException.
			if(eventQueue != null && notification != null)
				eventQueue((NSNotification)(ObjcRuntime.GetId(notification)));
		}

		public event GNUstep.Foundation.NSCallback Notification{add{Init(this);eventQueue+=value;}remove{eventQueue-=value;}}
		
		private static Class _pclass = null;

		/// <summary>
		/// Built when the type is first initialized; cls_DefaultCenter returns this same instance
		/// on every call.
		/// </summary>
		private static readonly NSNotificationCenter defaultCenter = new NSNotificationCenter ();

		public static NSNotificationCenter cls_DefaultCenter ()
		{
			return defaultCenter;
		}

		/// <summary>Hooks the center's deliveries to its Notification event; doing it again changes nothing.</summary>
		private unsafe void Init (NSNotificationCenter center)
		{
			if (center.myCallback == null)
				center.myCallback = center.NetNotifyed;
		}

		/// <summary>Delivers the notification, by its handle, to the center's observers.</summary>
		public unsafe void PostNotification (NSNotification notification)
		{
			if (myCallback != null)
				myCallback (notification._handle);
		}

		public void PostNotificationNameObject (NSString aName, id anObject)
		{
			// Posts with a null userInfo.
			PostNotificationNameObjectUserInfo (aName, anObject, null);
		}

		public void PostNotificationNameObjectUserInfo (NSString aName, id anObject, NSDictionary aUserInfo)
		{
			PostNotification (NSNotification.cls_NotificationWithNameObjectUserInfo (aName, anObject, aUserInfo));
		}
		
		private unsafe delegate void NSInternalCallback(objc_object* p0);
	}
}
#pragma warning restore 1591
