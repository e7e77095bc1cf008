/*
 * Edits one application's 3D rendering hints, or the default entry when the name is empty, inside
 * the control panel host. Each time the page becomes visible, UpdateControlsFromCaps asks the
 * display driver which options it supports and builds only those choices. InitAllControls then
 * loads the entry from the AppHintsDB into the controls. The Ok link checks the name and path,
 * rewrites the database entry, saves it and sends the same values to the driver through
 * SetAppHints. Export, Import and Presets copy values between the controls and an
 * ApplicationSettings object; a preset is applied when the page is shown again, through
 * mWaitingForPreset and mPresetSettings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.AppHints;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;
using Matrox.ResourceManagement;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// The page needs its host to give it a device through InitialDevice and a database, an entry
	/// name and a new-entry flag through the three setters before it is shown. It also expects to
	/// sit inside a FormControlPanel, because several handlers cast TopLevelControl to that type.
	/// </summary>
	public class PanelAppHintsSettings : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary>
		/// Loaded on first use by IPowerDeskPage.DefaultImage and then reused.
		/// </summary>
		Image mDefaultImage = null;

		/// <summary>
		/// Set only through IPageDeviceSpecific.InitialDevice; its display name keys every driver
		/// query and update on this page.
		/// </summary>
		IPowerDeskCompatibleAdapter mAdapter = null;

		/// <summary>
		/// True when the page creates a new entry: the default settings serve as a template and the
		/// name and path start blank.
		/// </summary>
		bool mNewApp;

		/// <summary>
		/// Taken from the hosting FormControlPanel in the Load handler and used only there to
		/// register help text; it stays null until Load runs.
		/// </summary>
		ControlDescriptionManager mDescManager = null;

		/// <summary>
		/// Must be set by the caller before the page is shown, because InitAllControls reads from
		/// it at once.
		/// </summary>
		AppHintsDB mDB = null;

		/// <summary>
		/// Name of the entry being edited; the empty string selects the default settings, which
		/// have no name or path to edit.
		/// </summary>
		string mAppName = null;
		/// <summary>
		/// Set when the presets page opens and cleared on the next refresh, so mPresetSettings is
		/// applied once, after the database values.
		/// </summary>
		bool mWaitingForPreset = false;
		/// <summary>
		/// One instance shared with the presets page; the controls are copied into it before that
		/// page opens and back out of it on return.
		/// </summary>
		ApplicationSettings mPresetSettings = new ApplicationSettings();

		/// <summary>
		/// Each link's Click is wired in InitializeComponent to the matching ImageLink*_Click
		/// handler.
		/// </summary>
		private SolleNix.ImageLink ImageLinkBrowse;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOk;
		private SolleNix.ImageLink ImageLinkExport;
		private SolleNix.ImageLink ImageLinkImport;
		private SolleNix.ImageLink ImageLinkPresets;
		private System.Windows.Forms.Panel PanelLeft;
		private System.Windows.Forms.Panel PanelSettings;
		/// <summary>
		/// Each option sits in its own Panel so UpdateControlsFromCaps can hide the label and input
		/// together by toggling one Visible flag. A child's Visible reads false while its panel is
		/// hidden, which is how FillSettingsWithUI detects an option the driver does not offer.
		/// </summary>
		private System.Windows.Forms.Panel PanelUseOGLVersion;
		private System.Windows.Forms.ComboBox ComboBoxUseOGLVersion;
		private System.Windows.Forms.Label LabelUseOGLVersion;
		private System.Windows.Forms.Panel PanelAltOGLManufacturerName;
		private System.Windows.Forms.CheckBox CheckBoxAltOGLManufacturerName;
		private System.Windows.Forms.Panel PanelOGLOverlay;
		private System.Windows.Forms.CheckBox CheckBoxOGLOverlay;
		private System.Windows.Forms.Panel PanelHUD;
		private System.Windows.Forms.CheckBox CheckBoxHUD;
		private System.Windows.Forms.Panel PanelFlip;
		private System.Windows.Forms.ComboBox ComboBoxFlip;
		private System.Windows.Forms.Label LabelPageFlip;
		private System.Windows.Forms.Panel PanelTextureFiltering;
		private System.Windows.Forms.ComboBox ComboBoxTextureFiltering;
		private System.Windows.Forms.Label LabelTextureFiltering;
		private System.Windows.Forms.Panel PanelAntialiasing;
		private System.Windows.Forms.ComboBox ComboBoxAntialiasing;
		private System.Windows.Forms.Label LabelAntialiasing;
		private System.Windows.Forms.Panel PanelGigacolor;
		private System.Windows.Forms.ComboBox ComboBoxGigacolor;
		private System.Windows.Forms.Label LabelGigacolor;
		private System.Windows.Forms.Panel PanelApplicationSpecific;
		private System.Windows.Forms.TextBox TextBoxAppPath;
		private System.Windows.Forms.TextBox TextBoxHintName;
		private System.Windows.Forms.Label LabelAppPath;
		private System.Windows.Forms.Label LabelAppName;
		private System.Windows.Forms.Label LabelDefaultSettings;
		private System.Windows.Forms.Panel PanelOGLIndependentBackBuffers;
		private System.Windows.Forms.CheckBox CheckBoxOGLIndependentBackBuffers;
		/// <summary>
		/// Stays null unless designer components are added; Dispose checks for null before
		/// disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Pairs display text with an enum value in Tag, so a combo box shows text while the code
		/// reads and selects by value.
		/// </summary>
		private class ComboBoxItem
		{
			/// <summary>
			/// Set once by the constructor from a string-manager text and never changed afterwards.
			/// </summary>
			string mText;
			/// <summary>
			/// Holds a boxed enum value. SelectComboBoxItem calls Equals on it, so every item
			/// placed in a list needs a non-null tag, which ConditionalAddItem always supplies.
			/// </summary>
			object mTag;

			/// <summary>
			/// Leaves Tag null; ConditionalAddItem sets it immediately after construction.
			/// </summary>
			public ComboBoxItem(string text)
			{
				mText = text;
			}

			public object Tag
			{
				get
				{
					return mTag;
				}

				set
				{
					mTag = value;
				}
			}

			/// <summary>
			/// ComboBox calls ToString to draw each entry, so this returns the text given to the
			/// constructor.
			/// </summary>
			public override string ToString()
			{
				return mText;
			}
		}

		/// <summary>
		/// Only builds the controls; the data fields keep their defaults until the host assigns DB,
		/// AppName, NewApp and InitialDevice.
		/// </summary>
		public PanelAppHintsSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes only the designer container here; the child controls are disposed by the base
		/// UserControl.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Reads every layout, text and visibility value from the resources for this type, so a
		/// localized build changes only resource data. It also wires the change events to
		/// SettingsChanged, and VisibleChanged and Load to the handlers that refresh the page and
		/// register help text. The SuspendLayout and ResumeLayout pairs make layout run once, at
		/// the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelAppHintsSettings));
			this.ImageLinkBrowse = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkOk = new SolleNix.ImageLink();
			this.ImageLinkExport = new SolleNix.ImageLink();
			this.ImageLinkImport = new SolleNix.ImageLink();
			this.ImageLinkPresets = new SolleNix.ImageLink();
			this.PanelLeft = new System.Windows.Forms.Panel();
			this.PanelSettings = new System.Windows.Forms.Panel();
			this.PanelOGLIndependentBackBuffers = new System.Windows.Forms.Panel();
			this.CheckBoxOGLIndependentBackBuffers = new System.Windows.Forms.CheckBox();
			this.PanelUseOGLVersion = new System.Windows.Forms.Panel();
			this.ComboBoxUseOGLVersion = new System.Windows.Forms.ComboBox();
			this.LabelUseOGLVersion = new System.Windows.Forms.Label();
			this.PanelAltOGLManufacturerName = new System.Windows.Forms.Panel();
			this.CheckBoxAltOGLManufacturerName = new System.Windows.Forms.CheckBox();
			this.PanelOGLOverlay = new System.Windows.Forms.Panel();
			this.CheckBoxOGLOverlay = new System.Windows.Forms.CheckBox();
			this.PanelHUD = new System.Windows.Forms.Panel();
			this.CheckBoxHUD = new System.Windows.Forms.CheckBox();
			this.PanelFlip = new System.Windows.Forms.Panel();
			this.ComboBoxFlip = new System.Windows.Forms.ComboBox();
			this.LabelPageFlip = new System.Windows.Forms.Label();
			this.PanelTextureFiltering = new System.Windows.Forms.Panel();
			this.ComboBoxTextureFiltering = new System.Windows.Forms.ComboBox();
			this.LabelTextureFiltering = new System.Windows.Forms.Label();
			this.PanelAntialiasing = new System.Windows.Forms.Panel();
			this.ComboBoxAntialiasing = new System.Windows.Forms.ComboBox();
			this.LabelAntialiasing = new System.Windows.Forms.Label();
			this.PanelGigacolor = new System.Windows.Forms.Panel();
			this.ComboBoxGigacolor = new System.Windows.Forms.ComboBox();
			this.LabelGigacolor = new System.Windows.Forms.Label();
			this.LabelDefaultSettings = new System.Windows.Forms.Label();
			this.PanelApplicationSpecific = new System.Windows.Forms.Panel();
			this.TextBoxAppPath = new System.Windows.Forms.TextBox();
			this.TextBoxHintName = new System.Windows.Forms.TextBox();
			this.LabelAppPath = new System.Windows.Forms.Label();
			this.LabelAppName = new System.Windows.Forms.Label();
			this.PanelLeft.SuspendLayout();
			this.PanelSettings.SuspendLayout();
			this.PanelOGLIndependentBackBuffers.SuspendLayout();
			this.PanelUseOGLVersion.SuspendLayout();
			this.PanelAltOGLManufacturerName.SuspendLayout();
			this.PanelOGLOverlay.SuspendLayout();
			this.PanelHUD.SuspendLayout();
			this.PanelFlip.SuspendLayout();
			this.PanelTextureFiltering.SuspendLayout();
			this.PanelAntialiasing.SuspendLayout();
			this.PanelGigacolor.SuspendLayout();
			this.PanelApplicationSpecific.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImageLinkBrowse
			// 
			this.ImageLinkBrowse.AccessibleDescription = ((string)(resources.GetObject("ImageLinkBrowse.AccessibleDescription")));
			this.ImageLinkBrowse.AccessibleName = ((string)(resources.GetObject("ImageLinkBrowse.AccessibleName")));
			this.ImageLinkBrowse.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkBrowse.Anchor")));
			this.ImageLinkBrowse.AutoScroll = ((bool)(resources.GetObject("ImageLinkBrowse.AutoScroll")));
			this.ImageLinkBrowse.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkBrowse.AutoScrollMargin")));
			this.ImageLinkBrowse.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkBrowse.AutoScrollMinSize")));
			this.ImageLinkBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBrowse.BackgroundImage")));
			this.ImageLinkBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkBrowse.Dock")));
			this.ImageLinkBrowse.Enabled = ((bool)(resources.GetObject("ImageLinkBrowse.Enabled")));
			this.ImageLinkBrowse.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkBrowse.Font")));
			this.ImageLinkBrowse.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBrowse.HoveringImage")));
			this.ImageLinkBrowse.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBrowse.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBrowse.Image")));
			this.ImageLinkBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBrowse.ImeMode")));
			this.ImageLinkBrowse.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBrowse.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBrowse.Location")));
			this.ImageLinkBrowse.Name = "ImageLinkBrowse";
			this.ImageLinkBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBrowse.RightToLeft")));
			this.ImageLinkBrowse.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBrowse.Size")));
			this.ImageLinkBrowse.TabIndex = ((int)(resources.GetObject("ImageLinkBrowse.TabIndex")));
			this.ImageLinkBrowse.Text = resources.GetString("ImageLinkBrowse.Text");
			this.ImageLinkBrowse.Visible = ((bool)(resources.GetObject("ImageLinkBrowse.Visible")));
			this.ImageLinkBrowse.Click += new System.EventHandler(this.ImageLinkBrowse_Click);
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
			this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
			this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
			this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
			this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
			this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
			this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
			this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// ImageLinkOk
			// 
			this.ImageLinkOk.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOk.AccessibleDescription")));
			this.ImageLinkOk.AccessibleName = ((string)(resources.GetObject("ImageLinkOk.AccessibleName")));
			this.ImageLinkOk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOk.Anchor")));
			this.ImageLinkOk.AutoScroll = ((bool)(resources.GetObject("ImageLinkOk.AutoScroll")));
			this.ImageLinkOk.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.AutoScrollMargin")));
			this.ImageLinkOk.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.AutoScrollMinSize")));
			this.ImageLinkOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.BackgroundImage")));
			this.ImageLinkOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOk.Dock")));
			this.ImageLinkOk.Enabled = ((bool)(resources.GetObject("ImageLinkOk.Enabled")));
			this.ImageLinkOk.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOk.Font")));
			this.ImageLinkOk.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.HoveringImage")));
			this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOk.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.Image")));
			this.ImageLinkOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOk.ImeMode")));
			this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOk.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOk.Location")));
			this.ImageLinkOk.Name = "ImageLinkOk";
			this.ImageLinkOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOk.RightToLeft")));
			this.ImageLinkOk.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.Size")));
			this.ImageLinkOk.TabIndex = ((int)(resources.GetObject("ImageLinkOk.TabIndex")));
			this.ImageLinkOk.Text = resources.GetString("ImageLinkOk.Text");
			this.ImageLinkOk.Visible = ((bool)(resources.GetObject("ImageLinkOk.Visible")));
			this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
			// 
			// ImageLinkExport
			// 
			this.ImageLinkExport.AccessibleDescription = ((string)(resources.GetObject("ImageLinkExport.AccessibleDescription")));
			this.ImageLinkExport.AccessibleName = ((string)(resources.GetObject("ImageLinkExport.AccessibleName")));
			this.ImageLinkExport.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkExport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkExport.Anchor")));
			this.ImageLinkExport.AutoScroll = ((bool)(resources.GetObject("ImageLinkExport.AutoScroll")));
			this.ImageLinkExport.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkExport.AutoScrollMargin")));
			this.ImageLinkExport.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkExport.AutoScrollMinSize")));
			this.ImageLinkExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkExport.BackgroundImage")));
			this.ImageLinkExport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkExport.Dock")));
			this.ImageLinkExport.Enabled = ((bool)(resources.GetObject("ImageLinkExport.Enabled")));
			this.ImageLinkExport.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkExport.Font")));
			this.ImageLinkExport.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkExport.HoveringImage")));
			this.ImageLinkExport.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkExport.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkExport.Image")));
			this.ImageLinkExport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkExport.ImeMode")));
			this.ImageLinkExport.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkExport.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkExport.Location")));
			this.ImageLinkExport.Name = "ImageLinkExport";
			this.ImageLinkExport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkExport.RightToLeft")));
			this.ImageLinkExport.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkExport.Size")));
			this.ImageLinkExport.TabIndex = ((int)(resources.GetObject("ImageLinkExport.TabIndex")));
			this.ImageLinkExport.Text = resources.GetString("ImageLinkExport.Text");
			this.ImageLinkExport.Visible = ((bool)(resources.GetObject("ImageLinkExport.Visible")));
			this.ImageLinkExport.Click += new System.EventHandler(this.ImageLinkExport_Click);
			// 
			// ImageLinkImport
			// 
			this.ImageLinkImport.AccessibleDescription = ((string)(resources.GetObject("ImageLinkImport.AccessibleDescription")));
			this.ImageLinkImport.AccessibleName = ((string)(resources.GetObject("ImageLinkImport.AccessibleName")));
			this.ImageLinkImport.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkImport.Anchor")));
			this.ImageLinkImport.AutoScroll = ((bool)(resources.GetObject("ImageLinkImport.AutoScroll")));
			this.ImageLinkImport.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkImport.AutoScrollMargin")));
			this.ImageLinkImport.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkImport.AutoScrollMinSize")));
			this.ImageLinkImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkImport.BackgroundImage")));
			this.ImageLinkImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkImport.Dock")));
			this.ImageLinkImport.Enabled = ((bool)(resources.GetObject("ImageLinkImport.Enabled")));
			this.ImageLinkImport.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkImport.Font")));
			this.ImageLinkImport.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkImport.HoveringImage")));
			this.ImageLinkImport.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkImport.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkImport.Image")));
			this.ImageLinkImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkImport.ImeMode")));
			this.ImageLinkImport.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkImport.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkImport.Location")));
			this.ImageLinkImport.Name = "ImageLinkImport";
			this.ImageLinkImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkImport.RightToLeft")));
			this.ImageLinkImport.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkImport.Size")));
			this.ImageLinkImport.TabIndex = ((int)(resources.GetObject("ImageLinkImport.TabIndex")));
			this.ImageLinkImport.Text = resources.GetString("ImageLinkImport.Text");
			this.ImageLinkImport.Visible = ((bool)(resources.GetObject("ImageLinkImport.Visible")));
			this.ImageLinkImport.Click += new System.EventHandler(this.ImageLinkImport_Click);
			// 
			// ImageLinkPresets
			// 
			this.ImageLinkPresets.AccessibleDescription = ((string)(resources.GetObject("ImageLinkPresets.AccessibleDescription")));
			this.ImageLinkPresets.AccessibleName = ((string)(resources.GetObject("ImageLinkPresets.AccessibleName")));
			this.ImageLinkPresets.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPresets.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkPresets.Anchor")));
			this.ImageLinkPresets.AutoScroll = ((bool)(resources.GetObject("ImageLinkPresets.AutoScroll")));
			this.ImageLinkPresets.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkPresets.AutoScrollMargin")));
			this.ImageLinkPresets.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkPresets.AutoScrollMinSize")));
			this.ImageLinkPresets.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPresets.BackgroundImage")));
			this.ImageLinkPresets.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkPresets.Dock")));
			this.ImageLinkPresets.Enabled = ((bool)(resources.GetObject("ImageLinkPresets.Enabled")));
			this.ImageLinkPresets.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkPresets.Font")));
			this.ImageLinkPresets.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPresets.HoveringImage")));
			this.ImageLinkPresets.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPresets.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkPresets.Image")));
			this.ImageLinkPresets.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkPresets.ImeMode")));
			this.ImageLinkPresets.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPresets.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkPresets.Location")));
			this.ImageLinkPresets.Name = "ImageLinkPresets";
			this.ImageLinkPresets.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkPresets.RightToLeft")));
			this.ImageLinkPresets.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkPresets.Size")));
			this.ImageLinkPresets.TabIndex = ((int)(resources.GetObject("ImageLinkPresets.TabIndex")));
			this.ImageLinkPresets.Text = resources.GetString("ImageLinkPresets.Text");
			this.ImageLinkPresets.Visible = ((bool)(resources.GetObject("ImageLinkPresets.Visible")));
			this.ImageLinkPresets.Click += new System.EventHandler(this.ImageLinkPresets_Click);
			// 
			// PanelLeft
			// 
			this.PanelLeft.AccessibleDescription = ((string)(resources.GetObject("PanelLeft.AccessibleDescription")));
			this.PanelLeft.AccessibleName = ((string)(resources.GetObject("PanelLeft.AccessibleName")));
			this.PanelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelLeft.Anchor")));
			this.PanelLeft.AutoScroll = ((bool)(resources.GetObject("PanelLeft.AutoScroll")));
			this.PanelLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelLeft.AutoScrollMargin")));
			this.PanelLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelLeft.AutoScrollMinSize")));
			this.PanelLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelLeft.BackgroundImage")));
			this.PanelLeft.Controls.Add(this.PanelSettings);
			this.PanelLeft.Controls.Add(this.LabelDefaultSettings);
			this.PanelLeft.Controls.Add(this.PanelApplicationSpecific);
			this.PanelLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelLeft.Dock")));
			this.PanelLeft.Enabled = ((bool)(resources.GetObject("PanelLeft.Enabled")));
			this.PanelLeft.Font = ((System.Drawing.Font)(resources.GetObject("PanelLeft.Font")));
			this.PanelLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelLeft.ImeMode")));
			this.PanelLeft.Location = ((System.Drawing.Point)(resources.GetObject("PanelLeft.Location")));
			this.PanelLeft.Name = "PanelLeft";
			this.PanelLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelLeft.RightToLeft")));
			this.PanelLeft.Size = ((System.Drawing.Size)(resources.GetObject("PanelLeft.Size")));
			this.PanelLeft.TabIndex = ((int)(resources.GetObject("PanelLeft.TabIndex")));
			this.PanelLeft.Text = resources.GetString("PanelLeft.Text");
			this.PanelLeft.Visible = ((bool)(resources.GetObject("PanelLeft.Visible")));
			// 
			// PanelSettings
			// 
			this.PanelSettings.AccessibleDescription = ((string)(resources.GetObject("PanelSettings.AccessibleDescription")));
			this.PanelSettings.AccessibleName = ((string)(resources.GetObject("PanelSettings.AccessibleName")));
			this.PanelSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelSettings.Anchor")));
			this.PanelSettings.AutoScroll = ((bool)(resources.GetObject("PanelSettings.AutoScroll")));
			this.PanelSettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelSettings.AutoScrollMargin")));
			this.PanelSettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelSettings.AutoScrollMinSize")));
			this.PanelSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelSettings.BackgroundImage")));
			this.PanelSettings.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelSettings.Controls.Add(this.PanelOGLIndependentBackBuffers);
			this.PanelSettings.Controls.Add(this.PanelUseOGLVersion);
			this.PanelSettings.Controls.Add(this.PanelAltOGLManufacturerName);
			this.PanelSettings.Controls.Add(this.PanelOGLOverlay);
			this.PanelSettings.Controls.Add(this.PanelHUD);
			this.PanelSettings.Controls.Add(this.PanelFlip);
			this.PanelSettings.Controls.Add(this.PanelTextureFiltering);
			this.PanelSettings.Controls.Add(this.PanelAntialiasing);
			this.PanelSettings.Controls.Add(this.PanelGigacolor);
			this.PanelSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelSettings.Dock")));
			this.PanelSettings.Enabled = ((bool)(resources.GetObject("PanelSettings.Enabled")));
			this.PanelSettings.Font = ((System.Drawing.Font)(resources.GetObject("PanelSettings.Font")));
			this.PanelSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelSettings.ImeMode")));
			this.PanelSettings.Location = ((System.Drawing.Point)(resources.GetObject("PanelSettings.Location")));
			this.PanelSettings.Name = "PanelSettings";
			this.PanelSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelSettings.RightToLeft")));
			this.PanelSettings.Size = ((System.Drawing.Size)(resources.GetObject("PanelSettings.Size")));
			this.PanelSettings.TabIndex = ((int)(resources.GetObject("PanelSettings.TabIndex")));
			this.PanelSettings.Text = resources.GetString("PanelSettings.Text");
			this.PanelSettings.Visible = ((bool)(resources.GetObject("PanelSettings.Visible")));
			// 
			// PanelOGLIndependentBackBuffers
			// 
			this.PanelOGLIndependentBackBuffers.AccessibleDescription = ((string)(resources.GetObject("PanelOGLIndependentBackBuffers.AccessibleDescription")));
			this.PanelOGLIndependentBackBuffers.AccessibleName = ((string)(resources.GetObject("PanelOGLIndependentBackBuffers.AccessibleName")));
			this.PanelOGLIndependentBackBuffers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelOGLIndependentBackBuffers.Anchor")));
			this.PanelOGLIndependentBackBuffers.AutoScroll = ((bool)(resources.GetObject("PanelOGLIndependentBackBuffers.AutoScroll")));
			this.PanelOGLIndependentBackBuffers.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelOGLIndependentBackBuffers.AutoScrollMargin")));
			this.PanelOGLIndependentBackBuffers.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelOGLIndependentBackBuffers.AutoScrollMinSize")));
			this.PanelOGLIndependentBackBuffers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelOGLIndependentBackBuffers.BackgroundImage")));
			this.PanelOGLIndependentBackBuffers.Controls.Add(this.CheckBoxOGLIndependentBackBuffers);
			this.PanelOGLIndependentBackBuffers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelOGLIndependentBackBuffers.Dock")));
			this.PanelOGLIndependentBackBuffers.Enabled = ((bool)(resources.GetObject("PanelOGLIndependentBackBuffers.Enabled")));
			this.PanelOGLIndependentBackBuffers.Font = ((System.Drawing.Font)(resources.GetObject("PanelOGLIndependentBackBuffers.Font")));
			this.PanelOGLIndependentBackBuffers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelOGLIndependentBackBuffers.ImeMode")));
			this.PanelOGLIndependentBackBuffers.Location = ((System.Drawing.Point)(resources.GetObject("PanelOGLIndependentBackBuffers.Location")));
			this.PanelOGLIndependentBackBuffers.Name = "PanelOGLIndependentBackBuffers";
			this.PanelOGLIndependentBackBuffers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelOGLIndependentBackBuffers.RightToLeft")));
			this.PanelOGLIndependentBackBuffers.Size = ((System.Drawing.Size)(resources.GetObject("PanelOGLIndependentBackBuffers.Size")));
			this.PanelOGLIndependentBackBuffers.TabIndex = ((int)(resources.GetObject("PanelOGLIndependentBackBuffers.TabIndex")));
			this.PanelOGLIndependentBackBuffers.Text = resources.GetString("PanelOGLIndependentBackBuffers.Text");
			this.PanelOGLIndependentBackBuffers.Visible = ((bool)(resources.GetObject("PanelOGLIndependentBackBuffers.Visible")));
			// 
			// CheckBoxOGLIndependentBackBuffers
			// 
			this.CheckBoxOGLIndependentBackBuffers.AccessibleDescription = ((string)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.AccessibleDescription")));
			this.CheckBoxOGLIndependentBackBuffers.AccessibleName = ((string)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.AccessibleName")));
			this.CheckBoxOGLIndependentBackBuffers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Anchor")));
			this.CheckBoxOGLIndependentBackBuffers.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Appearance")));
			this.CheckBoxOGLIndependentBackBuffers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.BackgroundImage")));
			this.CheckBoxOGLIndependentBackBuffers.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.CheckAlign")));
			this.CheckBoxOGLIndependentBackBuffers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Dock")));
			this.CheckBoxOGLIndependentBackBuffers.Enabled = ((bool)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Enabled")));
			this.CheckBoxOGLIndependentBackBuffers.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.FlatStyle")));
			this.CheckBoxOGLIndependentBackBuffers.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Font")));
			this.CheckBoxOGLIndependentBackBuffers.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Image")));
			this.CheckBoxOGLIndependentBackBuffers.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.ImageAlign")));
			this.CheckBoxOGLIndependentBackBuffers.ImageIndex = ((int)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.ImageIndex")));
			this.CheckBoxOGLIndependentBackBuffers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.ImeMode")));
			this.CheckBoxOGLIndependentBackBuffers.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Location")));
			this.CheckBoxOGLIndependentBackBuffers.Name = "CheckBoxOGLIndependentBackBuffers";
			this.CheckBoxOGLIndependentBackBuffers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.RightToLeft")));
			this.CheckBoxOGLIndependentBackBuffers.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Size")));
			this.CheckBoxOGLIndependentBackBuffers.TabIndex = ((int)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.TabIndex")));
			this.CheckBoxOGLIndependentBackBuffers.Text = resources.GetString("CheckBoxOGLIndependentBackBuffers.Text");
			this.CheckBoxOGLIndependentBackBuffers.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.TextAlign")));
			this.CheckBoxOGLIndependentBackBuffers.Visible = ((bool)(resources.GetObject("CheckBoxOGLIndependentBackBuffers.Visible")));
			this.CheckBoxOGLIndependentBackBuffers.CheckedChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// PanelUseOGLVersion
			// 
			this.PanelUseOGLVersion.AccessibleDescription = ((string)(resources.GetObject("PanelUseOGLVersion.AccessibleDescription")));
			this.PanelUseOGLVersion.AccessibleName = ((string)(resources.GetObject("PanelUseOGLVersion.AccessibleName")));
			this.PanelUseOGLVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelUseOGLVersion.Anchor")));
			this.PanelUseOGLVersion.AutoScroll = ((bool)(resources.GetObject("PanelUseOGLVersion.AutoScroll")));
			this.PanelUseOGLVersion.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelUseOGLVersion.AutoScrollMargin")));
			this.PanelUseOGLVersion.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelUseOGLVersion.AutoScrollMinSize")));
			this.PanelUseOGLVersion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelUseOGLVersion.BackgroundImage")));
			this.PanelUseOGLVersion.Controls.Add(this.ComboBoxUseOGLVersion);
			this.PanelUseOGLVersion.Controls.Add(this.LabelUseOGLVersion);
			this.PanelUseOGLVersion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelUseOGLVersion.Dock")));
			this.PanelUseOGLVersion.Enabled = ((bool)(resources.GetObject("PanelUseOGLVersion.Enabled")));
			this.PanelUseOGLVersion.Font = ((System.Drawing.Font)(resources.GetObject("PanelUseOGLVersion.Font")));
			this.PanelUseOGLVersion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelUseOGLVersion.ImeMode")));
			this.PanelUseOGLVersion.Location = ((System.Drawing.Point)(resources.GetObject("PanelUseOGLVersion.Location")));
			this.PanelUseOGLVersion.Name = "PanelUseOGLVersion";
			this.PanelUseOGLVersion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelUseOGLVersion.RightToLeft")));
			this.PanelUseOGLVersion.Size = ((System.Drawing.Size)(resources.GetObject("PanelUseOGLVersion.Size")));
			this.PanelUseOGLVersion.TabIndex = ((int)(resources.GetObject("PanelUseOGLVersion.TabIndex")));
			this.PanelUseOGLVersion.Text = resources.GetString("PanelUseOGLVersion.Text");
			this.PanelUseOGLVersion.Visible = ((bool)(resources.GetObject("PanelUseOGLVersion.Visible")));
			// 
			// ComboBoxUseOGLVersion
			// 
			this.ComboBoxUseOGLVersion.AccessibleDescription = ((string)(resources.GetObject("ComboBoxUseOGLVersion.AccessibleDescription")));
			this.ComboBoxUseOGLVersion.AccessibleName = ((string)(resources.GetObject("ComboBoxUseOGLVersion.AccessibleName")));
			this.ComboBoxUseOGLVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxUseOGLVersion.Anchor")));
			this.ComboBoxUseOGLVersion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxUseOGLVersion.BackgroundImage")));
			this.ComboBoxUseOGLVersion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxUseOGLVersion.Dock")));
			this.ComboBoxUseOGLVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxUseOGLVersion.Enabled = ((bool)(resources.GetObject("ComboBoxUseOGLVersion.Enabled")));
			this.ComboBoxUseOGLVersion.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxUseOGLVersion.Font")));
			this.ComboBoxUseOGLVersion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxUseOGLVersion.ImeMode")));
			this.ComboBoxUseOGLVersion.IntegralHeight = ((bool)(resources.GetObject("ComboBoxUseOGLVersion.IntegralHeight")));
			this.ComboBoxUseOGLVersion.ItemHeight = ((int)(resources.GetObject("ComboBoxUseOGLVersion.ItemHeight")));
			this.ComboBoxUseOGLVersion.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxUseOGLVersion.Location")));
			this.ComboBoxUseOGLVersion.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxUseOGLVersion.MaxDropDownItems")));
			this.ComboBoxUseOGLVersion.MaxLength = ((int)(resources.GetObject("ComboBoxUseOGLVersion.MaxLength")));
			this.ComboBoxUseOGLVersion.Name = "ComboBoxUseOGLVersion";
			this.ComboBoxUseOGLVersion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxUseOGLVersion.RightToLeft")));
			this.ComboBoxUseOGLVersion.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxUseOGLVersion.Size")));
			this.ComboBoxUseOGLVersion.TabIndex = ((int)(resources.GetObject("ComboBoxUseOGLVersion.TabIndex")));
			this.ComboBoxUseOGLVersion.Text = resources.GetString("ComboBoxUseOGLVersion.Text");
			this.ComboBoxUseOGLVersion.Visible = ((bool)(resources.GetObject("ComboBoxUseOGLVersion.Visible")));
			this.ComboBoxUseOGLVersion.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// LabelUseOGLVersion
			// 
			this.LabelUseOGLVersion.AccessibleDescription = ((string)(resources.GetObject("LabelUseOGLVersion.AccessibleDescription")));
			this.LabelUseOGLVersion.AccessibleName = ((string)(resources.GetObject("LabelUseOGLVersion.AccessibleName")));
			this.LabelUseOGLVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelUseOGLVersion.Anchor")));
			this.LabelUseOGLVersion.AutoSize = ((bool)(resources.GetObject("LabelUseOGLVersion.AutoSize")));
			this.LabelUseOGLVersion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelUseOGLVersion.Dock")));
			this.LabelUseOGLVersion.Enabled = ((bool)(resources.GetObject("LabelUseOGLVersion.Enabled")));
			this.LabelUseOGLVersion.Font = ((System.Drawing.Font)(resources.GetObject("LabelUseOGLVersion.Font")));
			this.LabelUseOGLVersion.Image = ((System.Drawing.Image)(resources.GetObject("LabelUseOGLVersion.Image")));
			this.LabelUseOGLVersion.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelUseOGLVersion.ImageAlign")));
			this.LabelUseOGLVersion.ImageIndex = ((int)(resources.GetObject("LabelUseOGLVersion.ImageIndex")));
			this.LabelUseOGLVersion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelUseOGLVersion.ImeMode")));
			this.LabelUseOGLVersion.Location = ((System.Drawing.Point)(resources.GetObject("LabelUseOGLVersion.Location")));
			this.LabelUseOGLVersion.Name = "LabelUseOGLVersion";
			this.LabelUseOGLVersion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelUseOGLVersion.RightToLeft")));
			this.LabelUseOGLVersion.Size = ((System.Drawing.Size)(resources.GetObject("LabelUseOGLVersion.Size")));
			this.LabelUseOGLVersion.TabIndex = ((int)(resources.GetObject("LabelUseOGLVersion.TabIndex")));
			this.LabelUseOGLVersion.Text = resources.GetString("LabelUseOGLVersion.Text");
			this.LabelUseOGLVersion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelUseOGLVersion.TextAlign")));
			this.LabelUseOGLVersion.Visible = ((bool)(resources.GetObject("LabelUseOGLVersion.Visible")));
			// 
			// PanelAltOGLManufacturerName
			// 
			this.PanelAltOGLManufacturerName.AccessibleDescription = ((string)(resources.GetObject("PanelAltOGLManufacturerName.AccessibleDescription")));
			this.PanelAltOGLManufacturerName.AccessibleName = ((string)(resources.GetObject("PanelAltOGLManufacturerName.AccessibleName")));
			this.PanelAltOGLManufacturerName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAltOGLManufacturerName.Anchor")));
			this.PanelAltOGLManufacturerName.AutoScroll = ((bool)(resources.GetObject("PanelAltOGLManufacturerName.AutoScroll")));
			this.PanelAltOGLManufacturerName.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAltOGLManufacturerName.AutoScrollMargin")));
			this.PanelAltOGLManufacturerName.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAltOGLManufacturerName.AutoScrollMinSize")));
			this.PanelAltOGLManufacturerName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAltOGLManufacturerName.BackgroundImage")));
			this.PanelAltOGLManufacturerName.Controls.Add(this.CheckBoxAltOGLManufacturerName);
			this.PanelAltOGLManufacturerName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAltOGLManufacturerName.Dock")));
			this.PanelAltOGLManufacturerName.Enabled = ((bool)(resources.GetObject("PanelAltOGLManufacturerName.Enabled")));
			this.PanelAltOGLManufacturerName.Font = ((System.Drawing.Font)(resources.GetObject("PanelAltOGLManufacturerName.Font")));
			this.PanelAltOGLManufacturerName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAltOGLManufacturerName.ImeMode")));
			this.PanelAltOGLManufacturerName.Location = ((System.Drawing.Point)(resources.GetObject("PanelAltOGLManufacturerName.Location")));
			this.PanelAltOGLManufacturerName.Name = "PanelAltOGLManufacturerName";
			this.PanelAltOGLManufacturerName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAltOGLManufacturerName.RightToLeft")));
			this.PanelAltOGLManufacturerName.Size = ((System.Drawing.Size)(resources.GetObject("PanelAltOGLManufacturerName.Size")));
			this.PanelAltOGLManufacturerName.TabIndex = ((int)(resources.GetObject("PanelAltOGLManufacturerName.TabIndex")));
			this.PanelAltOGLManufacturerName.Text = resources.GetString("PanelAltOGLManufacturerName.Text");
			this.PanelAltOGLManufacturerName.Visible = ((bool)(resources.GetObject("PanelAltOGLManufacturerName.Visible")));
			// 
			// CheckBoxAltOGLManufacturerName
			// 
			this.CheckBoxAltOGLManufacturerName.AccessibleDescription = ((string)(resources.GetObject("CheckBoxAltOGLManufacturerName.AccessibleDescription")));
			this.CheckBoxAltOGLManufacturerName.AccessibleName = ((string)(resources.GetObject("CheckBoxAltOGLManufacturerName.AccessibleName")));
			this.CheckBoxAltOGLManufacturerName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxAltOGLManufacturerName.Anchor")));
			this.CheckBoxAltOGLManufacturerName.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxAltOGLManufacturerName.Appearance")));
			this.CheckBoxAltOGLManufacturerName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxAltOGLManufacturerName.BackgroundImage")));
			this.CheckBoxAltOGLManufacturerName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxAltOGLManufacturerName.CheckAlign")));
			this.CheckBoxAltOGLManufacturerName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxAltOGLManufacturerName.Dock")));
			this.CheckBoxAltOGLManufacturerName.Enabled = ((bool)(resources.GetObject("CheckBoxAltOGLManufacturerName.Enabled")));
			this.CheckBoxAltOGLManufacturerName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxAltOGLManufacturerName.FlatStyle")));
			this.CheckBoxAltOGLManufacturerName.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxAltOGLManufacturerName.Font")));
			this.CheckBoxAltOGLManufacturerName.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxAltOGLManufacturerName.Image")));
			this.CheckBoxAltOGLManufacturerName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxAltOGLManufacturerName.ImageAlign")));
			this.CheckBoxAltOGLManufacturerName.ImageIndex = ((int)(resources.GetObject("CheckBoxAltOGLManufacturerName.ImageIndex")));
			this.CheckBoxAltOGLManufacturerName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxAltOGLManufacturerName.ImeMode")));
			this.CheckBoxAltOGLManufacturerName.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxAltOGLManufacturerName.Location")));
			this.CheckBoxAltOGLManufacturerName.Name = "CheckBoxAltOGLManufacturerName";
			this.CheckBoxAltOGLManufacturerName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxAltOGLManufacturerName.RightToLeft")));
			this.CheckBoxAltOGLManufacturerName.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxAltOGLManufacturerName.Size")));
			this.CheckBoxAltOGLManufacturerName.TabIndex = ((int)(resources.GetObject("CheckBoxAltOGLManufacturerName.TabIndex")));
			this.CheckBoxAltOGLManufacturerName.Text = resources.GetString("CheckBoxAltOGLManufacturerName.Text");
			this.CheckBoxAltOGLManufacturerName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxAltOGLManufacturerName.TextAlign")));
			this.CheckBoxAltOGLManufacturerName.Visible = ((bool)(resources.GetObject("CheckBoxAltOGLManufacturerName.Visible")));
			this.CheckBoxAltOGLManufacturerName.CheckedChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// PanelOGLOverlay
			// 
			this.PanelOGLOverlay.AccessibleDescription = ((string)(resources.GetObject("PanelOGLOverlay.AccessibleDescription")));
			this.PanelOGLOverlay.AccessibleName = ((string)(resources.GetObject("PanelOGLOverlay.AccessibleName")));
			this.PanelOGLOverlay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelOGLOverlay.Anchor")));
			this.PanelOGLOverlay.AutoScroll = ((bool)(resources.GetObject("PanelOGLOverlay.AutoScroll")));
			this.PanelOGLOverlay.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelOGLOverlay.AutoScrollMargin")));
			this.PanelOGLOverlay.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelOGLOverlay.AutoScrollMinSize")));
			this.PanelOGLOverlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelOGLOverlay.BackgroundImage")));
			this.PanelOGLOverlay.Controls.Add(this.CheckBoxOGLOverlay);
			this.PanelOGLOverlay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelOGLOverlay.Dock")));
			this.PanelOGLOverlay.Enabled = ((bool)(resources.GetObject("PanelOGLOverlay.Enabled")));
			this.PanelOGLOverlay.Font = ((System.Drawing.Font)(resources.GetObject("PanelOGLOverlay.Font")));
			this.PanelOGLOverlay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelOGLOverlay.ImeMode")));
			this.PanelOGLOverlay.Location = ((System.Drawing.Point)(resources.GetObject("PanelOGLOverlay.Location")));
			this.PanelOGLOverlay.Name = "PanelOGLOverlay";
			this.PanelOGLOverlay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelOGLOverlay.RightToLeft")));
			this.PanelOGLOverlay.Size = ((System.Drawing.Size)(resources.GetObject("PanelOGLOverlay.Size")));
			this.PanelOGLOverlay.TabIndex = ((int)(resources.GetObject("PanelOGLOverlay.TabIndex")));
			this.PanelOGLOverlay.Text = resources.GetString("PanelOGLOverlay.Text");
			this.PanelOGLOverlay.Visible = ((bool)(resources.GetObject("PanelOGLOverlay.Visible")));
			// 
			// CheckBoxOGLOverlay
			// 
			this.CheckBoxOGLOverlay.AccessibleDescription = ((string)(resources.GetObject("CheckBoxOGLOverlay.AccessibleDescription")));
			this.CheckBoxOGLOverlay.AccessibleName = ((string)(resources.GetObject("CheckBoxOGLOverlay.AccessibleName")));
			this.CheckBoxOGLOverlay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxOGLOverlay.Anchor")));
			this.CheckBoxOGLOverlay.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxOGLOverlay.Appearance")));
			this.CheckBoxOGLOverlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxOGLOverlay.BackgroundImage")));
			this.CheckBoxOGLOverlay.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOGLOverlay.CheckAlign")));
			this.CheckBoxOGLOverlay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxOGLOverlay.Dock")));
			this.CheckBoxOGLOverlay.Enabled = ((bool)(resources.GetObject("CheckBoxOGLOverlay.Enabled")));
			this.CheckBoxOGLOverlay.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxOGLOverlay.FlatStyle")));
			this.CheckBoxOGLOverlay.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxOGLOverlay.Font")));
			this.CheckBoxOGLOverlay.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxOGLOverlay.Image")));
			this.CheckBoxOGLOverlay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOGLOverlay.ImageAlign")));
			this.CheckBoxOGLOverlay.ImageIndex = ((int)(resources.GetObject("CheckBoxOGLOverlay.ImageIndex")));
			this.CheckBoxOGLOverlay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxOGLOverlay.ImeMode")));
			this.CheckBoxOGLOverlay.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxOGLOverlay.Location")));
			this.CheckBoxOGLOverlay.Name = "CheckBoxOGLOverlay";
			this.CheckBoxOGLOverlay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxOGLOverlay.RightToLeft")));
			this.CheckBoxOGLOverlay.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxOGLOverlay.Size")));
			this.CheckBoxOGLOverlay.TabIndex = ((int)(resources.GetObject("CheckBoxOGLOverlay.TabIndex")));
			this.CheckBoxOGLOverlay.Text = resources.GetString("CheckBoxOGLOverlay.Text");
			this.CheckBoxOGLOverlay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOGLOverlay.TextAlign")));
			this.CheckBoxOGLOverlay.Visible = ((bool)(resources.GetObject("CheckBoxOGLOverlay.Visible")));
			this.CheckBoxOGLOverlay.CheckedChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// PanelHUD
			// 
			this.PanelHUD.AccessibleDescription = ((string)(resources.GetObject("PanelHUD.AccessibleDescription")));
			this.PanelHUD.AccessibleName = ((string)(resources.GetObject("PanelHUD.AccessibleName")));
			this.PanelHUD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelHUD.Anchor")));
			this.PanelHUD.AutoScroll = ((bool)(resources.GetObject("PanelHUD.AutoScroll")));
			this.PanelHUD.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelHUD.AutoScrollMargin")));
			this.PanelHUD.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelHUD.AutoScrollMinSize")));
			this.PanelHUD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelHUD.BackgroundImage")));
			this.PanelHUD.Controls.Add(this.CheckBoxHUD);
			this.PanelHUD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelHUD.Dock")));
			this.PanelHUD.Enabled = ((bool)(resources.GetObject("PanelHUD.Enabled")));
			this.PanelHUD.Font = ((System.Drawing.Font)(resources.GetObject("PanelHUD.Font")));
			this.PanelHUD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelHUD.ImeMode")));
			this.PanelHUD.Location = ((System.Drawing.Point)(resources.GetObject("PanelHUD.Location")));
			this.PanelHUD.Name = "PanelHUD";
			this.PanelHUD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelHUD.RightToLeft")));
			this.PanelHUD.Size = ((System.Drawing.Size)(resources.GetObject("PanelHUD.Size")));
			this.PanelHUD.TabIndex = ((int)(resources.GetObject("PanelHUD.TabIndex")));
			this.PanelHUD.Text = resources.GetString("PanelHUD.Text");
			this.PanelHUD.Visible = ((bool)(resources.GetObject("PanelHUD.Visible")));
			// 
			// CheckBoxHUD
			// 
			this.CheckBoxHUD.AccessibleDescription = ((string)(resources.GetObject("CheckBoxHUD.AccessibleDescription")));
			this.CheckBoxHUD.AccessibleName = ((string)(resources.GetObject("CheckBoxHUD.AccessibleName")));
			this.CheckBoxHUD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxHUD.Anchor")));
			this.CheckBoxHUD.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxHUD.Appearance")));
			this.CheckBoxHUD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxHUD.BackgroundImage")));
			this.CheckBoxHUD.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHUD.CheckAlign")));
			this.CheckBoxHUD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxHUD.Dock")));
			this.CheckBoxHUD.Enabled = ((bool)(resources.GetObject("CheckBoxHUD.Enabled")));
			this.CheckBoxHUD.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxHUD.FlatStyle")));
			this.CheckBoxHUD.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxHUD.Font")));
			this.CheckBoxHUD.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxHUD.Image")));
			this.CheckBoxHUD.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHUD.ImageAlign")));
			this.CheckBoxHUD.ImageIndex = ((int)(resources.GetObject("CheckBoxHUD.ImageIndex")));
			this.CheckBoxHUD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxHUD.ImeMode")));
			this.CheckBoxHUD.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxHUD.Location")));
			this.CheckBoxHUD.Name = "CheckBoxHUD";
			this.CheckBoxHUD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxHUD.RightToLeft")));
			this.CheckBoxHUD.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxHUD.Size")));
			this.CheckBoxHUD.TabIndex = ((int)(resources.GetObject("CheckBoxHUD.TabIndex")));
			this.CheckBoxHUD.Text = resources.GetString("CheckBoxHUD.Text");
			this.CheckBoxHUD.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHUD.TextAlign")));
			this.CheckBoxHUD.Visible = ((bool)(resources.GetObject("CheckBoxHUD.Visible")));
			this.CheckBoxHUD.CheckedChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// PanelFlip
			// 
			this.PanelFlip.AccessibleDescription = ((string)(resources.GetObject("PanelFlip.AccessibleDescription")));
			this.PanelFlip.AccessibleName = ((string)(resources.GetObject("PanelFlip.AccessibleName")));
			this.PanelFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelFlip.Anchor")));
			this.PanelFlip.AutoScroll = ((bool)(resources.GetObject("PanelFlip.AutoScroll")));
			this.PanelFlip.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelFlip.AutoScrollMargin")));
			this.PanelFlip.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelFlip.AutoScrollMinSize")));
			this.PanelFlip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelFlip.BackgroundImage")));
			this.PanelFlip.Controls.Add(this.ComboBoxFlip);
			this.PanelFlip.Controls.Add(this.LabelPageFlip);
			this.PanelFlip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelFlip.Dock")));
			this.PanelFlip.Enabled = ((bool)(resources.GetObject("PanelFlip.Enabled")));
			this.PanelFlip.Font = ((System.Drawing.Font)(resources.GetObject("PanelFlip.Font")));
			this.PanelFlip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelFlip.ImeMode")));
			this.PanelFlip.Location = ((System.Drawing.Point)(resources.GetObject("PanelFlip.Location")));
			this.PanelFlip.Name = "PanelFlip";
			this.PanelFlip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelFlip.RightToLeft")));
			this.PanelFlip.Size = ((System.Drawing.Size)(resources.GetObject("PanelFlip.Size")));
			this.PanelFlip.TabIndex = ((int)(resources.GetObject("PanelFlip.TabIndex")));
			this.PanelFlip.Text = resources.GetString("PanelFlip.Text");
			this.PanelFlip.Visible = ((bool)(resources.GetObject("PanelFlip.Visible")));
			// 
			// ComboBoxFlip
			// 
			this.ComboBoxFlip.AccessibleDescription = ((string)(resources.GetObject("ComboBoxFlip.AccessibleDescription")));
			this.ComboBoxFlip.AccessibleName = ((string)(resources.GetObject("ComboBoxFlip.AccessibleName")));
			this.ComboBoxFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxFlip.Anchor")));
			this.ComboBoxFlip.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxFlip.BackgroundImage")));
			this.ComboBoxFlip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxFlip.Dock")));
			this.ComboBoxFlip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxFlip.Enabled = ((bool)(resources.GetObject("ComboBoxFlip.Enabled")));
			this.ComboBoxFlip.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxFlip.Font")));
			this.ComboBoxFlip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxFlip.ImeMode")));
			this.ComboBoxFlip.IntegralHeight = ((bool)(resources.GetObject("ComboBoxFlip.IntegralHeight")));
			this.ComboBoxFlip.ItemHeight = ((int)(resources.GetObject("ComboBoxFlip.ItemHeight")));
			this.ComboBoxFlip.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxFlip.Location")));
			this.ComboBoxFlip.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxFlip.MaxDropDownItems")));
			this.ComboBoxFlip.MaxLength = ((int)(resources.GetObject("ComboBoxFlip.MaxLength")));
			this.ComboBoxFlip.Name = "ComboBoxFlip";
			this.ComboBoxFlip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxFlip.RightToLeft")));
			this.ComboBoxFlip.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxFlip.Size")));
			this.ComboBoxFlip.TabIndex = ((int)(resources.GetObject("ComboBoxFlip.TabIndex")));
			this.ComboBoxFlip.Text = resources.GetString("ComboBoxFlip.Text");
			this.ComboBoxFlip.Visible = ((bool)(resources.GetObject("ComboBoxFlip.Visible")));
			this.ComboBoxFlip.TextChanged += new System.EventHandler(this.SettingsChanged);
			this.ComboBoxFlip.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// LabelPageFlip
			// 
			this.LabelPageFlip.AccessibleDescription = ((string)(resources.GetObject("LabelPageFlip.AccessibleDescription")));
			this.LabelPageFlip.AccessibleName = ((string)(resources.GetObject("LabelPageFlip.AccessibleName")));
			this.LabelPageFlip.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPageFlip.Anchor")));
			this.LabelPageFlip.AutoSize = ((bool)(resources.GetObject("LabelPageFlip.AutoSize")));
			this.LabelPageFlip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPageFlip.Dock")));
			this.LabelPageFlip.Enabled = ((bool)(resources.GetObject("LabelPageFlip.Enabled")));
			this.LabelPageFlip.Font = ((System.Drawing.Font)(resources.GetObject("LabelPageFlip.Font")));
			this.LabelPageFlip.Image = ((System.Drawing.Image)(resources.GetObject("LabelPageFlip.Image")));
			this.LabelPageFlip.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPageFlip.ImageAlign")));
			this.LabelPageFlip.ImageIndex = ((int)(resources.GetObject("LabelPageFlip.ImageIndex")));
			this.LabelPageFlip.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPageFlip.ImeMode")));
			this.LabelPageFlip.Location = ((System.Drawing.Point)(resources.GetObject("LabelPageFlip.Location")));
			this.LabelPageFlip.Name = "LabelPageFlip";
			this.LabelPageFlip.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPageFlip.RightToLeft")));
			this.LabelPageFlip.Size = ((System.Drawing.Size)(resources.GetObject("LabelPageFlip.Size")));
			this.LabelPageFlip.TabIndex = ((int)(resources.GetObject("LabelPageFlip.TabIndex")));
			this.LabelPageFlip.Text = resources.GetString("LabelPageFlip.Text");
			this.LabelPageFlip.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPageFlip.TextAlign")));
			this.LabelPageFlip.Visible = ((bool)(resources.GetObject("LabelPageFlip.Visible")));
			// 
			// PanelTextureFiltering
			// 
			this.PanelTextureFiltering.AccessibleDescription = ((string)(resources.GetObject("PanelTextureFiltering.AccessibleDescription")));
			this.PanelTextureFiltering.AccessibleName = ((string)(resources.GetObject("PanelTextureFiltering.AccessibleName")));
			this.PanelTextureFiltering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelTextureFiltering.Anchor")));
			this.PanelTextureFiltering.AutoScroll = ((bool)(resources.GetObject("PanelTextureFiltering.AutoScroll")));
			this.PanelTextureFiltering.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelTextureFiltering.AutoScrollMargin")));
			this.PanelTextureFiltering.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelTextureFiltering.AutoScrollMinSize")));
			this.PanelTextureFiltering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelTextureFiltering.BackgroundImage")));
			this.PanelTextureFiltering.Controls.Add(this.ComboBoxTextureFiltering);
			this.PanelTextureFiltering.Controls.Add(this.LabelTextureFiltering);
			this.PanelTextureFiltering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTextureFiltering.Dock")));
			this.PanelTextureFiltering.Enabled = ((bool)(resources.GetObject("PanelTextureFiltering.Enabled")));
			this.PanelTextureFiltering.Font = ((System.Drawing.Font)(resources.GetObject("PanelTextureFiltering.Font")));
			this.PanelTextureFiltering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTextureFiltering.ImeMode")));
			this.PanelTextureFiltering.Location = ((System.Drawing.Point)(resources.GetObject("PanelTextureFiltering.Location")));
			this.PanelTextureFiltering.Name = "PanelTextureFiltering";
			this.PanelTextureFiltering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTextureFiltering.RightToLeft")));
			this.PanelTextureFiltering.Size = ((System.Drawing.Size)(resources.GetObject("PanelTextureFiltering.Size")));
			this.PanelTextureFiltering.TabIndex = ((int)(resources.GetObject("PanelTextureFiltering.TabIndex")));
			this.PanelTextureFiltering.Text = resources.GetString("PanelTextureFiltering.Text");
			this.PanelTextureFiltering.Visible = ((bool)(resources.GetObject("PanelTextureFiltering.Visible")));
			// 
			// ComboBoxTextureFiltering
			// 
			this.ComboBoxTextureFiltering.AccessibleDescription = ((string)(resources.GetObject("ComboBoxTextureFiltering.AccessibleDescription")));
			this.ComboBoxTextureFiltering.AccessibleName = ((string)(resources.GetObject("ComboBoxTextureFiltering.AccessibleName")));
			this.ComboBoxTextureFiltering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxTextureFiltering.Anchor")));
			this.ComboBoxTextureFiltering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxTextureFiltering.BackgroundImage")));
			this.ComboBoxTextureFiltering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxTextureFiltering.Dock")));
			this.ComboBoxTextureFiltering.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxTextureFiltering.Enabled = ((bool)(resources.GetObject("ComboBoxTextureFiltering.Enabled")));
			this.ComboBoxTextureFiltering.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxTextureFiltering.Font")));
			this.ComboBoxTextureFiltering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxTextureFiltering.ImeMode")));
			this.ComboBoxTextureFiltering.IntegralHeight = ((bool)(resources.GetObject("ComboBoxTextureFiltering.IntegralHeight")));
			this.ComboBoxTextureFiltering.ItemHeight = ((int)(resources.GetObject("ComboBoxTextureFiltering.ItemHeight")));
			this.ComboBoxTextureFiltering.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxTextureFiltering.Location")));
			this.ComboBoxTextureFiltering.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxTextureFiltering.MaxDropDownItems")));
			this.ComboBoxTextureFiltering.MaxLength = ((int)(resources.GetObject("ComboBoxTextureFiltering.MaxLength")));
			this.ComboBoxTextureFiltering.Name = "ComboBoxTextureFiltering";
			this.ComboBoxTextureFiltering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxTextureFiltering.RightToLeft")));
			this.ComboBoxTextureFiltering.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxTextureFiltering.Size")));
			this.ComboBoxTextureFiltering.TabIndex = ((int)(resources.GetObject("ComboBoxTextureFiltering.TabIndex")));
			this.ComboBoxTextureFiltering.Text = resources.GetString("ComboBoxTextureFiltering.Text");
			this.ComboBoxTextureFiltering.Visible = ((bool)(resources.GetObject("ComboBoxTextureFiltering.Visible")));
			this.ComboBoxTextureFiltering.TextChanged += new System.EventHandler(this.SettingsChanged);
			this.ComboBoxTextureFiltering.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// LabelTextureFiltering
			// 
			this.LabelTextureFiltering.AccessibleDescription = ((string)(resources.GetObject("LabelTextureFiltering.AccessibleDescription")));
			this.LabelTextureFiltering.AccessibleName = ((string)(resources.GetObject("LabelTextureFiltering.AccessibleName")));
			this.LabelTextureFiltering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTextureFiltering.Anchor")));
			this.LabelTextureFiltering.AutoSize = ((bool)(resources.GetObject("LabelTextureFiltering.AutoSize")));
			this.LabelTextureFiltering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTextureFiltering.Dock")));
			this.LabelTextureFiltering.Enabled = ((bool)(resources.GetObject("LabelTextureFiltering.Enabled")));
			this.LabelTextureFiltering.Font = ((System.Drawing.Font)(resources.GetObject("LabelTextureFiltering.Font")));
			this.LabelTextureFiltering.Image = ((System.Drawing.Image)(resources.GetObject("LabelTextureFiltering.Image")));
			this.LabelTextureFiltering.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTextureFiltering.ImageAlign")));
			this.LabelTextureFiltering.ImageIndex = ((int)(resources.GetObject("LabelTextureFiltering.ImageIndex")));
			this.LabelTextureFiltering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTextureFiltering.ImeMode")));
			this.LabelTextureFiltering.Location = ((System.Drawing.Point)(resources.GetObject("LabelTextureFiltering.Location")));
			this.LabelTextureFiltering.Name = "LabelTextureFiltering";
			this.LabelTextureFiltering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTextureFiltering.RightToLeft")));
			this.LabelTextureFiltering.Size = ((System.Drawing.Size)(resources.GetObject("LabelTextureFiltering.Size")));
			this.LabelTextureFiltering.TabIndex = ((int)(resources.GetObject("LabelTextureFiltering.TabIndex")));
			this.LabelTextureFiltering.Text = resources.GetString("LabelTextureFiltering.Text");
			this.LabelTextureFiltering.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTextureFiltering.TextAlign")));
			this.LabelTextureFiltering.Visible = ((bool)(resources.GetObject("LabelTextureFiltering.Visible")));
			// 
			// PanelAntialiasing
			// 
			this.PanelAntialiasing.AccessibleDescription = ((string)(resources.GetObject("PanelAntialiasing.AccessibleDescription")));
			this.PanelAntialiasing.AccessibleName = ((string)(resources.GetObject("PanelAntialiasing.AccessibleName")));
			this.PanelAntialiasing.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAntialiasing.Anchor")));
			this.PanelAntialiasing.AutoScroll = ((bool)(resources.GetObject("PanelAntialiasing.AutoScroll")));
			this.PanelAntialiasing.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAntialiasing.AutoScrollMargin")));
			this.PanelAntialiasing.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAntialiasing.AutoScrollMinSize")));
			this.PanelAntialiasing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAntialiasing.BackgroundImage")));
			this.PanelAntialiasing.Controls.Add(this.ComboBoxAntialiasing);
			this.PanelAntialiasing.Controls.Add(this.LabelAntialiasing);
			this.PanelAntialiasing.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAntialiasing.Dock")));
			this.PanelAntialiasing.Enabled = ((bool)(resources.GetObject("PanelAntialiasing.Enabled")));
			this.PanelAntialiasing.Font = ((System.Drawing.Font)(resources.GetObject("PanelAntialiasing.Font")));
			this.PanelAntialiasing.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAntialiasing.ImeMode")));
			this.PanelAntialiasing.Location = ((System.Drawing.Point)(resources.GetObject("PanelAntialiasing.Location")));
			this.PanelAntialiasing.Name = "PanelAntialiasing";
			this.PanelAntialiasing.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAntialiasing.RightToLeft")));
			this.PanelAntialiasing.Size = ((System.Drawing.Size)(resources.GetObject("PanelAntialiasing.Size")));
			this.PanelAntialiasing.TabIndex = ((int)(resources.GetObject("PanelAntialiasing.TabIndex")));
			this.PanelAntialiasing.Text = resources.GetString("PanelAntialiasing.Text");
			this.PanelAntialiasing.Visible = ((bool)(resources.GetObject("PanelAntialiasing.Visible")));
			// 
			// ComboBoxAntialiasing
			// 
			this.ComboBoxAntialiasing.AccessibleDescription = ((string)(resources.GetObject("ComboBoxAntialiasing.AccessibleDescription")));
			this.ComboBoxAntialiasing.AccessibleName = ((string)(resources.GetObject("ComboBoxAntialiasing.AccessibleName")));
			this.ComboBoxAntialiasing.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxAntialiasing.Anchor")));
			this.ComboBoxAntialiasing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxAntialiasing.BackgroundImage")));
			this.ComboBoxAntialiasing.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxAntialiasing.Dock")));
			this.ComboBoxAntialiasing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxAntialiasing.Enabled = ((bool)(resources.GetObject("ComboBoxAntialiasing.Enabled")));
			this.ComboBoxAntialiasing.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxAntialiasing.Font")));
			this.ComboBoxAntialiasing.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxAntialiasing.ImeMode")));
			this.ComboBoxAntialiasing.IntegralHeight = ((bool)(resources.GetObject("ComboBoxAntialiasing.IntegralHeight")));
			this.ComboBoxAntialiasing.ItemHeight = ((int)(resources.GetObject("ComboBoxAntialiasing.ItemHeight")));
			this.ComboBoxAntialiasing.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxAntialiasing.Location")));
			this.ComboBoxAntialiasing.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxAntialiasing.MaxDropDownItems")));
			this.ComboBoxAntialiasing.MaxLength = ((int)(resources.GetObject("ComboBoxAntialiasing.MaxLength")));
			this.ComboBoxAntialiasing.Name = "ComboBoxAntialiasing";
			this.ComboBoxAntialiasing.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxAntialiasing.RightToLeft")));
			this.ComboBoxAntialiasing.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxAntialiasing.Size")));
			this.ComboBoxAntialiasing.TabIndex = ((int)(resources.GetObject("ComboBoxAntialiasing.TabIndex")));
			this.ComboBoxAntialiasing.Text = resources.GetString("ComboBoxAntialiasing.Text");
			this.ComboBoxAntialiasing.Visible = ((bool)(resources.GetObject("ComboBoxAntialiasing.Visible")));
			this.ComboBoxAntialiasing.TextChanged += new System.EventHandler(this.SettingsChanged);
			this.ComboBoxAntialiasing.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// LabelAntialiasing
			// 
			this.LabelAntialiasing.AccessibleDescription = ((string)(resources.GetObject("LabelAntialiasing.AccessibleDescription")));
			this.LabelAntialiasing.AccessibleName = ((string)(resources.GetObject("LabelAntialiasing.AccessibleName")));
			this.LabelAntialiasing.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAntialiasing.Anchor")));
			this.LabelAntialiasing.AutoSize = ((bool)(resources.GetObject("LabelAntialiasing.AutoSize")));
			this.LabelAntialiasing.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAntialiasing.Dock")));
			this.LabelAntialiasing.Enabled = ((bool)(resources.GetObject("LabelAntialiasing.Enabled")));
			this.LabelAntialiasing.Font = ((System.Drawing.Font)(resources.GetObject("LabelAntialiasing.Font")));
			this.LabelAntialiasing.Image = ((System.Drawing.Image)(resources.GetObject("LabelAntialiasing.Image")));
			this.LabelAntialiasing.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAntialiasing.ImageAlign")));
			this.LabelAntialiasing.ImageIndex = ((int)(resources.GetObject("LabelAntialiasing.ImageIndex")));
			this.LabelAntialiasing.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAntialiasing.ImeMode")));
			this.LabelAntialiasing.Location = ((System.Drawing.Point)(resources.GetObject("LabelAntialiasing.Location")));
			this.LabelAntialiasing.Name = "LabelAntialiasing";
			this.LabelAntialiasing.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAntialiasing.RightToLeft")));
			this.LabelAntialiasing.Size = ((System.Drawing.Size)(resources.GetObject("LabelAntialiasing.Size")));
			this.LabelAntialiasing.TabIndex = ((int)(resources.GetObject("LabelAntialiasing.TabIndex")));
			this.LabelAntialiasing.Text = resources.GetString("LabelAntialiasing.Text");
			this.LabelAntialiasing.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAntialiasing.TextAlign")));
			this.LabelAntialiasing.Visible = ((bool)(resources.GetObject("LabelAntialiasing.Visible")));
			// 
			// PanelGigacolor
			// 
			this.PanelGigacolor.AccessibleDescription = ((string)(resources.GetObject("PanelGigacolor.AccessibleDescription")));
			this.PanelGigacolor.AccessibleName = ((string)(resources.GetObject("PanelGigacolor.AccessibleName")));
			this.PanelGigacolor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelGigacolor.Anchor")));
			this.PanelGigacolor.AutoScroll = ((bool)(resources.GetObject("PanelGigacolor.AutoScroll")));
			this.PanelGigacolor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelGigacolor.AutoScrollMargin")));
			this.PanelGigacolor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelGigacolor.AutoScrollMinSize")));
			this.PanelGigacolor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelGigacolor.BackgroundImage")));
			this.PanelGigacolor.Controls.Add(this.ComboBoxGigacolor);
			this.PanelGigacolor.Controls.Add(this.LabelGigacolor);
			this.PanelGigacolor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelGigacolor.Dock")));
			this.PanelGigacolor.Enabled = ((bool)(resources.GetObject("PanelGigacolor.Enabled")));
			this.PanelGigacolor.Font = ((System.Drawing.Font)(resources.GetObject("PanelGigacolor.Font")));
			this.PanelGigacolor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelGigacolor.ImeMode")));
			this.PanelGigacolor.Location = ((System.Drawing.Point)(resources.GetObject("PanelGigacolor.Location")));
			this.PanelGigacolor.Name = "PanelGigacolor";
			this.PanelGigacolor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelGigacolor.RightToLeft")));
			this.PanelGigacolor.Size = ((System.Drawing.Size)(resources.GetObject("PanelGigacolor.Size")));
			this.PanelGigacolor.TabIndex = ((int)(resources.GetObject("PanelGigacolor.TabIndex")));
			this.PanelGigacolor.Text = resources.GetString("PanelGigacolor.Text");
			this.PanelGigacolor.Visible = ((bool)(resources.GetObject("PanelGigacolor.Visible")));
			// 
			// ComboBoxGigacolor
			// 
			this.ComboBoxGigacolor.AccessibleDescription = ((string)(resources.GetObject("ComboBoxGigacolor.AccessibleDescription")));
			this.ComboBoxGigacolor.AccessibleName = ((string)(resources.GetObject("ComboBoxGigacolor.AccessibleName")));
			this.ComboBoxGigacolor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxGigacolor.Anchor")));
			this.ComboBoxGigacolor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxGigacolor.BackgroundImage")));
			this.ComboBoxGigacolor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxGigacolor.Dock")));
			this.ComboBoxGigacolor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxGigacolor.Enabled = ((bool)(resources.GetObject("ComboBoxGigacolor.Enabled")));
			this.ComboBoxGigacolor.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxGigacolor.Font")));
			this.ComboBoxGigacolor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxGigacolor.ImeMode")));
			this.ComboBoxGigacolor.IntegralHeight = ((bool)(resources.GetObject("ComboBoxGigacolor.IntegralHeight")));
			this.ComboBoxGigacolor.ItemHeight = ((int)(resources.GetObject("ComboBoxGigacolor.ItemHeight")));
			this.ComboBoxGigacolor.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxGigacolor.Location")));
			this.ComboBoxGigacolor.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxGigacolor.MaxDropDownItems")));
			this.ComboBoxGigacolor.MaxLength = ((int)(resources.GetObject("ComboBoxGigacolor.MaxLength")));
			this.ComboBoxGigacolor.Name = "ComboBoxGigacolor";
			this.ComboBoxGigacolor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxGigacolor.RightToLeft")));
			this.ComboBoxGigacolor.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxGigacolor.Size")));
			this.ComboBoxGigacolor.TabIndex = ((int)(resources.GetObject("ComboBoxGigacolor.TabIndex")));
			this.ComboBoxGigacolor.Text = resources.GetString("ComboBoxGigacolor.Text");
			this.ComboBoxGigacolor.Visible = ((bool)(resources.GetObject("ComboBoxGigacolor.Visible")));
			this.ComboBoxGigacolor.TextChanged += new System.EventHandler(this.SettingsChanged);
			this.ComboBoxGigacolor.SelectedIndexChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// LabelGigacolor
			// 
			this.LabelGigacolor.AccessibleDescription = ((string)(resources.GetObject("LabelGigacolor.AccessibleDescription")));
			this.LabelGigacolor.AccessibleName = ((string)(resources.GetObject("LabelGigacolor.AccessibleName")));
			this.LabelGigacolor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelGigacolor.Anchor")));
			this.LabelGigacolor.AutoSize = ((bool)(resources.GetObject("LabelGigacolor.AutoSize")));
			this.LabelGigacolor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelGigacolor.Dock")));
			this.LabelGigacolor.Enabled = ((bool)(resources.GetObject("LabelGigacolor.Enabled")));
			this.LabelGigacolor.Font = ((System.Drawing.Font)(resources.GetObject("LabelGigacolor.Font")));
			this.LabelGigacolor.Image = ((System.Drawing.Image)(resources.GetObject("LabelGigacolor.Image")));
			this.LabelGigacolor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelGigacolor.ImageAlign")));
			this.LabelGigacolor.ImageIndex = ((int)(resources.GetObject("LabelGigacolor.ImageIndex")));
			this.LabelGigacolor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelGigacolor.ImeMode")));
			this.LabelGigacolor.Location = ((System.Drawing.Point)(resources.GetObject("LabelGigacolor.Location")));
			this.LabelGigacolor.Name = "LabelGigacolor";
			this.LabelGigacolor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelGigacolor.RightToLeft")));
			this.LabelGigacolor.Size = ((System.Drawing.Size)(resources.GetObject("LabelGigacolor.Size")));
			this.LabelGigacolor.TabIndex = ((int)(resources.GetObject("LabelGigacolor.TabIndex")));
			this.LabelGigacolor.Text = resources.GetString("LabelGigacolor.Text");
			this.LabelGigacolor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelGigacolor.TextAlign")));
			this.LabelGigacolor.Visible = ((bool)(resources.GetObject("LabelGigacolor.Visible")));
			// 
			// LabelDefaultSettings
			// 
			this.LabelDefaultSettings.AccessibleDescription = ((string)(resources.GetObject("LabelDefaultSettings.AccessibleDescription")));
			this.LabelDefaultSettings.AccessibleName = ((string)(resources.GetObject("LabelDefaultSettings.AccessibleName")));
			this.LabelDefaultSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDefaultSettings.Anchor")));
			this.LabelDefaultSettings.AutoSize = ((bool)(resources.GetObject("LabelDefaultSettings.AutoSize")));
			this.LabelDefaultSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDefaultSettings.Dock")));
			this.LabelDefaultSettings.Enabled = ((bool)(resources.GetObject("LabelDefaultSettings.Enabled")));
			this.LabelDefaultSettings.Font = ((System.Drawing.Font)(resources.GetObject("LabelDefaultSettings.Font")));
			this.LabelDefaultSettings.Image = ((System.Drawing.Image)(resources.GetObject("LabelDefaultSettings.Image")));
			this.LabelDefaultSettings.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDefaultSettings.ImageAlign")));
			this.LabelDefaultSettings.ImageIndex = ((int)(resources.GetObject("LabelDefaultSettings.ImageIndex")));
			this.LabelDefaultSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDefaultSettings.ImeMode")));
			this.LabelDefaultSettings.Location = ((System.Drawing.Point)(resources.GetObject("LabelDefaultSettings.Location")));
			this.LabelDefaultSettings.Name = "LabelDefaultSettings";
			this.LabelDefaultSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDefaultSettings.RightToLeft")));
			this.LabelDefaultSettings.Size = ((System.Drawing.Size)(resources.GetObject("LabelDefaultSettings.Size")));
			this.LabelDefaultSettings.TabIndex = ((int)(resources.GetObject("LabelDefaultSettings.TabIndex")));
			this.LabelDefaultSettings.Text = resources.GetString("LabelDefaultSettings.Text");
			this.LabelDefaultSettings.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDefaultSettings.TextAlign")));
			this.LabelDefaultSettings.Visible = ((bool)(resources.GetObject("LabelDefaultSettings.Visible")));
			// 
			// PanelApplicationSpecific
			// 
			this.PanelApplicationSpecific.AccessibleDescription = ((string)(resources.GetObject("PanelApplicationSpecific.AccessibleDescription")));
			this.PanelApplicationSpecific.AccessibleName = ((string)(resources.GetObject("PanelApplicationSpecific.AccessibleName")));
			this.PanelApplicationSpecific.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelApplicationSpecific.Anchor")));
			this.PanelApplicationSpecific.AutoScroll = ((bool)(resources.GetObject("PanelApplicationSpecific.AutoScroll")));
			this.PanelApplicationSpecific.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelApplicationSpecific.AutoScrollMargin")));
			this.PanelApplicationSpecific.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelApplicationSpecific.AutoScrollMinSize")));
			this.PanelApplicationSpecific.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelApplicationSpecific.BackgroundImage")));
			this.PanelApplicationSpecific.Controls.Add(this.TextBoxAppPath);
			this.PanelApplicationSpecific.Controls.Add(this.TextBoxHintName);
			this.PanelApplicationSpecific.Controls.Add(this.LabelAppPath);
			this.PanelApplicationSpecific.Controls.Add(this.LabelAppName);
			this.PanelApplicationSpecific.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelApplicationSpecific.Dock")));
			this.PanelApplicationSpecific.Enabled = ((bool)(resources.GetObject("PanelApplicationSpecific.Enabled")));
			this.PanelApplicationSpecific.Font = ((System.Drawing.Font)(resources.GetObject("PanelApplicationSpecific.Font")));
			this.PanelApplicationSpecific.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelApplicationSpecific.ImeMode")));
			this.PanelApplicationSpecific.Location = ((System.Drawing.Point)(resources.GetObject("PanelApplicationSpecific.Location")));
			this.PanelApplicationSpecific.Name = "PanelApplicationSpecific";
			this.PanelApplicationSpecific.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelApplicationSpecific.RightToLeft")));
			this.PanelApplicationSpecific.Size = ((System.Drawing.Size)(resources.GetObject("PanelApplicationSpecific.Size")));
			this.PanelApplicationSpecific.TabIndex = ((int)(resources.GetObject("PanelApplicationSpecific.TabIndex")));
			this.PanelApplicationSpecific.Text = resources.GetString("PanelApplicationSpecific.Text");
			this.PanelApplicationSpecific.Visible = ((bool)(resources.GetObject("PanelApplicationSpecific.Visible")));
			// 
			// TextBoxAppPath
			// 
			this.TextBoxAppPath.AccessibleDescription = ((string)(resources.GetObject("TextBoxAppPath.AccessibleDescription")));
			this.TextBoxAppPath.AccessibleName = ((string)(resources.GetObject("TextBoxAppPath.AccessibleName")));
			this.TextBoxAppPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxAppPath.Anchor")));
			this.TextBoxAppPath.AutoSize = ((bool)(resources.GetObject("TextBoxAppPath.AutoSize")));
			this.TextBoxAppPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxAppPath.BackgroundImage")));
			this.TextBoxAppPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxAppPath.Dock")));
			this.TextBoxAppPath.Enabled = ((bool)(resources.GetObject("TextBoxAppPath.Enabled")));
			this.TextBoxAppPath.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxAppPath.Font")));
			this.TextBoxAppPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxAppPath.ImeMode")));
			this.TextBoxAppPath.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxAppPath.Location")));
			this.TextBoxAppPath.MaxLength = ((int)(resources.GetObject("TextBoxAppPath.MaxLength")));
			this.TextBoxAppPath.Multiline = ((bool)(resources.GetObject("TextBoxAppPath.Multiline")));
			this.TextBoxAppPath.Name = "TextBoxAppPath";
			this.TextBoxAppPath.PasswordChar = ((char)(resources.GetObject("TextBoxAppPath.PasswordChar")));
			this.TextBoxAppPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxAppPath.RightToLeft")));
			this.TextBoxAppPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxAppPath.ScrollBars")));
			this.TextBoxAppPath.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxAppPath.Size")));
			this.TextBoxAppPath.TabIndex = ((int)(resources.GetObject("TextBoxAppPath.TabIndex")));
			this.TextBoxAppPath.Text = resources.GetString("TextBoxAppPath.Text");
			this.TextBoxAppPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxAppPath.TextAlign")));
			this.TextBoxAppPath.Visible = ((bool)(resources.GetObject("TextBoxAppPath.Visible")));
			this.TextBoxAppPath.WordWrap = ((bool)(resources.GetObject("TextBoxAppPath.WordWrap")));
			this.TextBoxAppPath.TextChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// TextBoxHintName
			// 
			this.TextBoxHintName.AccessibleDescription = ((string)(resources.GetObject("TextBoxHintName.AccessibleDescription")));
			this.TextBoxHintName.AccessibleName = ((string)(resources.GetObject("TextBoxHintName.AccessibleName")));
			this.TextBoxHintName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxHintName.Anchor")));
			this.TextBoxHintName.AutoSize = ((bool)(resources.GetObject("TextBoxHintName.AutoSize")));
			this.TextBoxHintName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxHintName.BackgroundImage")));
			this.TextBoxHintName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxHintName.Dock")));
			this.TextBoxHintName.Enabled = ((bool)(resources.GetObject("TextBoxHintName.Enabled")));
			this.TextBoxHintName.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxHintName.Font")));
			this.TextBoxHintName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxHintName.ImeMode")));
			this.TextBoxHintName.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxHintName.Location")));
			this.TextBoxHintName.MaxLength = ((int)(resources.GetObject("TextBoxHintName.MaxLength")));
			this.TextBoxHintName.Multiline = ((bool)(resources.GetObject("TextBoxHintName.Multiline")));
			this.TextBoxHintName.Name = "TextBoxHintName";
			this.TextBoxHintName.PasswordChar = ((char)(resources.GetObject("TextBoxHintName.PasswordChar")));
			this.TextBoxHintName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxHintName.RightToLeft")));
			this.TextBoxHintName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxHintName.ScrollBars")));
			this.TextBoxHintName.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxHintName.Size")));
			this.TextBoxHintName.TabIndex = ((int)(resources.GetObject("TextBoxHintName.TabIndex")));
			this.TextBoxHintName.Text = resources.GetString("TextBoxHintName.Text");
			this.TextBoxHintName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxHintName.TextAlign")));
			this.TextBoxHintName.Visible = ((bool)(resources.GetObject("TextBoxHintName.Visible")));
			this.TextBoxHintName.WordWrap = ((bool)(resources.GetObject("TextBoxHintName.WordWrap")));
			this.TextBoxHintName.TextChanged += new System.EventHandler(this.SettingsChanged);
			// 
			// LabelAppPath
			// 
			this.LabelAppPath.AccessibleDescription = ((string)(resources.GetObject("LabelAppPath.AccessibleDescription")));
			this.LabelAppPath.AccessibleName = ((string)(resources.GetObject("LabelAppPath.AccessibleName")));
			this.LabelAppPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAppPath.Anchor")));
			this.LabelAppPath.AutoSize = ((bool)(resources.GetObject("LabelAppPath.AutoSize")));
			this.LabelAppPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAppPath.Dock")));
			this.LabelAppPath.Enabled = ((bool)(resources.GetObject("LabelAppPath.Enabled")));
			this.LabelAppPath.Font = ((System.Drawing.Font)(resources.GetObject("LabelAppPath.Font")));
			this.LabelAppPath.Image = ((System.Drawing.Image)(resources.GetObject("LabelAppPath.Image")));
			this.LabelAppPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAppPath.ImageAlign")));
			this.LabelAppPath.ImageIndex = ((int)(resources.GetObject("LabelAppPath.ImageIndex")));
			this.LabelAppPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAppPath.ImeMode")));
			this.LabelAppPath.Location = ((System.Drawing.Point)(resources.GetObject("LabelAppPath.Location")));
			this.LabelAppPath.Name = "LabelAppPath";
			this.LabelAppPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAppPath.RightToLeft")));
			this.LabelAppPath.Size = ((System.Drawing.Size)(resources.GetObject("LabelAppPath.Size")));
			this.LabelAppPath.TabIndex = ((int)(resources.GetObject("LabelAppPath.TabIndex")));
			this.LabelAppPath.Text = resources.GetString("LabelAppPath.Text");
			this.LabelAppPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAppPath.TextAlign")));
			this.LabelAppPath.Visible = ((bool)(resources.GetObject("LabelAppPath.Visible")));
			// 
			// LabelAppName
			// 
			this.LabelAppName.AccessibleDescription = ((string)(resources.GetObject("LabelAppName.AccessibleDescription")));
			this.LabelAppName.AccessibleName = ((string)(resources.GetObject("LabelAppName.AccessibleName")));
			this.LabelAppName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAppName.Anchor")));
			this.LabelAppName.AutoSize = ((bool)(resources.GetObject("LabelAppName.AutoSize")));
			this.LabelAppName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAppName.Dock")));
			this.LabelAppName.Enabled = ((bool)(resources.GetObject("LabelAppName.Enabled")));
			this.LabelAppName.Font = ((System.Drawing.Font)(resources.GetObject("LabelAppName.Font")));
			this.LabelAppName.Image = ((System.Drawing.Image)(resources.GetObject("LabelAppName.Image")));
			this.LabelAppName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAppName.ImageAlign")));
			this.LabelAppName.ImageIndex = ((int)(resources.GetObject("LabelAppName.ImageIndex")));
			this.LabelAppName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAppName.ImeMode")));
			this.LabelAppName.Location = ((System.Drawing.Point)(resources.GetObject("LabelAppName.Location")));
			this.LabelAppName.Name = "LabelAppName";
			this.LabelAppName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAppName.RightToLeft")));
			this.LabelAppName.Size = ((System.Drawing.Size)(resources.GetObject("LabelAppName.Size")));
			this.LabelAppName.TabIndex = ((int)(resources.GetObject("LabelAppName.TabIndex")));
			this.LabelAppName.Text = resources.GetString("LabelAppName.Text");
			this.LabelAppName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAppName.TextAlign")));
			this.LabelAppName.Visible = ((bool)(resources.GetObject("LabelAppName.Visible")));
			// 
			// PanelAppHintsSettings
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.PanelLeft);
			this.Controls.Add(this.ImageLinkPresets);
			this.Controls.Add(this.ImageLinkImport);
			this.Controls.Add(this.ImageLinkExport);
			this.Controls.Add(this.ImageLinkOk);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ImageLinkBrowse);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelAppHintsSettings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.VisibleChanged += new System.EventHandler(this.PanelAppHintsSettings_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelAppHintsSettings_Load);
			this.PanelLeft.ResumeLayout(false);
			this.PanelSettings.ResumeLayout(false);
			this.PanelOGLIndependentBackBuffers.ResumeLayout(false);
			this.PanelUseOGLVersion.ResumeLayout(false);
			this.PanelAltOGLManufacturerName.ResumeLayout(false);
			this.PanelOGLOverlay.ResumeLayout(false);
			this.PanelHUD.ResumeLayout(false);
			this.PanelFlip.ResumeLayout(false);
			this.PanelTextureFiltering.ResumeLayout(false);
			this.PanelAntialiasing.ResumeLayout(false);
			this.PanelGigacolor.ResumeLayout(false);
			this.PanelApplicationSpecific.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region IPowerDeskPage Members

		/// <summary>
		/// Looked up on every access; Validate also passes it into the invalid-page message.
		/// </summary>
		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.AppHints");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// The resource is read only once and then cached in mDefaultImage.
				if (mDefaultImage == null)
				{
					mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(),"AppHints.png");
				}
			
				return mDefaultImage;
			}
		}

		/// <summary>
		/// Read from the string manager on every access, like the title.
		/// </summary>
		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return (string)(StaticManagers.StringManager.GetString("PanelAppHints.Description.Default"));
			}
		}

		/// <summary>
		/// Left empty because the page hooks no outside events; its refresh is driven by
		/// VisibleChanged instead.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}

		#endregion
		#region IPowerDeskDevice Members
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				// Returns null until the host has assigned a device.
				return mAdapter;
			}

			// The ArgumentException is thrown before mAdapter is touched, so a rejected device
			// leaves the previous adapter in place.
			set
			{
				// A value that is not an IAdapter becomes null here and goes to the compatibility
				// check as null.
				IAdapter adapter = value as IAdapter;
				if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended","InitialDevice");
				}
				// Kept so that the check below can tell whether the new device differs from the
				// one the controls were built for.
				IAdapter oldAdapter = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
				bool refreshAfter = false;
				// The controls are rebuilt only when the adapter changes, because the driver
				// capabilities, and therefore the choices offered, depend on the display.
				if (!mAdapter.Equals(oldAdapter))
				{
					refreshAfter = true;
				}

				if (refreshAfter && Visible)
				{
					// If the page is hidden, no rebuild happens here, because VisibleChanged runs
					// the same steps when the page is next shown.
					InitAllControls();

					// The pending preset is applied after InitAllControls, so it overrides the
					// values just loaded from the database.
					if (mWaitingForPreset)
					{
						mWaitingForPreset = false;	
						FillUIWithSettings(mPresetSettings);
					}	
				}
			}
		}

		/// <summary>
		/// Does nothing; the page reloads from the driver and the database only through
		/// VisibleChanged or a change of adapter.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// Fails only when the adapter is invalid. In that case details reads the formatted
		/// page-invalid template with this page's title, then a CRLF, then the device-invalid text.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// Both flags start true, and only the adapter check can clear them, so in the shown
			// code they always end up equal.
			bool result = true;
			bool deviceValid = true;

			// Assigned first so callers get a non-null string even when validation passes.
			details = "";

			// Reads mAdapter without a null check, so InitialDevice must be set before Validate is
			// called.
			if (!mAdapter.Valid) 
			{
				result = deviceValid = false;
			}

			if (!result) 
			{
				// The page title is passed as the only format argument to the template.
				string template = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(template, 
					((IPowerDeskPage)this).TitleText);
			}

			if (!deviceValid)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return result;		
		}
		#endregion 
		#region Public Properties
		/// <summary>
		/// Write-only; the page keeps the reference and both reads and saves entries through it.
		/// </summary>
		public AppHintsDB DB
		{
			set
			{
				mDB = value;
			}
		}

		/// <summary>
		/// The empty string selects the default entry. After a successful Ok on a named or new
		/// entry, the page overwrites mAppName with the saved name.
		/// </summary>
		public string AppName
		{
			set
			{
				mAppName = value;
			}
		}

		/// <summary>
		/// When true, InitAllControls loads the default entry instead of AppName, and Ok adds no
		/// existing name to the delete list.
		/// </summary>
		public bool NewApp
		{
			set
			{
				mNewApp = value;
			}
		}
		#endregion
		#region Basic methods

		/// <summary>
		/// Returns to the previous sub-panel; Ok calls it after saving, and Cancel calls it without
		/// writing anything.
		/// </summary>
		private void ClosePanel()
		{
			// Requires the page to be hosted in a FormControlPanel; any other top-level control
			// makes this cast throw InvalidCastException.
			FormControlPanel parent = (FormControlPanel)TopLevelControl;
		
			parent.ShowPreviousSubPanel();	
		}
		#endregion
	
		#region Visibility management
		/// <summary>
		/// Also fires when the page is hidden; in that case it does nothing.
		/// </summary>
		private void PanelAppHintsSettings_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible)
			{
				// Every time the page is shown, the controls are rebuilt from the driver and the
				// database, so unsaved edits from an earlier visit are dropped.
				InitAllControls();
				if (mWaitingForPreset)
				{
					mWaitingForPreset = false;	
					FillUIWithSettings(mPresetSettings);
				}
			}
		}
		#endregion

		#region HardCoded Controls	
		/// <summary>
		/// First resets every field to the new-entry layout, then switches to the default-entry or
		/// named-entry layout. For a non-empty name that is not new, mDB must return an entry,
		/// because its PathName is read straight away.
		/// </summary>
		private void InitAllControls()
		{
			// Runs first, because FillUIWithSettings can select only the items this step has added
			// to the combo boxes.
			UpdateControlsFromCaps();

			// Application	
			LabelAppName.Enabled = true;
			LabelAppPath.Enabled = true;

			// Textbox	
			TextBoxHintName.Enabled = true;
			TextBoxHintName.ReadOnly = false;
			// Setting Text raises TextChanged, which enables Ok; that is why Ok is disabled again
			// at the end of this method.
			TextBoxHintName.Text = "";

			TextBoxAppPath.Enabled = true;
			TextBoxAppPath.ReadOnly = false;
			TextBoxAppPath.Text = "";

			// Panel
			PanelApplicationSpecific.Visible = true;
			LabelDefaultSettings.Visible = false;

			// Browse Button
			ImageLinkBrowse.Visible = true;

			ApplicationSettings settings = null;
			if (mNewApp)
			{
				// A new entry copies the default settings as its starting values, while the name
				// and path stay blank.
				settings = mDB.GetApplication("");
			}
			else
			{
				// For the default entry, this loads the settings stored under the empty name.
				settings = mDB.GetApplication(mAppName);
				
				if (mAppName == "")
				{
					// The default entry has no name or path to edit, so the name and path fields
					// and Browse are hidden and the default-settings label is shown.
					PanelApplicationSpecific.Visible = false;
					LabelDefaultSettings.Visible = true;
					ImageLinkBrowse.Visible = false;
				}
				else
				{
					PanelApplicationSpecific.Visible = true;
					LabelDefaultSettings.Visible = false;
					// The stored name goes into the editable box. Ok later compares the box's text
					// with mAppName to tell a rename from a save under the same name.
					TextBoxHintName.Text = mAppName;
					TextBoxAppPath.Text = settings.PathName;
				}
			}

			// UpdateControlsFromCaps has just cleared and refilled the lists, so a stored value
			// the driver no longer offers finds no match and SelectComboBoxItem picks the first
			// item. For example, an anisotropic setting on a driver that reports only
			// TrilinearForced shows the application-decides choice.
			FillUIWithSettings(settings);
			
			// Must stay the last step: filling the controls above raises the change events that
			// enable Ok.
			ImageLinkOk.Enabled = false;

		}

		/// <summary>
		/// Expects each visible mode combo box to have a selected item; a null SelectedItem would
		/// throw when its Tag is read. A mode whose panel the driver capabilities hide keeps its
		/// previous value, like the OpenGL version.
		/// </summary>
		private void FillSettingsWithUI(ApplicationSettings applicationSettings)
		{
			if (ComboBoxGigacolor.Visible)
			{
				// The Tag is unboxed to the enum type of this property. It must hold that exact
				// enum, as UpdateControlsFromCaps adds it, or the cast throws
				// InvalidCastException.
				applicationSettings.GigacolorMode = (GigacolorMode) ((ComboBoxItem) ComboBoxGigacolor.SelectedItem).Tag;
			}
			if (ComboBoxAntialiasing.Visible)
			{
				applicationSettings.AntialiasingMode = (AntialiasingMode) ((ComboBoxItem) ComboBoxAntialiasing.SelectedItem).Tag;
			}
			if (ComboBoxTextureFiltering.Visible)
			{
				applicationSettings.TextureFilteringMode = (TextureFilteringMode) ((ComboBoxItem) ComboBoxTextureFiltering.SelectedItem).Tag;
			}
			if (ComboBoxFlip.Visible)
			{
				applicationSettings.FlipMode = (FlipMode) ((ComboBoxItem) ComboBoxFlip.SelectedItem).Tag;
			}

			// HUD and overlay are read without a visibility check, unlike the other two check
			// boxes, so a hidden box stores whatever check state FillUIWithSettings last gave it.
			if (CheckBoxHUD.Checked)
			{
				applicationSettings.HUDMode = HUDMode.On;
			}
			else
			{
				applicationSettings.HUDMode = HUDMode.Off;
			}

			if (CheckBoxOGLOverlay.Checked)
			{
				applicationSettings.OGLOverlay = OGLOverlay.On;
			}
			else
			{
				applicationSettings.OGLOverlay = OGLOverlay.Off;
			}

			// Options whose panel is hidden are stored as Off, so a setting the driver does not
			// support is never saved as On.
			if (CheckBoxAltOGLManufacturerName.Visible && CheckBoxAltOGLManufacturerName.Checked)
			{
				applicationSettings.AltOGLManufacturerName = AltOGLManufacturerName.On;
			}
			else
			{
				applicationSettings.AltOGLManufacturerName = AltOGLManufacturerName.Off;
			}

			// When the OpenGL version is hidden, the target object keeps its previous OGLVersion
			// instead of being reset.
			if (ComboBoxUseOGLVersion.Visible)
			{
				applicationSettings.OGLVersion = (OGLVersion) ((ComboBoxItem) ComboBoxUseOGLVersion.SelectedItem).Tag;
			}


			if (CheckBoxOGLIndependentBackBuffers.Visible && CheckBoxOGLIndependentBackBuffers.Checked)
			{
				applicationSettings.OGLIndependentBackBuffers = OGLIndependentBackBuffers.On;
			}
			else
			{
				applicationSettings.OGLIndependentBackBuffers = OGLIndependentBackBuffers.Off;
			}

		}

		/// <summary>
		/// Compares each item's Tag with Equals on the boxed enum, which matches only the same enum
		/// type and value. The loop does not stop at a match, so the last match wins. With no
		/// match, the current selection stays as it was; a list left without a selection, such as
		/// one just refilled for a Default value, shows its first choice, so Ok can read it.
		/// </summary>
		private void SelectComboBoxItem(ComboBox comboBox, object tag)
		{
			// The foreach casts every item to ComboBoxItem, so the lists must be filled only
			// through ConditionalAddItem, as they are on this page.
			foreach (ComboBoxItem item in comboBox.Items)
			{
				if (item.Tag.Equals(tag))
				{
					comboBox.SelectedItem = item;
				}
			}
			if (comboBox.SelectedItem == null && comboBox.Items.Count > 0)
			{
				comboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Setting each selection or check state raises SettingsChanged, which enables Ok.
		/// </summary>
		private void FillUIWithSettings(ApplicationSettings applicationSettings)
		{
			// Selections are made even for hidden panels, against whatever items those lists held
			// from an earlier refresh, because UpdateControlsFromCaps clears and refills only
			// visible lists.
			SelectComboBoxItem(ComboBoxGigacolor,applicationSettings.GigacolorMode);
			SelectComboBoxItem(ComboBoxAntialiasing,applicationSettings.AntialiasingMode);
			SelectComboBoxItem(ComboBoxTextureFiltering,applicationSettings.TextureFilteringMode);
			SelectComboBoxItem(ComboBoxFlip,applicationSettings.FlipMode);

			// The check boxes are set whatever their panel's visibility; FillSettingsWithUI then
			// decides for each option whether a hidden box is read.
			CheckBoxHUD.Checked = (applicationSettings.HUDMode == HUDMode.On);

			CheckBoxOGLOverlay.Checked = (applicationSettings.OGLOverlay == OGLOverlay.On);

			SelectComboBoxItem(ComboBoxUseOGLVersion,applicationSettings.OGLVersion);

			CheckBoxAltOGLManufacturerName.Checked = (applicationSettings.AltOGLManufacturerName == AltOGLManufacturerName.On);

			CheckBoxOGLIndependentBackBuffers.Checked = (applicationSettings.OGLIndependentBackBuffers == OGLIndependentBackBuffers.On);
		}

		private void ConditionalAddItem(bool supported, ComboBox comboBox, string text, object tag)
		{
			// An item is skipped when the option is unsupported or its text is null, so a combo
			// box can end up with fewer entries than options.
			if (supported && comboBox != null && text != null)
			{
				ComboBoxItem item = new ComboBoxItem(text);
				item.Tag = tag;
				comboBox.Items.Add(item);
			}
		}

		/// <summary>
		/// Each panel is shown only if the driver reports at least one of its options. Its list is
		/// cleared before it is refilled, so repeated refreshes do not duplicate items.
		/// </summary>
		private void UpdateControlsFromCaps()
		{
			// Get the capabilities Escapes!
			GetAppHintsCapabilities caps = new GetAppHintsCapabilities(mAdapter.SafeDisplay.Name);
            
            // GigaColor
			PanelGigacolor.Visible  = caps.Gigacolor;
			// Reading Visible back works as a capability test only because InitAllControls runs
			// while the page is shown; on a hidden page a child's Visible reads false.
			if (PanelGigacolor.Visible)
			{
				ComboBoxGigacolor.Items.Clear();
				// Off is always offered when the panel is visible, and On only when the driver
				// supports it.
				ConditionalAddItem(true,ComboBoxGigacolor, StaticManagers.StringManager.GetString("PanelAppHintsSettings.GigacolorOff"),GigacolorMode.Off);
				ConditionalAddItem(caps.Gigacolor, ComboBoxGigacolor, StaticManagers.StringManager.GetString("PanelAppHintsSettings.GigacolorOn"),GigacolorMode.On);
			}

			// AntiAliasing
			PanelAntialiasing.Visible  = caps.SuperSampling4xByApplication ||
			caps.SuperSampling4xForced ||
			caps.FAA16xByApplication ||
			caps.FAA16xForced ||
			caps.AntialiasingOff;
			if (PanelAntialiasing.Visible)
			{
				// Items are added in a fixed order: 16x by application, 16x forced, supersampling
				// by application, supersampling forced, then off. The order follows the capability
				// flags, not the list index.
				ComboBoxAntialiasing.Items.Clear();
				ConditionalAddItem(caps.FAA16xByApplication, ComboBoxAntialiasing, StaticManagers.StringManager.GetString("PanelAppHintsSettings.FAA16xByApplication"),AntialiasingMode.FAA16App);
				ConditionalAddItem(caps.FAA16xForced, ComboBoxAntialiasing, StaticManagers.StringManager.GetString("PanelAppHintsSettings.FAA16xForced"),AntialiasingMode.FAA16Forced);
				// For example, if only FAA16xForced and AntialiasingOff are reported, the list
				// holds two items: 16x forced, then off.
				ConditionalAddItem(caps.SuperSampling4xByApplication, ComboBoxAntialiasing, StaticManagers.StringManager.GetString("PanelAppHintsSettings.SuperSampling4xByApplication"),AntialiasingMode.SuperSampling4xApp);
				ConditionalAddItem(caps.SuperSampling4xForced, ComboBoxAntialiasing, StaticManagers.StringManager.GetString("PanelAppHintsSettings.SuperSampling4xForced"),AntialiasingMode.SuperSampling4xForced);
				ConditionalAddItem(caps.AntialiasingOff, ComboBoxAntialiasing, StaticManagers.StringManager.GetString("PanelAppHintsSettings.NoAntialiasing"),AntialiasingMode.AntialiasingOff);
			}

			// Texture filtering
			PanelTextureFiltering.Visible = caps.AnisotropicForced ||caps.TrilinearForced;
			if (PanelTextureFiltering.Visible)
			{
				// The application-decides choice is always first. For example, if only
				// TrilinearForced is reported, the list holds application-decides and trilinear.
				ComboBoxTextureFiltering.Items.Clear();
				ConditionalAddItem(true,ComboBoxTextureFiltering, StaticManagers.StringManager.GetString("PanelAppHintsSettings.AppDecideFiltering"),TextureFilteringMode.AppDecide);
				ConditionalAddItem(caps.TrilinearForced, ComboBoxTextureFiltering, StaticManagers.StringManager.GetString("PanelAppHintsSettings.TrilinearFiltering"),TextureFilteringMode.Trilinear);
				ConditionalAddItem(caps.AnisotropicForced, ComboBoxTextureFiltering, StaticManagers.StringManager.GetString("PanelAppHintsSettings.AnisotropicFiltering"),TextureFilteringMode.Anisotropic);
			}

			// Flip
			PanelFlip.Visible = caps.FlipNowForced || caps.FlipOnVBlankForced;
			if (PanelFlip.Visible)
			{
				ComboBoxFlip.Items.Clear();
				// Application-decides is always offered. The forced vertical-blank and immediate
				// flips are added only when the driver reports them.
				ConditionalAddItem(true,ComboBoxFlip, StaticManagers.StringManager.GetString("PanelAppHintsSettings.AppDecideFlip"),FlipMode.AppDecide);
				ConditionalAddItem(caps.FlipOnVBlankForced, ComboBoxFlip, StaticManagers.StringManager.GetString("PanelAppHintsSettings.FlipOnVBlank"),FlipMode.OnVBlank);
				ConditionalAddItem(caps.FlipNowForced, ComboBoxFlip, StaticManagers.StringManager.GetString("PanelAppHintsSettings.FlipNow"),FlipMode.NoWait);
			}

			// Others
			PanelHUD.Visible = caps.SurroundHUD;

			// The overlay, alternative-name, HUD and back-buffer options are single check boxes,
			// so the driver decides only whether their panels are shown.
			PanelOGLOverlay.Visible = caps.OGLOverlay;

			PanelAltOGLManufacturerName.Visible = caps.AtlOGLManufacturerName;

			// Unlike the other lists, this one has no choice that is always present. Every item
			// depends on a reported version, and the panel appears only when at least one version
			// is reported.
			PanelUseOGLVersion.Visible = caps.OGLVersion_1_1 || caps.OGLVersion_1_2 || caps.OGLVersion_1_3;
			if (PanelUseOGLVersion.Visible)
			{
				ComboBoxUseOGLVersion.Items.Clear();
				ConditionalAddItem(caps.OGLVersion_1_1,ComboBoxUseOGLVersion, StaticManagers.StringManager.GetString("PanelAppHintsSettings.OGLVersion1_1"),OGLVersion.Version1_1);
				ConditionalAddItem(caps.OGLVersion_1_2, ComboBoxUseOGLVersion, StaticManagers.StringManager.GetString("PanelAppHintsSettings.OGLVersion1_2"),OGLVersion.Version1_2);
				ConditionalAddItem(caps.OGLVersion_1_3, ComboBoxUseOGLVersion, StaticManagers.StringManager.GetString("PanelAppHintsSettings.OGLVersion1_3"),OGLVersion.Version1_3);
			}


			PanelOGLIndependentBackBuffers.Visible = caps.OGLIndependentBackBuffers;
		}
		#endregion 
		#region Button management
		private void ImageLinkOk_Click(object sender, System.EventArgs e)
		{
			// Assigned in both branches below: either a freshly added entry under the entered
			// name, or the stored default entry.
			ApplicationSettings applicationSettings;

			// Named entries go through validation and are recreated under the entered name. The
			// default entry, which has an empty name and is not new, skips straight to saving its
			// settings.
			if (mNewApp || mAppName != "")
			{
				// Only an exactly empty name is rejected; the text is compared as typed, without
				// trimming.
				if (TextBoxHintName.Text == "")
				{
					string message = StaticManagers.StringManager.GetString("PanelAppHintsSettings.EmptyAppName.Msg");
					string caption = StaticManagers.StringManager.GetString("PanelAppHintsSettings.EmptyAppName.Caption");
					MessageBoxEx.ShowOwned(this,
						message,
						caption,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}

				// Collects every name to remove before saving: the entry being edited, and any
				// other entry the user agrees to overwrite because it has the same name or path.
				ArrayList duplicatedApps = new ArrayList();
				if (!mNewApp)
				{
					duplicatedApps.Add(mAppName);
				}

				// A non-null result means an entry with the entered name already exists. Keeping
				// the same name on an existing entry is not a conflict, because that name is
				// already in the list.
				if (mDB.GetApplication(TextBoxHintName.Text) != null)
				{
					if (!duplicatedApps.Contains(TextBoxHintName.Text))
					{
						string message = StaticManagers.StringManager.GetString("PanelAppHintsSettings.HintExist.Msg");
						string caption = StaticManagers.StringManager.GetString("PanelAppHintsSettings.HintExist.Caption");

						// Answering No abandons the whole save; Yes queues the other entry for
						// deletion.
						if (MessageBoxEx.ShowOwned(this,
							message,
							caption,
							MessageBoxExButtons.YesNo,
							MessageBoxIcon.Question) == DialogResultEx.Yes)
						{
							duplicatedApps.Add(TextBoxHintName.Text);
						}
						else
						{
							return;
						}
					}
				}

				// Checks every stored entry for the same path. For example, renaming Game to GameX
				// while a Demo entry has the same path asks to replace Demo, and if confirmed Game
				// and Demo are both deleted.
				foreach (string name in mDB.GetApplicationsName())
				{
					// The paths are compared as exact strings, so the same file written with
					// different case or separators does not count as a duplicate.
					if (mDB.GetApplication(name).PathName == TextBoxAppPath.Text)
					{
						if (!duplicatedApps.Contains(name))
						{
							string message = StaticManagers.StringManager.GetString("PanelAppHintsSettings.AppExist.Msg");
							string caption = StaticManagers.StringManager.GetString("PanelAppHintsSettings.AppExist.Caption");
							if (MessageBoxEx.ShowOwned(this,
								message,
								caption,
								MessageBoxExButtons.YesNo,
								MessageBoxIcon.Question) == DialogResultEx.Yes)
							{
								duplicatedApps.Add(name);
							}
							else
							{
								return;
							}
						}
					}
				}

				// This check runs after the duplicate prompts. Returning here discards any Yes
				// answers given above, because duplicatedApps is local and nothing has been
				// deleted yet.
				if (TextBoxAppPath.Text == "")
				{
					string message = StaticManagers.StringManager.GetString("PanelAppHintsSettings.EmptyAppPath.Msg");
					string caption = StaticManagers.StringManager.GetString("PanelAppHintsSettings.EmptyAppPath.Caption");
					MessageBoxEx.ShowOwned(this,
						message,
						caption,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				else
				{
					// Check validity of the file path
					FileInfo file = new FileInfo(TextBoxAppPath.Text);
					// Saving requires the program file to exist when Ok is pressed.
					if (!file.Exists)
					{
						string message = StaticManagers.StringManager.GetString("PanelAppHintsSettings.InvalidPath.Msg");
						string caption = StaticManagers.StringManager.GetString("PanelAppHintsSettings.InvalidPath.Caption");
						MessageBoxEx.ShowOwned(this,
							message,
							caption,
							MessageBoxExButtons.OK,
							MessageBoxIcon.Error);

						return;
					}
				}

				// otherwise save everything

				DeleteAppHints deleteAppHints = new DeleteAppHints(mAdapter.SafeDisplay.Name);
				// Each collected name is removed from both the database and the driver, so a
				// renamed or replaced entry leaves no stale hint behind.
				foreach (string appName in duplicatedApps)
				{
					// The entry's path is read before DeleteApplication removes it, because the
					// driver hint is deleted by path and not by name.
					deleteAppHints.Delete(mDB.GetApplication(appName).PathName);
					mDB.DeleteApplication(appName);
				}

				// The entry is recreated under the entered name rather than updated in place,
				// which handles renames and overwrites the same way.
				applicationSettings = mDB.AddApplication(TextBoxHintName.Text);

				// From here mAppName names the new entry, so a later Ok on this page treats it as
				// an existing entry and does not flag its unchanged name as a duplicate.
				mAppName = TextBoxHintName.Text;

				if (!mNewApp)
				{
					// update the hintname in the apps panel
					FormControlPanel parent = (FormControlPanel) TopLevelControl;
					// Assumes the list page is already registered with the host, because the
					// result is cast and used without a null check.
					PanelAppHints panelAppHints =  (PanelAppHints) parent.FindSubPanel(typeof(PanelAppHints));
					// After a rename, the parent PanelAppHints page gets the new name so that it
					// refers to the entry that now exists.
					panelAppHints.AppName = mAppName;
				}

				// Set after AddApplication so that the new entry carries the checked path, which
				// becomes the driver key below.
				applicationSettings.PathName = TextBoxAppPath.Text;
			}
			else
			{
				// The default entry keeps its stored PathName, which SetAppHints then uses as its
				// key.
				applicationSettings = mDB.GetApplication("");
			}

			// The controls are copied into the entry only after all checks pass; any early return
			// leaves the database unchanged.
			FillSettingsWithUI(applicationSettings);

			// The database is saved before the driver is updated, so the stored values are written
			// even if applying them to the driver fails.
			mDB.Save(UserSettings.SettingsEditor);

			// Built only after the database save, and keyed by the display name, like the
			// capability query and the delete request.
			SetAppHints setAppHints = new SetAppHints(mAdapter.SafeDisplay.Name);
			// The driver hint is keyed by the program path, not the entry name. Each mode is sent
			// as the integer value of its enum.
			setAppHints.AppName = applicationSettings.PathName;
			setAppHints.GigacolorMode = (int) applicationSettings.GigacolorMode;
			setAppHints.AntialiasingMode = (int) applicationSettings.AntialiasingMode;
			setAppHints.TextureFilteringMode = (int) applicationSettings.TextureFilteringMode;
			setAppHints.FlipMode = (int) applicationSettings.FlipMode;

			setAppHints.HUDMode = (int) applicationSettings.HUDMode;

			setAppHints.OGLOverlay = (int) applicationSettings.OGLOverlay;

			setAppHints.AltOGLManufacturerName = (int) applicationSettings.AltOGLManufacturerName;

			setAppHints.OGLVersion = (int) applicationSettings.OGLVersion;

			setAppHints.OGLIndependentBackBuffers = (int) applicationSettings.OGLIndependentBackBuffers;

			// Sends all values to the driver in one request; ClosePanel then leaves the page.
			setAppHints.Apply();

			ClosePanel();
		}

		/// <summary>
		/// Nothing is written. The next time the page is shown, VisibleChanged reloads from the
		/// database in any case.
		/// </summary>
		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			ClosePanel();	
		}

		private void ImageLinkBrowse_Click(object sender, System.EventArgs e)
		{
			// Call the OpenFileDialog to Browse .exe files
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Browse.Title");
			// The filter comes from resources and must follow the OpenFileDialog filter format, or
			// setting Filter throws ArgumentException.
			openFileDialog.Filter = StaticManagers.StringManager.GetString("PanelAppHintsSettings.File.Exe");

			// Only fills the path box; its TextChanged event enables Ok, and nothing is saved
			// until Ok is pressed.
			if (openFileDialog.ShowDialog(((Form)TopLevelControl)) == DialogResult.OK)
			{
				TextBoxAppPath.Text = openFileDialog.FileName;
			}
		}

		#region Export & Import
		private void ImageLinkExport_Click(object sender, System.EventArgs e)
		{
			// Exports the current control values in a new object, not the stored entry, so unsaved
			// edits are included. No name or path is set on this object.
			ApplicationSettings applicationSettings = new ApplicationSettings();

			// Hidden mode lists leave this new object's own initial values in place, and the
			// hidden alternative-name and back-buffer boxes are written as Off.
			FillSettingsWithUI(applicationSettings);

			// Call the SaveFileDialog to save .mas files
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = StaticManagers.StringManager.GetString("PanelAppHintsSettings.File.Mas");
			if (saveFileDialog.ShowDialog(((Form)TopLevelControl)) == DialogResult.OK)
			{
				// Reached only when the user confirms the dialog; cancelling exports nothing.
				FileSettingsEditor SettingsEditor = new FileSettingsEditor(saveFileDialog.FileName);
				applicationSettings.Save(SettingsEditor);
			}
		}

		private void ImageLinkImport_Click(object sender, System.EventArgs e)
		{
			// Call the OpenFileDialog to import .mas files
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = StaticManagers.StringManager.GetString("PanelAppHintsSettings.File.Mas");
			if (openFileDialog.ShowDialog(((Form)TopLevelControl)) == DialogResult.OK)
			{
				// Any exception while opening or parsing the file shows the invalid-file message.
				// The controls change only if the whole read succeeds.
				try
				{
					FileSettingsEditor SettingsEditor = new FileSettingsEditor(openFileDialog.FileName);
					// FromReader builds a separate object, so the entry in mDB is not touched.
					ApplicationSettings applicationSettings = ApplicationSettings.FromReader(SettingsEditor);
					// The imported values update only the controls; the database and driver change
					// only when Ok is pressed.
					FillUIWithSettings(applicationSettings);
				}
				catch
				{
					string message = StaticManagers.StringManager.GetString("PanelAppHintsSettings.InvalidFile.Msg");
					string caption = StaticManagers.StringManager.GetString("PanelAppHintsSettings.InvalidFile.Caption");
					MessageBoxEx.ShowOwned(this,
						message,
						caption,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		/// <summary>
		/// Shared by every editable control, so any change to a value, name or path makes Ok
		/// available.
		/// </summary>
		private void SettingsChanged(object sender, System.EventArgs e)
		{
			ImageLinkOk.Enabled = true;
		}
		#endregion

		#region Presets
		private void ImageLinkPresets_Click(object sender, System.EventArgs e)
		{
			// Requires a FormControlPanel host, like ClosePanel and the Ok handler.
			FormControlPanel parent = (FormControlPanel) TopLevelControl;

			// The presets page is added before it is looked up, so FindSubPanel can return it.
			parent.AddPanel(typeof (PanelAppHintsPresets));
			PanelAppHintsPresets page = (PanelAppHintsPresets) parent.FindSubPanel(typeof(PanelAppHintsPresets));         

			// Copies the current control values into the shared object. If nothing changes it
			// while the presets page is open, returning restores exactly these values over the
			// reloaded database ones.
			FillSettingsWithUI(mPresetSettings);               

			page.Application = mPresetSettings;

			// VisibleChanged checks this flag when the page is shown again and applies
			// mPresetSettings once.
			mWaitingForPreset = true;

			parent.ShowSubPanel(typeof (PanelAppHintsPresets));
		}
		#endregion
		
		#region ToolTips

		/// <summary>
		/// Runs when the control first loads, so the help texts are registered once. The host must
		/// already be the top-level control at that moment.
		/// </summary>
		private void PanelAppHintsSettings_Load(object sender, System.EventArgs e)
		{
			FormControlPanel parent = (FormControlPanel) TopLevelControl;
			// Requires a FormControlPanel host; its description manager shows the help text for
			// each control.
			mDescManager = parent.ControlDescriptionManager;

			// Each text is fetched once here and then registered for one or two controls below.
			string hintName = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.HintName");
			string appPath = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.AppPath");
			string browse = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Browse");
			string gigacolor = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Gigacolor");
			string antialiasing = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Antialiasing");
			string textureFiltering = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.TextureFiltering");
			string flip = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Flip");
			string HUD = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.HUD");
			string OGLOverlay = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.OGLOverlay");
			string OGLVersion = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.OGLVersion");
			string AltOGLManufacturerName = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.AltOGLManufacturerName");
			string OGLIndependentBackBuffers = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.OGLIndependentBackBuffers");
			string presets = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Presets");
			string import = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Import");
			string export = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Export");
			string ok = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Ok");
			string cancel = StaticManagers.StringManager.GetString("PanelAppHintsSettings.Description.Cancel");

			// A label and its input share one description, so pointing at either one shows the
			// same help text.
			mDescManager.AddControl(LabelAppName,hintName);
			mDescManager.AddControl(TextBoxHintName,hintName);

			mDescManager.AddControl(LabelAppPath,appPath);
			mDescManager.AddControl(TextBoxAppPath,appPath);
			
			mDescManager.AddControl(ImageLinkBrowse,browse);

			mDescManager.AddControl(LabelGigacolor,gigacolor);
			mDescManager.AddControl(ComboBoxGigacolor,gigacolor);

			mDescManager.AddControl(LabelAntialiasing,antialiasing);
			mDescManager.AddControl(ComboBoxAntialiasing,antialiasing);

			mDescManager.AddControl(LabelTextureFiltering,textureFiltering);
			mDescManager.AddControl(ComboBoxTextureFiltering,textureFiltering);

			mDescManager.AddControl(LabelPageFlip,flip);
			mDescManager.AddControl(ComboBoxFlip,flip);

			// Check boxes carry their own caption, so each one is registered alone, without a
			// separate label.
			mDescManager.AddControl(CheckBoxHUD,HUD);

			mDescManager.AddControl(CheckBoxOGLOverlay,OGLOverlay);

			mDescManager.AddControl(LabelUseOGLVersion,OGLVersion);
			mDescManager.AddControl(ComboBoxUseOGLVersion,OGLVersion);

			mDescManager.AddControl(CheckBoxAltOGLManufacturerName,AltOGLManufacturerName);

			mDescManager.AddControl(CheckBoxOGLIndependentBackBuffers,OGLIndependentBackBuffers);

			// The action links are registered as well, so every clickable part of the page has
			// help text.
			mDescManager.AddControl(ImageLinkPresets,presets);
			mDescManager.AddControl(ImageLinkImport,import);
			mDescManager.AddControl(ImageLinkExport,export);
			mDescManager.AddControl(ImageLinkOk,ok);
			mDescManager.AddControl(ImageLinkCancel,cancel);
		}
		#endregion
	}
}
