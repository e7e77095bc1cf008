/*
 * Runs a multi-page setup wizard over a set of display adapters and records in shared user
 * settings which adapters have already been configured. The constructor picks one of three ordered
 * step lists: full, start-only or end-only. Each list mixes task steps and page steps, built per
 * adapter with numeric phase values. Every page is placed hidden in one host panel, and navigation
 * is handed to the nested StepNavigator. StepNavigator runs tasks forward, or undoes them
 * backward, until it reaches the next page to display, and aborts with an error when the shared
 * WizardConfiguration says the wizard cannot proceed. A static flag records whether an instance
 * exists, from the end of construction until the form closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Properties;
using Matrox.PowerDesk.Toolbox;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.DeviceView;
using SolleNix;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.SetupWizard
{
    /////////////////////////////////////////////////////////////////////////////////

    public class FormSetupWizard : Form
    {
        /// <summary>
        /// Settings key holding a string array of the unique ids of configured adapters. Both
        /// static methods read it, and only MarkAdaptersAsConfigured writes it.
        /// </summary>
        const string sProcessedAdapterDescriptorName = "AdaptersConfiguredByWizard";

        #region Public Interface

        #region Tracking of wizard instances
        // Flag to know if we already triggered the wizard, to avoid opening many wizard windows
        // when multiple context menu are triggered
        static bool mIsCreated = false;
        /// <summary>
        /// Static, so it reports on any instance: set at the end of construction and cleared in the
        /// Closed handler.
        /// </summary>
        public static bool AlreadyLaunched { get { return mIsCreated; } }
        #endregion

        #region Sets the wizard as having been used at least once.
        /// <summary>
        /// Sets the wizard as having been used at least once.
        /// </summary>
        /// <param name="adapters">The list of adapters to mark</param>
        public static void MarkAdaptersAsConfigured(IMatroxAdapter[] adapters)
        {
            ISettingsEditor editor = UserSharedSettings.SettingsEditor;
            // A missing setting yields an empty array, so the first call starts from an empty
            // list.
            string[] processedAdapters = (string[])editor.GetSetting(sProcessedAdapterDescriptorName, new string[] { });
            ArrayList processedAdaptersList = new ArrayList(processedAdapters);
            
            foreach (IMatroxAdapter adapter in adapters)
            {
                // The check runs against the growing list, so duplicates inside adapters are
                // dropped too. Example: stored [A] and adapters A, B, B write back [A, B].
                if (!processedAdaptersList.Contains(adapter.UniqueId))
                {
                    processedAdaptersList.Add(adapter.UniqueId);
                }
            }

            // The whole array is rewritten. Earlier ids survive only because they were loaded into
            // the list first.
            editor.SetSetting(sProcessedAdapterDescriptorName, processedAdaptersList.ToArray(typeof(string)));
        }
        #endregion

        /// <summary>
        /// Keeps the adapters that pass three tests: their unique id is not yet stored under the
        /// wizard's key, they belong to the single adapter family tested here, and they pass the
        /// compatibility check. Input order is preserved.
        /// </summary>
        public static Matrox.PowerDesk.Devices.IMatroxAdapter[] FindConfigurableAdaptersNotConfigured(
            Matrox.PowerDesk.Devices.IMatroxAdapter[] adaptersToConfigure)
        {
            ArrayList configurableAdaptersNotConfigured = new ArrayList();

            string[] processedAdapters = (string[])UserSharedSettings.SettingsEditor.GetSetting(sProcessedAdapterDescriptorName, new string[] { });
            foreach (IMatroxAdapter adapter in adaptersToConfigure)
            {
                if (Array.IndexOf(processedAdapters, adapter.UniqueId) == -1 &&
                    adapter.AdapterFamily == AdapterFamily.Parhelia)
                {
                    // If the path is not alive, we must attach the startup display prior to test if it's compatible.
                    if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                    {
                        // When the first compatibility test fails, the first display is attached
                        // to the desktop if it is detached. That attachment stays in place even if
                        // the adapter still fails the repeated test.
                        IDisplay display = adapter.Displays[0];

                        if (!display.AttachedToDesktop)
                        {
                            display.AttachToDesktop();
                        }
                    }

                    // The repeated test decides. An adapter that was compatible the first time
                    // passes through without any desktop change.
                    if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
                    {
                        configurableAdaptersNotConfigured.Add(adapter);
                    }
                }
            }

            // Returns an empty array, not null, when no adapter qualifies.
            return (IMatroxAdapter[])configurableAdaptersNotConfigured.ToArray(typeof(IMatroxAdapter));
        }
        
        /// <summary>
        /// Passed to several steps, which set whether the wizard can proceed. StepNavigator reads
        /// it after steps run.
        /// </summary>
        WizardConfiguration mWizardConfiguration = new WizardConfiguration();
        /// <summary>
        /// Used only when the form becomes visible, to recolor controls according to RunningIn8Bpp.
        /// </summary>
        FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();
        #endregion

        #region Private stuff

        /// <summary>
        /// Chains to the main constructor with every adapter returned by the adapter class's All
        /// property.
        /// </summary>
        public FormSetupWizard(WizardSteps wizardSteps)
            : this(Matrox.PowerDesk.Devices.MatroxAdapter.All, wizardSteps)
        {
        }

        /// <summary>
        /// Builds the FormSetupWizard.
        /// 1) Builds the list of wizard steps to display,
        /// 2) Creates a DeviceViewManager for adapter selection,
        /// 3) Builds the complete ui for the wizard, but with a easily removable containter page
        ///    for steps which will be build on the fly.
        /// </summary>
        /// <param name="adaptersToConfigure">The list of adapters to configure.</param>
        public FormSetupWizard(Matrox.PowerDesk.Devices.IMatroxAdapter[] adaptersToConfigure, WizardSteps wizardSteps)
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            mAdapters = adaptersToConfigure;

            mWizardConfiguration.WizardSteps = wizardSteps;

            // Must run before the step lists are built, because the StepSelectDevice steps receive
            // mDeviceSelector, which CreateDeviceView creates.
            CreateDeviceView();

            switch (wizardSteps)
            {
                // Any unrecognized WizardSteps value falls back to the full list.
                default:
                case WizardSteps.All:
                    mSteps = BuildAllStepsList();
                    break;
                case WizardSteps.Start:
                    mSteps = BuildStartStepsList();
                    break;
                case WizardSteps.End:
                    mSteps = BuildEndStepsList();
                    break;
            }
         
            // Pages must already be hosted, all hidden, before StepNavigator.Init runs. Init shows
            // the first displayable page and may execute tasks first.
            AddPagesToContainer();


            mStepNavigator = new StepNavigator(this);
            mStepNavigator.Init();

            // Set last, so a constructor that throws earlier leaves AlreadyLaunched false.
            mIsCreated = true;

            
        }

        private void FormSetupWizard_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on every show: the form is brought to the foreground and all controls pass
            // through the palette workaround. The title panel and bottom separator then get a
            // second pass with SystemColors.WindowText.
            if (Visible)
            {
                Win32Windows.SetForegroundWindow(Handle);

                // Tree-style traversal of all the controls
                mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
                bool runningIn8Bpp = FormPalettizedWorkAround.RunningIn8Bpp;
                mPaletteFix.UpdateControlColor(
                    this.PanelTitle, runningIn8Bpp, SystemColors.WindowText, false);
                mPaletteFix.UpdateControlColor(
                    this.PanelSeparatorBottom, runningIn8Bpp, SystemColors.WindowText, false);
            }

        }

        /// <summary>
        /// Creates the DeviceViewManager to be used for adapter selection in the Wizard.
        /// </summary>
        void CreateDeviceView()
        {
            // The view is limited to adapters, with no desktop components, outputs or
            // descriptions, while rendering is suspended. Every adapter starts unselectable, and
            // DeviceSelector later enables the selected device.
            mView = new DeviceViewManager(
                PanelDeviceView,
                DeviceViewDesktopComponentsToShow.Monitors,
                DeviceViewImageStyle.AsConfiguredAndSame
                );
            mView.SuspendRender();
            mView.AdaptersVisible = true;
            mView.DesktopComponentsVisible = false;
            mView.OutputsVisible = false;
            mView.DescriptionAvailable = false;
            mView.MakeAllAdaptersSelectable(false);
            mView.ResumeRender();

            // LabelSubTitle serves as the description label, so each device selection overwrites
            // the subtitle text.
            mDeviceSelector = new DeviceSelector(mView, PanelDeviceView, LabelSubTitle);
        }

        /// <summary>
        /// Builds the steps list to use.
        /// </summary>
        /// <returns></returns>
        IWizardStep[] BuildAllStepsList()
        {
            // List order is the order StepNavigator walks. Each adapter adds seven steps phased
            // from one counter that keeps running across adapters, plus a mode page phased from a
            // second counter that starts at 50. Example with two adapters: adapter steps get
            // 100–106 and 107–113, mode pages 50 and 51, the apply marker after the loop 52, and
            // the global steps 300–306.
            ArrayList tempSteps = new ArrayList();

            tempSteps.Add(new StepWelcomePage(mAdapters, 1f));
            tempSteps.Add(new StepEnsureAdaptersAreReachable(mAdapters, 2f, mWizardConfiguration));

           
            float monitorCombinationPhase = 50f;
            float adapterStartingPhase = 100;
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                AdapterConfiguration adapterConfiguration = new AdapterConfiguration(adapter);

                tempSteps.Add( new StepInitializeAdapterConfiguration(adapterConfiguration, adapterStartingPhase++ ) );
                tempSteps.Add(new StepSelectDevice(adapter, mDeviceSelector, adapterStartingPhase++));
                tempSteps.Add(new StepMonitorCombinationPage( adapterConfiguration, adapterStartingPhase++ ) );
                tempSteps.Add(new StepConnectionDiagramPage( adapterConfiguration, adapterStartingPhase++ ) );
                tempSteps.Add(new StepScanForHardwareChanges(adapterConfiguration, adapterStartingPhase++));
                tempSteps.Add(new StepDisplaySetupPage(adapterConfiguration, adapterStartingPhase++ ) );
                tempSteps.Add(new StepMarkApplyNow(adapterStartingPhase++));
             
                tempSteps.Add(new StepModeAndTVStandardPage(adapterConfiguration,
                    monitorCombinationPhase++ ) );
            }

            tempSteps.Add(new StepMarkApplyNow(monitorCombinationPhase));

            float globalStartingPhase = 100 * (mAdapters.Length + 1);

            // A null device clears the description and hides the device view for the global pages.
            tempSteps.Add(new StepSelectDevice(null, mDeviceSelector, globalStartingPhase++));
            tempSteps.Add(new StepDesktopManagementPage(globalStartingPhase++));
            // StepTestChanges receives a snapshot of the steps added so far, so it sees every
            // earlier step but not itself or any later step.
            tempSteps.Add( new StepTestChanges( (IWizardStep[]) tempSteps.ToArray( typeof( IWizardStep ) ),
                globalStartingPhase++, mWizardConfiguration ) );

            tempSteps.Add(new StepFinishPage(globalStartingPhase++, mWizardConfiguration));
            tempSteps.Add(new StepMarkAdaptersAsConfigured(mAdapters, globalStartingPhase++));
            // The last argument is true only in the start-only list.
            tempSteps.Add(new StepMarkContinuationOfWizard(mAdapters, globalStartingPhase++, false));
            // StepApplyChanges likewise receives every step before it, including the test, finish
            // and marking steps.
            tempSteps.Add( new StepApplyChanges( (IWizardStep[]) tempSteps.ToArray( typeof( IWizardStep ) ),
                globalStartingPhase++ ) );

            return (IWizardStep[])tempSteps.ToArray(typeof(IWizardStep));
        }

        IWizardStep[] BuildStartStepsList()
        {
            // Opens like the full list. Per adapter it ends after the connection diagram with a
            // serialize step and a StepSwitchToValidConfigIfNeeded step, with no display setup or
            // mode pages. Because no mode pages are added, the second counter stays at 50, and the
            // apply marker after the loop gets phase 50.
            ArrayList tempSteps = new ArrayList();

            tempSteps.Add(new StepWelcomePage(mAdapters, 1f));
            tempSteps.Add(new StepEnsureAdaptersAreReachable(mAdapters, 2f, mWizardConfiguration));

            float monitorCombinationPhase = 50f;
            float adapterStartingPhase = 100;
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                AdapterConfiguration adapterConfiguration = new AdapterConfiguration(adapter);

                tempSteps.Add(new StepInitializeAdapterConfiguration(adapterConfiguration, adapterStartingPhase++));
                tempSteps.Add(new StepSelectDevice(adapter, mDeviceSelector, adapterStartingPhase++));
                tempSteps.Add(new StepMonitorCombinationPage(adapterConfiguration, adapterStartingPhase++));

                tempSteps.Add(new StepConnectionDiagramPage(adapterConfiguration, adapterStartingPhase++));
                tempSteps.Add(new StepSerializeAdapterConfiguration(adapterConfiguration, adapterStartingPhase++));
                tempSteps.Add(new StepSwitchToValidConfigIfNeeded(adapter, adapterStartingPhase++, mWizardConfiguration));
             
                tempSteps.Add(new StepMarkApplyNow(adapterStartingPhase++));
            }
            tempSteps.Add(new StepMarkApplyNow(monitorCombinationPhase));

            float globalStartingPhase = 100 * (mAdapters.Length + 1);

            tempSteps.Add(new StepSelectDevice(null, mDeviceSelector, globalStartingPhase++));
            tempSteps.Add(new StepTestChanges((IWizardStep[])tempSteps.ToArray(typeof(IWizardStep)),
                globalStartingPhase++,  mWizardConfiguration ));

            tempSteps.Add(new StepFinishPage(globalStartingPhase++, mWizardConfiguration));
            tempSteps.Add(new StepMarkAdaptersAsConfigured(mAdapters, globalStartingPhase++));
            tempSteps.Add(new StepMarkContinuationOfWizard(mAdapters, globalStartingPhase++, true));
            tempSteps.Add(new StepApplyChanges((IWizardStep[])tempSteps.ToArray(typeof(IWizardStep)),
                globalStartingPhase++));

            return (IWizardStep[])tempSteps.ToArray(typeof(IWizardStep));
        }

        IWizardStep[] BuildEndStepsList()
        {
            // Has no welcome page and starts with the reachability and continuation steps. Each
            // adapter's configuration is restored rather than initialized, followed only by
            // display setup and mode pages. Unlike the other lists, no continuation step comes at
            // the end.
            ArrayList tempSteps = new ArrayList();

            tempSteps.Add(new StepEnsureAdaptersAreReachable(mAdapters, 1f, mWizardConfiguration));
            tempSteps.Add(new StepMarkContinuationOfWizard(mAdapters, 2f, false));

            float monitorCombinationPhase = 50f;
            float adapterStartingPhase = 100;
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                AdapterConfiguration adapterConfiguration = new AdapterConfiguration(adapter);

                tempSteps.Add(new StepRestoreAdapterConfiguration(adapterConfiguration, adapterStartingPhase++));
                tempSteps.Add(new StepSelectDevice(adapter, mDeviceSelector, adapterStartingPhase++));
                tempSteps.Add(new StepDisplaySetupPage(adapterConfiguration, adapterStartingPhase++));
                tempSteps.Add(new StepMarkApplyNow(adapterStartingPhase++));

                tempSteps.Add(new StepModeAndTVStandardPage(adapterConfiguration,
                    monitorCombinationPhase++ ) );
            }


            tempSteps.Add(new StepMarkApplyNow(monitorCombinationPhase));

            float globalStartingPhase = 100 * (mAdapters.Length + 1);

            tempSteps.Add(new StepSelectDevice(null, mDeviceSelector, globalStartingPhase++));
            tempSteps.Add(new StepDesktopManagementPage(globalStartingPhase++));
            tempSteps.Add(new StepTestChanges((IWizardStep[])tempSteps.ToArray(typeof(IWizardStep)),
                globalStartingPhase++, mWizardConfiguration ));

            tempSteps.Add(new StepFinishPage(globalStartingPhase++,  mWizardConfiguration));
            tempSteps.Add(new StepMarkAdaptersAsConfigured(mAdapters, globalStartingPhase++));
            tempSteps.Add(new StepApplyChanges((IWizardStep[])tempSteps.ToArray(typeof(IWizardStep)),
                globalStartingPhase++));

            return (IWizardStep[])tempSteps.ToArray(typeof(IWizardStep));
        }


        /// <summary>
        /// Only IWizardUIStep steps contribute a page. Each page is hidden, fills the host and
        /// stays out of the tab order until StepNavigator shows it.
        /// </summary>
        void AddPagesToContainer()
        {
            PanelPageHost.SuspendLayout();
            foreach (IWizardStep step in mSteps)
            {
                IWizardUIStep uiStep = step as IWizardUIStep;

                if (uiStep != null)
                {
                    uiStep.Page.Visible = false;
                    uiStep.Page.Dock = DockStyle.Fill;
                    uiStep.Page.TabStop = false;
                    PanelPageHost.Controls.Add(uiStep.Page);
                }
            }

            PanelPageHost.ResumeLayout();
        }

        private void ImageLinkPrevious_Click(object sender, EventArgs e)
        {
            mStepNavigator.Back();
        }

        private void ImageLinkNext_Click(object sender, EventArgs e)
        {
            mStepNavigator.Next();
        }

        private void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            // Closes without running or undoing any remaining steps.
            DoObjectDisposedExceptionPatchBeforeClosingForm();
            Close();
        }

        private void ImageLinkFinish_Click(object sender, EventArgs e)
        {
            // Next runs first. With no page ahead, it walks to the end of the list, so any task
            // steps after the last page execute before the form closes.
            mStepNavigator.Next();
            DoObjectDisposedExceptionPatchBeforeClosingForm();

            Close();
        }

        private void DoObjectDisposedExceptionPatchBeforeClosingForm()
        {
            // Avoid an ObjectDisposedException on the finish link while the form closes
            ImageLinkFinish.ShowHoveredLinkAsUnderlined = false;
            ImageLinkFinish.Visible = false;
            ImageLinkFinish.Enabled = false;
            // Focus moves to the Next link, so the hidden finish link no longer holds it during
            // the close.
            ImageLinkNext.Focus();
        }

        private void FormSetupWizard_Closed(object sender, EventArgs e)
        {
            // Clearing the static flag lets a new wizard be opened afterward.
            mIsCreated = false;
        }
        #endregion

        #region Wizardsteps navigation 

        /// <summary>
        /// Object that handles the update of the various parts of the screen upon the navigation triggers.
        /// </summary>
        class StepNavigator
        {
            public StepNavigator(FormSetupWizard form)
            {
                mForm = form;
            }

            /// <summary>
            /// Called once by the constructor, before the form is shown. Executes tasks from the
            /// first step until it reaches a page whose ShouldBeDisplayed is true, then makes that
            /// page visible and current. If no such page exists, mCurrentStepIndex stays 0 and
            /// nothing is shown.
            /// </summary>
            public void Init()
            {
                if(mWizardInterrupted || mForm.IsDisposed)
                    return;
                for (int i = 0; i < mForm.mSteps.Length; i++)
                {

                    // Tasks before the first displayed page are executed at the start of the wizard
                    IWizardTask task = mForm.mSteps[i] as IWizardTask;
                    // The task test comes first, so a step that is also a UI step is only
                    // executed, never displayed.
                    if (task != null)
                    {
                        task.Execute();
                        // The form is not shown yet, so the message and the close wait for Load.
                        if (!mForm.mWizardConfiguration.WizardCanProceed)
                        {
                            mWizardInterrupted = true;
                            // After this, Next and Back return at once because mWizardInterrupted
                            // is set. Only the Load handler acts.
                            mForm.Load += new EventHandler(OnInterruptedLoad);
                            break;
                        }
                    }
                    else
                    {
                        IWizardUIStep uiStep = mForm.mSteps[i] as IWizardUIStep;
                        if (uiStep != null && uiStep.ShouldBeDisplayed)
                        {
                            bool tabStop = false;
                            ShouldTabReachThePage(uiStep.Page, ref tabStop);
                            uiStep.Page.TabStop = tabStop;
                            uiStep.Page.Visible = true;
                            mForm.LabelTitle.Text = uiStep.Title;
                            mCurrentStepIndex = i;
                            break;
                        }


                    }

                }
                UpdateNavigationButtons();
            }

            /// <summary>
            /// Shows the unreachable-adapter error owned by the form, then closes the form.
            /// </summary>
            void OnInterruptedLoad(object sender, EventArgs e)
            {
                MessageBoxEx.ShowOwned(mForm, StaticManagers.StringManager.GetString("Message.Text.AdapterUnreachable"),
                    StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
                mForm.Close();
            }

            public void Next()
            {
                StepIt(true);
            }

            public void Back()
            {

                StepIt(false);
            }

            /// <summary>
            /// Walks one step at a time from the current index in the given direction: tasks are
            /// executed going forward and undone going back, and the walk stops at the first page
            /// whose ShouldBeDisplayed is true. Example: with a page at 3, tasks at 4 and 5 and a
            /// page at 6, Next from 3 executes 4 and 5 and shows 6. Back from 6 undoes 5 and then 4
            /// and shows 3.
            /// </summary>
            void StepIt(bool forward)
            {
                if(mWizardInterrupted || mForm.IsDisposed)
                    return;
                int dir = forward ? 1 : -1;

                int stepIdx = mCurrentStepIndex + dir;

                // Navigate through the steps
                while (forward ? stepIdx < mForm.mSteps.Length : stepIdx >= 0)
                {
                
                    IWizardTask task = mForm.mSteps[stepIdx] as IWizardTask;

                    if (task != null)
                    {
                        if ( forward )
                        {
                            task.Execute();
                        }
                        else
                        {
                            task.Undo();
                        }

                    }
                    else
                    {
                        IWizardUIStep uiStep = mForm.mSteps[stepIdx] as IWizardUIStep;

                        if (uiStep != null && uiStep.ShouldBeDisplayed)
                        {

                            // The page being left is hidden and removed from the tab order before
                            // the new page appears.
                            IWizardUIStep currentUiStep = mForm.mSteps[mCurrentStepIndex] as IWizardUIStep;
                            if (currentUiStep != null)
                            {
                                currentUiStep.Page.TabStop = false;
                                currentUiStep.Page.Visible = false;
                            }

                            bool tabStop = false;
                            ShouldTabReachThePage(uiStep.Page, ref tabStop);

                            uiStep.Page.TabStop = tabStop;
                            uiStep.Page.Visible = true;
                            mForm.LabelTitle.Text = uiStep.Title;
                            mCurrentStepIndex = stepIdx;
                            break;
                        }

                    }
                    // Checked after each task or skipped step, but not after a page is shown,
                    // since the break comes first. On failure the error is shown and the form
                    // closes at once.
                    if (!mForm.mWizardConfiguration.WizardCanProceed)
                    {
                        mWizardInterrupted = true;
                        MessageBoxEx.ShowOwned(mForm, StaticManagers.StringManager.GetString("Message.Text.AdapterUnreachable"),
                            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
                        mForm.Close();
                        break;
                    }
                    stepIdx += dir;
                }

                // Close inside the loop may have disposed the form, so buttons are updated only
                // when it is still alive.
                if(!mWizardInterrupted && !mForm.IsDisposed)
                    UpdateNavigationButtons();

            }
            /// <summary>
            /// Previous is enabled when any UI step exists before the current index, and Next when
            /// any exists after it, even if those pages would not be displayed. Finish is shown and
            /// enabled exactly when Next is hidden and disabled. Example: on the last UI step of
            /// the list, only Finish appears.
            /// </summary>
            void UpdateNavigationButtons()
            {

                if ( mWizardInterrupted || mForm.IsDisposed)
                    return;
                // Search for a 'next' or 'previous' step.
                bool hasPrevious = false;
                bool hasNext = false;

                if (mCurrentStepIndex != 0)
                {

                    // Search for the first page step before the current one
                    for (int i = mCurrentStepIndex - 1; i >= 0; i--)
                    {
                        if (mForm.mSteps[i] is IWizardUIStep)
                        {
                            hasPrevious = true;
                            break;
                        }
                    }
                }

                if (mCurrentStepIndex != mForm.mSteps.Length)
                {

                    for (int i = mCurrentStepIndex + 1; i < mForm.mSteps.Length; i++)
                    {
                        if (mForm.mSteps[i] is IWizardUIStep)
                        {
                            hasNext = true;
                            break;
                        }
                    }
                }

                // Update the link status
                mForm.ImageLinkPrevious.Enabled = hasPrevious;

                mForm.ImageLinkNext.Enabled = hasNext;
                mForm.ImageLinkFinish.Enabled = !hasNext;

                mForm.ImageLinkNext.Visible = hasNext;
                mForm.ImageLinkFinish.Visible = !hasNext;
            }

            /// <summary>
            /// Depth-first search that sets the flag if any control in the subtree, including the
            /// root, has TabStop set, and stops recursing once the flag is true. A page with no
            /// tab-stop control anywhere inside stays out of the tab order.
            /// </summary>
            void ShouldTabReachThePage(Control control, ref bool shouldTabReachThePage)
            {
                if (mWizardInterrupted || mForm.IsDisposed)
                    return;
                if (shouldTabReachThePage)
                    return;

                foreach (Control child in control.Controls)
                {
                    ShouldTabReachThePage(child, ref shouldTabReachThePage);
                }

                shouldTabReachThePage |= control.TabStop;
            }

            FormSetupWizard mForm;
            /// <summary>
            /// Index into mForm.mSteps of the page currently shown. It starts at 0.
            /// </summary>
            int mCurrentStepIndex;

            /// <summary>
            /// Set once a step reports that the wizard cannot proceed. Init, StepIt and the helpers
            /// then do nothing.
            /// </summary>
            private bool mWizardInterrupted;
        }
        #endregion

        /// <summary>
        /// Adapters the step lists were built for. Per-adapter steps follow this array's order.
        /// </summary>
        Matrox.PowerDesk.Devices.IMatroxAdapter[] mAdapters;
        /// <summary>
        /// Ordered mix of tasks and pages, assigned only in the constructor.
        /// </summary>
        IWizardStep[] mSteps;

        DeviceViewManager mView;

        DeviceSelector mDeviceSelector;

        StepNavigator mStepNavigator;

  

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Do not forget this; in case it's being shared by external Dispose'rs
                if (mView != null)
                {
                    mView.Dispose();
                    // Nulling the field makes a repeated Dispose skip the view.
                    mView = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls from resources. The title panel holds the title and subtitle labels,
        /// and the center host holds the page host and the device view panel. The navigation panel
        /// holds the bottom separator and the four links, whose Click events go to the handlers
        /// above. The form's Closed and VisibleChanged events are wired here as well.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupWizard));
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkNext = new SolleNix.ImageLink();
            this.ImageLinkPrevious = new SolleNix.ImageLink();
            this.ImageLinkFinish = new SolleNix.ImageLink();
            this.PanelTitle = new System.Windows.Forms.Panel();
            this.LabelSubTitle = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PanelDeviceView = new SolleNix.RenderPanel();
            this.PanelPageHost = new System.Windows.Forms.Panel();
            this.PanelCenterSectionHost = new System.Windows.Forms.Panel();
            this.PanelNavigation = new System.Windows.Forms.Panel();
            this.PanelSeparatorBottom = new System.Windows.Forms.Panel();
            this.PanelTitle.SuspendLayout();
            this.PanelCenterSectionHost.SuspendLayout();
            this.PanelNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.AccessibleDescription = null;
            this.PanelTitle.AccessibleName = null;
            resources.ApplyResources(this.PanelTitle, "PanelTitle");
            this.PanelTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(40)), ((System.Byte)(144)));
            this.PanelTitle.BackgroundImage = null;
            this.PanelTitle.Controls.Add(this.LabelSubTitle);
            this.PanelTitle.Controls.Add(this.LabelTitle);
            this.PanelTitle.Font = null;
            this.PanelTitle.Name = "PanelTitle";
            // 
            // LabelSubTitle
            // 
            this.LabelSubTitle.AccessibleDescription = null;
            this.LabelSubTitle.AccessibleName = null;
            resources.ApplyResources(this.LabelSubTitle, "LabelSubTitle");
            this.LabelSubTitle.ForeColor = System.Drawing.Color.White;
            this.LabelSubTitle.Name = "LabelSubTitle";
            // 
            // LabelTitle
            // 
            this.LabelTitle.AccessibleDescription = null;
            this.LabelTitle.AccessibleName = null;
            resources.ApplyResources(this.LabelTitle, "LabelTitle");
            this.LabelTitle.ForeColor = System.Drawing.Color.White;
            this.LabelTitle.Name = "LabelTitle";
            // 
            // PanelDeviceView
            // 
            this.PanelDeviceView.AccessibleDescription = null;
            this.PanelDeviceView.AccessibleName = null;
            resources.ApplyResources(this.PanelDeviceView, "PanelDeviceView");
            this.PanelDeviceView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(67)), ((System.Byte)(78)), ((System.Byte)(203)));
            this.PanelDeviceView.BackgroundImage = null;
            this.PanelDeviceView.DoubleBuffered = true;
            this.PanelDeviceView.Font = null;
            this.PanelDeviceView.Name = "PanelDeviceView";
            // 
            // PanelPageHost
            // 
            this.PanelPageHost.AccessibleDescription = null;
            this.PanelPageHost.AccessibleName = null;
            resources.ApplyResources(this.PanelPageHost, "PanelPageHost");
            this.PanelPageHost.BackgroundImage = null;
            this.PanelPageHost.Font = null;
            this.PanelPageHost.Name = "PanelPageHost";
            // 
            // PanelCenterSectionHost
            // 
            this.PanelCenterSectionHost.AccessibleDescription = null;
            this.PanelCenterSectionHost.AccessibleName = null;
            resources.ApplyResources(this.PanelCenterSectionHost, "PanelCenterSectionHost");
            this.PanelCenterSectionHost.BackgroundImage = null;
            this.PanelCenterSectionHost.Controls.Add(this.PanelPageHost);
            this.PanelCenterSectionHost.Controls.Add(this.PanelDeviceView);
            this.PanelCenterSectionHost.Font = null;
            this.PanelCenterSectionHost.Name = "PanelCenterSectionHost";
            // 
            // PanelNavigation
            // 
            this.PanelNavigation.AccessibleDescription = null;
            this.PanelNavigation.AccessibleName = null;
            resources.ApplyResources(this.PanelNavigation, "PanelNavigation");
            this.PanelNavigation.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.PanelNavigation.BackgroundImage = null;
            this.PanelNavigation.Controls.Add(this.PanelSeparatorBottom);
            this.PanelNavigation.Controls.Add(this.ImageLinkCancel);
            this.PanelNavigation.Controls.Add(this.ImageLinkNext);
            this.PanelNavigation.Controls.Add(this.ImageLinkPrevious);
            this.PanelNavigation.Controls.Add(this.ImageLinkFinish);
            this.PanelNavigation.Font = null;
            this.PanelNavigation.Name = "PanelNavigation";
            // 
            // PanelSeparatorBottom
            // 
            this.PanelSeparatorBottom.AccessibleDescription = null;
            this.PanelSeparatorBottom.AccessibleName = null;
            resources.ApplyResources(this.PanelSeparatorBottom, "PanelSeparatorBottom");
            this.PanelSeparatorBottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(40)), ((System.Byte)(144)));
            this.PanelSeparatorBottom.BackgroundImage = null;
            this.PanelSeparatorBottom.Font = null;
            this.PanelSeparatorBottom.Name = "PanelSeparatorBottom";
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = null;
            this.ImageLinkCancel.AccessibleName = null;
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.BackgroundImage = null;
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkNext
            // 
            this.ImageLinkNext.AccessibleDescription = null;
            this.ImageLinkNext.AccessibleName = null;
            this.ImageLinkNext.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkNext, "ImageLinkNext");
            this.ImageLinkNext.BackgroundImage = null;
            this.ImageLinkNext.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkNext.HoveringImage")));
            this.ImageLinkNext.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNext.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkNext.Image")));
            this.ImageLinkNext.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNext.Name = "ImageLinkNext";
            this.ImageLinkNext.TabStop = true;
            this.ImageLinkNext.Click += new System.EventHandler(this.ImageLinkNext_Click);
            // 
            // ImageLinkPrevious
            // 
            this.ImageLinkPrevious.AccessibleDescription = null;
            this.ImageLinkPrevious.AccessibleName = null;
            this.ImageLinkPrevious.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkPrevious, "ImageLinkPrevious");
            this.ImageLinkPrevious.BackgroundImage = null;
            this.ImageLinkPrevious.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPrevious.HoveringImage")));
            this.ImageLinkPrevious.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPrevious.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkPrevious.Image")));
            this.ImageLinkPrevious.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPrevious.Name = "ImageLinkPrevious";
            this.ImageLinkPrevious.TabStop = true;
            this.ImageLinkPrevious.Click += new System.EventHandler(this.ImageLinkPrevious_Click);
            // 
            // ImageLinkFinish
            // 
            this.ImageLinkFinish.AccessibleDescription = null;
            this.ImageLinkFinish.AccessibleName = null;
            this.ImageLinkFinish.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkFinish, "ImageLinkFinish");
            this.ImageLinkFinish.BackgroundImage = null;
            this.ImageLinkFinish.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkFinish.HoveringImage")));
            this.ImageLinkFinish.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkFinish.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkFinish.Image")));
            this.ImageLinkFinish.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkFinish.Name = "ImageLinkFinish";
            this.ImageLinkFinish.TabStop = true;
            this.ImageLinkFinish.Click += new System.EventHandler(this.ImageLinkFinish_Click);
            // 
            // FormSetupWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = null;
            this.Controls.Add(this.PanelCenterSectionHost);
            this.Controls.Add(this.PanelNavigation);
            this.Controls.Add(this.PanelTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupWizard";
            this.Closed += new System.EventHandler(this.FormSetupWizard_Closed);
            this.VisibleChanged += new System.EventHandler(this.FormSetupWizard_VisibleChanged);
            this.PanelTitle.ResumeLayout(false);
            this.PanelCenterSectionHost.ResumeLayout(false);
            this.PanelNavigation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Designer-created controls. LabelSubTitle also serves as DeviceSelector's description
        /// label, and PanelDeviceView is the panel it shows or hides.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Panel PanelTitle;
        private System.Windows.Forms.Label LabelTitle;
        private SolleNix.RenderPanel PanelDeviceView;
        private SolleNix.ImageLink ImageLinkCancel;
        private SolleNix.ImageLink ImageLinkNext;
        private SolleNix.ImageLink ImageLinkPrevious;
        private SolleNix.ImageLink ImageLinkFinish;
        private System.Windows.Forms.Panel PanelSeparatorBottom;
        private System.Windows.Forms.Panel PanelPageHost;
        private System.Windows.Forms.Label LabelSubTitle;
        private System.Windows.Forms.Panel PanelCenterSectionHost;
        private System.Windows.Forms.Panel PanelNavigation;

    }
    /////////////////////////////////////////////////////////////////////////////////
}
