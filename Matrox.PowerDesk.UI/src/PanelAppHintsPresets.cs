/*
 * Reads a presets database from Presets.dat beside the executable when the page is constructed.
 * Each time the page becomes visible, it fills the list with presets whose type matches the
 * checked radio button and shows the selected preset's RTF summary. Changing the selection
 * refreshes the summary. OK looks up the selected preset by name, passes it to Update on the
 * object given through Application, and asks the hosting form to show the previous sub-panel. The
 * page must sit inside a FormControlPanel, because Load and ClosePanel cast the top-level control
 * to that type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.AppHints;
using System.Reflection;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Page that lets the user apply a preset to the application hints settings.
	/// </summary>
	public class PanelAppHintsPresets : System.Windows.Forms.UserControl, IPageDeviceSpecific,IPowerDeskPage
	{
		/// <summary>
		/// Cancel and OK both leave through ClosePanel, and only OK changes mSettingsToModify
		/// before leaving.
		/// </summary>
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOK;
		private System.Windows.Forms.GroupBox GroupBoxAppType;
		private System.Windows.Forms.RadioButton RadioButtonApplications;
		private System.Windows.Forms.RadioButton RadioButtonGames;
		/// <summary>
		/// Holds preset names as plain strings. Each handler casts SelectedItem back to string and
		/// looks the name up again in mDB, so the items must be names that mDB.GetApplication
		/// accepts.
		/// </summary>
		private System.Windows.Forms.ListBox ListBoxPresets;
		private System.Windows.Forms.RichTextBox RichTextBoxSummary;
		private System.Windows.Forms.Panel PanelPreset;
        #region Persistance variables
		/// <summary>
		/// VisibleChanged treats null as "presets not loaded": it shows an error and disables the
		/// controls instead of building the list.
		/// </summary>
		private AppHintsDB mDB = null;
		/// <summary>
		/// Set only through the Application property and read only by the OK handler, which updates
		/// the object it refers to in place.
		/// </summary>
		private ApplicationSettings mSettingsToModify = null;
		/// <summary>
		/// Write-only. OK calls Update on this object in place, so the caller must set it before
		/// the user can confirm.
		/// </summary>
		public ApplicationSettings Application
		{
			set{mSettingsToModify = value;}         
		}
		#endregion
		/// <summary>
		/// Filled on the first DefaultImage request and returned on every request after that.
		/// </summary>
		private Image mDefaultImage = null;
	    /// <summary>
	    /// Taken from the hosting form in Load and used there to register a description for each
	    /// control.
	    /// </summary>
	    private ControlDescriptionManager mDescManager = null;
		/// <summary>
		/// Holds the wrapper built from the value passed to InitialDevice. The getter returns it,
		/// and Validate casts it back to IAdapter.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public PanelAppHintsPresets()
		{
			// The controls are built before the presets are read, so they already exist when
			// VisibleChanged checks mDB.
			InitializeComponent();
			FileSettingsReader reader;

			// Presets.dat is looked up in the directory of the running executable, not in the
			// current working directory.
			FileInfo file = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
			// Adds a separator only when DirectoryName lacks one, so "C:\" gives "C:\Presets.dat"
			// and "C:\Tools" gives "C:\Tools\Presets.dat".
			if(file.DirectoryName.EndsWith("\\"))
			{
				reader = new FileSettingsReader(file.DirectoryName+"Presets.dat");
			}
			else
			{
				reader = new FileSettingsReader(file.DirectoryName+"\\"+"Presets.dat");
			}

			// VisibleChanged treats a null result as a missing presets file.
			this.mDB = AppHintsDB.FromReader(reader);
		}

		/// <summary>
		/// Required designer function
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Most layout values are read from the resource manager under keys such as
		/// "ImageLinkOK.Size", so localized resources can change them. RadioButtonApplications
		/// starts checked, so the first list shown holds applications, and ListBoxPresets is
		/// sorted.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(PanelAppHintsPresets));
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
			this.ImageLinkCancel.AccessibleDescription = resources.GetString("ImageLinkCancel.AccessibleDescription");
			this.ImageLinkCancel.AccessibleName = resources.GetString("ImageLinkCancel.AccessibleName");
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
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
			this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
			this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
			this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
			this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
			this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.AccessibleDescription = resources.GetString("ImageLinkOK.AccessibleDescription");
			this.ImageLinkOK.AccessibleName = resources.GetString("ImageLinkOK.AccessibleName");
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
			this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
			this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
			this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
			this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
			this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
			this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
			this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
			this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.HoveringImage")));
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.Image")));
			this.ImageLinkOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOK.ImeMode")));
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOK.Location")));
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOK.RightToLeft")));
			this.ImageLinkOK.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.Size")));
			this.ImageLinkOK.TabIndex = ((int)(resources.GetObject("ImageLinkOK.TabIndex")));
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
			this.ImageLinkOK.Visible = ((bool)(resources.GetObject("ImageLinkOK.Visible")));
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
				// 
				// RichTextBoxSummary
				// 
			this.RichTextBoxSummary.AccessibleDescription = resources.GetString("RichTextBoxSummary.AccessibleDescription");
			this.RichTextBoxSummary.AccessibleName = resources.GetString("RichTextBoxSummary.AccessibleName");
			this.RichTextBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RichTextBoxSummary.Anchor")));
			this.RichTextBoxSummary.AutoSize = ((bool)(resources.GetObject("RichTextBoxSummary.AutoSize")));
			this.RichTextBoxSummary.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
			this.RichTextBoxSummary.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RichTextBoxSummary.BackgroundImage")));
			this.RichTextBoxSummary.BulletIndent = ((int)(resources.GetObject("RichTextBoxSummary.BulletIndent")));
			this.RichTextBoxSummary.DetectUrls = false;
			this.RichTextBoxSummary.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RichTextBoxSummary.Dock")));
			this.RichTextBoxSummary.Enabled = ((bool)(resources.GetObject("RichTextBoxSummary.Enabled")));
			this.RichTextBoxSummary.Font = ((System.Drawing.Font)(resources.GetObject("RichTextBoxSummary.Font")));
			this.RichTextBoxSummary.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RichTextBoxSummary.ImeMode")));
			this.RichTextBoxSummary.Location = ((System.Drawing.Point)(resources.GetObject("RichTextBoxSummary.Location")));
			this.RichTextBoxSummary.MaxLength = ((int)(resources.GetObject("RichTextBoxSummary.MaxLength")));
			this.RichTextBoxSummary.Multiline = ((bool)(resources.GetObject("RichTextBoxSummary.Multiline")));
			this.RichTextBoxSummary.Name = "RichTextBoxSummary";
			this.RichTextBoxSummary.ReadOnly = true;
			this.RichTextBoxSummary.RightMargin = ((int)(resources.GetObject("RichTextBoxSummary.RightMargin")));
			this.RichTextBoxSummary.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RichTextBoxSummary.RightToLeft")));
			this.RichTextBoxSummary.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("RichTextBoxSummary.ScrollBars")));
			this.RichTextBoxSummary.Size = ((System.Drawing.Size)(resources.GetObject("RichTextBoxSummary.Size")));
			this.RichTextBoxSummary.TabIndex = ((int)(resources.GetObject("RichTextBoxSummary.TabIndex")));
			this.RichTextBoxSummary.Text = resources.GetString("RichTextBoxSummary.Text");
			this.RichTextBoxSummary.Visible = ((bool)(resources.GetObject("RichTextBoxSummary.Visible")));
			this.RichTextBoxSummary.WordWrap = ((bool)(resources.GetObject("RichTextBoxSummary.WordWrap")));
			this.RichTextBoxSummary.ZoomFactor = ((float)(resources.GetObject("RichTextBoxSummary.ZoomFactor")));
			this.RichTextBoxSummary.SizeChanged += new System.EventHandler(this.RichTextBoxSummary_SizeChanged);
				// 
				// ListBoxPresets
				// 
			this.ListBoxPresets.AccessibleDescription = resources.GetString("ListBoxPresets.AccessibleDescription");
			this.ListBoxPresets.AccessibleName = resources.GetString("ListBoxPresets.AccessibleName");
			this.ListBoxPresets.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListBoxPresets.Anchor")));
			this.ListBoxPresets.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
			this.ListBoxPresets.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListBoxPresets.BackgroundImage")));
			this.ListBoxPresets.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListBoxPresets.ColumnWidth = ((int)(resources.GetObject("ListBoxPresets.ColumnWidth")));
			this.ListBoxPresets.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListBoxPresets.Dock")));
			this.ListBoxPresets.Enabled = ((bool)(resources.GetObject("ListBoxPresets.Enabled")));
			this.ListBoxPresets.Font = ((System.Drawing.Font)(resources.GetObject("ListBoxPresets.Font")));
			this.ListBoxPresets.HorizontalExtent = ((int)(resources.GetObject("ListBoxPresets.HorizontalExtent")));
			this.ListBoxPresets.HorizontalScrollbar = ((bool)(resources.GetObject("ListBoxPresets.HorizontalScrollbar")));
			this.ListBoxPresets.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListBoxPresets.ImeMode")));
			this.ListBoxPresets.IntegralHeight = ((bool)(resources.GetObject("ListBoxPresets.IntegralHeight")));
			this.ListBoxPresets.ItemHeight = ((int)(resources.GetObject("ListBoxPresets.ItemHeight")));
			this.ListBoxPresets.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxPresets.Location")));
			this.ListBoxPresets.Name = "ListBoxPresets";
			this.ListBoxPresets.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListBoxPresets.RightToLeft")));
			this.ListBoxPresets.ScrollAlwaysVisible = ((bool)(resources.GetObject("ListBoxPresets.ScrollAlwaysVisible")));
			this.ListBoxPresets.Size = ((System.Drawing.Size)(resources.GetObject("ListBoxPresets.Size")));
			this.ListBoxPresets.Sorted = true;
			this.ListBoxPresets.TabIndex = ((int)(resources.GetObject("ListBoxPresets.TabIndex")));
			this.ListBoxPresets.Visible = ((bool)(resources.GetObject("ListBoxPresets.Visible")));
			this.ListBoxPresets.SelectedIndexChanged += new System.EventHandler(this.ListBoxPresets_SelectedIndexChanged);
			// 
			// GroupBoxAppType
			// 
			this.GroupBoxAppType.AccessibleDescription = resources.GetString("GroupBoxAppType.AccessibleDescription");
			this.GroupBoxAppType.AccessibleName = resources.GetString("GroupBoxAppType.AccessibleName");
			this.GroupBoxAppType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxAppType.Anchor")));
			this.GroupBoxAppType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxAppType.BackgroundImage")));
			this.GroupBoxAppType.Controls.Add(this.RadioButtonGames);
			this.GroupBoxAppType.Controls.Add(this.RadioButtonApplications);
			this.GroupBoxAppType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxAppType.Dock")));
			this.GroupBoxAppType.Enabled = ((bool)(resources.GetObject("GroupBoxAppType.Enabled")));
			this.GroupBoxAppType.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxAppType.Font")));
			this.GroupBoxAppType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxAppType.ImeMode")));
			this.GroupBoxAppType.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxAppType.Location")));
			this.GroupBoxAppType.Name = "GroupBoxAppType";
			this.GroupBoxAppType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxAppType.RightToLeft")));
			this.GroupBoxAppType.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxAppType.Size")));
			this.GroupBoxAppType.TabIndex = ((int)(resources.GetObject("GroupBoxAppType.TabIndex")));
			this.GroupBoxAppType.TabStop = false;
			this.GroupBoxAppType.Text = resources.GetString("GroupBoxAppType.Text");
			this.GroupBoxAppType.Visible = ((bool)(resources.GetObject("GroupBoxAppType.Visible")));
			// 
			// RadioButtonGames
			// 
			this.RadioButtonGames.AccessibleDescription = resources.GetString("RadioButtonGames.AccessibleDescription");
			this.RadioButtonGames.AccessibleName = resources.GetString("RadioButtonGames.AccessibleName");
			this.RadioButtonGames.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonGames.Anchor")));
			this.RadioButtonGames.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonGames.Appearance")));
			this.RadioButtonGames.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonGames.BackgroundImage")));
			this.RadioButtonGames.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonGames.CheckAlign")));
			this.RadioButtonGames.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonGames.Dock")));
			this.RadioButtonGames.Enabled = ((bool)(resources.GetObject("RadioButtonGames.Enabled")));
			this.RadioButtonGames.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonGames.FlatStyle")));
			this.RadioButtonGames.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonGames.Font")));
			this.RadioButtonGames.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonGames.Image")));
			this.RadioButtonGames.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonGames.ImageAlign")));
			this.RadioButtonGames.ImageIndex = ((int)(resources.GetObject("RadioButtonGames.ImageIndex")));
			this.RadioButtonGames.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonGames.ImeMode")));
			this.RadioButtonGames.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonGames.Location")));
			this.RadioButtonGames.Name = "RadioButtonGames";
			this.RadioButtonGames.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonGames.RightToLeft")));
			this.RadioButtonGames.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonGames.Size")));
			this.RadioButtonGames.TabIndex = ((int)(resources.GetObject("RadioButtonGames.TabIndex")));
			this.RadioButtonGames.Text = resources.GetString("RadioButtonGames.Text");
			this.RadioButtonGames.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonGames.TextAlign")));
			this.RadioButtonGames.Visible = ((bool)(resources.GetObject("RadioButtonGames.Visible")));
			this.RadioButtonGames.CheckedChanged += new System.EventHandler(this.ApplicationTypeChanged);
			// 
			// RadioButtonApplications
			// 
			this.RadioButtonApplications.AccessibleDescription = resources.GetString("RadioButtonApplications.AccessibleDescription");
			this.RadioButtonApplications.AccessibleName = resources.GetString("RadioButtonApplications.AccessibleName");
			this.RadioButtonApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonApplications.Anchor")));
			this.RadioButtonApplications.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonApplications.Appearance")));
			this.RadioButtonApplications.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonApplications.BackgroundImage")));
			this.RadioButtonApplications.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonApplications.CheckAlign")));
			this.RadioButtonApplications.Checked = true;
			this.RadioButtonApplications.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonApplications.Dock")));
			this.RadioButtonApplications.Enabled = ((bool)(resources.GetObject("RadioButtonApplications.Enabled")));
			this.RadioButtonApplications.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonApplications.FlatStyle")));
			this.RadioButtonApplications.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonApplications.Font")));
			this.RadioButtonApplications.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonApplications.Image")));
			this.RadioButtonApplications.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonApplications.ImageAlign")));
			this.RadioButtonApplications.ImageIndex = ((int)(resources.GetObject("RadioButtonApplications.ImageIndex")));
			this.RadioButtonApplications.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonApplications.ImeMode")));
			this.RadioButtonApplications.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonApplications.Location")));
			this.RadioButtonApplications.Name = "RadioButtonApplications";
			this.RadioButtonApplications.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonApplications.RightToLeft")));
			this.RadioButtonApplications.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonApplications.Size")));
			this.RadioButtonApplications.TabIndex = ((int)(resources.GetObject("RadioButtonApplications.TabIndex")));
			this.RadioButtonApplications.TabStop = true;
			this.RadioButtonApplications.Text = resources.GetString("RadioButtonApplications.Text");
			this.RadioButtonApplications.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonApplications.TextAlign")));
			this.RadioButtonApplications.Visible = ((bool)(resources.GetObject("RadioButtonApplications.Visible")));
			this.RadioButtonApplications.CheckedChanged += new System.EventHandler(this.ApplicationTypeChanged);
			// 
			// PanelPreset
			// 
			this.PanelPreset.AccessibleDescription = resources.GetString("PanelPreset.AccessibleDescription");
			this.PanelPreset.AccessibleName = resources.GetString("PanelPreset.AccessibleName");
			this.PanelPreset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelPreset.Anchor")));
			this.PanelPreset.AutoScroll = ((bool)(resources.GetObject("PanelPreset.AutoScroll")));
			this.PanelPreset.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelPreset.AutoScrollMargin")));
			this.PanelPreset.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelPreset.AutoScrollMinSize")));
			this.PanelPreset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelPreset.BackgroundImage")));
			this.PanelPreset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelPreset.Controls.Add(this.ListBoxPresets);
			this.PanelPreset.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelPreset.Dock")));
			this.PanelPreset.Enabled = ((bool)(resources.GetObject("PanelPreset.Enabled")));
			this.PanelPreset.Font = ((System.Drawing.Font)(resources.GetObject("PanelPreset.Font")));
			this.PanelPreset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelPreset.ImeMode")));
			this.PanelPreset.Location = ((System.Drawing.Point)(resources.GetObject("PanelPreset.Location")));
			this.PanelPreset.Name = "PanelPreset";
			this.PanelPreset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelPreset.RightToLeft")));
			this.PanelPreset.Size = ((System.Drawing.Size)(resources.GetObject("PanelPreset.Size")));
			this.PanelPreset.TabIndex = ((int)(resources.GetObject("PanelPreset.TabIndex")));
			this.PanelPreset.Text = resources.GetString("PanelPreset.Text");
			this.PanelPreset.Visible = ((bool)(resources.GetObject("PanelPreset.Visible")));
			// 
			// PanelAppHintsPresets
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.PanelPreset);
			this.Controls.Add(this.GroupBoxAppType);
			this.Controls.Add(this.RichTextBoxSummary);
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ImageLinkOK);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelAppHintsPresets";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.VisibleChanged += new System.EventHandler(this.PanelAppHints_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelAppHints_Load);
			this.GroupBoxAppType.ResumeLayout(false);
			this.PanelPreset.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        #region IPowerDeskPage interface Implementation
		/// <summary>
		/// Validate also formats this title into its failure details.
		/// </summary>
		string IPowerDeskPage.TitleText{get{return StaticManagers.StringManager.GetString("PanelTitle.AppHints");}}
		/// <summary>
		/// Reads the image from the assembly on first request and returns the cached instance
		/// afterwards.
		/// </summary>
		Image IPowerDeskPage.DefaultImage{get{ if(mDefaultImage==null){mDefaultImage=SolvitraResourceReader.ReadImage(System.Reflection.Assembly.GetExecutingAssembly(),"AppHints.png");}return mDefaultImage;}}
		string IPowerDeskPage.DefaultDescriptionText{get{return StaticManagers.StringManager.GetString("PanelAppHints.Description.Default");}}
		/// <summary>
		/// The page subscribes to no outside events, so both hooks do nothing.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible(){}
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible(){}
		#endregion
		#region IPageDeviceSpecific Implementation
		object IPageDeviceSpecific.InitialDevice
		{
			get{return mAdapter;}
			set
			{
				IAdapter adapter = value as IAdapter;
				// An incompatible adapter throws before the assignment, so mAdapter keeps its
				// previous value.
				if(!PowerDeskCompatibleAdapter.IsCompatible(adapter))
				{
					throw new System.ArgumentException("The type of the device is not compatible with the type intended","InitialDevice");
				}
				// Only an adapter that passed IsCompatible reaches this wrapping step.
				this.mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
			}
		}

		/// <summary>
		/// The page keeps no device-dependent display, so there is nothing to refresh.
		/// </summary>
		void IPageDeviceSpecific.Refresh(){}
		/// <summary>
		/// Fails only when the adapter reports itself invalid. InitialDevice must be set first,
		/// because a null mAdapter makes the Valid check throw. Both flags are cleared together, so
		/// a failure message holds the page-title template line followed by the device-invalid
		/// line.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// Both flags start true and are cleared together when the adapter is invalid.
			bool ret = true;
			bool validationSucceedFl = true;

			details	 = "";

			//check if the PowerDeskAdapter is valid (not fail)
			if(!((IAdapter)mAdapter).Valid)
			{
				ret = validationSucceedFl =false;
			}

			//set the details
			if(!ret)
			{
				// The page title fills the template's placeholder.
				string strErrorTemplate = 	StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format(strErrorTemplate,((IPowerDeskPage)this).TitleText);
			}

			if(!validationSucceedFl)
			{
				// The device message goes on its own line after the formatted template.
				details +="\r\n" +StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}
			return ret;
		}
		#endregion
		private void PanelAppHints_Load(object sender, System.EventArgs e)
		{
			// Registers a description string for each control with the form's shared description
			// manager.
			FormControlPanel form = (FormControlPanel)this.TopLevelControl;
			// The manager belongs to the form and is shared with other pages. This page only adds
			// entries to it.
			mDescManager = form.ControlDescriptionManager;

			string descGame 			= StaticManagers.StringManager.GetString("PanelPresets.Description.Game");
			string descApplication 		= StaticManagers.StringManager.GetString("PanelPresets.Description.Application");
			string descOk				= StaticManagers.StringManager.GetString("PanelPresets.Description.Ok");
			string descCancel 			= StaticManagers.StringManager.GetString("PanelPresets.Description.Cancel");
			string descApplicationList 	= StaticManagers.StringManager.GetString("PanelPresets.Description.ApplicationList");
			string descSummary			= StaticManagers.StringManager.GetString("PanelPresets.Description.Summary");

			mDescManager.AddControl(RadioButtonGames,descGame);
			mDescManager.AddControl(RadioButtonApplications,descApplication);
			mDescManager.AddControl(ListBoxPresets,descApplicationList);
			mDescManager.AddControl(ImageLinkOK,descOk);
			mDescManager.AddControl(ImageLinkCancel,descCancel);
			mDescManager.AddControl(RichTextBoxSummary,descSummary);
		}
		/// <summary>
		/// OK and Cancel share this step. Going back is left to the form instead of hiding this
		/// control.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel form = (FormControlPanel)this.TopLevelControl;
			form.ShowPreviousSubPanel();
		}
		/// <summary>
		/// The event fires on both show and hide, and only the show path does work. The list is
		/// rebuilt on every show, so an earlier selection is not kept.
		/// </summary>
		private void PanelAppHints_VisibleChanged(object sender, System.EventArgs e)
		{
			if(Visible)
			{
				if(mDB==null)
				{
					string text 	= StaticManagers.StringManager.GetString("Error.PresetsNotFound");
					string caption 	= StaticManagers.StringManager.GetString("Error.Error");
					MessageBoxEx.ShowOwned(this,text,caption,MessageBoxExButtons.OK,MessageBoxIcon.Error);
					// OK and both type choices stay disabled, so no handler that reads mDB can run
					// for a missing database.
					ImageLinkOK.Enabled = RadioButtonApplications.Enabled = RadioButtonGames.Enabled = false;
				}
				else
				{
					UpdateListOfPresets();
				}
			}
		}
		/// <summary>
		/// Leaves mSettingsToModify untouched.
		/// </summary>
		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			ClosePanel();
		}
		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// Relies on a selected name, which UpdateListOfPresets sets to the first entry and
			// disables OK when there is none.
			ApplicationSettings settingsModifed = mDB.GetApplication((string)ListBoxPresets.SelectedItem);
			// The preset's values are applied to the caller's object, and the caller sees the
			// change through its own reference.
			mSettingsToModify.Update(settingsModifed);
			ClosePanel();
		}
		private void UpdateListOfPresets()
		{
			// Any state other than Applications checked, including Games checked, maps to Game.
			ApplicationType appType;
			if(RadioButtonApplications.Checked == true)
			{
				appType = ApplicationType.Application;
			}
			else
			{
				appType = ApplicationType.Game;
			}

			// Clears and refills the list on every call. Each name is filtered by fetching its
			// full settings from mDB and comparing ApplicationType.
			ListBoxPresets.Items.Clear();
			// Returns every preset name, of both types. The type filter below is applied per name.
			string[] applications = mDB.GetApplicationsName();

			foreach(string app in applications)
			{
				// Each name costs one full settings lookup. For example, 40 presets mean 40
				// GetApplication calls per rebuild.
				if(mDB.GetApplication(app).ApplicationType == appType)
				{
					ListBoxPresets.Items.Add(app);
				}
			}
			// Because the list is Sorted, index 0 is the alphabetically first matching preset.
			// Setting it raises SelectedIndexChanged, which already updates the summary, and the
			// next line updates it again. If no preset matches the type, the list is empty, the
			// summary is cleared and OK is disabled.
			if(ListBoxPresets.Items.Count > 0)
			{
				ListBoxPresets.SelectedIndex = 0;
				UpdateSummary();
			}
			else
			{
				RichTextBoxSummary.Clear();
			}
			ImageLinkOK.Enabled = ListBoxPresets.Items.Count > 0;
		}
		/// <summary>
		/// Setting Rtf replaces the whole summary with the selected preset's RTF text.
		/// </summary>
		private void UpdateSummary()
		{
			ApplicationSettings app = mDB.GetApplication((string)ListBoxPresets.SelectedItem);
			RichTextBoxSummary.Rtf = app.Rtf;
		}

		/// <summary>
		/// Both radio buttons share this handler. Switching type raises CheckedChanged on the
		/// button being unchecked and on the one being checked, so the list is rebuilt twice.
		/// </summary>
		private void ApplicationTypeChanged(object sender, System.EventArgs e)
		{
			UpdateListOfPresets();
		}
		/// <summary>
		/// Fires both for user clicks and for the SelectedIndex assignment in UpdateListOfPresets.
		/// </summary>
		private void ListBoxPresets_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateSummary();
		}
		/// <summary>
		/// Reassigning the same RTF text makes the control lay it out again at the new size.
		/// </summary>
		private void RichTextBoxSummary_SizeChanged(object sender, System.EventArgs e)
		{
			//Force the summary text to lay itself out again.
			RichTextBoxSummary.Rtf = RichTextBoxSummary.Rtf;
		}

	}
}
