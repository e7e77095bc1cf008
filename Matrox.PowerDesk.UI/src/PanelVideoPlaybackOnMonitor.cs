/*
 * Provides a settings page for the video adjustments (brightness, contrast, hue, saturation,
 * gamma, anti-flicker and black and white) that the current adapter exposes under the
 * VideoOnMonitor category, and applies each change to the device as soon as the user makes it.
 * Each track bar or check box keeps its IProcAmp in Tag. Becoming visible runs, in this order:
 * open an overlay window, load the controls, snapshot the current values, then refresh labels and
 * links. Reset and Cancel write the snapshot back, and the factory link writes the defaults. A
 * shared flag stops control events from firing back into the device while the page itself sets
 * control values.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using SolleNix;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Hosted inside a FormControlPanel, which supplies the description manager and the sub-panel
	/// navigation; the page works on a single adapter, given through
	/// IPageDeviceSpecific.InitialDevice.
	/// </summary>
	internal class PanelVideoPlaybackOnMonitor : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		// <summary>
		// Required designer variable.
		// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Each adjustable setting has its own sub-panel of PanelProcAmps holding a name label, a
		/// value label and a track bar; black and white has only a check box. A sub-panel is shown
		/// only when the adapter offers that setting.
		/// </summary>
		private System.Windows.Forms.Panel PanelProcAmps;
		private System.Windows.Forms.Panel PanelContrast;
		private System.Windows.Forms.Label LabelContrast;
		private System.Windows.Forms.TrackBar TrackBarContrast;
		private System.Windows.Forms.Panel PanelBrightness;
		private System.Windows.Forms.Label LabelBrightness;
		private System.Windows.Forms.TrackBar TrackBarBrightness;
		private SolleNix.ImageLink ImageLinkCancel;
		private System.Windows.Forms.Label LabelBrightnessValue;
		private System.Windows.Forms.Label LabelContrastValue;
		private System.Windows.Forms.Panel PanelHue;
		private System.Windows.Forms.Label LabelHueValue;
		private System.Windows.Forms.Label LabelHue;
		private System.Windows.Forms.TrackBar TrackBarHue;
		private SolleNix.ImageLink ImageLinkReset;
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkRestoreFactoryDefaults;
		private System.Windows.Forms.CheckBox CheckBoxBlackAndWhite;
		private System.Windows.Forms.Panel PanelBlackAndWhite;
		private System.Windows.Forms.Panel PanelSaturation;
		private System.Windows.Forms.Label LabelSaturationValue;
		private System.Windows.Forms.Label LabelSaturation;
		private System.Windows.Forms.TrackBar TrackBarSaturation;
		private System.Windows.Forms.Panel PanelGamma;
		private System.Windows.Forms.Label LabelGammaValue;
		private System.Windows.Forms.Label LabelGamma;
		private System.Windows.Forms.TrackBar TrackBarGamma;
		private System.Windows.Forms.Panel PanelAntiFlicker;
		private System.Windows.Forms.Label LabelAntiFlickerValue;
		private System.Windows.Forms.Label LabelAntiFlicker;
		private System.Windows.Forms.TrackBar TrackBarAntiFlicker;

		/// <summary>
		/// Keeps the DisplayChanged and Closing subscriptions from being added twice or removed
		/// when never added.
		/// </summary>
		private bool mEventsRegistred = false;
		/// <summary>
		/// Filled on first read of DefaultImage, then reused.
		/// </summary>
		private Image mDefaultImage = null;
		/// <summary>
		/// Must be set through InitialDevice before the page is shown, since the visibility handler
		/// and Validate read it without a null check.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// While true, the ValueChanged and CheckedChanged handlers return at once, so programmatic
		/// control updates are not written to the device.
		/// </summary>
		private bool mInternalUpdate = false;
		/// <summary>
		/// Values read from the device when the page was loaded, keyed by ProcAmpType; Reset,
		/// Cancel and form closing write these back, and the Reset link is enabled only when a
		/// control differs from them.
		/// </summary>
		private Hashtable mProcAmpOriginalValue = null;
		private ControlDescriptionManager mDescManager = null;
		/// <summary>
		/// Exists only while the page is visible and an attached output reports an overlay; null
		/// otherwise.
		/// </summary>
		private OverlayWindowManager mOverlayWndManager = null;
		/// <summary>
		/// Taken in Load; if events are registered before Load runs, the Closing handler is not
		/// hooked.
		/// </summary>
		private Form mParentForm = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Drops event subscriptions and the overlay window before the designer components, so
			// no system event reaches a disposed page.
			if( disposing )
			{
				((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible ();

				CloseOverlayWndManager ();
				mProcAmpOriginalValue = null;
				if (this.components != null) 
					this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants

		// <summary> 
		// La méthode InitializeComponent() est requise pour la prise en charge du concepteur de composants.
		// Ne modifiez pas cette méthode en utilisant l'éditeur de code.
		// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelVideoPlaybackOnMonitor));
			this.PanelProcAmps = new System.Windows.Forms.Panel();
			this.PanelAntiFlicker = new System.Windows.Forms.Panel();
			this.LabelAntiFlickerValue = new System.Windows.Forms.Label();
			this.LabelAntiFlicker = new System.Windows.Forms.Label();
			this.TrackBarAntiFlicker = new System.Windows.Forms.TrackBar();
			this.PanelGamma = new System.Windows.Forms.Panel();
			this.LabelGammaValue = new System.Windows.Forms.Label();
			this.LabelGamma = new System.Windows.Forms.Label();
			this.TrackBarGamma = new System.Windows.Forms.TrackBar();
			this.PanelSaturation = new System.Windows.Forms.Panel();
			this.LabelSaturationValue = new System.Windows.Forms.Label();
			this.LabelSaturation = new System.Windows.Forms.Label();
			this.TrackBarSaturation = new System.Windows.Forms.TrackBar();
			this.PanelHue = new System.Windows.Forms.Panel();
			this.LabelHueValue = new System.Windows.Forms.Label();
			this.LabelHue = new System.Windows.Forms.Label();
			this.TrackBarHue = new System.Windows.Forms.TrackBar();
			this.PanelContrast = new System.Windows.Forms.Panel();
			this.LabelContrastValue = new System.Windows.Forms.Label();
			this.LabelContrast = new System.Windows.Forms.Label();
			this.TrackBarContrast = new System.Windows.Forms.TrackBar();
			this.PanelBrightness = new System.Windows.Forms.Panel();
			this.LabelBrightnessValue = new System.Windows.Forms.Label();
			this.LabelBrightness = new System.Windows.Forms.Label();
			this.TrackBarBrightness = new System.Windows.Forms.TrackBar();
			this.PanelBlackAndWhite = new System.Windows.Forms.Panel();
			this.CheckBoxBlackAndWhite = new System.Windows.Forms.CheckBox();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkReset = new SolleNix.ImageLink();
			this.ImageLinkRestoreFactoryDefaults = new SolleNix.ImageLink();
			this.PanelProcAmps.SuspendLayout();
			this.PanelAntiFlicker.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarAntiFlicker)).BeginInit();
			this.PanelGamma.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarGamma)).BeginInit();
			this.PanelSaturation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarSaturation)).BeginInit();
			this.PanelHue.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarHue)).BeginInit();
			this.PanelContrast.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarContrast)).BeginInit();
			this.PanelBrightness.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TrackBarBrightness)).BeginInit();
			this.PanelBlackAndWhite.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelProcAmps
			// 
			resources.ApplyResources(this.PanelProcAmps, "PanelProcAmps");
			this.PanelProcAmps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelProcAmps.Controls.Add(this.PanelAntiFlicker);
			this.PanelProcAmps.Controls.Add(this.PanelGamma);
			this.PanelProcAmps.Controls.Add(this.PanelSaturation);
			this.PanelProcAmps.Controls.Add(this.PanelHue);
			this.PanelProcAmps.Controls.Add(this.PanelContrast);
			this.PanelProcAmps.Controls.Add(this.PanelBrightness);
			this.PanelProcAmps.Controls.Add(this.PanelBlackAndWhite);
			this.PanelProcAmps.Name = "PanelProcAmps";
			this.PanelProcAmps.TabStop = true;
			// 
			// PanelAntiFlicker
			// 
			this.PanelAntiFlicker.Controls.Add(this.LabelAntiFlickerValue);
			this.PanelAntiFlicker.Controls.Add(this.LabelAntiFlicker);
			this.PanelAntiFlicker.Controls.Add(this.TrackBarAntiFlicker);
			resources.ApplyResources(this.PanelAntiFlicker, "PanelAntiFlicker");
			this.PanelAntiFlicker.Name = "PanelAntiFlicker";
			this.PanelAntiFlicker.TabStop = true;
			// 
			// LabelAntiFlickerValue
			// 
			resources.ApplyResources(this.LabelAntiFlickerValue, "LabelAntiFlickerValue");
			this.LabelAntiFlickerValue.Name = "LabelAntiFlickerValue";
			// 
			// LabelAntiFlicker
			// 
			resources.ApplyResources(this.LabelAntiFlicker, "LabelAntiFlicker");
			this.LabelAntiFlicker.Name = "LabelAntiFlicker";
			// 
			// TrackBarAntiFlicker
			// 
			resources.ApplyResources(this.TrackBarAntiFlicker, "TrackBarAntiFlicker");
			this.TrackBarAntiFlicker.Name = "TrackBarAntiFlicker";
			this.TrackBarAntiFlicker.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarAntiFlicker.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			// 
			// PanelGamma
			// 
			this.PanelGamma.Controls.Add(this.LabelGammaValue);
			this.PanelGamma.Controls.Add(this.LabelGamma);
			this.PanelGamma.Controls.Add(this.TrackBarGamma);
			resources.ApplyResources(this.PanelGamma, "PanelGamma");
			this.PanelGamma.Name = "PanelGamma";
			this.PanelGamma.TabStop = true;
			// 
			// LabelGammaValue
			// 
			resources.ApplyResources(this.LabelGammaValue, "LabelGammaValue");
			this.LabelGammaValue.Name = "LabelGammaValue";
			// 
			// LabelGamma
			// 
			this.LabelGamma.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			resources.ApplyResources(this.LabelGamma, "LabelGamma");
			this.LabelGamma.Name = "LabelGamma";
			// 
			// TrackBarGamma
			// 
			resources.ApplyResources(this.TrackBarGamma, "TrackBarGamma");
			this.TrackBarGamma.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.TrackBarGamma.Name = "TrackBarGamma";
			this.TrackBarGamma.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarGamma.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			// 
			// PanelSaturation
			// 
			this.PanelSaturation.Controls.Add(this.LabelSaturationValue);
			this.PanelSaturation.Controls.Add(this.LabelSaturation);
			this.PanelSaturation.Controls.Add(this.TrackBarSaturation);
			resources.ApplyResources(this.PanelSaturation, "PanelSaturation");
			this.PanelSaturation.Name = "PanelSaturation";
			this.PanelSaturation.TabStop = true;
			// 
			// LabelSaturationValue
			// 
			resources.ApplyResources(this.LabelSaturationValue, "LabelSaturationValue");
			this.LabelSaturationValue.Name = "LabelSaturationValue";
			// 
			// LabelSaturation
			// 
			resources.ApplyResources(this.LabelSaturation, "LabelSaturation");
			this.LabelSaturation.Name = "LabelSaturation";
			// 
			// TrackBarSaturation
			// 
			resources.ApplyResources(this.TrackBarSaturation, "TrackBarSaturation");
			this.TrackBarSaturation.Name = "TrackBarSaturation";
			this.TrackBarSaturation.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarSaturation.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			// 
			// PanelHue
			// 
			this.PanelHue.Controls.Add(this.LabelHueValue);
			this.PanelHue.Controls.Add(this.LabelHue);
			this.PanelHue.Controls.Add(this.TrackBarHue);
			resources.ApplyResources(this.PanelHue, "PanelHue");
			this.PanelHue.Name = "PanelHue";
			this.PanelHue.TabStop = true;
			// 
			// LabelHueValue
			// 
			resources.ApplyResources(this.LabelHueValue, "LabelHueValue");
			this.LabelHueValue.Name = "LabelHueValue";
			// 
			// LabelHue
			// 
			resources.ApplyResources(this.LabelHue, "LabelHue");
			this.LabelHue.Name = "LabelHue";
			// 
			// TrackBarHue
			// 
			resources.ApplyResources(this.TrackBarHue, "TrackBarHue");
			this.TrackBarHue.Name = "TrackBarHue";
			this.TrackBarHue.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarHue.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			// 
			// PanelContrast
			// 
			this.PanelContrast.Controls.Add(this.LabelContrastValue);
			this.PanelContrast.Controls.Add(this.LabelContrast);
			this.PanelContrast.Controls.Add(this.TrackBarContrast);
			resources.ApplyResources(this.PanelContrast, "PanelContrast");
			this.PanelContrast.Name = "PanelContrast";
			this.PanelContrast.TabStop = true;
			// 
			// LabelContrastValue
			// 
			resources.ApplyResources(this.LabelContrastValue, "LabelContrastValue");
			this.LabelContrastValue.Name = "LabelContrastValue";
			// 
			// LabelContrast
			// 
			resources.ApplyResources(this.LabelContrast, "LabelContrast");
			this.LabelContrast.Name = "LabelContrast";
			// 
			// TrackBarContrast
			// 
			resources.ApplyResources(this.TrackBarContrast, "TrackBarContrast");
			this.TrackBarContrast.Name = "TrackBarContrast";
			this.TrackBarContrast.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarContrast.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			// 
			// PanelBrightness
			// 
			this.PanelBrightness.Controls.Add(this.LabelBrightnessValue);
			this.PanelBrightness.Controls.Add(this.LabelBrightness);
			this.PanelBrightness.Controls.Add(this.TrackBarBrightness);
			resources.ApplyResources(this.PanelBrightness, "PanelBrightness");
			this.PanelBrightness.Name = "PanelBrightness";
			this.PanelBrightness.TabStop = true;
			// 
			// LabelBrightnessValue
			// 
			resources.ApplyResources(this.LabelBrightnessValue, "LabelBrightnessValue");
			this.LabelBrightnessValue.Name = "LabelBrightnessValue";
			// 
			// LabelBrightness
			// 
			resources.ApplyResources(this.LabelBrightness, "LabelBrightness");
			this.LabelBrightness.Name = "LabelBrightness";
			// 
			// TrackBarBrightness
			// 
			resources.ApplyResources(this.TrackBarBrightness, "TrackBarBrightness");
			this.TrackBarBrightness.Name = "TrackBarBrightness";
			this.TrackBarBrightness.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TrackBarBrightness.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			// 
			// PanelBlackAndWhite
			// 
			this.PanelBlackAndWhite.Controls.Add(this.CheckBoxBlackAndWhite);
			resources.ApplyResources(this.PanelBlackAndWhite, "PanelBlackAndWhite");
			this.PanelBlackAndWhite.Name = "PanelBlackAndWhite";
			this.PanelBlackAndWhite.TabStop = true;
			// 
			// CheckBoxBlackAndWhite
			// 
			resources.ApplyResources(this.CheckBoxBlackAndWhite, "CheckBoxBlackAndWhite");
			this.CheckBoxBlackAndWhite.Name = "CheckBoxBlackAndWhite";
			this.CheckBoxBlackAndWhite.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
			this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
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
			this.ImageLinkReset.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkReset.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkReset.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkReset.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkReset.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkReset.Name = "ImageLinkReset";
			this.ImageLinkReset.TabStop = true;
			this.ImageLinkReset.Click += new System.EventHandler(this.ImageLinkReset_Click);
			// 
			// ImageLinkRestoreFactoryDefaults
			// 
			this.ImageLinkRestoreFactoryDefaults.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkRestoreFactoryDefaults, "ImageLinkRestoreFactoryDefaults");
			this.ImageLinkRestoreFactoryDefaults.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRestoreFactoryDefaults.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkRestoreFactoryDefaults.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkRestoreFactoryDefaults.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkRestoreFactoryDefaults.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRestoreFactoryDefaults.Name = "ImageLinkRestoreFactoryDefaults";
			this.ImageLinkRestoreFactoryDefaults.TabStop = true;
			this.ImageLinkRestoreFactoryDefaults.Click += new System.EventHandler(this.ImageLinkRestoreFactoryDefaults_Click);
			// 
			// PanelVideoPlaybackOnMonitor
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.ImageLinkRestoreFactoryDefaults);
			this.Controls.Add(this.ImageLinkReset);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.PanelProcAmps);
			resources.ApplyResources(this, "$this");
			this.Name = "PanelVideoPlaybackOnMonitor";
			this.VisibleChanged += new System.EventHandler(this.PanelVideoPlaybackOnMonitor_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelVideoPlaybackOnMonitor_Load);
			this.PanelProcAmps.ResumeLayout(false);
			this.PanelAntiFlicker.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarAntiFlicker)).EndInit();
			this.PanelGamma.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarGamma)).EndInit();
			this.PanelSaturation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarSaturation)).EndInit();
			this.PanelHue.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarHue)).EndInit();
			this.PanelContrast.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarContrast)).EndInit();
			this.PanelBrightness.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TrackBarBrightness)).EndInit();
			this.PanelBlackAndWhite.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public PanelVideoPlaybackOnMonitor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region IPowerDeskPage Members
		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString ("PanelTitle.VideoPlaybackOnMonitor");
			}
		}
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// The resource image is fetched once and cached for later calls.
				if (mDefaultImage == null)
					mDefaultImage = Properties.Resources.DVD_Settings;

				return mDefaultImage;
			}
		}
		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString ("PanelVideoPlaybackOnMonitor.Description.Default");
			}
		}
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible ()
		{
			// Calling this twice while already registered does nothing.
			if (!mEventsRegistred)
			{
				Matrox.PowerDesk.CustomSystemEvents.DisplayChanged += new EventHandler (this.DisplayChanged);
				// Without a parent form, closing the window does not restore the snapshot.
				if (mParentForm != null)
					mParentForm.Closing += new CancelEventHandler (this.ParentForm_Closing);
				mEventsRegistred = true;
			}
		}
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible ()
		{
			if (mEventsRegistred)
			{
				// Removing a new delegate works because delegates compare equal by target and
				// method.
				Matrox.PowerDesk.CustomSystemEvents.DisplayChanged -= new EventHandler (this.DisplayChanged);
				if (mParentForm != null)
					mParentForm.Closing -= new CancelEventHandler (this.ParentForm_Closing);
				mEventsRegistred = false;
			}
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
				IAdapter adapter = value as IAdapter;
				// An adapter that fails the compatibility check throws ArgumentException and
				// leaves mAdapter unchanged.
				if (!PowerDeskCompatibleAdapter.IsCompatible (adapter))
					throw new ArgumentException ("The type of the device is not compatible with the type intended", "InitialDevice");

				IAdapter oldAdapter = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter (adapter);

				bool fDeviceChanged = false;
				// On the first assignment oldAdapter is null, so the adapter always counts as
				// changed.
				if (!mAdapter.Equals (oldAdapter))
					fDeviceChanged = true;

				// A hidden page is not rebuilt here, because becoming visible runs the same
				// sequence. The snapshot must be taken before the labels and links refresh, since
				// that refresh compares the controls against it.
				if (fDeviceChanged && this.Visible)
				{
					CloseOverlayWndManager ();
					InitOverlayWndManager ();
					InitProcAmpsControls ();
					BackupOriginalSettings ();
					UpdateImageLinksAndLabelValue ();
				}
			}
		}

		void IPageDeviceSpecific.Refresh ()
		{
		}

		bool IPageDeviceSpecific.Validate (out string details)
		{
			bool fOkPage = true;
			bool fOkDevice = true;

			details = "";

			// An invalid adapter fails both the page and the device; otherwise details stays empty
			// and the method returns true.
			if (!mAdapter.Valid)
				fOkPage = fOkDevice = false;

			// fill the error details message
			if (!fOkPage)
			{
				string strDetails = StaticManagers.StringManager.GetString ("Message.Text.SpecificPageInvalidDetails");
				details = string.Format (strDetails, ((IPowerDeskPage) this).TitleText);
			}
			// The device message goes on its own line after the page message, e.g. the formatted
			// page text, CRLF, then the device text.
			if (!fOkDevice)
				details += "\r\n" + StaticManagers.StringManager.GetString ("Message.Text.DeviceInvalid");

			return fOkPage;
		}
		#endregion
	
		private void PanelVideoPlaybackOnMonitor_Load(object sender, System.EventArgs e)
		{
			// Runs once, after the page is placed in its form; the cast below throws if the
			// top-level control is not a FormControlPanel.
			mParentForm = this.FindForm ();

			FormControlPanel parent = (FormControlPanel) this.TopLevelControl;
			mDescManager = parent.ControlDescriptionManager;

			string descriptionBrightness = StaticManagers.StringManager.GetString ("ProcAmp.Description.Brightness");
			string descriptionContraste = StaticManagers.StringManager.GetString ("ProcAmp.Description.Contrast");
			string descriptionHue = StaticManagers.StringManager.GetString ("ProcAmp.Description.Hue");
			string descriptionsaturation = StaticManagers.StringManager.GetString ("ProcAmp.Description.Saturation");
			string descriptionGamma = StaticManagers.StringManager.GetString ("ProcAmp.Description.Gamma");
			string descriptionAntiFlicker = StaticManagers.StringManager.GetString ("ProcAmp.Description.AntiFlicker");
			string descriptionBnw = StaticManagers.StringManager.GetString ("ProcAmp.Description.BlackAndWhite");

			string descriptionRestoreFactoryDefaults = StaticManagers.StringManager.GetString ("ControlPanel.Description.RestoreDefaults");
			string descriptionReset = StaticManagers.StringManager.GetString ("ControlPanel.Description.Reset");
			string descriptionOk = StaticManagers.StringManager.GetString ("ControlPanel.Description.OK");
			string descriptionCancel = StaticManagers.StringManager.GetString ("ControlPanel.Description.Cancel");

			// Every control of a setting, including its panel, shares one description, so pointing
			// anywhere in the row shows the same help text.
			mDescManager.AddControl (LabelBrightness, descriptionBrightness);
			mDescManager.AddControl (TrackBarBrightness, descriptionBrightness);
			mDescManager.AddControl (LabelBrightnessValue, descriptionBrightness);
			mDescManager.AddControl (PanelBrightness, descriptionBrightness);

			mDescManager.AddControl (LabelContrast, descriptionContraste);
			mDescManager.AddControl (TrackBarContrast, descriptionContraste);
			mDescManager.AddControl (LabelContrastValue, descriptionContraste);
			mDescManager.AddControl (PanelContrast, descriptionContraste);

			mDescManager.AddControl (LabelHue, descriptionHue);
			mDescManager.AddControl (TrackBarHue, descriptionHue);
			mDescManager.AddControl (LabelHueValue, descriptionHue);
			mDescManager.AddControl (PanelHue, descriptionHue);

			mDescManager.AddControl (LabelSaturation, descriptionsaturation);
			mDescManager.AddControl (TrackBarSaturation, descriptionsaturation);
			mDescManager.AddControl (LabelSaturationValue, descriptionsaturation);
			mDescManager.AddControl (PanelSaturation, descriptionsaturation);

			mDescManager.AddControl (LabelGamma, descriptionGamma);
			mDescManager.AddControl (TrackBarGamma, descriptionGamma);
			mDescManager.AddControl (LabelGammaValue, descriptionGamma);
			mDescManager.AddControl (PanelGamma, descriptionGamma);

			mDescManager.AddControl (LabelAntiFlicker, descriptionAntiFlicker);
			mDescManager.AddControl (TrackBarAntiFlicker, descriptionAntiFlicker);
			mDescManager.AddControl (LabelAntiFlickerValue, descriptionAntiFlicker);
			mDescManager.AddControl (PanelAntiFlicker, descriptionAntiFlicker);

			mDescManager.AddControl (CheckBoxBlackAndWhite, descriptionBnw);
			mDescManager.AddControl (PanelBlackAndWhite, descriptionBnw);

			mDescManager.AddControl (ImageLinkRestoreFactoryDefaults, descriptionRestoreFactoryDefaults);
			mDescManager.AddControl (ImageLinkReset, descriptionReset);
			mDescManager.AddControl (ImageLinkOK, descriptionOk);
			mDescManager.AddControl (ImageLinkCancel, descriptionCancel);
		}

		/// <summary>
		/// Closing the window writes the snapshot back to the device, whatever values are shown at
		/// that moment.
		/// </summary>
		private void ParentForm_Closing (object sender, CancelEventArgs e)
		{
			RestoreOriginalSettings ();
		}

		private void PanelVideoPlaybackOnMonitor_VisibleChanged(object sender, System.EventArgs e)
		{
			// The order matters: tags must be set before the snapshot and the refresh read them,
			// and the snapshot must exist before the links are enabled or disabled.
			if (this.Visible)
			{
				InitOverlayWndManager ();
				InitProcAmpsControls ();
				BackupOriginalSettings ();
				UpdateImageLinksAndLabelValue ();
			}
			else
			{
				CloseOverlayWndManager ();
			}
		}

		private void InitOverlayWndManager ()
		{
			if (mOverlayWndManager == null)
			{
				// Only the first output that reports an overlay is used; if none does, no overlay
				// window is created.
				foreach (IAttachedOutput attachedoutput in  mAdapter.AttachedOutputs)
				{
					if (attachedoutput.OverlayPresent)
					{
						Rectangle workArea = attachedoutput.WorkArea;
						// The overlay covers that output's work area, given as left, top, right
						// and bottom edges.
						mOverlayWndManager = new OverlayWindowManager (workArea.Left, workArea.Top, workArea.Right, workArea.Bottom);
						mOverlayWndManager.Show (true);
						break;
					}
				}
			}
		}

		private void CloseOverlayWndManager ()
		{
			// Safe to call repeatedly; later calls do nothing until a new overlay is created.
			if (mOverlayWndManager != null)
			{
				mOverlayWndManager.Dispose ();
				mOverlayWndManager = null;
			}
		}

		private void InitProcAmpsControls ()
		{
			// avoid to launch the event since this function will initialize the values
			mInternalUpdate = true;

			try
			{
				// First pass: clear every Tag and hide every sub-panel, so settings the device no
				// longer offers disappear.
				foreach (Control control in PanelProcAmps.Controls)
				{
					if (control is Panel)
					{
						foreach (Control controlPanel in control.Controls)
						{
							if ((controlPanel is TrackBar) || (controlPanel is CheckBox))
								controlPanel.Tag = null;
						}

						// hide it
						control.Visible = false;
					}
				}
				// get the control adjustable and available for the device adapter
				IProcAmp [] procAmps = ProcAmp.GetAdjustable (mAdapter, ProcAmpCategory.VideoOnMonitor);
				// Types not listed in the switch are ignored and get no control.
				foreach (IProcAmp procAmp in procAmps)
				{
					switch (procAmp.Type)
					{
					case ProcAmpType.AntiFlicker:
						TrackBarAntiFlicker.Tag = procAmp;
						break;
					case ProcAmpType.Brightness:
						TrackBarBrightness.Tag = procAmp;
						break;
					case ProcAmpType.ColorEnable:
						CheckBoxBlackAndWhite.Tag = procAmp;
						break;
					case ProcAmpType.Contrast:
						TrackBarContrast.Tag = procAmp;
						break;
					case ProcAmpType.Gamma:
						TrackBarGamma.Tag = procAmp;
						break;
					case ProcAmpType.Hue:
						TrackBarHue.Tag = procAmp;
						break;
					case ProcAmpType.Saturation:
						TrackBarSaturation.Tag = procAmp;
						break;
					}
				}

				// we have to regroup by visible panel
				// make the description panel of the proc amp visible
				foreach (Control control in PanelProcAmps.Controls)
				{
					if (control is Panel)
					{
						foreach (Control controlPanel in control.Controls)
						{
							if (controlPanel.Tag != null
								&& controlPanel.Tag is IProcAmp)
							{
								IProcAmp procAmp = (IProcAmp) controlPanel.Tag;
								if (controlPanel is TrackBar)
								{
									TrackBar trackbar = (TrackBar) controlPanel;
									// The range and step come from the device before Value is set,
									// so Value lands inside the new range.
									trackbar.Maximum = procAmp.Maximum;
									trackbar.Minimum = procAmp.Minimum;
									trackbar.SmallChange = procAmp.Increment;
									trackbar.LargeChange = procAmp.Increment;
									trackbar.Value = procAmp.Current;
								}
								else if (controlPanel is CheckBox)
								{
									CheckBox checkbox = (CheckBox) controlPanel;
									// A checked box stands for a Current of 0, and unchecked for
									// any other value.
									checkbox.Checked = (procAmp.Current == 0);
								}

								// Showing the parent sub-panel makes a setting appear only when
								// the device offers it.
								controlPanel.Parent.Visible = true;
							}
						}
					}
				}
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				// A driver-state error is only logged, with no message box; other errors are
				// logged and also shown.
				Log.WriteException (eDriverStateInvalidException);
			}
			catch (Exception e)
			{
				Log.WriteException (e);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					e.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}

			// Reached after either catch, because every exception is handled above.
			mInternalUpdate = false;
		}

		private void UpdateImageLinksAndLabelValue ()
		{
			mInternalUpdate = true;

			try
			{
				// The first flag tracks differences from the device defaults, the second tracks
				// differences from the snapshot.
				bool fAtLeastOneValueDifferent = false;
				bool fAtLeastOneValueDifferentFromOriginal = false;

				foreach (Control control in PanelProcAmps.Controls)
				{
					if (control is Panel)
					{
						foreach (Control controlPanel in control.Controls)
						{
							if (controlPanel.Tag != null
								&& controlPanel.Tag is IProcAmp)
							{
								IProcAmp procAmp = (IProcAmp) controlPanel.Tag;
								if (controlPanel is TrackBar)
								{
									TrackBar trackbar = (TrackBar) controlPanel;
									// Finds the value label by position; see
									// FindCorrespondingLabelValue.
									Label label = FindCorrespondingLabelValue (trackbar);
									switch (procAmp.Type)
									{
									case ProcAmpType.Hue:
										label.Text = procAmp.Current.ToString ();
										break;
									case ProcAmpType.Gamma:
										// Gamma is shown as Current divided by 100, e.g. 220 gives
										// 2.20.
										decimal value = Decimal.Round ((decimal) procAmp.Current / 100, 2);
										label.Text = value.ToString ("N");
										break;
									default:
										// Other settings show a step index rather than the raw
										// value, e.g. minimum -128, increment 10, current 2 gives
										// (2 + 128) / 10 = 13.
										int iValue = (procAmp.Current - procAmp.Minimum) / procAmp.Increment;
										label.Text = iValue.ToString ();
										break;
									}

									// The comparisons use the control's value, not a fresh read
									// from the device.
									if (!fAtLeastOneValueDifferent && trackbar.Value != procAmp.Default)
										fAtLeastOneValueDifferent = true;

									// With no snapshot yet, the Reset link stays disabled.
									if (!fAtLeastOneValueDifferentFromOriginal
											&& mProcAmpOriginalValue != null
											&& trackbar.Value != (int) mProcAmpOriginalValue [procAmp.Type])
										fAtLeastOneValueDifferentFromOriginal = true;
								}
								else if (controlPanel is CheckBox)
								{
									CheckBox checkbox = (CheckBox) controlPanel;
									if (!fAtLeastOneValueDifferent && checkbox.Checked != (procAmp.Default == 0))
										fAtLeastOneValueDifferent = true;

									if (!fAtLeastOneValueDifferentFromOriginal
											&& mProcAmpOriginalValue != null
											&& checkbox.Checked != ((int) mProcAmpOriginalValue [procAmp.Type] == 0))
										fAtLeastOneValueDifferentFromOriginal = true;
								}
							}
						}
					}
				}
			
				// Reset is offered only when something differs from the snapshot, and factory
				// defaults only when something differs from the device defaults.
				ImageLinkReset.Enabled = fAtLeastOneValueDifferentFromOriginal;
				ImageLinkRestoreFactoryDefaults.Enabled = fAtLeastOneValueDifferent;
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				Log.WriteException (eDriverStateInvalidException);
			}
			catch (Exception e)
			{
				Log.WriteException (e);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					e.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}

			mInternalUpdate = false;
		}

		private Label FindCorrespondingLabelValue (TrackBar trackbar)
		{
			Control parent; 

			try
			{
				// search the label at the right of this control
				parent = trackbar.Parent;
				// Returns the first label in the sub-panel whose left edge is at or right of the
				// track bar's left edge; this depends on the order of each panel's Controls, where
				// the value label is added before the name label.
				foreach (Control control in parent.Controls)
				{
					if (control is Label &&
						(control.Location.X >= trackbar.Location.X))
					{
							return (Label) control;
					}
				}
			}
			catch (Exception e)
			{
				Log.WriteException (e);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					e.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}

			// Reached when no label matches or the search failed; the caller then dereferences
			// null, which its own catch reports.
			return null;
		}


		private int FindValidValue (TrackBar trackbar)
		{
			// adjust the current value with the increment, e.g.: min=-128, max=+127, increment=10
			// the value could be -128, -118, -108, ..., -8, 2, 12, ..., 112, 122, 127

			IProcAmp procAmp = (IProcAmp) trackbar.Tag;
			// Worked example with minimum -128, increment 10: value 5 gives remainder 3, which is
			// below 5, so 2; value 8 gives remainder 6, so 8 - 6 + 10 = 12. Because Value is never
			// below Minimum, the remainder is never negative.
			float fHalfIncrement = procAmp.Increment / 2.0f;
			int iDifference = (trackbar.Value - procAmp.Minimum) % procAmp.Increment;

			int iValidValue = 0;
			if (iDifference < fHalfIncrement)
				iValidValue = trackbar.Value - iDifference;
			else
				iValidValue = trackbar.Value - iDifference + procAmp.Increment;

			// Rounding up can pass the top, e.g. 127 gives remainder 5 and 132, which is clamped
			// to 127.
			if (iValidValue > procAmp.Maximum)
				iValidValue = procAmp.Maximum;

			return iValidValue;
		}

		private void BackupOriginalSettings ()
		{
			try
			{
				// get the control adjustable and available for the device adapter
				IProcAmp [] procAmps = ProcAmp.GetAdjustable (mAdapter, ProcAmpCategory.VideoOnMonitor);

				// make a backup with the current settings
				mProcAmpOriginalValue = new Hashtable ();
				// A repeated ProcAmpType makes Hashtable.Add throw, and the error is logged and
				// shown.
				foreach (IProcAmp procAmp in procAmps)
					mProcAmpOriginalValue.Add (procAmp.Type, procAmp.Current);
			}
			catch (Exception e)
			{
				Log.WriteException (e);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					e.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void RestoreOriginalSettings ()
		{
			mInternalUpdate = true;
			try
			{
				// Before any snapshot exists this does nothing.
				if (mProcAmpOriginalValue != null)
				{
					foreach (Control control in PanelProcAmps.Controls)
					{
						if (control is Panel)
						{
							foreach (Control controlPanel in control.Controls)
							{
								if (controlPanel.Tag != null
									&& controlPanel.Tag is IProcAmp)
								{
									IProcAmp procAmp = (IProcAmp) controlPanel.Tag;
									if (controlPanel is TrackBar)
									{
										TrackBar trackbar = (TrackBar) controlPanel;
										trackbar.Value = (int) mProcAmpOriginalValue [procAmp.Type];
									}
									else if (controlPanel is CheckBox)
									{
										CheckBox checkbox = (CheckBox) controlPanel;
										checkbox.Checked = ((int) mProcAmpOriginalValue [procAmp.Type] == 0);
									}

									// The device is written only when its value differs from the
									// snapshot.
									if (procAmp.Current != (int) mProcAmpOriginalValue [procAmp.Type])
										procAmp.Current = (int) mProcAmpOriginalValue [procAmp.Type];
								}
							}
						}
					}
				}
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				Log.WriteException (eDriverStateInvalidException);
			}
			catch (Exception e)
			{
				Log.WriteException (e);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					e.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}

			mInternalUpdate = false;
		}

		private void RestoreManufacturerDefaults ()
		{
			mInternalUpdate = true;
			try
			{
				foreach (Control control in PanelProcAmps.Controls)
				{
					if (control is Panel)
					{
						foreach (Control controlPanel in control.Controls)
						{
							if (controlPanel.Tag != null
								&& controlPanel.Tag is IProcAmp)
							{
								IProcAmp procAmp = (IProcAmp) controlPanel.Tag;
								if (controlPanel is TrackBar)
								{
									TrackBar trackbar = (TrackBar) controlPanel;
									// Setting the control does not reach the device here because
									// mInternalUpdate is set; the device is written just below.
									trackbar.Value = procAmp.Default;
								}
								else if (controlPanel is CheckBox)
								{
									CheckBox checkbox = (CheckBox) controlPanel;
									checkbox.Checked = (procAmp.Default == 0);
								}

								// The device is written only when its value differs from the
								// default.
								if (procAmp.Current != procAmp.Default)
									procAmp.Current = procAmp.Default;
							}
						}
					}
				}
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				Log.WriteException (eDriverStateInvalidException);
			}
			catch (Exception e)
			{
				Log.WriteException (e);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					e.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}

			mInternalUpdate = false;
		}
		
		private void ClosePanel ()
		{
			// Returns to the previous sub-panel of the hosting form, which hides this page and so
			// disposes the overlay.
			FormControlPanel parent = (FormControlPanel) this.TopLevelControl;
			parent.ShowPreviousSubPanel ();
		}

		#region Event
		/// <summary> 
		/// Response of the system event raised when the display settings changed.
		/// </summary>
		private void DisplayChanged(object sender, EventArgs e)
		{
			try
			{
				// After a display change, the controls are reloaded only for a valid adapter.
				if (mAdapter.Valid)
				{
					InitProcAmpsControls ();
					// Taking a new snapshot makes the post-change values the new target for Reset
					// and Cancel.
					BackupOriginalSettings ();
					UpdateImageLinksAndLabelValue ();
				}
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				Log.WriteException (eDriverStateInvalidException);
			}
		}

		// called when the value changed
		private void TrackBar_ValueChanged (object sender, System.EventArgs e)
		{
			// Ignore changes made by the page's own updates.
			if (mInternalUpdate)
				return;
	
			try
			{
				TrackBar trackbar = (TrackBar) sender;
				IProcAmp procAmp = (IProcAmp) trackbar.Tag;

				// adjust the increment
				int iValidValue = FindValidValue (trackbar);

				// set the value to the device
				procAmp.Current = iValidValue;
				// If snapping changed the value, this raises ValueChanged again; the nested call
				// finds the value already on a step and sets the same value, so no further event
				// follows.
				trackbar.Value = iValidValue;

				// Refreshes the value label and the Reset and factory links after every user
				// change.
				UpdateImageLinksAndLabelValue ();
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				Log.WriteException (eDriverStateInvalidException);
			}
			catch (Exception eException)
			{
				Log.WriteException (eException);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					eException.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		// called when the check state changed
		private void CheckBox_CheckedChanged (object sender, EventArgs e)
		{
			if (mInternalUpdate)
				return;

			try
			{
				// Checked writes 0 to the device and unchecked writes 1, matching the mapping used
				// in InitProcAmpsControls.
				CheckBox checkbox = (CheckBox) sender;
				IProcAmp procAmp = (IProcAmp) checkbox.Tag;

				// set the value to the device
				procAmp.Current = (checkbox.Checked ? 0 : 1);

				UpdateImageLinksAndLabelValue ();
			}
			catch (Escapes.DriverStateInvalidException eDriverStateInvalidException)
			{
				Log.WriteException (eDriverStateInvalidException);
			}
			catch (Exception eException)
			{
				Log.WriteException (eException);
				MessageBoxEx.ShowOwnedWithDetails (this,
					StaticManagers.StringManager.GetString ("Message.Text.Error"),
					eException.Message,
					StaticManagers.StringManager.GetString ("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void ImageLinkRestoreFactoryDefaults_Click(object sender, System.EventArgs e)
		{
			// Writes the defaults first, then refreshes labels and links from the new values.
			RestoreManufacturerDefaults ();
			UpdateImageLinksAndLabelValue ();
		}

		private void ImageLinkReset_Click(object sender, System.EventArgs e)
		{
			// Writes the snapshot back, then refreshes; the snapshot itself is kept, so Reset can
			// be used again.
			RestoreOriginalSettings ();
			UpdateImageLinksAndLabelValue ();
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// Leaves the current device values in place and only navigates back.
			ClosePanel ();
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			// Writes the snapshot back before leaving, undoing every change made since the page
			// was shown.
			RestoreOriginalSettings ();
			ClosePanel ();
		}
		#endregion
	}
}
