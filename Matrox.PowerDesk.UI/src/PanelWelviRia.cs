/*
 * Implements one settings page that drives a single mirroring feature object, mWelviRia, for one
 * adapter. The host first hands in the adapter through InitialDevice, which fetches the feature
 * object and subscribes to its change event. The host then makes the page visible, which triggers
 * InitAllControls. InitAllControls reads what the feature supports and allows, shows or enables
 * controls to match, fills the resolution list and calls UpdateAllControls to copy the feature's
 * current values into the controls. User actions change the feature object, apply it through
 * Applier.PromptAndApply and re-read the state, while the mInternalUpdate flag stops those
 * programmatic control changes from being applied again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using SolleNix;
using Matrox.ResourceManagement;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Security;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// A hosted page that must sit inside a FormControlPanel, because loading, closing and dialog
	/// ownership all cast TopLevelControl to that form or to Form.
	/// </summary>
	public class PanelWelviRia : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{

		#region Controls
		private SolleNix.ImageLink ImageLinkShowAll;
		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkDisableWelviRia;
		private SolleNix.ImageLink ImageLinkHotKeys;
		private SolleNix.ImageLink ImageLinkSelectRegion;
		private System.Windows.Forms.GroupBox GroupBoxSettings;
		private System.Windows.Forms.CheckBox CheckBoxHideModes;
		private System.Windows.Forms.Label LabelResolution;
		private System.Windows.Forms.ComboBox ComboBoxResolution;
		private System.Windows.Forms.CheckBox CheckBoxFiltering;
		#endregion

		#region Fields/Properties
		/// <summary>
		/// The feature object shared by every handler; it is set only when the current adapter
		/// supports the feature.
		/// </summary>
		IWelviRiaDualHead mWelviRia = null;
		IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// Always the adapter's first attached output; its Area is the full-screen source rectangle
		/// and the bounds for region selection.
		/// </summary>
		IAttachedOutput mSourceOutput = null;
		/// <summary>
		/// Guards the subscribe and unsubscribe pair so the change handler is attached at most
		/// once.
		/// </summary>
		bool mEventsRegistred = false;
		/// <summary>
		/// True while the page itself writes control values, so the CheckedChanged and
		/// SelectedIndexChanged handlers return without applying anything.
		/// </summary>
		bool mInternalUpdate = false;
		bool mWelviRiaSupported = false;
		/// <summary>
		/// The Supported flags decide whether a control is shown at all.
		/// </summary>
		bool mFilteringSupported = false;
		bool mModeSupported = false;
		bool mSourceRectangleSupported = false;
		/// <summary>
		/// The Adjustable flags decide whether a shown control is enabled.
		/// </summary>
		bool mFilteringAdjustable = false;
		bool mModeAdjustable = false;
		bool mSourceRectangleAdjustable = false;
		Image mDefaultImage = null;
		ControlDescriptionManager mDescManager = null;
		private System.ComponentModel.Container components = null;
		#endregion


		#region Constructor / Dispose

		public PanelWelviRia()
		{
			InitializeComponent();
		}

		#endregion


		#region IPageSpecific Members

		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.WelviRia");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// Loaded from the assembly's resources on first request and then reused.
				if(mDefaultImage == null)
				{
					mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(),"TheatreVue Settings.png");
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelWelviRia.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// Without a feature object there is nothing to listen to, so the flag stays false and
			// a later call can still subscribe.
			if(mEventsRegistred == false && mWelviRia != null)
			{
				mWelviRia.WelviRiaChanged += new FeatureChangeHandler(WelviRiaChanged);
				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if(mEventsRegistred == true && mWelviRia != null)
			{
				// A fresh delegate can be removed because delegates compare equal when they have
				// the same target and method.
				mWelviRia.WelviRiaChanged -= new FeatureChangeHandler(WelviRiaChanged);
				mEventsRegistred = false;			
			}
		}


		#endregion


		#region IPageDeviceSpecific Members
		object IPageDeviceSpecific.InitialDevice
		{
			set
			{
				IAdapter adapter = value as IAdapter;

				// Rejects anything that is not an IAdapter of a compatible kind before any state
				// is touched.
				if(PowerDeskCompatibleAdapter.IsCompatible(adapter) == false)
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended","InitialDevice");
				}

				//First time?
				//Has the device changed since last time?
				IPowerDeskCompatibleAdapter prevAdapter = mAdapter;
				// The wrapper and source output are refreshed on every assignment, even when the
				// adapter is unchanged.
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
				mSourceOutput = mAdapter.AttachedOutputs[0];
				// Event wiring and the feature object are rebuilt only for a different adapter;
				// the old subscription is dropped first so no handler stays on the previous
				// feature object.
				if(mAdapter.Equals(prevAdapter) == false)
				{
					((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

					//Has the WelviRia feature changed since last time?
					mWelviRiaSupported = WelviRia.IsSupported(mAdapter);
					if(mWelviRiaSupported == true)
					{
						// Obtained through a per-adapter singleton, so other pages on the same
						// adapter may share this object and raise its change event.
						mWelviRia = WelviRiaDualHeadSingleton.GetInstance(mAdapter);
						((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
					}
					// A hidden page is filled later by PanelWelviRia_VisibleChanged instead.
					if(this.Visible == true)
					{
						InitAllControls();
					}
				}
			}
			get
			{
				return mAdapter;
			}

		}

		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// Returns false with a message when the adapter is invalid, or when the adapter is valid
		/// but no longer supports the feature. For an invalid device, details is the formatted
		/// header, a line break and the device-invalid text.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool valid = true;
			bool deviceValid = true;
			bool featureValid = true;

			details = "";

			if(mAdapter.Valid == false)
			{
				deviceValid = false;
				valid = false;
			}
			
			// The feature is checked only for a valid adapter, so at most one of the two reasons
			// is ever appended.
			if(mAdapter.Valid == true)
			{
				if(WelviRia.IsSupported(mAdapter) == false)
				{
					featureValid = false;
					valid = false;
				}
			}

			// details stays empty when the page is valid.
			if(valid == false)
			{
				string temp = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(temp, ((IPowerDeskPage)this).TitleText);
			}
			if(deviceValid == false)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}
			if(featureValid == false)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}

			return valid;
		}



		#endregion


		#region Methods

		protected override void Dispose( bool disposing )
		{
			// Besides the designer components, the change handler is removed so the shared feature
			// object no longer references this disposed page.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelWelviRia));
			this.ImageLinkShowAll = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkDisableWelviRia = new SolleNix.ImageLink();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.ImageLinkSelectRegion = new SolleNix.ImageLink();
			this.GroupBoxSettings = new System.Windows.Forms.GroupBox();
			this.CheckBoxHideModes = new System.Windows.Forms.CheckBox();
			this.LabelResolution = new System.Windows.Forms.Label();
			this.ComboBoxResolution = new System.Windows.Forms.ComboBox();
			this.CheckBoxFiltering = new System.Windows.Forms.CheckBox();
			this.GroupBoxSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImageLinkShowAll
			// 
			this.ImageLinkShowAll.AccessibleDescription = ((string)(resources.GetObject("ImageLinkShowAll.AccessibleDescription")));
			this.ImageLinkShowAll.AccessibleName = ((string)(resources.GetObject("ImageLinkShowAll.AccessibleName")));
			this.ImageLinkShowAll.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkShowAll.Anchor")));
			this.ImageLinkShowAll.AutoScroll = ((bool)(resources.GetObject("ImageLinkShowAll.AutoScroll")));
			this.ImageLinkShowAll.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowAll.AutoScrollMargin")));
			this.ImageLinkShowAll.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowAll.AutoScrollMinSize")));
			this.ImageLinkShowAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowAll.BackgroundImage")));
			this.ImageLinkShowAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkShowAll.Dock")));
			this.ImageLinkShowAll.Enabled = ((bool)(resources.GetObject("ImageLinkShowAll.Enabled")));
			this.ImageLinkShowAll.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkShowAll.Font")));
			this.ImageLinkShowAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowAll.HoveringImage")));
			this.ImageLinkShowAll.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkShowAll.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowAll.Image")));
			this.ImageLinkShowAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkShowAll.ImeMode")));
			this.ImageLinkShowAll.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkShowAll.Location")));
			this.ImageLinkShowAll.Name = "ImageLinkShowAll";
			this.ImageLinkShowAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkShowAll.RightToLeft")));
			this.ImageLinkShowAll.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowAll.Size")));
			this.ImageLinkShowAll.TabIndex = ((int)(resources.GetObject("ImageLinkShowAll.TabIndex")));
			this.ImageLinkShowAll.TabStop = true;
			this.ImageLinkShowAll.Text = resources.GetString("ImageLinkShowAll.Text");
			this.ImageLinkShowAll.Visible = ((bool)(resources.GetObject("ImageLinkShowAll.Visible")));
			this.ImageLinkShowAll.Click += new System.EventHandler(this.ImageLinkShowAll_Click);
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.AccessibleDescription = ((string)(resources.GetObject("ImageLinkBack.AccessibleDescription")));
			this.ImageLinkBack.AccessibleName = ((string)(resources.GetObject("ImageLinkBack.AccessibleName")));
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkBack.Anchor")));
			this.ImageLinkBack.AutoScroll = ((bool)(resources.GetObject("ImageLinkBack.AutoScroll")));
			this.ImageLinkBack.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMargin")));
			this.ImageLinkBack.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMinSize")));
			this.ImageLinkBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.BackgroundImage")));
			this.ImageLinkBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkBack.Dock")));
			this.ImageLinkBack.Enabled = ((bool)(resources.GetObject("ImageLinkBack.Enabled")));
			this.ImageLinkBack.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkBack.Font")));
			this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.Image")));
			this.ImageLinkBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBack.ImeMode")));
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBack.Location")));
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBack.RightToLeft")));
			this.ImageLinkBack.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.Size")));
			this.ImageLinkBack.TabIndex = ((int)(resources.GetObject("ImageLinkBack.TabIndex")));
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Text = resources.GetString("ImageLinkBack.Text");
			this.ImageLinkBack.Visible = ((bool)(resources.GetObject("ImageLinkBack.Visible")));
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// ImageLinkDisableWelviRia
			// 
			this.ImageLinkDisableWelviRia.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDisableWelviRia.AccessibleDescription")));
			this.ImageLinkDisableWelviRia.AccessibleName = ((string)(resources.GetObject("ImageLinkDisableWelviRia.AccessibleName")));
			this.ImageLinkDisableWelviRia.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableWelviRia.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDisableWelviRia.Anchor")));
			this.ImageLinkDisableWelviRia.AutoScroll = ((bool)(resources.GetObject("ImageLinkDisableWelviRia.AutoScroll")));
			this.ImageLinkDisableWelviRia.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableWelviRia.AutoScrollMargin")));
			this.ImageLinkDisableWelviRia.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableWelviRia.AutoScrollMinSize")));
			this.ImageLinkDisableWelviRia.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableWelviRia.BackgroundImage")));
			this.ImageLinkDisableWelviRia.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDisableWelviRia.Dock")));
			this.ImageLinkDisableWelviRia.Enabled = ((bool)(resources.GetObject("ImageLinkDisableWelviRia.Enabled")));
			this.ImageLinkDisableWelviRia.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDisableWelviRia.Font")));
			this.ImageLinkDisableWelviRia.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableWelviRia.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableWelviRia.HoveringImage")));
			this.ImageLinkDisableWelviRia.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisableWelviRia.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableWelviRia.Image")));
			this.ImageLinkDisableWelviRia.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDisableWelviRia.ImeMode")));
			this.ImageLinkDisableWelviRia.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableWelviRia.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDisableWelviRia.Location")));
			this.ImageLinkDisableWelviRia.Name = "ImageLinkDisableWelviRia";
			this.ImageLinkDisableWelviRia.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDisableWelviRia.RightToLeft")));
			this.ImageLinkDisableWelviRia.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableWelviRia.Size")));
			this.ImageLinkDisableWelviRia.TabIndex = ((int)(resources.GetObject("ImageLinkDisableWelviRia.TabIndex")));
			this.ImageLinkDisableWelviRia.TabStop = true;
			this.ImageLinkDisableWelviRia.Text = resources.GetString("ImageLinkDisableWelviRia.Text");
			this.ImageLinkDisableWelviRia.Visible = ((bool)(resources.GetObject("ImageLinkDisableWelviRia.Visible")));
			this.ImageLinkDisableWelviRia.Click += new System.EventHandler(this.ImageLinkDisableWelviRia_Click);
			// 
			// ImageLinkHotKeys
			// 
			this.ImageLinkHotKeys.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleDescription")));
			this.ImageLinkHotKeys.AccessibleName = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleName")));
			this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHotKeys.Anchor")));
			this.ImageLinkHotKeys.AutoScroll = ((bool)(resources.GetObject("ImageLinkHotKeys.AutoScroll")));
			this.ImageLinkHotKeys.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMargin")));
			this.ImageLinkHotKeys.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMinSize")));
			this.ImageLinkHotKeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.BackgroundImage")));
			this.ImageLinkHotKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHotKeys.Dock")));
			this.ImageLinkHotKeys.Enabled = ((bool)(resources.GetObject("ImageLinkHotKeys.Enabled")));
			this.ImageLinkHotKeys.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHotKeys.Font")));
			this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.HoveringImage")));
			this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotKeys.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.Image")));
			this.ImageLinkHotKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHotKeys.ImeMode")));
			this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHotKeys.Location")));
			this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
			this.ImageLinkHotKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHotKeys.RightToLeft")));
			this.ImageLinkHotKeys.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.Size")));
			this.ImageLinkHotKeys.TabIndex = ((int)(resources.GetObject("ImageLinkHotKeys.TabIndex")));
			this.ImageLinkHotKeys.TabStop = true;
			this.ImageLinkHotKeys.Text = resources.GetString("ImageLinkHotKeys.Text");
			this.ImageLinkHotKeys.Visible = ((bool)(resources.GetObject("ImageLinkHotKeys.Visible")));
			this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
			// 
			// ImageLinkSelectRegion
			// 
			this.ImageLinkSelectRegion.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSelectRegion.AccessibleDescription")));
			this.ImageLinkSelectRegion.AccessibleName = ((string)(resources.GetObject("ImageLinkSelectRegion.AccessibleName")));
			this.ImageLinkSelectRegion.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSelectRegion.Anchor")));
			this.ImageLinkSelectRegion.AutoScroll = ((bool)(resources.GetObject("ImageLinkSelectRegion.AutoScroll")));
			this.ImageLinkSelectRegion.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.AutoScrollMargin")));
			this.ImageLinkSelectRegion.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.AutoScrollMinSize")));
			this.ImageLinkSelectRegion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.BackgroundImage")));
			this.ImageLinkSelectRegion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSelectRegion.Dock")));
			this.ImageLinkSelectRegion.Enabled = ((bool)(resources.GetObject("ImageLinkSelectRegion.Enabled")));
			this.ImageLinkSelectRegion.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSelectRegion.Font")));
			this.ImageLinkSelectRegion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.HoveringImage")));
			this.ImageLinkSelectRegion.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSelectRegion.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.Image")));
			this.ImageLinkSelectRegion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSelectRegion.ImeMode")));
			this.ImageLinkSelectRegion.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSelectRegion.Location")));
			this.ImageLinkSelectRegion.Name = "ImageLinkSelectRegion";
			this.ImageLinkSelectRegion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSelectRegion.RightToLeft")));
			this.ImageLinkSelectRegion.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.Size")));
			this.ImageLinkSelectRegion.TabIndex = ((int)(resources.GetObject("ImageLinkSelectRegion.TabIndex")));
			this.ImageLinkSelectRegion.TabStop = true;
			this.ImageLinkSelectRegion.Text = resources.GetString("ImageLinkSelectRegion.Text");
			this.ImageLinkSelectRegion.Visible = ((bool)(resources.GetObject("ImageLinkSelectRegion.Visible")));
			this.ImageLinkSelectRegion.Click += new System.EventHandler(this.ImageLinkSelectRegion_Click);
			// 
			// GroupBoxSettings
			// 
			this.GroupBoxSettings.AccessibleDescription = ((string)(resources.GetObject("GroupBoxSettings.AccessibleDescription")));
			this.GroupBoxSettings.AccessibleName = ((string)(resources.GetObject("GroupBoxSettings.AccessibleName")));
			this.GroupBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxSettings.Anchor")));
			this.GroupBoxSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxSettings.BackgroundImage")));
			this.GroupBoxSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.CheckBoxHideModes,
																							this.LabelResolution,
																							this.ComboBoxResolution,
																							this.CheckBoxFiltering});
			this.GroupBoxSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxSettings.Dock")));
			this.GroupBoxSettings.Enabled = ((bool)(resources.GetObject("GroupBoxSettings.Enabled")));
			this.GroupBoxSettings.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxSettings.Font")));
			this.GroupBoxSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxSettings.ImeMode")));
			this.GroupBoxSettings.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxSettings.Location")));
			this.GroupBoxSettings.Name = "GroupBoxSettings";
			this.GroupBoxSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxSettings.RightToLeft")));
			this.GroupBoxSettings.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxSettings.Size")));
			this.GroupBoxSettings.TabIndex = ((int)(resources.GetObject("GroupBoxSettings.TabIndex")));
			this.GroupBoxSettings.TabStop = false;
			this.GroupBoxSettings.Text = resources.GetString("GroupBoxSettings.Text");
			this.GroupBoxSettings.Visible = ((bool)(resources.GetObject("GroupBoxSettings.Visible")));
			// 
			// CheckBoxHideModes
			// 
			this.CheckBoxHideModes.AccessibleDescription = ((string)(resources.GetObject("CheckBoxHideModes.AccessibleDescription")));
			this.CheckBoxHideModes.AccessibleName = ((string)(resources.GetObject("CheckBoxHideModes.AccessibleName")));
			this.CheckBoxHideModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxHideModes.Anchor")));
			this.CheckBoxHideModes.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxHideModes.Appearance")));
			this.CheckBoxHideModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxHideModes.BackgroundImage")));
			this.CheckBoxHideModes.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHideModes.CheckAlign")));
			this.CheckBoxHideModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxHideModes.Dock")));
			this.CheckBoxHideModes.Enabled = ((bool)(resources.GetObject("CheckBoxHideModes.Enabled")));
			this.CheckBoxHideModes.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxHideModes.FlatStyle")));
			this.CheckBoxHideModes.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxHideModes.Font")));
			this.CheckBoxHideModes.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxHideModes.Image")));
			this.CheckBoxHideModes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHideModes.ImageAlign")));
			this.CheckBoxHideModes.ImageIndex = ((int)(resources.GetObject("CheckBoxHideModes.ImageIndex")));
			this.CheckBoxHideModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxHideModes.ImeMode")));
			this.CheckBoxHideModes.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxHideModes.Location")));
			this.CheckBoxHideModes.Name = "CheckBoxHideModes";
			this.CheckBoxHideModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxHideModes.RightToLeft")));
			this.CheckBoxHideModes.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxHideModes.Size")));
			this.CheckBoxHideModes.TabIndex = ((int)(resources.GetObject("CheckBoxHideModes.TabIndex")));
			this.CheckBoxHideModes.Text = resources.GetString("CheckBoxHideModes.Text");
			this.CheckBoxHideModes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHideModes.TextAlign")));
			this.CheckBoxHideModes.Visible = ((bool)(resources.GetObject("CheckBoxHideModes.Visible")));
			this.CheckBoxHideModes.CheckedChanged += new System.EventHandler(this.CheckBoxHideModes_CheckedChanged);
			// 
			// LabelResolution
			// 
			this.LabelResolution.AccessibleDescription = ((string)(resources.GetObject("LabelResolution.AccessibleDescription")));
			this.LabelResolution.AccessibleName = ((string)(resources.GetObject("LabelResolution.AccessibleName")));
			this.LabelResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelResolution.Anchor")));
			this.LabelResolution.AutoSize = ((bool)(resources.GetObject("LabelResolution.AutoSize")));
			this.LabelResolution.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelResolution.Dock")));
			this.LabelResolution.Enabled = ((bool)(resources.GetObject("LabelResolution.Enabled")));
			this.LabelResolution.Font = ((System.Drawing.Font)(resources.GetObject("LabelResolution.Font")));
			this.LabelResolution.Image = ((System.Drawing.Image)(resources.GetObject("LabelResolution.Image")));
			this.LabelResolution.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelResolution.ImageAlign")));
			this.LabelResolution.ImageIndex = ((int)(resources.GetObject("LabelResolution.ImageIndex")));
			this.LabelResolution.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelResolution.ImeMode")));
			this.LabelResolution.Location = ((System.Drawing.Point)(resources.GetObject("LabelResolution.Location")));
			this.LabelResolution.Name = "LabelResolution";
			this.LabelResolution.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelResolution.RightToLeft")));
			this.LabelResolution.Size = ((System.Drawing.Size)(resources.GetObject("LabelResolution.Size")));
			this.LabelResolution.TabIndex = ((int)(resources.GetObject("LabelResolution.TabIndex")));
			this.LabelResolution.Text = resources.GetString("LabelResolution.Text");
			this.LabelResolution.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelResolution.TextAlign")));
			this.LabelResolution.Visible = ((bool)(resources.GetObject("LabelResolution.Visible")));
			// 
			// ComboBoxResolution
			// 
			this.ComboBoxResolution.AccessibleDescription = ((string)(resources.GetObject("ComboBoxResolution.AccessibleDescription")));
			this.ComboBoxResolution.AccessibleName = ((string)(resources.GetObject("ComboBoxResolution.AccessibleName")));
			this.ComboBoxResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxResolution.Anchor")));
			this.ComboBoxResolution.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxResolution.BackgroundImage")));
			this.ComboBoxResolution.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxResolution.Dock")));
			this.ComboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxResolution.Enabled = ((bool)(resources.GetObject("ComboBoxResolution.Enabled")));
			this.ComboBoxResolution.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxResolution.Font")));
			this.ComboBoxResolution.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxResolution.ImeMode")));
			this.ComboBoxResolution.IntegralHeight = ((bool)(resources.GetObject("ComboBoxResolution.IntegralHeight")));
			this.ComboBoxResolution.ItemHeight = ((int)(resources.GetObject("ComboBoxResolution.ItemHeight")));
			this.ComboBoxResolution.Items.AddRange(new object[] {
																	resources.GetString("ComboBoxResolution.Items.Items"),
																	resources.GetString("ComboBoxResolution.Items.Items1"),
																	resources.GetString("ComboBoxResolution.Items.Items2")});
			this.ComboBoxResolution.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxResolution.Location")));
			this.ComboBoxResolution.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxResolution.MaxDropDownItems")));
			this.ComboBoxResolution.MaxLength = ((int)(resources.GetObject("ComboBoxResolution.MaxLength")));
			this.ComboBoxResolution.Name = "ComboBoxResolution";
			this.ComboBoxResolution.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxResolution.RightToLeft")));
			this.ComboBoxResolution.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxResolution.Size")));
			this.ComboBoxResolution.TabIndex = ((int)(resources.GetObject("ComboBoxResolution.TabIndex")));
			this.ComboBoxResolution.Text = resources.GetString("ComboBoxResolution.Text");
			this.ComboBoxResolution.Visible = ((bool)(resources.GetObject("ComboBoxResolution.Visible")));
			this.ComboBoxResolution.SelectedIndexChanged += new System.EventHandler(this.ComboBoxResolution_SelectedIndexChanged);
			// 
			// CheckBoxFiltering
			// 
			this.CheckBoxFiltering.AccessibleDescription = ((string)(resources.GetObject("CheckBoxFiltering.AccessibleDescription")));
			this.CheckBoxFiltering.AccessibleName = ((string)(resources.GetObject("CheckBoxFiltering.AccessibleName")));
			this.CheckBoxFiltering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxFiltering.Anchor")));
			this.CheckBoxFiltering.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxFiltering.Appearance")));
			this.CheckBoxFiltering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxFiltering.BackgroundImage")));
			this.CheckBoxFiltering.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.CheckAlign")));
			this.CheckBoxFiltering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxFiltering.Dock")));
			this.CheckBoxFiltering.Enabled = ((bool)(resources.GetObject("CheckBoxFiltering.Enabled")));
			this.CheckBoxFiltering.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxFiltering.FlatStyle")));
			this.CheckBoxFiltering.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxFiltering.Font")));
			this.CheckBoxFiltering.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxFiltering.Image")));
			this.CheckBoxFiltering.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.ImageAlign")));
			this.CheckBoxFiltering.ImageIndex = ((int)(resources.GetObject("CheckBoxFiltering.ImageIndex")));
			this.CheckBoxFiltering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxFiltering.ImeMode")));
			this.CheckBoxFiltering.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxFiltering.Location")));
			this.CheckBoxFiltering.Name = "CheckBoxFiltering";
			this.CheckBoxFiltering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxFiltering.RightToLeft")));
			this.CheckBoxFiltering.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxFiltering.Size")));
			this.CheckBoxFiltering.TabIndex = ((int)(resources.GetObject("CheckBoxFiltering.TabIndex")));
			this.CheckBoxFiltering.Text = resources.GetString("CheckBoxFiltering.Text");
			this.CheckBoxFiltering.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.TextAlign")));
			this.CheckBoxFiltering.Visible = ((bool)(resources.GetObject("CheckBoxFiltering.Visible")));
			this.CheckBoxFiltering.CheckedChanged += new System.EventHandler(this.CheckBoxFiltering_CheckedChanged);
			// 
			// PanelWelviRia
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
																		  this.ImageLinkShowAll,
																		  this.ImageLinkBack,
																		  this.ImageLinkDisableWelviRia,
																		  this.ImageLinkHotKeys,
																		  this.ImageLinkSelectRegion,
																		  this.GroupBoxSettings});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelWelviRia";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelWelviRia_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelWelviRia_Load);
			this.GroupBoxSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Static test the host can run before creating the page; it returns true only for a
		/// compatible adapter whose UIStyle is MasterSlave or DistinctDisplays and that supports
		/// the feature.
		/// </summary>
		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			bool PanelShouldBeDisplayed = false;

			try
			{
				if(PowerDeskCompatibleAdapter.IsCompatible(adapter) == true)
				{
					IPowerDeskCompatibleAdapter dnPowerDeskCapableAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
					// Other UI styles never show the page, and feature support is queried only for
					// the two allowed styles.
					if(dnPowerDeskCapableAdapter.UIStyle == UIStyle.MasterSlave || dnPowerDeskCapableAdapter.UIStyle == UIStyle.DistinctDisplays)
					{
						PanelShouldBeDisplayed = true;
					}
					if(PanelShouldBeDisplayed == true)
					{
						PanelShouldBeDisplayed = WelviRia.IsSupported(dnPowerDeskCapableAdapter);
					}
				}
			}
			catch(Exception exc)
			{
				// Any failure is logged and counts as not displayed.
				Log.WriteException(exc);
			}

			return PanelShouldBeDisplayed;
		}
		#endregion

		#region Methods

		private void PanelWelviRia_Load(object sender, System.EventArgs e)
		{
			// Runs once when the control loads and registers the hover description text for each
			// control with the host's ControlDescriptionManager.
			FormControlPanel baseCP = (FormControlPanel)this.TopLevelControl;
			mDescManager = baseCP.ControlDescriptionManager;
			string HideModes = StaticManagers.StringManager.GetString("PanelWelviRia.Description.HideModes");
			string Mode = StaticManagers.StringManager.GetString("PanelWelviRia.Description.Mode");
			string Filtering = StaticManagers.StringManager.GetString("PanelWelviRia.Description.Filtering");
			string SelectAll = StaticManagers.StringManager.GetString("PanelWelviRia.Description.SelectAll");
			string SelectRegion = StaticManagers.StringManager.GetString("PanelWelviRia.Description.SelectRegion");
			string DisableWelviRia = StaticManagers.StringManager.GetString("PanelWelviRia.Description.DisableWelviRia");
			string Back = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			string Hotkeys = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");

			// The label and the combo box share the mode text, so hovering either one shows the
			// same description.
			mDescManager.AddControl(this.LabelResolution, Mode);
			mDescManager.AddControl(this.CheckBoxHideModes, HideModes);
			mDescManager.AddControl(this.ComboBoxResolution, Mode);
			mDescManager.AddControl(this.CheckBoxFiltering, Filtering);
			mDescManager.AddControl(this.ImageLinkSelectRegion, SelectRegion);
			mDescManager.AddControl(this.ImageLinkShowAll, SelectAll);
			mDescManager.AddControl(this.ImageLinkDisableWelviRia, DisableWelviRia);
			mDescManager.AddControl(this.ImageLinkBack, Back);
			mDescManager.AddControl(this.ImageLinkHotKeys, Hotkeys);
		}

		private void PanelWelviRia_VisibleChanged(object sender, System.EventArgs e)
		{
			// Each time the page becomes visible its controls are rebuilt from the live feature
			// state, not from values kept from an earlier visit.
			if(this.Visible == true)
			{
				InitAllControls();
			}
		}

		/// <summary>
		/// Rebuilds the whole page by reading capabilities, setting visibility and enabled state,
		/// refilling the resolution list and then loading current values. A lost driver state is
		/// only logged. Any other failure closes the page with a warning if the feature is no
		/// longer supported, and otherwise shows an error.
		/// </summary>
		private void InitAllControls()
		{
			// Set before any control is changed, so that filling the list and setting checkboxes
			// does not trigger apply handlers.
			mInternalUpdate = true;

			try
			{
				System.Type[] types = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysManager));
				// The hotkeys link appears only when some plug-in implements IHotkeysManager,
				// which the click handler also needs.
				this.ImageLinkHotKeys.Visible = (types.Length != 0);

				mFilteringSupported = mWelviRia.DestinationAttributes.IsSupported(WelviRiaDestinationAttribute.Filtering);
				mModeSupported = mWelviRia.DestinationAttributes.IsSupported(WelviRiaDestinationAttribute.Mode);
				mSourceRectangleSupported = mWelviRia.SourceAttributes.IsSupported(WelviRiaSourceAttribute.Rectangle);
				mFilteringAdjustable = mWelviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.Filtering);
				mModeAdjustable = mWelviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.Mode);
				mSourceRectangleAdjustable = mWelviRia.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.Rectangle);
				// The disable link and both region links depend on source-rectangle support, not
				// on mode or filtering support.
				this.ImageLinkDisableWelviRia.Visible = (mWelviRiaSupported && mSourceRectangleSupported);
				this.ImageLinkSelectRegion.Visible = this.ImageLinkShowAll.Visible = (mWelviRiaSupported && mSourceRectangleSupported);
				this.CheckBoxFiltering.Visible = (mWelviRiaSupported && mFilteringSupported);
				this.LabelResolution.Visible = this.ComboBoxResolution.Visible = (mWelviRiaSupported && mModeSupported);
				// A control can be visible but disabled when the feature reports an attribute as
				// supported but not adjustable.
				this.ImageLinkShowAll.Enabled = this.ImageLinkSelectRegion.Enabled = (mSourceRectangleAdjustable);
				this.CheckBoxFiltering.Enabled = (mFilteringAdjustable);
				this.LabelResolution.Enabled = this.ComboBoxResolution.Enabled = (mModeAdjustable);

				//Disable the hide modes checkbox if the monitor doesn't report any supported modes OR if there is only 1 mode in that list
				//OR if there is only 1 mode left after filtering.
				bool hideModesEnabled = false;
				if(mWelviRia.Destination.PowerDeskCompatibleMonitor != null)
				{
					// Both counts must exceed one. For example, with a monitor that reports 5
					// modes but only 1 feature mode among them, the filtered count is 1 and the
					// checkbox stays disabled.
					hideModesEnabled = mWelviRia.Destination.PowerDeskCompatibleMonitor.SupportedModes.Length > 1 && WelviRiaFilteredDestinationModes.Count > 1;
				}
				this.CheckBoxHideModes.Enabled = hideModesEnabled;

				//And... now we are about to set the checkbox state...!
				if(hideModesEnabled) 
				{
					// The saved preference is restored only when hiding is possible; otherwise the
					// checkbox is cleared.
					this.CheckBoxHideModes.Checked = (bool)(UserSettings.SettingsEditor.GetSetting("WelviRia.HideModes",false));
				}
				else
				{
					this.CheckBoxHideModes.Checked = false;
				}

				//Change the combo box contents if combo box visible
				//combo box visibility means that WelviRia controls mode 
				if(this.ComboBoxResolution.Visible == true)
				{
					// This must run after the checkbox state is set, because
					// WelviRiaDestinationModes reads CheckBoxHideModes.Checked to choose between
					// the full and filtered lists.
					this.ComboBoxResolution.Items.Clear();
					foreach(Mode mode in WelviRiaDestinationModes)
					{
						LocalizableDisplayMode peMode = new LocalizableDisplayMode(mode);
						this.ComboBoxResolution.Items.Add(peMode);
					}
				}

				// UpdateAllControls clears mInternalUpdate itself when it finishes, so it has to
				// stay the last step in this block.
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException)
			{
				// Only a fixed message is logged, and the page stays open with whatever values it
				// had already set.
				Log.WriteException(new Exception("00020004: The driver state was lost."));
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				// Feature support is checked again after the failure to decide between closing the
				// page and keeping it open with an error.
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			mInternalUpdate = false;
		}

		/// <summary>
		/// The mode list for the combo box is the filtered list when hiding is checked, and
		/// otherwise a new copy of every mode the feature supports.
		/// </summary>
		ArrayList WelviRiaDestinationModes
		{
			get
			{
				ArrayList preferredModes = new ArrayList();

				if(this.CheckBoxHideModes.Checked)
				{
					preferredModes = WelviRiaFilteredDestinationModes;
				}
				else
				{
					preferredModes.AddRange(mWelviRia.DestinationAttributes.SupportedModes);
				}

				return preferredModes;
			}
		}

		/// <summary>
		/// Keeps only the feature modes that the destination monitor reports. A fresh list is
		/// always returned, so callers may change it. A monitor that reports no modes, or only one,
		/// gives all feature modes unfiltered. A monitor with several modes and none matching gives
		/// an empty list.
		/// </summary>
		ArrayList WelviRiaFilteredDestinationModes
		{
			get
			{
				bool modesWereFiltered = false;
				ArrayList filteredModes = new ArrayList();
				ArrayList welviriaModes = new ArrayList(mWelviRia.DestinationAttributes.SupportedModes);
								
				//We only need to filter something if the monitor says what are its modes
				IOutput monitor = mWelviRia.Destination;
				ArrayList supportedModes = new ArrayList();
				if(monitor.PowerDeskCompatibleMonitor != null)
				{
					supportedModes.AddRange(monitor.PowerDeskCompatibleMonitor.SupportedModes);
					if(supportedModes.Count > 1)
					{
						modesWereFiltered = true;

						foreach(Mode welviriaMode in welviriaModes)
						{
							//If the welviria mode has set depth...
							if(welviriaMode.PixelDepth > 0)
							{
								//If the supported modes contain the welviria mode with a depth of zero, add it
								Mode modeWithZeroDepth = new Mode();
								// Matching is done on a copy with depth zero, so a 1024x768, 60
								// Hz, 32-bit feature mode is kept when the monitor lists 1024x768,
								// 60 Hz with depth 0. ArrayList.Contains compares using
								// Mode.Equals.
								modeWithZeroDepth.Frequency = welviriaMode.Frequency;
								modeWithZeroDepth.PixelDepth = 0;
								modeWithZeroDepth.Size = welviriaMode.Size;
								if(supportedModes.Contains(modeWithZeroDepth))
								{
									filteredModes.Add(welviriaMode);
								}
							}
							else
							{
								// A feature mode that already has depth zero must match a monitor
								// entry as it is.
								if(supportedModes.Contains(welviriaMode))
								{
									filteredModes.Add(welviriaMode);
								}
							}
						}
					}
				}

				if(modesWereFiltered == false)
				{
					//Couldn't filter.. but what gets passed to the caller must not be an inner list...
					filteredModes.AddRange(mWelviRia.DestinationAttributes.SupportedModes);
				}

				return filteredModes;
			}
		}

		/// <summary>
		/// Copies the feature's current active state, filtering and selected mode into the controls
		/// without changing the feature. It returns at once when the feature is unsupported, and in
		/// that case it leaves mInternalUpdate as it found it.
		/// </summary>
		private void UpdateAllControls()
		{
			// For an unsupported adapter mWelviRia may never have been set, so nothing here may
			// run.
			if(mWelviRiaSupported == false)
			{
				return;
			}

			mInternalUpdate = true;

			try
			{
				//Process the Enable/Disable WelviRia link
				this.ImageLinkDisableWelviRia.Enabled = mWelviRiaSupported && mWelviRia.Active;

				//Update the "Filtering" control
				if(mFilteringSupported)
				{
					// Any filtering type other than None shows as checked, so only None and
					// Block8x8 map cleanly back and forth with the checkbox handler.
					this.CheckBoxFiltering.Checked = !(mWelviRia.DestinationAttributes.FilteringType == WelviRiaFilteringType.None);
				}

				//Update the selected mode.
				if(mModeSupported)
				{
					//If the current mode is in the list of modes supported by this monitor, set it.  Otherwise,
					//select the first mode.
					if(WelviRiaDestinationModes.Contains(mWelviRia.DestinationAttributes.SelectedMode) == true)
					{
						LocalizableDisplayMode currentMode = new LocalizableDisplayMode(mWelviRia.DestinationAttributes.SelectedMode);
						// Selection works because the combo box looks up an item equal to this new
						// wrapper rather than requiring the same instance.
						this.ComboBoxResolution.SelectedItem = currentMode;
					}
					else
					{
						// A current mode that the list does not contain, for example because
						// hiding filtered it out, shows the first list entry. This happens under
						// mInternalUpdate, so the mode is not applied.
						this.ComboBoxResolution.SelectedItem = this.ComboBoxResolution.Items[0];
					}
				}

			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			mInternalUpdate = false;
		}

		private void ClosePanel()
		{
			FormControlPanel baseCP = (FormControlPanel)TopLevelControl;
			baseCP.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Reacts to change notifications from the shared feature object and ignores those whose
		/// sender is this page. Notifications about support or destination changes close the page.
		/// All other notifications rebuild it.
		/// </summary>
		private void WelviRiaChanged(object sender, FeatureChanges changes)
		{
			try
			{
				if(sender != this)
				{
					// Changes to support or destination make the capability flags and mode lists
					// stale, so the page is left instead of being refreshed.
					if (((changes & FeatureChanges.Supported) == FeatureChanges.Supported) || ((changes & FeatureChanges.Destination) == FeatureChanges.Destination))
					{
						ClosePanel();
					}
					else
					{
						InitAllControls();
					}
				}
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
		}

		private void ImageLinkSelectRegion_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(mWelviRiaSupported == false || mSourceRectangleSupported == false)
				{
					return;
				}

				Mode selectedMode = mWelviRia.DestinationAttributes.SelectedMode;
				// The selection box is held to the output's shape. For example, a selected mode of
				// 1280x1024 gives a ratio of 1.25.
				float aspectRatio = ((float)selectedMode.Size.Width) / ((float)selectedMode.Size.Height);
				FormDesktopAreaSelection formDesktopAreaSelection = new FormDesktopAreaSelection(mSourceOutput.Area, aspectRatio, false /*Don't allow for empty*/);
				formDesktopAreaSelection.ShowDialog((Form)this.TopLevelControl);

				Rectangle area = formDesktopAreaSelection.SelectedArea;
				// The dialog is disposed only after SelectedArea has been read.
				formDesktopAreaSelection.Dispose();
				// An empty result, for example when the dialog is cancelled, skips applying but
				// still refreshes the controls.
				if(area.IsEmpty == false)
				{
					mWelviRia.SourceAttributes.SourceRect = area;
					// Choosing a region also switches mirroring on if it was off, so one click
					// both sets and starts it.
					if(mWelviRia.Active == false)
					{
						mWelviRia.Active = true;
					}
					// The active state is saved to user settings only when the apply is confirmed
					// and succeeds.
					if(Applier.PromptAndApply(this, mWelviRia) == true)
					{
						SaveEnabledState();

						//If equals, pop a warning
						if(DontBotherMeAgain == false)
						{
							// An information box appears when the chosen region is the whole
							// source output; the flag returned by the box is stored so later equal
							// selections can skip it.
							if(area.Equals(mSourceOutput.Area) == true)
							{
								bool TheBotherIsOver = false;
								MessageBoxEx.ShowOwned(
									this,
									Matrox.PowerDesk.StaticManagers.StringManager.GetString("WelviRia.Information.RegionSameAsSource"),
									Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Information"),
									MessageBoxExButtons.OK,
									MessageBoxIcon.Information,
									MessageBoxExDefaultButton.Button1,
									0,
									ref TheBotherIsOver);
								DontBotherMeAgain = TheBotherIsOver;
							}
						}
					}
				}
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void ImageLinkShowAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(mWelviRiaSupported == false || mSourceRectangleSupported == false)
				{
					return;
				}
				
				// Mirrors the whole source output by using its Area as the source rectangle, with
				// the same activate, apply and save order as region selection.
				if(mSourceOutput.Area.IsEmpty == false)
				{
					mWelviRia.SourceAttributes.SourceRect = mSourceOutput.Area;
					if(mWelviRia.Active == false)
					{
						mWelviRia.Active = true;
					}
					if(Applier.PromptAndApply(this, mWelviRia) == true)
					{
						SaveEnabledState();
					}
				}

				UpdateAllControls();				
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void ImageLinkDisableWelviRia_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(mWelviRiaSupported == false)
				{
					return;
				}

				// Clicking while already inactive applies nothing and only refreshes the controls.
				if(mWelviRia.Active == true)
				{
					mWelviRia.Active = false;
					if(Applier.PromptAndApply(this, mWelviRia) == true)
					{
						SaveEnabledState();
					}
				}
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void CheckBoxFiltering_CheckedChanged(object sender, System.EventArgs e)
		{
			// Returns when the change came from the page itself or when no feature object is in
			// use.
			if(mInternalUpdate || mWelviRiaSupported == false)
			{
				return;
			}

			try
			{
				if(CheckBoxFiltering.Checked == true)
				{
					// Checked maps to Block8x8 and unchecked maps to None.
					mWelviRia.DestinationAttributes.FilteringType = WelviRiaFilteringType.Block8x8;
				}
				else
				{
					mWelviRia.DestinationAttributes.FilteringType = WelviRiaFilteringType.None;
				}

				// The result of the apply is not checked here. UpdateAllControls then resets the
				// checkbox from the feature's FilteringType rather than keeping the clicked value.
				Applier.PromptAndApply(this, mWelviRia);
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}

		private void CheckBoxHideModes_CheckedChanged(object sender, System.EventArgs e)
		{
			if(mInternalUpdate || mWelviRiaSupported == false)
			{
				return;
			}

			// The preference is saved before the rebuild, and InitAllControls then reads this
			// setting back to refill the list.
			UserSettings.SettingsEditor.SetSetting("WelviRia.HideModes",this.CheckBoxHideModes.Checked);
			InitAllControls();
		}

		private void ComboBoxResolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(mInternalUpdate || mWelviRiaSupported == false)
			{
				return;
			}

			try
			{
				// Each item in the list is a LocalizableDisplayMode that wraps the Mode written to
				// the feature.
				mWelviRia.DestinationAttributes.SelectedMode = ((LocalizableDisplayMode)ComboBoxResolution.SelectedItem).Mode;

				Applier.PromptAndApply(this, mWelviRia);
				UpdateAllControls();
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException driverExc)
			{
				Log.WriteException(driverExc);
			}
			catch(Exception exc)
			{
				Matrox.PowerDesk.Log.WriteException(exc);
				if(mAdapter != null && WelviRia.IsSupported(mAdapter) == false)
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
					ClosePanel();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(
						this,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Text.Error"),
						exc.Message,
						Matrox.PowerDesk.StaticManagers.StringManager.GetString("Message.Caption.Error"),
						SolleNix.MessageBoxExButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}		
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}


		private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		{
			IHotkeysPlugIn hotkeysToDisplay = null;
			Type[] hotkeysPlugInTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn));
			
			//Find the right plug-in!
			foreach(Type t in hotkeysPlugInTypes)
			{
				// Chooses the first hotkeys plug-in whose assembly full name starts with the fixed
				// prefix; its Caption is later passed to the form.
				if(t.Assembly.FullName.StartsWith("Matrox.PowerDesk.WelviRia,"))
				{
					hotkeysToDisplay = (IHotkeysPlugIn)PluginInstances.GetPlugin(t);
					break;
				}
			}
			
			//Get the manager... (Yes, we do that here so the manager can be reused in case it was already
			//loaded by another panel, like the SmartPanel)
			//And get the assigner... (we are supposed to have 1 assigner in the entire assembly)
			Type[] managerTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysManager));
			
			// Without both a manager and an assigner plug-in the click does nothing. The first
			// type found for each interface is used.
			if(managerTypes.Length> 0)
			{
				IHotkeysManager manager = (IHotkeysManager)PluginInstances.GetPlugin(managerTypes[0]);
				Type[] assignerTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(IHotkeysAssigner));
				
				if(assignerTypes.Length > 0)
				{
					IHotkeysAssigner assigner =  (IHotkeysAssigner)PluginInstances.GetPlugin(assignerTypes[0]);
					FormHotkeys form;
					
					// When no matching plug-in was found, the form opens without a caption
					// argument.
					if(hotkeysToDisplay != null)
					{
						form = new FormHotkeys(manager,assigner,hotkeysToDisplay.Caption);
					}
					else
					{
						form = new FormHotkeys(manager,assigner);
					}
					
					form.ShowDialog((Form)TopLevelControl);
					form.Dispose();
				}
			}


		}
		#endregion

		#region Private methods
		/// <summary>
		/// Stores the active flag per adapter through SetSettingEx; it is called only after a
		/// confirmed apply.
		/// </summary>
		private void SaveEnabledState()
		{
			UserSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", mWelviRia.Adapter, mWelviRia.Active);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Persisted in user settings, so the region-equals-source notice stays off across sessions
		/// once set; it defaults to false when never stored.
		/// </summary>
		private bool DontBotherMeAgain
		{
			get
			{
				return (bool)(UserSettings.SettingsEditor.GetSetting("Feature.WelviRia.WarningRegionEqualsSource",false));
			}
			set
			{
				UserSettings.SettingsEditor.SetSetting("Feature.WelviRia.WarningRegionEqualsSource", value);
			}
		}
		#endregion


	}
}
