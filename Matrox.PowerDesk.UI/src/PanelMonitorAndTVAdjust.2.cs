/*
 * A page in a control-panel window that shows links to monitor and TV adjustment tasks for the
 * device picked in a device view. The host passes an adapter through InitialDevice, asks
 * ConfigureDeviceView for the visible, selectable and selected devices built from it, and then
 * reports the user's choice through SelectedDevice. Each time the page becomes visible, or the
 * device changes while it is shown, UpdateAllControls first decides which task links are shown and
 * enabled, then sets the title from those link states. Clicks open sub-panels or modal dialogs
 * through the FormControlPanel that must host this page, or start external processes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Win32Wrapper;
using Matrox.PowerDesk.UI.Properties;

namespace Matrox.PowerDesk.UI
{
	internal class PanelMonitorAndTVAdjust : UserControl, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
	{
		#region Private Fields
		/// <summary>
		/// Subkey under HKEY_LOCAL_MACHINE read by GetColorCalibrationExecutablePath; its "exe"
		/// value is taken as the path of the color calibration program.
		/// </summary>
		private const string cComputerSurplus = @"Software\WayTech\Coloreal Matrox";

		/// <summary>
		/// Set by GetColorCalibrationExecutablePath and read by the Calibrate Colors click handler;
		/// null means no path has been read yet. It is overwritten only when the registry key
		/// opens, so a path read earlier stays if the key is later missing.
		/// </summary>
		private string mColorCalibrationExecutable = null;

		/// <summary>
		/// Set only through InitialDevice, stored as its compatible wrapper; Validate and
		/// ConfigureDeviceView dereference it, so InitialDevice must be assigned before either is
		/// called.
		/// </summary>
		private IAdapter mAdapterFromThePreviousPage = null;
		/// <summary>
		/// Device chosen in the device view, either an IAdapter or an IOutput; UpdateOptionLinks
		/// branches on its type, and the edge overlap and orientation click handlers cast it.
		/// </summary>
		private object mSelectedDevice = null;

		/// <summary>
		/// Filled on first read of DefaultImage and reused afterwards.
		/// </summary>
		private Image mDefaultImage = null;

		/// <summary>
		/// Taken from the host form in the Load handler; used only to register link descriptions.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel PanelTasks;
		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkCalibrateColors;
		private SolleNix.ImageLink ImageLinkTVImage;
		private SolleNix.ImageLink ImageLinkVisibleArea;
		private SolleNix.ImageLink ImageLinkVisibleAreaAndRefresh;
		private SolleNix.ImageLink ImageLinkTVStandards;
		private SolleNix.ImageLink ImageLinkDisplayProperties;
		private System.Windows.Forms.Label LabelTitle;
		private SolleNix.ImageLink ImageLinkEdgeOverlap;
		private SolleNix.ImageLink ImageLinkAdjustOrientation;
		private SolleNix.ImageLink ImageLinkFeatureDisplaySettings;
		private SolleNix.ImageLink ImageLinkHotKeys;
		#endregion

        #region Constructor
		/// <summary>
		/// No device is known yet; nothing is refreshed until InitialDevice or SelectedDevice is
		/// set and the page is visible.
		/// </summary>
		public PanelMonitorAndTVAdjust()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region IPowerDeskPage Members
		string IPowerDeskPage.TitleText
		{
			get 
			{ 
				// Validate also formats this title into its failure message.
				string title = StaticManagers.StringManager.GetString("PanelTitle.MonitorAndTVAdjust");
				return  title;
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = Resources.Desktop_Image;
				}

				return mDefaultImage;				
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelMonitorAndTVAdjust.Description.Default");
			}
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
				return mAdapterFromThePreviousPage;				
			}
			set 
			{
				// 'as' gives null for a device that is not an IAdapter; IsCompatible then decides
				// whether the value is accepted.
				IAdapter adapter = value as IAdapter;
				bool isCompatible = PowerDeskCompatibleAdapter.IsCompatible(adapter);				

				if (!isCompatible)
				{
					// A rejected device leaves the previously stored adapter in place.
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}
				else
				{
					mAdapterFromThePreviousPage = PowerDeskCompatibleAdapter.FromAdapter(adapter);

					// While hidden, the refresh is left to the VisibleChanged handler, which runs
					// it when the page is shown.
					if (this.Visible == true)
					{
						this.UpdateAllControls();
					}
				}		
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
			
		}

		/// <summary>
		/// Example: an adapter with Valid false sets validation and adapterValidity to false, skips
		/// the second check, and yields the formatted page-invalid text plus a newline and the
		/// device-invalid text. Because PanelShouldBeDisplayed returns true for every adapter, the
		/// nothing-available line is not added with the code as shown.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool validation = true;
			bool adapterValidity = true;
			bool panelShouldBeDisplayed = true;
			details = "";

			if (mAdapterFromThePreviousPage.Valid == false)
			{
				validation = adapterValidity = false;
			}
			// The Valid guard keeps the two failures exclusive, so at most one reason line follows
			// the header.
			if ((mAdapterFromThePreviousPage.Valid == true) && (PanelShouldBeDisplayed(mAdapterFromThePreviousPage) == false))
			{
				validation = panelShouldBeDisplayed = false;
			}		

			// Not valid: details
			if (validation == false)
			{
				string detailsPattern = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(detailsPattern, ((IPowerDeskPage)this).TitleText);
			}
			if (adapterValidity == false)
			{
				details += ("\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid"));
			}
			if (panelShouldBeDisplayed == false)
			{
				details += ("\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable"));
			}
			//---

			return validation;
		}
		#endregion

		#region IPageDeviceViewManager Members
		/// <summary>
		/// Adapters and outputs are always visible. The selectables are the adapter (only when one
		/// of its displays allows edge overlap), its attached outputs, and qualifying outputs. The
		/// finally block fills all three out arrays even after an exception, using whatever was
		/// collected before it, and in that case the method logs and returns false.
		/// </summary>
		bool IPageDeviceViewManager.ConfigureDeviceView(
			out PowerDesk.Devices.IDevice[] visibleDeviceItems, 
			out PowerDesk.Devices.IDevice[] selectableDeviceItems, 
			out PowerDesk.Devices.IDevice[] selectedDeviceItems)
		{
			ArrayList visibles = new ArrayList();
			ArrayList selectables = new ArrayList();
			ArrayList selections = new ArrayList();
			bool returnStatus = false;

			try
			{
				//--- visibles
				// PowerDeskCompatible Adapters
				visibles.AddRange(PowerDeskCompatibleAdapter.All);

				// ProductCompatible Outputs (now we don't care if they are PowerDeskCompatible or not)
				visibles.AddRange(Output.All);
				//---

				//--- selectables
				foreach (IDisplay display in mAdapterFromThePreviousPage.Displays)
				{
					if (PowerDeskCompatibleDisplay.IsCompatible(display))
					{
						// Settings are reached through the compatible display wrapper, which is
						// why each display is checked with IsCompatible first.
						IPowerDeskCompatibleDisplay powerDeskCompatibleDisplay =
							PowerDeskCompatibleDisplay.FromDisplay(display);
						IPowerDeskCompatibleDisplaySettings settings =
							PowerDeskCompatibleDisplaySettings.FromDisplay(powerDeskCompatibleDisplay);

						// The adapter is added only once, when any compatible display supports
						// edge overlap adjustment; the break stops the search at the first match.
						if (settings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseEdgeOverlapAdjustments))
						{	
							// We only want to add the adapter once
							selectables.Add(mAdapterFromThePreviousPage);
							break;
						}					
					}
				}

				// FromAdapter is applied again to the stored wrapper; the null check skips every
				// output when no wrapper comes back.
				IPowerDeskCompatibleAdapter powerDeskCompatibleAdapter = 
					PowerDeskCompatibleAdapter.FromAdapter(mAdapterFromThePreviousPage);

				if (powerDeskCompatibleAdapter != null)
				{
					// Attached outputs are added before the loop below, so they come first in the
					// list. When nothing else is selected, one of them (or the adapter, if added)
					// becomes the default selection.
					selectables.AddRange(powerDeskCompatibleAdapter.AttachedOutputs);				

					foreach (IOutput output in powerDeskCompatibleAdapter.Outputs)
					{
						// An output qualifies if it is a TV that is on the desktop or usable for
						// features, or if its monitor has adjustable features of any type.
						// Contains stops an output that was already added as attached from
						// appearing twice.
						if ( (output.PowerDeskCompatibleMonitor.Type == MonitorType.TV 
							  &&
							  (output.AttachedToDesktop == true || output.UsableForFeatures == true)) 
							  || 
							 (output.PowerDeskCompatibleMonitor.FeaturesAdjustable == true) )
						{					
							// Avoid duplicates
							if (selectables.Contains(output) == false)
							{
								// Selectbables
								selectables.Add(output);					
							}
						}
					}
				}
								
				// The previous choice is kept only while it is still selectable; otherwise the
				// first selectable is chosen, and an empty list leaves nothing selected.
				if (mSelectedDevice != null && selectables.Contains(mSelectedDevice) == true)
				{
					// Client side stuff
					selections.Add(mSelectedDevice);
				}
				else if (selectables.Count > 0)
				{
					selections.Add(selectables[0]);
				}
				
				returnStatus = true;
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				returnStatus = false;
			}
			finally
			{				
				// ToArray with typeof(IDevice) builds arrays of that element type, so the casts to
				// IDevice[] succeed.
				visibleDeviceItems = (IDevice[])visibles.ToArray(typeof(IDevice));
				selectableDeviceItems = (IDevice[])selectables.ToArray(typeof(IDevice));
				selectedDeviceItems = (IDevice[])selections.ToArray(typeof(IDevice));
			}

			return returnStatus;
		}

		bool IPageDeviceViewManager.ShowDeviceView
		{
			// The device view is shown for this page in every case.
			get { return true; }
		}

		PowerDesk.Devices.IDevice IPageDeviceViewManager.SelectedDevice
		{
			set
			{
				// The value is stored before the null check, so assigning null clears the
				// selection and then throws.
				mSelectedDevice = value;

				if (mSelectedDevice == null)
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");
				}
				
				if (this.Visible == true)
				{
					this.UpdateAllControls();
				}
			}		
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Validate relies on this result; returnStatus is never changed, so every adapter passes.
		/// </summary>
		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			bool returnStatus = true;
			
			return returnStatus;
		}
		#endregion
		
		#region Event Handlers
		private void PanelMonitorAndTVAdjust_Load(object sender, System.EventArgs e)
		{
			// The cast requires the top-level control to be a FormControlPanel; the description
			// manager is shared from that form.
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			mDescManager = controlPanel.ControlDescriptionManager;

			// Each link gets a localized description through the manager. Back, hotkeys and
			// display properties use ControlPanel keys, while the task links use keys specific to
			// this panel.
			mDescManager.AddControl
				(ImageLinkCalibrateColors, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.CalibrateColors"));
			mDescManager.AddControl
				(ImageLinkTVImage, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.TVImage"));
			mDescManager.AddControl
				(ImageLinkVisibleArea, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.Visible"));
			mDescManager.AddControl
				(ImageLinkVisibleAreaAndRefresh, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.VisibleAreaAndRefresh"));
			mDescManager.AddControl
				(ImageLinkTVStandards, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.TVStandards"));
			mDescManager.AddControl
				(ImageLinkEdgeOverlap, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.AdjustEdgeOverlap"));
			mDescManager.AddControl
				(ImageLinkAdjustOrientation, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.AdjustOrientation"));
			mDescManager.AddControl
				(ImageLinkFeatureDisplaySettings, StaticManagers.StringManager.GetString
				("MonitorAndTVsPanel.Description.FeatureDisplaySettings"));
			mDescManager.AddControl
				(ImageLinkHotKeys, StaticManagers.StringManager.GetString
				("ControlPanel.Description.Hotkeys"));
			mDescManager.AddControl
				(ImageLinkDisplayProperties, StaticManagers.StringManager.GetString
				("ControlPanel.Description.DisplayProperties"));
			mDescManager.AddControl
				(ImageLinkBack, StaticManagers.StringManager.GetString
				("ControlPanel.Description.Back"));
		}

		private void PanelMonitorAndTVAdjust_VisibleChanged(object sender, System.EventArgs e)
		{
			// Hiding the page does no work; links are recomputed only when it is shown.
			if (this.Visible == true)
			{				
				this.UpdateAllControls();
			}
		}	
		#endregion

		#region Helper methods
		private void UpdateAllControls()
		{
			// The order matters: UpdateLabelTitle reads the Visible and Enabled states that
			// UpdateOptionLinks has just set.
			UpdateOptionLinks();
			UpdateLabelTitle();
		}

		private void UpdateLabelTitle()
		{
			// The nothing-to-adjust title is used only when all eight task links are hidden or
			// disabled; hotkeys, display properties and back are not counted. Example: a TV on an
			// adapter without TV adjust support shows three disabled links and hides the rest, so
			// it gets this title. WinForms reports Visible as false while any parent is hidden.
			if (this.ImageLinkVisibleAreaAndRefresh.Visible == false || this.ImageLinkVisibleAreaAndRefresh.Enabled == false)
			{
				if (this.ImageLinkVisibleArea.Visible == false || this.ImageLinkVisibleArea.Enabled == false)
				{
					if (this.ImageLinkTVImage.Visible == false || this.ImageLinkTVImage.Enabled == false)
					{
						if (this.ImageLinkCalibrateColors.Visible == false || this.ImageLinkCalibrateColors.Enabled == false)
						{
							if (this.ImageLinkTVStandards.Visible == false || this.ImageLinkTVStandards.Enabled == false)
							{
								if (this.ImageLinkEdgeOverlap.Visible == false || this.ImageLinkEdgeOverlap.Enabled == false)
								{
									if (this.ImageLinkFeatureDisplaySettings.Visible == false || this.ImageLinkFeatureDisplaySettings.Enabled == false)
									{
										if (this.ImageLinkAdjustOrientation.Visible == false || this.ImageLinkAdjustOrientation.Enabled == false)
										{
											LabelTitle.Text = StaticManagers.StringManager.GetString("MonitorAndTVsPanel.Title.NothingToAdjust");

											return;
										}
									}
								}
							}
						}
					}
				}
			}
			// In any other case the designer's default title is restored from the control's
			// resources, using a new ResourceManager that is released right after the read.
			ResourceManager resources = new ResourceManager(typeof(PanelMonitorAndTVAdjust));
			LabelTitle.Text = resources.GetString("LabelTitle.Text");
			resources.ReleaseAllResources();
		}

		private void UpdateOptionLinks()
		{
			// Every flag starts false, so a link the chosen branch does not set, or that an
			// exception skips, ends hidden and disabled.
			bool visibleAreaAndRefreshVisible = false;
			bool visibleAreaVisible = false;
			bool tvImageVisible = false;
			bool calibrateColorsVisible = false;
			bool tvStandardsVisible = false;
			bool featuresVisible = false;
			bool adjustOrientationVisible = false;
			bool edgeOverlapVisible = false;

			bool visibleAreaAndRefreshEnabled = false;
			bool visibleAreaEnabled = false;
			bool tvImageEnabled = false;
			bool calibrateColorsEnabled = false;
			bool tvStandardsEnabled = false;
			bool featuresEnabled = false;
			bool adjustOrientationEnabled = false;
			bool edgeOverlapEnabled = false;

			try
			{				
				// The hotkeys link is shown when at least one pivot hotkey item is supported. It
				// is set directly rather than through the flags, so if this step throws it keeps
				// its earlier visibility.
				IHotkeysPlugIn pivotHotKeysPlugin = new PivotHotkeysPlugin();				
				bool hotKeysVisible = false;
				
				foreach (IHotkeysItem item in pivotHotKeysPlugin.Items)
				{
					if (item.Supported == true)
					{
						hotKeysVisible = true;
						break;
					}
				}

				this.ImageLinkHotKeys.Visible = hotKeysVisible;
				//---

				if (mSelectedDevice is IAdapter)
				{
					IAdapter adapter = (IAdapter)mSelectedDevice;
					if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
					{
						IPowerDeskCompatibleAdapter powerDeskCompatibleAdapter =
							PowerDeskCompatibleAdapter.FromAdapter(adapter);
						IPowerDeskCompatibleDisplay powerDeskCompatibleDisplay =
							PowerDeskCompatibleDisplay.FromDisplay(powerDeskCompatibleAdapter.AttachedDisplays[0]);
						IPowerDeskCompatibleDisplaySettings settings =
							PowerDeskCompatibleDisplaySettings.FromDisplay(powerDeskCompatibleDisplay);

						// Edge Overlap
						edgeOverlapVisible = edgeOverlapEnabled = 
							settings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseEdgeOverlapAdjustments);
					}
				}

				// An output selection drives all other task links; a null or adapter selection
				// skips this block.
				IOutput output = mSelectedDevice as IOutput;
				if (output != null)
				{
					IPowerDeskCompatibleMonitor powerDeskCompatibleMonitor = output.PowerDeskCompatibleMonitor;

					// Features
					featuresVisible = featuresEnabled = FeaturesAdjust.IsSupported(output.PowerDeskCompatibleAdapter) && powerDeskCompatibleMonitor.Output.UsableForFeatures && powerDeskCompatibleMonitor.FeaturesAdjustable;
					
					// Default shares the CRT and flat panel branch, so every monitor type other
					// than TV gets the monitor links.
					switch (powerDeskCompatibleMonitor.Type)
					{
						case MonitorType.CRT :
						case MonitorType.FlatPanel :
						default :
							// Because of &&, the registry is read only when a gamma ramp is
							// present.
							bool colorCalibrationAvailable = powerDeskCompatibleMonitor.Output.GammaRampPresent && GetColorCalibrationExecutablePath();
							// Calibrate Colors
							calibrateColorsVisible = calibrateColorsEnabled = colorCalibrationAvailable;

							// Visible area with refresh and orientation are offered only for
							// outputs that are part of the desktop.
							if (output.AttachedToDesktop == true)
							{
								// Visible Area And Refresh adjustment
								visibleAreaAndRefreshVisible = 
									(output.PowerDeskCompatibleAdapter.UIStyle == UIStyle.Generic) ? true : false;
								// The link is visible only for Generic adapters, and enabled only if
								// the monitor is also adjustable.
								visibleAreaAndRefreshEnabled = (visibleAreaAndRefreshVisible == true) && (powerDeskCompatibleMonitor.Adjustable == true) ? true : false;
							
								// Adjust Orientation(Pivot)
								IPowerDeskCompatibleDisplaySettings settings = 
									PowerDeskCompatibleDisplaySettings.FromDisplay(AttachedOutput.FromOutput(output).PowerDeskCompatibleDisplay);	
								adjustOrientationVisible =
									(settings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotOrientation));
								// Example: a display that can pivot but reports one supported
								// orientation shows the orientation link disabled; two or more
								// enable it.
								adjustOrientationEnabled = adjustOrientationVisible && settings.SupportedPivotOrientations.Length > 1;
							}
							break;
						case MonitorType.TV :
							// For a TV, all three TV links are shown. TVAdjust support gates all
							// three: visible area needs only that support, standards also need an
							// adjustable TV standard, and image also needs at least one adjustable
							// ProcAmp in the desktop-on-TV category.
							IPowerDeskCompatibleAdapter powerDeskAdapter = powerDeskCompatibleMonitor.Output.PowerDeskCompatibleAdapter;
							bool tvAdjustSupported = TVAdjust.IsSupported(powerDeskAdapter);
							IOutputSettings outputSettings = OutputSettings.FromOutput(powerDeskCompatibleMonitor.Output); 
							bool tvStandards = outputSettings.IsAdjustable(OutputSettingsId.TVStandard) ? true : false;
							IProcAmp[] tvAdj = ProcAmp.GetAdjustable(powerDeskAdapter, ProcAmpCategory.DesktopOnTV);
							bool tvFeatures = tvAdj.Length > 0 ? true : false;

							// TV Standards
							tvStandardsVisible = true;
							tvStandardsEnabled = tvAdjustSupported ? tvStandards : false;
							// Visible Area adjustment
							visibleAreaVisible = true;
							visibleAreaEnabled = tvAdjustSupported;
							// Position adjustments
							tvImageVisible = true;
							tvImageEnabled = tvAdjustSupported ? tvFeatures : false;
							break;						
					}								
				}
			}
			catch (Exception ex)
			{
				// Logging and falling through still applies the flags below, so a failure partway
				// leaves the links set before it and hides the rest.
				Log.WriteException(ex);
			}

			// Visibility and enabled state are both written every time, so nothing from a
			// previously selected device carries over.
			ImageLinkFeatureDisplaySettings.Visible = featuresVisible;
			ImageLinkAdjustOrientation.Visible = adjustOrientationVisible;
			ImageLinkEdgeOverlap.Visible = edgeOverlapVisible;

			ImageLinkCalibrateColors.Visible = calibrateColorsVisible;
			ImageLinkTVStandards.Visible = tvStandardsVisible;

			ImageLinkTVImage.Visible = tvImageVisible;
			ImageLinkVisibleAreaAndRefresh.Visible = visibleAreaAndRefreshVisible;
			ImageLinkVisibleArea.Visible = visibleAreaVisible;

			ImageLinkFeatureDisplaySettings.Enabled = featuresEnabled;
			ImageLinkAdjustOrientation.Enabled = adjustOrientationEnabled;
			ImageLinkEdgeOverlap.Enabled = edgeOverlapEnabled;
			ImageLinkCalibrateColors.Enabled = calibrateColorsEnabled;
			ImageLinkTVStandards.Enabled = tvStandardsEnabled;
			ImageLinkTVImage.Enabled = tvImageEnabled;
			ImageLinkVisibleAreaAndRefresh.Enabled = visibleAreaAndRefreshEnabled;
			ImageLinkVisibleArea.Enabled = visibleAreaEnabled;
		}

		/// <summary>
		/// this function to assess if the Color Correction panel should be displayed or not.
		///	Noter that we get the name of the element from the registry every time this panel
		///	becomes visible. This is necessary to handle the case where the user has installed 
		///	its Color Correction tool.
		/// </summary>
		private bool GetColorCalibrationExecutablePath()
		{
			// Returns true only when the registry value names a file that exists, and caches the
			// path for the click handler. It is called again on each refresh, so a tool installed
			// after start-up is picked up.
			bool returnStatus = false;			
			RegistryKey matroxRegKey = Registry.LocalMachine.OpenSubKey(cComputerSurplus);
			if (matroxRegKey != null)
			{
				this.mColorCalibrationExecutable = (string)matroxRegKey.GetValue("exe");					

				// The key is closed as soon as the value is read.
				matroxRegKey.Close();
			}					

			// With the key missing, a path cached by an earlier call is checked again here.
			if (this.mColorCalibrationExecutable != null)
			{
				returnStatus = File.Exists(this.mColorCalibrationExecutable);
			}

			return returnStatus;
		}

		private void ClosePanel()
		{
			// Returns to the previous sub-panel through the host form; used by the back link.
			FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
			formControlPanel.ShowPreviousSubPanel();
		}
		#endregion

		#region Behavior methods
		private void ImageLinkVisibleAreaAndRefresh_Click(object sender, EventArgs e)
		{			
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			// Each navigation link follows the same pattern: the panel type is added to the host,
			// then ShowSubPanel is asked to display it.
			controlPanel.AddPanel(typeof(PanelMonitorAdjust));
			controlPanel.ShowSubPanel(typeof(PanelMonitorAdjust));
		}

		private void ImageLinkVisibleArea_Click(object sender, EventArgs e)
		{			
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			controlPanel.AddPanel(typeof(PanelTVAdjust));				
			controlPanel.ShowSubPanel(typeof(PanelTVAdjust));			
		}

		private void ImageLinkTVImage_Click(object sender, EventArgs e)
		{			
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			controlPanel.AddPanel(typeof(PanelTVImage));				
			controlPanel.ShowSubPanel(typeof(PanelTVImage));			
		}

		private void ImageLinkCalibrateColors_Click(object sender, EventArgs e)
		{
			// Does nothing until a path has been read. The program is started with a fixed
			// command-line argument and is not waited for.
			if (this.mColorCalibrationExecutable != null)
			{
				ProcessStartInfo coloReal = new ProcessStartInfo(mColorCalibrationExecutable, "/ui2top");
				Process.Start(coloReal);				
			}
		}

		private void ImageLinkTVStandards_Click(object sender, EventArgs e)
		{
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			controlPanel.AddPanel(typeof(PanelTVStandards));				
			controlPanel.ShowSubPanel(typeof(PanelTVStandards));			
		}

		private void ImageLinkEdgeOverlap_Click(object sender, System.EventArgs e)
		{
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			// The cast matches UpdateOptionLinks, which enables edge overlap only for an adapter
			// selection. The dialog works on that adapter's first attached display, the same
			// display whose settings enabled the link, and is disposed once its modal loop ends.
			IAdapter adapter = (IAdapter)mSelectedDevice;
			IPowerDeskCompatibleAdapter powerDeskCompatibleAdapter =
				PowerDeskCompatibleAdapter.FromAdapter(adapter);
			IPowerDeskCompatibleDisplay powerDeskCompatibleDisplay =
				PowerDeskCompatibleDisplay.FromDisplay(powerDeskCompatibleAdapter.AttachedDisplays[0]);
			FormAdjustEdgePatterns formAdjustEdgePatterns = new FormAdjustEdgePatterns(powerDeskCompatibleDisplay);
			formAdjustEdgePatterns.ShowDialog(controlPanel);
			formAdjustEdgePatterns.Dispose();
		}

		private void ImageLinkAdjustOrientation_Click(object sender, System.EventArgs e)
		{
			// Orientation is enabled only for desktop-attached outputs, so the conversion to an
			// attached output matches that branch. After the dialog closes, the links and title
			// are recomputed from the display's current settings.
			IAttachedOutput attachedOutput = AttachedOutput.FromOutput((IOutput)this.mSelectedDevice);
			IPowerDeskCompatibleDisplay powerDeskCompatibleDisplay = attachedOutput.PowerDeskCompatibleDisplay;
			FormPivot formPivot = new FormPivot(powerDeskCompatibleDisplay);
			formPivot.ShowDialog((Form)this.TopLevelControl);
			formPivot.Dispose();

			this.UpdateAllControls();
		}

		private void ImageLinkFeatureDisplaySettings_Click(object sender, System.EventArgs e)
		{
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			controlPanel.AddPanel(typeof(PanelFeatureDisplaySettings));
			controlPanel.ShowSubPanel(typeof(PanelFeatureDisplaySettings));
		}

		private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		{
			// A new plugin instance is created only for its caption, which titles the hotkeys
			// dialog.
			IHotkeysPlugIn pivotHotKeysPlugin = new PivotHotkeysPlugin();
			FormHotkeys formHotkeys = new FormHotkeys(pivotHotKeysPlugin.Caption);
			formHotkeys.ShowDialog((Form)this.TopLevelControl);
			formHotkeys.Dispose();
		}

		private void ImageLinkDisplayProperties_Click(object sender, System.EventArgs e)
		{									
			// Redirection is turned off only for this launch and turned back on afterwards. The
			// using block releases the Process object at once without waiting for the control
			// panel to close.
			Win32Kernel.EnableWow64RedirectionIfNeeded(false);						
			using (Process.Start("rundll32.exe","shell32.dll,Control_RunDLL desk.cpl,,3"))
			{
			}
			Win32Kernel.EnableWow64RedirectionIfNeeded(true);						
			
		}

		private void ImageLinkBack_Click(object sender, EventArgs e)
		{
			ClosePanel();		
		}
		#endregion

		#region Auto Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{			
			// On disposal the page also runs its unregister hook, matching the register hook used
			// when it becomes visible.
			if( disposing )
			{				
				if (components != null) 
				{
					components.Dispose();
				}

				IPowerDeskPage powerDeskPage = (IPowerDeskPage)this;
				powerDeskPage.UnregisterEventsWhenBecomeNotVisible();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMonitorAndTVAdjust));
			this.PanelTasks = new System.Windows.Forms.Panel();
			this.LabelTitle = new System.Windows.Forms.Label();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.ImageLinkDisplayProperties = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkFeatureDisplaySettings = new SolleNix.ImageLink();
			this.ImageLinkAdjustOrientation = new SolleNix.ImageLink();
			this.ImageLinkEdgeOverlap = new SolleNix.ImageLink();
			this.ImageLinkCalibrateColors = new SolleNix.ImageLink();
			this.ImageLinkTVStandards = new SolleNix.ImageLink();
			this.ImageLinkTVImage = new SolleNix.ImageLink();
			this.ImageLinkVisibleAreaAndRefresh = new SolleNix.ImageLink();
			this.ImageLinkVisibleArea = new SolleNix.ImageLink();
			this.PanelTasks.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelTasks
			// 
			resources.ApplyResources(this.PanelTasks, "PanelTasks");
			this.PanelTasks.Controls.Add(this.ImageLinkFeatureDisplaySettings);
			this.PanelTasks.Controls.Add(this.ImageLinkAdjustOrientation);
			this.PanelTasks.Controls.Add(this.ImageLinkEdgeOverlap);
			this.PanelTasks.Controls.Add(this.ImageLinkCalibrateColors);
			this.PanelTasks.Controls.Add(this.ImageLinkTVStandards);
			this.PanelTasks.Controls.Add(this.ImageLinkTVImage);
			this.PanelTasks.Controls.Add(this.ImageLinkVisibleAreaAndRefresh);
			this.PanelTasks.Controls.Add(this.ImageLinkVisibleArea);
			this.PanelTasks.Name = "PanelTasks";
			this.PanelTasks.TabStop = true;
			// 
			// LabelTitle
			// 
			resources.ApplyResources(this.LabelTitle, "LabelTitle");
			this.LabelTitle.Name = "LabelTitle";
			// 
			// ImageLinkHotKeys
			// 
			this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkHotKeys, "ImageLinkHotKeys");
			this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotKeys.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
			this.ImageLinkHotKeys.TabStop = true;
			this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
			// 
			// ImageLinkDisplayProperties
			// 
			this.ImageLinkDisplayProperties.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkDisplayProperties, "ImageLinkDisplayProperties");
			this.ImageLinkDisplayProperties.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton_hot;
			this.ImageLinkDisplayProperties.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisplayProperties.Image = global::Matrox.PowerDesk.UI.Properties.Resources.SeeAlsoButton;
			this.ImageLinkDisplayProperties.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Name = "ImageLinkDisplayProperties";
			this.ImageLinkDisplayProperties.TabStop = true;
			this.ImageLinkDisplayProperties.Click += new System.EventHandler(this.ImageLinkDisplayProperties_Click);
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
			// ImageLinkFeatureDisplaySettings
			// 
			this.ImageLinkFeatureDisplaySettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkFeatureDisplaySettings, "ImageLinkFeatureDisplaySettings");
			this.ImageLinkFeatureDisplaySettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkFeatureDisplaySettings.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkFeatureDisplaySettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkFeatureDisplaySettings.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkFeatureDisplaySettings.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkFeatureDisplaySettings.Name = "ImageLinkFeatureDisplaySettings";
			this.ImageLinkFeatureDisplaySettings.TabStop = true;
			this.ImageLinkFeatureDisplaySettings.Click += new System.EventHandler(this.ImageLinkFeatureDisplaySettings_Click);
			// 
			// ImageLinkAdjustOrientation
			// 
			this.ImageLinkAdjustOrientation.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkAdjustOrientation, "ImageLinkAdjustOrientation");
			this.ImageLinkAdjustOrientation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdjustOrientation.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkAdjustOrientation.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkAdjustOrientation.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkAdjustOrientation.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdjustOrientation.Name = "ImageLinkAdjustOrientation";
			this.ImageLinkAdjustOrientation.TabStop = true;
			this.ImageLinkAdjustOrientation.Click += new System.EventHandler(this.ImageLinkAdjustOrientation_Click);
			// 
			// ImageLinkEdgeOverlap
			// 
			this.ImageLinkEdgeOverlap.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkEdgeOverlap, "ImageLinkEdgeOverlap");
			this.ImageLinkEdgeOverlap.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkEdgeOverlap.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkEdgeOverlap.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkEdgeOverlap.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkEdgeOverlap.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkEdgeOverlap.Name = "ImageLinkEdgeOverlap";
			this.ImageLinkEdgeOverlap.TabStop = true;
			this.ImageLinkEdgeOverlap.Click += new System.EventHandler(this.ImageLinkEdgeOverlap_Click);
			// 
			// ImageLinkCalibrateColors
			// 
			this.ImageLinkCalibrateColors.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkCalibrateColors, "ImageLinkCalibrateColors");
			this.ImageLinkCalibrateColors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCalibrateColors.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkCalibrateColors.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCalibrateColors.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkCalibrateColors.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCalibrateColors.Name = "ImageLinkCalibrateColors";
			this.ImageLinkCalibrateColors.TabStop = true;
			this.ImageLinkCalibrateColors.Click += new System.EventHandler(this.ImageLinkCalibrateColors_Click);
			// 
			// ImageLinkTVStandards
			// 
			this.ImageLinkTVStandards.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkTVStandards, "ImageLinkTVStandards");
			this.ImageLinkTVStandards.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVStandards.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkTVStandards.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkTVStandards.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkTVStandards.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVStandards.Name = "ImageLinkTVStandards";
			this.ImageLinkTVStandards.TabStop = true;
			this.ImageLinkTVStandards.Click += new System.EventHandler(this.ImageLinkTVStandards_Click);
			// 
			// ImageLinkTVImage
			// 
			this.ImageLinkTVImage.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkTVImage, "ImageLinkTVImage");
			this.ImageLinkTVImage.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkTVImage.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkTVImage.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkTVImage.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTVImage.Name = "ImageLinkTVImage";
			this.ImageLinkTVImage.TabStop = true;
			this.ImageLinkTVImage.Click += new System.EventHandler(this.ImageLinkTVImage_Click);
			// 
			// ImageLinkVisibleAreaAndRefresh
			// 
			this.ImageLinkVisibleAreaAndRefresh.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkVisibleAreaAndRefresh, "ImageLinkVisibleAreaAndRefresh");
			this.ImageLinkVisibleAreaAndRefresh.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkVisibleAreaAndRefresh.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkVisibleAreaAndRefresh.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkVisibleAreaAndRefresh.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVisibleAreaAndRefresh.Name = "ImageLinkVisibleAreaAndRefresh";
			this.ImageLinkVisibleAreaAndRefresh.TabStop = true;
			this.ImageLinkVisibleAreaAndRefresh.Click += new System.EventHandler(this.ImageLinkVisibleAreaAndRefresh_Click);
			// 
			// ImageLinkVisibleArea
			// 
			this.ImageLinkVisibleArea.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkVisibleArea, "ImageLinkVisibleArea");
			this.ImageLinkVisibleArea.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkVisibleArea.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkVisibleArea.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkVisibleArea.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkVisibleArea.Name = "ImageLinkVisibleArea";
			this.ImageLinkVisibleArea.TabStop = true;
			this.ImageLinkVisibleArea.Click += new System.EventHandler(this.ImageLinkVisibleArea_Click);
			// 
			// PanelMonitorAndTVAdjust
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.ImageLinkHotKeys);
			this.Controls.Add(this.ImageLinkDisplayProperties);
			this.Controls.Add(this.ImageLinkBack);
			this.Controls.Add(this.PanelTasks);
			this.Controls.Add(this.LabelTitle);
			resources.ApplyResources(this, "$this");
			this.Name = "PanelMonitorAndTVAdjust";
			this.VisibleChanged += new System.EventHandler(this.PanelMonitorAndTVAdjust_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelMonitorAndTVAdjust_Load);
			this.PanelTasks.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

	}
}
