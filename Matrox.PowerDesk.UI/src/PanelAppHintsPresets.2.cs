/*
 * Lists application presets read from a Presets.dat file in the executable's folder, filtered by
 * the checked radio button, and shows a read-only rich-text summary of the selected preset for the
 * current adapter's display. The constructor loads the database, and each time the panel becomes
 * visible the list is rebuilt, which selects the first entry and renders its summary. OK copies
 * the chosen preset into the settings given through Application and returns to the previous
 * sub-panel, while Cancel only returns. Application and InitialDevice must be set before OK is
 * used or a summary is drawn, because both are dereferenced without checks.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.AppHints;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.UI.Properties;

namespace Matrox.PowerDesk.UI
{
	public class PanelAppHintsPresets : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		private System.ComponentModel.Container components = null;
		private ImageLink ImageLinkCancel;
		private ImageLink ImageLinkOK;
		private GroupBox GroupBoxAppType;
		private RadioButton RadioButtonApplications;
		private RadioButton RadioButtonGames;
		private ListBox ListBoxPresets;
		private RichTextBox RichTextBoxSummary;
		private Panel PanelPreset;

		/// <summary>
		/// Preset database; the visibility handler treats null as presets not found and locks the
		/// panel.
		/// </summary>
		private AppHintsDB mDB;
		/// <summary>
		/// Target that OK overwrites with the chosen preset through Update.
		/// </summary>
		private ApplicationSettings mSettingsToModify;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelAppHintsPresets));
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.RichTextBoxSummary = new System.Windows.Forms.RichTextBox();
			this.ListBoxPresets = new System.Windows.Forms.ListBox();
			this.GroupBoxAppType = new System.Windows.Forms.GroupBox();
			this.RadioButtonGames = new System.Windows.Forms.RadioButton();
			this.RadioButtonApplications = new System.Windows.Forms.RadioButton();
			this.PanelPreset = new System.Windows.Forms.Panel();
			this.GroupBoxAppType.SuspendLayout();
			this.PanelPreset.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImageLinkCancel
			// 
			resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
			this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
			this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// RichTextBoxSummary
			// 
			resources.ApplyResources(this.RichTextBoxSummary, "RichTextBoxSummary");
			this.RichTextBoxSummary.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.RichTextBoxSummary.DetectUrls = false;
			this.RichTextBoxSummary.Name = "RichTextBoxSummary";
			this.RichTextBoxSummary.ReadOnly = true;
			this.RichTextBoxSummary.SizeChanged += new System.EventHandler(this.RichTextBoxSummary_SizeChanged);
			// 
			// ListBoxPresets
			// 
			resources.ApplyResources(this.ListBoxPresets, "ListBoxPresets");
			this.ListBoxPresets.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.ListBoxPresets.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListBoxPresets.Name = "ListBoxPresets";
			this.ListBoxPresets.Sorted = true;
			this.ListBoxPresets.SelectedIndexChanged += new System.EventHandler(this.ListBoxPresets_SelectedIndexChanged);
			// 
			// GroupBoxAppType
			// 
			this.GroupBoxAppType.Controls.Add(this.RadioButtonGames);
			this.GroupBoxAppType.Controls.Add(this.RadioButtonApplications);
			this.GroupBoxAppType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.GroupBoxAppType, "GroupBoxAppType");
			this.GroupBoxAppType.Name = "GroupBoxAppType";
			this.GroupBoxAppType.TabStop = false;
			// 
			// RadioButtonGames
			// 
			resources.ApplyResources(this.RadioButtonGames, "RadioButtonGames");
			this.RadioButtonGames.Name = "RadioButtonGames";
			this.RadioButtonGames.CheckedChanged += new System.EventHandler(this.ApplicationTypeChanged);
			// 
			// RadioButtonApplications
			// 
			this.RadioButtonApplications.Checked = true;
			resources.ApplyResources(this.RadioButtonApplications, "RadioButtonApplications");
			this.RadioButtonApplications.Name = "RadioButtonApplications";
			this.RadioButtonApplications.TabStop = true;
			this.RadioButtonApplications.CheckedChanged += new System.EventHandler(this.ApplicationTypeChanged);
			// 
			// PanelPreset
			// 
			resources.ApplyResources(this.PanelPreset, "PanelPreset");
			this.PanelPreset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelPreset.Controls.Add(this.ListBoxPresets);
			this.PanelPreset.Name = "PanelPreset";
			// 
			// PanelAppHintsPresets
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.PanelPreset);
			this.Controls.Add(this.GroupBoxAppType);
			this.Controls.Add(this.RichTextBoxSummary);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ImageLinkOK);
			resources.ApplyResources(this, "$this");
			this.Name = "PanelAppHintsPresets";
			this.VisibleChanged += new System.EventHandler(this.PanelAppHints_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelAppHints_Load);
			this.GroupBoxAppType.ResumeLayout(false);
			this.PanelPreset.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Write-only; must be assigned before OK is clicked.
		/// </summary>
		public ApplicationSettings Application
		{
			set
			{
				mSettingsToModify = value;
			}
		}

		public PanelAppHintsPresets()
		{
			InitializeComponent();

			FileSettingsReader r;
			FileInfo info = new FileInfo( System.Windows.Forms.Application.ExecutablePath );
			// DirectoryName ends with a separator only at a drive root, so "C:\" gives
			// "C:\Presets.dat" and "C:\PowerDesk" gives "C:\PowerDesk\Presets.dat", never a
			// doubled separator.
			if( info.DirectoryName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				r = new FileSettingsReader( info.DirectoryName + @"Presets.dat" );
			}
			else
			{
				r = new FileSettingsReader( info.DirectoryName + Path.DirectorySeparatorChar + @"Presets.dat" );
			}
			mDB = AppHintsDB.FromReader( r );
		}

		string IPowerDeskPage.TitleText
		{
			get
			{ return StaticManagers.StringManager.GetString( "PanelTitle.AppHints" ); }
		}

		/// <summary>
		/// Loaded from resources on first read and cached after that.
		/// </summary>
		Image mDefaultImage;
		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if( mDefaultImage == null )
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.AppHints;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{ return StaticManagers.StringManager.GetString( "PanelAppHints.Description.Default" ); }
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// nothing to do
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			// nothing to do
		}

		/// <summary>
		/// Taken from the hosting form on Load and used there to register each control's
		/// description.
		/// </summary>
		private ControlDescriptionManager mDescManager;

		#region IPageDeviceSpecific Members

		private IPowerDeskCompatibleAdapter mAdapter;

		IDevice IPageDeviceSpecific.InitialDevice
		{
			get{ return mAdapter; }
			// Rejects incompatible adapters with ArgumentException and stores a wrapped adapter,
			// which the getter returns.
			set
			{
				IAdapter adapter = value as IAdapter;
				if( !PowerDeskCompatibleAdapter.IsCompatible( adapter ) )
				{
					throw new ArgumentException( "The type of the device is not compatible with the type intended", "InitialDevice" );
				}
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter( adapter );
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// The only failure is an invalid adapter; details then holds the page-invalid message
		/// formatted with the title, a newline, and the device-invalid message.
		/// </summary>
		bool IPageDeviceSpecific.Validate( out string details )
		{
			bool validPage = true;;
			bool validDesk = true;;

			details = "";
			
			// check for valid device
			if( !mAdapter.Valid )
			{
				validPage = validDesk = false;
			}
			
			if( !validPage )
			{
				string detailstring = StaticManagers.StringManager.GetString( "Message.Text.SpecificPageInvalidDetails" );
				details = string.Format( detailstring, ((IPowerDeskPage)this).TitleText );
			}
			if( !validDesk )
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString( "Message.Text.DeviceInvalid" );
			}
			return validPage;
		}

		#endregion

		private void PanelAppHints_Load(object sender, System.EventArgs e)
		{
			// Throws InvalidCastException unless the top-level control is a FormControlPanel.
			FormControlPanel f = (FormControlPanel)TopLevelControl;
			mDescManager = f.ControlDescriptionManager;

			string gameDesc = StaticManagers.StringManager.GetString( "PanelPresets.Description.Game" );
			string appDesc = StaticManagers.StringManager.GetString( "PanelPresets.Description.Application" );
			string okDesc = StaticManagers.StringManager.GetString( "PanelPresets.Description.Ok" );
			string cancelDesc = StaticManagers.StringManager.GetString( "PanelPresets.Description.Cancel" );
			string appListDesc = StaticManagers.StringManager.GetString( "PanelPresets.Description.ApplicationList" );
			string summaryDesc = StaticManagers.StringManager.GetString( "PanelPresets.Description.Summary" );

			mDescManager.AddControl( RadioButtonGames, gameDesc );
			mDescManager.AddControl( RadioButtonApplications, appDesc );
			mDescManager.AddControl( ListBoxPresets, appListDesc );
			mDescManager.AddControl( ImageLinkOK, okDesc );
			mDescManager.AddControl( ImageLinkCancel, cancelDesc );
			mDescManager.AddControl( RichTextBoxSummary, summaryDesc );
		}

		private void ClosePanel()
		{
			FormControlPanel f = (FormControlPanel)TopLevelControl;
			f.ShowPreviousSubPanel();
		}

		private void PanelAppHints_VisibleChanged(object sender, System.EventArgs e)
		{
			// The list is rebuilt on every show, so it follows the radio button that is currently
			// checked.
			if( Visible )
			{
				if( mDB == null )
				{
					string msg = StaticManagers.StringManager.GetString("Error.PresetsNotFound");
					string caption = StaticManagers.StringManager.GetString("Error.Error");
					MessageBoxEx.ShowOwned(this, msg, caption, MessageBoxExButtons.OK, MessageBoxIcon.Error);
					// The radio buttons are disabled too, so ApplicationTypeChanged cannot rebuild
					// the list from a null database.
					ImageLinkOK.Enabled = false;

					RadioButtonApplications.Enabled = false;
					RadioButtonGames.Enabled = false;
					return;
				}
				UpdateListOfPresets();
			}
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// OK is enabled only when the list has entries, and the first entry is selected on
			// each rebuild, so there is normally a name to look up.
			ApplicationSettings selectedApp = mDB.GetApplication( (string)ListBoxPresets.SelectedItem );
			mSettingsToModify.Update( selectedApp );

			ClosePanel();
		}

		private void UpdateListOfPresets()
		{
			ApplicationType appType;

			if( RadioButtonApplications.Checked )
			{
				// The Applications button maps to the Cad type, so only Cad or Game presets are
				// ever listed.
				appType = ApplicationType.Cad;
			}
			else
			{
				appType = ApplicationType.Game;
			}

			ListBoxPresets.Items.Clear();
			// Each name is looked up again to read its type; for example, a Game preset is skipped
			// while Applications is checked.
			foreach( string appName in mDB.GetApplicationsName() )
			{
				if( mDB.GetApplication( appName ).ApplicationType == appType )
				{
					ListBoxPresets.Items.Add( appName );
				}
			}
			ImageLinkOK.Enabled = ListBoxPresets.Items.Count > 0;
			if( ListBoxPresets.Items.Count > 0 )
			{
				// Changing SelectedIndex from -1 after Clear raises SelectedIndexChanged, which
				// already calls UpdateSummary, so the call below renders the same summary again.
				ListBoxPresets.SelectedIndex = 0;

				UpdateSummary();
			}
			else
			{
				// With no matches, the old summary is cleared so it cannot describe a preset that
				// is no longer listed.
				RichTextBoxSummary.Clear();
			}
		}

		private void UpdateSummary()
		{
			ApplicationSettings selectedApp = mDB.GetApplication( (string)ListBoxPresets.SelectedItem );
			// The summary is rendered for the adapter's display name, so InitialDevice must
			// already be set.
			RichTextBoxSummary.Rtf =
				selectedApp.Rtf( mAdapter.SafeDisplay.Name );
		}

		private void ApplicationTypeChanged(object sender, System.EventArgs e)
		{
			UpdateListOfPresets();
		}

		private void ListBoxPresets_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateSummary();
		}

		private void RichTextBoxSummary_SizeChanged(object sender, System.EventArgs e)
		{
			// we want to prevent the scrollbar to appear when not necessary,
			// there is an issue with RichTextBoxes where the scrollbars
			// wont go away just by calling Refresh(), resetting the text
			// makes them update
			RichTextBoxSummary.Rtf = RichTextBoxSummary.Rtf;
		}
	}
}
