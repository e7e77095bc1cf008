/*
 * Builds the page that lists 3D application hint entries and lets the user act on the selected
 * one. Each time the page becomes visible it reloads the database from user settings and rebuilds
 * the list, with the default entry pinned first and the other names sorted after it. mAppName
 * holds the selected entry's key and survives the reload, so the same entry is selected again.
 * Add, Modify and Scan pass this same mDB object to another sub-panel through the top-level
 * FormControlPanel. InitialDevice must be set before the page is shown, since UpdateSelection and
 * Validate read mAdapter.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.AppHints;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Lists the 3D applications of the user hint database, the default settings first. Add and
	/// Modify open PanelAppHintsSettings, Scan opens PanelAppHintsApplicationScan, both on the same
	/// database; Delete and the allow check box change the selected entry and save the database.
	/// </summary>
	internal class PanelAppHints : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region Class Data

		/// <summary>
		/// Fetched from resources on first use by the DefaultImage getter, then reused.
		/// </summary>
		private Image mDefaultImage;
		/// <summary>
		/// Taken from the parent form in Load and used to attach help text to each control.
		/// </summary>
		private ControlDescriptionManager mDescManager;
		/// <summary>
		/// Null until InitialDevice is set; UpdateSelection, Validate and Delete dereference it.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter;

		/// <summary>
		/// Read again from the user settings each time the page is shown, and handed to the
		/// settings and scan pages, which save it.
		/// </summary>
		private AppHintsDB mDB;

		/// <summary>
		/// Name of the entry selected when the page is shown again; the settings page sets it
		/// after renaming an entry.
		/// </summary>
		private string mAppName = "";

		/// <summary>
		/// True while the code itself changes the list selection or the check box, so the handlers
		/// skip that work. Without it, setting Checked in UpdateSelection would save the database
		/// and show the restart message.
		/// </summary>
		private bool mInternalUpdate;

		#endregion

		#region PowerDesk Form Designer Data

		/// <summary>
		/// Designer container, disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label LabelApplications;
		private System.Windows.Forms.ListView ListViewApplications;
		private System.Windows.Forms.ColumnHeader ColumnHeader;
		private System.Windows.Forms.RichTextBox RichTextBoxDescription;
		private System.Windows.Forms.CheckBox CheckBoxAllowAppHints;
		private SolleNix.ImageLink ImageLinkAdd;
		private SolleNix.ImageLink ImageLinkModify;
		private SolleNix.ImageLink ImageLinkDelete;
		private SolleNix.ImageLink ImageLinkScan;
		private SolleNix.ImageLink ImageLinkBack;

		#endregion

		/// <summary>
		/// Only builds the controls; the database is loaded later, on VisibleChanged.
		/// </summary>
		public PanelAppHints()
		{
			InitializeComponent();
		}

		#region IPowerDeskPage Members

		string IPowerDeskPage.TitleText
		{
			get { return StaticManagers.StringManager.GetString("PanelTitle.AppHints"); }
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.AppHints;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return StaticManagers.StringManager.GetString("PanelAppHints.Description.Default"); }
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}

		#endregion

		#region IPageDeviceSpecific Members

		/// <summary>
		/// A value that is not an IAdapter becomes null through the as-cast before the
		/// compatibility check. An incompatible device throws, and mAdapter keeps its earlier
		/// value.
		/// </summary>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get { return mAdapter; }
			set
			{
				IAdapter adapter = value as IAdapter;
				if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
				}
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// When the device is invalid, details hold the page message formatted with the title, then
		/// a new line, then the device message.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			details = "";

			if (!mAdapter.Valid)
			{
				string template = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(template, ((IPowerDeskPage)this).TitleText) + "\r\n" +
					StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
				return false;
			}
			return true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Write-only; it is read the next time UpdateListView selects an entry.
		/// </summary>
		public string AppName
		{
			set { mAppName = value; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Assumes the top-level form is a FormControlPanel; the cast throws otherwise.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel parent = (FormControlPanel)TopLevelControl;
			parent.ShowPreviousSubPanel();
		}

		/// <summary>
		/// A user without hints yet gets a database holding only the default settings, saved at
		/// once, so the settings page always finds the default entry.
		/// </summary>
		private void LoadDatabase()
		{
			// A null result means no hints are saved for this user yet.
			mDB = AppHintsDB.FromReader(UserSettings.SettingsEditor);
			if (mDB == null)
			{
				MessageBoxEx.ShowOwned(this,
					StaticManagers.StringManager.GetString("PanelAppHints.FirstTime.Msg"),
					StaticManagers.StringManager.GetString("PanelAppHints.FirstTime.Caption"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Information);

				mDB = new AppHintsDB();
				// The empty name is the key of the default entry.
				mDB.AddApplication("");
				mDB.Save(UserSettings.SettingsEditor);
			}
		}

		/// <summary>
		/// Tags hold the raw names, and only the display text of the default entry is localized.
		/// For example, stored names {"Zeta", "", "Alpha"} produce the rows Default, Alpha, Zeta.
		/// </summary>
		private void UpdateListView()
		{
			// Set so that each Selected assignment below does not trigger UpdateSelection on its
			// own.
			mInternalUpdate = true;

			ListViewApplications.BeginUpdate();
			ListViewApplications.Items.Clear();

			ArrayList names = new ArrayList(mDB.GetApplicationsName());
			// Taking "" out before the sort and inserting it at index 0 keeps the default entry
			// first whatever its sort position.
			names.Remove("");
			names.Sort();
			names.Insert(0, "");

			foreach (string name in names)
			{
				ListViewItem item = new ListViewItem((name == "") ? StaticManagers.StringManager.GetString("PanelAppHints.Default") : name);
				item.Tag = name;
				ListViewApplications.Items.Add(item);
				if (name == mAppName)
				{
					item.Selected = true;
				}
			}
			ListViewApplications.EndUpdate();

			// When mAppName matches no row, for example after a delete or a rename, the first row
			// (the default entry) is selected instead.
			if (ListViewApplications.SelectedItems.Count == 0 && ListViewApplications.Items.Count > 0)
			{
				ListViewApplications.Items[0].Selected = true;
			}

			mInternalUpdate = false;
			// Called once here, because the selection handler was skipped during the rebuild.
			UpdateSelection();
		}

		/// <summary>
		/// Shows the summary and the allow state of the selected entry; the default settings can
		/// be modified but not deleted.
		/// </summary>
		private void UpdateSelection()
		{
			mInternalUpdate = true;

			ApplicationSettings app = null;
			if (ListViewApplications.SelectedItems.Count > 0)
			{
				// mAppName follows the selection; with nothing selected it keeps its previous
				// value.
				mAppName = (string)ListViewApplications.SelectedItems[0].Tag;
				app = mDB.GetApplication(mAppName);
			}

			ImageLinkModify.Enabled = (app != null);
			// The default entry, key "", can never be deleted.
			ImageLinkDelete.Enabled = (app != null) && (mAppName != "");
			CheckBoxAllowAppHints.Enabled = (app != null);
			CheckBoxAllowAppHints.Checked = (app != null) && app.Enabled;
			RichTextBoxDescription.Rtf = (app != null) ? app.Rtf(mAdapter.SafeDisplay.Name) : "";

			mInternalUpdate = false;
		}

		/// <summary>
		/// The panel is added, then found, and its properties are set before ShowSubPanel. This
		/// puts the database and the entry name in place before the page is shown. A new entry
		/// starts with an empty name.
		/// </summary>
		private void ShowSettings(bool newApp)
		{
			FormControlPanel parent = (FormControlPanel)TopLevelControl;
			parent.AddPanel(typeof(PanelAppHintsSettings));
			PanelAppHintsSettings page = (PanelAppHintsSettings)parent.FindSubPanel(typeof(PanelAppHintsSettings));

			page.DB = mDB;
			page.NewApp = newApp;
			page.AppName = newApp ? "" : mAppName;

			parent.ShowSubPanel(typeof(PanelAppHintsSettings));
		}

		#endregion

		#region Callbacks (Events)

		/// <summary>
		/// Registers the help text shown for each control; it needs the parent form, so it runs at
		/// load and not in the constructor.
		/// </summary>
		private void PanelAppHints_Load(object sender, System.EventArgs e)
		{
			FormControlPanel parent = (FormControlPanel)TopLevelControl;
			mDescManager = parent.ControlDescriptionManager;

			string appList = StaticManagers.StringManager.GetString("PanelAppHints.Description.AppList");
			mDescManager.AddControl(LabelApplications, appList);
			mDescManager.AddControl(ListViewApplications, appList);
			mDescManager.AddControl(RichTextBoxDescription, StaticManagers.StringManager.GetString("PanelAppHints.Description.AppDescription"));
			mDescManager.AddControl(CheckBoxAllowAppHints, StaticManagers.StringManager.GetString("PanelAppHints.Description.AllowAppHints"));
			mDescManager.AddControl(ImageLinkAdd, StaticManagers.StringManager.GetString("PanelAppHints.Description.Add"));
			mDescManager.AddControl(ImageLinkModify, StaticManagers.StringManager.GetString("PanelAppHints.Description.Modify"));
			mDescManager.AddControl(ImageLinkDelete, StaticManagers.StringManager.GetString("PanelAppHints.Description.Delete"));
			mDescManager.AddControl(ImageLinkScan, StaticManagers.StringManager.GetString("PanelAppHints.Description.Scan"));
			mDescManager.AddControl(ImageLinkBack, StaticManagers.StringManager.GetString("PanelAppHints.Description.Back"));
		}

		/// <summary>
		/// The reload on each show picks up what the settings and scan pages saved to the user
		/// settings. Hiding the page does nothing.
		/// </summary>
		private void PanelAppHints_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible)
			{
				LoadDatabase();
				UpdateListView();
			}
		}

		/// <summary>
		/// Code-driven selection changes are ignored here; UpdateListView calls UpdateSelection
		/// itself.
		/// </summary>
		private void ListViewApplications_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!mInternalUpdate)
			{
				UpdateSelection();
			}
		}

		/// <summary>
		/// The driver receives the enabled hints when PowerDesk starts, so the change is saved
		/// and the user is told it takes effect after a restart.
		/// </summary>
		private void CheckBoxAllowAppHints_CheckedChanged(object sender, System.EventArgs e)
		{
			// The box is enabled only when an entry is selected, so mAppName names an existing
			// entry here.
			if (!mInternalUpdate)
			{
				mDB.GetApplication(mAppName).Enabled = CheckBoxAllowAppHints.Checked;
				mDB.Save(UserSettings.SettingsEditor);

				MessageBoxEx.ShowOwned(this,
					StaticManagers.StringManager.GetString("PanelAppHints.Reboot.Msg"),
					StaticManagers.StringManager.GetString("PanelAppHints.Reboot.Caption"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		private void ImageLinkAdd_Click(object sender, System.EventArgs e)
		{
			ShowSettings(true);
		}

		private void ImageLinkModify_Click(object sender, System.EventArgs e)
		{
			ShowSettings(false);
		}

		/// <summary>
		/// Delete is enabled only for a non-default entry, so the lookups below find an entry.
		/// </summary>
		private void ImageLinkDelete_Click(object sender, System.EventArgs e)
		{
			string message = StaticManagers.StringManager.GetString("PanelAppHints.DeleteDlg.Msg");
			string caption = StaticManagers.StringManager.GetString("PanelAppHints.DeleteDlg.Caption");
			if (MessageBoxEx.ShowOwned(this, message, caption, MessageBoxExButtons.YesNo, MessageBoxIcon.Question) == DialogResultEx.Yes)
			{
				// The driver keeps the hint under the program path, as SetAppHints sent it.
				DeleteAppHints deleteAppHints = new DeleteAppHints(mAdapter.SafeDisplay.Name);
				// Runs before DeleteApplication, because the entry's PathName is no longer
				// available once the entry is removed.
				deleteAppHints.Delete(mDB.GetApplication(mAppName).PathName);

				mDB.DeleteApplication(mAppName);
				mDB.Save(UserSettings.SettingsEditor);

				// Clearing the name makes UpdateListView select the default entry.
				mAppName = "";
				UpdateListView();
			}
		}

		/// <summary>
		/// Same pattern as ShowSettings: add the panel, find it, set its database, then show it.
		/// </summary>
		private void ImageLinkScan_Click(object sender, System.EventArgs e)
		{
			FormControlPanel parent = (FormControlPanel)TopLevelControl;
			parent.AddPanel(typeof(PanelAppHintsApplicationScan));
			PanelAppHintsApplicationScan page = (PanelAppHintsApplicationScan)parent.FindSubPanel(typeof(PanelAppHintsApplicationScan));

			// The scan page adds its finds to this database and saves it.
			page.AppDB = mDB;

			parent.ShowSubPanel(typeof(PanelAppHintsApplicationScan));
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region PowerDesk Form Designer generated code

		/// <summary>
		/// Lays out the controls and wires every handler this page uses, including Load and
		/// VisibleChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelApplications = new System.Windows.Forms.Label();
			this.ListViewApplications = new System.Windows.Forms.ListView();
			this.ColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.RichTextBoxDescription = new System.Windows.Forms.RichTextBox();
			this.CheckBoxAllowAppHints = new System.Windows.Forms.CheckBox();
			this.ImageLinkAdd = new SolleNix.ImageLink();
			this.ImageLinkModify = new SolleNix.ImageLink();
			this.ImageLinkDelete = new SolleNix.ImageLink();
			this.ImageLinkScan = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// LabelApplications
			// 
			this.LabelApplications.Location = new System.Drawing.Point(8, 8);
			this.LabelApplications.Name = "LabelApplications";
			this.LabelApplications.Size = new System.Drawing.Size(544, 20);
			this.LabelApplications.Text = "3D applications:";
			// 
			// ListViewApplications
			// 
			this.ListViewApplications.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
			this.ListViewApplications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.ColumnHeader});
			this.ListViewApplications.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ListViewApplications.HideSelection = false;
			this.ListViewApplications.Location = new System.Drawing.Point(8, 30);
			this.ListViewApplications.MultiSelect = false;
			this.ListViewApplications.Name = "ListViewApplications";
			this.ListViewApplications.Size = new System.Drawing.Size(544, 110);
			this.ListViewApplications.TabIndex = 0;
			this.ListViewApplications.UseCompatibleStateImageBehavior = false;
			this.ListViewApplications.View = System.Windows.Forms.View.Details;
			this.ListViewApplications.SelectedIndexChanged += new System.EventHandler(this.ListViewApplications_SelectedIndexChanged);
			// 
			// ColumnHeader
			// 
			this.ColumnHeader.Width = 520;
			// 
			// RichTextBoxDescription
			// 
			this.RichTextBoxDescription.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
			this.RichTextBoxDescription.Location = new System.Drawing.Point(8, 146);
			this.RichTextBoxDescription.Name = "RichTextBoxDescription";
			this.RichTextBoxDescription.ReadOnly = true;
			this.RichTextBoxDescription.Size = new System.Drawing.Size(544, 110);
			this.RichTextBoxDescription.TabIndex = 1;
			this.RichTextBoxDescription.Text = "";
			// 
			// CheckBoxAllowAppHints
			// 
			this.CheckBoxAllowAppHints.Location = new System.Drawing.Point(8, 262);
			this.CheckBoxAllowAppHints.Name = "CheckBoxAllowAppHints";
			this.CheckBoxAllowAppHints.Size = new System.Drawing.Size(544, 20);
			this.CheckBoxAllowAppHints.TabIndex = 2;
			this.CheckBoxAllowAppHints.Text = "Allow application hints";
			this.CheckBoxAllowAppHints.CheckedChanged += new System.EventHandler(this.CheckBoxAllowAppHints_CheckedChanged);
			// 
			// ImageLinkAdd
			// 
			this.ImageLinkAdd.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdd.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkAdd.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdd.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkAdd.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdd.Location = new System.Drawing.Point(8, 292);
			this.ImageLinkAdd.Name = "ImageLinkAdd";
			this.ImageLinkAdd.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkAdd.TabIndex = 3;
			this.ImageLinkAdd.Text = "Add";
			this.ImageLinkAdd.Click += new System.EventHandler(this.ImageLinkAdd_Click);
			// 
			// ImageLinkModify
			// 
			this.ImageLinkModify.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkModify.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkModify.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkModify.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkModify.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkModify.Location = new System.Drawing.Point(116, 292);
			this.ImageLinkModify.Name = "ImageLinkModify";
			this.ImageLinkModify.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkModify.TabIndex = 4;
			this.ImageLinkModify.Text = "Modify";
			this.ImageLinkModify.Click += new System.EventHandler(this.ImageLinkModify_Click);
			// 
			// ImageLinkDelete
			// 
			this.ImageLinkDelete.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDelete.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkDelete.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDelete.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkDelete.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDelete.Location = new System.Drawing.Point(224, 292);
			this.ImageLinkDelete.Name = "ImageLinkDelete";
			this.ImageLinkDelete.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkDelete.TabIndex = 5;
			this.ImageLinkDelete.Text = "Delete";
			this.ImageLinkDelete.Click += new System.EventHandler(this.ImageLinkDelete_Click);
			// 
			// ImageLinkScan
			// 
			this.ImageLinkScan.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkScan.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkScan.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkScan.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkScan.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkScan.Location = new System.Drawing.Point(332, 292);
			this.ImageLinkScan.Name = "ImageLinkScan";
			this.ImageLinkScan.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkScan.TabIndex = 6;
			this.ImageLinkScan.Text = "Scan";
			this.ImageLinkScan.Click += new System.EventHandler(this.ImageLinkScan_Click);
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Location = new System.Drawing.Point(8, 322);
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.Size = new System.Drawing.Size(100, 24);
			this.ImageLinkBack.TabIndex = 7;
			this.ImageLinkBack.Text = "Back";
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// PanelAppHints
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
			this.Controls.Add(this.ImageLinkBack);
			this.Controls.Add(this.ImageLinkScan);
			this.Controls.Add(this.ImageLinkDelete);
			this.Controls.Add(this.ImageLinkModify);
			this.Controls.Add(this.ImageLinkAdd);
			this.Controls.Add(this.CheckBoxAllowAppHints);
			this.Controls.Add(this.RichTextBoxDescription);
			this.Controls.Add(this.ListViewApplications);
			this.Controls.Add(this.LabelApplications);
			this.Name = "PanelAppHints";
			this.Size = new System.Drawing.Size(560, 354);
			this.VisibleChanged += new System.EventHandler(this.PanelAppHints_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelAppHints_Load);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
