/*
 * Runs a multi-page setup wizard over a set of display adapters. The constructor builds the device
 * view first, then one of three ordered step lists (all, start, end) that mixes per-adapter UI
 * pages with tasks. It adds every UI page, hidden, to one host panel and hands control to the
 * nested StepNavigator. The navigator walks the step array in order: it executes tasks going
 * forward, undoes them going back, shows one page at a time, and stops the wizard when the shared
 * WizardConfiguration says it cannot proceed. Static helpers read and extend a settings list of
 * adapter ids already handled, and a static flag reports whether an instance is open.
 */
namespace Matrox.PowerDesk.UI.SetupWizard
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SolleNix;
    using Matrox.PowerDesk.Devices;
    using Matrox.PowerDesk.DeviceView;
    using Matrox.PowerDesk.Settings;
    using Matrox.PowerDesk.Win32Wrapper;

    public class FormSetupWizard : Form
    {
        /// <summary>
        /// Settings key for the string array of adapter UniqueId values already handled. Both
        /// static helpers read it, and MarkAdaptersAsConfigured writes it back.
        /// </summary>
        private const string sProcessedAdapterDescriptorName = "AdaptersConfiguredByWizard";

        private System.ComponentModel.Container components;
        private Panel PanelTitle;
        private Label LabelTitle;
        private RenderPanel PanelDeviceView;
        private Panel PanelPageHost;
        private Label LabelSubTitle;
        private Panel PanelCenterSectionHost;
        private Panel PanelNavigation;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkNext;
        private ImageLink ImageLinkPrevious;
        private ImageLink ImageLinkFinish;
        private Panel PanelSeparatorBottom;

        private IMatroxAdapter[] mAdapters;
        /// <summary>
        /// The ordered workflow. IWizardTask and IWizardUIStep entries are mixed, and the navigator
        /// moves through them by array position, not by the page numbers given to each step.
        /// </summary>
        private IWizardStep[] mSteps;
        private DeviceViewManager mView;
        private DeviceSelector mDeviceSelector;
        private StepNavigator mStepNavigator;
        /// <summary>
        /// Static, so it is shared by every instance. The constructor sets it only as its last
        /// statement, so a constructor that throws earlier leaves it false. It is cleared in
        /// FormSetupWizard_Closed.
        /// </summary>
        private static bool mIsCreated = false;

        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The device view is disposed only on the disposing path. Setting it to null makes
                // a second Dispose call skip it.
                if (mView != null)
                {
                    mView.Dispose();
                    mView = null;
                }
            }
            base.Dispose( disposing );
        }
        /////////////////////////////////////////////////////////////////////////////


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupWizard));
            this.PanelTitle = new System.Windows.Forms.Panel();
            this.LabelSubTitle = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PanelDeviceView = new SolleNix.RenderPanel();
            this.PanelPageHost = new System.Windows.Forms.Panel();
            this.PanelCenterSectionHost = new System.Windows.Forms.Panel();
            this.PanelNavigation = new System.Windows.Forms.Panel();
            this.PanelSeparatorBottom = new System.Windows.Forms.Panel();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkNext = new SolleNix.ImageLink();
            this.ImageLinkPrevious = new SolleNix.ImageLink();
            this.ImageLinkFinish = new SolleNix.ImageLink();
            this.PanelTitle.SuspendLayout();
            this.PanelCenterSectionHost.SuspendLayout();
            this.PanelNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(40)), ((System.Byte)(144)));
            this.PanelTitle.Controls.Add(this.LabelSubTitle);
            this.PanelTitle.Controls.Add(this.LabelTitle);
            resources.ApplyResources(this.PanelTitle, "PanelTitle");
            this.PanelTitle.Name = "PanelTitle";
            // 
            // LabelSubTitle
            // 
            resources.ApplyResources(this.LabelSubTitle, "LabelSubTitle");
            this.LabelSubTitle.ForeColor = System.Drawing.Color.White;
            this.LabelSubTitle.Name = "LabelSubTitle";
            // 
            // LabelTitle
            // 
            resources.ApplyResources(this.LabelTitle, "LabelTitle");
            this.LabelTitle.ForeColor = System.Drawing.Color.White;
            this.LabelTitle.Name = "LabelTitle";
            // 
            // PanelDeviceView
            // 
            this.PanelDeviceView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(67)), ((System.Byte)(78)), ((System.Byte)(203)));
            resources.ApplyResources(this.PanelDeviceView, "PanelDeviceView");
            this.PanelDeviceView.DoubleBuffered = true;
            this.PanelDeviceView.Name = "PanelDeviceView";
            // 
            // PanelPageHost
            // 
            resources.ApplyResources(this.PanelPageHost, "PanelPageHost");
            this.PanelPageHost.Name = "PanelPageHost";
            // 
            // PanelCenterSectionHost
            // 
            this.PanelCenterSectionHost.Controls.Add(this.PanelPageHost);
            this.PanelCenterSectionHost.Controls.Add(this.PanelDeviceView);
            resources.ApplyResources(this.PanelCenterSectionHost, "PanelCenterSectionHost");
            this.PanelCenterSectionHost.Name = "PanelCenterSectionHost";
            // 
            // PanelNavigation
            // 
            this.PanelNavigation.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.PanelNavigation.Controls.Add(this.PanelSeparatorBottom);
            this.PanelNavigation.Controls.Add(this.ImageLinkCancel);
            this.PanelNavigation.Controls.Add(this.ImageLinkNext);
            this.PanelNavigation.Controls.Add(this.ImageLinkPrevious);
            this.PanelNavigation.Controls.Add(this.ImageLinkFinish);
            resources.ApplyResources(this.PanelNavigation, "PanelNavigation");
            this.PanelNavigation.Name = "PanelNavigation";
            // 
            // PanelSeparatorBottom
            // 
            this.PanelSeparatorBottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(40)), ((System.Byte)(144)));
            resources.ApplyResources(this.PanelSeparatorBottom, "PanelSeparatorBottom");
            this.PanelSeparatorBottom.Name = "PanelSeparatorBottom";
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Image = Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkNext
            // 
            this.ImageLinkNext.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkNext, "ImageLinkNext");
            this.ImageLinkNext.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkNext.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNext.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkNext.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkNext.Name = "ImageLinkNext";
            this.ImageLinkNext.TabStop = true;
            this.ImageLinkNext.Click += new System.EventHandler(this.ImageLinkNext_Click);
            // 
            // ImageLinkPrevious
            // 
            this.ImageLinkPrevious.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkPrevious, "ImageLinkPrevious");
            this.ImageLinkPrevious.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
            this.ImageLinkPrevious.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPrevious.Image = Matrox.PowerDesk.UI.Properties.Resources.BackButton;
            this.ImageLinkPrevious.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPrevious.Name = "ImageLinkPrevious";
            this.ImageLinkPrevious.TabStop = true;
            this.ImageLinkPrevious.Click += new System.EventHandler(this.ImageLinkPrevious_Click);
            // 
            // ImageLinkFinish
            // 
            this.ImageLinkFinish.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ImageLinkFinish, "ImageLinkFinish");
            this.ImageLinkFinish.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkFinish.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkFinish.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkFinish.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkFinish.Name = "ImageLinkFinish";
            this.ImageLinkFinish.TabStop = true;
            this.ImageLinkFinish.Click += new System.EventHandler(this.ImageLinkFinish_Click);
            // 
            // FormSetupWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            resources.ApplyResources(this, "$this");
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


        /////////////////////////////////////////////////////////////////////////////
        public static bool AlreadyLaunched
        {
            // True from the end of a successful constructor until the Closed event of that form.
            get { return mIsCreated; }
        }

        /////////////////////////////////////////////////////////////////////////////
        public static void MarkAdaptersAsConfigured( IMatroxAdapter[] adapters )
        {
            ISettingsEditor editor = UserSharedSettings.SettingsEditor;
            // A missing setting yields an empty array, so on first use the stored list is simply
            // the ids passed in.
            string[] configuredAdapters = (string[])editor.GetSetting(sProcessedAdapterDescriptorName, new string[0]);
            ArrayList list = new ArrayList(configuredAdapters);
            foreach (IMatroxAdapter adapter in adapters)
            {
                // The Contains check runs after earlier adds, so duplicate ids in the input are
                // stored once. For example, stored {A} with adapters A, B, B gives {A, B}.
                if (!list.Contains(adapter.UniqueId))
                    list.Add(adapter.UniqueId);
            }
            
            // The whole array is written back, replacing the stored value rather than appending to
            // it.
            editor.SetSetting(sProcessedAdapterDescriptorName, (string[])list.ToArray(typeof(string)));
        }

        /////////////////////////////////////////////////////////////////////////////
        public static IMatroxAdapter[] FindConfigurableAdaptersNotConfigured( IMatroxAdapter[] adaptersToConfigure )
        {
            ArrayList adapterList = new ArrayList();
            // Read once before the loop, so adapters marked during this call are not seen.
            string[] configuredAdapters = (string[])UserSharedSettings.SettingsEditor.GetSetting(sProcessedAdapterDescriptorName, new string[0]);
            
            foreach (IMatroxAdapter adapter in adaptersToConfigure)
            {
                // Only adapters of the Parhelia family that are not yet in the stored list are
                // considered.
                if (Array.IndexOf(configuredAdapters, adapter.UniqueId) == -1 && adapter.AdapterFamily == AdapterFamily.Parhelia)
                {
                    // An adapter that fails the compatibility check has its first display attached
                    // to the desktop, and then the check is repeated. An adapter that passes only
                    // once that display is attached is therefore still returned. The attach
                    // happens even when the second check still fails.
                    if (!PowerDeskCompatibleAdapter.IsCompatible((IAdapter)adapter))
                    {
                        //Attach the first display to the desktop
                        IDisplay display = ((IAdapter)adapter).Displays[0];
                        if (!display.AttachedToDesktop)
                        {
                            display.AttachToDesktop();
                        }
                    }

                    if (PowerDeskCompatibleAdapter.IsCompatible((IAdapter)adapter))
                    {
                        adapterList.Add(adapter);
                    }
                }
            }
            
            // Empty input, or no qualifying adapters, gives an empty array, not null.
            return (IMatroxAdapter[])adapterList.ToArray(typeof(IMatroxAdapter));
        }

        /////////////////////////////////////////////////////////////////////////////
        public FormSetupWizard( WizardSteps wizardSteps )
            : this(MatroxAdapter.All, wizardSteps)
        {
        }

        /// <summary>
        /// Shared by the reachability, test, finish and switch steps. The navigator reads its
        /// WizardCanProceed after each step it visits.
        /// </summary>
        private WizardConfiguration mWizardConfiguration = new WizardConfiguration();

        private FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();

        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adaptersToConfigure">The list of adapters we want to configure</param>
        /// <param name="wizardSteps">At what moment of the process the wizard is called</param>
        public FormSetupWizard( IMatroxAdapter[] adaptersToConfigure, WizardSteps wizardSteps )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // Must follow InitializeComponent. The styles apply to the form itself, not to the
            // child panels.
            this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);

            mAdapters = adaptersToConfigure;
            // Stored before the step list is built, so steps given mWizardConfiguration can read
            // which flow they belong to.
            mWizardConfiguration.WizardSteps = wizardSteps;

            // Preload the device view..
            CreateDeviceView();

            //
            // Setup workflow based on parameters we've been given
            //

            switch (wizardSteps)
            {
                case WizardSteps.All:
                default:
                    // Any value other than Start or End also gets the full list.
                    mSteps = BuildAllStepsList();
                    break;

                case WizardSteps.Start:
                    mSteps = BuildStartStepsList();
                    break;

                case WizardSteps.End:
                    mSteps = BuildEndStepsList();
                    break;
            }

            // Pages must be in PanelPageHost before the navigator runs, because Init makes the
            // first displayable page visible there.
            AddPagesToContainer();

            mStepNavigator = new StepNavigator(this);
            // Init may already execute every task in front of the first shown page, so those tasks
            // run inside the constructor, before the form is shown.
            mStepNavigator.Init();
            
            mIsCreated = true;
        }
        /////////////////////////////////////////////////////////////////////////////
        private void FormSetupWizard_VisibleChanged(object sender, EventArgs e)        
        {
            // Runs only when the form turns visible, and again each time it does. Hiding does
            // nothing.
            if (this.Visible == true)
            {
                Win32Windows.SetForegroundWindow(this.Handle);

                mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);

                bool b8BPP = FormPalettizedWorkAround.RunningIn8Bpp;

                // The title bar and bottom separator get SystemColors.WindowText as their colour
                // argument. The rest of the form goes through the three-argument overload above.
                mPaletteFix.UpdateControlColor(PanelTitle, b8BPP, SystemColors.WindowText, false);
                mPaletteFix.UpdateControlColor(PanelSeparatorBottom, b8BPP, SystemColors.WindowText, false);
            }
        }
        /////////////////////////////////////////////////////////////////////////////
        private void CreateDeviceView()
        {
            // This is the device view on the left of the wizard

            mView = new DeviceViewManager( PanelDeviceView, DeviceViewDesktopComponentsToShow.ShowOutputs, DeviceViewImageStyle.Generic );
            // Adapters are shown while desktop components and outputs are hidden, and no adapter
            // can be selected. All of these settings are applied between SuspendRender and
            // ResumeRender.
            mView.SuspendRender();
            mView.AdaptersVisible = true;
            mView.DesktopComponentsVisible = false;
            mView.OutputsVisible = false;
            mView.DescriptionAvailable = false;
            mView.MakeAllAdaptersSelectable( false );
            mView.ResumeRender();

            // Must exist before any Build*StepsList call, because every StepSelectDevice step
            // receives this same instance.
            mDeviceSelector = new DeviceSelector( mView, PanelDeviceView, LabelSubTitle );
        }
        /////////////////////////////////////////////////////////////////////////////
        private IWizardStep[] BuildAllStepsList()
        {
            ArrayList workflow = new ArrayList();

            // Page steps
            workflow.Add(new StepWelcomePage(mAdapters, 1));
            // Welcome and reachability get page numbers 1 and 2. Per-adapter pages start at 100
            // and advanced pages start at 50.
            workflow.Add(new StepEnsureAdaptersAreReachable(mAdapters, 2, mWizardConfiguration));

            // Each adapter takes seven consecutive numbers from pageIndex and one from
            // firstAdvancedPageIndex. With two adapters, the first uses 100–106 and 50, and the
            // second uses 107–113 and 51.
            float firstAdvancedPageIndex = 50.0f;
            float pageIndex = 100.0f;
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                // One AdapterConfiguration per adapter, shared by that adapter's pages and tasks
                // so they work on the same object.
                AdapterConfiguration configuration = new AdapterConfiguration(adapter);
                workflow.Add(new StepInitializeAdapterConfiguration(configuration, pageIndex++));
                workflow.Add(new StepSelectDevice(adapter, mDeviceSelector, pageIndex++));
                workflow.Add(new StepMonitorCombinationPage(configuration, pageIndex++));
                workflow.Add(new StepConnectionDiagramPage(configuration, pageIndex++));
                workflow.Add(new StepScanForHardwareChanges(configuration, pageIndex++));
                workflow.Add(new StepDisplaySetupPage(configuration, pageIndex++));
                workflow.Add(new StepMarkApplyNow(pageIndex++));

                workflow.Add(new StepModeAndTVStandardPage(configuration, firstAdvancedPageIndex++));
            }

            // Placed after all adapters. With two adapters this StepMarkApplyNow gets 52, one past
            // the last advanced page.
            workflow.Add(new StepMarkApplyNow(firstAdvancedPageIndex));

            // Closing steps start past the per-adapter block. With two adapters taskPageIndex
            // starts at 300, and the seven steps get 300 through 306.
            float taskPageIndex = 100 * (mAdapters.Length + 1);
            // A null adapter passed to StepSelectDevice.
            workflow.Add(new StepSelectDevice(null, mDeviceSelector, taskPageIndex++));
            workflow.Add(new StepDesktopManagementPage(taskPageIndex++));
            // ToArray takes a snapshot, so StepTestChanges receives only the steps added before
            // it, not itself or anything after.
            workflow.Add(new StepTestChanges((IWizardStep[])workflow.ToArray(typeof(IWizardStep)), taskPageIndex++, mWizardConfiguration));
            workflow.Add(new StepFinishPage(taskPageIndex++, mWizardConfiguration));
            workflow.Add(new StepMarkAdaptersAsConfigured(mAdapters, taskPageIndex++));
            workflow.Add(new StepMarkContinuationOfWizard(mAdapters, taskPageIndex++, false));
            // Takes every step added so far, including the test, finish and marking steps, but not
            // itself.
            workflow.Add(new StepApplyChanges((IWizardStep[])workflow.ToArray(typeof(IWizardStep)), taskPageIndex++));

            return (IWizardStep[])workflow.ToArray(typeof(IWizardStep));
        }
        /////////////////////////////////////////////////////////////////////////////
        private IWizardStep[] BuildStartStepsList()
        {
            ArrayList workflow = new ArrayList();

            // Page steps
            workflow.Add(new StepWelcomePage(mAdapters, 1));
            workflow.Add(new StepEnsureAdaptersAreReachable(mAdapters, 2, mWizardConfiguration));

            float firstAdvancedPageIndex = 50.0f;
            float pageIndex = 100.0f;
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                AdapterConfiguration configuration = new AdapterConfiguration(adapter);
                workflow.Add(new StepInitializeAdapterConfiguration(configuration, pageIndex++));
                workflow.Add(new StepSelectDevice(adapter, mDeviceSelector, pageIndex++));
                workflow.Add(new StepMonitorCombinationPage(configuration, pageIndex++));
                workflow.Add(new StepConnectionDiagramPage(configuration, pageIndex++));
                // The start flow serializes each adapter's configuration, and the end flow builds
                // a StepRestoreAdapterConfiguration from the same kind of AdapterConfiguration.
                // The start flow also has no mode/TV pages and no desktop management page.
                workflow.Add(new StepSerializeAdapterConfiguration(configuration, pageIndex++));
                workflow.Add(new StepSwitchToValidConfigIfNeeded(adapter, pageIndex++, mWizardConfiguration));
                workflow.Add(new StepMarkApplyNow(pageIndex++));
            }

            // Added even though this flow adds no advanced pages, so it always gets 50.
            workflow.Add(new StepMarkApplyNow(firstAdvancedPageIndex));

            float taskPageIndex = 100 * (mAdapters.Length + 1);
            workflow.Add(new StepSelectDevice(null, mDeviceSelector, taskPageIndex++));
            workflow.Add(new StepTestChanges((IWizardStep[])workflow.ToArray(typeof(IWizardStep)), taskPageIndex++, mWizardConfiguration));
            workflow.Add(new StepFinishPage(taskPageIndex++, mWizardConfiguration));
            workflow.Add(new StepMarkAdaptersAsConfigured(mAdapters, taskPageIndex++));
            // Passes true, where the full and end flows pass false.
            workflow.Add(new StepMarkContinuationOfWizard(mAdapters, taskPageIndex++, true));
            workflow.Add(new StepApplyChanges((IWizardStep[])workflow.ToArray(typeof(IWizardStep)), taskPageIndex++));

            return (IWizardStep[])workflow.ToArray(typeof(IWizardStep));
        }
        /////////////////////////////////////////////////////////////////////////////
        private IWizardStep[] BuildEndStepsList()
        {
            ArrayList workflow = new ArrayList();

            // Page steps
            workflow.Add(new StepEnsureAdaptersAreReachable(mAdapters, 1, mWizardConfiguration));            
            // The end flow has no welcome page. Its first two entries are the reachability step
            // and a StepMarkContinuationOfWizard with false.
            workflow.Add(new StepMarkContinuationOfWizard(mAdapters, 2, false));

            float firstAdvancedPageIndex = 50.0f;
            float pageIndex = 100.0f;
            foreach (IMatroxAdapter adapter in mAdapters)
            {
                AdapterConfiguration configuration = new AdapterConfiguration(adapter);
                // Where the other flows build a new configuration with
                // StepInitializeAdapterConfiguration, this flow uses
                // StepRestoreAdapterConfiguration. It then shows only display setup and mode/TV
                // pages for each adapter.
                workflow.Add(new StepRestoreAdapterConfiguration(configuration, pageIndex++));
                workflow.Add(new StepSelectDevice(adapter, mDeviceSelector, pageIndex++));
                workflow.Add(new StepDisplaySetupPage(configuration, pageIndex++));
                workflow.Add(new StepMarkApplyNow(pageIndex++));
                workflow.Add(new StepModeAndTVStandardPage(configuration, firstAdvancedPageIndex++));
            }

            workflow.Add(new StepMarkApplyNow(firstAdvancedPageIndex));

            float taskPageIndex = 100 * (mAdapters.Length + 1);
            workflow.Add(new StepSelectDevice(null, mDeviceSelector, taskPageIndex++));
            workflow.Add(new StepDesktopManagementPage(taskPageIndex++));
            workflow.Add(new StepTestChanges((IWizardStep[])workflow.ToArray(typeof(IWizardStep)), taskPageIndex++, mWizardConfiguration));
            workflow.Add(new StepFinishPage(taskPageIndex++, mWizardConfiguration));
            workflow.Add(new StepMarkAdaptersAsConfigured(mAdapters, taskPageIndex++));
            workflow.Add(new StepApplyChanges((IWizardStep[])workflow.ToArray(typeof(IWizardStep)), taskPageIndex++));

            return (IWizardStep[])workflow.ToArray(typeof(IWizardStep));
        }
        /////////////////////////////////////////////////////////////////////////////
        private void AddPagesToContainer()
        {
            PanelPageHost.SuspendLayout();
            foreach (IWizardStep s in mSteps)
            {
                // Only steps implementing IWizardUIStep have a Page. Task-only steps add nothing
                // to the panel.
                IWizardUIStep step = s as IWizardUIStep;
                if (step != null)
                {
                    // Every page is docked to fill the same host, so all pages overlap. They start
                    // hidden and out of the tab order, and the navigator reveals one at a time.
                    step.Page.Visible = false;
                    step.Page.Dock = DockStyle.Fill;
                    step.Page.TabStop = false;
                    PanelPageHost.Controls.Add(step.Page);
                }
            }
            PanelPageHost.ResumeLayout();
        }
        /////////////////////////////////////////////////////////////////////////////
        private void ImageLinkPrevious_Click(object sender, EventArgs e)
        {
            mStepNavigator.Back();
        }
        /////////////////////////////////////////////////////////////////////////////
        private void ImageLinkNext_Click(object sender, EventArgs e)
        {
            mStepNavigator.Next();
        }
        /////////////////////////////////////////////////////////////////////////////
        private void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            // Cancel and Finish both call this helper before Close. It hides and disables the
            // Finish link and moves focus to the Next link.
            DoObjectDisposedExceptionPatchBeforeClosingForm();

            Close();
        }
        /////////////////////////////////////////////////////////////////////////////
        private void ImageLinkFinish_Click(object sender, EventArgs e)
        {
            // Finish is visible only when no UI step follows the current page. This Next therefore
            // finds no page, executes every remaining task to the end of the list, and leaves the
            // current page shown.
            mStepNavigator.Next();

            DoObjectDisposedExceptionPatchBeforeClosingForm();

            Close();
        }
        /////////////////////////////////////////////////////////////////////////////
        private void DoObjectDisposedExceptionPatchBeforeClosingForm()
        {
            ImageLinkFinish.ShowHoveredLinkAsUnderlined = false;
            ImageLinkFinish.Visible = false;
            ImageLinkFinish.Enabled = false;
            ImageLinkNext.Focus();
        }
        /////////////////////////////////////////////////////////////////////////////
        private void FormSetupWizard_Closed(object sender, EventArgs e)
        {
            // Lets AlreadyLaunched report false again once this form has closed.
            mIsCreated = false;
        }
        /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Helper class for managing the workflow
        /// </summary>
        private class StepNavigator
        {
            private FormSetupWizard mForm;
            /// <summary>
            /// Index in mSteps of the page now shown. It stays 0 until Init finds a page.
            /// </summary>
            private int mCurrentStepIndex;
            /// <summary>
            /// Once set, Init, StepIt, UpdateNavigationButtons and ShouldTabReachThePage all return
            /// without doing anything.
            /// </summary>
            private bool mWizardInterrupted = false;

            /////////////////////////////////////////////////////////////////////////////
            public StepNavigator( FormSetupWizard form )
            {
                mForm = form;
            }
            /////////////////////////////////////////////////////////////////////////////
            public void Init()
            {
                // Init runs tasks in list order until it reaches the first UI step that should be
                // displayed, so the tasks in front of that page run before the wizard is shown.
                if (mWizardInterrupted || mForm.IsDisposed)
                    return;

                for (int i = 0; i < mForm.mSteps.Length; i++)
                {
                    IWizardTask task = mForm.mSteps[i] as IWizardTask;
                    if (task != null)
                    {
                        task.Execute();
                        // The form is not shown yet, so the message and the close wait for Load.
                        if (!mForm.mWizardConfiguration.WizardCanProceed)
                        {
                            mWizardInterrupted = true;
                            // The handler is attached to Load, so the error message and Close
                            // happen only when the form is first shown.
                            mForm.Load += new EventHandler(OnInterruptedLoad);
                            break;
                        }
                    }
                    else
                    {
                        IWizardUIStep step = mForm.mSteps[i] as IWizardUIStep;
                        if (step != null)
                        {
                            if (step.ShouldBeDisplayed)
                            {
                                bool shouldTabReachThePage = false;
                                ShouldTabReachThePage(step.Page, ref shouldTabReachThePage);
                                // The page's own TabStop was set false in AddPagesToContainer. So
                                // this result depends only on whether some descendant control is a
                                // tab stop.
                                step.Page.TabStop = shouldTabReachThePage;

                                step.Page.Visible = true;
                                mForm.LabelTitle.Text = step.Title;
                                mCurrentStepIndex = i;
                                break;
                            }
                        }
                    }
                }

                UpdateNavigationButtons();
            }
            /////////////////////////////////////////////////////////////////////////////
            private void OnInterruptedLoad(object sender, EventArgs e)
            {
                MessageBoxEx.ShowOwned(mForm, StaticManagers.StringManager.GetString("Message.Text.AdapterUnreachable"),
                    StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                // Closing from inside Load ends the wizard before the user can reach any page.
                mForm.Close();
            }
            /////////////////////////////////////////////////////////////////////////////
            public void Next()
            {
                StepIt(true);
            }
            /////////////////////////////////////////////////////////////////////////////
            public void Back()
            {
                StepIt(false);
            }
            /////////////////////////////////////////////////////////////////////////////
            private void StepIt( bool forward )
            {
                if (mWizardInterrupted || mForm.IsDisposed)
                    return;

                int step;
                if (forward)
                    step = 1;
                else
                    step = -1;

                int i = mCurrentStepIndex + step;
                // Walks from the page next to the current one toward either end. Example with
                // steps [page A at 0, task T at 1, hidden page B at 2, page C at 3]: Next from 0
                // executes T, skips B and shows C, setting the index to 3. Back from 3 skips B,
                // calls T.Undo, and shows A.
                while (forward ? i < mForm.mSteps.Length : i >= 0)
                {
                    IWizardTask task = mForm.mSteps[i] as IWizardTask;
                    if (task != null)
                    {
                        if (forward)
                            task.Execute();
                        else
                            task.Undo();
                    }
                    else
                    {
                        IWizardUIStep nextStep = mForm.mSteps[i] as IWizardUIStep;
                        if (nextStep != null)
                        {
                            if (nextStep.ShouldBeDisplayed)
                            {
                                // Hides the page being left before the new one is shown, so only
                                // one page is visible at a time.
                                IWizardUIStep previousStep = mForm.mSteps[mCurrentStepIndex] as IWizardUIStep;
                                if (previousStep != null)
                                {
                                    previousStep.Page.TabStop = false;
                                    previousStep.Page.Visible = false;
                                }

                                bool shouldTabReachThePage = false;
                                ShouldTabReachThePage(nextStep.Page, ref shouldTabReachThePage);
                                nextStep.Page.TabStop = shouldTabReachThePage;
                                nextStep.Page.Visible = true;

                                mForm.LabelTitle.Text = nextStep.Title;
                                mCurrentStepIndex = i;
                                break;
                            }
                        }
                    }

                    // Checked after each task and each skipped page, but not after a page is
                    // shown, since the break above leaves the loop first.
                    if (!mForm.mWizardConfiguration.WizardCanProceed)
                    {
                        mWizardInterrupted = true;
                        MessageBoxEx.ShowOwned(mForm, StaticManagers.StringManager.GetString("Message.Text.AdapterUnreachable"), 
                            StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
                        mForm.Close();
                        break;
                    }
                
                    // If the loop reaches either end without finding a displayable page,
                    // mCurrentStepIndex is unchanged and the current page stays visible.
                    i += step;
                }

                if (!mWizardInterrupted && !mForm.IsDisposed)
                {
                    // Skipped after an interruption because the form has been closed.
                    UpdateNavigationButtons();
                }
            }
            /////////////////////////////////////////////////////////////////////////////
            private void UpdateNavigationButtons()
            {
                if (mWizardInterrupted || mForm.IsDisposed)
                    return;

                bool showPrevious = false;
                int i = mCurrentStepIndex - 1;
                while (i >= 0)
                {
                    // Tests only whether some IWizardUIStep exists on each side of the current
                    // index.
                    if (mForm.mSteps[i] is IWizardUIStep)
                    {
                        showPrevious = true;
                        break;
                    }
                    i--;
                }

                bool showNext = false;
                i = mCurrentStepIndex + 1;
                while (i < mForm.mSteps.Length)
                {
                    if (mForm.mSteps[i] is IWizardUIStep)
                    {
                        showNext = true;
                        break;
                    }
                    i++;
                }

                mForm.ImageLinkPrevious.Enabled = showPrevious;
                mForm.ImageLinkNext.Enabled = showNext;
                // Next and Finish share one state: exactly one of them is visible and enabled, and
                // Finish takes over on the last UI step.
                mForm.ImageLinkFinish.Enabled = !showNext;
                mForm.ImageLinkNext.Visible = showNext;
                mForm.ImageLinkFinish.Visible = !showNext;
            }
            /////////////////////////////////////////////////////////////////////////////
            private void ShouldTabReachThePage(Control control, ref bool shouldTabReachThePage)
            {
                if (mWizardInterrupted || mForm.IsDisposed)
                    return;

                // Stops the depth-first search as soon as any control has been found to be a tab
                // stop.
                if (shouldTabReachThePage)
                    return;

                foreach (Control childControl in control.Controls)
                    ShouldTabReachThePage(childControl, ref shouldTabReachThePage);
                // Children are checked before the control itself. For example, a page holding a
                // panel that contains a TextBox gives true, while a page holding only Labels gives
                // false, since a Label is not a tab stop by default.
                shouldTabReachThePage |= control.TabStop;
            }
            /////////////////////////////////////////////////////////////////////////////
        }        
    }
}
