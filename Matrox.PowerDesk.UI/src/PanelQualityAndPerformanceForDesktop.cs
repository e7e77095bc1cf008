/*
 * Shows and edits desktop quality options for one display adapter: text anti-aliasing, large,
 * alpha and color cursors, and a two-entry 10-bit color choice. Setting InitialDevice binds the
 * page to the adapter, its first compatible display and their settings objects, and moves the
 * change-event handlers over to them. On becoming visible, on a device change while visible, and
 * on settings events from other senders, the page runs one sequence: InitAllControls shows panels
 * by adjustability, UpdateAllControls loads current values, UpdateLastAppliedSettings snapshots
 * them, and UpdateApplyButton enables Apply when any control differs from that snapshot.
 * mInternalUpdate keeps the control-change handlers quiet while code fills the controls. OK and
 * Apply write changes through ApplySettings, and OK and Cancel return to the previous sub-panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Matrox.PowerDesk;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

#pragma warning disable 1591 // Missing XML comment

namespace Matrox.PowerDesk.UI
{
	internal class PanelQualityAndPerformanceForDesktop : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		private System.Windows.Forms.Panel PanelTasks;
		private System.Windows.Forms.Panel PanelLargeCursors;
		private System.Windows.Forms.CheckBox CheckBoxLargeCursors;
		private System.Windows.Forms.Panel PanelAlphaCursors;
		private System.Windows.Forms.CheckBox CheckBoxAlphaCursors;
		private System.Windows.Forms.Panel PanelColorCursors;
		private System.Windows.Forms.CheckBox CheckBoxColorCursors;
		private System.Windows.Forms.Panel PanelTextAntiAliasing;
		private System.Windows.Forms.CheckBox CheckBoxTextAntiAliasing;
		private SolleNix.ImageLink ImageLinkApply;
		private SolleNix.ImageLink ImageLinkCancel;
		private System.Windows.Forms.Panel Panel10BitsColors;
		private System.Windows.Forms.Label Label10BitsColors;
		private System.Windows.Forms.ComboBox ComboBox10BitsColors;
		private SolleNix.ImageLink ImageLinkOK;

		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay mDisplay = null;
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter mAdapter = null;
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplaySettings mDisplaySettings = null;
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapterSettings mAdapterSettings = null;
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay mSafeDisplay = null;
		/// <summary>
		/// Tracks whether the handlers are attached, so registering and unregistering each take
		/// effect once and a handler is never added twice to the same settings object.
		/// </summary>
		private bool mEventsRegistred;
		/// <summary>
		/// These five fields hold the control values at the last snapshot; UpdateApplyButton and
		/// ApplySettings compare the live controls with them to detect edits.
		/// </summary>
		private bool mCheckBoxLargeCursorsChecked;
		private bool mCheckBoxAlphaCursorsChecked;
		private bool mCheckBoxColorCursorsChecked;
		private bool mCheckBoxTextAntiAliasingChecked;
		private int mComboBox10BitsColorsIndex;
		/// <summary>
		/// True while code fills the controls, so the CheckedChanged and SelectedIndexChanged
		/// handlers skip recomputing the Apply state in the middle of a refresh.
		/// </summary>
		private bool mInternalUpdate;
		private System.Drawing.Image mDefaultImage;
		/// <summary>
		/// Non-null only while the gamma dialog is open; AdapterSettingsChanged ignores events
		/// whose sender is this form.
		/// </summary>
		private Matrox.PowerDesk.UI.FormTextAAGamma mFormTextAA = null;
		private SolleNix.ImageLink ImageLinkTextAntiAliasingGamma;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ControlDescriptionManager mDescManager;

		public PanelQualityAndPerformanceForDesktop()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.QualityAndPerformance.Desktop");
			}
		}

		System.Drawing.Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// The resource image is fetched on first access and reused afterwards.
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Performance;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelQualityAndPerformanceForDesktop.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// If a settings object is still null, nothing is attached for it, but the flag is set
			// anyway; the InitialDevice setter later unregisters and re-registers once the objects
			// exist.
			if (!mEventsRegistred)
			{
				if (mAdapterSettings != null)
					mAdapterSettings.AdapterSettingsChanged += new Matrox.PowerDesk.Devices.AdapterSettingsChangeHandler(AdapterSettingsChanged);
				if (mDisplaySettings != null)
					mDisplaySettings.DisplaySettingsChanged += new Matrox.PowerDesk.Devices.DisplaySettingsChangeHandler(DisplaySettingsChanged);

				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred)
			{
				if (mAdapterSettings != null)
					mAdapterSettings.AdapterSettingsChanged -= new Matrox.PowerDesk.Devices.AdapterSettingsChangeHandler(AdapterSettingsChanged);
				if (mDisplaySettings != null)
					mDisplaySettings.DisplaySettingsChanged -= new Matrox.PowerDesk.Devices.DisplaySettingsChangeHandler(DisplaySettingsChanged);

				mEventsRegistred = false;
			}
		}

		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mAdapter as IDevice;
			}
			set
			{
				// The cast uses as, so a device that is not an IAdapter reaches IsCompatible as
				// null.
				IAdapter newAdapter = value as IAdapter;
				if (!Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.IsCompatible(newAdapter))
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

				IAdapter oldAdapter = mAdapter;
				// On the first assignment there is no previous adapter, so the old safe display
				// stays null.
				IPowerDeskCompatibleDisplay oldSafeDisplay = null;
				if (mAdapter != null)
					oldSafeDisplay = mSafeDisplay;

				mAdapter = Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.FromAdapter(newAdapter);
				mSafeDisplay = mAdapter.SafeDisplay;

				bool isAdapterSettingsRefreshed = false;
				// Adapter settings are rebuilt only when the adapter or its safe display changed,
				// which keeps the current adapter settings object across a Refresh of the same
				// device; display settings are rebuilt every time.
				if (!mAdapter.Equals(oldAdapter) || !mSafeDisplay.Equals(oldSafeDisplay))
				{
					isAdapterSettingsRefreshed = true;
				}

				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

				// Handlers were detached just above while the fields still pointed at the old
				// settings objects; registering after the reassignment attaches them to the new
				// ones. Only the first compatible display of the adapter is used.
				mDisplay = mAdapter.PowerDeskCompatibleDisplays[0];
				mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mDisplay);
				if (isAdapterSettingsRefreshed)
				{
					mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
				}

				((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

				// When hidden, the refresh waits for VisibleChanged, which runs the same four
				// calls.
				if (this.Visible)
				{
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyButton();
				}
			}
		}

		/// <summary>
		/// Reassigns the current adapter through the setter, which recreates display settings,
		/// rebinds events and refreshes visible controls; does nothing before a device has been
		/// set.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
			IDevice device = ((IPageDeviceSpecific)this).InitialDevice;
			if (device != null)
			{
				((IPageDeviceSpecific)this).InitialDevice = device;
			}
		}

		/// <summary>
		/// Expects InitialDevice to have been set. Both flags fail together when the adapter or
		/// display is not Valid, so details then holds the page message formatted with the title,
		/// then a newline and the device message.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool isValid = true;
			bool isDeviceValid = true;
			details = "";

			if (!mAdapter.Valid || !mDisplay.Valid)
			{
				isValid = isDeviceValid = false;
			}

			if (!isValid)
			{
				string detailLines = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(detailLines, ((IPowerDeskPage)this).TitleText);
			}

			if (!isDeviceValid)
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return isValid;
		}

		private void PanelQualityAndPerformanceForDesktop_Load(object sender, System.EventArgs e)
		{
			// The cast assumes the page sits inside a FormControlPanel. Each setting's panel and
			// its inner controls share one description text, so pointing anywhere on a row shows
			// the same help.
			FormControlPanel formCP = (FormControlPanel)this.TopLevelControl;
			mDescManager = formCP.ControlDescriptionManager;

			string textAntiAliasingText = StaticManagers.StringManager.GetString("PanelQualityAndPerformanceForDesktop.Description.TextAntiAliasing");
			string tenBitsColorText = StaticManagers.StringManager.GetString("PanelQualityAndPerformanceForDesktop.Description.TenBitsColor");
			string colorCursorText = StaticManagers.StringManager.GetString("PanelQualityAndPerformanceForDesktop.Description.ColorCursors");
			string alphaCursorsText = StaticManagers.StringManager.GetString("PanelQualityAndPerformanceForDesktop.Description.AlphaCursors");
			string largeCursorsText = StaticManagers.StringManager.GetString("PanelQualityAndPerformanceForDesktop.Description.LargeCursors");
			string okText = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
			string cancelText = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");
			string applyText = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");

			mDescManager.AddControl(PanelTextAntiAliasing, textAntiAliasingText);
			mDescManager.AddControl(CheckBoxTextAntiAliasing, textAntiAliasingText);
			mDescManager.AddControl(ImageLinkTextAntiAliasingGamma, textAntiAliasingText);
			mDescManager.AddControl(Panel10BitsColors, tenBitsColorText);
			mDescManager.AddControl(Label10BitsColors, tenBitsColorText);
			mDescManager.AddControl(ComboBox10BitsColors, tenBitsColorText);
			mDescManager.AddControl(PanelColorCursors, colorCursorText);
			mDescManager.AddControl(CheckBoxColorCursors, colorCursorText);
			mDescManager.AddControl(PanelAlphaCursors, alphaCursorsText);
			mDescManager.AddControl(CheckBoxAlphaCursors, alphaCursorsText);
			mDescManager.AddControl(PanelLargeCursors, largeCursorsText);
			mDescManager.AddControl(CheckBoxLargeCursors, largeCursorsText);
			mDescManager.AddControl(ImageLinkOK, okText);
			mDescManager.AddControl(ImageLinkCancel, cancelText);
			mDescManager.AddControl(ImageLinkApply, applyText);

		}

		/// <summary>
		/// Fires on hiding too, but only the transition to visible reloads the controls.
		/// </summary>
		private void PanelQualityAndPerformanceForDesktop_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyButton();
			}
		}

		/// <summary>
		/// Each panel is shown and enabled only when its setting is adjustable; the text
		/// anti-aliasing row depends on the adapter's gamma setting. A DriverStateInvalidException
		/// is only logged, any other exception is logged and shown in an error box, and in both
		/// cases the panels not yet reached keep their previous visibility.
		/// </summary>
		private void InitAllControls()
		{
			mInternalUpdate = true;
			try
			{
				PanelTextAntiAliasing.Visible = PanelTextAntiAliasing.Enabled = 
					mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DesktopTextAntiAliasingGamma);

				PanelLargeCursors.Visible = PanelLargeCursors.Enabled = 
					mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.LargeCursors);

				PanelAlphaCursors.Visible = PanelAlphaCursors.Enabled = 
					mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.AlphaCursors);

				PanelColorCursors.Visible = PanelColorCursors.Enabled = 
					mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.ColorCursors);

				Panel10BitsColors.Visible = Panel10BitsColors.Enabled = 
					mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.Desktop10bits);
			}
			catch (DriverStateInvalidException ex)
			{
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}

			mInternalUpdate = false;
		}

		/// <summary>
		/// Only visible panels are loaded; a hidden control keeps its old value, and the snapshot
		/// taken next records that value too, so it never counts as an edit. The text anti-aliasing
		/// box is read from TextAntiAliasing rather than from the settings objects.
		/// </summary>
		private void UpdateAllControls()
		{
			mInternalUpdate = true;
			try
			{
				if (PanelTextAntiAliasing.Visible)
				{
					CheckBoxTextAntiAliasing.Checked = TextAntiAliasing.Enabled;
				}
				if (PanelLargeCursors.Visible)
				{
					CheckBoxLargeCursors.Checked = mDisplaySettings.LargeCursor;
				}
				if (PanelAlphaCursors.Visible)
				{
					CheckBoxAlphaCursors.Checked = mDisplaySettings.AlphaCursor;
				}
				if (PanelColorCursors.Visible)
				{
					CheckBoxColorCursors.Checked = mDisplaySettings.ColorCursor;
				}
				if (Panel10BitsColors.Visible)
				{
					// The combo box has only two entries. Any Desktop10bits value other than
					// On is shown as index 0.
					switch (mAdapterSettings.Desktop10bits)
					{
						case Matrox.PowerDesk.Devices.Desktop10bits.Off:
						default:
							ComboBox10BitsColors.SelectedIndex = 0;
							break;
						case Matrox.PowerDesk.Devices.Desktop10bits.On:
							ComboBox10BitsColors.SelectedIndex = 1;
							break;
					}
				}
			}
			catch (DriverStateInvalidException ex)
			{
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}

			mInternalUpdate = false;
		}

		/// <summary>
		/// Compares all five controls with the snapshot, hidden ones included. Example: the
		/// snapshot has large cursors off, the user checks the box, Apply is enabled; unchecking it
		/// again disables Apply.
		/// </summary>
		private void UpdateApplyButton()
		{
			// check if anything has changed
			bool isSomethingChanged = false;
			if (mCheckBoxLargeCursorsChecked != CheckBoxLargeCursors.Checked)
			{
				isSomethingChanged = true;
			}
			if (mCheckBoxAlphaCursorsChecked != CheckBoxAlphaCursors.Checked)
			{
				isSomethingChanged = true;
			}
			if (mCheckBoxColorCursorsChecked != CheckBoxColorCursors.Checked)
			{
				isSomethingChanged = true;
			}
			if (mCheckBoxTextAntiAliasingChecked != CheckBoxTextAntiAliasing.Checked)
			{
				isSomethingChanged = true;
			}
			if (mComboBox10BitsColorsIndex != ComboBox10BitsColors.SelectedIndex)
			{
				isSomethingChanged = true;
			}

			ImageLinkApply.Enabled = isSomethingChanged;
		}

		/// <summary>
		/// Must run after UpdateAllControls so the snapshot matches the values just loaded from the
		/// device.
		/// </summary>
		private void UpdateLastAppliedSettings()
		{
			mCheckBoxLargeCursorsChecked = CheckBoxLargeCursors.Checked;
			mCheckBoxAlphaCursorsChecked = CheckBoxAlphaCursors.Checked;
			mCheckBoxColorCursorsChecked = CheckBoxColorCursors.Checked;
			mCheckBoxTextAntiAliasingChecked = CheckBoxTextAntiAliasing.Checked;
			mComboBox10BitsColorsIndex = ComboBox10BitsColors.SelectedIndex;
		}

		/// <summary>
		/// Only settings whose control is visible and differs from the snapshot are written into
		/// the settings objects, and the 10-bit index maps back as 1 to On and anything else to
		/// Off. Exceptions are handled as in InitAllControls.
		/// </summary>
		private void ApplySettings()
		{
			try
			{
				if (CheckBoxLargeCursors.Visible && (mCheckBoxLargeCursorsChecked != CheckBoxLargeCursors.Checked))
				{
					mDisplaySettings.LargeCursor = CheckBoxLargeCursors.Checked;
				}
				if (CheckBoxAlphaCursors.Visible && (mCheckBoxAlphaCursorsChecked != CheckBoxAlphaCursors.Checked))
				{
					mDisplaySettings.AlphaCursor = CheckBoxAlphaCursors.Checked;
				}
				if (CheckBoxColorCursors.Visible && (mCheckBoxColorCursorsChecked != CheckBoxColorCursors.Checked))
				{
					mDisplaySettings.ColorCursor = CheckBoxColorCursors.Checked;
				}
				if (ComboBox10BitsColors.Visible && (mComboBox10BitsColorsIndex != ComboBox10BitsColors.SelectedIndex))
				{
					// Indexes map back the same way they are read: 1 is On, and anything
					// else is Off.
					switch (ComboBox10BitsColors.SelectedIndex)
					{
						case 0:
						default:
							mAdapterSettings.Desktop10bits = Matrox.PowerDesk.Devices.Desktop10bits.Off;
							break;
						case 1:
							mAdapterSettings.Desktop10bits = Matrox.PowerDesk.Devices.Desktop10bits.On;
							break;
					} 
				}
				// Both settings objects are handed to the applier together, display settings
				// first.
				IApplicable [] applicableList = new IApplicable [] {
																	   mDisplaySettings,
																	   mAdapterSettings };
				if (Applier.PromptAndApply(this, applicableList))
				{
					// Text anti-aliasing is not held in the settings objects, so it is applied
					// only after PromptAndApply returns true; its snapshot is updated here and the
					// desktop is redrawn so the change shows.
					if (CheckBoxTextAntiAliasing.Visible && (mCheckBoxTextAntiAliasingChecked != CheckBoxTextAntiAliasing.Checked))
					{
						mCheckBoxTextAntiAliasingChecked = CheckBoxTextAntiAliasing.Checked;
						TextAntiAliasing.Enabled = mCheckBoxTextAntiAliasingChecked;
						Matrox.PowerDesk.Win32Wrapper.Win32Windows.ForceDesktopRedraw();
					}
				}
			}
			catch (DriverStateInvalidException ex)
			{
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Leaves the controls as they are; the next time the page becomes visible they are
		/// reloaded from the device, which drops unapplied edits.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel formCP = (FormControlPanel)this.TopLevelControl;
			formCP.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Refreshes for a null sender or any sender other than this page and the open gamma
		/// dialog, so changes made through the dialog leave the page's pending edits alone.
		/// </summary>
		private void AdapterSettingsChanged(Object sender)
		{
			if ((sender == null) || ((sender != this) && (sender != mFormTextAA)))
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyButton();
			}
		}

		/// <summary>
		/// A null sender also refreshes, since null never equals this.
		/// </summary>
		private void DisplaySettingsChanged(Object sender)
		{
			if (sender != this)
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyButton();
			}
		}

		/// <summary>
		/// Shared by all four check boxes; edits made by code are ignored through mInternalUpdate.
		/// </summary>
		private void CheckBoxes_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!mInternalUpdate)
			{
				UpdateApplyButton();
			}
		}

		/// <summary>
		/// Handles the 10-bit combo box the same way.
		/// </summary>
		private void ComboBoxes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!mInternalUpdate)
			{
				UpdateApplyButton();
			}
		}

		/// <summary>
		/// The dialog is modal; the field is set only for its lifetime so adapter events it raises
		/// are filtered out, then it is disposed and cleared.
		/// </summary>
		private void ImageLinkTextAntiAliasingGamma_Click(object sender, System.EventArgs e)
		{
			mFormTextAA = new FormTextAAGamma(mAdapter);
			mFormTextAA.ShowDialog(((Form)this.TopLevelControl));
			mFormTextAA.Dispose();
			mFormTextAA = null;
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}

		/// <summary>
		/// The panel closes after ApplySettings whatever the outcome of the prompt.
		/// </summary>
		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			ApplySettings();
			ClosePanel();
		}

		/// <summary>
		/// After applying, the controls are reloaded from the device so they show the state
		/// actually in effect, then re-snapshotted, which disables Apply.
		/// </summary>
		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{
			ApplySettings();
			UpdateAllControls();
			UpdateLastAppliedSettings();
			UpdateApplyButton();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaching the handlers here stops the settings objects from calling back into a
			// disposed control.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelQualityAndPerformanceForDesktop));
			this.PanelTasks = new System.Windows.Forms.Panel();
			this.PanelLargeCursors = new System.Windows.Forms.Panel();
			this.CheckBoxLargeCursors = new System.Windows.Forms.CheckBox();
			this.PanelAlphaCursors = new System.Windows.Forms.Panel();
			this.CheckBoxAlphaCursors = new System.Windows.Forms.CheckBox();
			this.PanelColorCursors = new System.Windows.Forms.Panel();
			this.CheckBoxColorCursors = new System.Windows.Forms.CheckBox();
			this.Panel10BitsColors = new System.Windows.Forms.Panel();
			this.ComboBox10BitsColors = new System.Windows.Forms.ComboBox();
			this.Label10BitsColors = new System.Windows.Forms.Label();
			this.PanelTextAntiAliasing = new System.Windows.Forms.Panel();
			this.ImageLinkTextAntiAliasingGamma = new SolleNix.ImageLink();
			this.CheckBoxTextAntiAliasing = new System.Windows.Forms.CheckBox();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.PanelTasks.SuspendLayout();
			this.PanelLargeCursors.SuspendLayout();
			this.PanelAlphaCursors.SuspendLayout();
			this.PanelColorCursors.SuspendLayout();
			this.Panel10BitsColors.SuspendLayout();
			this.PanelTextAntiAliasing.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelTasks
			// 
			resources.ApplyResources(this.PanelTasks, "PanelTasks");
			this.PanelTasks.Controls.Add(this.PanelLargeCursors);
			this.PanelTasks.Controls.Add(this.PanelAlphaCursors);
			this.PanelTasks.Controls.Add(this.PanelColorCursors);
			this.PanelTasks.Controls.Add(this.Panel10BitsColors);
			this.PanelTasks.Controls.Add(this.PanelTextAntiAliasing);
			this.PanelTasks.Name = "PanelTasks";
			this.PanelTasks.TabStop = true;
			// 
			// PanelLargeCursors
			// 
			this.PanelLargeCursors.Controls.Add(this.CheckBoxLargeCursors);
			resources.ApplyResources(this.PanelLargeCursors, "PanelLargeCursors");
			this.PanelLargeCursors.Name = "PanelLargeCursors";
			this.PanelLargeCursors.TabStop = true;
			// 
			// CheckBoxLargeCursors
			// 
			resources.ApplyResources(this.CheckBoxLargeCursors, "CheckBoxLargeCursors");
			this.CheckBoxLargeCursors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxLargeCursors.Name = "CheckBoxLargeCursors";
			this.CheckBoxLargeCursors.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
			// 
			// PanelAlphaCursors
			// 
			this.PanelAlphaCursors.Controls.Add(this.CheckBoxAlphaCursors);
			resources.ApplyResources(this.PanelAlphaCursors, "PanelAlphaCursors");
			this.PanelAlphaCursors.Name = "PanelAlphaCursors";
			this.PanelAlphaCursors.TabStop = true;
			// 
			// CheckBoxAlphaCursors
			// 
			resources.ApplyResources(this.CheckBoxAlphaCursors, "CheckBoxAlphaCursors");
			this.CheckBoxAlphaCursors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxAlphaCursors.Name = "CheckBoxAlphaCursors";
			this.CheckBoxAlphaCursors.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
			// 
			// PanelColorCursors
			// 
			this.PanelColorCursors.Controls.Add(this.CheckBoxColorCursors);
			resources.ApplyResources(this.PanelColorCursors, "PanelColorCursors");
			this.PanelColorCursors.Name = "PanelColorCursors";
			this.PanelColorCursors.TabStop = true;
			// 
			// CheckBoxColorCursors
			// 
			resources.ApplyResources(this.CheckBoxColorCursors, "CheckBoxColorCursors");
			this.CheckBoxColorCursors.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxColorCursors.Name = "CheckBoxColorCursors";
			this.CheckBoxColorCursors.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
			// 
			// Panel10BitsColors
			// 
			this.Panel10BitsColors.Controls.Add(this.ComboBox10BitsColors);
			this.Panel10BitsColors.Controls.Add(this.Label10BitsColors);
			resources.ApplyResources(this.Panel10BitsColors, "Panel10BitsColors");
			this.Panel10BitsColors.Name = "Panel10BitsColors";
			this.Panel10BitsColors.TabStop = true;
			// 
			// ComboBox10BitsColors
			// 
			this.ComboBox10BitsColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.ComboBox10BitsColors, "ComboBox10BitsColors");
			this.ComboBox10BitsColors.Items.AddRange(new object[] {
			resources.GetString("ComboBox10BitsColors.Items"),
			resources.GetString("ComboBox10BitsColors.Items1")});
			this.ComboBox10BitsColors.Name = "ComboBox10BitsColors";
			this.ComboBox10BitsColors.SelectedIndexChanged += new System.EventHandler(this.ComboBoxes_SelectedIndexChanged);
			// 
			// Label10BitsColors
			// 
			this.Label10BitsColors.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.Label10BitsColors, "Label10BitsColors");
			this.Label10BitsColors.Name = "Label10BitsColors";
			// 
			// PanelTextAntiAliasing
			// 
			this.PanelTextAntiAliasing.Controls.Add(this.ImageLinkTextAntiAliasingGamma);
			this.PanelTextAntiAliasing.Controls.Add(this.CheckBoxTextAntiAliasing);
			resources.ApplyResources(this.PanelTextAntiAliasing, "PanelTextAntiAliasing");
			this.PanelTextAntiAliasing.Name = "PanelTextAntiAliasing";
			this.PanelTextAntiAliasing.TabStop = true;
			// 
			// ImageLinkTextAntiAliasingGamma
			// 
			this.ImageLinkTextAntiAliasingGamma.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkTextAntiAliasingGamma, "ImageLinkTextAntiAliasingGamma");
			this.ImageLinkTextAntiAliasingGamma.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot));
			this.ImageLinkTextAntiAliasingGamma.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkTextAntiAliasingGamma.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TaskButton));
			this.ImageLinkTextAntiAliasingGamma.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkTextAntiAliasingGamma.Name = "ImageLinkTextAntiAliasingGamma";
			this.ImageLinkTextAntiAliasingGamma.TabStop = true;
			this.ImageLinkTextAntiAliasingGamma.Click += new System.EventHandler(this.ImageLinkTextAntiAliasingGamma_Click);
			// 
			// CheckBoxTextAntiAliasing
			// 
			resources.ApplyResources(this.CheckBoxTextAntiAliasing, "CheckBoxTextAntiAliasing");
			this.CheckBoxTextAntiAliasing.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxTextAntiAliasing.Name = "CheckBoxTextAntiAliasing";
			this.CheckBoxTextAntiAliasing.CheckedChanged += new System.EventHandler(this.CheckBoxes_CheckedChanged);
			// 
			// ImageLinkApply
			// 
			this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
			this.ImageLinkApply.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot));
			this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkApply.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TaskButton));
			this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Name = "ImageLinkApply";
			this.ImageLinkApply.TabStop = true;
			this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
			this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot));
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCancel.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.CancelButton));
			this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot));
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = ((System.Drawing.Image)(Matrox.PowerDesk.UI.Properties.Resources.TaskButton));
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// PanelQualityAndPerformanceForDesktop
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.PanelTasks);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ImageLinkApply);
			resources.ApplyResources(this, "$this");
			this.Name = "PanelQualityAndPerformanceForDesktop";
			this.VisibleChanged += new System.EventHandler(this.PanelQualityAndPerformanceForDesktop_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelQualityAndPerformanceForDesktop_Load);
			this.PanelTasks.ResumeLayout(false);
			this.PanelLargeCursors.ResumeLayout(false);
			this.PanelAlphaCursors.ResumeLayout(false);
			this.PanelColorCursors.ResumeLayout(false);
			this.Panel10BitsColors.ResumeLayout(false);
			this.PanelTextAntiAliasing.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
