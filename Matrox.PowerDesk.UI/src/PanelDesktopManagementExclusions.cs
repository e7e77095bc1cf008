/*
 * Shows the current user's program exclusions for window-management features and lets the user
 * add, modify or remove them. Each time the page becomes visible, it reloads the current user's
 * list from the exclusion tool behind the HookManager property. It then rebuilds the list view
 * with one icon per program and selects the first entry. Selecting an entry fills a bulleted
 * description and enables Modify and Remove. Add and Modify open a separate edit sub-panel in the
 * top-level control panel. Remove deletes the entry, saves the list to the registry, and selects a
 * neighbouring entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Hooks;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// A page hosted by FormControlPanel, which it reaches through TopLevelControl. HookManager
	/// must be assigned before the page is shown, because the visibility handler and Remove both
	/// use it.
	/// </summary>
	public class PanelDesktopManagementExclusions : UserControl, IPowerDeskPage {

		#region IPowerDeskPage implementation
		string IPowerDeskPage.TitleText
		{
			get {
				// Title text comes from the shared string table, so the page has no hard-coded
				// caption.
				return StaticManagers.StringManager.GetString( "PanelTitle.DesktopManagement.Exclusions" );
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get {
				// The image is read once and kept, so later requests return the same Image
				// instance.
				if ( mDefaultImage == null ){
					mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(System.Reflection.Assembly.GetExecutingAssembly(), "Desktop Management.png");
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get{
				return StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.Default" );
			}
		}

		/// <summary>
		/// The page subscribes to no external events, so both visibility hooks are empty.
		/// </summary>
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible() {
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible() {
		}

		#endregion

		/// <summary>
		/// True while UpdateControlValues rebuilds the list. The SelectedIndexChanged handler skips
		/// its own refresh during that time, because UpdateControlValues refreshes the description
		/// and buttons itself once the list is complete.
		/// </summary>
		private bool mInternalUpdate = false;

		private Label LabelExcludedPrograms;
		private Label LabelDescription;
		private RichTextBox RichTextBoxDescription;
		private ListView ListViewExcludedPrograms;
		private ColumnHeader ColumnHeader;
		private SolleNix.ImageLink ImageLinkAdd;
		private SolleNix.ImageLink ImageLinkRemove;
		private SolleNix.ImageLink ImageLinkModify;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Drawing.Image	mDefaultImage	= null;

		/// <summary>
		/// Taken from the host control panel on Load. It maps each control to the help text shown
		/// for it.
		/// </summary>
		private ControlDescriptionManager	mDescManager = null;
		private SolleNix.ImageLink ImageLinkBack;
		/// <summary>
		/// Backing field for HookManager. Its exclusion tool holds the current user's list, and
		/// every read, removal and save goes through it.
		/// </summary>
		private Matrox.PowerDesk.Hooks.HookMgr mHookMgr = null;


		/// <summary>
		/// Localized headings and feature names used by UpdateDescription. They stay null until
		/// Load has run.
		/// </summary>
		private string	mDescriptionName = null;
		private string	mDescriptionPath = null;
		private string	mDescriptionExcludedFrom = null;
		private string	mDescriptionExcludeAll = null;
		private string	mDescriptionCenterPopup = null;
		private string	mDescriptionMaxView = null;
		private string	mDescriptionOpenAppOnDisplay = null;
		private string mDescriptionRollUpWindow = null;
		private string mDescriptionSaveRestoreWndPos = null;
		private string mDescriptionSnapToBorder = null;
		private string mDescriptionPreventMenuSpanning = null;
		private string mDescriptionPreventTooltipSpanning = null;
		public PanelDesktopManagementExclusions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Replaces the font loaded from resources in InitializeComponent. It must come after
			// that call, or the resource value would overwrite it.
			this.RichTextBoxDescription.Font = new Font( "Microsoft Sans Serif", 9.75F );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// This method is required for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelDesktopManagementExclusions));
			this.LabelExcludedPrograms = new System.Windows.Forms.Label();
			this.LabelDescription = new System.Windows.Forms.Label();
			this.RichTextBoxDescription = new System.Windows.Forms.RichTextBox();
			this.ListViewExcludedPrograms = new System.Windows.Forms.ListView();
			this.ColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ImageLinkAdd = new SolleNix.ImageLink();
			this.ImageLinkRemove = new SolleNix.ImageLink();
			this.ImageLinkModify = new SolleNix.ImageLink();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// LabelExcludedPrograms
			// 
			this.LabelExcludedPrograms.AccessibleDescription = ((string)(resources.GetObject("LabelExcludedPrograms.AccessibleDescription")));
			this.LabelExcludedPrograms.AccessibleName = ((string)(resources.GetObject("LabelExcludedPrograms.AccessibleName")));
			this.LabelExcludedPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelExcludedPrograms.Anchor")));
			this.LabelExcludedPrograms.AutoSize = ((bool)(resources.GetObject("LabelExcludedPrograms.AutoSize")));
			this.LabelExcludedPrograms.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelExcludedPrograms.Dock")));
			this.LabelExcludedPrograms.Enabled = ((bool)(resources.GetObject("LabelExcludedPrograms.Enabled")));
			this.LabelExcludedPrograms.Font = ((System.Drawing.Font)(resources.GetObject("LabelExcludedPrograms.Font")));
			this.LabelExcludedPrograms.Image = ((System.Drawing.Image)(resources.GetObject("LabelExcludedPrograms.Image")));
			this.LabelExcludedPrograms.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelExcludedPrograms.ImageAlign")));
			this.LabelExcludedPrograms.ImageIndex = ((int)(resources.GetObject("LabelExcludedPrograms.ImageIndex")));
			this.LabelExcludedPrograms.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelExcludedPrograms.ImeMode")));
			this.LabelExcludedPrograms.Location = ((System.Drawing.Point)(resources.GetObject("LabelExcludedPrograms.Location")));
			this.LabelExcludedPrograms.Name = "LabelExcludedPrograms";
			this.LabelExcludedPrograms.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelExcludedPrograms.RightToLeft")));
			this.LabelExcludedPrograms.Size = ((System.Drawing.Size)(resources.GetObject("LabelExcludedPrograms.Size")));
			this.LabelExcludedPrograms.TabIndex = ((int)(resources.GetObject("LabelExcludedPrograms.TabIndex")));
			this.LabelExcludedPrograms.Text = resources.GetString("LabelExcludedPrograms.Text");
			this.LabelExcludedPrograms.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelExcludedPrograms.TextAlign")));
			this.LabelExcludedPrograms.Visible = ((bool)(resources.GetObject("LabelExcludedPrograms.Visible")));
			// 
			// LabelDescription
			// 
			this.LabelDescription.AccessibleDescription = ((string)(resources.GetObject("LabelDescription.AccessibleDescription")));
			this.LabelDescription.AccessibleName = ((string)(resources.GetObject("LabelDescription.AccessibleName")));
			this.LabelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDescription.Anchor")));
			this.LabelDescription.AutoSize = ((bool)(resources.GetObject("LabelDescription.AutoSize")));
			this.LabelDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDescription.Dock")));
			this.LabelDescription.Enabled = ((bool)(resources.GetObject("LabelDescription.Enabled")));
			this.LabelDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelDescription.Font")));
			this.LabelDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelDescription.Image")));
			this.LabelDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.ImageAlign")));
			this.LabelDescription.ImageIndex = ((int)(resources.GetObject("LabelDescription.ImageIndex")));
			this.LabelDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDescription.ImeMode")));
			this.LabelDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelDescription.Location")));
			this.LabelDescription.Name = "LabelDescription";
			this.LabelDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDescription.RightToLeft")));
			this.LabelDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelDescription.Size")));
			this.LabelDescription.TabIndex = ((int)(resources.GetObject("LabelDescription.TabIndex")));
			this.LabelDescription.Text = resources.GetString("LabelDescription.Text");
			this.LabelDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.TextAlign")));
			this.LabelDescription.Visible = ((bool)(resources.GetObject("LabelDescription.Visible")));
			// 
			// RichTextBoxDescription
			// 
			this.RichTextBoxDescription.AccessibleDescription = ((string)(resources.GetObject("RichTextBoxDescription.AccessibleDescription")));
			this.RichTextBoxDescription.AccessibleName = ((string)(resources.GetObject("RichTextBoxDescription.AccessibleName")));
			this.RichTextBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RichTextBoxDescription.Anchor")));
			this.RichTextBoxDescription.AutoSize = ((bool)(resources.GetObject("RichTextBoxDescription.AutoSize")));
			this.RichTextBoxDescription.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.RichTextBoxDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RichTextBoxDescription.BackgroundImage")));
			this.RichTextBoxDescription.BulletIndent = ((int)(resources.GetObject("RichTextBoxDescription.BulletIndent")));
			this.RichTextBoxDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RichTextBoxDescription.Dock")));
			this.RichTextBoxDescription.Enabled = ((bool)(resources.GetObject("RichTextBoxDescription.Enabled")));
			this.RichTextBoxDescription.Font = ((System.Drawing.Font)(resources.GetObject("RichTextBoxDescription.Font")));
			this.RichTextBoxDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RichTextBoxDescription.ImeMode")));
			this.RichTextBoxDescription.Location = ((System.Drawing.Point)(resources.GetObject("RichTextBoxDescription.Location")));
			this.RichTextBoxDescription.MaxLength = ((int)(resources.GetObject("RichTextBoxDescription.MaxLength")));
			this.RichTextBoxDescription.Multiline = ((bool)(resources.GetObject("RichTextBoxDescription.Multiline")));
			this.RichTextBoxDescription.Name = "RichTextBoxDescription";
			this.RichTextBoxDescription.ReadOnly = true;
			this.RichTextBoxDescription.RightMargin = ((int)(resources.GetObject("RichTextBoxDescription.RightMargin")));
			this.RichTextBoxDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RichTextBoxDescription.RightToLeft")));
			this.RichTextBoxDescription.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("RichTextBoxDescription.ScrollBars")));
			this.RichTextBoxDescription.Size = ((System.Drawing.Size)(resources.GetObject("RichTextBoxDescription.Size")));
			this.RichTextBoxDescription.TabIndex = ((int)(resources.GetObject("RichTextBoxDescription.TabIndex")));
			this.RichTextBoxDescription.Text = resources.GetString("RichTextBoxDescription.Text");
			this.RichTextBoxDescription.Visible = ((bool)(resources.GetObject("RichTextBoxDescription.Visible")));
			this.RichTextBoxDescription.WordWrap = ((bool)(resources.GetObject("RichTextBoxDescription.WordWrap")));
			this.RichTextBoxDescription.ZoomFactor = ((System.Single)(resources.GetObject("RichTextBoxDescription.ZoomFactor")));
			this.RichTextBoxDescription.SizeChanged += new System.EventHandler(this.RichTextBoxDescription_SizeChanged);
			// 
			// ListViewExcludedPrograms
			// 
			this.ListViewExcludedPrograms.AccessibleDescription = ((string)(resources.GetObject("ListViewExcludedPrograms.AccessibleDescription")));
			this.ListViewExcludedPrograms.AccessibleName = ((string)(resources.GetObject("ListViewExcludedPrograms.AccessibleName")));
			this.ListViewExcludedPrograms.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("ListViewExcludedPrograms.Alignment")));
			this.ListViewExcludedPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListViewExcludedPrograms.Anchor")));
			this.ListViewExcludedPrograms.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.ListViewExcludedPrograms.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListViewExcludedPrograms.BackgroundImage")));
			this.ListViewExcludedPrograms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									   this.ColumnHeader});
			this.ListViewExcludedPrograms.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListViewExcludedPrograms.Dock")));
			this.ListViewExcludedPrograms.Enabled = ((bool)(resources.GetObject("ListViewExcludedPrograms.Enabled")));
			this.ListViewExcludedPrograms.Font = ((System.Drawing.Font)(resources.GetObject("ListViewExcludedPrograms.Font")));
			this.ListViewExcludedPrograms.HideSelection = false;
			this.ListViewExcludedPrograms.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListViewExcludedPrograms.ImeMode")));
			this.ListViewExcludedPrograms.LabelWrap = ((bool)(resources.GetObject("ListViewExcludedPrograms.LabelWrap")));
			this.ListViewExcludedPrograms.Location = ((System.Drawing.Point)(resources.GetObject("ListViewExcludedPrograms.Location")));
			this.ListViewExcludedPrograms.MultiSelect = false;
			this.ListViewExcludedPrograms.Name = "ListViewExcludedPrograms";
			this.ListViewExcludedPrograms.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListViewExcludedPrograms.RightToLeft")));
			this.ListViewExcludedPrograms.Size = ((System.Drawing.Size)(resources.GetObject("ListViewExcludedPrograms.Size")));
			this.ListViewExcludedPrograms.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ListViewExcludedPrograms.TabIndex = ((int)(resources.GetObject("ListViewExcludedPrograms.TabIndex")));
			this.ListViewExcludedPrograms.Text = resources.GetString("ListViewExcludedPrograms.Text");
			this.ListViewExcludedPrograms.View = System.Windows.Forms.View.Details;
			this.ListViewExcludedPrograms.Visible = ((bool)(resources.GetObject("ListViewExcludedPrograms.Visible")));
			this.ListViewExcludedPrograms.SelectedIndexChanged += new System.EventHandler(this.ListViewExcludedPrograms_SelectedIndexChanged);
			// 
			// ColumnHeader
			// 
			this.ColumnHeader.Text = resources.GetString("ColumnHeader.Text");
			this.ColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ColumnHeader.TextAlign")));
			this.ColumnHeader.Width = ((int)(resources.GetObject("ColumnHeader.Width")));
			// 
			// ImageLinkAdd
			// 
			this.ImageLinkAdd.AccessibleDescription = ((string)(resources.GetObject("ImageLinkAdd.AccessibleDescription")));
			this.ImageLinkAdd.AccessibleName = ((string)(resources.GetObject("ImageLinkAdd.AccessibleName")));
			this.ImageLinkAdd.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkAdd.Anchor")));
			this.ImageLinkAdd.AutoScroll = ((bool)(resources.GetObject("ImageLinkAdd.AutoScroll")));
			this.ImageLinkAdd.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkAdd.AutoScrollMargin")));
			this.ImageLinkAdd.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkAdd.AutoScrollMinSize")));
			this.ImageLinkAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkAdd.BackgroundImage")));
			this.ImageLinkAdd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkAdd.Dock")));
			this.ImageLinkAdd.Enabled = ((bool)(resources.GetObject("ImageLinkAdd.Enabled")));
			this.ImageLinkAdd.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkAdd.Font")));
			this.ImageLinkAdd.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkAdd.HoveringImage")));
			this.ImageLinkAdd.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdd.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkAdd.Image")));
			this.ImageLinkAdd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkAdd.ImeMode")));
			this.ImageLinkAdd.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdd.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkAdd.Location")));
			this.ImageLinkAdd.Name = "ImageLinkAdd";
			this.ImageLinkAdd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkAdd.RightToLeft")));
			this.ImageLinkAdd.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkAdd.Size")));
			this.ImageLinkAdd.TabIndex = ((int)(resources.GetObject("ImageLinkAdd.TabIndex")));
			this.ImageLinkAdd.Text = resources.GetString("ImageLinkAdd.Text");
			this.ImageLinkAdd.Visible = ((bool)(resources.GetObject("ImageLinkAdd.Visible")));
			this.ImageLinkAdd.Click += new System.EventHandler(this.ImageLinkAdd_Click);
			// 
			// ImageLinkRemove
			// 
			this.ImageLinkRemove.AccessibleDescription = ((string)(resources.GetObject("ImageLinkRemove.AccessibleDescription")));
			this.ImageLinkRemove.AccessibleName = ((string)(resources.GetObject("ImageLinkRemove.AccessibleName")));
			this.ImageLinkRemove.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkRemove.Anchor")));
			this.ImageLinkRemove.AutoScroll = ((bool)(resources.GetObject("ImageLinkRemove.AutoScroll")));
			this.ImageLinkRemove.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkRemove.AutoScrollMargin")));
			this.ImageLinkRemove.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkRemove.AutoScrollMinSize")));
			this.ImageLinkRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkRemove.BackgroundImage")));
			this.ImageLinkRemove.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkRemove.Dock")));
			this.ImageLinkRemove.Enabled = ((bool)(resources.GetObject("ImageLinkRemove.Enabled")));
			this.ImageLinkRemove.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkRemove.Font")));
			this.ImageLinkRemove.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkRemove.HoveringImage")));
			this.ImageLinkRemove.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRemove.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkRemove.Image")));
			this.ImageLinkRemove.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkRemove.ImeMode")));
			this.ImageLinkRemove.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRemove.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkRemove.Location")));
			this.ImageLinkRemove.Name = "ImageLinkRemove";
			this.ImageLinkRemove.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkRemove.RightToLeft")));
			this.ImageLinkRemove.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkRemove.Size")));
			this.ImageLinkRemove.TabIndex = ((int)(resources.GetObject("ImageLinkRemove.TabIndex")));
			this.ImageLinkRemove.Text = resources.GetString("ImageLinkRemove.Text");
			this.ImageLinkRemove.Visible = ((bool)(resources.GetObject("ImageLinkRemove.Visible")));
			this.ImageLinkRemove.Click += new System.EventHandler(this.ImageLinkRemove_Click);
			// 
			// ImageLinkModify
			// 
			this.ImageLinkModify.AccessibleDescription = ((string)(resources.GetObject("ImageLinkModify.AccessibleDescription")));
			this.ImageLinkModify.AccessibleName = ((string)(resources.GetObject("ImageLinkModify.AccessibleName")));
			this.ImageLinkModify.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkModify.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkModify.Anchor")));
			this.ImageLinkModify.AutoScroll = ((bool)(resources.GetObject("ImageLinkModify.AutoScroll")));
			this.ImageLinkModify.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkModify.AutoScrollMargin")));
			this.ImageLinkModify.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkModify.AutoScrollMinSize")));
			this.ImageLinkModify.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkModify.BackgroundImage")));
			this.ImageLinkModify.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkModify.Dock")));
			this.ImageLinkModify.Enabled = ((bool)(resources.GetObject("ImageLinkModify.Enabled")));
			this.ImageLinkModify.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkModify.Font")));
			this.ImageLinkModify.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkModify.HoveringImage")));
			this.ImageLinkModify.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkModify.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkModify.Image")));
			this.ImageLinkModify.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkModify.ImeMode")));
			this.ImageLinkModify.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkModify.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkModify.Location")));
			this.ImageLinkModify.Name = "ImageLinkModify";
			this.ImageLinkModify.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkModify.RightToLeft")));
			this.ImageLinkModify.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkModify.Size")));
			this.ImageLinkModify.TabIndex = ((int)(resources.GetObject("ImageLinkModify.TabIndex")));
			this.ImageLinkModify.Text = resources.GetString("ImageLinkModify.Text");
			this.ImageLinkModify.Visible = ((bool)(resources.GetObject("ImageLinkModify.Visible")));
			this.ImageLinkModify.Click += new System.EventHandler(this.ImageLinkModify_Click);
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
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.Image")));
			this.ImageLinkBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBack.ImeMode")));
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBack.Location")));
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBack.RightToLeft")));
			this.ImageLinkBack.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.Size")));
			this.ImageLinkBack.TabIndex = ((int)(resources.GetObject("ImageLinkBack.TabIndex")));
			this.ImageLinkBack.Text = resources.GetString("ImageLinkBack.Text");
			this.ImageLinkBack.Visible = ((bool)(resources.GetObject("ImageLinkBack.Visible")));
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// PanelDesktopManagementExclusions
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ImageLinkBack);
			this.Controls.Add(this.ImageLinkModify);
			this.Controls.Add(this.ImageLinkRemove);
			this.Controls.Add(this.ImageLinkAdd);
			this.Controls.Add(this.ListViewExcludedPrograms);
			this.Controls.Add(this.RichTextBoxDescription);
			this.Controls.Add(this.LabelDescription);
			this.Controls.Add(this.LabelExcludedPrograms);
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelDesktopManagementExclusions";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelDesktopManagementExclusions_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelDesktopManagementExclusions_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region UI Management
		
		/// <summary>
		/// Returns to the sub-panel shown before this one. The page itself is not disposed.
		/// </summary>
		private void ClosePanel() {
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			controlPanel.ShowPreviousSubPanel();
		}
		#endregion // UI Management

		#region Events
		/// <summary>
		/// Runs once, when the control is first loaded. Here it wires help texts to controls and
		/// caches the description strings.
		/// </summary>
		private void PanelDesktopManagementExclusions_Load(object sender, System.EventArgs e) {
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			
			// The page assumes its top-level control is a FormControlPanel. The cast throws if it
			// is hosted anywhere else.
			mDescManager = controlPanel.ControlDescriptionManager;
			
			string sGeneralTemplateTitle = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.LabelExcludedPrograms" );
			string sGeneralTemplateDescription = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.ProgramDescription" );
			string sMenuItemAddApplication = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.Add" );
			string sMenuItemRemoveApplication = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.Remove" );
			string sMenuItemModifyApplication = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.Modify" );
			string sMenuItemBack = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.Description.Back" );

			// The label and the list share one help text, as do the description label and box
			// below, so hovering either control of a pair shows the same description.
			mDescManager.AddControl( LabelExcludedPrograms, sGeneralTemplateTitle );
			mDescManager.AddControl( ListViewExcludedPrograms, sGeneralTemplateTitle );

			mDescManager.AddControl( LabelDescription, sGeneralTemplateDescription );
			mDescManager.AddControl( RichTextBoxDescription, sGeneralTemplateDescription );

			mDescManager.AddControl( ImageLinkAdd, sMenuItemAddApplication );
			mDescManager.AddControl( ImageLinkRemove, sMenuItemRemoveApplication );
			mDescManager.AddControl( ImageLinkModify, sMenuItemModifyApplication );
			mDescManager.AddControl( ImageLinkBack, sMenuItemBack );

			mDescriptionName = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.Name" );
			mDescriptionPath = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.Path" );
			mDescriptionExcludedFrom = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.ExcludedFrom" );
			mDescriptionExcludeAll = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.ExcludeAll" );
			mDescriptionCenterPopup = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.CenterPopup" );
			mDescriptionMaxView = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.MaxView" );
			mDescriptionOpenAppOnDisplay = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.OpenAppOnDisplay" );
			mDescriptionRollUpWindow = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.RollUpWindow" );
			mDescriptionSaveRestoreWndPos = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.SaveRestoreWndPos" );
			mDescriptionSnapToBorder = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.SnapToBorder" );
			mDescriptionPreventMenuSpanning = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.PreventMenuSpanning" );
			mDescriptionPreventTooltipSpanning = StaticManagers.StringManager.GetString( "PanelDesktopManagement.Exclusions.RTFDescription.PreventTooltipSpanning" );
		}

		/// <summary>
		/// Each time the page is shown, it reloads the exclusion list from the tool. Changes made
		/// in the edit sub-panel therefore appear when the user comes back.
		/// </summary>
		private void PanelDesktopManagementExclusions_VisibleChanged(object sender, System.EventArgs e) {
			if ( this.Visible ){
				HookManager.ExclusionManagerTool.UpdateCurrentUserList();

				this.UpdateControlValues();
				// The first item is selected only after UpdateControlValues has finished and
				// mInternalUpdate is false again. The resulting SelectedIndexChanged then fills
				// the description and enables the buttons.
				if ( this.ListViewExcludedPrograms.Items.Count > 0 ){
					this.ListViewExcludedPrograms.Items[0].Selected = true;
				}
			}
		}


		#endregion // Events

		#region Internal Methods
		/// <summary>
		/// Rebuilds the list, then the description and button states. The finally block clears the
		/// flag even if one step throws.
		/// </summary>
		private void UpdateControlValues() {
			try{
				this.mInternalUpdate = true;
				
				this.UpdateListView();
				this.UpdateDescription();
				this.UpdateModifyButton();
				this.UpdateRemoveButton();
			}
			finally{
				this.mInternalUpdate = false;
			}
		}

		/// <summary>
		/// Rebuilds every item from the tool's current-user array. With an empty array the list
		/// ends up empty, and the description is cleared by the next step.
		/// </summary>
		private void UpdateListView() {
			Matrox.PowerDesk.Hooks.ApplicationExclusionData [] coll = HookManager.ExclusionManagerTool.AppListCurrentUser;

			this.ListViewExcludedPrograms.BeginUpdate();

			this.ListViewExcludedPrograms.Items.Clear();

			ArrayList	itemArray = new ArrayList();

			// A new image list is built on each refresh, so image indexes always start at 0 and
			// line up with the items added below.
			ImageList oldImageList = this.ListViewExcludedPrograms.SmallImageList;
			this.ListViewExcludedPrograms.SmallImageList = new ImageList();
			if ( oldImageList != null ){
				oldImageList.Dispose();
			}
			
			foreach ( Matrox.PowerDesk.Hooks.ApplicationExclusionData item in coll )
			{
				ListViewItem	toAdd = new ListViewItem();
				toAdd.Text = item.mName;
				toAdd.Tag = item;

				// The icon is loaded from the program's path and appended to the image list. Its
				// index is then the last position, so each item keeps its own icon even after the
				// list sorts items by name.
				System.Drawing.Icon icon = Matrox.PowerDesk.UI.ExtractIconUtil.GetIcon( item.mPath, true /*coult fail*/ );
				this.ListViewExcludedPrograms.SmallImageList.Images.Add( icon );
				icon.Dispose();
				toAdd.ImageIndex = this.ListViewExcludedPrograms.SmallImageList.Images.Count - 1;
				
				itemArray.Add( toAdd );
			}
			// All items are added in one call, between BeginUpdate and EndUpdate, so the list is
			// redrawn once rather than once per item.
			this.ListViewExcludedPrograms.Items.AddRange( (ListViewItem [])itemArray.ToArray(typeof(ListViewItem)) );

			this.ListViewExcludedPrograms.EndUpdate();

			this.ListViewExcludedPrograms.Refresh();
		}

		/// <summary>
		/// Writes the selected exclusion into the rich text box: a name heading, then the bulleted
		/// name, a path heading, then the bulleted path. An "excluded from" section follows. With
		/// no selection, the box is only cleared.
		/// </summary>
		private void UpdateDescription() {
			if ( this.ListViewExcludedPrograms.SelectedItems.Count <= 0 ){
				this.RichTextBoxDescription.Clear();
				return;
			}

			// The Tag was set to the ApplicationExclusionData in UpdateListView. A null Tag breaks
			// that rule and raises an exception.
			ApplicationExclusionData data = (ApplicationExclusionData)this.ListViewExcludedPrograms.SelectedItems[0].Tag;
			if ( data == null ){
				throw new ApplicationException( "Selected item in list view doesn't contains valid data." );
			}
			
			this.RichTextBoxDescription.Clear();
			this.RichTextBoxDescription.BulletIndent = 20;

			this.RichTextBoxDescription.AppendText( this.mDescriptionName + "\n" );
			// SelectionBullet applies to text appended after it is set. Turning it on and off
			// around each value therefore bullets only the values, not the headings.
			this.RichTextBoxDescription.SelectionBullet = true;
			this.RichTextBoxDescription.AppendText( data.mName + "\n" );
			this.RichTextBoxDescription.SelectionBullet = false;
			this.RichTextBoxDescription.AppendText( "\n" + this.mDescriptionPath + "\n" );
			this.RichTextBoxDescription.SelectionBullet = true;
			this.RichTextBoxDescription.AppendText( data.mPath + "\n" );
			this.RichTextBoxDescription.SelectionBullet = false;

			this.RichTextBoxDescription.AppendText( "\n" + this.mDescriptionExcludedFrom + "\n" );
			this.RichTextBoxDescription.SelectionBullet = true;

			// Exclude-all replaces the per-feature lines. Otherwise, each feature whose flag is
			// false is listed as excluded. For example, if only mSnapToBorder and mMaxView are
			// false, two bulleted lines appear: snap to border, then max view.
			if ( data.mExcludeAll ){
				this.RichTextBoxDescription.AppendText( mDescriptionExcludeAll + "\n" );
			}else {
				if ( ! data.Features.mSnapToBorder ){
					this.RichTextBoxDescription.AppendText( mDescriptionSnapToBorder + "\n" );
				}
			
				if ( ! data.Features.mRollUpWindow ){
					this.RichTextBoxDescription.AppendText( mDescriptionRollUpWindow + "\n" );
				}
			
				if ( ! data.Features.mSaveRestoreWndPos ){
					this.RichTextBoxDescription.AppendText( mDescriptionSaveRestoreWndPos + "\n" );
				}
			
				if ( ! data.Features.mOpenAppOnDisplay ){
					this.RichTextBoxDescription.AppendText( mDescriptionOpenAppOnDisplay + "\n" );
				}
			
				if ( ! data.Features.mCenterPopup ){
					this.RichTextBoxDescription.AppendText( mDescriptionCenterPopup + "\n" );
				}
			
				if ( ! data.Features.mMaxView ){
					this.RichTextBoxDescription.AppendText( mDescriptionMaxView + "\n" );
				}

				if ( ! data.Features.mPreventMnuSpanning ){
					this.RichTextBoxDescription.AppendText( mDescriptionPreventMenuSpanning + "\n" );
				}

				if ( ! data.Features.mPreventToolTipSpanning ){
					this.RichTextBoxDescription.AppendText( mDescriptionPreventTooltipSpanning + "\n" );
				}
			}

			this.RichTextBoxDescription.SelectionBullet = false;
		}

		/// <summary>
		/// Modify and Remove need a selected item. With MultiSelect off, at most one item is
		/// selected.
		/// </summary>
		private void UpdateModifyButton() {
			this.ImageLinkModify.Enabled = this.ListViewExcludedPrograms.SelectedItems.Count != 0;
		}

		private void UpdateRemoveButton() {
			this.ImageLinkRemove.Enabled = this.ListViewExcludedPrograms.SelectedItems.Count != 0;
		}

		private void ImageLinkAdd_Click(object sender, System.EventArgs e) {
			this.ShowEditDialog( PanelDesktopManagementEditApplication.PanelMode.Create );
		}

		private void ImageLinkModify_Click(object sender, System.EventArgs e) {
			this.ShowEditDialog( PanelDesktopManagementEditApplication.PanelMode.Edit );
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e) {
			this.ClosePanel();
		}

		/// <summary>
		/// Create opens the edit panel with no item. Edit needs a selection and passes the panel a
		/// proxy built from the selected data, so a click with no selection does nothing.
		/// </summary>
		private void ShowEditDialog( PanelDesktopManagementEditApplication.PanelMode panelMode ) {
			if ( panelMode == PanelDesktopManagementEditApplication.PanelMode.Edit ){
				if ( this.ListViewExcludedPrograms.SelectedItems.Count == 0 ){
					return;
				}
			}
			
			FormControlPanel controlPanel = (FormControlPanel)this.TopLevelControl;
			// The sub-panel is added by type and then looked up again by type to get the instance
			// to configure. It is shown only after mode, hook manager and proxy have been set.
			controlPanel.AddPanel( typeof( PanelDesktopManagementEditApplication ) );
			
			PanelDesktopManagementEditApplication editPanel = (PanelDesktopManagementEditApplication)controlPanel.FindSubPanel( typeof( PanelDesktopManagementEditApplication ) );
			editPanel.HookManager = this.HookManager;
			
			editPanel.CurrentPanelMode = panelMode;
						
			if ( panelMode == PanelDesktopManagementEditApplication.PanelMode.Edit ){
				editPanel.ProxyItem = new ApplicationExclusionDataProxy( (ApplicationExclusionData)this.ListViewExcludedPrograms.SelectedItems[0].Tag );
			}
			controlPanel.ShowSubPanel( typeof( PanelDesktopManagementEditApplication ) );
		}

		private void ImageLinkRemove_Click(object sender, System.EventArgs e)
		{
			if(this.ListViewExcludedPrograms.Items.Count > 0){
				ListViewItem	item = this.ListViewExcludedPrograms.SelectedItems[0];
				int index = item.Index;

				// The entry is removed from the tool's list and saved right away, so a removal is
				// persisted with no separate apply step.
				HookManager.ExclusionManagerTool.RemoveFromCurrentUser((ApplicationExclusionData)item.Tag);

				HookManager.ExclusionManagerTool.SaveToRegistryCurrentUserList();
			
				this.UpdateControlValues();

				// Keeps the selection at the same position, moved up if it passed the end. For
				// example, removing the item at index 2 of three leaves two items, so index 1 is
				// selected. If the list is now empty, nothing is selected.
				if ( this.ListViewExcludedPrograms.Items.Count > 0 ){
					if ( index >= this.ListViewExcludedPrograms.Items.Count ){
						index = this.ListViewExcludedPrograms.Items.Count - 1;
					}

					this.ListViewExcludedPrograms.Items[ index ].Selected = true;
				}
			}
		}

		private void ListViewExcludedPrograms_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Updates caused by the user's selection go through here. Selection changes made while
			// UpdateControlValues is rebuilding the list are ignored.
			if ( ! this.mInternalUpdate ){
				this.UpdateDescription();
				this.UpdateModifyButton();
				this.UpdateRemoveButton();
			}
			
		}

		#endregion // Internal methods


		private void RichTextBoxDescription_SizeChanged(object sender, System.EventArgs e) {
			this.RichTextBoxDescription.Rtf = this.RichTextBoxDescription.Rtf;
		}

		private void RichTextBoxDescription_StyleChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Set by the code that creates this page. ShowEditDialog passes it to the edit sub-panel,
		/// so both pages work on the same exclusion tool.
		/// </summary>
		public Matrox.PowerDesk.Hooks.HookMgr HookManager {
			get{ return mHookMgr; }
			set{ mHookMgr = value; }
		}
	}
}
