/*
 * Shows one slider row for each adjustable DesktopOnTV ProcAmp of the selected output's adapter,
 * and keeps a snapshot of the values so they can be put back. Rows are rebuilt and the snapshot is
 * retaken whenever the page becomes visible, or when the device is set while it is visible. Each
 * slider keeps its ProcAmp in Tag, and its ValueChanged handler writes to the adapter unless
 * mInternalUpdate is set. Restore-defaults, Cancel and parent-form Closing work only by assigning
 * slider values, so the adapter writes happen in that same handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using SolleNix;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Adjusts the image of the desktop shown on a TV output: one slider for each ProcAmp of the
	/// DesktopOnTV category that the adapter offers. A slider writes its value to the adapter as it
	/// moves; Cancel and closing the control panel put back the values found when the page opened.
	/// </summary>
	internal class PanelTVImage : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region Component Designer generated code

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel PanelProcAmps;
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkRestoreFactoryDefaults;

		/// <summary>
		/// Detaching the parent form's Closing handler here stops a closing form from calling
		/// RestoreOriginalSettings on a page that is already disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				(this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.PanelProcAmps = new System.Windows.Forms.Panel();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkRestoreFactoryDefaults = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// PanelProcAmps
			// 
			this.PanelProcAmps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelProcAmps.Location = new System.Drawing.Point(16, 16);
			this.PanelProcAmps.Name = "PanelProcAmps";
			this.PanelProcAmps.Size = new System.Drawing.Size(360, 260);
			// 
			// ImageLinkRestoreFactoryDefaults
			// 
			this.ImageLinkRestoreFactoryDefaults.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkRestoreFactoryDefaults.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkRestoreFactoryDefaults.Location = new System.Drawing.Point(16, 288);
			this.ImageLinkRestoreFactoryDefaults.Name = "ImageLinkRestoreFactoryDefaults";
			this.ImageLinkRestoreFactoryDefaults.Size = new System.Drawing.Size(200, 24);
			this.ImageLinkRestoreFactoryDefaults.Text = StaticManagers.StringManager.GetString("PanelTVImage.RestoreFactoryDefaults");
			this.ImageLinkRestoreFactoryDefaults.Click += new System.EventHandler(this.ImageLinkRestoreFactoryDefaults_Click);
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOK.Location = new System.Drawing.Point(16, 320);
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkOK.Text = StaticManagers.StringManager.GetString("PanelTVImage.OK");
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
			this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
			this.ImageLinkCancel.Location = new System.Drawing.Point(124, 320);
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkCancel.Text = StaticManagers.StringManager.GetString("PanelTVImage.Cancel");
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// PanelTVImage
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
			this.Controls.Add(this.PanelProcAmps);
			this.Controls.Add(this.ImageLinkRestoreFactoryDefaults);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.ImageLinkCancel);
			this.Name = "PanelTVImage";
			this.Size = new System.Drawing.Size(400, 360);
			this.VisibleChanged += new System.EventHandler(this.PanelTVImage_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelTVImage_Load);
			this.ResumeLayout(false);
		}

		#endregion

		#region Fields

		private IOutput mSourceOutput = null;
		private IPowerDeskCompatibleAdapter mAdapter = null;
		private Image mDefaultImage = null;
		private ControlDescriptionManager mDescManager = null;
		private Form mParentForm = null;
		/// <summary>
		/// Keeps the Closing handler from being attached twice, because Register and Unregister can
		/// run many times, from VisibleChanged and from Dispose.
		/// </summary>
		private bool mEventsRegistred = false;
		/// <summary>
		/// True while rows are rebuilt, so that setting a new slider to its current value does not
		/// write back to the adapter.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// The value of each ProcAmp, keyed by ProcAmpType, when the page was shown.
		/// </summary>
		private Hashtable mProcAmpOriginalValue = null;

		#endregion

		public PanelTVImage()
		{
			InitializeComponent();
		}

		#region IPowerDeskPage

		string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.TVImage");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Desktop_Image;
				}

				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTVImage.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			if (!mEventsRegistred)
			{
				if (mParentForm != null)
				{
					mParentForm.Closing += new CancelEventHandler(ParentForm_Closing);
				}

				mEventsRegistred = true;
			}
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if (mEventsRegistred)
			{
				if (mParentForm != null)
				{
					mParentForm.Closing -= new CancelEventHandler(ParentForm_Closing);
				}

				mEventsRegistred = false;
			}
		}

		#endregion

		#region IPageDeviceSpecific

		/// <summary>
		/// The TV output whose desktop image is adjusted; the ProcAmps belong to its adapter.
		/// </summary>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mSourceOutput;
			}
			set
			{
				// Null or any device that is not an IOutput throws.
				IOutput output = value as IOutput;
				if (output == null)
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}

				mSourceOutput = output;
				mAdapter = output.PowerDeskCompatibleAdapter;

				// A hidden page builds its rows on the next VisibleChanged instead.
				if (this.Visible)
				{
					InitProcAmpsControls();
					BackupOriginalSettings();
				}
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
		}

		bool IPageDeviceSpecific.Validate(out string details)
		{
			bool result = true;
			details = "";

			// Only the output's validity is checked; the details join a page-specific message and
			// a device-invalid line.
			if (!mSourceOutput.Valid)
			{
				result = false;
				details = string.Format(StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails"), (this as IPowerDeskPage).TitleText);
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return result;
		}

		#endregion

		#region Event handlers

		private void PanelTVImage_Load(object sender, EventArgs e)
		{
			mParentForm = this.FindForm();

			// The page must be hosted in a FormControlPanel, or this cast throws
			// InvalidCastException.
			FormControlPanel formPanel = (FormControlPanel)TopLevelControl;
			mDescManager = formPanel.ControlDescriptionManager;

			mDescManager.AddControl(ImageLinkRestoreFactoryDefaults, StaticManagers.StringManager.GetString("ControlPanel.Description.RestoreDefaults"));
			mDescManager.AddControl(ImageLinkOK, StaticManagers.StringManager.GetString("ControlPanel.Description.OK"));
			mDescManager.AddControl(ImageLinkCancel, StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel"));
		}

		private void PanelTVImage_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				(this as IPowerDeskPage).RegisterEventsWhenBecomeVisible();
				InitProcAmpsControls();
				BackupOriginalSettings();
			}
			else
			{
				(this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();
			}
		}

		/// <summary>
		/// Closing the control panel acts like Cancel.
		/// </summary>
		private void ParentForm_Closing(object sender, CancelEventArgs e)
		{
			RestoreOriginalSettings();
		}

		private void TrackBar_ValueChanged(object sender, EventArgs e)
		{
			if (mInternalUpdate)
			{
				return;
			}

			TrackBar trackBar = (TrackBar)sender;
			IProcAmp procAmp = (IProcAmp)trackBar.Tag;
			try
			{
				// If the adapter rejects the value, the exception is logged, the label is left as
				// it was and the slider stays where it was moved.
				procAmp.Current = trackBar.Value;
				UpdateValueLabel(trackBar);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
			}
		}

		private void ImageLinkRestoreFactoryDefaults_Click(object sender, EventArgs e)
		{
			// A slider already at its default raises no ValueChanged, so no write happens for it.
			foreach (TrackBar trackBar in TrackBars)
			{
				// Setting the value writes the default to the adapter through ValueChanged.
				trackBar.Value = ((IProcAmp)trackBar.Tag).Default;
			}
		}

		private void ImageLinkOK_Click(object sender, EventArgs e)
		{
			// The values are already on the adapter; they become the ones Cancel returns to.
			BackupOriginalSettings();
			ClosePanel();
		}

		private void ImageLinkCancel_Click(object sender, EventArgs e)
		{
			RestoreOriginalSettings();
			ClosePanel();
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Builds one row (name, slider, value) for each DesktopOnTV ProcAmp of the adapter.
		/// </summary>
		private void InitProcAmpsControls()
		{
			// Set before any slider gets its value, so that building rows never sends values to
			// the adapter.
			mInternalUpdate = true;
			try
			{
				// Disposing a child removes it from the panel, so taking index 0 again and again
				// empties the panel.
				while (PanelProcAmps.Controls.Count != 0)
				{
					PanelProcAmps.Controls[0].Dispose();
				}

				// Rows are 36 pixels apart: the first starts at 8, the second at 44 and the third
				// at 80.
				int top = 8;
				foreach (IProcAmp procAmp in ProcAmp.GetAdjustable(mAdapter, ProcAmpCategory.DesktopOnTV))
				{
					Label labelName = new Label();
					labelName.Text = StaticManagers.StringManager.GetString("PanelTVImage.Label." + procAmp.Type.ToString());
					labelName.Location = new Point(8, top + 4);
					labelName.Size = new Size(90, 20);

					TrackBar trackBar = new TrackBar();
					trackBar.TickStyle = TickStyle.None;
					// TrackBar throws ArgumentOutOfRangeException if Current lies outside
					// Minimum..Maximum; the catch below logs it and no further rows are built.
					trackBar.Minimum = procAmp.Minimum;
					trackBar.Maximum = procAmp.Maximum;
					trackBar.SmallChange = procAmp.Increment;
					trackBar.LargeChange = procAmp.Increment;
					trackBar.Value = procAmp.Current;
					trackBar.Location = new Point(100, top);
					trackBar.Size = new Size(200, 30);
					trackBar.Tag = procAmp;
					trackBar.ValueChanged += new EventHandler(TrackBar_ValueChanged);

					Label labelValue = new Label();
					labelValue.Location = new Point(304, top + 4);
					labelValue.Size = new Size(44, 20);

					// UpdateValueLabel depends on this order: the value label must be the child
					// right after its slider.
					PanelProcAmps.Controls.Add(labelName);
					PanelProcAmps.Controls.Add(trackBar);
					PanelProcAmps.Controls.Add(labelValue);
					UpdateValueLabel(trackBar);

					// mDescManager stays null until Load, so rows built before Load have no
					// description text.
					if (mDescManager != null)
					{
						string description = StaticManagers.StringManager.GetString("ProcAmp.Description." + procAmp.Type.ToString());
						mDescManager.AddControl(labelName, description);
						mDescManager.AddControl(trackBar, description);
					}

					top += 36;
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
			}
			// Cleared after the catch, so an exception part way through does not leave writes
			// turned off.
			mInternalUpdate = false;
		}

		/// <summary>
		/// The label placed right after a slider shows its value.
		/// </summary>
		private void UpdateValueLabel(TrackBar trackBar)
		{
			// With two rows the children are name 3, slider 4 and label 5 for the second row, so
			// label 5 receives the text.
			int index = PanelProcAmps.Controls.GetChildIndex(trackBar);
			if (index + 1 < PanelProcAmps.Controls.Count)
			{
				PanelProcAmps.Controls[index + 1].Text = trackBar.Value.ToString();
			}
		}

		/// <summary>
		/// A fresh list is built on each call, in panel order, and holds only the sliders.
		/// </summary>
		private ArrayList TrackBars
		{
			get
			{
				ArrayList trackBars = new ArrayList();
				foreach (Control control in PanelProcAmps.Controls)
				{
					if (control is TrackBar)
					{
						trackBars.Add(control);
					}
				}
				return trackBars;
			}
		}

		private void BackupOriginalSettings()
		{
			// The old snapshot is replaced; if two sliders share a Type, the later one's value is
			// the one kept.
			mProcAmpOriginalValue = new Hashtable();
			foreach (TrackBar trackBar in TrackBars)
			{
				mProcAmpOriginalValue[((IProcAmp)trackBar.Tag).Type] = trackBar.Value;
			}
		}

		private void RestoreOriginalSettings()
		{
			// Null before the first snapshot, so there is nothing to put back.
			if (mProcAmpOriginalValue == null)
			{
				return;
			}

			foreach (TrackBar trackBar in TrackBars)
			{
				object original = mProcAmpOriginalValue[((IProcAmp)trackBar.Tag).Type];
				// A slider whose Type is not in the snapshot keeps its value; the others are
				// written to the adapter through ValueChanged.
				if (original != null)
				{
					trackBar.Value = (int)original;
				}
			}
		}

		private void ClosePanel()
		{
			// Returns to the previous sub-panel of the hosting FormControlPanel; the window stays
			// open.
			FormControlPanel formPanel = (FormControlPanel)TopLevelControl;
			formPanel.ShowPreviousSubPanel();
		}

		#endregion
	}
}
