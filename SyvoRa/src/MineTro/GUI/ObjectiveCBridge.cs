using System;
using System.Collections.Generic;
using GNUstep.Foundation;

namespace MineTro.GUI
{
    /// <summary>
    /// Connects the model's notifications to the program: Observers[name] holds the handlers
    /// of the notifications of that name posted on the default notification centre.
    /// </summary>
    public static class ObjectiveCBridge
    {
        static readonly NotificationTable observers = new NotificationTable();

        public static NotificationTable Observers
        {
            get { return observers; }
        }
    }

    public class NotificationTable
    {
        readonly Dictionary<string, Action<NSNotification>> handlers = new Dictionary<string, Action<NSNotification>>();
        bool listening;

        /// <summary>
        /// The handlers of one notification name (null when there are none); used with += and -=.
        /// </summary>
        public Action<NSNotification> this[string name]
        {
            get
            {
                Action<NSNotification> h;
                handlers.TryGetValue(name, out h);
                return h;
            }
            set
            {
                if (value == null)
                    handlers.Remove(name);
                else
                    handlers[name] = value;
                if (!listening)
                {
                    NSNotificationCenter.cls_DefaultCenter().Notification += Deliver;
                    listening = true;
                }
            }
        }

        void Deliver(NSNotification notification)
        {
            NSString name = notification.Name();
            Action<NSNotification> h = name == null ? null : this[(string)name];
            if (h != null)
                h(notification);
        }
    }
}
