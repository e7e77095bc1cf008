/*
 * Shows a page of task links (web site, latest driver, registration) plus a back link, bound to
 * the adapter passed in through InitialDevice. Setting the device checks and converts it. When the
 * adapter differs from the previous one, the setter builds a new HelpTopicLauncher, which then
 * decides which tagged links are visible. Load takes the description manager from the hosting form
 * and tags each task link with its URL topic, so clicks and visibility checks rely on Load having
 * run. The registration link also shows a modal registration dialog, then turns on the
 * Registration setting of adapters where it is off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
  /// <summary>
  /// Displays infos about the registration status, gives access to
  /// matrox web site and drivers
  /// </summary>
  internal class PanelMatroxAndYou : UserControl, IPageDeviceSpecific, IPowerDeskPage
  {
    #region members
    /// <summary>
    /// Set only by the InitialDevice setter; Validate reads it directly, so the setter must run
    /// before Validate.
    /// </summary>
    private IPowerDeskCompatibleAdapter mAdapter;

    /// <summary>
    /// HelpTopics with specifics infos
    /// </summary>
    private HelpTopicLauncher mHelpTopicLauncher;

    /// <summary>
    /// Borrowed from the hosting FormControlPanel in Load; it receives the hover description of
    /// each link.
    /// </summary>
    private ControlDescriptionManager mDescManager;

    /// <summary>
    /// Default Background image displayed on the title of this page.
    /// </summary>
    private System.Drawing.Image mDefaultImage;

    private System.ComponentModel.Container components;
    private System.Windows.Forms.Label LabelTitle;
    private ImageLink ImageLinkBack;
    private ImageLink ImageLinkGoToWebSite;
    private ImageLink ImageLinkGetLatestDriver;
    private ImageLink ImageLinkRegister;
    /// <summary>
    /// Holds the three task links. InitAllControls only searches inside Panel children, so
    /// ImageLinkBack, which sits directly on the page, is never hidden.
    /// </summary>
    private System.Windows.Forms.Panel PanelTasks;

    #endregion

    #region constructor/destructor
    public PanelMatroxAndYou()
    {
      InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion
    #region IPage Members

    string IPowerDeskPage.TitleText
    {
      get { return StaticManagers.StringManager.GetString( "PanelTitle.MyMatrox" ); }
    }

    System.Drawing.Image IPowerDeskPage.DefaultImage
    {
      get
      {
        if ( mDefaultImage == null )
        {
          // Loaded from resources on first access, then cached for later calls.
          mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Registration;
        }
        return mDefaultImage;
      }
    }

    string IPowerDeskPage.DefaultDescriptionText
    {
      get { return StaticManagers.StringManager.GetString( "MyMatroxPanel.Description.Default" ); }
    }

    void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
    {
    }
    void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
    {
    }
    #endregion

    #region IPageDeviceSpecific Members
    IDevice IPageDeviceSpecific.InitialDevice
    {
      get
      {
        return mAdapter;
      }
      set
      {
        // A value that is not an IAdapter becomes null here and is then judged by IsCompatible.
        IAdapter other = value as IAdapter;
        if ( !PowerDeskCompatibleAdapter.IsCompatible( other ) )
        {
          throw new ArgumentException( "The type of the device is not compatible with the type intended", "InitialDevice" );
        }

        // Kept so the new adapter can be compared with the one it replaces.
        IAdapter previous = mAdapter;

        mAdapter = PowerDeskCompatibleAdapter.FromAdapter( other );

        bool bChanged = false;
        // If the new adapter equals the previous one, the existing launcher is kept and the links
        // are left as they are.
        if ( !mAdapter.Equals( previous ) ) bChanged = true;
                       
        if ( bChanged )
        {
          mHelpTopicLauncher = new HelpTopicLauncher( mAdapter );

          if ( this.Visible )
          {
            // update UI only if displayed and there's a change
            InitAllControls();
          }
        }
      }
    }


    void IPageDeviceSpecific.Refresh()
    {
    }

    /// <summary>
    /// Traced cases: an invalid adapter gives the formatted page-title message plus the
    /// DeviceInvalid line. A valid adapter that fails PanelShouldBeDisplayed gives the title
    /// message plus the NothingAvailable line. The two cases cannot both happen, because the second
    /// requires Valid.
    /// </summary>
    bool IPageDeviceSpecific.Validate(out string details)
    {
      bool bRet = true;
      bool bIsValidAdapter = true;
      bool bIsCorrectType = true;
      details = "";
     
      if ( !mAdapter.Valid )
      {
        bRet = bIsValidAdapter = false;
      }

      if ( mAdapter.Valid && !PanelShouldBeDisplayed( mAdapter ) )
      {
        bRet = bIsCorrectType = false;
      }

      if ( !bRet )
      {
        string str = StaticManagers.StringManager.GetString( "Message.Text.SpecificPageInvalidDetails" );
        details = string.Format( str, ( this as IPowerDeskPage ).TitleText );
      }

      if ( !bIsValidAdapter )
      {
        details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.DeviceInvalid" );
      }

      if ( !bIsCorrectType )
      {
        details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.NothingAvailable" );
      }

      return bRet;
    }
    #endregion

    #region functions(s)

    /// <summary>
    /// Validate if the panel should be displayed for the device
    /// </summary>
    public static bool PanelShouldBeDisplayed( IAdapter adapter )
    {
      // Any exception from the compatibility check is logged and turned into false, so callers get
      // a plain yes/no answer.
      bool bRet = false;
      try
      {
        if ( PowerDeskCompatibleAdapter.IsCompatible( adapter ) )
        {
          bRet = true;
        }
      }
      catch ( Exception epanel )
      {
        Log.WriteException( epanel );
      }
      return bRet;
    }

    #endregion

    #region events

    private void PanelMatroxAndYou_Load( object sender, EventArgs e )
    {
      // The page must already be hosted in a FormControlPanel, or this cast fails.
      FormControlPanel fc = ( FormControlPanel )this.TopLevelControl;
      mDescManager = fc.ControlDescriptionManager;

      string strDescGoToWebSite = StaticManagers.StringManager.GetString( "MatroxAndYouPanel.Description.GoToWebSite" );
      string strDescGetLatestDriver = StaticManagers.StringManager.GetString( "MatroxAndYouPanel.Description.GetLatestDriver" );
      string strDescRegister = StaticManagers.StringManager.GetString( "MatroxAndYouPanel.Description.Register" );
      string strDescBack = StaticManagers.StringManager.GetString( "ControlPanel.Description.Back" );

      mDescManager.AddControl( ImageLinkGoToWebSite, strDescGoToWebSite );
      mDescManager.AddControl( ImageLinkGetLatestDriver, strDescGetLatestDriver );
      mDescManager.AddControl( ImageLinkRegister, strDescRegister );
      mDescManager.AddControl( ImageLinkBack, strDescBack );

      // Tags are set after the descriptions; InitAllControls and the click handlers depend on
      // them.
      InitItemIDs();
    }

    private void PanelMatroxAndYou_VisibleChanged( object sender, EventArgs e )
    {
      // Before InitialDevice has run there is no launcher yet; the setter refreshes the links
      // when the device arrives while the page is shown.
      if ( this.Visible && mHelpTopicLauncher != null )
      {
        InitAllControls();
      }
    }

    #endregion

    #region initialization
    /// <summary>
    /// ImageLinkBack gets no Tag, so both InitAllControls and the click handlers skip it.
    /// </summary>
    private void InitItemIDs()
    {
      ImageLinkGoToWebSite.Tag = URLHelpTopic.MatroxWebSite;
      ImageLinkGetLatestDriver.Tag = URLHelpTopic.DriverDownload;
      ImageLinkRegister.Tag = URLHelpTopic.Registration;
    }

    private void InitAllControls()
    {
      //Controls are hide depending on valid HelpTopic
      foreach ( Control ctrl in Controls )
      {
        // Only one level is searched: ImageLinks placed directly inside a Panel that is a child of
        // this page.
        if ( ctrl is Panel )
        {
          foreach ( Control subCtr in ( ( Panel )ctrl ).Controls )
          {
            if ( subCtr is ImageLink && subCtr.Tag != null )
            {
              // Both callers reach this point only after the InitialDevice setter has created a
              // launcher. The setter makes one whenever the adapter changes, and the
              // VisibleChanged handler checks that it is not null.
              subCtr.Visible = mHelpTopicLauncher.IsValid( subCtr.Tag );
            }
          }
        }
      }
    }

    private void RegisterAllAdapters()
    {
      // Only adapters whose Registration flag is off are changed and applied, so a second click
      // applies nothing new.
      foreach ( IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All )
      {
        IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter( adapter );
        if ( !settings.Registration )
        {
          settings.Registration = true;
          Applier.Apply( settings );
        }
      }
    }

    private void ClosePanel()
    {
      FormControlPanel fc = ( FormControlPanel )this.TopLevelControl;
      fc.ShowPreviousSubPanel();
    }
    #endregion

    #region event handling
    /// <summary>
    /// The registration topic is opened before the dialog appears.
    /// </summary>
    private void ImageLinkRegister_Click( object sender, EventArgs e )
    {
      if ( sender is ImageLink )
      {
        ImageLink imglnk = ( ImageLink )sender;
        if ( imglnk.Tag != null )
        {
          mHelpTopicLauncher.Open( imglnk.Tag );
        }
      }

      // ShowDialog's result is not checked, so RegisterAllAdapters runs however the dialog was
      // closed.
      using ( FormOnlineRegistration frm = new FormOnlineRegistration() )
      {
        // The page's top-level form becomes the owner of the modal dialog.
        frm.ShowDialog( ( Form )this.TopLevelControl );
      }
      RegisterAllAdapters();
    }

    /// <summary>
    /// Shared by the web-site and latest-driver links; the link's Tag picks which topic the
    /// launcher opens.
    /// </summary>
    private void ImageLinkPath_Click( object sender, EventArgs e )
    {
      if ( sender is ImageLink )
      {
        ImageLink imglnk = ( ImageLink )sender;
        if ( imglnk.Tag != null )
        {
          mHelpTopicLauncher.Open( imglnk.Tag );
        }
      }
    }

    private void ImageLinkBack_Click( object sender, EventArgs e )
    {
      ClosePanel();
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Both the web-site and latest-driver links use ImageLinkPath_Click; the back link is added to
    /// the page itself rather than to PanelTasks. Load and VisibleChanged are connected here.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PanelMatroxAndYou ) );
      this.LabelTitle = new System.Windows.Forms.Label();
      this.PanelTasks = new System.Windows.Forms.Panel();
      this.ImageLinkGoToWebSite = new ImageLink();
      this.ImageLinkGetLatestDriver = new ImageLink();
      this.ImageLinkRegister = new ImageLink();
      this.ImageLinkBack = new ImageLink();
      this.PanelTasks.SuspendLayout();
      this.SuspendLayout();
      // 
      // LabelTitle
      // 
      resources.ApplyResources( this.LabelTitle, "LabelTitle" );
      this.LabelTitle.Name = "LabelTitle";
      // 
      // PanelTasks
      // 
      resources.ApplyResources( this.PanelTasks, "PanelTasks" );
      this.PanelTasks.Controls.Add( this.ImageLinkGoToWebSite );
      this.PanelTasks.Controls.Add( this.ImageLinkGetLatestDriver );
      this.PanelTasks.Controls.Add( this.ImageLinkRegister );
      this.PanelTasks.Name = "PanelTasks";
      this.PanelTasks.TabStop = true;
      // 
      // ImageLinkGoToWebSite
      // 
      this.ImageLinkGoToWebSite.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources( this.ImageLinkGoToWebSite, "ImageLinkGoToWebSite" );
      this.ImageLinkGoToWebSite.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkGoToWebSite.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
      this.ImageLinkGoToWebSite.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkGoToWebSite.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
      this.ImageLinkGoToWebSite.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkGoToWebSite.Name = "ImageLinkGoToWebSite";
      this.ImageLinkGoToWebSite.TabStop = true;
      this.ImageLinkGoToWebSite.Click += new System.EventHandler( this.ImageLinkPath_Click );
      // 
      // ImageLinkGetLatestDriver
      // 
      this.ImageLinkGetLatestDriver.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources( this.ImageLinkGetLatestDriver, "ImageLinkGetLatestDriver" );
      this.ImageLinkGetLatestDriver.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkGetLatestDriver.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
      this.ImageLinkGetLatestDriver.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkGetLatestDriver.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
      this.ImageLinkGetLatestDriver.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkGetLatestDriver.Name = "ImageLinkGetLatestDriver";
      this.ImageLinkGetLatestDriver.TabStop = true;
      this.ImageLinkGetLatestDriver.Click += new System.EventHandler( this.ImageLinkPath_Click );
      // 
      // ImageLinkRegister
      // 
      this.ImageLinkRegister.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources( this.ImageLinkRegister, "ImageLinkRegister" );
      this.ImageLinkRegister.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkRegister.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
      this.ImageLinkRegister.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkRegister.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
      this.ImageLinkRegister.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkRegister.Name = "ImageLinkRegister";
      this.ImageLinkRegister.TabStop = true;
      this.ImageLinkRegister.Click += new System.EventHandler( this.ImageLinkRegister_Click );
      // 
      // ImageLinkBack
      // 
      this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources( this.ImageLinkBack, "ImageLinkBack" );
      this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkBack.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
      this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
      this.ImageLinkBack.Image = Matrox.PowerDesk.UI.Properties.Resources.BackButton;
      this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
      this.ImageLinkBack.Name = "ImageLinkBack";
      this.ImageLinkBack.TabStop = true;
      this.ImageLinkBack.Click += new System.EventHandler( this.ImageLinkBack_Click );
      // 
      // PanelMatroxAndYou
      // 
      this.BackColor = System.Drawing.Color.FromArgb( 160, 184, 248 );
      this.Controls.Add( this.PanelTasks );
      this.Controls.Add( this.ImageLinkBack );
      this.Controls.Add( this.LabelTitle );
      resources.ApplyResources( this, "$this" );
      this.Name = "PanelMatroxAndYou";
      this.VisibleChanged += new System.EventHandler( this.PanelMatroxAndYou_VisibleChanged );
      this.Load += new System.EventHandler( this.PanelMatroxAndYou_Load );
      this.PanelTasks.ResumeLayout( false );
      this.ResumeLayout( false );
    }
    #endregion
  }
}
