/*
 * Owns one quickbar form per adapter and keeps each form shown or hidden to match the state of the
 * desktops on that adapter. Start subscribes to display changes and creates the forms through
 * SingletonThread, so their window handles belong to that thread. It stores the forms in
 * mQuickBars keyed by adapter, applies visibility once, then subscribes to every desktop. Display
 * changes rebuild the desktop subscriptions, and desktop changes rerun the visibility pass. Both
 * passes take the same lock, and show, hide and close calls are sent to the forms' thread when
 * made from elsewhere. Stop removes the subscriptions and closes every form.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.Win32;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.QuickBar
{
	/// <summary>
	/// A PowerDesk Lifetime Plug In that is in charge of the management of
	/// FormQuickBars in PowerDesk context.
	/// </summary>
	internal class QuickBarLauncher : MarshalByRefObject, ILifetimePlugIn
	{
        /// <summary>
        /// Initializes a new instance of the QuickBarLauncher class. 
        /// </summary>
		public QuickBarLauncher()
		{
		}

		/// <summary>
		/// Event handler for display changes events.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="args">The event args.</param>
		private void DisplayChanged(object sender, EventArgs args)
		{
            try
            {
                // Only DriverStateInvalidException is caught and logged here; any other exception
                // from the rebuild propagates to the event's raiser.
                AttachToDesktops();
            }
            catch(DriverStateInvalidException exception)
            {
                Log.WriteException(exception);
            }
		}

        /// <summary>
        /// Event handler for the changes of one of the desktops
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="changes">The event args.</param>
        private void DesktopChanged(object sender, FeatureChanges changes)
        {
            // A change on any subscribed desktop reevaluates every adapter, not only the one whose
            // desktop changed.
            EnsureQuickBarsVisibility();
        }

        /// <summary>
        /// Event handler for settings changes, so that the Matrox.QuickBar.Show setting takes
        /// effect at once.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event args.</param>
        private void SettingsChanged(object sender, EventArgs args)
        {
            EnsureQuickBarsVisibility();
        }

        /// <summary>
        /// Attaches the quickbar launcher to the applicable desktops.
        /// </summary>
        private void AttachToDesktops()
        {
            // Shares its lock with EnsureQuickBarsVisibility, so a subscription rebuild and a
            // visibility pass never interleave.
            lock(mDummyObject)
            {
                // clean managed desktops
                foreach(IDesktop desktop in mDesktopFeatures)
                {
                    // Removing through a fresh delegate works because delegates compare equal by
                    // target and method. Every old subscription is dropped before resubscribing,
                    // so no desktop ends up holding the handler twice.
                    desktop.DesktopChanged -= new FeatureChangeHandler(DesktopChanged);
                }
                mDesktopFeatures.Clear();

                // select valid desktops
                foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
                {
                    foreach(IAttachedOutput output in adapter.AttachedOutputs)
                    {
                        // The forms cover every adapter in MatroxAdapter.All, but subscriptions
                        // cover only compatible adapters and their attached outputs.
                        IDesktop desktopFeature = DesktopSingleton.GetInstance(adapter, output);
                        desktopFeature.DesktopChanged += new FeatureChangeHandler(DesktopChanged);
                        mDesktopFeatures.Add(desktopFeature);
                    }
                }
            }
        }

		/// <summary>
		/// Ensures that QuickBars are shown or hidden according to the
		/// user's preference and the situation.
		/// </summary>
        private void EnsureQuickBarsVisibility()
        {
            lock(mDummyObject)
            {
                try
                {
                    foreach(IMatroxAdapter adapter in MatroxAdapter.All)
                    {
                        // Looks up the form that Start created for this adapter; the lookup relies
                        // on the adapter's Equals and GetHashCode.
                        FormQuickBar formQuickBar = (FormQuickBar)mQuickBars[adapter];
                        bool show = false;

                        if(PowerDeskCompatibleAdapter.IsCompatible(adapter))
                        {
                            IPowerDeskCompatibleAdapter powerDeskAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);

                            // The flag becomes true as soon as one desktop is found that is not on
                            // top, and both loops stop at that first one.
                            bool foundASingleOnTopDesktop = false;
                            foreach(IPowerDeskCompatibleDisplay display in powerDeskAdapter.PowerDeskCompatibleDisplays)
                            {
                                foreach(IAttachedOutput output in display.AttachedOutputs)
                                {
                                    IDesktop desktop = DesktopSingleton.GetInstance(display.PowerDeskCompatibleAdapter, output);
                                    if(!desktop.OnTop)
                                    {
                                        foundASingleOnTopDesktop = true;
                                        break;
                                    }
                                }
                                if(foundASingleOnTopDesktop)
                                {
                                    break;
                                }
                            }

                            // The bar is shown only when some desktop is not on top and the
                            // Matrox.QuickBar.Show setting reads true. When every desktop is
                            // already on top the bar is hidden, because its click would change
                            // nothing.
                            if(foundASingleOnTopDesktop)
                            {
                                if((bool)UserSettings.SettingsEditor.GetSetting("Matrox.QuickBar.Show", true))
                                {
                                    show = true;
                                }
                            }
                            else
                            {
                                show = false;
                            }

                            if(show)
                            {
                                ShowAndInvokeIfRequired(formQuickBar);
                            }
                            else
                            {
                                HideAndInvokeIfRequired(formQuickBar);
                            }
                        }
                        else
                        {
                            // Incompatible adapters always have their bar hidden.
                            HideAndInvokeIfRequired(formQuickBar);
                        }
                    }
                }
                catch(Exception exception)
                {
                    // A failure ends the pass for the remaining adapters, but it is logged rather
                    // than thrown to the event raiser.
                    Log.WriteLine("EnsureQuickBarsVisibility failed");
                    Log.WriteException(exception);
                }
            }
        }

        private void ShowAndInvokeIfRequired(FormQuickBar quickBar)
        {
            // BeginInvoke queues the call on the form's thread and returns at once, so the show
            // can run after the caller has released its lock.
            if(quickBar.InvokeRequired)
            {
                quickBar.BeginInvoke(new ShowCommandHandler(ShowQuickBar), new object[]{quickBar});
            }
            else
            {
                ShowQuickBar(quickBar);
            }
        }

        private void HideAndInvokeIfRequired(FormQuickBar quickBar)
        {
            if(quickBar.InvokeRequired)
            {
                quickBar.BeginInvoke(new HideCommandHandler(HideQuickBar), new object[]{quickBar});
            }
            else
            {
                HideQuickBar(quickBar);
            }
        }

        private void CloseAndInvokeIfRequired(FormQuickBar quickBar)
        {
            if(quickBar.InvokeRequired)
            {
                quickBar.BeginInvoke(new CloseCommandHandler(CloseQuickBar), new object[]{quickBar});
            }
            else
            {
                CloseQuickBar(quickBar);
            }
        }

        private object CreateQuickBar(IMatroxAdapter matroxAdapter)
        {
            // create and initalize the quickbar
            FormQuickBar formQuickBar = new FormQuickBar(matroxAdapter);
            // Forcing the handle here ties the window to the thread running this method, which is
            // SingletonThread when called from Start. Without a handle, InvokeRequired could not
            // report that a later caller is on another thread.
            if(!formQuickBar.IsHandleCreated)
            {
                formQuickBar.CreateControl();

                IntPtr h = formQuickBar.Handle;  // make sure the handle is created
            }
            return formQuickBar;
        }

        private void ShowQuickBar(FormQuickBar quickBar)
        {
            if(!quickBar.Visible)
            {
                quickBar.Show();
            }
        }

        private void HideQuickBar(FormQuickBar quickBar)
        {
            if(quickBar.Visible)
            {
                quickBar.Hide();
            }
        }

        private void CloseQuickBar(FormQuickBar quickBar)
        {
            quickBar.Close();
        }

        /// <summary>
        /// Typed delegates that carry the create, show, hide and close operations to Invoke and
        /// BeginInvoke.
        /// </summary>
        private delegate object CreatorCommandHandler(IMatroxAdapter matroxAdapter);
        private delegate void ShowCommandHandler(FormQuickBar quickBar);
        private delegate void HideCommandHandler(FormQuickBar quickBar);
        private delegate void CloseCommandHandler(FormQuickBar quickBar);

        #region ILifetimePlugIn Members
        bool ILifetimePlugIn.Initialize()
        {
            // No setup happens before Start, and initialization always reports success.
            return true;
        }

        bool ILifetimePlugIn.Start()
        {
            CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
            SettingsEvents.SettingChanged += new EventHandler(SettingsChanged);

            // create a form quickbar for each adapter and put it in the hashtable
            foreach(IMatroxAdapter adapter in MatroxAdapter.All)
            {
                // Invoke waits until the form has been created on SingletonThread and returns it,
                // so every form exists before the visibility pass below.
                FormQuickBar formQuickBar = (FormQuickBar)SingletonThread.Invoke(new CreatorCommandHandler(CreateQuickBar), new object[]{adapter});
                mQuickBars[adapter] = formQuickBar;
            }            

            // Visibility is applied before the desktop subscriptions are made, so the initial
            // state does not depend on any change event.
            EnsureQuickBarsVisibility();
            AttachToDesktops();
            return true;
        }

        void ILifetimePlugIn.Stop()
        {
            // Unsubscribes first, so later display and desktop events no longer reach this
            // launcher while the forms are closed.
            CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
            SettingsEvents.SettingChanged -= new EventHandler(SettingsChanged);

            lock(mDummyObject)
            {
                foreach(IDesktop desktop in mDesktopFeatures)
                {
                    desktop.DesktopChanged -= new FeatureChangeHandler(this.DesktopChanged);
                }
                mDesktopFeatures.Clear();
            }

            foreach(FormQuickBar quickBar in mQuickBars.Values)
            {
                try
                {
                    // Forms that are already disposed are skipped. A failure closing one form is
                    // logged and does not stop the others from closing.
                    if(!quickBar.IsDisposed)
                    {
                        CloseAndInvokeIfRequired(quickBar);
                    }
                }
                catch(Exception exception)
                {
                  Log.WriteLine("Failed to close the quickbar");
                  Log.WriteException(exception);
                }
            }
            mQuickBars.Clear();
        }
        #endregion

        // this is the list of desktops we are registered to
        private ArrayList mDesktopFeatures = new ArrayList();
        
        // the hashtable of quickbars (one per adapter)
        private Hashtable mQuickBars = new Hashtable();  // stores FormQuickBar indexed by a IMatroxAdapter

        // used for thread sync with DesktopChanged
        private object mDummyObject = new object();
	}
}
