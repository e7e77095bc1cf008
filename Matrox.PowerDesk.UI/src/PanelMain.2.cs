/*
 * Builds the control panel's start page as a grid of image tiles, one per settings area, and keeps
 * it in step with the adapter picked in the device view. The hosting form sets the adapter through
 * SelectedDevice. Each time the panel is shown, or the adapter changes while it is shown, three
 * updates run: the multi-display description is rebuilt, each tile's visibility is asked of the
 * panel it opens, and the window title is rewritten. Load tags every tile with the panel type it
 * opens and fills the hosting form's description manager, which those later updates reuse. A click
 * passes the tile's tagged type to the form's ShowSubPanel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.UI.Properties;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Start page of the control panel: one ImageLink tile per settings area, shown or hidden for
	/// the selected adapter, opening that area's panel when clicked. It must be hosted in a
	/// FormControlPanel, because Load, clicks and title updates cast TopLevelControl to that type.
	/// </summary>
	internal class PanelMain : MultiColumnPanel,  IPageDeviceViewManager,  IPageDeviceSpecific, IPowerDeskPage
    {
        #region ControlBuilder
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Thirteen tiles are created and styled in InitializeComponent, and every one is wired to
        /// ImageLinksPanel_Click. Their Visible flags are reset by UpdateAvailableOptions.
        /// </summary>
        private ImageLink ImageLinkMultiDisplaySettings;
        private ImageLink ImageLinkMonitorsAndTVs;
        private ImageLink ImageLinkQualityAndPerformance;
        private ImageLink ImageLinkGrayscaleSettings;
        private ImageLink ImageLinkVideoPlayback;
        private ImageLink ImageLinkDesktopManagement;
        private ImageLink ImageLinkZoom;
        private ImageLink ImageLinkPowerDesk;
        private ImageLink ImageLinkInformation;
        private ImageLink ImageLinkHelp;
        private ImageLink ImageLinkMatroxAndYou;
        private ImageLink ImageLinkTheatreVue;
        private ImageLink ImageLinkWelviRia;

        /// <summary>
        /// Cache for IPowerDeskPage.DefaultImage; it stays null until first requested.
        /// </summary>
        Image mDefaultImage;
        /// <summary>
        /// Set in Load; the description updates assume Load has already run.
        /// </summary>
        ControlDescriptionManager mDescManager;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on the explicit Dispose path. On the finalizer path
            // only the base class cleanup runs.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region IPowerDeskPage
        /// <summary>
        /// The title is read from the string resources on every call, not cached as the image is.
        /// Validate also uses it to format its page message.
        /// </summary>
        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.Main");
            }
        }
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
				// The default image is read from resources once and cached for later calls.
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Default;
				}
				return mDefaultImage;
            }
        }
        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                // Read fresh from the string resources on each access.
                return StaticManagers.StringManager.GetString("PanelMain.Description.Default");
            }
        }
        /// <summary>
        /// This page registers no events, so there is nothing to add or remove on visibility
        /// changes.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }
        #endregion

        #region IPageDeviceSpecific
        /// <summary>
        /// This page never proposes an initial device: the getter returns null and assigned values
        /// are discarded.
        /// </summary>
        IDevice   IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return null;
            }
            set
            {}
        }
        /// <summary>
        /// Nothing is done here. Tile state is rebuilt instead by VisibleChanged and the
        /// SelectedDevice setter.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
        }
        /// <summary>
        /// The page is judged invalid only through the selected adapter. When it is, details holds
        /// the page message, formatted with the page title, followed by the device-invalid line.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            // Both flags start true and become false together, so the result is false exactly when
            // the selected adapter reports itself not Valid.
            bool bPageValid     = true;
            bool bDeviceValid   = true;
            details = "";
            if (!mSelectedAdapter.Valid)
            {
                bPageValid      = false;
                bDeviceValid    = false;
            }

            if (!bPageValid)
            {
                string message = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details = String.Format(message,((IPowerDeskPage)this).TitleText);
            }
            if (!bDeviceValid)
            {
                // The two messages are joined with a CRLF, giving the page message on one line and
                // the device-invalid text on the next.
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }

            return bPageValid;
        }
        #endregion

        #region IPageDeviceViewManager
        /// <summary>
        /// The visible and selectable lists hold the same set, and at most one adapter is selected.
        /// Example: with adapters A and B and B currently stored, the result is visible [A, B],
        /// selectable [A, B], selected [B]; if B has disappeared, selected becomes [A].
        /// </summary>
        bool IPageDeviceViewManager.ConfigureDeviceView(out IDevice[] visibleDeviceItems, out IDevice[] selectableDeviceItems, out IDevice[] selectedDeviceItems)
        {
            ArrayList   visibleDevices      = new ArrayList();
            ArrayList   selectableDevices   = new ArrayList();
            ArrayList   selectedDevices     = new ArrayList();
            bool    bResult = false;
            try
            {

                // Every compatible adapter is shown; no other filter is applied.
                visibleDevices.AddRange(PowerDeskCompatibleAdapter.All);
                // Selectable copies the visible list, so any adapter that is shown can also be
                // picked.
                selectableDevices.AddRange(visibleDevices);

                // Keep the current adapter selected only if it is still in the list; otherwise
                // fall back to the first one. With no adapters, nothing is selected.
                if ( (null != mSelectedAdapter) && (selectableDevices.Contains(mSelectedAdapter)) )
                {
                    selectedDevices.Add(mSelectedAdapter);
                }
                else
                {
                    if (0 != selectableDevices.Count)
                    {
                        selectedDevices.Add(selectableDevices[0]);
                    }
                }
                
                // The result is true only when the whole list building finished without an
                // exception.
                bResult = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller sees only the false
                // result.
                Log.WriteException(ex);
                bResult = false;
            }


            // The out arrays are always assigned, even after an exception, so callers get whatever
            // was collected so far alongside a false result.
            visibleDeviceItems   = (IDevice[])visibleDevices.ToArray(typeof(IDevice));
            selectableDeviceItems= (IDevice[])selectableDevices.ToArray(typeof(IDevice));
            selectedDeviceItems  = (IDevice[])selectedDevices.ToArray(typeof(IDevice));
            return bResult;
        }
        bool    IPageDeviceViewManager.ShowDeviceView
        {
            get
            {
                // The device picker is shown only when more than one compatible adapter exists;
                // with zero or one it stays hidden.
                return (PowerDeskCompatibleAdapter.All.Length>1);
            }
        }
        /// <summary>
        /// This property has only a setter; the page reads its adapter from mSelectedAdapter.
        /// </summary>
        IDevice IPageDeviceViewManager.SelectedDevice
        {
            set
            {
                // A device that is not an IAdapter becomes null here, and the compatibility check
                // below decides whether that throws.
                IAdapter    adapter = value as IAdapter;
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    // The throw comes before the assignment, so a rejected device leaves the
                    // stored adapter unchanged.
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");
                }

                // The stored adapter is the compatible wrapper, not the object passed in. While
                // hidden, only the field changes; VisibleChanged repeats the three updates when
                // the panel is shown.
                mSelectedAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
                if (Visible)
                {
                    // This order matches PanelMain_VisibleChanged. The description for the
                    // multi-display tile is replaced first, then tile visibility, then the window
                    // title.
                    UpdateVariableImagesAndDescriptions();
                    UpdateAvailableOptions();
                    UpdateFormTitle();
                }
            }
        }
        #endregion

        #region PanelMain
        /// <summary>
        /// The constructor only builds and styles the tiles. Their Tags and descriptions are added
        /// in PanelMain_Load, which reads the hosting form.
        /// </summary>
        public PanelMain()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #region InitializeComponent
        /// <summary>
        /// Each tile gets the same link colors, a normal and a hover icon, the shared click handler
        /// and its size and text from the resource file through ApplyResources. Controls are added
        /// in reverse order, and the panel uses the BalanceColumns layout. ResumeLayout(false) ends
        /// the suspension without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMain));
            this.ImageLinkMultiDisplaySettings = new SolleNix.ImageLink();
            this.ImageLinkMonitorsAndTVs = new SolleNix.ImageLink();
            this.ImageLinkQualityAndPerformance = new SolleNix.ImageLink();
            this.ImageLinkGrayscaleSettings = new SolleNix.ImageLink();
            this.ImageLinkVideoPlayback = new SolleNix.ImageLink();
            this.ImageLinkDesktopManagement = new SolleNix.ImageLink();
            this.ImageLinkZoom = new SolleNix.ImageLink();
            this.ImageLinkPowerDesk = new SolleNix.ImageLink();
            this.ImageLinkInformation = new SolleNix.ImageLink();
            this.ImageLinkHelp = new SolleNix.ImageLink();
            this.ImageLinkMatroxAndYou = new SolleNix.ImageLink();
            this.ImageLinkTheatreVue = new SolleNix.ImageLink();
            this.ImageLinkWelviRia = new SolleNix.ImageLink();
            this.SuspendLayout();
            // 
            // ImageLinkMultiDisplaySettings
            // 
            this.ImageLinkMultiDisplaySettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMultiDisplaySettings, "ImageLinkMultiDisplaySettings");
            this.ImageLinkMultiDisplaySettings.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Desktop_use_Icon_Hot));
            this.ImageLinkMultiDisplaySettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplaySettings.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Desktop_Use_Icon));
            this.ImageLinkMultiDisplaySettings.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaySettings.Name = "ImageLinkMultiDisplaySettings";
            this.ImageLinkMultiDisplaySettings.TabStop = true;
            this.ImageLinkMultiDisplaySettings.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkMonitorsAndTVs
            // 
            this.ImageLinkMonitorsAndTVs.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMonitorsAndTVs, "ImageLinkMonitorsAndTVs");
            this.ImageLinkMonitorsAndTVs.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Desktop_Image_Settings_Icon_Hot));
            this.ImageLinkMonitorsAndTVs.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMonitorsAndTVs.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Desktop_Image_Settings_Icon));
            this.ImageLinkMonitorsAndTVs.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMonitorsAndTVs.Name = "ImageLinkMonitorsAndTVs";
            this.ImageLinkMonitorsAndTVs.TabStop = true;
            this.ImageLinkMonitorsAndTVs.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkQualityAndPerformance
            // 
            this.ImageLinkQualityAndPerformance.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkQualityAndPerformance, "ImageLinkQualityAndPerformance");
            this.ImageLinkQualityAndPerformance.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Performance_Icon_hot));
            this.ImageLinkQualityAndPerformance.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkQualityAndPerformance.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Performance_Icon));
            this.ImageLinkQualityAndPerformance.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkQualityAndPerformance.Name = "ImageLinkQualityAndPerformance";
            this.ImageLinkQualityAndPerformance.TabStop = true;
            this.ImageLinkQualityAndPerformance.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkGrayscaleSettings
            // 
            this.ImageLinkGrayscaleSettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkGrayscaleSettings, "ImageLinkGrayscaleSettings");
            this.ImageLinkGrayscaleSettings.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Grayscale_settings_Icon_Hot));
            this.ImageLinkGrayscaleSettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkGrayscaleSettings.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Grayscale_settings_Icon));
            this.ImageLinkGrayscaleSettings.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkGrayscaleSettings.Name = "ImageLinkGrayscaleSettings";
            this.ImageLinkGrayscaleSettings.TabStop = true;
            this.ImageLinkGrayscaleSettings.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkVideoPlayback
            // 
            this.ImageLinkVideoPlayback.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkVideoPlayback, "ImageLinkVideoPlayback");
            this.ImageLinkVideoPlayback.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.DVD_Settings_Icon_Hot));
            this.ImageLinkVideoPlayback.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkVideoPlayback.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.DVD_Settings_Icon));
            this.ImageLinkVideoPlayback.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkVideoPlayback.Name = "ImageLinkVideoPlayback";
            this.ImageLinkVideoPlayback.TabStop = true;
            this.ImageLinkVideoPlayback.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkDesktopManagement
            // 
            this.ImageLinkDesktopManagement.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDesktopManagement, "ImageLinkDesktopManagement");
            this.ImageLinkDesktopManagement.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Desktop_Management_Icon_Hot));
            this.ImageLinkDesktopManagement.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkDesktopManagement.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Desktop_Management_Icon));
            this.ImageLinkDesktopManagement.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDesktopManagement.Name = "ImageLinkDesktopManagement";
            this.ImageLinkDesktopManagement.TabStop = true;
            this.ImageLinkDesktopManagement.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkZoom
            // 
            this.ImageLinkZoom.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkZoom, "ImageLinkZoom");
            this.ImageLinkZoom.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Zoom_Settings_Icon_Hot));
            this.ImageLinkZoom.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkZoom.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Zoom_Settings_Icon));
            this.ImageLinkZoom.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkZoom.Name = "ImageLinkZoom";
            this.ImageLinkZoom.TabStop = true;
            this.ImageLinkZoom.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkPowerDesk
            // 
            this.ImageLinkPowerDesk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkPowerDesk, "ImageLinkPowerDesk");
            this.ImageLinkPowerDesk.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.PDesk_Settings_Icon_Hot));
            this.ImageLinkPowerDesk.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkPowerDesk.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.PDesk_Settings_Icon));
            this.ImageLinkPowerDesk.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPowerDesk.Name = "ImageLinkPowerDesk";
            this.ImageLinkPowerDesk.TabStop = true;
            this.ImageLinkPowerDesk.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkInformation
            // 
            this.ImageLinkInformation.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkInformation, "ImageLinkInformation");
            this.ImageLinkInformation.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Hardware_Info_Icon_Hot));
            this.ImageLinkInformation.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkInformation.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Hardware_Info_Icon));
            this.ImageLinkInformation.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkInformation.Name = "ImageLinkInformation";
            this.ImageLinkInformation.TabStop = true;
            this.ImageLinkInformation.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkHelp
            // 
            this.ImageLinkHelp.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkHelp, "ImageLinkHelp");
            this.ImageLinkHelp.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Documentation_Icon_Hot));
            this.ImageLinkHelp.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkHelp.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Documentation_Icon));
            this.ImageLinkHelp.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHelp.Name = "ImageLinkHelp";
            this.ImageLinkHelp.TabStop = true;
            this.ImageLinkHelp.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkMatroxAndYou
            // 
            this.ImageLinkMatroxAndYou.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMatroxAndYou, "ImageLinkMatroxAndYou");
            this.ImageLinkMatroxAndYou.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Registration_Icon_Hot));
            this.ImageLinkMatroxAndYou.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMatroxAndYou.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.Registration_Icon));
            this.ImageLinkMatroxAndYou.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMatroxAndYou.Name = "ImageLinkMatroxAndYou";
            this.ImageLinkMatroxAndYou.TabStop = true;
            this.ImageLinkMatroxAndYou.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkTheatreVue
            // 
            this.ImageLinkTheatreVue.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkTheatreVue, "ImageLinkTheatreVue");
            this.ImageLinkTheatreVue.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings_Icon_Hot));
            this.ImageLinkTheatreVue.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkTheatreVue.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings_Icon));
            this.ImageLinkTheatreVue.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkTheatreVue.Name = "ImageLinkTheatreVue";
            this.ImageLinkTheatreVue.TabStop = true;
            this.ImageLinkTheatreVue.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // ImageLinkWelviRia
            // 
            this.ImageLinkWelviRia.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkWelviRia, "ImageLinkWelviRia");
            this.ImageLinkWelviRia.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings_Icon_Hot));
            this.ImageLinkWelviRia.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkWelviRia.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings_Icon));
            this.ImageLinkWelviRia.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkWelviRia.Name = "ImageLinkWelviRia";
            this.ImageLinkWelviRia.TabStop = true;
            this.ImageLinkWelviRia.Click += new System.EventHandler(this.ImageLinksPanel_Click);
            // 
            // PanelMain
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.Controls.Add(this.ImageLinkWelviRia);
            this.Controls.Add(this.ImageLinkTheatreVue);
            this.Controls.Add(this.ImageLinkMatroxAndYou);
            this.Controls.Add(this.ImageLinkHelp);
            this.Controls.Add(this.ImageLinkInformation);
            this.Controls.Add(this.ImageLinkPowerDesk);
            this.Controls.Add(this.ImageLinkZoom);
            this.Controls.Add(this.ImageLinkDesktopManagement);
            this.Controls.Add(this.ImageLinkVideoPlayback);
            this.Controls.Add(this.ImageLinkGrayscaleSettings);
            this.Controls.Add(this.ImageLinkQualityAndPerformance);
            this.Controls.Add(this.ImageLinkMonitorsAndTVs);
            this.Controls.Add(this.ImageLinkMultiDisplaySettings);
            this.ItemMargins = new SolleNix.Margins(10, 0, 0, 0);
            this.LayoutStyle = SolleNix.MultiColumnPanelLayoutStyle.BalanceColumns;
            this.Name = "PanelMain";
            this.VisibleChanged += new System.EventHandler(this.PanelMain_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelMain_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region Member Functions

        private void PanelMain_Load(object sender, EventArgs e)
        {
            // Each Tag holds the panel type that ImageLinksPanel_Click passes to ShowSubPanel; a
            // tile without a Type tag does nothing when clicked.
            ImageLinkMultiDisplaySettings.Tag = typeof(PanelMultiDisplaySettings);
            ImageLinkVideoPlayback.Tag = typeof(PanelVideoPlayback);
            ImageLinkZoom.Tag = typeof(PanelZoomAndPixelTouch);
            ImageLinkQualityAndPerformance.Tag = typeof(PanelQualityAndPerformance);
            ImageLinkDesktopManagement.Tag = typeof(PanelDesktopManagement);
            ImageLinkMonitorsAndTVs.Tag = typeof(PanelMonitorAndTVAdjust);
            ImageLinkPowerDesk.Tag = typeof(PanelPowerDesk);
            ImageLinkInformation.Tag = typeof(PanelInformation);
            ImageLinkMatroxAndYou.Tag = typeof(PanelMatroxAndYou);
            ImageLinkHelp.Tag = typeof(PanelHelp);
            
            // Load requires the top-level control to be a FormControlPanel; any other host makes
            // this cast throw, and the description manager below is never set.
            FormControlPanel form = (FormControlPanel)TopLevelControl;
            // The description manager belongs to the hosting form, so the entries added here are
            // owned and displayed by that form.
            mDescManager = form.ControlDescriptionManager;

            // This shared string resource manager is used for all the tile descriptions below.
            ResourceManager rm = StaticManagers.StringManager;

            // These three tags are set after the form cast, so they exist only once a
            // FormControlPanel host has been found.
            ImageLinkGrayscaleSettings.Tag = typeof ( PanelGrayscaleSettingsMed );
            ImageLinkTheatreVue.Tag = typeof  (PanelTheatreVue );
            ImageLinkWelviRia.Tag = typeof ( PanelWelviRia );

            // Twelve tiles get fixed descriptions here. The multi-display tile is left out because
            // its text depends on the adapter style, and UpdateVariableImagesAndDescriptions adds
            // it.
            mDescManager.AddControl(ImageLinkInformation, rm.GetString("MainPanel.Description.GraphicsHardware"),Matrox.PowerDesk.UI.Properties.Resources.Hardware_info); 
            mDescManager.AddControl(ImageLinkHelp,rm.GetString("MainPanel.Description.Help"),Matrox.PowerDesk.UI.Properties.Resources.Documentation);
            mDescManager.AddControl(ImageLinkMonitorsAndTVs,rm.GetString("MainPanel.Description.MonitorAndTVAdjust"),Matrox.PowerDesk.UI.Properties.Resources.Desktop_Image); 
            mDescManager.AddControl(ImageLinkDesktopManagement, rm.GetString("MainPanel.Description.DesktopManagement"), Matrox.PowerDesk.UI.Properties.Resources.Desktop_Management); 
            mDescManager.AddControl(ImageLinkQualityAndPerformance, rm.GetString("MainPanel.Description.QualityAndPerformance"), Matrox.PowerDesk.UI.Properties.Resources.Performance);
            mDescManager.AddControl(ImageLinkZoom,rm.GetString("MainPanel.Description.Zoom"),Matrox.PowerDesk.UI.Properties.Resources.Zoom_Settings);
            mDescManager.AddControl(ImageLinkVideoPlayback,rm.GetString("MainPanel.Description.DVDMaxAndVideo"),Matrox.PowerDesk.UI.Properties.Resources.DVD_Settings);
            mDescManager.AddControl(ImageLinkPowerDesk, rm.GetString("MainPanel.Description.PowerDesk"), Matrox.PowerDesk.UI.Properties.Resources.Pdesk_Settings);
            mDescManager.AddControl(ImageLinkMatroxAndYou,rm.GetString("MainPanel.Description.MatroxAndYou"),Matrox.PowerDesk.UI.Properties.Resources.Registration);
            mDescManager.AddControl(ImageLinkGrayscaleSettings ,rm.GetString("MainPanel.Description.GrayscaleSettings"),  Matrox.PowerDesk.UI.Properties.Resources.Grayscale_Settings );
            mDescManager.AddControl(ImageLinkTheatreVue , rm.GetString("MainPanel.Description.TheatreVue"), Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings );
            // WelviRia reuses the TheatreVue picture, as its tile does in InitializeComponent.
            mDescManager.AddControl(ImageLinkWelviRia , rm.GetString("MainPanel.Description.WelviRia"), Matrox.PowerDesk.UI.Properties.Resources.TheatreVue_Settings ); 
                
        }
        /// <summary>
        /// VisibleChanged fires both when the panel is shown and when it is hidden. Only the show
        /// case refreshes, so a hidden panel keeps its last state.
        /// </summary>
        private void PanelMain_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                UpdateVariableImagesAndDescriptions();
                UpdateAvailableOptions();
                UpdateFormTitle();
            }
        }

        /// <summary>
        /// Only the multi-display tile's description varies with the adapter. Its picture is
        /// Desktop_Use in both branches, and only the text key differs between
        /// MultiDisplaySettingsMed and MultiDisplaySettings.
        /// </summary>
        private void UpdateVariableImagesAndDescriptions()
        {
            ResourceManager rm = StaticManagers.StringManager;

            // An adapter that is missing or not compatible gets the Generic style and the standard
            // multi-display description.
            UIStyle uiStyle = UIStyle.Generic;

            // Compatibility is checked on the stored adapter before its UIStyle is read through
            // the compatible interface.
            if (( PowerDeskCompatibleAdapter.IsCompatible(mSelectedAdapter) )) 
            {
                IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mSelectedAdapter );

                uiStyle = adapter.UIStyle;
            }

            // Medical and Aurora share the Med text. Generic and every other style take the
            // standard text.
            if ( ( uiStyle == UIStyle.Medical ) || ( uiStyle == UIStyle.Aurora ) ) 
            {
                // Deleting before adding keeps exactly one description entry for this tile, since
                // this runs on every show and every adapter change.
                mDescManager.DeleteControl(ImageLinkMultiDisplaySettings); 
                mDescManager.AddControl(ImageLinkMultiDisplaySettings, rm.GetString("MainPanel.Description.MultiDisplaySettingsMed"), Matrox.PowerDesk.UI.Properties.Resources.Desktop_Use ); 
            }
            else
            {
                mDescManager.DeleteControl(ImageLinkMultiDisplaySettings);
                mDescManager.AddControl(ImageLinkMultiDisplaySettings, rm.GetString("MainPanel.Description.MultiDisplaySettings"), Matrox.PowerDesk.UI.Properties.Resources.Desktop_Use );                 
            }
        }
        /// <summary>
        /// Every tile shares this handler. The tile's Tag alone decides which panel opens, so
        /// adding a tile only needs a new Tag and the same event wiring.
        /// </summary>
        private void ImageLinksPanel_Click(object sender, EventArgs e)
        {
            // We check to see if the control is an image link
            if (sender is ImageLink)
            {
                ImageLink linkSource = (ImageLink)sender;
                
                // We check to see if there's a type in the tag
                if ( linkSource.Tag != null && linkSource.Tag is Type )
                {
                    // The host is cast again on each click, so the click also requires a
                    // FormControlPanel as the top-level control.
                    FormControlPanel form = (FormControlPanel)TopLevelControl;
                    // The form receives the panel type rather than an instance, so it decides how
                    // the sub-panel is created and shown.
                    form.ShowSubPanel((Type)linkSource.Tag);
                }
            }
        }
        /// <summary>
        /// The title uses the same Medical/Aurora rule as the description, through
        /// GetPowerDeskNameByAdapter, so the two stay consistent.
        /// </summary>
        private void UpdateFormTitle()
        {
            // Title failures are logged rather than thrown, so the panel still appears even if the
            // form or adapter cannot be read.
            try
            {
                FormControlPanel form = (FormControlPanel)TopLevelControl;
                // With a single adapter the title is the product name alone. With several, the
                // BoardSpecific format receives the name as {0} and the adapter's Description as
                // {1}, so users can tell the cards apart.
                if (PowerDeskCompatibleAdapter.All.Length <= 1) // If there's only one adapter, don't show the adapter description.
				{
					// Example: with one adapter of Medical style, the title is the
					// Application.Title.Med string alone.
					form.Text = GetPowerDeskNameByAdapter(mSelectedAdapter);
				}
                else
                {
                    string message = StaticManagers.StringManager.GetString("Application.Title.BoardSpecific");
                    // Example: with two adapters, the selected adapter's name and Description fill
                    // the BoardSpecific format. Selecting the other card changes only the second
                    // value.
                    form.Text = String.Format(message,GetPowerDeskNameByAdapter(mSelectedAdapter), mSelectedAdapter.Description);
                }
            }
            catch(Exception ex)
            {
                Log.WriteException( ex );
            }
        }
        /// <summary>
        /// The null check keeps the compatibility test from ever seeing a null adapter. Both
        /// UpdateFormTitle branches call this method.
        /// </summary>
        private string GetPowerDeskNameByAdapter(IAdapter adapter)
        {
            // The generic title is the default. Only compatible adapters with the Medical or Aurora
            // style switch to the Med title, and a null adapter keeps the generic one.
            string title = StaticManagers.StringManager.GetString("Application.Title.Generic");

			if (( adapter != null ) && PowerDeskCompatibleAdapter.IsCompatible(adapter ) )
            {
                IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter );
                // UIStyle is read twice from the same wrapper. Any style other than Medical or
                // Aurora keeps the generic title.
                if ( ( pdAdapter.UIStyle== UIStyle.Medical ) || ( pdAdapter.UIStyle== UIStyle.Aurora ) )
				{
					title = StaticManagers.StringManager.GetString("Application.Title.Med");
				}
            }
            return title;
        }
        /// <summary>
        /// Hide or shows sub-page links depending of the adapter support
        /// </summary>
        private void UpdateAvailableOptions()
        {
            // The visibility of each tile depends only on mSelectedAdapter, so a null adapter is
            // passed on to every PanelShouldBeDisplayed as it is.
            try
            {
                // Layout is suspended so the centered column is recomputed once after all thirteen
                // tiles change, not after each one.
                SuspendLayout();
                // Each tile follows the static PanelShouldBeDisplayed of the panel type it opens,
                // so hiding logic stays with that panel.
                ImageLinkMultiDisplaySettings.Visible   = PanelMultiDisplaySettings.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkVideoPlayback.Visible          = PanelVideoPlayback.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkZoom.Visible                   = PanelZoomAndPixelTouch.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkQualityAndPerformance.Visible  = PanelQualityAndPerformance.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkDesktopManagement.Visible      = PanelDesktopManagement.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkMonitorsAndTVs.Visible         = PanelMonitorAndTVAdjust.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkPowerDesk.Visible               = PanelPowerDesk.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkInformation.Visible            = PanelInformation.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkMatroxAndYou.Visible           = PanelMatroxAndYou.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkHelp.Visible                   = PanelHelp.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkGrayscaleSettings.Visible      = PanelGrayscaleSettingsMed.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkTheatreVue.Visible             = PanelTheatreVue.PanelShouldBeDisplayed(mSelectedAdapter);
                ImageLinkWelviRia.Visible                = PanelWelviRia.PanelShouldBeDisplayed(mSelectedAdapter);
            }
            catch (Exception ex)
            {
                // The failure is logged and not rethrown, so a faulty check cannot stop the panel
                // from showing.
                Log.WriteException(ex);
            }
            finally
            {
                // ResumeLayout runs in finally, so layout resumes even when one panel's check
                // throws. Tiles set before the failure keep their new visibility; the rest keep
                // their old one.
                ResumeLayout();
            }
        }
        #endregion;

        #region Member Variables
        /// <summary>
        /// Adapter whose options are shown. It starts as null and is set only through
        /// IPageDeviceViewManager.SelectedDevice.
        /// </summary>
        IAdapter mSelectedAdapter;
        #endregion
    }
}
