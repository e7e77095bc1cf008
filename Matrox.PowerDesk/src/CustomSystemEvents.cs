/*
 * Turns Windows messages received by a hidden native window into .NET events about session end,
 * device and display changes, terminal-session connect, disconnect, logon, logoff, lock and
 * unlock, and resume from suspend. The static constructor stores one instance, obtained from
 * Singleton.GetInstance, in sEvents. Every public static event adds or removes its handler on that
 * instance's matching Internal event, whose synchronized accessors update a private event field.
 * The instance's constructor creates the window, whose WndProc forwards each message to the outer
 * WndProc. That method picks the On method that raises the events, then hands the message on to
 * default processing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// Derives from MarshalByRefObject, so a caller reaching an instance through .NET remoting
    /// works with a proxy to it rather than a copy.
    /// </summary>
    public class CustomSystemEvents : MarshalByRefObject
    {
        /// <summary>
        /// Signature of DeviceChanged handlers; args.Notifier tells which source raised the change.
        /// </summary>
        public delegate void DeviceChangedEventHandler (object sender, DeviceChangedEventArgs args);

        /// <summary>
        /// Source of a device change: OperatingSystem when the window receives WM_DEVICECHANGE,
        /// PowerDesk when OnDeviceChange is called from within the program.
        /// </summary>
        public enum DeviceChangedNotifier
        {
            OperatingSystem = 0,
            PowerDesk       = 1
        }

        /// <summary>
        /// Carries only the notifier, set once in the constructor and exposed read-only.
        /// </summary>
        public class DeviceChangedEventArgs : EventArgs
        {
            private DeviceChangedNotifier   mNotifier;

            public DeviceChangedEventArgs (DeviceChangedNotifier notifier)
            {
                mNotifier   = notifier;
            }

            public DeviceChangedNotifier Notifier
            {
                get
                {
                    return mNotifier;
                }
            }
        } // End of DeviceChangedEventArgs

        /// <summary>
        /// Runs once, before the first use of any static member, so every static event accessor and
        /// both static raisers below can rely on sEvents being set.
        /// </summary>
        static CustomSystemEvents ()
        {
            // The key is the type's full name, and the MarshalByRefObject that comes back is cast
            // to this type. CreateEventsInternal ignores its arguments, so the one-element array
            // carries nothing it uses.
            sEvents = (CustomSystemEvents)Singleton.GetInstance (typeof (CustomSystemEvents).ToString (), new SingletonCreator (CreateEventsInternal), new object [1]);
        }

        /// <summary>
        /// Creator delegate handed to Singleton.GetInstance; the instance it builds creates the
        /// hidden window and may register for session notifications.
        /// </summary>
        public static MarshalByRefObject CreateEventsInternal (object[] args)
        {
            return new CustomSystemEvents ();
        }
       
        /// <summary>
        /// Each static event below only forwards add and remove to the matching Internal event of
        /// sEvents, so subscribers attach to the instance whose window receives the messages.
        /// </summary>
        public static event EventHandler EndSession
        { 
            add 
            {    
                sEvents.EndSessionInternal += value;
            } 

            remove 
            {    
                sEvents.EndSessionInternal -= value;
            } 
        }

        public static event DeviceChangedEventHandler DeviceChanged
        {
            add 
            {    
                sEvents.DeviceChangedInternal += value;
            } 

            remove 
            {    
                sEvents.DeviceChangedInternal -= value;
            } 
        }

        /// <summary>
        /// FirstChanceDisplayChanged handlers run before any DisplayChanged handler for the same
        /// display change.
        /// </summary>
        public static event EventHandler FirstChanceDisplayChanged
        {
            add 
            {    
                sEvents.FirstChanceDisplayChangedInternal += value;
            } 

            remove 
            {    
                sEvents.FirstChanceDisplayChangedInternal -= value;
            } 
        }

        public static event EventHandler DisplayChanged
        {
            add 
            {    
                sEvents.DisplayChangedInternal += value;
            } 

            remove 
            {    
                sEvents.DisplayChangedInternal -= value;
            } 
        }

        /// <summary>
        /// FirstChanceUserConnect handlers run before any UserConnect handler for the same connect
        /// notification.
        /// </summary>
        public static event EventHandler FirstChanceUserConnect
        {
            add 
            {    
                sEvents.FirstChanceUserConnectInternal += value;
            } 

            remove 
            {    
                sEvents.FirstChanceUserConnectInternal -= value;
            } 
        }

        public static event EventHandler UserConnect
        {
            add 
            {    
                sEvents.UserConnectInternal += value;
            } 

            remove 
            {    
                sEvents.UserConnectInternal -= value;
            } 
        }

        public static event EventHandler UserDisconnect
        {
            add 
            {    
                sEvents.UserDisconnectInternal += value;
            } 

            remove 
            {    
                sEvents.UserDisconnectInternal -= value;
            } 
        }

        public static event EventHandler UserLogOn
        {
            add 
            {    
                sEvents.UserLogOnInternal += value;
            } 

            remove 
            {    
                sEvents.UserLogOnInternal -= value;
            } 
        }

        public static event EventHandler UserLogOff
        {
            add 
            {    
                sEvents.UserLogOffInternal += value;
            } 

            remove 
            {    
                sEvents.UserLogOffInternal -= value;
            } 
        }

        public static event EventHandler SessionLock
        {
            add 
            {    
                sEvents.SessionLockInternal += value;
            } 

            remove 
            {    
                sEvents.SessionLockInternal -= value;
            } 
        }

        public static event EventHandler SessionUnlock
        {
            add 
            {    
                sEvents.SessionUnlockInternal += value;
            } 

            remove 
            {    
                sEvents.SessionUnlockInternal -= value;
            } 
        }

        public static event EventHandler PowerRestored
        {
            add 
            {    
                sEvents.PowerRestoredInternal += value;
            } 

            remove 
            {    
                sEvents.PowerRestoredInternal -= value;
            } 
        }

        /// <summary>
        /// Lets other program code raise the display-change events as if WM_DISPLAYCHANGE had
        /// arrived; first-chance handlers still run first.
        /// </summary>
        internal static void OnDisplayChange ()
        {
            sEvents.OnDisplayChanged ();
        }

        /// <summary>
        /// Raises DeviceChanged with the PowerDesk notifier, so handlers can tell it apart from a
        /// WM_DEVICECHANGE sent by the operating system.
        /// </summary>
        internal static void OnDeviceChange ()
        {
            sEvents.OnDeviceChanged (DeviceChangedNotifier.PowerDesk);
        }

        /// <summary>
        /// Internal, so instances come from CreateEventsInternal; the window must own a handle
        /// before its Handle is passed to WTSRegisterSessionNotification.
        /// </summary>
        internal CustomSystemEvents ()
        {
            // The native window keeps a reference to this instance so each of its messages reaches
            // the private WndProc below.
            mWindow = new CustomSystemEventsNativeWindow (this);
            // The caption is given, empty, because Mono's Windows Forms can't create a window
            // whose caption is null.
            CreateParams createParams = new CreateParams ();
            createParams.Caption = "";
            mWindow.CreateHandle (createParams);

            // Session notifications are registered only on Windows version 5.1 or later: for
            // example 6.1 compares as 1 and registers, while 5.0 compares as -1 and skips it, so
            // the session events never fire there.
            if (Environment.OSVersion.Version.CompareTo (new Version (5, 1)) >= 0)
            {
                // Registers for this session only, so WM_WTSSESSION_CHANGE arrives for changes to
                // the session the program runs in.
                Win32System.WTSRegisterSessionNotification (mWindow.Handle, Win32System.WTS_NOTIFY.FOR_THIS_SESSION);
            }
        }

        /// <summary>
        /// Each Internal event's accessors are Synchronized, which locks on the instance, so
        /// concurrent subscribes and unsubscribes on it do not lose handlers while the delegate
        /// list is combined.
        /// </summary>
        public event EventHandler EndSessionInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mEndSession += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mEndSession -=value;
            }
        }

        public event DeviceChangedEventHandler DeviceChangedInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mDeviceChanged += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mDeviceChanged -=value;
            }
        }

        public event EventHandler FirstChanceDisplayChangedInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mFirstChanceDisplayChanged += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mFirstChanceDisplayChanged -=value;
            }
        }

        public event EventHandler DisplayChangedInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mDisplayChanged += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mDisplayChanged -=value;
            }
        }

        public event EventHandler FirstChanceUserConnectInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mFirstChanceUserConnect += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mFirstChanceUserConnect -=value;
            }
        }

        public event EventHandler UserConnectInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mUserConnect += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mUserConnect -=value;
            }
        }

        public event EventHandler UserDisconnectInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mUserDisconnect += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mUserDisconnect -=value;
            }
        }

        public event EventHandler UserLogOnInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mUserLogOn += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mUserLogOn -=value;
            }
        }

        public event EventHandler UserLogOffInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mUserLogOff += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mUserLogOff -=value;
            }
        }

        public event EventHandler SessionLockInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mSessionLock += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mSessionLock -=value;
            }
        }

        public event EventHandler SessionUnlockInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mSessionUnlock += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mSessionUnlock -=value;
            }
        }

        public event EventHandler PowerRestoredInternal
        {
            [MethodImpl (MethodImplOptions.Synchronized)]
            add
            {
                mPowerRestored += value;
            }
            [MethodImpl (MethodImplOptions.Synchronized)]
            remove
            {
                mPowerRestored -=value;
            }
        }

        /// <summary>
        /// Receives messages for the hidden window and passes each to the owning instance, so
        /// message handling stays in the outer class next to its private event fields.
        /// </summary>
        private class CustomSystemEventsNativeWindow : NativeWindow
        {
            private CustomSystemEvents mReference;

            public CustomSystemEventsNativeWindow (CustomSystemEvents reference)
            {
                mReference  = reference;
            }

            protected override void WndProc (ref Message m)
            {
                mReference.WndProc (ref m);
            }
        }

        /// <summary>
        /// Maps each message to at most one On method. Messages not listed fall through untouched,
        /// and every message, handled or not, then goes to DefWndProc.
        /// </summary>
        private void WndProc (ref Message m) 
        {
            switch (m.Msg)
            {
                case Win32Constants.WM_ENDSESSION:
                {
                    OnEndSession ();
                }
                break;

                case Win32Constants.WM_DEVICECHANGE:
                {
                    OnDeviceChanged (DeviceChangedNotifier.OperatingSystem);
                }
                break;

                case Win32Constants.WM_DISPLAYCHANGE:
                {
                    OnDisplayChanged ();
                }
                break;

                case Win32Constants.WM_POWERBROADCAST:
                {
                    // WParam carries the power event code; only the three resume codes raise
                    // PowerRestored, so suspend and other power broadcasts pass through with no
                    // event.
                    int param = (int)m.WParam;
        
                    if 
                    (
                        param == Win32Constants.PBT_APMRESUMESUSPEND   ||
                        param == Win32Constants.PBT_APMRESUMECRITICAL  || 
                        param == Win32Constants.PBT_APMRESUMEAUTOMATIC
                    )
                    {
                        OnPowerRestored ();
                    }               
                }
                break;

                case Win32Constants.WM_WTSSESSION_CHANGE:
                {
                    // WParam holds the session change code; console and remote variants of connect
                    // and disconnect are merged into one event each, and codes not listed raise
                    // nothing.
                    int param = (int)m.WParam;

                    switch (param)
                    {
                        case Win32System.WTS_NOTIFY_ID.CONSOLE_CONNECT:
                        case Win32System.WTS_NOTIFY_ID.REMOTE_CONNECT :
                        {
                            OnUserConnect ();
                        }
                        break;

                        case Win32System.WTS_NOTIFY_ID.CONSOLE_DISCONNECT:
                        case Win32System.WTS_NOTIFY_ID.REMOTE_DISCONNECT :
                        {
                            OnUserDisconnect ();
                        }
                        break;

                        case Win32System.WTS_NOTIFY_ID.SESSION_LOGON:
                        {
                            OnUserLogOn ();
                        }
                        break;

                        case Win32System.WTS_NOTIFY_ID.SESSION_LOGOFF:
                        {
                            OnUserLogOff ();
                        }
                        break;

                        case Win32System.WTS_NOTIFY_ID.SESSION_LOCK:
                        {
                            OnSessionLock ();
                        }
                        break;

                        case Win32System.WTS_NOTIFY_ID.SESSION_UNLOCK:
                        {
                            OnSessionUnlock ();
                        }
                        break;
                    }
                }
                break;
            }

            // Ensure that we are going to receive terminal session notification (At OnUserDisconnect) for all session before PowerDesk shutdown.
            if (Environment.OSVersion.Version.CompareTo (new Version (5, 1)) >= 0 && m.Msg == Win32Constants.WM_DESTROY)
            {
                // m.HWnd is the handle of the window being destroyed, the same one registered in
                // the constructor.
                Win32System.WTSUnRegisterSessionNotification (m.HWnd);
            }

            // Called after the event handlers return, so handlers run before default processing of
            // the same message.
            mWindow.DefWndProc (ref m);
        }

        private void OnEndSession ()
        {
            // Copies the delegate to a local so the null check and the call see the same handler
            // list even if a handler is removed in between.
            EventHandler handler = mEndSession;

            if (handler != null)
            {
                handler (this, new EventArgs ());
            }
        }

        /// <summary>
        /// Builds new arguments on each call holding the notifier, so handlers see whether the
        /// change came from the system message or from OnDeviceChange.
        /// </summary>
        private void OnDeviceChanged (DeviceChangedNotifier notifier)
        {
            if (mDeviceChanged != null)
            {
                mDeviceChanged (this, new DeviceChangedEventArgs(notifier));
            }
        }

        /// <summary>
        /// Raises first-chance handlers before ordinary ones; each list runs only if it has a
        /// subscriber, and an exception from a first-chance handler keeps the second list from
        /// running.
        /// </summary>
        private void OnDisplayChanged ()
        {
            if (mFirstChanceDisplayChanged != null)
            {
                mFirstChanceDisplayChanged (this, new EventArgs ());
            }

            if (mDisplayChanged != null)
            {
                mDisplayChanged (this, new EventArgs ());
            }
        }

        /// <summary>
        /// Same two-stage order as OnDisplayChanged: first-chance connect handlers, then ordinary
        /// ones.
        /// </summary>
        private void OnUserConnect ()
        {
            if (mFirstChanceUserConnect != null)
            {
                mFirstChanceUserConnect (this, new EventArgs ());
            }

            if (mUserConnect != null)
            {
                mUserConnect (this, new EventArgs ());
            }
        }

        /// <summary>
        /// Disconnect, logon, logoff, lock, unlock and power-restored each have a single handler
        /// list with no first-chance stage.
        /// </summary>
        private void OnUserDisconnect ()
        {
            if (mUserDisconnect != null)
            {
                mUserDisconnect (this, new EventArgs ());
            }
        }

        private void OnUserLogOn ()
        {
            if (mUserLogOn != null)
            {
                mUserLogOn (this, new EventArgs ());
            }
        }

        private void OnUserLogOff ()
        {
            if (mUserLogOff != null)
            {
                mUserLogOff (this, new EventArgs ());
            }
        }

        private void OnSessionLock ()
        {
            if (mSessionLock != null)
            {
                mSessionLock (this, new EventArgs ());
            }
        }

        private void OnSessionUnlock ()
        {
            if (mSessionUnlock != null)
            {
                mSessionUnlock (this, new EventArgs ());
            }
        }

        private void OnPowerRestored ()
        {
            if (mPowerRestored != null)
            {
                mPowerRestored (this, new EventArgs ());
            }
        }

        /// <summary>
        /// Set once by the static constructor; every static event accessor and static raiser goes
        /// through it.
        /// </summary>
        private static CustomSystemEvents    sEvents;
        /// <summary>
        /// Hidden message window owned by this instance; its handle is the target of session
        /// notifications.
        /// </summary>
        private CustomSystemEventsNativeWindow  mWindow;

        /// <summary>
        /// Backing delegates for the Internal events; each is null while no handler is attached,
        /// which is why each On method checks before invoking.
        /// </summary>
        private event EventHandler              mEndSession;
        private event DeviceChangedEventHandler mDeviceChanged;

        private event EventHandler              mFirstChanceDisplayChanged;
        private event EventHandler              mDisplayChanged;

        private event EventHandler              mFirstChanceUserConnect;
        private event EventHandler              mUserConnect;
        private event EventHandler              mUserDisconnect;
        private event EventHandler              mUserLogOn;
        private event EventHandler              mUserLogOff;

        private event EventHandler              mSessionLock;
        private event EventHandler              mSessionUnlock;
        private event EventHandler              mPowerRestored;

    } // CustomSystemEvents
} // Matrox.PowerDesk
