/*
 * A page that offers links to the desktop and games/3D quality sub-pages, plus a double-buffered
 * desktop checkbox, for one adapter. The host sets the adapter through InitialDevice. That setter
 * resolves the adapter, its safe display and its settings object, and subscribes to the settings
 * change event. Becoming visible, or a change in the settings, runs InitAllControls to decide
 * which controls show, then UpdateAllControls to load settings into them. Those two methods raise
 * mInternalUpdate, so the checkbox handler does not write back and apply values that came from the
 * settings. Link clicks and Back navigate through the hosting FormControlPanel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
   /// <summary>
   /// Summary description for PanelQualityAndPerformance.
   /// </summary>
   internal class PanelQualityAndPerformance : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components;
      private SolleNix.ImageLink ImageLinkBack;
      private System.Windows.Forms.Panel PanelTasks;
      private SolleNix.ImageLink ImageLinkDesktop;
      private SolleNix.ImageLink ImageLinkGamesAnd3D;
      private System.Windows.Forms.Panel PanelEnableDoubleBufferedDesktop;
      private System.Windows.Forms.CheckBox CheckBoxEnableDoubleBufferedDesktop;

      /// <summary>
      /// The adapter set through InitialDevice. It stays null until the host assigns a device, and
      /// Validate and the settings lookup rely on it being set first.
      /// </summary>
      private IPowerDeskCompatibleAdapter mAdapter;
      /// <summary>
      /// The adapter's safe display, kept so the next InitialDevice assignment can tell whether the
      /// display changed along with the adapter.
      /// </summary>
      private IPowerDeskCompatibleDisplay mSafeDisplay;
      /// <summary>
      /// The settings object for mAdapter. It is replaced only when the adapter or safe display
      /// changes, and it is the source of the AdapterSettingsChanged subscription.
      /// </summary>
      private IPowerDeskCompatibleAdapterSettings mAdapterSettings;
      /// <summary>
      /// True while code is loading control states, so CheckedChanged ignores those programmatic
      /// changes instead of applying them.
      /// </summary>
      private bool mInternalUpdate;
      /// <summary>
      /// Records whether the handler is attached to mAdapterSettings. It makes register and
      /// unregister idempotent, so the handler is never added twice or removed when absent.
      /// </summary>
      private bool mEventsRegistred;
      private ControlDescriptionManager mDescManager;
      private bool mDesktopOptionsSupported;
      private bool m3DOptionsSupported;
      private bool mDoubleBufferingSupported;

      #region constructor and disposer

      public PanelQualityAndPerformance()
      {
         InitializeComponent();
      }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>      
      protected override void Dispose( bool disposing )
      {
         // Unregistering here matters because an event subscription keeps this control reachable
         // from the settings object after disposal.
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
            ((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible();
         }
         base.Dispose( disposing );
      }
      #endregion


      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof (PanelQualityAndPerformance));
         this.ImageLinkBack = new SolleNix.ImageLink();
         this.PanelTasks = new System.Windows.Forms.Panel();
         this.PanelEnableDoubleBufferedDesktop = new System.Windows.Forms.Panel();
         this.CheckBoxEnableDoubleBufferedDesktop = new System.Windows.Forms.CheckBox();
         this.ImageLinkGamesAnd3D = new SolleNix.ImageLink();
         this.ImageLinkDesktop = new SolleNix.ImageLink();
         this.PanelTasks.SuspendLayout();
         this.PanelEnableDoubleBufferedDesktop.SuspendLayout();
         this.SuspendLayout();
         // 
         // ImageLinkBack
         // 
         this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
         resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
         this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
         this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
         this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
         this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
         this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
         this.ImageLinkBack.Name = "ImageLinkBack";
         this.ImageLinkBack.TabStop = true;
         this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
         // 
         // PanelTasks
         // 
         resources.ApplyResources(this.PanelTasks, "PanelTasks");
         this.PanelTasks.Controls.Add(this.PanelEnableDoubleBufferedDesktop);
         this.PanelTasks.Controls.Add(this.ImageLinkGamesAnd3D);
         this.PanelTasks.Controls.Add(this.ImageLinkDesktop);
         this.PanelTasks.Name = "PanelTasks";
         this.PanelTasks.TabStop = true;
         // 
         // PanelEnableDoubleBufferedDesktop
         // 
         this.PanelEnableDoubleBufferedDesktop.Controls.Add(this.CheckBoxEnableDoubleBufferedDesktop);
         resources.ApplyResources(this.PanelEnableDoubleBufferedDesktop, "PanelEnableDoubleBufferedDesktop");
         this.PanelEnableDoubleBufferedDesktop.Name = "PanelEnableDoubleBufferedDesktop";
         this.PanelEnableDoubleBufferedDesktop.TabStop = true;
         // 
         // CheckBoxEnableDoubleBufferedDesktop
         // 
         resources.ApplyResources(this.CheckBoxEnableDoubleBufferedDesktop, "CheckBoxEnableDoubleBufferedDesktop");
         this.CheckBoxEnableDoubleBufferedDesktop.ForeColor = System.Drawing.SystemColors.ControlText;
         this.CheckBoxEnableDoubleBufferedDesktop.Name = "CheckBoxEnableDoubleBufferedDesktop";
         this.CheckBoxEnableDoubleBufferedDesktop.CheckedChanged += new System.EventHandler(this.CheckBoxEnableDoubleBufferedDesktop_CheckedChanged);
         // 
         // ImageLinkGamesAnd3D
         // 
         this.ImageLinkGamesAnd3D.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
         resources.ApplyResources(this.ImageLinkGamesAnd3D, "ImageLinkGamesAnd3D");
         this.ImageLinkGamesAnd3D.ForeColor = System.Drawing.SystemColors.ControlText;
         this.ImageLinkGamesAnd3D.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
         this.ImageLinkGamesAnd3D.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
         this.ImageLinkGamesAnd3D.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
         this.ImageLinkGamesAnd3D.LinkColor = System.Drawing.SystemColors.ControlText;
         this.ImageLinkGamesAnd3D.Name = "ImageLinkGamesAnd3D";
         this.ImageLinkGamesAnd3D.TabStop = true;
         this.ImageLinkGamesAnd3D.Click += new System.EventHandler(this.ImageLinkD3D_Click);
         // 
         // ImageLinkDesktop
         // 
         this.ImageLinkDesktop.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
         resources.ApplyResources(this.ImageLinkDesktop, "ImageLinkDesktop");
         this.ImageLinkDesktop.ForeColor = System.Drawing.SystemColors.ControlText;
         this.ImageLinkDesktop.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
         this.ImageLinkDesktop.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
         this.ImageLinkDesktop.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
         this.ImageLinkDesktop.LinkColor = System.Drawing.SystemColors.ControlText;
         this.ImageLinkDesktop.Name = "ImageLinkDesktop";
         this.ImageLinkDesktop.TabStop = true;
         this.ImageLinkDesktop.Click += new System.EventHandler(this.ImageLinkDesktop_Click);
         // 
         // PanelQualityAndPerformance
         // 
         this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)160), ((System.Byte)184), ((System.Byte)248));
         this.Controls.Add(this.PanelTasks);
         this.Controls.Add(this.ImageLinkBack);
         resources.ApplyResources(this, "$this");
         this.Name = "PanelQualityAndPerformance";
         this.VisibleChanged += new System.EventHandler(this.PanelQualityAndPerformance_VisibleChanged);
         this.Load += new System.EventHandler(this.PanelQualityAndPerformance_Load);
         this.PanelTasks.ResumeLayout(false);
         this.PanelEnableDoubleBufferedDesktop.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      #region IPowerDeskPage
      string IPowerDeskPage.TitleText { get { return StaticManagers.StringManager.GetString( "PanelTitle.QualityAndPerformance" ); } }

      Image mDefaultImage;
      Image IPowerDeskPage.DefaultImage
      {
         get
         {
            // Loads the resource once and caches it, so every later call returns the same image
            // object.
            if (mDefaultImage == null)
            {
               mDefaultImage = Properties.Resources.Performance;
            }
            return mDefaultImage;
         }
      }

      string IPowerDeskPage.DefaultDescriptionText { get { return StaticManagers.StringManager.GetString( "PanelQualityAndPerformance.Description.Default" ); } }

      void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
      {
         // With the flag set, a second call does nothing, so one change does not run the handler
         // twice.
         if( !mEventsRegistred )
         {
            if( mAdapterSettings != null )
            {
               mAdapterSettings.AdapterSettingsChanged += new AdapterSettingsChangeHandler( this.AdapterSettingsChanged );
            }
            mEventsRegistred = true;
         }
      }

      void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
      {
         if( mEventsRegistred )
         {
            if( mAdapterSettings != null )
            {
               // Removing a freshly built delegate works because delegates compare equal when they
               // share a target and method.
               mAdapterSettings.AdapterSettingsChanged -= new AdapterSettingsChangeHandler( this.AdapterSettingsChanged );
            }
            mEventsRegistred = false;
         }
      }
      #endregion

      #region IPageDeviceSpecific
      IDevice IPageDeviceSpecific.InitialDevice
      {
         get { return mAdapter; }
         set
         {
            IAdapter device = value as IAdapter;
            // Rejects anything that is not a compatible adapter, including a value that is not an
            // IAdapter at all, before any field is touched.
            if( !PowerDeskCompatibleAdapter.IsCompatible( device ) )
               throw new ArgumentException( "The type of the device is not compatible with the type intended", "InitialDevice" );

            IAdapter previousAdapter = mAdapter; 
            IPowerDeskCompatibleDisplay previousDisplay = null;
            // On the first assignment mAdapter is null, so previousDisplay stays null. The
            // inequality test then marks the device as changed and the settings object gets
            // created.
            if( mAdapter != null )
            {
               previousDisplay = mSafeDisplay;
            }
            mAdapter = PowerDeskCompatibleAdapter.FromAdapter( device );
            mSafeDisplay = mAdapter.SafeDisplay;
            bool deviceChanged = false;
            // Example: reassigning an adapter that compares equal, with an equal safe display,
            // leaves deviceChanged false and keeps the existing settings object.
            if( !mAdapter.Equals( previousAdapter ) || !mSafeDisplay.Equals( previousDisplay ) )
            {
               deviceChanged = true;
            }

            ((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible();
            // The handler is detached first, so it never stays attached to a settings object that
            // is about to be replaced. The register call after this block attaches it to whichever
            // object is current.
            if( deviceChanged )
            {
               mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter( mAdapter );
            }
            ((IPowerDeskPage) this).RegisterEventsWhenBecomeVisible();

            // A hidden page skips the refresh because VisibleChanged runs the same two calls when
            // it is shown.
            if( this.Visible )
            {
               InitAllControls();
               UpdateAllControls();
            }
         }
      }

      void IPageDeviceSpecific.Refresh()
      {
         // Reassigning the current device reruns the whole setter, re-resolving the adapter and
         // reloading the controls. With no device assigned, nothing happens.
         IDevice adapter = ((IPageDeviceSpecific)this).InitialDevice;
         if( adapter != null )
         {
            ((IPageDeviceSpecific)this).InitialDevice = adapter;
         }
      }

      /// <summary>
      /// Requires InitialDevice to have been set, because mAdapter is dereferenced directly.
      /// </summary>
      bool IPageDeviceSpecific.Validate( out string details )
      {
         bool result = true;
         bool validDevices = true;
         bool atLeastOneSettingAvailable = true;

         details = "";

         if( !mAdapter.Valid )
         {
            result = false;
            validDevices = false;
         }

         // This check runs only for a valid adapter, so at most one of the two reasons is added to
         // details.
         if( mAdapter.Valid && ( !PanelShouldBeDisplayed( mAdapter ) ) )
         {
            result = false;
            atLeastOneSettingAvailable = false;
         }

         //in invalid, we have to analyse if it is a invalid device or no setting available
         if( result == false )
         {
            string message = StaticManagers.StringManager.GetString( "Message.Text.SpecificPageInvalidDetails" );
            details = String.Format( message, ((IPowerDeskPage) this).TitleText );
         }
         // Example: with an invalid adapter, details holds the formatted page message followed by
         // a new line and the device-invalid text.
         if( validDevices == false )
         {
            details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.DeviceInvalid" );
         }
         if( atLeastOneSettingAvailable == false )
         {
            details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.NothingAvailable" );
         }

         return result;
      }

      /// <summary>
      /// Returns true for any compatible adapter because desktopCondition is fixed at true. It
      /// returns false for an incompatible adapter, or when resolving it throws, since the
      /// exception is only logged.
      /// </summary>
      static public bool PanelShouldBeDisplayed( IAdapter adapter )
      {
         bool result = false;
         try
         {
            if( PowerDeskCompatibleAdapter.IsCompatible( adapter ) )
            {
               IPowerDeskCompatibleAdapter pdCompatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter( adapter );
               IPowerDeskCompatibleAdapterSettings pdCompatibleAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter( pdCompatibleAdapter );

               // Every UI style the core knows (Generic, Medical, Aurora) offers both options.
               bool desktopCondition = true;
               bool D3DCondition = true;
               bool doubleBuffering = false; 
               
               if( desktopCondition || D3DCondition || doubleBuffering )
               {
                  result = true;
               }
            }
         }
         catch( Exception e )
         {
            Log.WriteException( e );
         }
         return result;
      }
      #endregion

      #region private methods
      private void ClosePanel()
      {
         // Assumes the page is hosted inside a FormControlPanel. Otherwise the cast throws, or
         // TopLevelControl is null.
         FormControlPanel parent = (FormControlPanel)this.TopLevelControl;
         parent.ShowPreviousSubPanel();
      }
      #endregion

      #region Handlers
      private void PanelQualityAndPerformance_Load(object sender, System.EventArgs e)
      {
         FormControlPanel parent = (FormControlPanel)this.TopLevelControl;
         mDescManager = parent.ControlDescriptionManager;

         string desktopText = StaticManagers.StringManager.GetString( "PanelQualityAndPerformance.Description.Desktop" );
         string D3DText = StaticManagers.StringManager.GetString( "PanelQualityAndPerformance.Description.GamesAnd3D" );
         string doubleBufferingText = StaticManagers.StringManager.GetString( "PanelQualityAndPerformance.Description.DoubleBufferedDesktop" );
         string backText = StaticManagers.StringManager.GetString( "ControlPanel.Description.Back" );
         mDescManager.AddControl( ImageLinkDesktop, desktopText );
         mDescManager.AddControl( ImageLinkGamesAnd3D,  D3DText );
         // The panel and its checkbox are registered with the same text, so both map to the
         // double-buffering description.
         mDescManager.AddControl( PanelEnableDoubleBufferedDesktop, doubleBufferingText );
         mDescManager.AddControl( CheckBoxEnableDoubleBufferedDesktop, doubleBufferingText );
         mDescManager.AddControl( ImageLinkBack,  backText );
      }

      private void PanelQualityAndPerformance_VisibleChanged(object sender, System.EventArgs e)
      {
         if( this.Visible )
         {
            InitAllControls();
            UpdateAllControls();
         }
      }

      private void InitAllControls()
      {
         // Raised before any control changes, and reset after the try, because both catch blocks
         // swallow every exception.
         mInternalUpdate = true;

         try
         {
            // Every UI style the core knows (Generic, Medical, Aurora) offers both options.
            m3DOptionsSupported = true;
            mDesktopOptionsSupported = true;
            mDoubleBufferingSupported = false;
             
            ImageLinkDesktop.Visible = ImageLinkDesktop.Enabled = mDesktopOptionsSupported;
            ImageLinkGamesAnd3D.Visible = ImageLinkGamesAnd3D.Enabled = m3DOptionsSupported;
            // Double buffering is marked unsupported, so its panel is hidden and disabled.
            PanelEnableDoubleBufferedDesktop.Visible = PanelEnableDoubleBufferedDesktop.Enabled = mDoubleBufferingSupported;
         }
         catch ( Matrox.PowerDesk.Escapes.DriverStateInvalidException driverInvalid )
         {
            Log.WriteException( driverInvalid );
         }
         catch( Exception exception )
         {
            Log.WriteException( exception );

            MessageBoxEx.ShowOwnedWithDetails( this, StaticManagers.StringManager.GetString( "Message.Text.Error" ),
                                                     exception.Message,
                                                     StaticManagers.StringManager.GetString( "Message.Caption.Error" ),
                                                     MessageBoxExButtons.OK, MessageBoxIcon.Error );
         }

         mInternalUpdate = false;
      }

      private void UpdateAllControls()
      {
         mInternalUpdate = true;

         try
         {
            // Only a shown panel is synced from the settings. While InitAllControls keeps the
            // panel hidden, the checkbox is left as it is.
            if( PanelEnableDoubleBufferedDesktop.Visible == true )
            {
               // Setting Checked here raises CheckedChanged, and mInternalUpdate stops that
               // handler from applying the value again.
               CheckBoxEnableDoubleBufferedDesktop.Checked = (mAdapterSettings.DoubleBufferedDesktop == DoubleBufferedDesktop.On );
            }
         }
         catch ( Matrox.PowerDesk.Escapes.DriverStateInvalidException driverInvalid )
         {
            Log.WriteException( driverInvalid );
         }
         catch( Exception exception )
         {
            Log.WriteException( exception );

            MessageBoxEx.ShowOwnedWithDetails( this, StaticManagers.StringManager.GetString( "Message.Text.Error" ),
                                                     exception.Message,
                                                     StaticManagers.StringManager.GetString( "Message.Caption.Error" ),
                                                     MessageBoxExButtons.OK, MessageBoxIcon.Error );
         }

         mInternalUpdate = false;
      }

      private void AdapterSettingsChanged( object sender )
      {
         //we need to check our settings when the overlay change them.
         if( sender == null || sender != this )
         {
            InitAllControls();
            UpdateAllControls();
         }
      }

      private void CheckBoxEnableDoubleBufferedDesktop_CheckedChanged(object sender, System.EventArgs e)
      {
         // Only user clicks get through. Loads made by InitAllControls and UpdateAllControls are
         // ignored.
         if( !mInternalUpdate )
         {
            try
            {
               if( CheckBoxEnableDoubleBufferedDesktop.Checked )
               {
                  mAdapterSettings.DoubleBufferedDesktop = DoubleBufferedDesktop.On;
               }
               else
               {
                  mAdapterSettings.DoubleBufferedDesktop = DoubleBufferedDesktop.Off;
               }
               // After applying, UpdateAllControls reloads the checkbox from whatever the settings
               // hold once PromptAndApply returns.
               Applier.PromptAndApply( this, mAdapterSettings );
               UpdateAllControls();
            }
            catch ( Matrox.PowerDesk.Escapes.DriverStateInvalidException driverInvalid )
            {
               Log.WriteException( driverInvalid );
            }

            catch( Exception exception )
            {
               Log.WriteException( exception );

               SolleNix.MessageBoxEx.ShowOwnedWithDetails( this, StaticManagers.StringManager.GetString( "Message.Text.Error" ),
                                                                        exception.Message,
                                                                        StaticManagers.StringManager.GetString( "Message.Caption.Error" ), MessageBoxExButtons.OK, MessageBoxIcon.Error );
            }
         }
      }

      private void ImageLinkDesktop_Click(object sender, System.EventArgs e)
      {
         FormControlPanel parent = (FormControlPanel)this.TopLevelControl;
         // Opens the desktop sub-page through the hosting form, which keeps track of which
         // sub-panel is showing.
         parent.ShowSubPanel( typeof( PanelQualityAndPerformanceForDesktop ) );
      }

      private void ImageLinkD3D_Click(object sender, System.EventArgs e)
      {
         FormControlPanel parent = (FormControlPanel)this.TopLevelControl;
         // The games/3D link opens the application hints page.
         parent.ShowSubPanel( typeof( PanelAppHints ) );
      }
      
      private void ImageLinkBack_Click(object sender, System.EventArgs e)
      {
         ClosePanel();
      }
      #endregion

   }
}
