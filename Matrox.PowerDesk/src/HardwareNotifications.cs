/*
 * Forwards hardware notifications from per-display DisplayNotifications objects to this plugin's
 * own subscribers. Initialize fills a table with one notifier per compatible display and then
 * listens for display changes, after which UpdateDisplayNotifications adds notifiers for displays
 * not yet in the table; the shown code never removes an entry. Each of the three events hooks a
 * single forwarding handler on every notifier when its first subscriber arrives and unhooks it
 * when the last one leaves, and new notifiers are hooked only for events that already have
 * subscribers. Stop disposes every notifier and stops listening for display changes.
 */
#region Using Directives

using System;
using System.Collections;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using System.ComponentModel;
using Matrox.PowerDesk.DriverNotify;

#endregion

namespace Matrox.PowerDesk {
   /// <summary>
   /// The hardware notifications is a plugin for Matrox PowerDesk that allows general hardware notifications events
   /// </summary>
   public class HardwareNotifications : MarshalByRefObject, ILifetimePlugIn {

      #region Constructor
      /// <summary>
      /// Holds no setup; the display table is filled by Initialize.
      /// </summary>
      public HardwareNotifications() {

      }
      #endregion


      #region Display Notifications

      public DisplayNotifications[] DisplaysNotification {
         get {
            // Returns a new array copied from the table values, so callers may keep it while the
            // table grows; its order follows the Hashtable and is not defined.
            DisplayNotifications[] lDisplayNotifications = new DisplayNotifications[mDisplayNotifications.Count];
            mDisplayNotifications.Values.CopyTo(lDisplayNotifications, 0);
            return lDisplayNotifications;
         }
      }

      /// <summary>
      /// Only DriverStateInvalidException is caught and logged here; any other exception from the
      /// update passes to whoever raised DisplayChanged.
      /// </summary>
      private void DisplayChanged(object sender, EventArgs args) {
         try {
            UpdateDisplayNotifications();
         }
         catch(DriverStateInvalidException exception) {
            Log.WriteException(exception);
         }
      }

      private void UpdateDisplayNotifications() {
         foreach(IPowerDeskCompatibleAdapter lAdapter in PowerDeskCompatibleAdapter.All) {
            foreach(IPowerDeskCompatibleDisplay lIPowerDeskCompatibleDisplay in lAdapter.PowerDeskCompatibleDisplays) {
               // Displays already in the table keep their existing notifier; the check relies on
               // the display objects' Equals and GetHashCode to match a display seen before.
               if(!mDisplayNotifications.ContainsKey(lIPowerDeskCompatibleDisplay)) {
                  DisplayNotifications lDisplayNotifications = new DisplayNotifications(lIPowerDeskCompatibleDisplay);
                  // A new notifier is hooked only for events that currently have subscribers,
                  // matching the add accessors, which hook existing notifiers only when the first
                  // subscriber arrives; without this, displays added later would not forward
                  // events.
                  if(mHardwareCapabilitiesChangedHandlers != null) {
                     lDisplayNotifications.HardwareCapabilitiesChanged += new DisplayNotifications.HardwareCapabilitiesChangedHandler(DisplayHardwareCapabilitiesChangedEventHandler);
                  }
                  if(mPanningHandlers != null) {
                     lDisplayNotifications.Panning += new DisplayNotifications.DisplayPanningHandler(DisplayPanningEventHandler);
                  }
                  if(mCompletionTasksPendingHandlers != null) {
                     lDisplayNotifications.CompletionTasksPending += new DisplayNotifications.CompletionTasksPendingHandler(CompletionTasksPendingEventHandler);
                  }

                  mDisplayNotifications.Add(lIPowerDeskCompatibleDisplay, lDisplayNotifications);
               }
            }
         }
      }

      #endregion        

      #region Panning
      // Routing events
      public delegate void PanningEventHandler(object sender, PanningEventArgs args);
      
      /// <summary>
      /// The first add hooks every display notifier once. The unhook runs only when the last
      /// listener leaves.
      /// </summary>
      public event PanningEventHandler Panning {
         add {
            // Records whether this is the first subscriber, so the forwarding handler is attached
            // to each notifier once, not once per subscriber.
            bool lWasEmpty = mPanningHandlers == null;
            mPanningHandlers += value;
            if(lWasEmpty && mPanningHandlers != null) {
               foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
                  lDisplayNotification.Panning += new DisplayNotifications.DisplayPanningHandler(DisplayPanningEventHandler);
               }
            }
         }
         remove {
            // Removing a handler that was never added leaves the field unchanged; once it is null
            // the loop below runs, and its new delegate instance matches the hooked one because
            // delegates with the same target and method compare equal.
            mPanningHandlers -= value;
            if(mPanningHandlers == null) {
               foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
                  // Takes off the single forwarding handler from each notifier.
                  lDisplayNotification.Panning -= new DisplayNotifications.DisplayPanningHandler(DisplayPanningEventHandler);
               }
            }
         }
      }      

      /// <summary>
      /// The null check skips raising the event when nobody listens.
      /// </summary>
      private void OnPanning(object sender, PanningEventArgs args) {
         if(mPanningHandlers != null) {
            mPanningHandlers(sender, args);
         }
      }

      private void DisplayPanningEventHandler(object sender, PanningEventArgs args) {
         // The sender is replaced with this plugin, so subscribers see the plugin rather than the
         // notifier that raised the event; only the arguments carry the details.
         OnPanning(this, args);
      }      

      #endregion

      #region Hardware changed Capabilities.

      // Routing events
      public delegate void HardwareCapabilitiesChangedEventHandler();

      /// <summary>
      /// Uses the same first-subscriber hook and last-subscriber unhook pattern as Panning, for a
      /// handler without arguments.
      /// </summary>
      public event HardwareCapabilitiesChangedEventHandler HardwareCapabilitiesChanged {
         add {
            bool lWasEmpty = mHardwareCapabilitiesChangedHandlers == null;
            mHardwareCapabilitiesChangedHandlers += value;
            if(lWasEmpty && mHardwareCapabilitiesChangedHandlers != null) {
               foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
                  lDisplayNotification.HardwareCapabilitiesChanged += new DisplayNotifications.HardwareCapabilitiesChangedHandler(DisplayHardwareCapabilitiesChangedEventHandler);
               }
            }
         }
         remove {
            mHardwareCapabilitiesChangedHandlers -= value;
            if(mHardwareCapabilitiesChangedHandlers == null) {
               foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
                  lDisplayNotification.HardwareCapabilitiesChanged -= new DisplayNotifications.HardwareCapabilitiesChangedHandler(DisplayHardwareCapabilitiesChangedEventHandler);
               }
            }
         }
      }

      /// <summary>
      /// Invokes the subscriber list directly; with no subscribers nothing happens.
      /// </summary>
      private void DisplayHardwareCapabilitiesChangedEventHandler() {
         if(mHardwareCapabilitiesChangedHandlers != null) {
            mHardwareCapabilitiesChangedHandlers();
         }
      }

      #endregion

      #region Hardware changed Completion Tasks Pending.

      // Routing events
      internal delegate void CompletionTasksPendingHandler(object sender, CompletionTaskEventArgs args);

      /// <summary>
      /// Internal, so only code in this assembly can subscribe; it uses the same hook and unhook
      /// pattern as Panning.
      /// </summary>
      internal event CompletionTasksPendingHandler CompletionTasksPending {
         add {
            bool lWasEmpty = mCompletionTasksPendingHandlers == null;
            mCompletionTasksPendingHandlers += value;
            if(lWasEmpty && mCompletionTasksPendingHandlers != null) {
               foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
                  lDisplayNotification.CompletionTasksPending += new DisplayNotifications.CompletionTasksPendingHandler(CompletionTasksPendingEventHandler);
               }
            }
         }
         remove {
            mCompletionTasksPendingHandlers -= value;
            if(mCompletionTasksPendingHandlers == null) {
               foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
                  lDisplayNotification.CompletionTasksPending -= new DisplayNotifications.CompletionTasksPendingHandler(CompletionTasksPendingEventHandler);
               }
            }
         }
      }

      private void OnCompletionTasksPending(object sender, CompletionTaskEventArgs args) {
         if(mCompletionTasksPendingHandlers != null) {
            mCompletionTasksPendingHandlers(sender, args);
         }
      }

      /// <summary>
      /// Like the panning forwarder, reports this plugin as the sender.
      /// </summary>
      private void CompletionTasksPendingEventHandler(object sender, CompletionTaskEventArgs args) {
         OnCompletionTasksPending(this, args);
      }

      #endregion

      #region Component Plugin IMplementation
      /// <summary>
      /// Initialize the plugin, load it's configuration.
      /// </summary>

      public bool Initialize() {
         // The table is filled before DisplayChanged is subscribed, so the displays present at
         // startup get notifiers even if no display change ever occurs.
         UpdateDisplayNotifications();

         CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);

         return true;
      }

      /// <summary>
      /// Start does nothing and always succeeds.
      /// </summary>
      public bool Start() {
         return true;
      }

      public void Stop() {
         // Disposes each notifier in the table; the entries themselves stay in the table.
         foreach(DisplayNotifications lDisplayNotification in mDisplayNotifications.Values) {
            lDisplayNotification.Dispose();
         }

         CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
      }


      #endregion

      #region Variables

      /// <summary>
      /// Keyed by IPowerDeskCompatibleDisplay, each value being the DisplayNotifications created
      /// for that display.
      /// </summary>
      private Hashtable mDisplayNotifications = new Hashtable();

      /// <summary>
      /// Routing events variables.
      /// </summary>
      private PanningEventHandler mPanningHandlers;
      /// <summary>
      /// Each handler field stays null while its event has no subscribers; the add and remove
      /// accessors test for null to decide when to hook or unhook the notifiers.
      /// </summary>
      private HardwareCapabilitiesChangedEventHandler mHardwareCapabilitiesChangedHandlers;
      private CompletionTasksPendingHandler mCompletionTasksPendingHandlers;

      #endregion
   }
}
