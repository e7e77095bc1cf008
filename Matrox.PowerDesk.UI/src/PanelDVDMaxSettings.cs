/*
 * Shows and edits the TV video-playback settings of one adapter through the shared IDVDMaxDualHead
 * feature object. When the page is shown or gets a new adapter, InitAllControls caches which
 * attributes are supported or adjustable, UpdateAllControls loads the driver's values into the
 * controls, UpdateLastAppliedSettings takes a snapshot of them, and UpdateApplyButton compares the
 * controls with that snapshot. ApplySettings writes only the attributes that differ from the
 * snapshot, then passes the feature object to Applier.PromptAndApply. mInternalUpdate keeps
 * control events raised by these calls out of the change handler, and DVDMaxChanged handles
 * changes made elsewhere.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.UI;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Properties;
using Matrox.PowerDesk.Features;

using N = System.Windows.Forms;

// ---------------------------------------------------------------
using DVDMax = Matrox.PowerDesk.Features.DVDMax;
using IDVDMaxDualHead = Matrox.PowerDesk.Features.IDVDMaxDualHead;
using DVDMaxSourceAttribute = Matrox.PowerDesk.Features.DVDMaxSourceAttribute;
using DVDMaxDestinationAttribute = Matrox.PowerDesk.Features.DVDMaxDestinationAttribute;
using DVDMaxAspectRatio = Matrox.PowerDesk.Features.DVDMaxAspectRatio;
using DVDMaxPreserveAspectRatioMethod = Matrox.PowerDesk.Features.DVDMaxPreserveAspectRatioMethod;
using DVDMaxSyncMethod = Matrox.PowerDesk.Features.DVDMaxSyncMethod;
using FeatureChangeHandler = Matrox.PowerDesk.Features.FeatureChangeHandler;
// ---------------------------------------------------------------

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Summary description for PanelDVDMax.
	/// </summary>
	internal class PanelDVDMaxSettings : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region [PUBLIC CLASS PROPERTIES]

		string IPowerDeskPage.TitleText
		{ 
			get
			{
				// The title is looked up by key in the shared string table, so it follows the
				// localized resources.
				return StaticManagers.StringManager.GetString( "PanelTitle.DVDMax.Settings" );
			}
		}

		Image IPowerDeskPage.DefaultImage
		{ 
			get
			{
				// The image is read from the executing assembly's resources on the first request
				// and reused after that. If the read gives null, it is tried again on the next
				// get.
				if( mDefaultImage == null )
				{
					mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(
						System.Reflection.Assembly.GetExecutingAssembly(),
						"DVD Settings.png"
						);
				}

				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.Default" );
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// The flag makes registration idempotent, so a second call cannot subscribe
			// DVDMaxChanged twice. The flag is set even when mDVDMaxDH is null. The InitialDevice
			// setter clears it by unregistering first, so a newly fetched feature object does get
			// subscribed.
			if ( !mEventsRegistred )
			{
				if ( mDVDMaxDH != null )
				{
					mDVDMaxDH.DVDMaxChanged += new FeatureChangeHandler( DVDMaxChanged );
				}

				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			// Removal with a fresh delegate works because delegate removal matches on target and
			// method. The flag stops the removal when nothing was added.
			if ( mEventsRegistred )
			{
				if ( mDVDMaxDH != null )
				{
					mDVDMaxDH.DVDMaxChanged -= new FeatureChangeHandler( DVDMaxChanged );
				}

				mEventsRegistred = false;
			}
		}

		object IPageDeviceSpecific.InitialDevice
		{ 
			get
			{
				return mAdapter;
			}
			
			set
			{
				// The value, or null when it is not an IAdapter, is checked before any field
				// changes, so a rejected value leaves the page as it was.
				IAdapter testedValue = value as IAdapter;

				if ( !PowerDeskCompatibleAdapter.IsCompatible( testedValue ) )
				{
					throw new ArgumentException( "The type of the device is not compatible with the type intended", "InitialDevice" );
				}

				IAdapter previouslyInitialAdapter = mAdapter;
				// mAdapter now holds the compatible wrapper built from the value. The comparison
				// below checks that wrapper against what the page held before.
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter( testedValue );

				bool mustRefreshAll = false;
				// Setting an adapter equal to the current one changes nothing. Only a different
				// adapter rebinds the feature object and refreshes the controls.
				if (!mAdapter.Equals(previouslyInitialAdapter))
					mustRefreshAll = true;

				// The handler is detached from the old feature object before mDVDMaxDH is
				// replaced, so it never stays attached to the previous adapter's object.
				if ( mustRefreshAll )
				{
					((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible();

					mDVDMaxSupported = DVDMax.IsSupported( mAdapter );

					if ( mDVDMaxSupported )
					{
						// Each adapter has one feature object, fetched from
						// DVDMaxDualHeadSingleton and subscribed at once.
						mDVDMaxDH = DVDMaxDualHeadSingleton.GetInstance( mAdapter );
						( (IPowerDeskPage) this ).RegisterEventsWhenBecomeVisible();
					}

					// A hidden page defers the refresh to PanelDVDMaxSettings_VisibleChanged,
					// which makes the same four calls. The order matters: capabilities, then
					// values, then the snapshot, then the Apply state, which therefore starts
					// disabled.
					if ( Visible )
					{
						InitAllControls();
						UpdateAllControls();
						UpdateLastAppliedSettings();
						UpdateApplyButton();
					}
				}
			} 
		}

		/// <summary>
		/// Does nothing. This page refreshes itself through VisibleChanged and DVDMaxChanged.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// Returns false when the adapter is invalid or the feature is unsupported. details gets a
		/// header formatted with the page title, then one reason line per failed check. Example: an
		/// invalid adapter gives the header plus "\r\n" and the DeviceInvalid text.
		/// </summary>
		bool IPageDeviceSpecific.Validate( out string details )
		{
			bool isValid = true;
			bool isValidDevice = true;
			bool isValidFeature = true;

			details = "";

			if ( !mAdapter.Valid )
			{
				isValid = isValidDevice = false;
			}

			// The feature check runs only for a valid adapter, so at most one reason line is ever
			// added.
			if ( mAdapter.Valid && !DVDMax.IsSupported( mAdapter ) )
			{
				isValid = isValidFeature = false;
			}

			if ( ! isValid )
			{
				string detailsTemplate = StaticManagers.StringManager.GetString( "Message.Text.SpecificPageInvalidDetails" );

				// The template's placeholder receives this page's TitleText.
				details = string.Format( detailsTemplate, ((IPowerDeskPage) this).TitleText );
			}
			if ( ! isValidDevice )
			{
				details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.DeviceInvalid" );
			}
			if ( ! isValidFeature )
			{
				details += "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.FeatureInvalid" );
			}

			return isValid;
		}

		#endregion

		#region [WINFORM CODE]

		#region [WIN FORM RELATED FIELDS]

		// ---------------------------------------------------------------
		private System.Windows.Forms.GroupBox GroupBoxAdvancedSettings;
		private System.Windows.Forms.CheckBox CheckBoxScaleOnPageFlip;
		private System.Windows.Forms.CheckBox CheckBoxPreserveSourceCropping;

		private System.Windows.Forms.GroupBox GroupBoxAspectRatio;
		private System.Windows.Forms.ComboBox ComboBoxVideoAspectRatio;
		private System.Windows.Forms.Label LabelVideoAspectRatio;
		private System.Windows.Forms.ComboBox ComboBoxTVAspectRatio;
		private System.Windows.Forms.Label LabelTVAspectRatio;
		private System.Windows.Forms.RadioButton RadioButtonPreserveAspectRatio;
		private System.Windows.Forms.RadioButton RadioButtonFullScreen;

		private ImageLink ImageLinkApply;
		private ImageLink ImageLinkCancel;
		private ImageLink ImageLinkOK;
		private System.Windows.Forms.CheckBox CheckBoxReverseFieldOrderTV;
		private System.Windows.Forms.RadioButton RadioButtonPreserveSourceSize;
		// ---------------------------------------------------------------

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region [DVD MAX RELATED FIELDS]

		// ---------------------------------------------------------------
		// LAST APPLIED SETTINGS

		bool mCheckBoxPreserveSourceCroppingChecked = false;
		/// <summary>
		/// These fields, together with mCheckBoxPreserveSourceCroppingChecked above, hold the
		/// control states captured by UpdateLastAppliedSettings. UpdateApplyButton and
		/// ApplySettings compare the live controls against them to find the user's edits.
		/// </summary>
		bool mCheckBoxScaleOnPageFlipChecked = false;
		bool mCheckBoxChangedFieldOrderChecked = false;

		/// <summary>
		/// Indexes follow the mapping in UpdateAllControls: 0 means P43 or Force43, and 1 means
		/// P169 or Force169.
		/// </summary>
		int mComboBoxTVAspectRatioIndex = 0;
		int mComboBoxVideoAspectRatioIndex = 0;

		bool mRadioButtonPreserveAspectRatioSelected = false;
		bool mRadioButtonPreserveFullScreenSelected = false;
		bool mRadioButtonPreserveSourceSizeSelected = false;
		// ---------------------------------------------------------------


		// ---------------------------------------------------------------
		// CAPABILITIES CACHING

		private bool mPreserveCroppingAdjustable = false;
		/// <summary>
		/// Filled from the driver by InitAllControls. The Adjustable flags decide Enabled. The
		/// Supported flags decide Visible and whether a setting takes part in change detection and
		/// applying. All of them stay false until a supported adapter is initialized.
		/// </summary>
		private bool mSyncMethodAdjustable = false;
		private bool mAspectRatioAdjustable = false;
		private bool mPreserveAspectRatioAdjustable = false;
		private bool mChangeFieldOrderAdjustable = false;

		private bool mPreserveCroppingSupported = false;
		private bool mSyncMethodSupported = false;
		private bool mAspectRatioSupported = false;
		private bool mPreserveAspectRatioSupported = false;
		private bool mChangeFieldOrderSupported = false;
		// ---------------------------------------------------------------


		// ---------------------------------------------------------------
		// OTHER FIELDS

		private bool mInternalUpdate = false;

		/// <summary>
		/// Set by the InitialDevice setter. When it is false, UpdateAllControls and ApplySettings
		/// return at once, and InitAllControls only hides the controls.
		/// </summary>
		private bool mDVDMaxSupported = false;

		/// <summary>
		/// True while DVDMaxChanged is subscribed, or after a registration attempt made when
		/// mDVDMaxDH was null.
		/// </summary>
		private bool mEventsRegistred = false;

		/// <summary>
		/// Stays null until a supported adapter is assigned.
		/// </summary>
		private IDVDMaxDualHead mDVDMaxDH = null;

		private IPowerDeskCompatibleAdapter mAdapter = null;

		private Image mDefaultImage = null;

		/// <summary>
		/// Taken from the hosting FormControlPanel in PanelDVDMaxSettings_Load.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
		// ---------------------------------------------------------------

		#endregion

		#region [CONSTRUCTORS AND DESTRUCTORS]

		public PanelDVDMaxSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribing detaches the disposed page from the per-adapter singleton feature
			// object. Otherwise that object's event would keep the page referenced.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}

				((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region [COMPONENT DESIGNER GENERATED CODE]

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelDVDMaxSettings));
			this.GroupBoxAdvancedSettings = new System.Windows.Forms.GroupBox();
			this.CheckBoxReverseFieldOrderTV = new System.Windows.Forms.CheckBox();
			this.CheckBoxScaleOnPageFlip = new System.Windows.Forms.CheckBox();
			this.CheckBoxPreserveSourceCropping = new System.Windows.Forms.CheckBox();
			this.GroupBoxAspectRatio = new System.Windows.Forms.GroupBox();
			this.RadioButtonPreserveSourceSize = new System.Windows.Forms.RadioButton();
			this.ComboBoxVideoAspectRatio = new System.Windows.Forms.ComboBox();
			this.LabelVideoAspectRatio = new System.Windows.Forms.Label();
			this.RadioButtonPreserveAspectRatio = new System.Windows.Forms.RadioButton();
			this.RadioButtonFullScreen = new System.Windows.Forms.RadioButton();
			this.ComboBoxTVAspectRatio = new System.Windows.Forms.ComboBox();
			this.LabelTVAspectRatio = new System.Windows.Forms.Label();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.GroupBoxAdvancedSettings.SuspendLayout();
			this.GroupBoxAspectRatio.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBoxAdvancedSettings
			// 
			this.GroupBoxAdvancedSettings.AccessibleDescription = ((string)(resources.GetObject("GroupBoxAdvancedSettings.AccessibleDescription")));
			this.GroupBoxAdvancedSettings.AccessibleName = ((string)(resources.GetObject("GroupBoxAdvancedSettings.AccessibleName")));
			this.GroupBoxAdvancedSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxAdvancedSettings.Anchor")));
			this.GroupBoxAdvancedSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxAdvancedSettings.BackgroundImage")));
			this.GroupBoxAdvancedSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																								   this.CheckBoxReverseFieldOrderTV,
																								   this.CheckBoxScaleOnPageFlip,
																								   this.CheckBoxPreserveSourceCropping});
			this.GroupBoxAdvancedSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxAdvancedSettings.Dock")));
			this.GroupBoxAdvancedSettings.Enabled = ((bool)(resources.GetObject("GroupBoxAdvancedSettings.Enabled")));
			this.GroupBoxAdvancedSettings.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxAdvancedSettings.Font")));
			this.GroupBoxAdvancedSettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupBoxAdvancedSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxAdvancedSettings.ImeMode")));
			this.GroupBoxAdvancedSettings.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxAdvancedSettings.Location")));
			this.GroupBoxAdvancedSettings.Name = "GroupBoxAdvancedSettings";
			this.GroupBoxAdvancedSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxAdvancedSettings.RightToLeft")));
			this.GroupBoxAdvancedSettings.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxAdvancedSettings.Size")));
			this.GroupBoxAdvancedSettings.TabIndex = ((int)(resources.GetObject("GroupBoxAdvancedSettings.TabIndex")));
			this.GroupBoxAdvancedSettings.TabStop = false;
			this.GroupBoxAdvancedSettings.Text = resources.GetString("GroupBoxAdvancedSettings.Text");
			this.GroupBoxAdvancedSettings.Visible = ((bool)(resources.GetObject("GroupBoxAdvancedSettings.Visible")));
			// 
			// CheckBoxReverseFieldOrderTV
			// 
			this.CheckBoxReverseFieldOrderTV.AccessibleDescription = ((string)(resources.GetObject("CheckBoxReverseFieldOrderTV.AccessibleDescription")));
			this.CheckBoxReverseFieldOrderTV.AccessibleName = ((string)(resources.GetObject("CheckBoxReverseFieldOrderTV.AccessibleName")));
			this.CheckBoxReverseFieldOrderTV.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxReverseFieldOrderTV.Anchor")));
			this.CheckBoxReverseFieldOrderTV.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxReverseFieldOrderTV.Appearance")));
			this.CheckBoxReverseFieldOrderTV.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxReverseFieldOrderTV.BackgroundImage")));
			this.CheckBoxReverseFieldOrderTV.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxReverseFieldOrderTV.CheckAlign")));
			this.CheckBoxReverseFieldOrderTV.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxReverseFieldOrderTV.Dock")));
			this.CheckBoxReverseFieldOrderTV.Enabled = ((bool)(resources.GetObject("CheckBoxReverseFieldOrderTV.Enabled")));
			this.CheckBoxReverseFieldOrderTV.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxReverseFieldOrderTV.FlatStyle")));
			this.CheckBoxReverseFieldOrderTV.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxReverseFieldOrderTV.Font")));
			this.CheckBoxReverseFieldOrderTV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxReverseFieldOrderTV.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxReverseFieldOrderTV.Image")));
			this.CheckBoxReverseFieldOrderTV.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxReverseFieldOrderTV.ImageAlign")));
			this.CheckBoxReverseFieldOrderTV.ImageIndex = ((int)(resources.GetObject("CheckBoxReverseFieldOrderTV.ImageIndex")));
			this.CheckBoxReverseFieldOrderTV.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxReverseFieldOrderTV.ImeMode")));
			this.CheckBoxReverseFieldOrderTV.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxReverseFieldOrderTV.Location")));
			this.CheckBoxReverseFieldOrderTV.Name = "CheckBoxReverseFieldOrderTV";
			this.CheckBoxReverseFieldOrderTV.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxReverseFieldOrderTV.RightToLeft")));
			this.CheckBoxReverseFieldOrderTV.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxReverseFieldOrderTV.Size")));
			this.CheckBoxReverseFieldOrderTV.TabIndex = ((int)(resources.GetObject("CheckBoxReverseFieldOrderTV.TabIndex")));
			this.CheckBoxReverseFieldOrderTV.Text = resources.GetString("CheckBoxReverseFieldOrderTV.Text");
			this.CheckBoxReverseFieldOrderTV.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxReverseFieldOrderTV.TextAlign")));
			this.CheckBoxReverseFieldOrderTV.Visible = ((bool)(resources.GetObject("CheckBoxReverseFieldOrderTV.Visible")));
			this.CheckBoxReverseFieldOrderTV.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// CheckBoxScaleOnPageFlip
			// 
			this.CheckBoxScaleOnPageFlip.AccessibleDescription = ((string)(resources.GetObject("CheckBoxScaleOnPageFlip.AccessibleDescription")));
			this.CheckBoxScaleOnPageFlip.AccessibleName = ((string)(resources.GetObject("CheckBoxScaleOnPageFlip.AccessibleName")));
			this.CheckBoxScaleOnPageFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxScaleOnPageFlip.Anchor")));
			this.CheckBoxScaleOnPageFlip.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxScaleOnPageFlip.Appearance")));
			this.CheckBoxScaleOnPageFlip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxScaleOnPageFlip.BackgroundImage")));
			this.CheckBoxScaleOnPageFlip.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxScaleOnPageFlip.CheckAlign")));
			this.CheckBoxScaleOnPageFlip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxScaleOnPageFlip.Dock")));
			this.CheckBoxScaleOnPageFlip.Enabled = ((bool)(resources.GetObject("CheckBoxScaleOnPageFlip.Enabled")));
			this.CheckBoxScaleOnPageFlip.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxScaleOnPageFlip.FlatStyle")));
			this.CheckBoxScaleOnPageFlip.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxScaleOnPageFlip.Font")));
			this.CheckBoxScaleOnPageFlip.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxScaleOnPageFlip.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxScaleOnPageFlip.Image")));
			this.CheckBoxScaleOnPageFlip.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxScaleOnPageFlip.ImageAlign")));
			this.CheckBoxScaleOnPageFlip.ImageIndex = ((int)(resources.GetObject("CheckBoxScaleOnPageFlip.ImageIndex")));
			this.CheckBoxScaleOnPageFlip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxScaleOnPageFlip.ImeMode")));
			this.CheckBoxScaleOnPageFlip.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxScaleOnPageFlip.Location")));
			this.CheckBoxScaleOnPageFlip.Name = "CheckBoxScaleOnPageFlip";
			this.CheckBoxScaleOnPageFlip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxScaleOnPageFlip.RightToLeft")));
			this.CheckBoxScaleOnPageFlip.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxScaleOnPageFlip.Size")));
			this.CheckBoxScaleOnPageFlip.TabIndex = ((int)(resources.GetObject("CheckBoxScaleOnPageFlip.TabIndex")));
			this.CheckBoxScaleOnPageFlip.Text = resources.GetString("CheckBoxScaleOnPageFlip.Text");
			this.CheckBoxScaleOnPageFlip.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxScaleOnPageFlip.TextAlign")));
			this.CheckBoxScaleOnPageFlip.Visible = ((bool)(resources.GetObject("CheckBoxScaleOnPageFlip.Visible")));
			this.CheckBoxScaleOnPageFlip.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// CheckBoxPreserveSourceCropping
			// 
			this.CheckBoxPreserveSourceCropping.AccessibleDescription = ((string)(resources.GetObject("CheckBoxPreserveSourceCropping.AccessibleDescription")));
			this.CheckBoxPreserveSourceCropping.AccessibleName = ((string)(resources.GetObject("CheckBoxPreserveSourceCropping.AccessibleName")));
			this.CheckBoxPreserveSourceCropping.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxPreserveSourceCropping.Anchor")));
			this.CheckBoxPreserveSourceCropping.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxPreserveSourceCropping.Appearance")));
			this.CheckBoxPreserveSourceCropping.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxPreserveSourceCropping.BackgroundImage")));
			this.CheckBoxPreserveSourceCropping.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreserveSourceCropping.CheckAlign")));
			this.CheckBoxPreserveSourceCropping.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxPreserveSourceCropping.Dock")));
			this.CheckBoxPreserveSourceCropping.Enabled = ((bool)(resources.GetObject("CheckBoxPreserveSourceCropping.Enabled")));
			this.CheckBoxPreserveSourceCropping.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxPreserveSourceCropping.FlatStyle")));
			this.CheckBoxPreserveSourceCropping.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxPreserveSourceCropping.Font")));
			this.CheckBoxPreserveSourceCropping.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxPreserveSourceCropping.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxPreserveSourceCropping.Image")));
			this.CheckBoxPreserveSourceCropping.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreserveSourceCropping.ImageAlign")));
			this.CheckBoxPreserveSourceCropping.ImageIndex = ((int)(resources.GetObject("CheckBoxPreserveSourceCropping.ImageIndex")));
			this.CheckBoxPreserveSourceCropping.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxPreserveSourceCropping.ImeMode")));
			this.CheckBoxPreserveSourceCropping.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxPreserveSourceCropping.Location")));
			this.CheckBoxPreserveSourceCropping.Name = "CheckBoxPreserveSourceCropping";
			this.CheckBoxPreserveSourceCropping.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxPreserveSourceCropping.RightToLeft")));
			this.CheckBoxPreserveSourceCropping.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxPreserveSourceCropping.Size")));
			this.CheckBoxPreserveSourceCropping.TabIndex = ((int)(resources.GetObject("CheckBoxPreserveSourceCropping.TabIndex")));
			this.CheckBoxPreserveSourceCropping.Text = resources.GetString("CheckBoxPreserveSourceCropping.Text");
			this.CheckBoxPreserveSourceCropping.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreserveSourceCropping.TextAlign")));
			this.CheckBoxPreserveSourceCropping.Visible = ((bool)(resources.GetObject("CheckBoxPreserveSourceCropping.Visible")));
			this.CheckBoxPreserveSourceCropping.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// GroupBoxAspectRatio
			// 
			this.GroupBoxAspectRatio.AccessibleDescription = ((string)(resources.GetObject("GroupBoxAspectRatio.AccessibleDescription")));
			this.GroupBoxAspectRatio.AccessibleName = ((string)(resources.GetObject("GroupBoxAspectRatio.AccessibleName")));
			this.GroupBoxAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxAspectRatio.Anchor")));
			this.GroupBoxAspectRatio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxAspectRatio.BackgroundImage")));
			this.GroupBoxAspectRatio.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.RadioButtonPreserveSourceSize,
																							  this.ComboBoxVideoAspectRatio,
																							  this.LabelVideoAspectRatio,
																							  this.RadioButtonPreserveAspectRatio,
																							  this.RadioButtonFullScreen,
																							  this.ComboBoxTVAspectRatio,
																							  this.LabelTVAspectRatio});
			this.GroupBoxAspectRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxAspectRatio.Dock")));
			this.GroupBoxAspectRatio.Enabled = ((bool)(resources.GetObject("GroupBoxAspectRatio.Enabled")));
			this.GroupBoxAspectRatio.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxAspectRatio.Font")));
			this.GroupBoxAspectRatio.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupBoxAspectRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxAspectRatio.ImeMode")));
			this.GroupBoxAspectRatio.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxAspectRatio.Location")));
			this.GroupBoxAspectRatio.Name = "GroupBoxAspectRatio";
			this.GroupBoxAspectRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxAspectRatio.RightToLeft")));
			this.GroupBoxAspectRatio.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxAspectRatio.Size")));
			this.GroupBoxAspectRatio.TabIndex = ((int)(resources.GetObject("GroupBoxAspectRatio.TabIndex")));
			this.GroupBoxAspectRatio.TabStop = false;
			this.GroupBoxAspectRatio.Text = resources.GetString("GroupBoxAspectRatio.Text");
			this.GroupBoxAspectRatio.Visible = ((bool)(resources.GetObject("GroupBoxAspectRatio.Visible")));
			// 
			// RadioButtonPreserveSourceSize
			// 
			this.RadioButtonPreserveSourceSize.AccessibleDescription = ((string)(resources.GetObject("RadioButtonPreserveSourceSize.AccessibleDescription")));
			this.RadioButtonPreserveSourceSize.AccessibleName = ((string)(resources.GetObject("RadioButtonPreserveSourceSize.AccessibleName")));
			this.RadioButtonPreserveSourceSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonPreserveSourceSize.Anchor")));
			this.RadioButtonPreserveSourceSize.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonPreserveSourceSize.Appearance")));
			this.RadioButtonPreserveSourceSize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonPreserveSourceSize.BackgroundImage")));
			this.RadioButtonPreserveSourceSize.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonPreserveSourceSize.CheckAlign")));
			this.RadioButtonPreserveSourceSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonPreserveSourceSize.Dock")));
			this.RadioButtonPreserveSourceSize.Enabled = ((bool)(resources.GetObject("RadioButtonPreserveSourceSize.Enabled")));
			this.RadioButtonPreserveSourceSize.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonPreserveSourceSize.FlatStyle")));
			this.RadioButtonPreserveSourceSize.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonPreserveSourceSize.Font")));
			this.RadioButtonPreserveSourceSize.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonPreserveSourceSize.Image")));
			this.RadioButtonPreserveSourceSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonPreserveSourceSize.ImageAlign")));
			this.RadioButtonPreserveSourceSize.ImageIndex = ((int)(resources.GetObject("RadioButtonPreserveSourceSize.ImageIndex")));
			this.RadioButtonPreserveSourceSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonPreserveSourceSize.ImeMode")));
			this.RadioButtonPreserveSourceSize.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonPreserveSourceSize.Location")));
			this.RadioButtonPreserveSourceSize.Name = "RadioButtonPreserveSourceSize";
			this.RadioButtonPreserveSourceSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonPreserveSourceSize.RightToLeft")));
			this.RadioButtonPreserveSourceSize.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonPreserveSourceSize.Size")));
			this.RadioButtonPreserveSourceSize.TabIndex = ((int)(resources.GetObject("RadioButtonPreserveSourceSize.TabIndex")));
			this.RadioButtonPreserveSourceSize.TabStop = true;
			this.RadioButtonPreserveSourceSize.Text = resources.GetString("RadioButtonPreserveSourceSize.Text");
			this.RadioButtonPreserveSourceSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonPreserveSourceSize.TextAlign")));
			this.RadioButtonPreserveSourceSize.Visible = ((bool)(resources.GetObject("RadioButtonPreserveSourceSize.Visible")));
			this.RadioButtonPreserveSourceSize.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// ComboBoxVideoAspectRatio
			// 
			this.ComboBoxVideoAspectRatio.AccessibleDescription = ((string)(resources.GetObject("ComboBoxVideoAspectRatio.AccessibleDescription")));
			this.ComboBoxVideoAspectRatio.AccessibleName = ((string)(resources.GetObject("ComboBoxVideoAspectRatio.AccessibleName")));
			this.ComboBoxVideoAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxVideoAspectRatio.Anchor")));
			this.ComboBoxVideoAspectRatio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxVideoAspectRatio.BackgroundImage")));
			this.ComboBoxVideoAspectRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxVideoAspectRatio.Dock")));
			this.ComboBoxVideoAspectRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVideoAspectRatio.DropDownWidth = 121;
			this.ComboBoxVideoAspectRatio.Enabled = ((bool)(resources.GetObject("ComboBoxVideoAspectRatio.Enabled")));
			this.ComboBoxVideoAspectRatio.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxVideoAspectRatio.Font")));
			this.ComboBoxVideoAspectRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxVideoAspectRatio.ImeMode")));
			this.ComboBoxVideoAspectRatio.IntegralHeight = ((bool)(resources.GetObject("ComboBoxVideoAspectRatio.IntegralHeight")));
			this.ComboBoxVideoAspectRatio.ItemHeight = ((int)(resources.GetObject("ComboBoxVideoAspectRatio.ItemHeight")));
			this.ComboBoxVideoAspectRatio.Items.AddRange(new object[] {
																		  resources.GetString("ComboBoxVideoAspectRatio.Items.Items"),
																		  resources.GetString("ComboBoxVideoAspectRatio.Items.Items1")});
			this.ComboBoxVideoAspectRatio.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxVideoAspectRatio.Location")));
			this.ComboBoxVideoAspectRatio.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxVideoAspectRatio.MaxDropDownItems")));
			this.ComboBoxVideoAspectRatio.MaxLength = ((int)(resources.GetObject("ComboBoxVideoAspectRatio.MaxLength")));
			this.ComboBoxVideoAspectRatio.Name = "ComboBoxVideoAspectRatio";
			this.ComboBoxVideoAspectRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxVideoAspectRatio.RightToLeft")));
			this.ComboBoxVideoAspectRatio.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxVideoAspectRatio.Size")));
			this.ComboBoxVideoAspectRatio.TabIndex = ((int)(resources.GetObject("ComboBoxVideoAspectRatio.TabIndex")));
			this.ComboBoxVideoAspectRatio.Text = resources.GetString("ComboBoxVideoAspectRatio.Text");
			this.ComboBoxVideoAspectRatio.Visible = ((bool)(resources.GetObject("ComboBoxVideoAspectRatio.Visible")));
			this.ComboBoxVideoAspectRatio.SelectedIndexChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// LabelVideoAspectRatio
			// 
			this.LabelVideoAspectRatio.AccessibleDescription = ((string)(resources.GetObject("LabelVideoAspectRatio.AccessibleDescription")));
			this.LabelVideoAspectRatio.AccessibleName = ((string)(resources.GetObject("LabelVideoAspectRatio.AccessibleName")));
			this.LabelVideoAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelVideoAspectRatio.Anchor")));
			this.LabelVideoAspectRatio.AutoSize = ((bool)(resources.GetObject("LabelVideoAspectRatio.AutoSize")));
			this.LabelVideoAspectRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelVideoAspectRatio.Dock")));
			this.LabelVideoAspectRatio.Enabled = ((bool)(resources.GetObject("LabelVideoAspectRatio.Enabled")));
			this.LabelVideoAspectRatio.Font = ((System.Drawing.Font)(resources.GetObject("LabelVideoAspectRatio.Font")));
			this.LabelVideoAspectRatio.Image = ((System.Drawing.Image)(resources.GetObject("LabelVideoAspectRatio.Image")));
			this.LabelVideoAspectRatio.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelVideoAspectRatio.ImageAlign")));
			this.LabelVideoAspectRatio.ImageIndex = ((int)(resources.GetObject("LabelVideoAspectRatio.ImageIndex")));
			this.LabelVideoAspectRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelVideoAspectRatio.ImeMode")));
			this.LabelVideoAspectRatio.Location = ((System.Drawing.Point)(resources.GetObject("LabelVideoAspectRatio.Location")));
			this.LabelVideoAspectRatio.Name = "LabelVideoAspectRatio";
			this.LabelVideoAspectRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelVideoAspectRatio.RightToLeft")));
			this.LabelVideoAspectRatio.Size = ((System.Drawing.Size)(resources.GetObject("LabelVideoAspectRatio.Size")));
			this.LabelVideoAspectRatio.TabIndex = ((int)(resources.GetObject("LabelVideoAspectRatio.TabIndex")));
			this.LabelVideoAspectRatio.Text = resources.GetString("LabelVideoAspectRatio.Text");
			this.LabelVideoAspectRatio.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelVideoAspectRatio.TextAlign")));
			this.LabelVideoAspectRatio.Visible = ((bool)(resources.GetObject("LabelVideoAspectRatio.Visible")));
			// 
			// RadioButtonPreserveAspectRatio
			// 
			this.RadioButtonPreserveAspectRatio.AccessibleDescription = ((string)(resources.GetObject("RadioButtonPreserveAspectRatio.AccessibleDescription")));
			this.RadioButtonPreserveAspectRatio.AccessibleName = ((string)(resources.GetObject("RadioButtonPreserveAspectRatio.AccessibleName")));
			this.RadioButtonPreserveAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonPreserveAspectRatio.Anchor")));
			this.RadioButtonPreserveAspectRatio.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonPreserveAspectRatio.Appearance")));
			this.RadioButtonPreserveAspectRatio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonPreserveAspectRatio.BackgroundImage")));
			this.RadioButtonPreserveAspectRatio.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonPreserveAspectRatio.CheckAlign")));
			this.RadioButtonPreserveAspectRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonPreserveAspectRatio.Dock")));
			this.RadioButtonPreserveAspectRatio.Enabled = ((bool)(resources.GetObject("RadioButtonPreserveAspectRatio.Enabled")));
			this.RadioButtonPreserveAspectRatio.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonPreserveAspectRatio.FlatStyle")));
			this.RadioButtonPreserveAspectRatio.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonPreserveAspectRatio.Font")));
			this.RadioButtonPreserveAspectRatio.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonPreserveAspectRatio.Image")));
			this.RadioButtonPreserveAspectRatio.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonPreserveAspectRatio.ImageAlign")));
			this.RadioButtonPreserveAspectRatio.ImageIndex = ((int)(resources.GetObject("RadioButtonPreserveAspectRatio.ImageIndex")));
			this.RadioButtonPreserveAspectRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonPreserveAspectRatio.ImeMode")));
			this.RadioButtonPreserveAspectRatio.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonPreserveAspectRatio.Location")));
			this.RadioButtonPreserveAspectRatio.Name = "RadioButtonPreserveAspectRatio";
			this.RadioButtonPreserveAspectRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonPreserveAspectRatio.RightToLeft")));
			this.RadioButtonPreserveAspectRatio.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonPreserveAspectRatio.Size")));
			this.RadioButtonPreserveAspectRatio.TabIndex = ((int)(resources.GetObject("RadioButtonPreserveAspectRatio.TabIndex")));
			this.RadioButtonPreserveAspectRatio.TabStop = true;
			this.RadioButtonPreserveAspectRatio.Text = resources.GetString("RadioButtonPreserveAspectRatio.Text");
			this.RadioButtonPreserveAspectRatio.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonPreserveAspectRatio.TextAlign")));
			this.RadioButtonPreserveAspectRatio.Visible = ((bool)(resources.GetObject("RadioButtonPreserveAspectRatio.Visible")));
			this.RadioButtonPreserveAspectRatio.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// RadioButtonFullScreen
			// 
			this.RadioButtonFullScreen.AccessibleDescription = ((string)(resources.GetObject("RadioButtonFullScreen.AccessibleDescription")));
			this.RadioButtonFullScreen.AccessibleName = ((string)(resources.GetObject("RadioButtonFullScreen.AccessibleName")));
			this.RadioButtonFullScreen.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonFullScreen.Anchor")));
			this.RadioButtonFullScreen.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonFullScreen.Appearance")));
			this.RadioButtonFullScreen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonFullScreen.BackgroundImage")));
			this.RadioButtonFullScreen.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonFullScreen.CheckAlign")));
			this.RadioButtonFullScreen.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonFullScreen.Dock")));
			this.RadioButtonFullScreen.Enabled = ((bool)(resources.GetObject("RadioButtonFullScreen.Enabled")));
			this.RadioButtonFullScreen.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonFullScreen.FlatStyle")));
			this.RadioButtonFullScreen.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonFullScreen.Font")));
			this.RadioButtonFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonFullScreen.Image")));
			this.RadioButtonFullScreen.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonFullScreen.ImageAlign")));
			this.RadioButtonFullScreen.ImageIndex = ((int)(resources.GetObject("RadioButtonFullScreen.ImageIndex")));
			this.RadioButtonFullScreen.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonFullScreen.ImeMode")));
			this.RadioButtonFullScreen.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonFullScreen.Location")));
			this.RadioButtonFullScreen.Name = "RadioButtonFullScreen";
			this.RadioButtonFullScreen.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonFullScreen.RightToLeft")));
			this.RadioButtonFullScreen.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonFullScreen.Size")));
			this.RadioButtonFullScreen.TabIndex = ((int)(resources.GetObject("RadioButtonFullScreen.TabIndex")));
			this.RadioButtonFullScreen.TabStop = true;
			this.RadioButtonFullScreen.Text = resources.GetString("RadioButtonFullScreen.Text");
			this.RadioButtonFullScreen.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonFullScreen.TextAlign")));
			this.RadioButtonFullScreen.Visible = ((bool)(resources.GetObject("RadioButtonFullScreen.Visible")));
			this.RadioButtonFullScreen.CheckedChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// ComboBoxTVAspectRatio
			// 
			this.ComboBoxTVAspectRatio.AccessibleDescription = ((string)(resources.GetObject("ComboBoxTVAspectRatio.AccessibleDescription")));
			this.ComboBoxTVAspectRatio.AccessibleName = ((string)(resources.GetObject("ComboBoxTVAspectRatio.AccessibleName")));
			this.ComboBoxTVAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxTVAspectRatio.Anchor")));
			this.ComboBoxTVAspectRatio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxTVAspectRatio.BackgroundImage")));
			this.ComboBoxTVAspectRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxTVAspectRatio.Dock")));
			this.ComboBoxTVAspectRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxTVAspectRatio.DropDownWidth = 121;
			this.ComboBoxTVAspectRatio.Enabled = ((bool)(resources.GetObject("ComboBoxTVAspectRatio.Enabled")));
			this.ComboBoxTVAspectRatio.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxTVAspectRatio.Font")));
			this.ComboBoxTVAspectRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxTVAspectRatio.ImeMode")));
			this.ComboBoxTVAspectRatio.IntegralHeight = ((bool)(resources.GetObject("ComboBoxTVAspectRatio.IntegralHeight")));
			this.ComboBoxTVAspectRatio.ItemHeight = ((int)(resources.GetObject("ComboBoxTVAspectRatio.ItemHeight")));
			this.ComboBoxTVAspectRatio.Items.AddRange(new object[] {
																	   resources.GetString("ComboBoxTVAspectRatio.Items.Items"),
																	   resources.GetString("ComboBoxTVAspectRatio.Items.Items1")});
			this.ComboBoxTVAspectRatio.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxTVAspectRatio.Location")));
			this.ComboBoxTVAspectRatio.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxTVAspectRatio.MaxDropDownItems")));
			this.ComboBoxTVAspectRatio.MaxLength = ((int)(resources.GetObject("ComboBoxTVAspectRatio.MaxLength")));
			this.ComboBoxTVAspectRatio.Name = "ComboBoxTVAspectRatio";
			this.ComboBoxTVAspectRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxTVAspectRatio.RightToLeft")));
			this.ComboBoxTVAspectRatio.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxTVAspectRatio.Size")));
			this.ComboBoxTVAspectRatio.TabIndex = ((int)(resources.GetObject("ComboBoxTVAspectRatio.TabIndex")));
			this.ComboBoxTVAspectRatio.Text = resources.GetString("ComboBoxTVAspectRatio.Text");
			this.ComboBoxTVAspectRatio.Visible = ((bool)(resources.GetObject("ComboBoxTVAspectRatio.Visible")));
			this.ComboBoxTVAspectRatio.SelectedIndexChanged += new System.EventHandler(this.SettingsControl_Accessed);
			// 
			// LabelTVAspectRatio
			// 
			this.LabelTVAspectRatio.AccessibleDescription = ((string)(resources.GetObject("LabelTVAspectRatio.AccessibleDescription")));
			this.LabelTVAspectRatio.AccessibleName = ((string)(resources.GetObject("LabelTVAspectRatio.AccessibleName")));
			this.LabelTVAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTVAspectRatio.Anchor")));
			this.LabelTVAspectRatio.AutoSize = ((bool)(resources.GetObject("LabelTVAspectRatio.AutoSize")));
			this.LabelTVAspectRatio.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTVAspectRatio.Dock")));
			this.LabelTVAspectRatio.Enabled = ((bool)(resources.GetObject("LabelTVAspectRatio.Enabled")));
			this.LabelTVAspectRatio.Font = ((System.Drawing.Font)(resources.GetObject("LabelTVAspectRatio.Font")));
			this.LabelTVAspectRatio.Image = ((System.Drawing.Image)(resources.GetObject("LabelTVAspectRatio.Image")));
			this.LabelTVAspectRatio.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTVAspectRatio.ImageAlign")));
			this.LabelTVAspectRatio.ImageIndex = ((int)(resources.GetObject("LabelTVAspectRatio.ImageIndex")));
			this.LabelTVAspectRatio.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTVAspectRatio.ImeMode")));
			this.LabelTVAspectRatio.Location = ((System.Drawing.Point)(resources.GetObject("LabelTVAspectRatio.Location")));
			this.LabelTVAspectRatio.Name = "LabelTVAspectRatio";
			this.LabelTVAspectRatio.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTVAspectRatio.RightToLeft")));
			this.LabelTVAspectRatio.Size = ((System.Drawing.Size)(resources.GetObject("LabelTVAspectRatio.Size")));
			this.LabelTVAspectRatio.TabIndex = ((int)(resources.GetObject("LabelTVAspectRatio.TabIndex")));
			this.LabelTVAspectRatio.Text = resources.GetString("LabelTVAspectRatio.Text");
			this.LabelTVAspectRatio.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTVAspectRatio.TextAlign")));
			this.LabelTVAspectRatio.Visible = ((bool)(resources.GetObject("LabelTVAspectRatio.Visible")));
			// 
			// ImageLinkApply
			// 
			this.ImageLinkApply.AccessibleDescription = ((string)(resources.GetObject("ImageLinkApply.AccessibleDescription")));
			this.ImageLinkApply.AccessibleName = ((string)(resources.GetObject("ImageLinkApply.AccessibleName")));
			this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkApply.Anchor")));
			this.ImageLinkApply.AutoScroll = ((bool)(resources.GetObject("ImageLinkApply.AutoScroll")));
			this.ImageLinkApply.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMargin")));
			this.ImageLinkApply.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMinSize")));
			this.ImageLinkApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.BackgroundImage")));
			this.ImageLinkApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkApply.Dock")));
			this.ImageLinkApply.Enabled = ((bool)(resources.GetObject("ImageLinkApply.Enabled")));
			this.ImageLinkApply.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkApply.Font")));
			this.ImageLinkApply.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkApply.HoveringImage")));
			this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkApply.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkApply.Image")));
			this.ImageLinkApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkApply.ImeMode")));
			this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkApply.Location")));
			this.ImageLinkApply.Name = "ImageLinkApply";
			this.ImageLinkApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkApply.RightToLeft")));
			this.ImageLinkApply.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.Size")));
			this.ImageLinkApply.TabIndex = ((int)(resources.GetObject("ImageLinkApply.TabIndex")));
			this.ImageLinkApply.TabStop = true;
			this.ImageLinkApply.Text = resources.GetString("ImageLinkApply.Text");
			this.ImageLinkApply.Visible = ((bool)(resources.GetObject("ImageLinkApply.Visible")));
			this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCancel.AccessibleDescription")));
			this.ImageLinkCancel.AccessibleName = ((string)(resources.GetObject("ImageLinkCancel.AccessibleName")));
			this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCancel.Anchor")));
			this.ImageLinkCancel.AutoScroll = ((bool)(resources.GetObject("ImageLinkCancel.AutoScroll")));
			this.ImageLinkCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMargin")));
			this.ImageLinkCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMinSize")));
			this.ImageLinkCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.BackgroundImage")));
			this.ImageLinkCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCancel.Dock")));
			this.ImageLinkCancel.Enabled = ((bool)(resources.GetObject("ImageLinkCancel.Enabled")));
			this.ImageLinkCancel.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCancel.Font")));
			this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.HoveringImage")));
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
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
			// ImageLinkOK
			// 
			this.ImageLinkOK.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOK.AccessibleDescription")));
			this.ImageLinkOK.AccessibleName = ((string)(resources.GetObject("ImageLinkOK.AccessibleName")));
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
			this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
			this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
			this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
			this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
			this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
			this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
			this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
			this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.HoveringImage")));
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.Image")));
			this.ImageLinkOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOK.ImeMode")));
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOK.Location")));
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOK.RightToLeft")));
			this.ImageLinkOK.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.Size")));
			this.ImageLinkOK.TabIndex = ((int)(resources.GetObject("ImageLinkOK.TabIndex")));
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
			this.ImageLinkOK.Visible = ((bool)(resources.GetObject("ImageLinkOK.Visible")));
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// PanelDVDMaxSettings
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ImageLinkOK,
																		  this.ImageLinkApply,
																		  this.ImageLinkCancel,
																		  this.GroupBoxAdvancedSettings,
																		  this.GroupBoxAspectRatio});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ForeColor = System.Drawing.Color.White;
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelDVDMaxSettings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelDVDMaxSettings_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelDVDMaxSettings_Load);
			this.GroupBoxAdvancedSettings.ResumeLayout(false);
			this.GroupBoxAspectRatio.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		
		#region [EVENT HANLDERS]

		private void PanelDVDMaxSettings_Load(object sender, EventArgs e)
		{
			// The hard cast throws InvalidCastException if the page's top-level control is not a
			// FormControlPanel.
			FormControlPanel parentForm = (FormControlPanel) this.TopLevelControl;
			mDescManager = parentForm.ControlDescriptionManager;

			string descScaleOnPageFlip = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.ScaleOnPageFlip" );
			string descPreserveSourceCropping = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.PreserveSourceCropping" );

			string descVideoAspectRatio = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.VideoAspectRatio" );
			string descTVAspectRatio = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.TVAspectRatio" );
			string descFullScreen = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.FullScreen" );
			string descPreserveAspectRatio = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.PreserveAspectRatio" );
			string descPreserveSourceSize = StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.PreserveSourceSize" );
			string descChangeFieldOrder =  StaticManagers.StringManager.GetString( "PanelDVDMaxSettings.Description.ChangeFieldOrder" );

			string descApply = StaticManagers.StringManager.GetString( "ControlPanel.Description.Apply" );
			string descOK    = StaticManagers.StringManager.GetString( "ControlPanel.Description.OK" );
			string descCancel = StaticManagers.StringManager.GetString( "ControlPanel.Description.Cancel" );

			// Each control is mapped to its help text. A label and its combo share the same text,
			// so pointing at either shows one description.
			mDescManager.AddControl( CheckBoxScaleOnPageFlip, descScaleOnPageFlip ); 
			mDescManager.AddControl( CheckBoxPreserveSourceCropping, descPreserveSourceCropping ); 
			mDescManager.AddControl( CheckBoxReverseFieldOrderTV, descChangeFieldOrder );

			mDescManager.AddControl( this.LabelVideoAspectRatio, descVideoAspectRatio );
			mDescManager.AddControl( this.ComboBoxVideoAspectRatio, descVideoAspectRatio );
			mDescManager.AddControl( this.LabelTVAspectRatio, descTVAspectRatio );
			mDescManager.AddControl( this.ComboBoxTVAspectRatio, descTVAspectRatio );
			mDescManager.AddControl( RadioButtonFullScreen, descFullScreen );
			mDescManager.AddControl( RadioButtonPreserveAspectRatio, descPreserveAspectRatio );
			mDescManager.AddControl( RadioButtonPreserveSourceSize, descPreserveSourceSize );

			mDescManager.AddControl( ImageLinkApply, descApply );
			mDescManager.AddControl( ImageLinkOK, descOK );
			mDescManager.AddControl( ImageLinkCancel, descCancel );
		}
		
		private void PanelDVDMaxSettings_VisibleChanged(object sender, EventArgs e)
		{
			try 
			{
				// Only becoming visible triggers a refresh. Hiding does nothing here.
				if (Visible)
				{
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyButton();
				}
			}
			catch (DriverStateInvalidException exception)
			{
				// DriverStateInvalidException is only logged, with no message shown. The controls
				// stay as far as the refresh got.
				Log.WriteException( exception );
			}
			catch (Exception exception)
			{
				Log.WriteException( exception );

                // Any other failure rechecks whether the adapter still supports the feature. If
                // not, a warning is shown and the page goes back to the previous sub-panel.
                // Otherwise an error box shows the exception message. The same pattern repeats in
                // the update and apply methods.
                if ((mAdapter != null) && (!Matrox.PowerDesk.Features.DVDMax.IsSupported(mAdapter)))
                {
                    MessageBoxEx.ShowOwnedWithDetails(
                        this,
                        StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                        exception.Message,
                        StaticManagers.StringManager.GetString("Message.Caption.Warning"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Warning
                        );


                    ClosePanel();
                }
                else
                {

                    MessageBoxEx.ShowOwnedWithDetails(
                        this,
                        StaticManagers.StringManager.GetString("Message.Text.Error"),
                        exception.Message,
                        StaticManagers.StringManager.GetString("Message.Caption.Error"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Error
                        );
                }
			}
		}

		private void SettingsControl_Accessed(object sender, EventArgs e)
		{
			// Programmatic updates set mInternalUpdate, so only user edits reach this point. A
			// radio switch raises CheckedChanged on both the old and the new button, which only
			// repeats these two recomputations.
			if (!mInternalUpdate)
			{
				UpdateAspectRatioControls();
				UpdateApplyButton();
			}
		}

		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{
			// ApplySettings catches its own exceptions, so this reload still runs after a failed
			// apply. The controls then show what the driver holds, and the new snapshot disables
			// Apply.
			ApplySettings();

			UpdateAllControls();
			UpdateLastAppliedSettings();
			UpdateApplyButton();
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// The page closes even when applying failed, because ApplySettings does not rethrow.
			ApplySettings();
			ClosePanel();
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written. Unapplied edits are dropped, because the next show reloads from
			// the driver.
			ClosePanel();
		}
		#endregion

		#region [UI UPDATE METHODS]

		/// <summary>
		///  Method to initiate all controls
		/// </summary>
		private void InitAllControls()
		{
			// The catch blocks do not rethrow, so the reset at the end also runs after a failure
			// they handle.
			mInternalUpdate = true;

			try 
			{
				// When the feature is unsupported, the capability fields keep their old values.
				// The Visible lines below still hide every control, because each one is combined
				// with mDVDMaxSupported.
				if (mDVDMaxSupported)
				{
					// -----------------------------------------------------------
					// UPDATING CASHED CAPABILITIES
					
					// SUPPORTED CAPABILITIES
					mPreserveCroppingSupported = mDVDMaxDH.SourceAttributes.IsSupported( DVDMaxSourceAttribute.PreserveSourceCropping );
					// Supported decides whether a control is shown, and adjustable decides whether
					// it is enabled, so a supported but fixed attribute appears read-only.
					mSyncMethodSupported = mDVDMaxDH.SourceAttributes.IsSupported( DVDMaxSourceAttribute.SyncMethod );
					mAspectRatioSupported = mDVDMaxDH.DestinationAttributes.IsSupported( DVDMaxDestinationAttribute.AspectRatio );
					mPreserveAspectRatioSupported = mDVDMaxDH.SourceAttributes.IsSupported( DVDMaxSourceAttribute.PreserveAspectRatio );
					mChangeFieldOrderSupported = mDVDMaxDH.SourceAttributes.IsSupported( DVDMaxSourceAttribute.ChangeFieldOrder );

					// ADJUSTABLE CAPABILITIES
					mPreserveCroppingAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable( DVDMaxSourceAttribute.PreserveSourceCropping );
					mSyncMethodAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable( DVDMaxSourceAttribute.SyncMethod );
					mAspectRatioAdjustable = mDVDMaxDH.DestinationAttributes.IsAdjustable( DVDMaxDestinationAttribute.AspectRatio );
					mPreserveAspectRatioAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable( DVDMaxSourceAttribute.PreserveAspectRatio );
					mChangeFieldOrderAdjustable = mDVDMaxDH.SourceAttributes.IsAdjustable( DVDMaxSourceAttribute.ChangeFieldOrder );


					// -----------------------------------------------------------
					// ENABLING CHECK BOXES 
				
					CheckBoxPreserveSourceCropping.Enabled = mPreserveCroppingAdjustable;
					CheckBoxScaleOnPageFlip.Enabled = mSyncMethodAdjustable;
					CheckBoxReverseFieldOrderTV.Enabled = mChangeFieldOrderAdjustable;


					// -----------------------------------------------------------
					// ENABLING CONTROLS 

					ComboBoxTVAspectRatio.Enabled = mAspectRatioAdjustable;

					// The video combo and all three mode radios depend on PreserveAspectRatio
					// because together they encode one DVDMaxPreserveAspectRatioMethod value.
					// UpdateAspectRatioControls later narrows the combos' Enabled further.
					ComboBoxVideoAspectRatio.Enabled = mPreserveAspectRatioAdjustable;
					RadioButtonPreserveAspectRatio.Enabled = mPreserveAspectRatioAdjustable;
					RadioButtonFullScreen.Enabled = mPreserveAspectRatioAdjustable;
					RadioButtonPreserveSourceSize.Enabled = mPreserveAspectRatioAdjustable;
				}


				// -----------------------------------------------------------
				// UPDATING DVD SETTINGS CONTROLS
				// Order is important for linking controls state
				// Enabled controlled by checked state

				CheckBoxPreserveSourceCropping.Visible = mDVDMaxSupported && mPreserveCroppingSupported;

				CheckBoxScaleOnPageFlip.Visible = mDVDMaxSupported && mSyncMethodSupported;

				CheckBoxReverseFieldOrderTV.Visible = mDVDMaxSupported && mChangeFieldOrderSupported;

				ComboBoxTVAspectRatio.Visible = mDVDMaxSupported && mAspectRatioSupported;

				ComboBoxVideoAspectRatio.Visible = mDVDMaxSupported && mPreserveAspectRatioSupported;
				RadioButtonPreserveAspectRatio.Visible = mDVDMaxSupported && mPreserveAspectRatioSupported;
				RadioButtonFullScreen.Visible = mDVDMaxSupported && mPreserveAspectRatioSupported;
				RadioButtonPreserveSourceSize.Visible = mDVDMaxSupported && mPreserveAspectRatioSupported;
			}
			catch (DriverStateInvalidException exception)
			{
				Log.WriteException( exception );
			}
			catch (Exception exception)
			{
				Log.WriteException( exception );

                if ((mAdapter != null) && (!Matrox.PowerDesk.Features.DVDMax.IsSupported(mAdapter)))
                {
                    MessageBoxEx.ShowOwnedWithDetails(
   			            this,
                        StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                        exception.Message,
                        StaticManagers.StringManager.GetString("Message.Caption.Warning"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Warning
					    );


                    ClosePanel();
                }
                else
                {

				    MessageBoxEx.ShowOwnedWithDetails(
   					        this,
					        StaticManagers.StringManager.GetString("Message.Text.Error"),
					        exception.Message,
					        StaticManagers.StringManager.GetString("Message.Caption.Error"),
					        MessageBoxExButtons.OK,
					        MessageBoxIcon.Error
					    );
                }
			}

			mInternalUpdate = false;
		}

		/// <summary>
		///  Method to update all controls
		/// </summary>
		private void UpdateAllControls()
		{
			// Returning early leaves the controls with their old values, but InitAllControls has
			// already hidden them.
			if (!mDVDMaxSupported)
			{
				return;
			}


			mInternalUpdate = true;


			try 
			{
			

				// -----------------------------------------------------------
				// INITIATING DVD SETTINGS
				// Order is important for linking controls state
				// Enabled controlled by checked state


				if ( mPreserveCroppingSupported ) 
				{
					CheckBoxPreserveSourceCropping.Checked = mDVDMaxDH.SourceAttributes.PreserveCropping;
				}


				if ( mSyncMethodSupported ) 
				{
					// The box is checked only for ResampleOnFlip. ApplySettings writes
					// ReplicateOnFlip when the box is unchecked.
					CheckBoxScaleOnPageFlip.Checked = 
						( mDVDMaxDH.SourceAttributes.SyncMethod == DVDMaxSyncMethod.ResampleOnFlip );
				}
			

				if ( mChangeFieldOrderSupported ) 
				{
					CheckBoxReverseFieldOrderTV.Checked = mDVDMaxDH.SourceAttributes.ChangeFieldOrder;
				}


				if ( mAspectRatioSupported ) 
				{
					// Because default shares the P43 case, any value other than P169 shows index
					// 0.
					switch (mDVDMaxDH.DestinationAttributes.AspectRatio)
					{
						default:
						case DVDMaxAspectRatio.P43:
							ComboBoxTVAspectRatio.SelectedIndex = 0;
							break;


						case DVDMaxAspectRatio.P169:
							ComboBoxTVAspectRatio.SelectedIndex = 1;
							break;
					}
				}


				if ( mPreserveAspectRatioSupported )
				{
					// One PreserveAspectRatio value drives both switches. The first sets the video
					// combo: Force169 gives 1, and every other value gives 0. The second picks the
					// radio: FullScreen and SourceSize have their own buttons, and everything else
					// selects the preserve button. Example: Force169 gives index 1 with
					// RadioButtonPreserveAspectRatio checked, while FullScreen gives index 0 with
					// RadioButtonFullScreen checked.
					switch (mDVDMaxDH.SourceAttributes.PreserveAspectRatio)
					{
						default:
						case DVDMaxPreserveAspectRatioMethod.Force43:
							ComboBoxVideoAspectRatio.SelectedIndex = 0;
							break;


						case DVDMaxPreserveAspectRatioMethod.Force169:
							ComboBoxVideoAspectRatio.SelectedIndex = 1;
							break;
					}


					switch (mDVDMaxDH.SourceAttributes.PreserveAspectRatio)
					{
						case DVDMaxPreserveAspectRatioMethod.FullScreen:
							
							RadioButtonFullScreen.Checked = true;
							RadioButtonFullScreen.Focus();
							
							RadioButtonPreserveAspectRatio.Checked = false;
							RadioButtonPreserveSourceSize.Checked = false;
							break;


						case DVDMaxPreserveAspectRatioMethod.SourceSize:
							
							RadioButtonPreserveSourceSize.Checked = true;
							RadioButtonPreserveSourceSize.Focus();
							
							RadioButtonFullScreen.Checked = false;
							RadioButtonPreserveAspectRatio.Checked = false;
							break;


						default:
						case DVDMaxPreserveAspectRatioMethod.ForceAccordingToTV:
							
							RadioButtonPreserveAspectRatio.Checked = true;
							RadioButtonPreserveAspectRatio.Focus();
							
							RadioButtonFullScreen.Checked = false;
							RadioButtonPreserveSourceSize.Checked = false;
							break;
					}
				}
				// This runs last, inside the guarded block. It disables both combos when
				// FullScreen or SourceSize was just checked.
				UpdateAspectRatioControls();
			}
			catch (DriverStateInvalidException exception)
			{
				Log.WriteException( exception );
			}
			catch (Exception exception)
			{
				Log.WriteException( exception );

                if ((mAdapter != null) && (!Matrox.PowerDesk.Features.DVDMax.IsSupported(mAdapter)))
                {
                    MessageBoxEx.ShowOwnedWithDetails(
   			            this,
                        StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                        exception.Message,
                        StaticManagers.StringManager.GetString("Message.Caption.Warning"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Warning
					    );


                    ClosePanel();
                }
                else
                {

				    MessageBoxEx.ShowOwnedWithDetails(
					    this,
					    StaticManagers.StringManager.GetString("Message.Text.Error"),
					    exception.Message,
					    StaticManagers.StringManager.GetString("Message.Caption.Error"),
					    MessageBoxExButtons.OK,
					    MessageBoxIcon.Error
					    );
                }
			}

			mInternalUpdate = false;
		}

		/// <summary>
		///  Method to update aspect ratio controls
		/// </summary>
		private void UpdateAspectRatioControls()
		{
			mInternalUpdate = true;
			// The combos are usable only when adjustable and when the preserve mode is selected.
			// Example: adjustable with FullScreen checked gives a disabled combo. The method
			// resets mInternalUpdate to false instead of restoring it, so a guarded caller must
			// call it last, as UpdateAllControls does.
			ComboBoxTVAspectRatio.Enabled = mAspectRatioAdjustable && !RadioButtonFullScreen.Checked && !RadioButtonPreserveSourceSize.Checked;
			ComboBoxVideoAspectRatio.Enabled = mPreserveAspectRatioAdjustable && !RadioButtonFullScreen.Checked && !RadioButtonPreserveSourceSize.Checked;
			mInternalUpdate = false;
		}

		/// <summary>
		/// Method to enable or disable apply button
		/// </summary>
		private void UpdateApplyButton()
		{
			// The checks stop at the first difference, and only supported settings are compared.
			// Apply is enabled exactly when some supported control differs from the snapshot.
			bool hasChanged = false;

			if (mPreserveCroppingSupported && mCheckBoxPreserveSourceCroppingChecked != CheckBoxPreserveSourceCropping.Checked)
			{
				hasChanged = true;
			}

			if (!hasChanged && mSyncMethodSupported && mCheckBoxScaleOnPageFlipChecked != CheckBoxScaleOnPageFlip.Checked)
			{
				hasChanged = true;
			}

			if (!hasChanged && mChangeFieldOrderSupported && mCheckBoxChangedFieldOrderChecked != CheckBoxReverseFieldOrderTV.Checked)
			{
				hasChanged = true;
			}

			// While FullScreen is selected, the combo indexes are ignored, because ApplySettings
			// does not write them in that mode. Example: changing the TV combo and then choosing
			// FullScreen still enables Apply, but only through the radio difference below.
			if (!RadioButtonFullScreen.Checked)
			{
				if (!hasChanged && mAspectRatioSupported && mComboBoxTVAspectRatioIndex != ComboBoxTVAspectRatio.SelectedIndex)
				{
					hasChanged = true;
				}

				if (!hasChanged && mPreserveAspectRatioSupported && mComboBoxVideoAspectRatioIndex != ComboBoxVideoAspectRatio.SelectedIndex)
				{
					hasChanged = true;
				}
			}

			// Each radio is compared with its own snapshot flag, so any mode switch changes at
			// least two of them.
			if (!hasChanged && mPreserveAspectRatioSupported && mRadioButtonPreserveFullScreenSelected != RadioButtonFullScreen.Checked)
			{
				hasChanged = true;
			}

			if (!hasChanged && mPreserveAspectRatioSupported && mRadioButtonPreserveSourceSizeSelected != RadioButtonPreserveSourceSize.Checked)
			{
				hasChanged = true;
			}

			if (!hasChanged && mPreserveAspectRatioSupported && mRadioButtonPreserveAspectRatioSelected != RadioButtonPreserveAspectRatio.Checked)
			{
				hasChanged = true;
			}


			ImageLinkApply.Enabled = hasChanged;
		}

		/// <summary>
		///  Method to update last applied settings
		/// </summary>
		private void UpdateLastAppliedSettings()
		{
			// The snapshot is read from the controls, not the driver, so it must follow
			// UpdateAllControls to match driver state. Hidden controls are captured too, which is
			// harmless because every comparison is gated by a Supported flag.
			mCheckBoxPreserveSourceCroppingChecked = CheckBoxPreserveSourceCropping.Checked;
			mCheckBoxScaleOnPageFlipChecked = CheckBoxScaleOnPageFlip.Checked;
			mCheckBoxChangedFieldOrderChecked = CheckBoxReverseFieldOrderTV.Checked;

			mComboBoxTVAspectRatioIndex = ComboBoxTVAspectRatio.SelectedIndex;
			mComboBoxVideoAspectRatioIndex = ComboBoxVideoAspectRatio.SelectedIndex;

			mRadioButtonPreserveFullScreenSelected = RadioButtonFullScreen.Checked;
			mRadioButtonPreserveSourceSizeSelected = RadioButtonPreserveSourceSize.Checked;
			mRadioButtonPreserveAspectRatioSelected = RadioButtonPreserveAspectRatio.Checked;
		}

		#endregion

		#region [DO METHODS]

		/// <summary>
		///  Method to apply settings
		/// </summary>
		private void ApplySettings()
		{
			// When the feature is unsupported, nothing is written and PromptAndApply is not
			// called.
			if (!mDVDMaxSupported)
			{
				return;
			}

			try 
			{

				// -----------------------------------------------------------
				// APPLYING NEW DVD MAX SETTINGS

				if (RadioButtonFullScreen.Checked)
				{
					// The mode is written only when it differs from the snapshot. Applying
					// FullScreen when it was already selected writes nothing here.
					if (mPreserveAspectRatioSupported && RadioButtonFullScreen.Checked != mRadioButtonPreserveFullScreenSelected)
					{
						mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.FullScreen;
					}
				}
				else
				{
					if (RadioButtonPreserveSourceSize.Checked)
					{
						if (mPreserveAspectRatioSupported && RadioButtonPreserveSourceSize.Checked != mRadioButtonPreserveSourceSizeSelected)
						{
							mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.SourceSize;
						}
					}
					else
					{
						if ( mAspectRatioSupported )
						{
							// In preserve mode, the TV ratio is written when that mode has just
							// been selected or the TV combo changed. Example: switching from
							// FullScreen to preserve writes the combo's ratio even if its index is
							// unchanged.
							if (mRadioButtonPreserveAspectRatioSelected != RadioButtonPreserveAspectRatio.Checked ||
								ComboBoxTVAspectRatio.SelectedIndex != mComboBoxTVAspectRatioIndex)
							{
								switch (ComboBoxTVAspectRatio.SelectedIndex)
								{
									default:
									case 0:
										mDVDMaxDH.DestinationAttributes.AspectRatio= DVDMaxAspectRatio.P43;
										break;
								
								
									case 1:
										mDVDMaxDH.DestinationAttributes.AspectRatio= DVDMaxAspectRatio.P169;
										break;
								}
							}
						}

						if ( mPreserveAspectRatioSupported )
						{
							// The preserve mode itself is selected by writing Force43 for index 0,
							// or Force169 for any other index. This step is gated on
							// mPreserveAspectRatioSupported, while the TV ratio above is gated on
							// mAspectRatioSupported.
							if (mRadioButtonPreserveAspectRatioSelected != RadioButtonPreserveAspectRatio.Checked ||
								ComboBoxVideoAspectRatio.SelectedIndex != mComboBoxVideoAspectRatioIndex)
							{
								if (ComboBoxVideoAspectRatio.SelectedIndex == 0)
								{
									mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.Force43;
								}
								else
								{
									mDVDMaxDH.SourceAttributes.PreserveAspectRatio = DVDMaxPreserveAspectRatioMethod.Force169;
								}
							}
						}
					}
				}


				// Checked maps to ResampleOnFlip and unchecked to ReplicateOnFlip. The attribute
				// is written only when the box differs from the snapshot.
				if ( mSyncMethodSupported && CheckBoxScaleOnPageFlip.Checked != mCheckBoxScaleOnPageFlipChecked )
				{
					if (CheckBoxScaleOnPageFlip.Checked)
					{
						mDVDMaxDH.SourceAttributes.SyncMethod = DVDMaxSyncMethod.ResampleOnFlip;
					}
					else
					{
						mDVDMaxDH.SourceAttributes.SyncMethod = DVDMaxSyncMethod.ReplicateOnFlip;
					}
				}


				if ( mPreserveCroppingSupported && mCheckBoxPreserveSourceCroppingChecked != CheckBoxPreserveSourceCropping.Checked ) 
				{
					mDVDMaxDH.SourceAttributes.PreserveCropping = CheckBoxPreserveSourceCropping.Checked;
				}


				// Every attribute write happens before Applier.PromptAndApply receives mDVDMaxDH,
				// so it sees all the changed attributes together.
				if ( mChangeFieldOrderSupported && mCheckBoxChangedFieldOrderChecked != CheckBoxReverseFieldOrderTV.Checked ) 
				{
					mDVDMaxDH.SourceAttributes.ChangeFieldOrder = CheckBoxReverseFieldOrderTV.Checked;
				}


				// -----------------------------------------------------------
				// APPLYING SETTINGS

				Applier.PromptAndApply(this, mDVDMaxDH);
			}
			catch (DriverStateInvalidException exception)
			{
				// Only logged. The snapshot stays as it was, so the caller's reload decides what
				// Apply shows.
				Log.WriteException( exception );
			}
			catch (Exception exception)
			{
				Log.WriteException( exception );

                if ((mAdapter != null) && (!Matrox.PowerDesk.Features.DVDMax.IsSupported(mAdapter)))
                {
                    MessageBoxEx.ShowOwnedWithDetails(
   			            this,
                        StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
                        exception.Message,
                        StaticManagers.StringManager.GetString("Message.Caption.Warning"),
                        MessageBoxExButtons.OK, MessageBoxIcon.Warning
					    );


                    ClosePanel();
                }
                else
                {

				    MessageBoxEx.ShowOwnedWithDetails(
					    this,
					    StaticManagers.StringManager.GetString("Message.Text.Error"),
					    exception.Message,
					    StaticManagers.StringManager.GetString("Message.Caption.Error"),
					    MessageBoxExButtons.OK,
					    MessageBoxIcon.Error
					    );
                }
			}
		}

		#endregion

		#region [MISC]

		/// <summary>
		///  Method to close panel
		/// </summary>
		private void ClosePanel()
		{
			// Uses the same cast as PanelDVDMaxSettings_Load. Leaving shows the previous sub-panel
			// rather than closing the window.
			FormControlPanel parentForm = (FormControlPanel) this.TopLevelControl;
			parentForm.ShowPreviousSubPanel();
		}

		private void DVDMaxChanged( object sender, FeatureChanges changes )
		{
			// Notifications whose sender is this page are ignored. Changes reported by any other
			// sender are handled.
			if ( sender != this )
			{
				// A change in support or adjustability closes the page instead of rebuilding it. A
				// plain setting change reloads everything, drops unapplied edits and takes a new
				// snapshot, so Apply ends disabled. Example: IsSupported combined with Setting
				// takes the closing branch.
				if ( (changes & FeatureChanges.IsSupported ) == FeatureChanges.IsSupported || (changes & FeatureChanges.IsAdjustable  ) == FeatureChanges.IsAdjustable )
				{
					ClosePanel();
				}
				else if ( (changes & FeatureChanges.Setting) == FeatureChanges.Setting )
				{
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyButton();
				}
			}
		}

		#endregion

	} // class PanelDVDMaxSettings
}
