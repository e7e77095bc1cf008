/*
 * Routes notifications to delegates registered for a pair of a type key and an instance key. It
 * works through one shared registry object, obtained from Singleton on first use and cached in a
 * static field. Add merges handlers into a multicast delegate for the pair, Remove takes them out,
 * and Notify invokes whatever is registered for the pair with the given arguments.
 */
namespace Matrox.PowerDesk
{
    using System;
    using System.Collections;

    public class Notifications
    {
        #region Inner classes
        private class NotificationsSingleton : MarshalByRefObject
        {
            private Hashtable mHandlers = new Hashtable();

            /// <summary>
            /// Returning null gives the remoted object an unlimited lease, so it is not collected
            /// between calls.
            /// </summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }

            public void Add(object type, object instance, Delegate handler)
            {
                if (mHandlers[type] == null)
                    mHandlers[type] = new Hashtable();

                Hashtable handlers = (Hashtable)mHandlers[type];
                // Adding the same handler twice keeps both copies, so it is invoked twice per
                // notification.
                handlers[instance] = Delegate.Combine((Delegate)handlers[instance], handler);
            }

            public void Remove(object type, object instance, Delegate handler)
            {
                Hashtable handlers = (Hashtable)mHandlers[type];
                if (handlers != null && handlers[instance] != null)
                    handlers[instance] = Delegate.Remove((Delegate)handlers[instance], handler);
            }

            public void Notify(object type, object instance, object[] args)
            {
                Hashtable handlers = (Hashtable)mHandlers[type];
                // Handlers run in chain order. An exception from one is logged, stops the
                // remaining handlers for that call and never reaches the caller.
                if (handlers != null && handlers[instance] != null)
                    try
                    {
                        ((Delegate)handlers[instance]).DynamicInvoke(args);
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(e);
                    }
            }
        }
        #endregion

        private static NotificationsSingleton sSingleton;
        private const string NotificationsId = "Notifications.Singleton";

        #region Public methods
        public static void Add(object type, object instance, Delegate handler)
        {
            GetSingleton().Add(type, instance, handler);
        }

        public static void Remove(object type, object instance, Delegate handler)
        {
            GetSingleton().Remove(type, instance, handler);
        }

        public static void Notify(object type, object instance, object[] args)
        {
            GetSingleton().Notify(type, instance, args);
        }
        #endregion

        #region Private methods
        private static NotificationsSingleton GetSingleton()
        {
            if (sSingleton == null)
                sSingleton = (NotificationsSingleton)Singleton.GetInstance(NotificationsId, new SingletonCreator(CreateNotification), new object[1]);

            return sSingleton;
        }

        public static MarshalByRefObject CreateNotification(object[] args)
        {
            return new NotificationsSingleton();
        }
        #endregion
    }
}
