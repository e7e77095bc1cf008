using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

using Matrox.PowerDesk.DriverNotify;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Win32Wrapper;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk
{
   /// <summary>
   /// Receives driver notifications.
   /// </summary>
   public class DisplayNotifications: MarshalByRefObject, IDisposable
   {
      private enum NotificationId
      {
         NoOp,
         CompletionTasksPending,
         Panning,
         FeaturesChanged,
         HardwareCapabilitiesChanged,
      }

      /// <summary>
      /// Runs once before the first instance is created, so the helper process is started or found
      /// before any notification thread posts messages to its window.
      /// </summary>
      static DisplayNotifications()
      {
         DisplayNotifications.CreateCommunicationProcess();
      }

      /// <summary>
      /// Handler for panning notifications.
      /// </summary>
      public delegate void DisplayPanningHandler(object sender, PanningEventArgs args);
      /// <summary>
      /// Handler for hardware capabilities changed event.
      /// </summary>
      public delegate void HardwareCapabilitiesChangedHandler();
      internal delegate void CompletionTasksPendingHandler(object sender, CompletionTaskEventArgs args);


      #region Constructor/Destructor Functions

      /// <summary>
      /// Start receiving notifications for the specified display.
      /// </summary>
      public DisplayNotifications(IPowerDeskCompatibleDisplay display)
      {
         // The session-end subscription makes every instance dispose itself at logoff or shutdown.
         // The static event also keeps the instance reachable until then or until Dispose.
         CustomSystemEvents.EndSession += new EventHandler(this.EndSessionHandler);

         this.mDisplay = display;

         // Init there.
         this.mDriverEvent.Reset();
         // Both events start non-signalled so that the thread's WaitAny only wakes for a real
         // driver notification or a stop request.
         this.mStopEvent.Reset();

         // Create DisplayNotifications thread
         this.mDriverEventThread = new Thread(new ThreadStart(this.DriverEventThreadMethod));
         this.mDriverEventThread.Name = "DisplayNotifications : " + display.Name;
         this.mDriverEventThread.IsBackground = true;
         // The thread maps the driver event and then sets mThreadSyncEvent, whether or not the
         // mapping succeeded.
         this.mDriverEventThread.Start();

         // Wait for thread to be created.
         this.mThreadSyncEvent.WaitOne();
         // Zero means the mapping failed. Cleanup stops the thread that is already running before
         // the exception is thrown.
         if (this.mDriverEventInKernelSpace == 0)
         {
            this.Dispose();
            // Unable to create driver event watcher thread: throw exception.
            throw new System.ApplicationException("Unable to create display driver event watcher thread.");
         }
      }

      /// <summary>
      /// Finalizer.
      /// </summary>
      ~DisplayNotifications()
      {
         this.Cleanup();
      } // ~DisplayNotifications()

      /// <summary>
      /// Clean up objects.
      /// </summary>
      public void Dispose()
      {
         if (!this.mDisposed)
         {
            CustomSystemEvents.EndSession -= new EventHandler(this.EndSessionHandler);

            // Cleanup resources.
            this.Cleanup();

            // Avoir being cleaned up by Finalizer, as it is already cleaned up thanks to this Dispose function.
            GC.SuppressFinalize(this);

            // Indicate Dispose function has been called.
            this.mDisposed = true;
         }
      } // Dispose()

      /// <summary>
      /// Cleans up unmanaged ressources.
      /// </summary>
      private void Cleanup()
      {
         try
         {
            // Stop thread
            Thread driverEventThread = this.mDriverEventThread;
            // Only signal and wait while the thread is alive. If it has already exited, nothing
            // would set mThreadSyncEvent again and WaitOne would block forever.
            if (driverEventThread != null && driverEventThread.IsAlive)
            {
               // The stop request is answered by the second mThreadSyncEvent signal, sent after
               // unmapping. The first signal was already consumed by the constructor because the
               // event is auto-reset.
               this.mStopEvent.Set();
               this.mThreadSyncEvent.WaitOne();
            }
         }
         finally
         {
            // The reference is released only if DangerousAddRef reported success, so the add and
            // release counts stay balanced.
            if (this.mCanReleaseDangerousWaitHandle)
            {
               this.mDriverEvent.SafeWaitHandle.DangerousRelease();
            }

            // Close handles
            this.mDriverEvent.Close();
            this.mStopEvent.Close();
            this.mThreadSyncEvent.Close();

            // Tells the helper window to stop monitoring. If the window no longer exists, nothing
            // is posted.
            int hWnd = Win32Windows.FindWindow(cs_sClassName, cs_sWndCaption);
            if (hWnd != 0)
            {
               int result = Win32Windows.PostMessage(hWnd, sc_iStopMonitoringMessage, 0, IntPtr.Zero);
            }
         }
      } // Cleanup()

      #endregion

      #region Driver Notification Functions

      // Constant defined in the driver notification window procedure (in Notification.c).
      const string cs_sClassName = "SolvitraCommunicationWindowClass";
      const string cs_sWndCaption = "Matrox PowerDesk-HF monitoring window";

      /// <summary>
      /// These message numbers must match the helper window's procedure. Add is 0x501 and delete is
      /// 0x502, both derived from this base.
      /// </summary>
      const uint sc_iStopMonitoringMessage = 0x500;
      const uint sc_iAddKernelUserMessage = (sc_iStopMonitoringMessage + 1);
      const uint sc_iDelKernelUserMessage = (sc_iStopMonitoringMessage + 2);


      // Members for the notifications.

      /// <summary>
      /// The display/adapter pair for which notifications are to be monitored.
      /// </summary>
      Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay mDisplay;

      /// <summary>
      /// Set by DangerousAddRef in the thread method. It is read in Cleanup to decide whether
      /// DangerousRelease is allowed.
      /// </summary>
      bool mCanReleaseDangerousWaitHandle = false;

/// <summary>
/// Whenever the driver event handle is defined, it is the address of an event kernel object as it appears in the kernel space. 
/// At other times, it is ZERO. This way, we can test if the call to MM_Map_Driver_UserEvent succeeded, thus avoiding the need
/// for try... catch...
/// </summary>
      uint mDriverEventInKernelSpace = 0;

      AutoResetEvent mDriverEvent = new AutoResetEvent(false);
      AutoResetEvent mStopEvent = new AutoResetEvent(false);
      AutoResetEvent mThreadSyncEvent = new AutoResetEvent(false);

      /// <summary>
      /// Filled by Map with the kernel handles that must be announced to, and later withdrawn from,
      /// the helper window.
      /// </summary>
      ArrayList mAllDriverEventInKernelSpace = new ArrayList();
      Thread mDriverEventThread = null;
      bool mDisposed = false;

      /// <summary>
      /// This is where the notification thread lives.
      /// </summary>
      private void DriverEventThreadMethod()
      {
         MapUserEvent mapEvent = new MapUserEvent(this.mDisplay.Name);
         unsafe
         {
            // Pinning the field keeps its address stable while Map writes the kernel-space address
            // through the pointer.
            fixed (uint *pDriverEventInKernelSpace = &this.mDriverEventInKernelSpace)
            {
               // This is an sustainability feature: in the unlikely event that an unexpected exception would occur, to recover without having to crash the driver.
               // See the Microsoft documentation for SafeWaitHandle.

               // Manually increment the reference count of the safe handle.
               this.mDriverEvent.SafeWaitHandle.DangerousAddRef(ref this.mCanReleaseDangerousWaitHandle);

               // Get event handle from file object
               if (mapEvent.Map((uint)(int)this.mDriverEvent.SafeWaitHandle.DangerousGetHandle(), pDriverEventInKernelSpace, this.mAllDriverEventInKernelSpace))
               {
                  // We need to inform our window that handle need to be closed on closure.
                  int hWnd = Win32Windows.FindWindow(cs_sClassName, cs_sWndCaption);
                  if (hWnd != 0)
                  {
                     int lDisplayNameIndex;
                     foreach (gcKernelHandle aKernHandle in this.mAllDriverEventInKernelSpace)
                     {
                        // Packs the display index and the handle type as two 16-bit values into
                        // one lParam. For "\\.\Display2", the index part is 2.
                        lDisplayNameIndex = Conversions.MakeLong((short)DisplayNameIndex, (short)aKernHandle.iKernelHandleType);
                        int result = Win32Windows.PostMessage(hWnd, sc_iAddKernelUserMessage, (int)aKernHandle.hKernelHandle, (IntPtr)lDisplayNameIndex);
                     }
                  }
               }
            }
         }
         // Signal driverNotificationThread thread created (and sucessfully passed kernel handle to PowerDesk's windows).
         this.mThreadSyncEvent.Set();

         {
            // WaitAny returns the array index, so 0 is the driver event and 1 is the stop request.
            // When both are signalled, the lower index wins, so pending notifications are handled
            // before stopping.
            AutoResetEvent[] eventList = { this.mDriverEvent, this.mStopEvent };
            bool bThreadRun = true;
            do
            {  // Wait for notification; the driver can't signal a Mono event, so the list is also
               // read every half second.
               int iEvt = AutoResetEvent.WaitAny(eventList, 500);
               // Exceptions are logged and the loop continues, so one bad notification does not
               // end monitoring for the display.
               try
               {
                  switch (iEvt)
                  {
                  case 0:
                  case WaitHandle.WaitTimeout:
                        this.ProcessDriverNotificationList();
                     break;
                  case 1:
                     bThreadRun = false;
                     break;
                  }
               }
               catch (Exception e)
               {
                  Log.WriteLine("DriverEventThreadMethod failure");
                  Log.WriteException(e);
               }
            } while (bThreadRun);

						try
						{
							// Unmapping is attempted only while the display is still valid. The
							// helper window is told to drop the handles only when the unmap
							// succeeds.
							if (this.mDisplay.Valid && mapEvent.Unmap(this.mDriverEventInKernelSpace))
							{
								// We need to inform our window that handle need to be closed on closure.
								int hWnd = Win32Windows.FindWindow(cs_sClassName, cs_sWndCaption);
								if (hWnd != 0)
								{
									foreach (gcKernelHandle aKernHandle in this.mAllDriverEventInKernelSpace)
									{
										int result = Win32Windows.PostMessage(hWnd, sc_iDelKernelUserMessage, (int)aKernHandle.hKernelHandle, (IntPtr)this.DisplayNameIndex);
									}
								}
							}
						}
						catch (Exception e2)
						{
							Log.WriteLine("DriverEventThreadMethod failed to unmap driver events");
							Log.WriteException(e2);
						}

            // Reset to zero so the field again means "no mapping", as documented on the field.
            this.mDriverEventInKernelSpace = 0;
            // Signal thread is done with teardown
            this.mThreadSyncEvent.Set();
         }
      } // DriverEventThreadMethod()

		/// <summary>
		/// Extract the display index from the name of the display.
		/// </summary>
		private int DisplayNameIndex
		{
			get
			{
				// Strips the device prefix and parses the rest, for example "\\.\Display3" to "3"
				// to 3. Any other name shape makes Convert.ToInt32 throw.
				string lStrBegin = "\\\\.\\Display";
				string t = this.mDisplay.Name.Remove(0, lStrBegin.Length);
				return Convert.ToInt32(t);
			} // get
		} // DisplayNameIndex

		private static void CreateCommunicationProcess()
		{
			// Only one helper process serves all clients. An existing window means it is already
			// running.
			int hWnd = Win32Windows.FindWindow(cs_sClassName, cs_sWndCaption);
			if (hWnd != 0) // Found window.
			{ // Already started: no need for a new one.
				return;
			}

			Win32Kernel.STARTUPINFO lStartupInfo = new Win32Kernel.STARTUPINFO();
			// CreateProcess requires cb to hold the structure size.
			lStartupInfo.cb = Marshal.SizeOf(lStartupInfo);

			Win32Kernel.PROCESS_INFORMATION lProcessInformation = new Win32Kernel.PROCESS_INFORMATION();

			// The executable must always be in the same directory than this DLL
			// There all multiple clients (multi-app framework) would use the same proxy.
			string fileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// The helper executable is resolved from the folder of this assembly, not from the
			// current directory.
			fileName += @"\Matrox.PowerDesk.Communications.exe";
			bool ok = Win32Kernel.CreateProcess(
				null,
				"\"" + fileName + "\"",
				IntPtr.Zero,
				IntPtr.Zero,
				true,
				32, // NORMAL_PRIORITY_CLASS
				IntPtr.Zero,
				null,
				ref lStartupInfo,
				ref lProcessInformation);

			// The process is not waited on, so both returned handles are closed straight away to
			// avoid leaking them.
			if (ok)
			{
				// The first instance posts its kernel handles to the helper's window right away,
				// so the helper is given up to five seconds to create that window.
				Win32Windows.WaitForInputIdle(lProcessInformation.hProcess, 5000);

				// We need to close these handles.
				Win32Kernel.CloseHandle(lProcessInformation.hProcess);
				Win32Kernel.CloseHandle(lProcessInformation.hThread);
			}
		} // CreateCommunicationProcess()

      /// <summary>
      /// Handler to end session queries.
      /// </summary>
      private void EndSessionHandler(object sender, System.EventArgs args)
      {
         this.Dispose();
      } // EndSessionHandler()


		/// <summary>
		/// This is the central function to process the notifications distributed by our driver.
		/// </summary>
		private void ProcessDriverNotificationList()
		{
			// One driver signal may carry several notifications, and they are handled in the order
			// the driver returns them.
			GetNotificationList lGetter = new GetNotificationList(this.mDisplay.Name);
			int[] lNotifications = (int[])lGetter.Notifications;
			foreach (int lCurrent in lNotifications)
			{
				switch (lCurrent)
				{
					// Ids not listed in the switch are ignored.
					case (int)NotificationId.NoOp:
						// Very useful when sending back a command from Communication process to driver.
						break;
					
					case (int)NotificationId.CompletionTasksPending:
						this.ProcessCompletionTasksPendingNotification();
						break;

					case (int)NotificationId.Panning:
						this.OnPanning();
						break;

					case (int)NotificationId.FeaturesChanged:
						this.OnFeaturesChanged();
						break;

					case (int)NotificationId.HardwareCapabilitiesChanged:
						this.OnHardwareCapabilitiesChanged();
						break;
				} // switch (lCurrent)
			} // foreach (int lCurrent in lNotifications)
		} // ProcessDriverNotificationList()

		/// <summary>
		/// When the display execute a completion task.
		/// </summary>
		private void ProcessCompletionTasksPendingNotification()
		{
			GetEventsCompletionTasks lGetter = new GetEventsCompletionTasks(this.mDisplay.Name);
			gcDrvCompletionTask[] lRawCompletionTasks = (gcDrvCompletionTask[])lGetter.CompletionTasks;

			// All completion tasks we intend to push up there.
      ArrayList lAllCompletionTasks = new ArrayList();

			// Tasks handled here use continue so they are not forwarded. Only ActiveDisplayChanged
			// and unknown ids reach the CompletionTasksPending event.
			foreach(gcDrvCompletionTask raw in lRawCompletionTasks)
      {
        switch (raw.lTaskID)
        {
        case (int)CompletionTask.TaskId.CheckOverlay: // Beginning of the display refresh event: useful to clear the flip bit.
          continue;

        case (int)CompletionTask.TaskId.PanLock:
          PanLock.Execute(this.mDisplay);
          continue;

        case (int)CompletionTask.TaskId.StartWindowTracking:
          WindowTracking.Start(this.mDisplay);
          continue;

        case (int)CompletionTask.TaskId.StopWindowTracking:
          WindowTracking.Stop(this.mDisplay);
          continue;

        case (int)CompletionTask.TaskId.ActiveDisplayChanged:
        default:
          // Raw completion tasks are suffisantly different: we put raw completion task with proper completion task.
          lAllCompletionTasks.Add(raw);
          break;
        } // switch (task.lTaskID)
      } // foreach (gcDrvCompletionTask task in lRawCompletionTasks)

			// The event is raised only when at least one task remains to be forwarded.
			if (lAllCompletionTasks.Count != 0)
			{
				// Convert ArrayList to an array of gcDrvCompletionTask.
				gcDrvCompletionTask[] lFinalRawTasksList = (gcDrvCompletionTask[])lAllCompletionTasks.ToArray(typeof(gcDrvCompletionTask));
                ICompletionTask[] completionTasjs = CompletionTask.FromDriverData(this.mDisplay, lFinalRawTasksList);
				this.OnCompletionTasksPending(completionTasjs);
			}
		} // ProcessCompletionTasksPendingNotification()
		#endregion

		#region Panning Functions
		/// <summary>
		/// List of delegates to be informed about display panning events.
		/// </summary>
		public event DisplayPanningHandler Panning;
		private void OnPanning()
		{
			// Output info is queried only when someone listens. The visible area always comes from
			// the first attached output.
			if (this.Panning != null)
			{
				OutputInfo lOutputInfo = new OutputInfo(this.mDisplay.Name, this.mDisplay.AttachedOutputs[0].Index);
				PanningEventArgs args = new PanningEventArgs(this.mDisplay, lOutputInfo.VisibleArea);
				this.Panning(this, args);
			}
		} // OnPanning()
		#endregion


		#region Hardware capabilities change

		/// <summary>
		/// List of delegates notifications to be informed if the capabilities of the display's display adapter have changed.
		/// </summary>
		public event HardwareCapabilitiesChangedHandler HardwareCapabilitiesChanged;
		private void OnHardwareCapabilitiesChanged()
		{
			if (this.HardwareCapabilitiesChanged != null)
			{
				this.HardwareCapabilitiesChanged();
			} // if
		} // OnHardwareCapabilitiesChanged()

		#endregion

		#region Features property change

		/// <summary>
		/// Notifies Features objects corresponding to specific features of the display when their property has changed.
		/// </summary>
		private void OnFeaturesChanged()
		{
			// While the Applier is working, the change notification is deferred until it reports
			// Done.
			if (Applier.Working)
			{
				Applier.Done += new ApplierEventHandler(NotifyChanges);
			}
			else
			{
				NotifyChanges();
			}
		} // OnFeaturesChanged()

		/// <summary>
		/// Event handler for ApplierEventHandler, a static member which may serialize the calls to the Applier.
		/// </summary>
		private void NotifyChanges()
		{
			try
			{
				GetFeaturesChanges lGetter = new GetFeaturesChanges(this.mDisplay.Name);
				IFeature feature;
				foreach (gcFeatureChanges lCurrent in lGetter.Changes)
				{
					feature = Feature.FromHandle(this.mDisplay.PowerDeskCompatibleAdapter, (int)lCurrent.hFeature);
					Feature.OnFeatureChange(feature, this, (FeatureChanges)lCurrent.fChanges);
				}
		   }
		   catch (Exception e)
		   {
			   Log.WriteException(e);
		   }
		   finally
		   {
				// NotifyChanges removes its own deferred subscription after running. Removing a
				// delegate that was never added, as on the direct path, has no effect.
				Applier.Done -= new ApplierEventHandler(NotifyChanges);
		   }
      } // NotifyChanges()
		#endregion


		#region Completion Tasks Functions
		/// <summary>
		/// List of delegates to be informed about completion tasks pending.
		/// </summary>
		internal event CompletionTasksPendingHandler CompletionTasksPending;
		private void OnCompletionTasksPending(ICompletionTask[] completionTasks)
		{
			if (this.CompletionTasksPending != null)
			{
				CompletionTaskEventArgs args = new CompletionTaskEventArgs(this.mDisplay, completionTasks);
				this.CompletionTasksPending(this, args);
			}
		} // OnCompletionTasksPending()
		#endregion
	}
}
