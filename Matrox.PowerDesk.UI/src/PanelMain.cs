/*
 * Shows one image link per settings category for the adapter held in mSelectedAdapter, and opens
 * the page stored in a link's Tag when it is clicked. The Load handler tags each link with the
 * Type of its page and registers a description and image for each link with the form's
 * ControlDescriptionManager. Each time the panel becomes visible, or SelectedDevice is set while
 * it is visible, three refreshes run in order: the multi-display link's description, which links
 * are visible, and the form title. Those refreshes use mDescManager, which is only assigned in the
 * Load handler. The title includes the adapter description only when more than one compatible
 * adapter exists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

using SolleNix;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.Core;
using Matrox.PowerDesk.Core.PlugIns;
using Matrox.PowerDesk.Core.PlugIns.Security;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Panel containing the buttons for each category of settings, which you click to go to the
	/// corresponding panel.
	/// </summary>
	internal class PanelMain : MultiColumnPanel, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
	{
		#region Form control management

		/// <summary>
		/// Unlike DefaultImage, the title string is looked up again on every read and is not
		/// cached.
		/// </summary>
		string IPowerDeskPage.TitleText
		{
			// The same string is also formatted into the details text that Validate returns.
			get{return StaticManagers.StringManager.GetString("PanelTitle.Main");}
		}

		/// <summary>
		/// Cache for the default image, null until the first read of DefaultImage.
		/// </summary>
		Image mDefaultImage = null;
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// The image is read from the executing assembly's resources on the first access
				// only, and the cached instance is returned after that.
				if (null == mDefaultImage)
				{
					// Assembly.GetExecutingAssembly returns the assembly that holds this class, so
					// Default.png is read from this UI assembly's resources. If ReadImage returns
					// null, the null check above repeats the read on the next access.
					mDefaultImage = SolvitraResourceReader.ReadImage(
						Assembly.GetExecutingAssembly(), "Default.png");
				}
				return mDefaultImage;
			}
		}
		string IPowerDeskPage.DefaultDescriptionText
		{
			get{return StaticManagers.StringManager.GetString("PanelMain.Description.Default");}
		}
		/// <summary>
		/// This page subscribes to nothing, so both hooks are empty.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible() {}
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible() {}

		#endregion

		#region Implementation of IPageDeviceSpecific

		/// <summary>
		/// This page takes no initial device: the getter always returns null and the setter
		/// discards the value.
		/// </summary>
		object IPageDeviceSpecific.InitialDevice
		{
			get{return null;}
			set {}
		}
		/// <summary>
		/// Refresh does no work. This page's updates run from PanelMain_VisibleChanged and from the
		/// SelectedDevice setter instead.
		/// </summary>
		void IPageDeviceSpecific.Refresh() {}

		/// <summary>
		/// Fails only when the selected adapter reports itself not Valid. In that case details is
		/// the page-invalid message formatted with this page's title, then a CRLF and the
		/// device-invalid message. When the adapter is valid, details stays empty and true is
		/// returned.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// valid decides both the return value and the first message. disableHasErrors decides
			// only whether the second message is appended.
			bool valid = true;
			bool disableHasErrors = true;
			details = "";

			// This page can't exist with an invalid device
			if (!mSelectedAdapter.Valid)
			{
				// Both flags are cleared together, so either both messages are produced or neither
				// is.
				valid = disableHasErrors = false;
			}

			if (!valid)
			{
				string s = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				// String.Format places TitleText as argument 0 of the looked-up format string.
				details = String.Format(s, ((IPowerDeskPage)this).TitleText);
			}
			if (!disableHasErrors)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return valid;
		}

		#endregion
		#region Implementation of IPageDeviceViewManager

		/// <summary>
		/// Every compatible adapter is both visible and selectable. Example: with adapters [A, B],
		/// a current selection of B gives selected [B], while a null or vanished selection gives
		/// [A]. An empty adapter list leaves all three lists empty and still returns true.
		/// </summary>
		bool IPageDeviceViewManager.ConfigureDeviceView(out ArrayList visibleDeviceItems, out ArrayList selectableDeviceItems, out ArrayList selectedDeviceItems)
		{
			// The three lists are created before the try, so the out parameters are already
			// assigned when the catch returns false.
			visibleDeviceItems = new ArrayList();
			selectableDeviceItems = new ArrayList();
			selectedDeviceItems = new ArrayList();

			try
			{
				// Reading All happens inside the try, so an exception from it is logged and
				// reported as false instead of reaching the caller.
				visibleDeviceItems.AddRange(PowerDeskCompatibleAdapter.All);
				// The selectable list is built from the visible list, so both hold the same
				// adapters in the same order.
				selectableDeviceItems.AddRange(visibleDeviceItems);

				// ArrayList.Contains compares with Equals, so the stored wrapper stays selected
				// only if it equals one of the items taken from All.
				if ((null != mSelectedAdapter) && selectableDeviceItems.Contains(mSelectedAdapter))
				{
					selectedDeviceItems.Add(mSelectedAdapter);
				}
				else if (selectableDeviceItems.Count != 0)
				{
					selectedDeviceItems.Add(selectableDeviceItems[0]);
				}
				return true;
			}
			catch (Exception e)
			{
				// Any exception is logged and gives false, and the lists may already be partly
				// filled.
				Log.WriteException(e);
				return false;
			}
		}
		bool IPageDeviceViewManager.ShowDeviceView
		{
			get
			{
				// With zero or one compatible adapter there is nothing to choose, so the device
				// view is hidden. Example: a length of 2 shows it.
				return (1 < PowerDeskCompatibleAdapter.All.Length);
			}
		}

		/// <summary>
		/// Only a setter is implemented, so the selection cannot be read back through this
		/// interface property.
		/// </summary>
		object IPageDeviceViewManager.SelectedDevice
		{
			set
			{
				// A value that is not an IAdapter becomes null here, and the compatibility check
				// then decides whether to throw.
				IAdapter a = value as IAdapter;

				// The throw happens before mSelectedAdapter is assigned, so a rejected value
				// leaves the previous selection in place.
				if (!PowerDeskCompatibleAdapter.IsCompatible(a))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");
				}

				// The compatible wrapper returned by FromAdapter is stored, not the object that
				// was passed in.
				mSelectedAdapter = PowerDeskCompatibleAdapter.FromAdapter(a);

				// While hidden, the refresh waits for PanelMain_VisibleChanged, which runs the
				// same three updates in the same order.
				if (this.Visible)
				{
					// All three calls read mSelectedAdapter, so they have to run after the
					// assignment above. The first one also uses mDescManager, which needs the Load
					// handler to have run.
					this.UpdateVariableImagesAndDescriptions();
					this.UpdateAvailableOptions();
					this.UpdateFormTitle();
				}
			}

		}

		#endregion

		#region ImageLinks

		/// <summary>
		/// Each of the thirteen links gets a Tag in Load, a visibility rule in
		/// UpdateAvailableOptions and a click handler. Descriptions are registered in Load for all
		/// of them except the multi-display link.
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
		#endregion

		/// <summary>
		/// Description manager shared with the owning form, null until the Load handler assigns it.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
		/// <summary>
		/// Adapter the links are filtered for, null until SelectedDevice is set.
		/// </summary>
		private IAdapter mSelectedAdapter = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor only builds the controls. Tags, description registration and all
		/// adapter-dependent state come later from the Load handler and the SelectedDevice setter.
		/// </summary>
		public PanelMain()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true, that is, on an explicit
			// Dispose and not from finalization. The base class is disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelMain));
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
			this.ImageLinkMultiDisplaySettings.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMultiDisplaySettings.AccessibleDescription")));
			this.ImageLinkMultiDisplaySettings.AccessibleName = ((string)(resources.GetObject("ImageLinkMultiDisplaySettings.AccessibleName")));
			this.ImageLinkMultiDisplaySettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplaySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMultiDisplaySettings.Anchor")));
			this.ImageLinkMultiDisplaySettings.AutoScroll = ((bool)(resources.GetObject("ImageLinkMultiDisplaySettings.AutoScroll")));
			this.ImageLinkMultiDisplaySettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaySettings.AutoScrollMargin")));
			this.ImageLinkMultiDisplaySettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaySettings.AutoScrollMinSize")));
			this.ImageLinkMultiDisplaySettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaySettings.BackgroundImage")));
			this.ImageLinkMultiDisplaySettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMultiDisplaySettings.Dock")));
			this.ImageLinkMultiDisplaySettings.Enabled = ((bool)(resources.GetObject("ImageLinkMultiDisplaySettings.Enabled")));
			this.ImageLinkMultiDisplaySettings.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMultiDisplaySettings.Font")));
			this.ImageLinkMultiDisplaySettings.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMultiDisplaySettings.HoveringImage")));
			this.ImageLinkMultiDisplaySettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplaySettings.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMultiDisplaySettings.Image")));
			this.ImageLinkMultiDisplaySettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMultiDisplaySettings.ImeMode")));
			this.ImageLinkMultiDisplaySettings.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplaySettings.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMultiDisplaySettings.Location")));
			this.ImageLinkMultiDisplaySettings.Name = "ImageLinkMultiDisplaySettings";
			this.ImageLinkMultiDisplaySettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMultiDisplaySettings.RightToLeft")));
			this.ImageLinkMultiDisplaySettings.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMultiDisplaySettings.Size")));
			this.ImageLinkMultiDisplaySettings.TabIndex = ((int)(resources.GetObject("ImageLinkMultiDisplaySettings.TabIndex")));
			this.ImageLinkMultiDisplaySettings.TabStop = true;
			this.ImageLinkMultiDisplaySettings.Text = resources.GetString("ImageLinkMultiDisplaySettings.Text");
			this.ImageLinkMultiDisplaySettings.Visible = ((bool)(resources.GetObject("ImageLinkMultiDisplaySettings.Visible")));
			this.ImageLinkMultiDisplaySettings.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkMonitorsAndTVs
			// 
			this.ImageLinkMonitorsAndTVs.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMonitorsAndTVs.AccessibleDescription")));
			this.ImageLinkMonitorsAndTVs.AccessibleName = ((string)(resources.GetObject("ImageLinkMonitorsAndTVs.AccessibleName")));
			this.ImageLinkMonitorsAndTVs.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMonitorsAndTVs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMonitorsAndTVs.Anchor")));
			this.ImageLinkMonitorsAndTVs.AutoScroll = ((bool)(resources.GetObject("ImageLinkMonitorsAndTVs.AutoScroll")));
			this.ImageLinkMonitorsAndTVs.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMonitorsAndTVs.AutoScrollMargin")));
			this.ImageLinkMonitorsAndTVs.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMonitorsAndTVs.AutoScrollMinSize")));
			this.ImageLinkMonitorsAndTVs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMonitorsAndTVs.BackgroundImage")));
			this.ImageLinkMonitorsAndTVs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMonitorsAndTVs.Dock")));
			this.ImageLinkMonitorsAndTVs.Enabled = ((bool)(resources.GetObject("ImageLinkMonitorsAndTVs.Enabled")));
			this.ImageLinkMonitorsAndTVs.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMonitorsAndTVs.Font")));
			this.ImageLinkMonitorsAndTVs.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMonitorsAndTVs.HoveringImage")));
			this.ImageLinkMonitorsAndTVs.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMonitorsAndTVs.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMonitorsAndTVs.Image")));
			this.ImageLinkMonitorsAndTVs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMonitorsAndTVs.ImeMode")));
			this.ImageLinkMonitorsAndTVs.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMonitorsAndTVs.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMonitorsAndTVs.Location")));
			this.ImageLinkMonitorsAndTVs.Name = "ImageLinkMonitorsAndTVs";
			this.ImageLinkMonitorsAndTVs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMonitorsAndTVs.RightToLeft")));
			this.ImageLinkMonitorsAndTVs.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMonitorsAndTVs.Size")));
			this.ImageLinkMonitorsAndTVs.TabIndex = ((int)(resources.GetObject("ImageLinkMonitorsAndTVs.TabIndex")));
			this.ImageLinkMonitorsAndTVs.TabStop = true;
			this.ImageLinkMonitorsAndTVs.Text = resources.GetString("ImageLinkMonitorsAndTVs.Text");
			this.ImageLinkMonitorsAndTVs.Visible = ((bool)(resources.GetObject("ImageLinkMonitorsAndTVs.Visible")));
			this.ImageLinkMonitorsAndTVs.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkQualityAndPerformance
			// 
			this.ImageLinkQualityAndPerformance.AccessibleDescription = ((string)(resources.GetObject("ImageLinkQualityAndPerformance.AccessibleDescription")));
			this.ImageLinkQualityAndPerformance.AccessibleName = ((string)(resources.GetObject("ImageLinkQualityAndPerformance.AccessibleName")));
			this.ImageLinkQualityAndPerformance.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkQualityAndPerformance.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkQualityAndPerformance.Anchor")));
			this.ImageLinkQualityAndPerformance.AutoScroll = ((bool)(resources.GetObject("ImageLinkQualityAndPerformance.AutoScroll")));
			this.ImageLinkQualityAndPerformance.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkQualityAndPerformance.AutoScrollMargin")));
			this.ImageLinkQualityAndPerformance.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkQualityAndPerformance.AutoScrollMinSize")));
			this.ImageLinkQualityAndPerformance.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkQualityAndPerformance.BackgroundImage")));
			this.ImageLinkQualityAndPerformance.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkQualityAndPerformance.Dock")));
			this.ImageLinkQualityAndPerformance.Enabled = ((bool)(resources.GetObject("ImageLinkQualityAndPerformance.Enabled")));
			this.ImageLinkQualityAndPerformance.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkQualityAndPerformance.Font")));
			this.ImageLinkQualityAndPerformance.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkQualityAndPerformance.HoveringImage")));
			this.ImageLinkQualityAndPerformance.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkQualityAndPerformance.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkQualityAndPerformance.Image")));
			this.ImageLinkQualityAndPerformance.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkQualityAndPerformance.ImeMode")));
			this.ImageLinkQualityAndPerformance.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkQualityAndPerformance.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkQualityAndPerformance.Location")));
			this.ImageLinkQualityAndPerformance.Name = "ImageLinkQualityAndPerformance";
			this.ImageLinkQualityAndPerformance.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkQualityAndPerformance.RightToLeft")));
			this.ImageLinkQualityAndPerformance.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkQualityAndPerformance.Size")));
			this.ImageLinkQualityAndPerformance.TabIndex = ((int)(resources.GetObject("ImageLinkQualityAndPerformance.TabIndex")));
			this.ImageLinkQualityAndPerformance.TabStop = true;
			this.ImageLinkQualityAndPerformance.Text = resources.GetString("ImageLinkQualityAndPerformance.Text");
			this.ImageLinkQualityAndPerformance.Visible = ((bool)(resources.GetObject("ImageLinkQualityAndPerformance.Visible")));
			this.ImageLinkQualityAndPerformance.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkGrayscaleSettings
			// 
			this.ImageLinkGrayscaleSettings.AccessibleDescription = ((string)(resources.GetObject("ImageLinkGrayscaleSettings.AccessibleDescription")));
			this.ImageLinkGrayscaleSettings.AccessibleName = ((string)(resources.GetObject("ImageLinkGrayscaleSettings.AccessibleName")));
			this.ImageLinkGrayscaleSettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGrayscaleSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkGrayscaleSettings.Anchor")));
			this.ImageLinkGrayscaleSettings.AutoScroll = ((bool)(resources.GetObject("ImageLinkGrayscaleSettings.AutoScroll")));
			this.ImageLinkGrayscaleSettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkGrayscaleSettings.AutoScrollMargin")));
			this.ImageLinkGrayscaleSettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkGrayscaleSettings.AutoScrollMinSize")));
			this.ImageLinkGrayscaleSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGrayscaleSettings.BackgroundImage")));
			this.ImageLinkGrayscaleSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkGrayscaleSettings.Dock")));
			this.ImageLinkGrayscaleSettings.Enabled = ((bool)(resources.GetObject("ImageLinkGrayscaleSettings.Enabled")));
			this.ImageLinkGrayscaleSettings.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkGrayscaleSettings.Font")));
			this.ImageLinkGrayscaleSettings.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkGrayscaleSettings.HoveringImage")));
			this.ImageLinkGrayscaleSettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkGrayscaleSettings.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkGrayscaleSettings.Image")));
			this.ImageLinkGrayscaleSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkGrayscaleSettings.ImeMode")));
			this.ImageLinkGrayscaleSettings.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGrayscaleSettings.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkGrayscaleSettings.Location")));
			this.ImageLinkGrayscaleSettings.Name = "ImageLinkGrayscaleSettings";
			this.ImageLinkGrayscaleSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkGrayscaleSettings.RightToLeft")));
			this.ImageLinkGrayscaleSettings.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkGrayscaleSettings.Size")));
			this.ImageLinkGrayscaleSettings.TabIndex = ((int)(resources.GetObject("ImageLinkGrayscaleSettings.TabIndex")));
			this.ImageLinkGrayscaleSettings.TabStop = true;
			this.ImageLinkGrayscaleSettings.Text = resources.GetString("ImageLinkGrayscaleSettings.Text");
			this.ImageLinkGrayscaleSettings.Visible = ((bool)(resources.GetObject("ImageLinkGrayscaleSettings.Visible")));
			this.ImageLinkGrayscaleSettings.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkVideoPlayback
			// 
			this.ImageLinkVideoPlayback.AccessibleDescription = ((string)(resources.GetObject("ImageLinkVideoPlayback.AccessibleDescription")));
			this.ImageLinkVideoPlayback.AccessibleName = ((string)(resources.GetObject("ImageLinkVideoPlayback.AccessibleName")));
			this.ImageLinkVideoPlayback.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVideoPlayback.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkVideoPlayback.Anchor")));
			this.ImageLinkVideoPlayback.AutoScroll = ((bool)(resources.GetObject("ImageLinkVideoPlayback.AutoScroll")));
			this.ImageLinkVideoPlayback.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkVideoPlayback.AutoScrollMargin")));
			this.ImageLinkVideoPlayback.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkVideoPlayback.AutoScrollMinSize")));
			this.ImageLinkVideoPlayback.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkVideoPlayback.BackgroundImage")));
			this.ImageLinkVideoPlayback.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkVideoPlayback.Dock")));
			this.ImageLinkVideoPlayback.Enabled = ((bool)(resources.GetObject("ImageLinkVideoPlayback.Enabled")));
			this.ImageLinkVideoPlayback.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkVideoPlayback.Font")));
			this.ImageLinkVideoPlayback.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkVideoPlayback.HoveringImage")));
			this.ImageLinkVideoPlayback.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkVideoPlayback.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkVideoPlayback.Image")));
			this.ImageLinkVideoPlayback.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkVideoPlayback.ImeMode")));
			this.ImageLinkVideoPlayback.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVideoPlayback.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkVideoPlayback.Location")));
			this.ImageLinkVideoPlayback.Name = "ImageLinkVideoPlayback";
			this.ImageLinkVideoPlayback.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkVideoPlayback.RightToLeft")));
			this.ImageLinkVideoPlayback.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkVideoPlayback.Size")));
			this.ImageLinkVideoPlayback.TabIndex = ((int)(resources.GetObject("ImageLinkVideoPlayback.TabIndex")));
			this.ImageLinkVideoPlayback.TabStop = true;
			this.ImageLinkVideoPlayback.Text = resources.GetString("ImageLinkVideoPlayback.Text");
			this.ImageLinkVideoPlayback.Visible = ((bool)(resources.GetObject("ImageLinkVideoPlayback.Visible")));
			this.ImageLinkVideoPlayback.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkDesktopManagement
			// 
			this.ImageLinkDesktopManagement.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDesktopManagement.AccessibleDescription")));
			this.ImageLinkDesktopManagement.AccessibleName = ((string)(resources.GetObject("ImageLinkDesktopManagement.AccessibleName")));
			this.ImageLinkDesktopManagement.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDesktopManagement.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDesktopManagement.Anchor")));
			this.ImageLinkDesktopManagement.AutoScroll = ((bool)(resources.GetObject("ImageLinkDesktopManagement.AutoScroll")));
			this.ImageLinkDesktopManagement.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDesktopManagement.AutoScrollMargin")));
			this.ImageLinkDesktopManagement.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDesktopManagement.AutoScrollMinSize")));
			this.ImageLinkDesktopManagement.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDesktopManagement.BackgroundImage")));
			this.ImageLinkDesktopManagement.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDesktopManagement.Dock")));
			this.ImageLinkDesktopManagement.Enabled = ((bool)(resources.GetObject("ImageLinkDesktopManagement.Enabled")));
			this.ImageLinkDesktopManagement.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDesktopManagement.Font")));
			this.ImageLinkDesktopManagement.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDesktopManagement.HoveringImage")));
			this.ImageLinkDesktopManagement.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDesktopManagement.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDesktopManagement.Image")));
			this.ImageLinkDesktopManagement.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDesktopManagement.ImeMode")));
			this.ImageLinkDesktopManagement.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDesktopManagement.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDesktopManagement.Location")));
			this.ImageLinkDesktopManagement.Name = "ImageLinkDesktopManagement";
			this.ImageLinkDesktopManagement.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDesktopManagement.RightToLeft")));
			this.ImageLinkDesktopManagement.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDesktopManagement.Size")));
			this.ImageLinkDesktopManagement.TabIndex = ((int)(resources.GetObject("ImageLinkDesktopManagement.TabIndex")));
			this.ImageLinkDesktopManagement.TabStop = true;
			this.ImageLinkDesktopManagement.Text = resources.GetString("ImageLinkDesktopManagement.Text");
			this.ImageLinkDesktopManagement.Visible = ((bool)(resources.GetObject("ImageLinkDesktopManagement.Visible")));
			this.ImageLinkDesktopManagement.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkZoom
			// 
			this.ImageLinkZoom.AccessibleDescription = ((string)(resources.GetObject("ImageLinkZoom.AccessibleDescription")));
			this.ImageLinkZoom.AccessibleName = ((string)(resources.GetObject("ImageLinkZoom.AccessibleName")));
			this.ImageLinkZoom.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkZoom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkZoom.Anchor")));
			this.ImageLinkZoom.AutoScroll = ((bool)(resources.GetObject("ImageLinkZoom.AutoScroll")));
			this.ImageLinkZoom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkZoom.AutoScrollMargin")));
			this.ImageLinkZoom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkZoom.AutoScrollMinSize")));
			this.ImageLinkZoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkZoom.BackgroundImage")));
			this.ImageLinkZoom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkZoom.Dock")));
			this.ImageLinkZoom.Enabled = ((bool)(resources.GetObject("ImageLinkZoom.Enabled")));
			this.ImageLinkZoom.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkZoom.Font")));
			this.ImageLinkZoom.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkZoom.HoveringImage")));
			this.ImageLinkZoom.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkZoom.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkZoom.Image")));
			this.ImageLinkZoom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkZoom.ImeMode")));
			this.ImageLinkZoom.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkZoom.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkZoom.Location")));
			this.ImageLinkZoom.Name = "ImageLinkZoom";
			this.ImageLinkZoom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkZoom.RightToLeft")));
			this.ImageLinkZoom.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkZoom.Size")));
			this.ImageLinkZoom.TabIndex = ((int)(resources.GetObject("ImageLinkZoom.TabIndex")));
			this.ImageLinkZoom.TabStop = true;
			this.ImageLinkZoom.Text = resources.GetString("ImageLinkZoom.Text");
			this.ImageLinkZoom.Visible = ((bool)(resources.GetObject("ImageLinkZoom.Visible")));
			this.ImageLinkZoom.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkPowerDesk
			// 
			this.ImageLinkPowerDesk.AccessibleDescription = ((string)(resources.GetObject("ImageLinkPowerDesk.AccessibleDescription")));
			this.ImageLinkPowerDesk.AccessibleName = ((string)(resources.GetObject("ImageLinkPowerDesk.AccessibleName")));
			this.ImageLinkPowerDesk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPowerDesk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkPowerDesk.Anchor")));
			this.ImageLinkPowerDesk.AutoScroll = ((bool)(resources.GetObject("ImageLinkPowerDesk.AutoScroll")));
			this.ImageLinkPowerDesk.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkPowerDesk.AutoScrollMargin")));
			this.ImageLinkPowerDesk.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkPowerDesk.AutoScrollMinSize")));
			this.ImageLinkPowerDesk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPowerDesk.BackgroundImage")));
			this.ImageLinkPowerDesk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkPowerDesk.Dock")));
			this.ImageLinkPowerDesk.Enabled = ((bool)(resources.GetObject("ImageLinkPowerDesk.Enabled")));
			this.ImageLinkPowerDesk.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkPowerDesk.Font")));
			this.ImageLinkPowerDesk.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkPowerDesk.HoveringImage")));
			this.ImageLinkPowerDesk.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkPowerDesk.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkPowerDesk.Image")));
			this.ImageLinkPowerDesk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkPowerDesk.ImeMode")));
			this.ImageLinkPowerDesk.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPowerDesk.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkPowerDesk.Location")));
			this.ImageLinkPowerDesk.Name = "ImageLinkPowerDesk";
			this.ImageLinkPowerDesk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkPowerDesk.RightToLeft")));
			this.ImageLinkPowerDesk.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkPowerDesk.Size")));
			this.ImageLinkPowerDesk.TabIndex = ((int)(resources.GetObject("ImageLinkPowerDesk.TabIndex")));
			this.ImageLinkPowerDesk.TabStop = true;
			this.ImageLinkPowerDesk.Text = resources.GetString("ImageLinkPowerDesk.Text");
			this.ImageLinkPowerDesk.Visible = ((bool)(resources.GetObject("ImageLinkPowerDesk.Visible")));
			this.ImageLinkPowerDesk.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkInformation
			// 
			this.ImageLinkInformation.AccessibleDescription = ((string)(resources.GetObject("ImageLinkInformation.AccessibleDescription")));
			this.ImageLinkInformation.AccessibleName = ((string)(resources.GetObject("ImageLinkInformation.AccessibleName")));
			this.ImageLinkInformation.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkInformation.Anchor")));
			this.ImageLinkInformation.AutoScroll = ((bool)(resources.GetObject("ImageLinkInformation.AutoScroll")));
			this.ImageLinkInformation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkInformation.AutoScrollMargin")));
			this.ImageLinkInformation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkInformation.AutoScrollMinSize")));
			this.ImageLinkInformation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkInformation.BackgroundImage")));
			this.ImageLinkInformation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkInformation.Dock")));
			this.ImageLinkInformation.Enabled = ((bool)(resources.GetObject("ImageLinkInformation.Enabled")));
			this.ImageLinkInformation.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkInformation.Font")));
			this.ImageLinkInformation.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkInformation.HoveringImage")));
			this.ImageLinkInformation.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkInformation.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkInformation.Image")));
			this.ImageLinkInformation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkInformation.ImeMode")));
			this.ImageLinkInformation.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkInformation.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkInformation.Location")));
			this.ImageLinkInformation.Name = "ImageLinkInformation";
			this.ImageLinkInformation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkInformation.RightToLeft")));
			this.ImageLinkInformation.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkInformation.Size")));
			this.ImageLinkInformation.TabIndex = ((int)(resources.GetObject("ImageLinkInformation.TabIndex")));
			this.ImageLinkInformation.TabStop = true;
			this.ImageLinkInformation.Text = resources.GetString("ImageLinkInformation.Text");
			this.ImageLinkInformation.Visible = ((bool)(resources.GetObject("ImageLinkInformation.Visible")));
			this.ImageLinkInformation.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkHelp
			// 
			this.ImageLinkHelp.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHelp.AccessibleDescription")));
			this.ImageLinkHelp.AccessibleName = ((string)(resources.GetObject("ImageLinkHelp.AccessibleName")));
			this.ImageLinkHelp.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHelp.Anchor")));
			this.ImageLinkHelp.AutoScroll = ((bool)(resources.GetObject("ImageLinkHelp.AutoScroll")));
			this.ImageLinkHelp.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHelp.AutoScrollMargin")));
			this.ImageLinkHelp.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHelp.AutoScrollMinSize")));
			this.ImageLinkHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHelp.BackgroundImage")));
			this.ImageLinkHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHelp.Dock")));
			this.ImageLinkHelp.Enabled = ((bool)(resources.GetObject("ImageLinkHelp.Enabled")));
			this.ImageLinkHelp.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHelp.Font")));
			this.ImageLinkHelp.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkHelp.HoveringImage")));
			this.ImageLinkHelp.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHelp.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkHelp.Image")));
			this.ImageLinkHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHelp.ImeMode")));
			this.ImageLinkHelp.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHelp.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHelp.Location")));
			this.ImageLinkHelp.Name = "ImageLinkHelp";
			this.ImageLinkHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHelp.RightToLeft")));
			this.ImageLinkHelp.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHelp.Size")));
			this.ImageLinkHelp.TabIndex = ((int)(resources.GetObject("ImageLinkHelp.TabIndex")));
			this.ImageLinkHelp.TabStop = true;
			this.ImageLinkHelp.Text = resources.GetString("ImageLinkHelp.Text");
			this.ImageLinkHelp.Visible = ((bool)(resources.GetObject("ImageLinkHelp.Visible")));
			this.ImageLinkHelp.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkMatroxAndYou
			// 
			this.ImageLinkMatroxAndYou.AccessibleDescription = ((string)(resources.GetObject("ImageLinkMatroxAndYou.AccessibleDescription")));
			this.ImageLinkMatroxAndYou.AccessibleName = ((string)(resources.GetObject("ImageLinkMatroxAndYou.AccessibleName")));
			this.ImageLinkMatroxAndYou.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMatroxAndYou.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkMatroxAndYou.Anchor")));
			this.ImageLinkMatroxAndYou.AutoScroll = ((bool)(resources.GetObject("ImageLinkMatroxAndYou.AutoScroll")));
			this.ImageLinkMatroxAndYou.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkMatroxAndYou.AutoScrollMargin")));
			this.ImageLinkMatroxAndYou.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkMatroxAndYou.AutoScrollMinSize")));
			this.ImageLinkMatroxAndYou.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkMatroxAndYou.BackgroundImage")));
			this.ImageLinkMatroxAndYou.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkMatroxAndYou.Dock")));
			this.ImageLinkMatroxAndYou.Enabled = ((bool)(resources.GetObject("ImageLinkMatroxAndYou.Enabled")));
			this.ImageLinkMatroxAndYou.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkMatroxAndYou.Font")));
			this.ImageLinkMatroxAndYou.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMatroxAndYou.HoveringImage")));
			this.ImageLinkMatroxAndYou.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMatroxAndYou.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMatroxAndYou.Image")));
			this.ImageLinkMatroxAndYou.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkMatroxAndYou.ImeMode")));
			this.ImageLinkMatroxAndYou.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMatroxAndYou.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkMatroxAndYou.Location")));
			this.ImageLinkMatroxAndYou.Name = "ImageLinkMatroxAndYou";
			this.ImageLinkMatroxAndYou.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkMatroxAndYou.RightToLeft")));
			this.ImageLinkMatroxAndYou.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkMatroxAndYou.Size")));
			this.ImageLinkMatroxAndYou.TabIndex = ((int)(resources.GetObject("ImageLinkMatroxAndYou.TabIndex")));
			this.ImageLinkMatroxAndYou.TabStop = true;
			this.ImageLinkMatroxAndYou.Text = resources.GetString("ImageLinkMatroxAndYou.Text");
			this.ImageLinkMatroxAndYou.Visible = ((bool)(resources.GetObject("ImageLinkMatroxAndYou.Visible")));
			this.ImageLinkMatroxAndYou.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkTheatreVue
			// 
			this.ImageLinkTheatreVue.AccessibleDescription = ((string)(resources.GetObject("ImageLinkTheatreVue.AccessibleDescription")));
			this.ImageLinkTheatreVue.AccessibleName = ((string)(resources.GetObject("ImageLinkTheatreVue.AccessibleName")));
			this.ImageLinkTheatreVue.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTheatreVue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkTheatreVue.Anchor")));
			this.ImageLinkTheatreVue.AutoScroll = ((bool)(resources.GetObject("ImageLinkTheatreVue.AutoScroll")));
			this.ImageLinkTheatreVue.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkTheatreVue.AutoScrollMargin")));
			this.ImageLinkTheatreVue.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkTheatreVue.AutoScrollMinSize")));
			this.ImageLinkTheatreVue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkTheatreVue.BackgroundImage")));
			this.ImageLinkTheatreVue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkTheatreVue.Dock")));
			this.ImageLinkTheatreVue.Enabled = ((bool)(resources.GetObject("ImageLinkTheatreVue.Enabled")));
			this.ImageLinkTheatreVue.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkTheatreVue.Font")));
			this.ImageLinkTheatreVue.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkTheatreVue.HoveringImage")));
			this.ImageLinkTheatreVue.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkTheatreVue.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkTheatreVue.Image")));
			this.ImageLinkTheatreVue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkTheatreVue.ImeMode")));
			this.ImageLinkTheatreVue.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTheatreVue.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkTheatreVue.Location")));
			this.ImageLinkTheatreVue.Name = "ImageLinkTheatreVue";
			this.ImageLinkTheatreVue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkTheatreVue.RightToLeft")));
			this.ImageLinkTheatreVue.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkTheatreVue.Size")));
			this.ImageLinkTheatreVue.TabIndex = ((int)(resources.GetObject("ImageLinkTheatreVue.TabIndex")));
			this.ImageLinkTheatreVue.TabStop = true;
			this.ImageLinkTheatreVue.Text = resources.GetString("ImageLinkTheatreVue.Text");
			this.ImageLinkTheatreVue.Visible = ((bool)(resources.GetObject("ImageLinkTheatreVue.Visible")));
			this.ImageLinkTheatreVue.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// ImageLinkWelviRia
			// 
			this.ImageLinkWelviRia.AccessibleDescription = ((string)(resources.GetObject("ImageLinkWelviRia.AccessibleDescription")));
			this.ImageLinkWelviRia.AccessibleName = ((string)(resources.GetObject("ImageLinkWelviRia.AccessibleName")));
			this.ImageLinkWelviRia.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkWelviRia.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkWelviRia.Anchor")));
			this.ImageLinkWelviRia.AutoScroll = ((bool)(resources.GetObject("ImageLinkWelviRia.AutoScroll")));
			this.ImageLinkWelviRia.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkWelviRia.AutoScrollMargin")));
			this.ImageLinkWelviRia.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkWelviRia.AutoScrollMinSize")));
			this.ImageLinkWelviRia.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkWelviRia.BackgroundImage")));
			this.ImageLinkWelviRia.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkWelviRia.Dock")));
			this.ImageLinkWelviRia.Enabled = ((bool)(resources.GetObject("ImageLinkWelviRia.Enabled")));
			this.ImageLinkWelviRia.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkWelviRia.Font")));
			this.ImageLinkWelviRia.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkWelviRia.HoveringImage")));
			this.ImageLinkWelviRia.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkWelviRia.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkWelviRia.Image")));
			this.ImageLinkWelviRia.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkWelviRia.ImeMode")));
			this.ImageLinkWelviRia.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkWelviRia.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkWelviRia.Location")));
			this.ImageLinkWelviRia.Name = "ImageLinkWelviRia";
			this.ImageLinkWelviRia.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkWelviRia.RightToLeft")));
			this.ImageLinkWelviRia.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkWelviRia.Size")));
			this.ImageLinkWelviRia.TabIndex = ((int)(resources.GetObject("ImageLinkWelviRia.TabIndex")));
			this.ImageLinkWelviRia.TabStop = true;
			this.ImageLinkWelviRia.Text = resources.GetString("ImageLinkWelviRia.Text");
			this.ImageLinkWelviRia.Visible = ((bool)(resources.GetObject("ImageLinkWelviRia.Visible")));
			this.ImageLinkWelviRia.Click += new System.EventHandler(this.ImageLinksPanel_Click);
			// 
			// PanelMain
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
																		  this.ImageLinkWelviRia,
																		  this.ImageLinkTheatreVue,
																		  this.ImageLinkMatroxAndYou,
																		  this.ImageLinkHelp,
																		  this.ImageLinkInformation,
																		  this.ImageLinkPowerDesk,
																		  this.ImageLinkZoom,
																		  this.ImageLinkDesktopManagement,
																		  this.ImageLinkVideoPlayback,
																		  this.ImageLinkGrayscaleSettings,
																		  this.ImageLinkQualityAndPerformance,
																		  this.ImageLinkMonitorsAndTVs,
																		  this.ImageLinkMultiDisplaySettings});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.ItemMargins = new SolleNix.Margins(10, 0, 0, 0);
			this.LayoutStyle = SolleNix.MultiColumnPanelLayoutStyle.Vertical;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelMain";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.PanelMain_Load);
			this.VisibleChanged += new System.EventHandler(this.PanelMain_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		#region Reponse to events

		// This method is called just before first time the control is shown.
		private void PanelMain_Load(object sender, System.EventArgs e)
		{
			// ImageLinksPanel_Click passes each Type stored here to the form. A link whose Tag is
			// not a Type does nothing when clicked.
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

			// This cast requires the panel to be hosted in a FormControlPanel. Any other top-level
			// control throws InvalidCastException.
			FormControlPanel f = (FormControlPanel)this.TopLevelControl;
			// Every AddControl and DeleteControl call in this class goes through this reference.
			// That is why each of them depends on this assignment having run first.
			mDescManager = f.ControlDescriptionManager;

			// One assembly reference serves every ReadImage call below, so all these images are
			// read from this UI assembly's resources.
			Assembly assem = Assembly.GetExecutingAssembly();

			// No Tag is read until a link is clicked, so these assignments may run after the
			// manager lookup without changing behavior.
			ImageLinkGrayscaleSettings.Tag = typeof(PanelGrayscaleSettingsMed);

			ImageLinkTheatreVue.Tag = typeof(PanelTheatreVue);
			ImageLinkWelviRia.Tag = typeof(PanelWelviRia);

			// The multi-display link is not registered here, because its description depends on
			// the adapter and UpdateVariableImagesAndDescriptions sets it on every refresh.
			this.mDescManager.AddControl(
				this.ImageLinkInformation,
				StaticManagers.StringManager.GetString("MainPanel.Description.GraphicsHardware"),
				SolvitraResourceReader.ReadImage(assem, "Hardware Info.png"));
			this.mDescManager.AddControl(
				this.ImageLinkHelp,
				StaticManagers.StringManager.GetString("MainPanel.Description.Help"),
				SolvitraResourceReader.ReadImage(assem, "Documentation.png"));
			this.mDescManager.AddControl(
				this.ImageLinkMonitorsAndTVs,
				StaticManagers.StringManager.GetString("MainPanel.Description.MonitorAndTVAdjust"),
				SolvitraResourceReader.ReadImage(assem, "Desktop Image.png"));
			this.mDescManager.AddControl(
				this.ImageLinkDesktopManagement,
				StaticManagers.StringManager.GetString("MainPanel.Description.DesktopManagement"),
				SolvitraResourceReader.ReadImage(assem, "Desktop Management.png"));
			this.mDescManager.AddControl(
				this.ImageLinkQualityAndPerformance,
				StaticManagers.StringManager.GetString("MainPanel.Description.QualityAndPerformance"),
				SolvitraResourceReader.ReadImage(assem, "Performance.png"));
			this.mDescManager.AddControl(
				this.ImageLinkZoom,
				StaticManagers.StringManager.GetString("MainPanel.Description.Zoom"),
				SolvitraResourceReader.ReadImage(assem, "Zoom Settings.png"));
			this.mDescManager.AddControl(
				this.ImageLinkVideoPlayback,
				StaticManagers.StringManager.GetString("MainPanel.Description.DVDMaxAndVideo"),
				SolvitraResourceReader.ReadImage(assem, "DVD Settings.png"));
			this.mDescManager.AddControl(
				this.ImageLinkPowerDesk,
				StaticManagers.StringManager.GetString("MainPanel.Description.PowerDesk"),
				SolvitraResourceReader.ReadImage(assem, "PDesk Settings.png"));
			this.mDescManager.AddControl(
				this.ImageLinkMatroxAndYou,
				StaticManagers.StringManager.GetString("MainPanel.Description.MatroxAndYou"),
				SolvitraResourceReader.ReadImage(assem, "Registration.png"));
			this.mDescManager.AddControl(
				this.ImageLinkGrayscaleSettings,
				StaticManagers.StringManager.GetString("MainPanel.Description.GrayscaleSettings"),
				SolvitraResourceReader.ReadImage(assem, "Grayscale Settings.png"));
			this.mDescManager.AddControl(
				this.ImageLinkTheatreVue,
				StaticManagers.StringManager.GetString("MainPanel.Description.TheatreVue"),
				SolvitraResourceReader.ReadImage(assem, "TheatreVue Settings.png"));
			this.mDescManager.AddControl(
				this.ImageLinkWelviRia,
				StaticManagers.StringManager.GetString("MainPanel.Description.WelviRia"),
				SolvitraResourceReader.ReadImage(assem, "TheatreVue Settings.png"));
		}
		// This method is called every time the visibility of the control changes.
		private void PanelMain_VisibleChanged(object sender, System.EventArgs e)
		{
			// Only the transition to visible refreshes. Hiding the panel leaves the links and the
			// title untouched.
			if (this.Visible)
			{
				UpdateVariableImagesAndDescriptions();
				UpdateAvailableOptions();
				// UpdateFormTitle does its top-level cast inside its own try. A panel that is not
				// yet hosted in a FormControlPanel therefore only logs the error here.
				UpdateFormTitle();
			}
		}
		#endregion

		#region Operations/helper subs

		/// <summary>
		/// Registers the multi-display link's description again for the current adapter. Every
		/// other link keeps the entry it received in Load.
		/// </summary>
		void UpdateVariableImagesAndDescriptions()
		{
			Assembly assem = Assembly.GetExecutingAssembly();
			// Unknown, which is used when the adapter is null or incompatible, takes the first
			// branch below.
			UIStyle uiStyle = UIStyle.Unknown; // init to bypass MultiDisplay/Med code below
			// Every FromAdapter call in this class comes after a successful IsCompatible check,
			// either an if like this one or the throw in the SelectedDevice setter.
			if (PowerDeskCompatibleAdapter.IsCompatible(mSelectedAdapter))
			{
				IPowerDeskCompatibleAdapter pcSelectedAdapter =
					PowerDeskCompatibleAdapter.FromAdapter(mSelectedAdapter);
				uiStyle = pcSelectedAdapter.UIStyle;
			}

			// Deleting before adding replaces the previous entry, so repeated refreshes do not
			// register the link twice. Both branches use the same image and differ only in the
			// description string key.
			if ((uiStyle != UIStyle.MultiDisplayDesktopIntegrated) && (uiStyle != UIStyle.MultiDisplay))
			{
				// Example: an adapter whose UIStyle is Unknown gets the MultiDisplaySettings text,
				// while one whose UIStyle is MultiDisplay or MultiDisplayDesktopIntegrated gets
				// the MultiDisplaySettingsMed text.
				this.mDescManager.DeleteControl(ImageLinkMultiDisplaySettings);
				this.mDescManager.AddControl(
					ImageLinkMultiDisplaySettings,
					StaticManagers.StringManager.GetString("MainPanel.Description.MultiDisplaySettings"),
					SolvitraResourceReader.ReadImage(assem,"Desktop Use.png"));
			}
			else
			{
				this.mDescManager.DeleteControl(ImageLinkMultiDisplaySettings);
				this.mDescManager.AddControl(
					ImageLinkMultiDisplaySettings,
					StaticManagers.StringManager.GetString("MainPanel.Description.MultiDisplaySettingsMed"),
					SolvitraResourceReader.ReadImage(assem,"Desktop Use.png"));
			}
		}

		//add handling code for image link added at design time
		private void ImageLinksPanel_Click(object sender, System.EventArgs e)
		{
			// Ask the form to show the sub panel associated with the clicked link.
			if (sender is ImageLink)
			{
				// The is-test above guarantees that this cast succeeds.
				ImageLink il = (ImageLink)sender;
				// The `is Type` test is false for null, so a null Tag is also skipped.
				if ((null != il.Tag) && (il.Tag is Type))
				{
					// The form is looked up at click time and is not cached. ShowSubPanel receives
					// the page Type, not an instance.
					FormControlPanel f = (FormControlPanel)this.TopLevelControl;
					f.ShowSubPanel((Type)il.Tag);
				}
			}
		}

		/// <summary>
		/// Sets the owning form's caption. It builds the product name with
		/// GetPowerDeskNameByAdapter, not with this page's TitleText.
		/// </summary>
		void UpdateFormTitle()
		{
			try
			{
				FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;

				// Example: with one adapter the title is just the product name. With three
				// adapters it is the board-specific format filled with the product name and the
				// selected adapter's description.
				if (1 >= PowerDeskCompatibleAdapter.All.Length)
				{
					// On this branch the adapter's Description is never read, so a null selection
					// still produces a title, the generic one.
					formControlPanel.Text = GetPowerDeskNameByAdapter(mSelectedAdapter);
				}
				else
				{
					string s = StaticManagers.StringManager.GetString("Application.Title.BoardSpecific");
					// With two or more adapters and no selection yet, reading Description on the
					// null mSelectedAdapter throws. The catch below then logs it and keeps the old
					// title.
					formControlPanel.Text = String.Format(s, GetPowerDeskNameByAdapter(mSelectedAdapter), mSelectedAdapter.Description);
				}
			}
			catch(Exception e)
			{
				// On any failure, such as a top-level control of another type, the exception is
				// logged and the form title stays as it was.
				Log.WriteException(e);
			}
		}

		/// <summary>
		/// Example: a compatible adapter with UIStyle MultiDisplay gives the Med title, while
		/// UIStyle Unknown, a null adapter or an incompatible one gives the Generic title.
		/// </summary>
		string GetPowerDeskNameByAdapter(IAdapter adapter)
		{
			// The generic title is kept for a null or incompatible adapter. Only the two
			// multi-display UI styles switch it to the Med title.
			string res = StaticManagers.StringManager.GetString("Application.Title.Generic");

			// The null test runs before IsCompatible, so a null adapter never reaches the
			// compatibility check in this method.
			if (null != adapter)
			{
				if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					IPowerDeskCompatibleAdapter a = PowerDeskCompatibleAdapter.FromAdapter(adapter);

					// These are the same two styles that select the Med description in
					// UpdateVariableImagesAndDescriptions, so the title and the multi-display
					// description switch together.
					if ((a.UIStyle == UIStyle.MultiDisplayDesktopIntegrated) || (a.UIStyle == UIStyle.MultiDisplay))
					{
						res = StaticManagers.StringManager.GetString("Application.Title.Med");
					}
				}
			}

			return res;
		}

		// Called whenever the visibility of the links to the sub panels on the MainPanel
		// needs to be rechecked for the selected adapter.
		private void UpdateAvailableOptions()
		{
			// The try covers the style lookup as well as all thirteen visibility assignments, so
			// an exception from IsCompatible or FromAdapter also skips every assignment.
			try
			{
				// determine which adapter style panel subclasses should look at
				UIStyle uiStyle = UIStyle.Unknown;
				if (PowerDeskCompatibleAdapter.IsCompatible(mSelectedAdapter))
				{
					IPowerDeskCompatibleAdapter pc = PowerDeskCompatibleAdapter.FromAdapter(mSelectedAdapter);
					uiStyle = pc.UIStyle;
				}

				// Layout is suspended so that the thirteen visibility changes cause one relayout.
				// The finally block resumes it even when a check throws.
				this.SuspendLayout();
				// Each page class decides from the adapter alone whether its link is shown.
				this.ImageLinkMultiDisplaySettings.Visible = PanelMultiDisplaySettings.PanelShouldBeDisplayed(mSelectedAdapter);
				// Each rule comes from the same page class that the link's Tag names in Load, so
				// visibility and the click target stay paired. A new link needs both a Tag and a
				// rule here.
				this.ImageLinkVideoPlayback.Visible = PanelVideoPlayback.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkZoom.Visible = PanelZoomAndPixelTouch.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkQualityAndPerformance.Visible = PanelQualityAndPerformance.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkDesktopManagement.Visible = PanelDesktopManagement.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkMonitorsAndTVs.Visible = PanelMonitorAndTVAdjust.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkPowerDesk.Visible = PanelPowerDesk.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkInformation.Visible = PanelInformation.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkMatroxAndYou.Visible = PanelMatroxAndYou.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkHelp.Visible = PanelHelp.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkGrayscaleSettings.Visible = PanelGrayscaleSettingsMed.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkTheatreVue.Visible = PanelTheatreVue.PanelShouldBeDisplayed(mSelectedAdapter);
				this.ImageLinkWelviRia.Visible = PanelWelviRia.PanelShouldBeDisplayed(mSelectedAdapter);
			}
			catch(Exception e)
			{
				// A throwing check stops the sequence, so links after it keep their previous
				// visibility.
				Log.WriteException(e);
			}
			finally
			{
				// ResumeLayout() with no argument also performs the pending layout, unlike the
				// ResumeLayout(false) call at the end of InitializeComponent.
				this.ResumeLayout();
			}
		}

		#endregion

	}

}
