/*
 * Hosts a wizard that runs an ordered array of steps: plain tasks that run, or undo, as the user
 * passes them, and UI steps whose pages are shown one at a time in a shared host panel. The
 * constructor builds the device view and selector, builds the step array, adds every page hidden
 * to the host panel, then lets the nested navigator run the leading tasks and show the first
 * displayable page. The Next, Back and Finish links call into the navigator, which walks the array
 * in either direction, keeps the current index and switches the visible page and title. Two static
 * helpers share one stored list of adapter ids, one to record configured adapters and one to
 * filter them out of later runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Win32Wrapper;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.StaticSettings;
using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Core;
using Matrox.PowerDesk.Core.PlugIns;
using SolleNix;

namespace Matrox.PowerDesk.SetupWizard
{
  public class FormSetupWizard : Form
  {
    /// <summary>
    /// Settings key under which the ids of configured adapters are kept as a string array; both
    /// static helpers read it and MarkAdaptersAsConfigured writes it.
    /// </summary>
    private const String sProcessedAdapterDescriptorName = "AdaptersConfiguredByWizard";

    /// <summary>
    /// Walks mSteps for the form, reading its private fields directly; it holds the index of the
    /// shown page and a flag that, once set, turns every call into a no-op.
    /// </summary>
    private class StepNavigator
    {
      private FormSetupWizard mForm;
      /// <summary>
      /// Index into mSteps of the page currently shown; StepIt searches outward from here and hides
      /// the step at this index before showing the next one.
      /// </summary>
      private int mCurrentStepIndex = 0;
      /// <summary>
      /// Set when WizardCanProceed turns false; from then on the form is closing and no method here
      /// touches its controls.
      /// </summary>
      private bool mWizardInterrupted = false;

      public StepNavigator(FormSetupWizard form)
      {
        mForm = form;
      }

      /// <summary>
      /// Runs tasks from the start of the array up to the first UI step that should be displayed,
      /// shows that page and stops, so tasks after it wait for Next. With no displayable page every
      /// task runs and the index stays 0.
      /// </summary>
      public void Init()
      {
        if (mWizardInterrupted || mForm.IsDisposed) return;

        for (int nIndex = 0; nIndex < mForm.mSteps.Length; nIndex++)
        {
          IWizardTask task = mForm.mSteps[nIndex] as IWizardTask;
          if (task != null)
            task.Execute();
          else
          {
            IWizardUIStep stepWithUI = mForm.mSteps[nIndex] as IWizardUIStep;
            if (stepWithUI != null && stepWithUI.ShouldBeDisplayed)
            {
              //When we enter a selection node, we want its control to be focusable
              //but the node should not. Otherwise, when we will close the wizard,
              //we will get an excetpion "Object is currently in use elsewhere in the UI thread...". 
              //Basicaly this exception is thrown because we are not in a correct
              //event when we close the form. I tried to close the form in the 
              //CancelEventHandler event in form closing event but it did not work.
              //The only way was to transfert focus elsewhere (in this case I use the mImageLinkNext).
              //Bact to this... we do not want the selection to claim te focus when we are
              //in the selection node. This way the mImageLinkNext focus will remain untouched,
              //and prevent the exception to happen (because we are always moving the focus amont
              //the mImageLinkPrevious, mageLinkNext and mImageLinkFinish.

              //But we always want our UI step to be able to cliam the focus
              //if necessary, test the TSP for re-arrangeing the adapters
              //for example.

              bool shouldTabReachThePage = false;
              // The page gets a tab stop only if it or one of its descendants already has one.
              ShouldTabReachThePage(stepWithUI.Page, ref shouldTabReachThePage);
              
              stepWithUI.Page.TabStop = shouldTabReachThePage;
              stepWithUI.Page.Visible = true;
              mForm.LabelTitle.Text = stepWithUI.Title;
              mCurrentStepIndex = nIndex;
              break;
            }
          }
        }

        UpdateNavigationButtons();
      }

      public void Next()
      {
        this.StepIt(true);
      }
      
      public void Back()
      {
        this.StepIt(false);
      }
      
      /// <summary>
      /// Moves one step at a time in the chosen direction: going forward runs each task passed,
      /// going backward calls Undo on each, so Back reverses what Next did. It stops at the first
      /// UI step that should be displayed, and if none is found the current page stays. Example:
      /// from index 3 going forward, with a task at 4 and a page at 5, the task runs and page 5
      /// replaces page 3.
      /// </summary>
      private void StepIt(bool forward)
      {
        if (mWizardInterrupted || mForm.IsDisposed) return;

        int Step;
        
        if (forward)
          Step = 1;
        else
          Step = -1;
     
        for (int nIndex = mCurrentStepIndex + Step; forward ? (nIndex < mForm.mSteps.Length) : (nIndex >= 0); nIndex += Step)
        {
          IWizardTask task = mForm.mSteps[nIndex] as IWizardTask;
          if (task != null)
          {
            if (forward)
              task.Execute();
            else
              task.Undo();
          }
          else
          {
            IWizardUIStep stepWithUI = mForm.mSteps[nIndex] as IWizardUIStep;
            if (stepWithUI != null && stepWithUI.ShouldBeDisplayed)
            {
              // The outgoing page is hidden and removed from the tab order so only one page in the
              // host panel is visible and reachable.
              IWizardUIStep hiddenPage = mForm.mSteps[mCurrentStepIndex] as IWizardUIStep;
              if (hiddenPage != null)
              {
                hiddenPage.Page.TabStop = false;
                hiddenPage.Page.Visible = false;
              }

              bool shouldTabReachThePage = false;
              ShouldTabReachThePage(stepWithUI.Page, ref shouldTabReachThePage);
              
              stepWithUI.Page.TabStop = shouldTabReachThePage;
              stepWithUI.Page.Visible = true;
              mForm.LabelTitle.Text = stepWithUI.Title;
              mCurrentStepIndex = nIndex;
              break;
            }
          }

          // Reached only after a task runs or a step is skipped, because finding a page breaks out
          // first; when the check fails, the walk stops, the adapter is reported unreachable and
          // the form closes.
          if ( !mForm.mWizardConfiguration.WizardCanProceed )
          {
            mWizardInterrupted = true;
            
            MessageBoxEx.ShowOwned( mForm , 
              StaticManagers.StringManager.GetString( "Message.Text.AdapterUnreachable" ) , 
              StaticManagers.StringManager.GetString( "Message.Caption.Error" ) ,
              MessageBoxExButtons.OK , 
              MessageBoxIcon.Error );

            mForm.Close();

            break;
          }
        }
        
        // Closing the form may dispose it, so the buttons are updated only when the walk ended
        // normally.
        if (!mWizardInterrupted && !mForm.IsDisposed)
          UpdateNavigationButtons();
      }

      /// <summary>
      /// Previous is enabled if any UI step lies before the current index, and Next if any lies
      /// after it; otherwise Finish takes Next's place. Example: with pages at 2 and 9 and the
      /// current index 9, Previous is on and Finish is shown. ShouldBeDisplayed is not consulted
      /// here.
      /// </summary>
      private void UpdateNavigationButtons()
      {
        if (mWizardInterrupted || mForm.IsDisposed) return;

        bool bEnablePrev = false;
        
        int nIndex;
        for (nIndex = mCurrentStepIndex - 1 ; nIndex >= 0 ; nIndex--)
        {
          IWizardUIStep stepWithUI = mForm.mSteps[nIndex] as IWizardUIStep;
          if (stepWithUI != null)
          {
            bEnablePrev = true;
            break;
          }
        }
        
        bool bEnableNext = false;
        for (nIndex = mCurrentStepIndex + 1; nIndex < mForm.mSteps.Length; nIndex++)
        {
          IWizardUIStep stepWithUI = mForm.mSteps[nIndex] as IWizardUIStep;
          if (stepWithUI != null)
          {
            bEnableNext = true;
            break;
          }
        }

        mForm.ImageLinkPrevious.Enabled = bEnablePrev;
       
        mForm.ImageLinkNext.Enabled = bEnableNext;
        mForm.ImageLinkFinish.Enabled = !bEnableNext;

        mForm.ImageLinkNext.Visible = bEnableNext;
        mForm.ImageLinkFinish.Visible = !bEnableNext;
      }

      /// <summary>
      /// A depth-first search that sets the flag when the control or any descendant has TabStop
      /// set; once the flag is true, every remaining call returns at once. Example: a page with
      /// TabStop off that holds a panel with one tab-stop button yields true.
      /// </summary>
      private void ShouldTabReachThePage(Control control, ref bool shouldTabReachThePage)
      {
        if (mWizardInterrupted || mForm.IsDisposed) return;

        if (shouldTabReachThePage)
          return;

        foreach (Control childControl in control.Controls)
          ShouldTabReachThePage(childControl, ref shouldTabReachThePage);

        // Children are visited before the control itself, so a parent's own TabStop counts only
        // after its whole subtree has been checked.
        shouldTabReachThePage |= control.TabStop;
      }
    }

    /// <summary>
    /// This method marks adapters as having been configured by
    /// the PowerDesk setup wizard.
    /// </summary>
    /// <param name="adapters">The adapters to be excluded from subsequent 
    /// wizard execution.</param>
    public static void MarkAdaptersAsConfigured(IMatroxAdapter[] adapters)
    {
      ISettingsEditor editor = UserSharedSettings.SettingsEditor;

      // A missing setting yields an empty array, so the first call starts from an empty list.
      String[] excludedAdapters = (String[])editor.GetSetting(sProcessedAdapterDescriptorName,
        new String[0] );

      ArrayList newExcludedAdapters = new ArrayList(excludedAdapters);

      foreach (IMatroxAdapter adapter in adapters)
      {
        // Ids already stored are skipped, so marking the same adapter twice records it once.
        if (!newExcludedAdapters.Contains(adapter.UniqueId))
          newExcludedAdapters.Add(adapter.UniqueId);
      }

      // Let's update a registry key with the list of all the adapters we just
      // touched, to avoid losing what whe know about adapters that are not
      // plugged.

      editor.SetSetting( sProcessedAdapterDescriptorName ,
        (String[])newExcludedAdapters.ToArray( typeof( String ) ) ) ;
    }

    /// <summary>
    /// This method will query the set of configurable adapters, and will return 
    /// the configurable adapters that the wizard never processed.
    /// </summary>
    public static IMatroxAdapter[] FindConfigurableAdaptersNotConfigured( IMatroxAdapter[] adaptersToConfigure )
    {
      ArrayList adaptersNotConfigured = new ArrayList();

      String[] excludedAdapters = ( String[] ) UserSharedSettings.SettingsEditor.GetSetting(
        sProcessedAdapterDescriptorName ,
        new String[ 0 ] );

      // Keeps only adapters that are not yet recorded, belong to the family tested here and pass
      // the compatibility check. An adapter that fails the check has its first display attached to
      // the desktop and is then checked a second time, so this query can change desktop state.
      foreach (IMatroxAdapter adapter in adaptersToConfigure)
      {
        // Let's evaluate adapters that have not been configured and that are
        // of the PowerDesk family...
        if (Array.IndexOf( excludedAdapters , adapter.UniqueId ) == -1 &&
          adapter.AdapterFamily == AdapterFamily.PowerDesk )
        {
          // Bind to the first device, and attach the device, if not atteched.
          if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
          {
            IDisplay display = adapter.Displays[ 0 ];

            if (!display.AttachedToDesktop)
              display.AttachToDesktop();
          }

          if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
            adaptersNotConfigured.Add(adapter);
        }
      }

      return (IMatroxAdapter[])adaptersNotConfigured.ToArray(typeof(IMatroxAdapter));
    }

    /// <summary>
    /// Shared with the reachability, test and finish steps; StepIt reads WizardCanProceed after
    /// each task or skipped step.
    /// </summary>
    WizardConfiguration mWizardConfiguration = new WizardConfiguration();
    IMatroxAdapter[] mAdapters;
    IWizardStep[] mSteps;
    DeviceViewManager mView;
    DeviceSelector mDeviceSelector;
    StepNavigator mStepNavigator;

    FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();


    public FormSetupWizard()
      : this(MatroxAdapter.All)
    {
    }

    /// <summary>
    /// Order matters here. The controls must exist before the device view binds to PanelDeviceView
    /// and LabelSubTitle, the steps need mAdapters and mDeviceSelector, and the navigator needs the
    /// pages already in the host panel. Init runs the leading tasks before the form is shown.
    /// </summary>
    public FormSetupWizard(IMatroxAdapter[] adaptersToConfigure)
    {
      InitializeComponent();

      SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

      mAdapters = adaptersToConfigure;

      this.CreateDeviceView();

      mSteps = BuildStepsList();
      AddPagesToContainer();


      mStepNavigator = new StepNavigator(this);

      mStepNavigator.Init();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        // The device view is disposed with the form and cleared, so a second Dispose skips it.
        if (mView != null)
        {
          mView.Dispose();
          mView = null;
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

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

    private Container components = null;
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSetupWizard));
      this.PanelTitle = new System.Windows.Forms.Panel();
      this.LabelSubTitle = new System.Windows.Forms.Label();
      this.LabelTitle = new System.Windows.Forms.Label();
      this.PanelDeviceView = new RenderPanel();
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
      this.PanelTitle.AccessibleDescription = resources.GetString("PanelTitle.AccessibleDescription");
      this.PanelTitle.AccessibleName = resources.GetString("PanelTitle.AccessibleName");
      this.PanelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelTitle.Anchor")));
      this.PanelTitle.AutoScroll = ((bool)(resources.GetObject("PanelTitle.AutoScroll")));
      this.PanelTitle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelTitle.AutoScrollMargin")));
      this.PanelTitle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelTitle.AutoScrollMinSize")));
      this.PanelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(40)))), ((int)(((byte)(144)))));
      this.PanelTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelTitle.BackgroundImage")));
      this.PanelTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.LabelSubTitle,
                                                                              this.LabelTitle});
      this.PanelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTitle.Dock")));
      this.PanelTitle.Enabled = ((bool)(resources.GetObject("PanelTitle.Enabled")));
      this.PanelTitle.Font = ((System.Drawing.Font)(resources.GetObject("PanelTitle.Font")));
      this.PanelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTitle.ImeMode")));
      this.PanelTitle.Location = ((System.Drawing.Point)(resources.GetObject("PanelTitle.Location")));
      this.PanelTitle.Name = "PanelTitle";
      this.PanelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTitle.RightToLeft")));
      this.PanelTitle.Size = ((System.Drawing.Size)(resources.GetObject("PanelTitle.Size")));
      this.PanelTitle.TabIndex = ((int)(resources.GetObject("PanelTitle.TabIndex")));
      this.PanelTitle.Text = resources.GetString("PanelTitle.Text");
      this.PanelTitle.Visible = ((bool)(resources.GetObject("PanelTitle.Visible")));
      // 
      // LabelSubTitle
      // 
      this.LabelSubTitle.AccessibleDescription = resources.GetString("LabelSubTitle.AccessibleDescription");
      this.LabelSubTitle.AccessibleName = resources.GetString("LabelSubTitle.AccessibleName");
      this.LabelSubTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSubTitle.Anchor")));
      this.LabelSubTitle.AutoSize = ((bool)(resources.GetObject("LabelSubTitle.AutoSize")));
      this.LabelSubTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSubTitle.Dock")));
      this.LabelSubTitle.Enabled = ((bool)(resources.GetObject("LabelSubTitle.Enabled")));
      this.LabelSubTitle.Font = ((System.Drawing.Font)(resources.GetObject("LabelSubTitle.Font")));
      this.LabelSubTitle.ForeColor = System.Drawing.Color.White;
      this.LabelSubTitle.Image = ((System.Drawing.Image)(resources.GetObject("LabelSubTitle.Image")));
      this.LabelSubTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSubTitle.ImageAlign")));
      this.LabelSubTitle.ImageIndex = ((int)(resources.GetObject("LabelSubTitle.ImageIndex")));
      this.LabelSubTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSubTitle.ImeMode")));
      this.LabelSubTitle.Location = ((System.Drawing.Point)(resources.GetObject("LabelSubTitle.Location")));
      this.LabelSubTitle.Name = "LabelSubTitle";
      this.LabelSubTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSubTitle.RightToLeft")));
      this.LabelSubTitle.Size = ((System.Drawing.Size)(resources.GetObject("LabelSubTitle.Size")));
      this.LabelSubTitle.TabIndex = ((int)(resources.GetObject("LabelSubTitle.TabIndex")));
      this.LabelSubTitle.Text = resources.GetString("LabelSubTitle.Text");
      this.LabelSubTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSubTitle.TextAlign")));
      this.LabelSubTitle.Visible = ((bool)(resources.GetObject("LabelSubTitle.Visible")));
      // 
      // LabelTitle
      // 
      this.LabelTitle.AccessibleDescription = resources.GetString("LabelTitle.AccessibleDescription");
      this.LabelTitle.AccessibleName = resources.GetString("LabelTitle.AccessibleName");
      this.LabelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTitle.Anchor")));
      this.LabelTitle.AutoSize = ((bool)(resources.GetObject("LabelTitle.AutoSize")));
      this.LabelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTitle.Dock")));
      this.LabelTitle.Enabled = ((bool)(resources.GetObject("LabelTitle.Enabled")));
      this.LabelTitle.Font = ((System.Drawing.Font)(resources.GetObject("LabelTitle.Font")));
      this.LabelTitle.ForeColor = System.Drawing.Color.White;
      this.LabelTitle.Image = ((System.Drawing.Image)(resources.GetObject("LabelTitle.Image")));
      this.LabelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTitle.ImageAlign")));
      this.LabelTitle.ImageIndex = ((int)(resources.GetObject("LabelTitle.ImageIndex")));
      this.LabelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTitle.ImeMode")));
      this.LabelTitle.Location = ((System.Drawing.Point)(resources.GetObject("LabelTitle.Location")));
      this.LabelTitle.Name = "LabelTitle";
      this.LabelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTitle.RightToLeft")));
      this.LabelTitle.Size = ((System.Drawing.Size)(resources.GetObject("LabelTitle.Size")));
      this.LabelTitle.TabIndex = ((int)(resources.GetObject("LabelTitle.TabIndex")));
      this.LabelTitle.Text = resources.GetString("LabelTitle.Text");
      this.LabelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTitle.TextAlign")));
      this.LabelTitle.Visible = ((bool)(resources.GetObject("LabelTitle.Visible")));
      // 
      // PanelDeviceView
      // 
      this.PanelDeviceView.AccessibleDescription = resources.GetString("PanelDeviceView.AccessibleDescription");
      this.PanelDeviceView.AccessibleName = resources.GetString("PanelDeviceView.AccessibleName");
      this.PanelDeviceView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDeviceView.Anchor")));
      this.PanelDeviceView.AutoScroll = ((bool)(resources.GetObject("PanelDeviceView.AutoScroll")));
      this.PanelDeviceView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDeviceView.AutoScrollMargin")));
      this.PanelDeviceView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDeviceView.AutoScrollMinSize")));
      this.PanelDeviceView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(78)))), ((int)(((byte)(203)))));
      this.PanelDeviceView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDeviceView.BackgroundImage")));
      this.PanelDeviceView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDeviceView.Dock")));
      this.PanelDeviceView.DoubleBuffered = true;
      this.PanelDeviceView.Enabled = ((bool)(resources.GetObject("PanelDeviceView.Enabled")));
      this.PanelDeviceView.Font = ((System.Drawing.Font)(resources.GetObject("PanelDeviceView.Font")));
      this.PanelDeviceView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDeviceView.ImeMode")));
      this.PanelDeviceView.Location = ((System.Drawing.Point)(resources.GetObject("PanelDeviceView.Location")));
      this.PanelDeviceView.Name = "PanelDeviceView";
      this.PanelDeviceView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDeviceView.RightToLeft")));
      this.PanelDeviceView.Size = ((System.Drawing.Size)(resources.GetObject("PanelDeviceView.Size")));
      this.PanelDeviceView.TabIndex = ((int)(resources.GetObject("PanelDeviceView.TabIndex")));
      this.PanelDeviceView.Text = resources.GetString("PanelDeviceView.Text");
      this.PanelDeviceView.Visible = ((bool)(resources.GetObject("PanelDeviceView.Visible")));
      // 
      // PanelPageHost
      // 
      this.PanelPageHost.AccessibleDescription = resources.GetString("PanelPageHost.AccessibleDescription");
      this.PanelPageHost.AccessibleName = resources.GetString("PanelPageHost.AccessibleName");
      this.PanelPageHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelPageHost.Anchor")));
      this.PanelPageHost.AutoScroll = ((bool)(resources.GetObject("PanelPageHost.AutoScroll")));
      this.PanelPageHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelPageHost.AutoScrollMargin")));
      this.PanelPageHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelPageHost.AutoScrollMinSize")));
      this.PanelPageHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelPageHost.BackgroundImage")));
      this.PanelPageHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelPageHost.Dock")));
      this.PanelPageHost.Enabled = ((bool)(resources.GetObject("PanelPageHost.Enabled")));
      this.PanelPageHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelPageHost.Font")));
      this.PanelPageHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelPageHost.ImeMode")));
      this.PanelPageHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelPageHost.Location")));
      this.PanelPageHost.Name = "PanelPageHost";
      this.PanelPageHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelPageHost.RightToLeft")));
      this.PanelPageHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelPageHost.Size")));
      this.PanelPageHost.TabIndex = ((int)(resources.GetObject("PanelPageHost.TabIndex")));
      this.PanelPageHost.Text = resources.GetString("PanelPageHost.Text");
      this.PanelPageHost.Visible = ((bool)(resources.GetObject("PanelPageHost.Visible")));
      // 
      // PanelCenterSectionHost
      // 
      this.PanelCenterSectionHost.AccessibleDescription = resources.GetString("PanelCenterSectionHost.AccessibleDescription");
      this.PanelCenterSectionHost.AccessibleName = resources.GetString("PanelCenterSectionHost.AccessibleName");
      this.PanelCenterSectionHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelCenterSectionHost.Anchor")));
      this.PanelCenterSectionHost.AutoScroll = ((bool)(resources.GetObject("PanelCenterSectionHost.AutoScroll")));
      this.PanelCenterSectionHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelCenterSectionHost.AutoScrollMargin")));
      this.PanelCenterSectionHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelCenterSectionHost.AutoScrollMinSize")));
      this.PanelCenterSectionHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelCenterSectionHost.BackgroundImage")));
      this.PanelCenterSectionHost.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                         this.PanelPageHost,
                                                                                         this.PanelDeviceView});
      this.PanelCenterSectionHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelCenterSectionHost.Dock")));
      this.PanelCenterSectionHost.Enabled = ((bool)(resources.GetObject("PanelCenterSectionHost.Enabled")));
      this.PanelCenterSectionHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelCenterSectionHost.Font")));
      this.PanelCenterSectionHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelCenterSectionHost.ImeMode")));
      this.PanelCenterSectionHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelCenterSectionHost.Location")));
      this.PanelCenterSectionHost.Name = "PanelCenterSectionHost";
      this.PanelCenterSectionHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelCenterSectionHost.RightToLeft")));
      this.PanelCenterSectionHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelCenterSectionHost.Size")));
      this.PanelCenterSectionHost.TabIndex = ((int)(resources.GetObject("PanelCenterSectionHost.TabIndex")));
      this.PanelCenterSectionHost.Text = resources.GetString("PanelCenterSectionHost.Text");
      this.PanelCenterSectionHost.Visible = ((bool)(resources.GetObject("PanelCenterSectionHost.Visible")));
      // 
      // PanelNavigation
      // 
      this.PanelNavigation.AccessibleDescription = resources.GetString("PanelNavigation.AccessibleDescription");
      this.PanelNavigation.AccessibleName = resources.GetString("PanelNavigation.AccessibleName");
      this.PanelNavigation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelNavigation.Anchor")));
      this.PanelNavigation.AutoScroll = ((bool)(resources.GetObject("PanelNavigation.AutoScroll")));
      this.PanelNavigation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelNavigation.AutoScrollMargin")));
      this.PanelNavigation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelNavigation.AutoScrollMinSize")));
      this.PanelNavigation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
      this.PanelNavigation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelNavigation.BackgroundImage")));
      this.PanelNavigation.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.PanelSeparatorBottom,
                                                                                  this.ImageLinkCancel,
                                                                                  this.ImageLinkNext,
                                                                                  this.ImageLinkPrevious,
                                                                                  this.ImageLinkFinish});
      this.PanelNavigation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelNavigation.Dock")));
      this.PanelNavigation.Enabled = ((bool)(resources.GetObject("PanelNavigation.Enabled")));
      this.PanelNavigation.Font = ((System.Drawing.Font)(resources.GetObject("PanelNavigation.Font")));
      this.PanelNavigation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelNavigation.ImeMode")));
      this.PanelNavigation.Location = ((System.Drawing.Point)(resources.GetObject("PanelNavigation.Location")));
      this.PanelNavigation.Name = "PanelNavigation";
      this.PanelNavigation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelNavigation.RightToLeft")));
      this.PanelNavigation.Size = ((System.Drawing.Size)(resources.GetObject("PanelNavigation.Size")));
      this.PanelNavigation.TabIndex = ((int)(resources.GetObject("PanelNavigation.TabIndex")));
      this.PanelNavigation.Text = resources.GetString("PanelNavigation.Text");
      this.PanelNavigation.Visible = ((bool)(resources.GetObject("PanelNavigation.Visible")));
      // 
      // PanelSeparatorBottom
      // 
      this.PanelSeparatorBottom.AccessibleDescription = resources.GetString("PanelSeparatorBottom.AccessibleDescription");
      this.PanelSeparatorBottom.AccessibleName = resources.GetString("PanelSeparatorBottom.AccessibleName");
      this.PanelSeparatorBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelSeparatorBottom.Anchor")));
      this.PanelSeparatorBottom.AutoScroll = ((bool)(resources.GetObject("PanelSeparatorBottom.AutoScroll")));
      this.PanelSeparatorBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelSeparatorBottom.AutoScrollMargin")));
      this.PanelSeparatorBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelSeparatorBottom.AutoScrollMinSize")));
      this.PanelSeparatorBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(40)))), ((int)(((byte)(144)))));
      this.PanelSeparatorBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelSeparatorBottom.BackgroundImage")));
      this.PanelSeparatorBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelSeparatorBottom.Dock")));
      this.PanelSeparatorBottom.Enabled = ((bool)(resources.GetObject("PanelSeparatorBottom.Enabled")));
      this.PanelSeparatorBottom.Font = ((System.Drawing.Font)(resources.GetObject("PanelSeparatorBottom.Font")));
      this.PanelSeparatorBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelSeparatorBottom.ImeMode")));
      this.PanelSeparatorBottom.Location = ((System.Drawing.Point)(resources.GetObject("PanelSeparatorBottom.Location")));
      this.PanelSeparatorBottom.Name = "PanelSeparatorBottom";
      this.PanelSeparatorBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelSeparatorBottom.RightToLeft")));
      this.PanelSeparatorBottom.Size = ((System.Drawing.Size)(resources.GetObject("PanelSeparatorBottom.Size")));
      this.PanelSeparatorBottom.TabIndex = ((int)(resources.GetObject("PanelSeparatorBottom.TabIndex")));
      this.PanelSeparatorBottom.Text = resources.GetString("PanelSeparatorBottom.Text");
      this.PanelSeparatorBottom.Visible = ((bool)(resources.GetObject("PanelSeparatorBottom.Visible")));
      // 
      // ImageLinkCancel
      // 
      this.ImageLinkCancel.AccessibleDescription = resources.GetString("ImageLinkCancel.AccessibleDescription");
      this.ImageLinkCancel.AccessibleName = resources.GetString("ImageLinkCancel.AccessibleName");
      this.ImageLinkCancel.ActiveLinkColor = System.Drawing.Color.Black;
      this.ImageLinkCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCancel.Anchor")));
      this.ImageLinkCancel.AutoScroll = ((bool)(resources.GetObject("ImageLinkCancel.AutoScroll")));
      this.ImageLinkCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMargin")));
      this.ImageLinkCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMinSize")));
      this.ImageLinkCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.BackgroundImage")));
      this.ImageLinkCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCancel.Dock")));
      this.ImageLinkCancel.Enabled = ((bool)(resources.GetObject("ImageLinkCancel.Enabled")));
      this.ImageLinkCancel.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCancel.Font")));
      this.ImageLinkCancel.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.HoveringImage")));
      this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkCancel.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.Image")));
      this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
      this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
      this.ImageLinkCancel.Name = "ImageLinkCancel";
      this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
      this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
      this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
      this.ImageLinkCancel.TabStop = true;
      this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
      this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
      this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
      // 
      // ImageLinkNext
      // 
      this.ImageLinkNext.AccessibleDescription = resources.GetString("ImageLinkNext.AccessibleDescription");
      this.ImageLinkNext.AccessibleName = resources.GetString("ImageLinkNext.AccessibleName");
      this.ImageLinkNext.ActiveLinkColor = System.Drawing.Color.Black;
      this.ImageLinkNext.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkNext.Anchor")));
      this.ImageLinkNext.AutoScroll = ((bool)(resources.GetObject("ImageLinkNext.AutoScroll")));
      this.ImageLinkNext.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkNext.AutoScrollMargin")));
      this.ImageLinkNext.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkNext.AutoScrollMinSize")));
      this.ImageLinkNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkNext.BackgroundImage")));
      this.ImageLinkNext.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkNext.Dock")));
      this.ImageLinkNext.Enabled = ((bool)(resources.GetObject("ImageLinkNext.Enabled")));
      this.ImageLinkNext.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkNext.Font")));
      this.ImageLinkNext.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkNext.HoveringImage")));
      this.ImageLinkNext.HoverLinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkNext.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkNext.Image")));
      this.ImageLinkNext.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkNext.ImeMode")));
      this.ImageLinkNext.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkNext.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkNext.Location")));
      this.ImageLinkNext.Name = "ImageLinkNext";
      this.ImageLinkNext.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkNext.RightToLeft")));
      this.ImageLinkNext.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkNext.Size")));
      this.ImageLinkNext.TabIndex = ((int)(resources.GetObject("ImageLinkNext.TabIndex")));
      this.ImageLinkNext.TabStop = true;
      this.ImageLinkNext.Text = resources.GetString("ImageLinkNext.Text");
      this.ImageLinkNext.Visible = ((bool)(resources.GetObject("ImageLinkNext.Visible")));
      this.ImageLinkNext.Click += new System.EventHandler(this.ImageLinkNext_Click);
      // 
      // ImageLinkPrevious
      // 
      this.ImageLinkPrevious.AccessibleDescription = resources.GetString("ImageLinkPrevious.AccessibleDescription");
      this.ImageLinkPrevious.AccessibleName = resources.GetString("ImageLinkPrevious.AccessibleName");
      this.ImageLinkPrevious.ActiveLinkColor = System.Drawing.Color.Black;
      this.ImageLinkPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkPrevious.Anchor")));
      this.ImageLinkPrevious.AutoScroll = ((bool)(resources.GetObject("ImageLinkPrevious.AutoScroll")));
      this.ImageLinkPrevious.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkPrevious.AutoScrollMargin")));
      this.ImageLinkPrevious.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkPrevious.AutoScrollMinSize")));
      this.ImageLinkPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPrevious.BackgroundImage")));
      this.ImageLinkPrevious.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkPrevious.Dock")));
      this.ImageLinkPrevious.Enabled = ((bool)(resources.GetObject("ImageLinkPrevious.Enabled")));
      this.ImageLinkPrevious.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkPrevious.Font")));
      this.ImageLinkPrevious.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkPrevious.HoveringImage")));
      this.ImageLinkPrevious.HoverLinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkPrevious.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkPrevious.Image")));
      this.ImageLinkPrevious.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkPrevious.ImeMode")));
      this.ImageLinkPrevious.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkPrevious.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkPrevious.Location")));
      this.ImageLinkPrevious.Name = "ImageLinkPrevious";
      this.ImageLinkPrevious.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkPrevious.RightToLeft")));
      this.ImageLinkPrevious.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkPrevious.Size")));
      this.ImageLinkPrevious.TabIndex = ((int)(resources.GetObject("ImageLinkPrevious.TabIndex")));
      this.ImageLinkPrevious.TabStop = true;
      this.ImageLinkPrevious.Text = resources.GetString("ImageLinkPrevious.Text");
      this.ImageLinkPrevious.Visible = ((bool)(resources.GetObject("ImageLinkPrevious.Visible")));
      this.ImageLinkPrevious.Click += new System.EventHandler(this.ImageLinkPrevious_Click);
      // 
      // ImageLinkFinish
      // 
      this.ImageLinkFinish.AccessibleDescription = resources.GetString("ImageLinkFinish.AccessibleDescription");
      this.ImageLinkFinish.AccessibleName = resources.GetString("ImageLinkFinish.AccessibleName");
      this.ImageLinkFinish.ActiveLinkColor = System.Drawing.Color.Black;
      this.ImageLinkFinish.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkFinish.Anchor")));
      this.ImageLinkFinish.AutoScroll = ((bool)(resources.GetObject("ImageLinkFinish.AutoScroll")));
      this.ImageLinkFinish.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkFinish.AutoScrollMargin")));
      this.ImageLinkFinish.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkFinish.AutoScrollMinSize")));
      this.ImageLinkFinish.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkFinish.BackgroundImage")));
      this.ImageLinkFinish.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkFinish.Dock")));
      this.ImageLinkFinish.Enabled = ((bool)(resources.GetObject("ImageLinkFinish.Enabled")));
      this.ImageLinkFinish.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkFinish.Font")));
      this.ImageLinkFinish.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkFinish.HoveringImage")));
      this.ImageLinkFinish.HoverLinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkFinish.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkFinish.Image")));
      this.ImageLinkFinish.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkFinish.ImeMode")));
      this.ImageLinkFinish.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkFinish.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkFinish.Location")));
      this.ImageLinkFinish.Name = "ImageLinkFinish";
      this.ImageLinkFinish.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkFinish.RightToLeft")));
      this.ImageLinkFinish.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkFinish.Size")));
      this.ImageLinkFinish.TabIndex = ((int)(resources.GetObject("ImageLinkFinish.TabIndex")));
      this.ImageLinkFinish.TabStop = true;
      this.ImageLinkFinish.Text = resources.GetString("ImageLinkFinish.Text");
      this.ImageLinkFinish.Visible = ((bool)(resources.GetObject("ImageLinkFinish.Visible")));
      this.ImageLinkFinish.Click += new System.EventHandler(this.ImageLinkFinish_Click);
      // 
      // FormSetupWizard
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.PanelCenterSectionHost,
                                                                  this.PanelNavigation,
                                                                  this.PanelTitle});
      this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "FormSetupWizard";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Visible = ((bool)(resources.GetObject("$this.Visible")));
      this.VisibleChanged += new System.EventHandler(this.FormSetupWizard_VisibleChanged);
      this.PanelTitle.ResumeLayout(false);
      this.PanelCenterSectionHost.ResumeLayout(false);
      this.PanelNavigation.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void FormSetupWizard_VisibleChanged(object sender, EventArgs e)
    {
      // Each time the form becomes visible, it is brought to the foreground and its colors are
      // adjusted for 8-bit palettized displays; the title panel and bottom separator get a
      // separate call with the window text color.
      if (Visible)
      {
        Win32Windows.SetForegroundWindow(this.Handle);

        mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);

        bool medium8Bpp = FormPalettizedWorkAround.RunningIn8Bpp;

        mPaletteFix.UpdateControlColor(PanelTitle, medium8Bpp, SystemColors.WindowText, false);
        mPaletteFix.UpdateControlColor(PanelSeparatorBottom, medium8Bpp, SystemColors.WindowText, false);
      }
    }
    
    /// <summary>
    /// Shows adapters only, hiding desktop components, outputs and descriptions and making no
    /// adapter selectable; the property changes are grouped between SuspendRender and ResumeRender.
    /// The selector used by the select-device steps is built on the same view and subtitle label.
    /// </summary>
    private void CreateDeviceView()
    {
      // Get the adapter to display.
      // Create a DeviceViewManager.
      mView = new DeviceViewManager(PanelDeviceView, DeviceViewDesktopComponentsToShow.PrimaryDesktop, DeviceViewImageStyle.ShowMonitors);

      mView.SuspendRender();

      mView.AdaptersVisible = true;
      mView.DesktopComponentsVisible = false;
      mView.OutputsVisible = false;
      mView.DescriptionAvailable = false;
      mView.MakeAllAdaptersSelectable(false);

      mView.ResumeRender();

      mDeviceSelector = new DeviceSelector(mView, PanelDeviceView, LabelSubTitle);
    }

    /// <summary>
    /// Fixed step order: welcome, the reachability check, seven steps for each adapter, then a
    /// closing block shared by all adapters.
    /// </summary>
    private IWizardStep[] BuildStepsList()
    {
      ArrayList stepList = new ArrayList();
      
      // Welcome page must always be last to be initialized (pass 1) !
      stepList.Add( new StepWelcomePage( mAdapters , 1 ) );

      stepList.Add(new StepEnsureAdaptersAreReachable(mAdapters, 2, mWizardConfiguration));

      // Pages are numbered in inverse order so that visually they appear
      // as being in the correct order.
      float apply = 50;
      // passNumber is not reset for each adapter, so with two adapters the first uses 100 to 106
      // and the second 107 to 113, while their mode pages take 50 and 51 from apply.
      float passNumber = 100;
      foreach (IMatroxAdapter adapter in mAdapters)
      {
        AdapterConfiguration config = new AdapterConfiguration(adapter);
        stepList.Add(new StepInitializeAdapterConfiguration(config, passNumber++));
        stepList.Add(new StepSelectDevice(adapter, mDeviceSelector, passNumber++));

        stepList.Add(new StepMonitorCombinationPage(config, passNumber++));
        stepList.Add(new StepConnectionDiagramPage(config, passNumber++));

        stepList.Add( new StepScanForHardwareChanges(config, passNumber++));

        stepList.Add(new StepDisplaySetupPage(config, passNumber++));
        stepList.Add(new StepMarkApplyNow(passNumber++));
        stepList.Add(new StepModeAndTVStandardPage(config, apply++));
      }

      // After the loop, apply equals 50 plus the adapter count, for example 52 for two adapters.
      stepList.Add( new StepMarkApplyNow( apply ) );

      // The closing block starts at a multiple of 100 above the per-adapter range: with two
      // adapters it starts at 300 and runs to 305.
      passNumber = 100 * (mAdapters.Length + 1);
      stepList.Add(new StepSelectDevice(null, mDeviceSelector, passNumber++));
      stepList.Add( new StepDesktopManagementPage(passNumber++));
      // StepTestChanges receives a new array of the steps added so far, which excludes itself and
      // everything after it; StepApplyChanges below receives every step before it, including the
      // test and finish steps.
      stepList.Add(new StepTestChanges((IWizardStep[])stepList.ToArray(typeof(IWizardStep)), passNumber++, mWizardConfiguration));
      stepList.Add(new StepFinishPage(passNumber++, mWizardConfiguration));

      stepList.Add(new StepMarkAdaptersAsConfigured(mAdapters, passNumber++));
      stepList.Add(new StepApplyChanges((IWizardStep[])stepList.ToArray(typeof(IWizardStep)), passNumber++));

      return (IWizardStep[])stepList.ToArray(typeof(IWizardStep));
    }

    /// <summary>
    /// Every page is added hidden, docked to fill the panel and out of the tab order, with layout
    /// suspended while they are added; the navigator later shows one page at a time.
    /// </summary>
    private void AddPagesToContainer()
    {
      PanelPageHost.SuspendLayout();
      foreach (IWizardStep step in mSteps)
      {
        IWizardUIStep stepWithUI = step as IWizardUIStep;
        if (stepWithUI != null)
        {
          stepWithUI.Page.Visible = false;
          stepWithUI.Page.Dock = DockStyle.Fill;
          stepWithUI.Page.TabStop = false;
          
          PanelPageHost.Controls.Add(stepWithUI.Page);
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
      DoObjectDisposedExceptionPatchBeforeClosingForm();

      Close();
    }

    /// <summary>
    /// Finish is shown only when no UI step lies ahead, so Next here just runs the remaining
    /// trailing tasks forward before the form closes.
    /// </summary>
    private void ImageLinkFinish_Click(object sender, EventArgs e)
    {
      mStepNavigator.Next();

      DoObjectDisposedExceptionPatchBeforeClosingForm();

      Close();
    }

    /// <summary>
    /// Moves focus to the Next link before the form closes, for the reason given in
    /// StepNavigator.Init.
    /// </summary>
    private void DoObjectDisposedExceptionPatchBeforeClosingForm()
    {
      this.ImageLinkNext.Focus();
    }

  }
}
