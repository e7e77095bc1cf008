/*
 * Runs as a lifetime plug-in that keeps one QuickBar form per Matrox adapter and shows or hides
 * each one as the desktops and user settings change. Start creates the bars through
 * SingletonThread.Invoke and stores them in a table keyed by adapter. It then applies the
 * visibility rules and subscribes to DesktopChanged on the desktop of every attached output.
 * Display changes rebuild those subscriptions, while desktop and setting changes re-evaluate
 * visibility. A shared lock object guards the subscription list and the visibility pass. Each
 * show, hide or close of a bar goes to the bar's own thread through BeginInvoke whenever the
 * caller is on another thread. Stop detaches every handler and closes the bars.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ServiceProcess;
using Matrox.Win32Wrapper;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.HookProxy;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Lifetime plug-in that creates a QuickBar per adapter and keeps its visibility up to date.
	/// </summary>
	internal class QuickBarLauncher: MarshalByRefObject, ILifetimePlugIn
	{
        /// <summary>
        /// The IDesktop instances this plug-in has subscribed to, kept so the same handlers can be
        /// removed on rebuild and on Stop.
        /// </summary>
        private ArrayList mDesktopFeatures = new ArrayList();
        /// <summary>
        /// Lock shared by AttachToDesktops, EnsureQuickBarsVisibility and Stop, so a rebuild of the
        /// desktop list never runs at the same time as a visibility pass.
        /// </summary>
        private object mDummyObject = new object();
        /// <summary>
        /// Maps each IMatroxAdapter to its FormQuickBar; filled once in Start and cleared in Stop.
        /// </summary>
        private Hashtable mQuickBars = new Hashtable();

		#region EventHandling;
        /// <summary>
        /// Typed delegates are needed because Invoke and BeginInvoke take a Delegate plus an object
        /// array of arguments.
        /// </summary>
        private delegate object CreatorCommandHandler(IMatroxAdapter matroxAdapter);
        private delegate void ShowCommandHandler(FormQuickBar quickBar);
        private delegate void HideCommandHandler(FormQuickBar quickBar);
        private delegate void CloseCommandHandler(FormQuickBar quickBar);
		#endregion
        #region ILifetimePlugIn Members
        bool ILifetimePlugIn.Initialize()
        {
            return true;
        }

		bool ILifetimePlugIn.Start()
		{
			// The handlers are attached before the bars exist, so an event that arrives during
			// Start can already trigger a visibility pass.
			CustomSystemEvents.DisplayChanged += new EventHandler(this.DisplayChanged);
			SettingsEvents.SettingChanged += new EventHandler(this.SettingsChanged);

            // Create the Quick Bar only once per Matrox adapter.
            foreach (IMatroxAdapter matroxAdapter in MatroxAdapter.All)
            {
                // The bar is created by passing CreateQuickBar to SingletonThread.Invoke, and the
                // returned object is cast back to FormQuickBar.
                FormQuickBar quickBar = (FormQuickBar)SingletonThread.Invoke(new CreatorCommandHandler(this.CreateQuickBar), new object[]{matroxAdapter});
                mQuickBars[matroxAdapter] = quickBar;
            }

            // Must run after the loop above, because the visibility pass looks up each adapter's
            // bar in mQuickBars.
            EnsureQuickBarsVisibility();

            AttachToDesktops();

            return true;
		}

		void ILifetimePlugIn.Stop()
		{
			CustomSystemEvents.DisplayChanged -= new EventHandler(this.DisplayChanged);
			SettingsEvents.SettingChanged -= new EventHandler(this.SettingsChanged);

			// Handlers are removed under the lock so that this cannot overlap an AttachToDesktops
			// rebuild.
			lock (mDummyObject)
			{
				foreach (IDesktop desktop in mDesktopFeatures)
				{
	                desktop.DesktopChanged -= new FeatureChangeHandler(DesktopChanged);
	            }

	            mDesktopFeatures.Clear();
			}

            foreach (FormQuickBar quickBar in mQuickBars.Values)
            {
			    // Each bar is closed in its own try, so a failure on one bar is logged and the
			    // remaining bars are still closed.
			    try
			    {
				    if (!quickBar.IsDisposed)
				    {
					    // When called from another thread this only queues the close with
					    // BeginInvoke, so the table may be cleared before the bar has actually
					    // closed.
					    this.CloseAndInvokeIfRequired(quickBar);
				    }
			    }
			    catch (Exception e)
			    {
				    Log.WriteLine("Failed to close the quickbar");
				    Log.WriteException(e);
			    }
            }

            mQuickBars.Clear();
        }
        #endregion

        #region Event handling of CustomSystemEvents
        private void DisplayChanged(object sender, EventArgs args)
        {
            try
            {
                // Outputs can appear or disappear after a display change, so the desktop
                // subscriptions are rebuilt from the current adapters.
                AttachToDesktops();
            }
            catch (DriverStateInvalidException e)
            {
                // If the driver becomes invalid while we are doing our changes, just log it.
                Log.WriteException(e);
            }
        }
        #endregion

        #region Event handling of IDesktop
        private void DesktopChanged(object sender, FeatureChanges changes)
		{
            EnsureQuickBarsVisibility();
		}
        #endregion

        #region Event handling of SettingsEvents
        private void SettingsChanged(object sender, EventArgs args)
        {
            EnsureQuickBarsVisibility();
        }
        #endregion

		private void AttachToDesktops()
		{
			lock (mDummyObject)
			{
				foreach (IDesktop desktop in mDesktopFeatures)
				{
					// Old handlers are removed before new ones are added, so repeated display
					// changes never leave the same desktop subscribed more than once.
					desktop.DesktopChanged -= new FeatureChangeHandler(this.DesktopChanged);
				}
				mDesktopFeatures.Clear();
				
				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					foreach (IAttachedOutput attOut in adapter.AttachedOutputs)
					{
						// One desktop feature per adapter and attached output, taken from
						// DesktopSingleton.
						IDesktop desktop = DesktopSingleton.GetInstance(adapter, attOut);
						desktop.DesktopChanged += new FeatureChangeHandler(this.DesktopChanged);
						mDesktopFeatures.Add(desktop);
					}
				}
			}
		}

		/// <summary>
		/// Ensure the QuickBar visibility.
		/// Note: we need to to it from the background thread, because otherwise we would handle windows event (when
		/// it's shown or hidden for instance) from this thread and some of our code would be executed on this thread, 
		/// what we don't want.
		/// </summary>
        private void EnsureQuickBarsVisibility()
        {
            lock (mDummyObject)
            {
                try
                {
                    foreach (IMatroxAdapter matroxAdapter in MatroxAdapter.All)
                    {
                        FormQuickBar quickBar = (FormQuickBar)mQuickBars[matroxAdapter];
                        bool showIt = false;

                        // An adapter that is not PowerDesk compatible always has its bar hidden.
                        if (PowerDeskCompatibleAdapter.IsCompatible(matroxAdapter))
                        {
                            IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(matroxAdapter);

                            // Consider only the displays where the desktop is used
                            // and at least one has a desktop that is not on top.
                            bool found = false;
                            // The search stops at the first desktop that is not OnTop. The bar is
                            // a candidate for display only if at least one such desktop exists.
                            foreach (IPowerDeskCompatibleDisplay pdDisplay in pdAdapter.PowerDeskCompatibleDisplays)
                            {
                                foreach (IAttachedOutput attOut in pdDisplay.AttachedOutputs)
                                {
                                    IDesktop desktop = DesktopSingleton.GetInstance(pdDisplay.PowerDeskCompatibleAdapter, attOut);
                                    if (!desktop.OnTop)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }

                            if (found)
                            {
                                // Even when a desktop qualifies, the user setting decides, and it
                                // defaults to true when it has not been set.
                                showIt = (bool)UserSettings.SettingsEditor.GetSetting("Matrox.QuickBar.Show", true);
                            }
                            else
                            {
                                showIt = false;
                            }

                            if (showIt)
                            {
                                ShowAndInvokeIfRequired(quickBar);
                            }
                            else
                            {
                                HideAndInvokeIfRequired(quickBar);
                            }
                        }
                        else
                        {
                            HideAndInvokeIfRequired(quickBar);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.WriteLine("EnsureQuickBarsVisibility failed");
                    Log.WriteException(e);
                }
            }
        }

        #region Multi-thread communication
        private void ShowAndInvokeIfRequired(FormQuickBar quickBar)
        {
            if (quickBar.InvokeRequired)
            {
                // BeginInvoke queues the call on the bar's thread and returns at once, so the
                // bar's visibility changes after this pass has finished.
                quickBar.BeginInvoke(new ShowCommandHandler(this.ShowQuickBar), new object[]{quickBar});
            }
            else
            {
                ShowQuickBar(quickBar);
            }
        }

        private void HideAndInvokeIfRequired(FormQuickBar quickBar)
        {
            if (quickBar.InvokeRequired)
            {
                quickBar.BeginInvoke(new HideCommandHandler(this.HideQuickBar), new object[]{quickBar});
            }
            else
            {
                HideQuickBar(quickBar);
            }
        }

        private void CloseAndInvokeIfRequired(FormQuickBar quickBar)
        {
            if (quickBar.InvokeRequired)
            {
                quickBar.BeginInvoke(new CloseCommandHandler(this.CloseQuickBar), new object[]{quickBar});
            }
            else
            {
                CloseQuickBar(quickBar);
            }
        }

        private object CreateQuickBar(IMatroxAdapter matroxAdapter)
        {
            FormQuickBar quickBar = new FormQuickBar(matroxAdapter);

            if (!quickBar.IsHandleCreated)
            {
                // Reading Handle forces the window handle to exist on the thread running this
                // method. That ties the form to this thread, so InvokeRequired is later true for
                // callers on other threads.
                quickBar.CreateControl();
                IntPtr dummy =  quickBar.Handle;
            }
            return quickBar;
        }

        private void ShowQuickBar(FormQuickBar quickBar)
        {
            // Show is skipped for a bar that is already visible, and Hide for one that is already
            // hidden, so repeated passes make no further change.
            if (!quickBar.Visible)
            {
                quickBar.Show();
            }
        }

        private void HideQuickBar(FormQuickBar quickBar)
        {
            if (quickBar.Visible)
            {
                quickBar.Hide();
            }
        }

        private void CloseQuickBar(FormQuickBar quickBar)
        {
            quickBar.Close();
        }
        #endregion
    }
}
