/*
 * Settings page that lets the user choose, per attached display, how its desktop is split into
 * cells: a default layout, a custom width by height grid, or an automatic layout.
 * ConfigureDeviceView decides from registry flags which displays are selectable and builds two
 * DisplayLayout objects for each: a working copy that edits go into, and an initial copy used by
 * Reset. The device view's selection points mSelectedDisplay at one working copy. The radio and
 * spinner handlers write into that copy, and UpdateControls redraws every control from it. OK
 * broadcasts change notices around applying every working layout, while Cancel only closes the
 * page.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;

using Matrox.PowerDesk.Win32Wrapper;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Summary description for DesktopDivider.
	/// </summary>
	public class PanelDesktopDivider : System.Windows.Forms.UserControl,
                            IPageDeviceViewManager,
                            IPageDeviceSpecific,
                            IPowerDeskPage
	{
		private System.Windows.Forms.RadioButton RadioDefaultLayout;
		private System.Windows.Forms.RadioButton RadioCustomLayout;
		private System.Windows.Forms.RadioButton RadioAutoLayout;
		private System.Windows.Forms.Label TextWidth;
		private System.Windows.Forms.Label TextHeight;
        private System.Windows.Forms.Label TextDefaultLayout;
        private System.Windows.Forms.Label TextAutoLayout;
		private System.Windows.Forms.Label TextResolution;
		private System.Windows.Forms.Label TextResolutionPerDisplay;
		private SolleNix.ImageLink ImageLinkOk;
		private SolleNix.ImageLink ImageLinkReset;
		private SolleNix.ImageLink ImageLinkCancel;
        private System.Windows.Forms.Label TextGraphicCards;
        private System.Windows.Forms.Label TextResolution1;
        private System.Windows.Forms.Label TextResolution2;
        /// <summary>
        /// Both spinners allow 1 to 32 and are read-only, so values change only through the arrows;
        /// they feed the custom cell width and height.
        /// </summary>
        private NumericUpDown UpDownWidth;
        private NumericUpDown UpDownHeight;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registered by name, so every process that registers the same string gets the same
        /// message id; these are broadcast around applying layouts in ImageLinkOk_Click.
        /// </summary>
        private static readonly uint updateSysInfoMsg = Win32Windows.RegisterWindowMessage("Matrox.UpdateSysInfo");
        private static readonly uint notifyPreConfigChanged = Win32Windows.RegisterWindowMessage("SolvitraPreDiplayChange");
        private static readonly uint notifyPostConfigChanged = Win32Windows.RegisterWindowMessage("SolvitraPostDiplayChange");

        /// <summary>
        /// Read under both the current-user and local-machine hives to decide whether the Auto
        /// option is shown.
        /// </summary>
        private const string sc_sDisplayAutoSettingsPath = @"Software\Matrox\Display Settings\AutoModes";
        /// <summary>
        /// Holds per-adapter visibility values, read only from the local-machine hive in
        /// ConfigureDeviceView.
        /// </summary>
        private const string sc_sDesktopDividerLinkPath = @"Software\Matrox\PowerDesk\Version8\CurrentSettings\DesktopDividerLink";
        
        /// <summary>
        /// Working layouts, one per selectable display and in that order; OK calls Apply on each
        /// entry.
        /// </summary>
        private ArrayList mDisplayLayoutList = new ArrayList();
        /// <summary>
        /// Snapshot taken at configuration time; Reset uses only each entry's AttachedDisplay,
        /// relying on the same index order as mDisplayLayoutList.
        /// </summary>
        private ArrayList mInitialState = new ArrayList();

        /// <summary>
        /// Refers to an entry inside mDisplayLayoutList rather than a copy, so edits made through
        /// it are what OK applies.
        /// </summary>
        private DisplayLayout mSelectedDisplay;
        private Image mDefaultImage = null;
        /// <summary>
        /// Keeps DisplayChanged from being subscribed twice or removed when it was never added.
        /// </summary>
        private bool mEventsRegistered = false;

        private ControlDescriptionManager mDescManager;
        
		public PanelDesktopDivider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            
            // Each radio's Tag holds the layout type it stands for, and RadioButton_Click casts it
            // back, so every radio wired to that handler needs a tag here.
            RadioDefaultLayout.Tag = DisplayLayout.LayoutType.Default;
            RadioCustomLayout.Tag = DisplayLayout.LayoutType.Custom;
            RadioAutoLayout.Tag = DisplayLayout.LayoutType.Auto;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region IPowerDeskPage Members
        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString( "PanelDesktopDivider.Title" );
            }
        }

        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                // The resource image is loaded once and cached for later calls.
                if( mDefaultImage == null )
                {
                    mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Desktop_Management;
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString( "PanelDesktopDivider.Description.Default" );
            }
        }

        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            if( !mEventsRegistered )
            {
                CustomSystemEvents.DisplayChanged += new EventHandler( DisplayChanged );
                mEventsRegistered = true;
            }
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if( mEventsRegistered )
            {
                // Removal works with a new delegate instance because delegates compare equal by
                // target and method.
                CustomSystemEvents.DisplayChanged -= new EventHandler( DisplayChanged );
                mEventsRegistered = false;
            }
        }
        #endregion

        #region IPageDeviceSpecific Members
        IDevice
            IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mSelectedDisplay;
            }
            set
            {
                // A value that is not an attached display is ignored and the selection stays as it
                // was.
                IAttachedDisplay lDevice = value as IAttachedDisplay;

                if( lDevice != null )
                {
                    ( (IPageDeviceViewManager)this ).SelectedDevice = lDevice;
                }
            }
        }

        bool IPageDeviceSpecific.Validate( out string details )
        {
            bool lResult = true;
            details = "";

            // Dereferences mSelectedDisplay, which a successful ConfigureDeviceView has set.
            if( !mSelectedDisplay.AttachedDisplay.Valid )
            {
                lResult = false;
                string lDetailsString = StaticManagers.StringManager.GetString( "Message.Text.SpecificPageInvalidDetails" );
                // The localized format receives this page's title, and the device-invalid line is
                // appended after a CRLF.
                details = String.Format( lDetailsString, ( (IPowerDeskPage)this ).TitleText );
                details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.DeviceInvalid" );
            }
            return lResult;
        }
        #endregion

        #region IPageDeviceViewManager Members
        bool
            IPageDeviceViewManager.ConfigureDeviceView( out IDevice[] visibleDeviceItems,
                                                        out IDevice[] selectableDeviceItems,
                                                        out IDevice[] selectedDeviceItems )
        {
            ArrayList lVisibleDeviceItemsList = new ArrayList();
            ArrayList lSelectableDeviceItemsList = new ArrayList();
            ArrayList lSelectedDeviceItemsList = new ArrayList();

            bool lResult = false;

            try
            {
                // Every attached display is shown in the view; only those that pass the registry
                // check below become selectable.
                lVisibleDeviceItemsList.AddRange( AttachedDisplay.All );

                // Set the visibility of the device in the device view from the registry "DesktopDividerLink\VEN_102B&DEV_XXXX&SUBSYS_XXXXXXXX".
                // If no value is found for the subsystem, use the value for this device ID.
                // Sometimes the sub system ID is 00000000.
                using( RegistryKey lSettings = Registry.LocalMachine.OpenSubKey( sc_sDesktopDividerLinkPath ) )
                {
                    // Lookup order example: an adapter first tries the name built from DeviceId
                    // and CompleteSubSysId. If that value is missing, -1 comes back and the
                    // device-only name is tried with a default of 1. So a display with no stored
                    // value, or with no key at all, is selectable, and only a stored 0 hides it.
                    foreach( IAttachedDisplay lCurrDevice in AttachedDisplay.All )
                    {
                        IAttachedAdapter lAttachedAdapter = lCurrDevice.AttachedAdapter;
                        int lValue = -1;

                        if( lSettings != null )
                        {
                            string sSubKeyName =
                                String.Format( "VEN_102B&DEV_{0}&SUBSYS_{1}",
                                                lAttachedAdapter.DeviceId,
                                                lAttachedAdapter.CompleteSubSysId );

                            // A stored value that is not an integer throws on this cast; the catch
                            // below logs it and the method returns false.
                            lValue = (int)lSettings.GetValue( sSubKeyName, -1 );

                            if( lValue == -1 )
                            {
                                sSubKeyName =
                                    String.Format( "VEN_102B&DEV_{0}",
                                                    lAttachedAdapter.DeviceId );

                                lValue = (int)lSettings.GetValue( sSubKeyName, 1 );
                            }
                        }
                        // Any value but zero, including the -1 left when the key is absent, makes
                        // the display selectable.
                        if( lValue != 0 )
                        {
                            lSelectableDeviceItemsList.Add( lCurrDevice );
                        }
                    }
                }

                if( lSelectableDeviceItemsList.Count > 0 )
                {
                    // The first selectable display starts out selected.
                    lSelectedDeviceItemsList.Add( lSelectableDeviceItemsList[0] );
                }

                // Both lists are rebuilt on every configuration, so unsaved edits from an earlier
                // visit are dropped.
                mDisplayLayoutList.Clear();
                mInitialState.Clear();
                foreach( IAttachedDisplay lCurrDevice in lSelectableDeviceItemsList )
                {
                    mDisplayLayoutList.Add( new DisplayLayout( lCurrDevice ) );

                    // Keep initial state
                    mInitialState.Add( new DisplayLayout( lCurrDevice ) );
                }

                // With no selectable display this index throws; the catch logs it, returns false,
                // and leaves mSelectedDisplay unchanged.
                mSelectedDisplay = (DisplayLayout)mDisplayLayoutList[0];

                lResult = true;
            }
            catch( Exception lException )
            {
                Log.WriteException( lException );
                lResult = false;
            }

            // The arrays are still filled after a failure, from whatever the lists held when the
            // exception was thrown.
            visibleDeviceItems = (IDevice[])lVisibleDeviceItemsList.ToArray( typeof( IDevice ) );
            selectableDeviceItems = (IDevice[])lSelectableDeviceItemsList.ToArray( typeof( IDevice ) );
            selectedDeviceItems = (IDevice[])lSelectedDeviceItemsList.ToArray( typeof( IDevice ) );

            return lResult;
        }

        IDevice
            IPageDeviceViewManager.SelectedDevice
        {
            set
            {
                DisplayLayout lTempDisplay = new DisplayLayout( value as IAttachedDisplay );

                foreach( DisplayLayout lCurrDisplay in mDisplayLayoutList )
                {
                    // Matching uses the display's Equals, so the existing working copy for that
                    // display is picked and its edits are kept.
                    if( ( value as IAttachedDisplay ).Equals( lCurrDisplay.AttachedDisplay ) )
                    {
                        mSelectedDisplay = lCurrDisplay;
                        break;
                    }
                }

                if( mSelectedDisplay == null )
                {
                    throw new ArgumentException( "The type of the device is not compatible with the type intended", "SelectedDevice" );
                }

                UpdateControls();
            }
        }

        bool
            IPageDeviceViewManager.ShowDeviceView
        {
            get
            {
                // The device view is always shown for this page.
                return true;
            }
        }

        #endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelDesktopDivider));
            this.TextGraphicCards = new System.Windows.Forms.Label();
            this.RadioDefaultLayout = new System.Windows.Forms.RadioButton();
            this.RadioCustomLayout = new System.Windows.Forms.RadioButton();
            this.RadioAutoLayout = new System.Windows.Forms.RadioButton();
            this.TextWidth = new System.Windows.Forms.Label();
            this.UpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.UpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.TextHeight = new System.Windows.Forms.Label();
            this.TextDefaultLayout = new System.Windows.Forms.Label();
            this.TextAutoLayout = new System.Windows.Forms.Label();
            this.TextResolution1 = new System.Windows.Forms.Label();
            this.TextResolution2 = new System.Windows.Forms.Label();
            this.TextResolution = new System.Windows.Forms.Label();
            this.TextResolutionPerDisplay = new System.Windows.Forms.Label();
            this.ImageLinkOk = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkReset = new SolleNix.ImageLink();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // TextGraphicCards
            // 
            resources.ApplyResources(this.TextGraphicCards, "TextGraphicCards");
            this.TextGraphicCards.Name = "TextGraphicCards";
            // 
            // RadioDefaultLayout
            // 
            resources.ApplyResources(this.RadioDefaultLayout, "RadioDefaultLayout");
            this.RadioDefaultLayout.Name = "RadioDefaultLayout";
            this.RadioDefaultLayout.Click += new System.EventHandler(this.RadioButton_Click);
            // 
            // RadioCustomLayout
            // 
            resources.ApplyResources(this.RadioCustomLayout, "RadioCustomLayout");
            this.RadioCustomLayout.Name = "RadioCustomLayout";
            this.RadioCustomLayout.Click += new System.EventHandler(this.RadioButton_Click);
            // 
            // RadioAutoLayout
            // 
            resources.ApplyResources(this.RadioAutoLayout, "RadioAutoLayout");
            this.RadioAutoLayout.Name = "RadioAutoLayout";
            this.RadioAutoLayout.Click += new System.EventHandler(this.RadioButton_Click);
            // 
            // TextWidth
            // 
            resources.ApplyResources(this.TextWidth, "TextWidth");
            this.TextWidth.Name = "TextWidth";
            // 
            // UpDownWidth
            // 
            resources.ApplyResources(this.UpDownWidth, "UpDownWidth");
            this.UpDownWidth.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.UpDownWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownWidth.Name = "UpDownWidth";
            this.UpDownWidth.ReadOnly = true;
            this.UpDownWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownWidth.ValueChanged += new System.EventHandler(this.UpDown_ValueChanged);
            // 
            // UpDownHeight
            // 
            resources.ApplyResources(this.UpDownHeight, "UpDownHeight");
            this.UpDownHeight.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.UpDownHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownHeight.Name = "UpDownHeight";
            this.UpDownHeight.ReadOnly = true;
            this.UpDownHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownHeight.ValueChanged += new System.EventHandler(this.UpDown_ValueChanged);
            // 
            // TextHeight
            // 
            resources.ApplyResources(this.TextHeight, "TextHeight");
            this.TextHeight.Name = "TextHeight";
            // 
            // TextDefaultLayout
            // 
            resources.ApplyResources(this.TextDefaultLayout, "TextDefaultLayout");
            this.TextDefaultLayout.Name = "TextDefaultLayout";
            // 
            // TextAutoLayout
            // 
            resources.ApplyResources(this.TextAutoLayout, "TextAutoLayout");
            this.TextAutoLayout.Name = "TextAutoLayout";
            // 
            // TextResolution1
            // 
            resources.ApplyResources(this.TextResolution1, "TextResolution1");
            this.TextResolution1.Name = "TextResolution1";
            // 
            // TextResolution2
            // 
            resources.ApplyResources(this.TextResolution2, "TextResolution2");
            this.TextResolution2.Name = "TextResolution2";
            // 
            // TextResolution
            // 
            this.TextResolution.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.TextResolution, "TextResolution");
            this.TextResolution.Name = "TextResolution";
            // 
            // TextResolutionPerDisplay
            // 
            this.TextResolutionPerDisplay.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.TextResolutionPerDisplay, "TextResolutionPerDisplay");
            this.TextResolutionPerDisplay.Name = "TextResolutionPerDisplay";
            // 
            // ImageLinkOk
            // 
            this.ImageLinkOk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOk, "ImageLinkOk");
            this.ImageLinkOk.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOk.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Name = "ImageLinkOk";
            this.ImageLinkOk.TabStop = true;
            this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
            // 
            // ImageLinkCancel
            // 
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkReset
            // 
            this.ImageLinkReset.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkReset, "ImageLinkReset");
            this.ImageLinkReset.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkReset.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkReset.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkReset.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkReset.Name = "ImageLinkReset";
            this.ImageLinkReset.TabStop = true;
            this.ImageLinkReset.Click += new System.EventHandler(this.ImageLinkReset_Click);
            // 
            // PanelDesktopDivider
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.ImageLinkReset);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.ImageLinkOk);
            this.Controls.Add(this.TextResolutionPerDisplay);
            this.Controls.Add(this.TextResolution);
            this.Controls.Add(this.TextResolution2);
            this.Controls.Add(this.TextResolution1);
            this.Controls.Add(this.TextAutoLayout);
            this.Controls.Add(this.TextDefaultLayout);
            this.Controls.Add(this.UpDownHeight);
            this.Controls.Add(this.TextHeight);
            this.Controls.Add(this.UpDownWidth);
            this.Controls.Add(this.TextWidth);
            this.Controls.Add(this.RadioAutoLayout);
            this.Controls.Add(this.RadioCustomLayout);
            this.Controls.Add(this.RadioDefaultLayout);
            this.Controls.Add(this.TextGraphicCards);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelDesktopDivider";
            this.Load += new System.EventHandler(this.FormDesktopDivider_Load);
            ((System.ComponentModel.ISupportInitialize)(this.UpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHeight)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Runs when the page loads and casts the top-level control to the control-panel form; that
		/// form's description manager shows the text registered here for each control.
		/// </summary>
		private void FormDesktopDivider_Load(object sender, System.EventArgs e)
		{
            FormControlPanel lControlPanel = (FormControlPanel)TopLevelControl;
            mDescManager = lControlPanel.ControlDescriptionManager;

            string lControlName = StaticManagers.StringManager.GetString( "PanelDesktopDivider.Description.DefaultLayout" );
            string lDesc = lControlName;
            mDescManager.AddControl( RadioDefaultLayout, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "PanelDesktopDivider.Description.CustomLayout" );
            lDesc = lControlName;
            mDescManager.AddControl( RadioCustomLayout, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "PanelDesktopDivider.Description.AutoLayout" );
            lDesc = lControlName;
            mDescManager.AddControl( RadioAutoLayout, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "PanelDesktopDivider.Description.Width" );
            lDesc = lControlName;
            mDescManager.AddControl( UpDownWidth, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "PanelDesktopDivider.Description.Height" );
            lDesc = lControlName;
            mDescManager.AddControl( UpDownHeight, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "ControlPanel.Description.OK" );
            lDesc = lControlName;
            mDescManager.AddControl( ImageLinkOk, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "ControlPanel.Description.Reset" );
            lDesc = lControlName;
            mDescManager.AddControl( ImageLinkReset, lDesc );

            lControlName = StaticManagers.StringManager.GetString( "ControlPanel.Description.Cancel" );
            lDesc = lControlName;
            mDescManager.AddControl( ImageLinkCancel, lDesc );

            // With no stored automatic modes, the Auto option and its label are hidden entirely.
            if( IsAutomaticLayoutListEmpty() )
            {
                RadioAutoLayout.Visible = false;
                TextAutoLayout.Visible = false;
            }

            UpdateControls();
		}

        #region Checking whether there's automatic layouts
        /// <summary>
        /// Counts the values under the auto-mode key and checks the local-machine hive only when
        /// the current-user hive has none. For example, 0 user values and 3 machine values gives a
        /// count of 3 and returns false, so Auto stays visible.
        /// </summary>
        private bool IsAutomaticLayoutListEmpty()
        {
            int lCount = 0;

            RegistryKey lAutoSettings = Registry.CurrentUser.OpenSubKey( sc_sDisplayAutoSettingsPath );
            if( lAutoSettings != null )
            {
                lCount += lAutoSettings.ValueCount;
                lAutoSettings.Close();
            }

            if( lCount == 0 )
            {
                lAutoSettings = Registry.LocalMachine.OpenSubKey( sc_sDisplayAutoSettingsPath );
                if( lAutoSettings != null )
                {
                    lCount += lAutoSettings.ValueCount;
                    lAutoSettings.Close();
                }
            }

            return lCount <= 0;
        }
        #endregion
        
		#region Write UI data

		/// <summary>
		/// The single place that writes the UI from mSelectedDisplay, called after every change; it
		/// does nothing until a display is selected.
		/// </summary>
		private void UpdateControls()
		{
			if (mSelectedDisplay == null)
			{
				return;
			}
			string lString;
			lString = string.Format(StaticManagers.StringManager.GetString("PanelDesktopDivider.GraphicsCard"),
				mSelectedDisplay.AttachedDisplay.AttachedAdapter.Description );
			TextGraphicCards.Text = lString;

			// Only the controls belonging to the active layout type are enabled; an unrecognised
			// type is shown as Default.
			switch (mSelectedDisplay.DisplayLayoutType)
			{
				case DisplayLayout.LayoutType.Default:

					RadioDefaultLayout.Checked = true;

					TextDefaultLayout.Enabled = true;

					TextWidth.Enabled = false;
					TextHeight.Enabled = false;
					UpDownWidth.Enabled = false;
					UpDownHeight.Enabled = false;

					TextAutoLayout.Enabled = false;

					break;
				case DisplayLayout.LayoutType.Custom:

					RadioCustomLayout.Checked = true;

					TextDefaultLayout.Enabled = false;

					TextWidth.Enabled = true;
					TextHeight.Enabled = true;
					UpDownWidth.Enabled = true;
					UpDownHeight.Enabled = true;

					TextAutoLayout.Enabled = false;

					break;
				case DisplayLayout.LayoutType.Auto:

					RadioAutoLayout.Checked = true;

					TextDefaultLayout.Enabled = false;

					TextWidth.Enabled = false;
					TextHeight.Enabled = false;
					UpDownWidth.Enabled = false;
					UpDownHeight.Enabled = false;
				
					TextAutoLayout.Enabled = true;

					break;
				default:

					RadioDefaultLayout.Checked = true;

					TextDefaultLayout.Enabled = true;

					TextWidth.Enabled = false;
					TextHeight.Enabled = false;
					UpDownWidth.Enabled = false;
					UpDownHeight.Enabled = false;

					TextAutoLayout.Enabled = false;

					break;
			}

			lString = string.Format(StaticManagers.StringManager.GetString("PanelDesktopDivider.WidthHeight"),
				mSelectedDisplay.DefaultCellWidth, mSelectedDisplay.DefaultCellHeight);
			TextDefaultLayout.Text = lString;

			lString = string.Format(StaticManagers.StringManager.GetString("PanelDesktopDivider.WidthHeight"),
				mSelectedDisplay.AutoCellWidth, mSelectedDisplay.AutoCellHeight);
			TextAutoLayout.Text = lString;

			// Setting Value raises UpDown_ValueChanged, which writes the same value back and calls
			// UpdateControls again. The inner pass assigns equal values, which raise no event, so
			// the recursion ends. The layout's custom sizes must lie between 1 and 32, or the
			// Value setter throws.
			UpDownWidth.Value = mSelectedDisplay.CustomCellWidth;
			UpDownHeight.Value = mSelectedDisplay.CustomCellHeight;

			lString = string.Format(StaticManagers.StringManager.GetString("ModeFormat.WidthHeight"),
				mSelectedDisplay.DisplayWidthResolution, mSelectedDisplay.DisplayHeightResolution);
			TextResolution.Text = lString;

			// Shows the pixel size of one cell as computed by the layout for the selected display.
			lString = string.Format(StaticManagers.StringManager.GetString("ModeFormat.WidthHeight"),
				mSelectedDisplay.CellWidthInPixel, mSelectedDisplay.CellHeightInPixel);
			TextResolutionPerDisplay.Text = lString;

		}
		#endregion

        /// <summary>
        /// Order matters: a blocking broadcast of the pre-change message with a 100 ms per-window
        /// timeout, then Apply on every working layout rather than only the selected one, then an
        /// asynchronous post of the update message, then a blocking post-change broadcast before
        /// closing.
        /// </summary>
        private void ImageLinkOk_Click( object sender, System.EventArgs e )
        {
            Win32Windows.SendMessageTimeout( Win32Windows.HWND_BROADCAST, notifyPreConfigChanged, 0, IntPtr.Zero, 0, 100, IntPtr.Zero );
            foreach( DisplayLayout lCurrDisplay in mDisplayLayoutList )
            {
                lCurrDisplay.Apply();
            }

            // Notify other component to change their settings in display settings
            Win32Windows.PostMessage( Win32Windows.HWND_BROADCAST, updateSysInfoMsg, 0, IntPtr.Zero );
            Win32Windows.SendMessageTimeout( Win32Windows.HWND_BROADCAST, notifyPostConfigChanged, 0, IntPtr.Zero, 0, 100, IntPtr.Zero );
            ClosePanel();
        }

        private void ImageLinkReset_Click( object sender, System.EventArgs e )
        {
            // The position is kept because the list is refilled with new objects, so the old
            // reference will no longer be found in it.
            int lIndex = mDisplayLayoutList.IndexOf( mSelectedDisplay );

            mDisplayLayoutList.Clear();
            foreach( DisplayLayout lCurrDisplay in mInitialState )
            {
                // Fresh layouts are built from each display instead of reusing the snapshot
                // objects, so later edits never alter mInitialState and Reset can be repeated.
                mDisplayLayoutList.Add( new DisplayLayout( lCurrDisplay.AttachedDisplay ) );
            }

            mSelectedDisplay = mDisplayLayoutList[lIndex] as DisplayLayout;

            UpdateControls();
        }

        private void ImageLinkCancel_Click( object sender, System.EventArgs e )
        {
            ClosePanel();
        }

		private void ListDisplays_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Shared by all three radios; the tag set in the constructor supplies the new layout type,
		/// and clicks made before any display is selected change nothing.
		/// </summary>
		private void RadioButton_Click(object sender, System.EventArgs e)
		{	
			RadioButton lCurrRadio = sender as RadioButton;

			if (mSelectedDisplay != null)
			{
				lCurrRadio.Checked = true;

				mSelectedDisplay.DisplayLayoutType = (DisplayLayout.LayoutType)lCurrRadio.Tag;

				UpdateControls();
			}
		}

		private void UpDown_ValueChanged(object sender, System.EventArgs e)
		{
			NumericUpDown lCurrCtrl = sender as NumericUpDown;

			if (mSelectedDisplay != null)
			{
				// Dispatch is on the control Name set in InitializeComponent, so those names and
				// these case labels must stay the same.
				switch (lCurrCtrl.Name)
				{
					case "UpDownWidth":

						mSelectedDisplay.CustomCellWidth = (int)lCurrCtrl.Value;
						break;

					case "UpDownHeight":

						mSelectedDisplay.CustomCellHeight = (int)lCurrCtrl.Value;
						break;

				}

				UpdateControls();
			}				
		}

        /// <summary>
        /// Clears the working layouts and returns to the previous sub-panel; the next
        /// ConfigureDeviceView rebuilds them.
        /// </summary>
        private void ClosePanel()
        {
            mDisplayLayoutList.Clear();

            FormControlPanel lControlPanel = (FormControlPanel)TopLevelControl;
            lControlPanel.ShowPreviousSubPanel();
        }

        #region Capture system events
        /// <summary>
        /// Subscribed only while the page is visible; it redraws from the current layout object
        /// without rebuilding it.
        /// </summary>
        private void DisplayChanged( object sender, EventArgs e )
        {
            UpdateControls();
        }
        #endregion
    }
}
