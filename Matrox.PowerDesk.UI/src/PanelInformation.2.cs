/*
 * Shows a read-only, two-column details list for the device picked in the host's device view: a
 * display adapter, an attached display, or an output and its monitor. The host calls
 * ConfigureDeviceView to learn which devices to list and preselect, then sets SelectedDevice. The
 * choice is kept in mSelectedDevice, and the list is rebuilt from it whenever the panel is
 * visible, both on that set and on VisibleChanged. UpdateListViewWithSelectedDevice picks a
 * builder from the device's runtime interfaces. Each builder clears the list, adds title rows,
 * label/value rows and blank separator rows, then stretches the value column. On Load the panel
 * borrows the top-level form's description manager to register hover text for its list and back
 * link.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Resources;
using System.Threading;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Implements page metadata, device-specific hooks and device-view management for the host; the
	/// device-specific hooks do nothing because the panel only displays data.
	/// </summary>
	internal class PanelInformation : System.Windows.Forms.UserControl, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
	{
		#region Fields

		/// <summary>
		/// Written only by the SelectedDevice setter, which rejects null; until the host sets it,
		/// it stays null and UpdateListViewWithSelectedDevice matches no type and leaves the list
		/// as it is.
		/// </summary>
		private object						mSelectedDevice;
		/// <summary>
		/// Taken from the owning form on Load; shared with that form rather than owned here.
		/// </summary>
		private ControlDescriptionManager	mDescManager;
		/// <summary>
		/// Loaded on the first DefaultImage read and reused on every later read.
		/// </summary>
		private Image						mDefaultImage = null;	// Instanciate only once

		#endregion

		#region Components ..
		
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ListView ListViewInformation;
		private System.Windows.Forms.Label LabelTitle;
		private SolleNix.ImageLink ImageLinkBack;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor / Destructor

		public PanelInformation()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region IPowerDeskPage

		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.GraphicsInformation");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = Properties.Resources.Hardware_info;
				}

				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("InformationPanel.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// Nothing to do
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			// Nothing to do
		}

		#endregion

		#region IPageDeviceSpecific

		/// <summary>
		/// The setter discards the value and the getter returns null; the displayed device arrives
		/// only through SelectedDevice.
		/// </summary>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return null;
			}
			set
			{
				// Nothing to do
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
			// Nothing to do
		}

		bool IPageDeviceSpecific.Validate(out string details)
		{
			details = "";
			return true; // No need to validate anything in the Information panel
		}

		#endregion

		#region IPageDeviceViewManager

		/// <summary>
		/// Every compatible adapter, then every output, is both visible and selectable, in that
		/// order. The current device is kept selected if it is still in that list; otherwise the
		/// first entry is selected. For example, with two adapters, three outputs and no prior
		/// selection, five items are visible and the first adapter is selected. If an exception
		/// occurs, it is logged, false is returned, and the out arrays still hold whatever was
		/// gathered before the failure.
		/// </summary>
		bool IPageDeviceViewManager.ConfigureDeviceView(out IDevice[] visibleDeviceItems,
			out IDevice[] selectableDeviceItems, out IDevice[] selectedDeviceItems)
		{
			ArrayList visible = new ArrayList();
			ArrayList selectable = new ArrayList();
			ArrayList selected = new ArrayList();
			bool result = false;

			try
			{
				// First, get all visible and selectable devices ...
				visible.AddRange(PowerDeskCompatibleAdapter.All);
				visible.AddRange(Output.All);

				selectable.AddRange(visible);

				// Now, get selected devices
				if (mSelectedDevice != null && selectable.Contains(mSelectedDevice))
				{
					// mSelectedDevice is compatible
					selected.Add(mSelectedDevice);
				}
				else if (selectable.Count != 0)
				{
					// Select the first one
					selected.Add(selectable[0]);
				}

				result = true;
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				result = false;
			}

			// The conversions sit after the try/catch so that all three out parameters are
			// assigned on both the success path and the failure path.
			visibleDeviceItems = (IDevice[])visible.ToArray(typeof(IDevice));
			selectableDeviceItems = (IDevice[])selectable.ToArray(typeof(IDevice));
			selectedDeviceItems = (IDevice[])selected.ToArray(typeof(IDevice));

			return result;
		}

		/// <summary>
		/// Returning true asks the host to show its device view, which is how the user picks what
		/// this panel describes.
		/// </summary>
		bool IPageDeviceViewManager.ShowDeviceView
		{
			get { return true; }
		}

		IDevice IPageDeviceViewManager.SelectedDevice
		{
			// A null value throws before the field changes, so the previous selection survives.
			// While the panel is hidden, only the field is stored, and the rebuild waits for
			// VisibleChanged.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "The selected device cannot be null.");
				}

				mSelectedDevice = value;

				if (this.Visible)
					UpdateListViewWithSelectedDevice();
			}
		}

		#endregion

		#region Class Methods

		public static bool PanelShouldBeDisplayed( IAdapter adapter)
		{
			bool display = true;
			
			return display;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Casts TopLevelControl to FormControlPanel, so the panel must already sit inside that
		/// form when it loads, or the cast fails.
		/// </summary>
		private void PanelInformation_Load(object sender, System.EventArgs e)
		{
			// Initialize controls descriptions
			FormControlPanel form = (FormControlPanel)this.TopLevelControl;
			mDescManager = form.ControlDescriptionManager;

			string informationDescription = StaticManagers.StringManager.GetString("InformationPanel.Description.Information");
			string backDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");

			mDescManager.AddControl(this.ListViewInformation, informationDescription);
			mDescManager.AddControl(this.ImageLinkBack, backDescription);
		}

		/// <summary>
		/// VisibleChanged fires on both show and hide, and only showing rebuilds the list, so a
		/// device set while hidden appears when the panel reappears.
		/// </summary>
		private void PanelInformation_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
				UpdateListViewWithSelectedDevice();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adapter handling runs first and is not exclusive with the display/output branch. A
		/// device that is also a display or output would be rebuilt a second time, and that
		/// builder's Clear would leave only its own rows. An exception from any builder is logged
		/// and swallowed, which can leave the list partly filled.
		/// </summary>
		private void UpdateListViewWithSelectedDevice()
		{
			try
			{
				IAdapter adapter = null;
				IAttachedDisplay display = null;
				IOutput output = null;
				IAttachedOutput attachedOutput = null;

				if ((adapter = mSelectedDevice as IAdapter) != null)
					UpdateListViewWithAdapterInfo(adapter);

				if ((display = mSelectedDevice as IAttachedDisplay) != null)
					UpdateListViewWithDisplayInfo(display);
				else if ((output = mSelectedDevice as IOutput) != null)
				{
					if ((attachedOutput = output as IAttachedOutput) != null)
						UpdateListViewWithAttachedOutputInfo(attachedOutput);
					else
						UpdateListViewWithOutputInfo(output);
				}
			}
			catch (Exception e)
			{
				Log.WriteException(e);
			}
		}

		/// <summary>
		/// The title and adapter type rows are always added. A non-compatible adapter stops there;
		/// a compatible one adds its serial number, a memory section, and then the package and BIOS
		/// versions.
		/// </summary>
		private void UpdateListViewWithAdapterInfo(IAdapter adapter)
		{
			ListViewInformation.Items.Clear();
			// One array is reused for every row: each ListViewItem takes its subitem texts from
			// the strings at construction, so later overwrites do not change rows already added.
			string[] subItems = new String[2];
			string title;

			// Display Adapter
			title = StaticManagers.StringManager.GetString("InformationPanel.Title.DisplayAdapter");
			// A single-string item acts as a section heading, with an empty value column.
			ListViewInformation.Items.Add(new ListViewItem(title));

			// Adapter description (driver name)
			// Always display this information
			title = StaticManagers.StringManager.GetString("InformationPanel.Item.AdapterType");
			subItems[0] = title;
			subItems[1] = adapter.Description;
			ListViewInformation.Items.Add( new ListViewItem( subItems) );

			// Compatible PowerDesk adapter???
			if (PowerDeskCompatibleAdapter.IsCompatible(adapter) == false)
			{
				// Returning here also skips the column resize at the end of the method.
				return;
			}

			// We know adapter is compatible
			IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);

			// The serial-number row is left out when the value is null or empty.
			if ((pdAdapter.SerialNumber != null) && (pdAdapter.SerialNumber.Length != 0))
			{
				title = StaticManagers.StringManager.GetString("InformationPanel.Item.SerialNumber");
				subItems[0] = title;
				subItems[1] = pdAdapter.SerialNumber;
				ListViewInformation.Items.Add(new ListViewItem(subItems));
			}

			// Separator
			ListViewInformation.Items.Add(new ListViewItem(""));

			// Memory
			title = StaticManagers.StringManager.GetString("InformationPanel.Item.Memory");
			ListViewInformation.Items.Add(new ListViewItem(title));

			title = StaticManagers.StringManager.GetString("InformationPanel.Item.Memory.Type");
			subItems[0] = title;
			subItems[1] = GetMemoryType(pdAdapter);
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			title = StaticManagers.StringManager.GetString("InformationPanel.Item.Memory.Amount");
			subItems[0] = title;
			subItems[1] = GetMemoryAmount(pdAdapter);
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			// Separator
			ListViewInformation.Items.Add(new ListViewItem(""));

			title = StaticManagers.StringManager.GetString("InformationPanel.Item.PackageVersion");
			subItems[0] = title;
			subItems[1] = pdAdapter.PackageVersion;
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			title = StaticManagers.StringManager.GetString("InformationPanel.Item.BIOSVersion");
			subItems[0] = title;
			subItems[1] = pdAdapter.Bios.Version;
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			// In WinForms, a width of -2 autosizes the column to its header and, for the last
			// column, fills the remaining list width.
			ListViewInformation.Columns[1].Width = -2;
		}

		/// <summary>
		/// Shows the desktop rectangle of the display. For example, an Area of (1920, 0, 1280,
		/// 1024) yields "(1920, 0)" and "1280 x 1024".
		/// </summary>
		private void UpdateListViewWithDisplayInfo(IAttachedDisplay display)
		{
			ListViewInformation.Items.Clear();
			string[] subItems = new String[2];
			string title;

			title = StaticManagers.StringManager.GetString("InformationPanel.Title.Desktop");
			ListViewInformation.Items.Add(new ListViewItem(title));

			// Desktop position
			title = StaticManagers.StringManager.GetString("InformationPanel.Item.DesktopPosition");
			Rectangle rect = display.Area;
			subItems[0] = title;
			subItems[1] = "(" + rect.Location.X.ToString() + ", " + rect.Location.Y.ToString() + ")";
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			// Dimension
			title = StaticManagers.StringManager.GetString("InformationPanel.Item.Dimension");
			subItems[0] = title;
			subItems[1] = rect.Size.Width + " x " + rect.Size.Height;
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			ListViewInformation.Columns[1].Width = -2;
		}

		/// <summary>
		/// Adds the same desktop rows as UpdateListViewWithDisplayInfo, then a monitor section and
		/// a capabilities section, each preceded by a blank row. When the monitor is null,
		/// AddMonitorInfo adds nothing, and the two blank rows end up adjacent.
		/// </summary>
		private void UpdateListViewWithAttachedOutputInfo(IAttachedOutput attachedOutput)
		{
			ListViewInformation.Items.Clear();
			string[] subItems = new String[2];
			string title;

			title = StaticManagers.StringManager.GetString("InformationPanel.Title.Desktop");
			ListViewInformation.Items.Add(new ListViewItem(title));

			// Desktop position
			title = StaticManagers.StringManager.GetString("InformationPanel.Item.DesktopPosition");
			Rectangle rect = attachedOutput.Area;
			subItems[0] = title;
			subItems[1] = "(" + rect.Location.X.ToString() + ", " + rect.Location.Y.ToString() + ")";
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			// Dimension
			title = StaticManagers.StringManager.GetString("InformationPanel.Item.Dimension");
			subItems[0] = title;
			subItems[1] = rect.Size.Width + " x " + rect.Size.Height;
			ListViewInformation.Items.Add(new ListViewItem(subItems));

			ListViewInformation.Items.Add(new ListViewItem(""));

			// The cast selects the IOutput member, so the monitor is read through the output
			// interface.
			AddMonitorInfo(ListViewInformation, ((IOutput)attachedOutput).PowerDeskCompatibleMonitor);

			ListViewInformation.Items.Add(new ListViewItem(""));

			AddOutputInfo(ListViewInformation, attachedOutput);

			ListViewInformation.Columns[1].Width = -2;
		}

		/// <summary>
		/// An output that is not attached to the desktop has no area, so only the monitor and
		/// capability sections are shown.
		/// </summary>
		private void UpdateListViewWithOutputInfo(IOutput output)
		{
			ListViewInformation.Items.Clear();

			AddMonitorInfo(ListViewInformation, output.PowerDeskCompatibleMonitor);

			ListViewInformation.Items.Add(new ListViewItem(""));

			AddOutputInfo(ListViewInformation, output);

			ListViewInformation.Columns[1].Width = -2;
		}

		/// <summary>
		/// Asks the owning FormControlPanel to return to the previous sub-panel; like Load, this
		/// relies on the panel being hosted in that form.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel form = (FormControlPanel)this.TopLevelControl;
			form.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Collapses hardware variants into display names: every SGRAM variant maps to "SGRAM",
		/// both DDR kinds map to "DDR", and any other value maps to the localized unknown text. The
		/// technology names themselves are not localized.
		/// </summary>
		private string GetMemoryType( IPowerDeskCompatibleAdapter adapter)
		{
			switch(adapter.Memory.Type)
			{
				case MemoryType.WRAM:
					return "WRAM";
				case MemoryType.SDRAM:
					return "SDRAM";
				case MemoryType.SGRAM:
				case MemoryType.SGRAM_SSTL_8Mb:
				case MemoryType.SGRAM_SSTL_16Mb:
				case MemoryType.SGRAM_LVTTL_8Mb:
				case MemoryType.SGRAM_LVTTL_16Mb:
				case MemoryType.SGRAM_32Mb:
					return "SGRAM";
				case MemoryType.SDRAM_DDR:
				case MemoryType.SGRAM_DDR:
					return "DDR";
				case MemoryType.FCRAM:
					return "FCRAM";
				case MemoryType.FCRAM_DDR:
					return "DDR FCRAM";
				default:	// Unknown ??
					return StaticManagers.StringManager.GetString("Generic.Unknown");
			}
		}

		private string GetMemoryAmount( IPowerDeskCompatibleAdapter adapter)
		{
			// Divides Size by 1024*1024 and inserts the result into the localized MB format. For
			// example, a Size of 33,554,432 gives 32.
			return String.Format( StaticManagers.StringManager.GetString("Generic.Format.MB"), adapter.Memory.Size / (1024 * 1024));
		}

		/// <summary>
		/// A null monitor adds nothing. Otherwise a heading is chosen from the monitor type. TV and
		/// HDTV monitors get only that heading; other types also get a supported-interfaces row,
		/// plus manufacturer, model and serial rows when the monitor is DDC compliant.
		/// </summary>
		private void AddMonitorInfo( ListView listView, IPowerDeskCompatibleMonitor monitor)
		{
			string[] subItems = new String[2];

			if (monitor == null)
				return;

			string monitorTitle;

			switch (monitor.Type)
			{
				case MonitorType.CRT:
					monitorTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.Monitor");
					break;
				case MonitorType.FlatPanel:
					monitorTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.FlatPanel");
					break;
				case MonitorType.TV:
					monitorTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.TV");
					break;
				case MonitorType.HDTV:
					monitorTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.HDTV");
					break;
				default:
					monitorTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.UnknownMonitor");
					break;
			}

			listView.Items.Add(new ListViewItem(monitorTitle));

			if ((monitor.Type != MonitorType.TV) && (monitor.Type != MonitorType.HDTV))
			{
			   subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.SupportedInterfaces");
			   // Builds a comma-joined list: both flags give "DDC, GTF", only GTF gives "GTF", and
			   // neither gives the localized none text.
			   string s = "";

			   if (monitor.DDCCompliant == true)
				   s = "DDC";

			   if (monitor.GTFCompliant == true)
			   {
				   if (s.Length != 0)
					   s += ", ";

				   s += "GTF";
			   }

			   if (s.Length == 0)
			   {
				   s = StaticManagers.StringManager.GetString("InformationPanel.Value.SupportedInterfaces.None");
			   }

			   subItems[1] = s;
			   listView.Items.Add(new ListViewItem(subItems));

			   if( monitor.DDCCompliant == true)
			   { 
				   subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.Manufacturer");
				   subItems[1] = monitor.Manufacturer;
				   listView.Items.Add(new ListViewItem(subItems));

				   subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.Model");
				   subItems[1] = monitor.Model;
				   listView.Items.Add(new ListViewItem(subItems));

				   subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.SerialNumber");
				   subItems[1] = monitor.SerialNumber;
				   listView.Items.Add(new ListViewItem(subItems));
			   }
			}
		}

		/// <summary>
		/// The capabilities heading is always added; each row beneath it appears only when its
		/// condition holds, so the section can consist of the heading alone.
		/// </summary>
		private void AddOutputInfo( ListView listView, IOutput output)
		{
			string[] subItems = new String[4];
			string title;

			title = StaticManagers.StringManager.GetString("InformationPanel.Title.Capabilities");
			listView.Items.Add( new ListViewItem( title));

			// A frequency of zero means no row is shown. Otherwise, for example, 400 is shown as
			// "400 MHz".
			if (output.RamDac.MaxAnalogFrequency != 0)
			{
				subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.MaximumAnalogFrequency");
				subItems[1] = output.RamDac.MaxAnalogFrequency.ToString() + " MHz";
				listView.Items.Add( new ListViewItem( subItems));
			}

			if (output.RamDac.MaxDigitalFrequency != 0)
			{
				subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.MaximumDigitalFrequency");
				subItems[1] = output.RamDac.MaxDigitalFrequency.ToString() + " MHz";
				listView.Items.Add( new ListViewItem( subItems));
			}

			// The video overlay row is shown only for outputs attached to the desktop.
			if( output.AttachedToDesktop == true)
			{
				subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.VideoOverlay");
				if( output.OverlayPresent == true)
				{
					subItems[1] = StaticManagers.StringManager.GetString("Generic.Supported");
				}
				else
					subItems[1] = StaticManagers.StringManager.GetString("Generic.NotSupported");

				listView.Items.Add( new ListViewItem( subItems));
			}

			// The feature-destination row is shown only when the output's compatible adapter uses
			// the Generic UI style.
			if (output.PowerDeskCompatibleAdapter.UIStyle == UIStyle.Generic)
			{
				subItems[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.UsableAsFeatureDestination");
				if (output.UsableForFeatures == true)
				{
					subItems[1] = StaticManagers.StringManager.GetString("Generic.Yes");
				}
				else
					subItems[1] = StaticManagers.StringManager.GetString("Generic.No");

				listView.Items.Add( new ListViewItem( subItems));
			}
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}

		/// <summary>
		/// Reapplies the fill width so the value column tracks the new panel width, with
		/// BeginUpdate and EndUpdate suppressing the repaint in between.
		/// </summary>
		private void PanelInformation_Resize(object sender, System.EventArgs e)
		{
			ListViewInformation.BeginUpdate();
			ListViewInformation.Columns[1].Width = -2;
			ListViewInformation.EndUpdate();
		}

		#endregion

		#region Components Methods

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds only designer-created non-control components; child controls are
			// disposed by base.Dispose.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelInformation));
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.ListViewInformation = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.LabelTitle = new System.Windows.Forms.Label();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// ListViewInformation
			// 
			resources.ApplyResources(this.ListViewInformation, "ListViewInformation");
			this.ListViewInformation.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.ListViewInformation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.ListViewInformation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ListViewInformation.FullRowSelect = true;
			this.ListViewInformation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ListViewInformation.MultiSelect = false;
			this.ListViewInformation.Name = "ListViewInformation";
			this.ListViewInformation.UseCompatibleStateImageBehavior = false;
			this.ListViewInformation.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// LabelTitle
			// 
			resources.ApplyResources(this.LabelTitle, "LabelTitle");
			this.LabelTitle.Name = "LabelTitle";
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
			this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// PanelInformation
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.ImageLinkBack);
			this.Controls.Add(this.LabelTitle);
			this.Controls.Add(this.ListViewInformation);
			resources.ApplyResources(this, "$this");
			this.Name = "PanelInformation";
			this.VisibleChanged += new System.EventHandler(this.PanelInformation_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelInformation_Load);
			this.Resize += new System.EventHandler(this.PanelInformation_Resize);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
