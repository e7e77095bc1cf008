/*
 * Presents switches for window-management features and keeps each control in step with the feature
 * objects of a hook manager plug-in that is looked up at run time. Each time the page becomes
 * visible or the display layout changes, UpdateControlValues reloads the stored settings and
 * copies them into the controls. It raises mInternalUpdate while doing so, so the change handlers
 * do not write those values straight back. At other times each handler copies its control's state
 * into the matching feature and saves that one feature to the registry at once. Options that need
 * several monitors are disabled on single-monitor setups, and monitor choices come from a modal
 * selection dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.Win32Wrapper;
using Matrox.PowerDesk.Cursors;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Hooks;
using Matrox.PowerDesk.Hooks.CenterDialog;
using Matrox.PowerDesk.Hooks.MaxView;
using Matrox.PowerDesk.ResourceManagement;
using Matrox.PowerDesk.UI.Plugins;
using Microsoft.Win32;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Plugins;
using Matrox.ResourceManagement;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Lives inside the control panel form that is its top-level control. Load, ClosePanel and the
	/// Advanced link all cast TopLevelControl to FormControlPanel, so the page only works when
	/// hosted there.
	/// </summary>
	class PanelDesktopManagement : System.Windows.Forms.UserControl, IPowerDeskPage
	{
		private SolleNix.ImageLink ImageLinkBack;
		private System.Windows.Forms.Panel PanelMainContainer;
		private System.Windows.Forms.Panel PanelMaxView;
		private System.Windows.Forms.ComboBox ComboBoxMaxView;
		private System.Windows.Forms.CheckBox CheckBoxMaxView;
		private System.Windows.Forms.Panel PanelMaxToDesktop;
		private System.Windows.Forms.CheckBox CheckBoxMaxToDesktop;
		private System.Windows.Forms.Panel PanelCenterPopup;
		private System.Windows.Forms.ComboBox ComboBoxCenterPopup;
		private System.Windows.Forms.CheckBox CheckBoxCenterPopup;
		private System.Windows.Forms.Panel PanelOpenProgInMon;
		private System.Windows.Forms.CheckBox CheckBoxOpenProgInMon;
		private System.Windows.Forms.Panel PanelSaveAppPos;
		private System.Windows.Forms.CheckBox CheckBoxSaveAppPos;
		private System.Windows.Forms.Panel PanelSnapToMonEdge;
		private System.Windows.Forms.CheckBox CheckBoxSnapToMonEdge;
		private System.Windows.Forms.CheckBox CheckBoxRollupWnd;
		private System.Windows.Forms.Panel PanelRollup;
		private SolleNix.ImageLink ImageLinkDisplayProperties;
		private System.Windows.Forms.Label Treshold;
		private System.Windows.Forms.NumericUpDown NumericUpDownTreshold;
		private System.Windows.Forms.LinkLabel LinkLabelOpenProgInMon;
		private SolleNix.ImageLink ImageLinkMultiDesk;
		private System.Windows.Forms.Label LabelSnapToEdgeUnit;
		private SolleNix.ImageLink ImageLinkAdvanced;
		private System.Windows.Forms.CheckBox CheckBox_ForceToAllUsers;
		private System.Windows.Forms.Panel PanelPreventMenuSpanning;
		private System.Windows.Forms.CheckBox CheckBoxPreventMenuSpanning;
		private System.Windows.Forms.CheckBox CheckBoxPreventToolTipSpanning;
		private System.Windows.Forms.Panel PanelPreventToolTipSpanning;
		/// <summary>
		/// Filled on first use by InDisplaySingle and InDisplayMerge, then reused as format strings
		/// for monitor names.
		/// </summary>
		private string mInDisplaySingle = null;
		private string mInDisplayMerge = null;
		/// <summary>
		/// Filled on first use by the HookManager property and then reused, so every handler and
		/// the exclusions page work on the same plug-in instance.
		/// </summary>
		private HookMgr mHookMgr = null;  // The hook manager 
		/// <summary>
		/// Set by UpdateControlValues. It decides which multi-monitor controls are enabled and how
		/// ComboBoxCenterPopup indices map to policies, so the combo contents and this flag must
		/// always change together.
		/// </summary>
		private bool mMultiMonFeatureMakeSense = false;  // Indicates if current setup can use one of the feature requiring multi-monitor or not
		/// <summary>
		/// True only while UpdateControlValues pushes stored values into controls. Assigning
		/// Checked, Value or SelectedIndex raises the same change events as a user edit, and the
		/// handlers use this flag to tell the two apart.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// Page image, read once from an embedded resource by DefaultImage and then returned from
		/// the cache.
		/// </summary>
		private Image mDefaultImage = null;
		/// <summary>
		/// Records whether DisplayChanged is subscribed, so it is never attached twice or removed
		/// when it was never added.
		/// </summary>
		private bool mEventsRegistred = false;
		/// <summary>
		/// Taken from the hosting form on Load; it maps each control to the help text shown for it.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PanelDesktopManagement()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The display-change subscription is dropped first, because the event source would
			// otherwise keep calling into a disposed page.
			if( disposing )
			{
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
				// Detach event handlers from events in old plugin objects to
				// avoid memory leaks.
				NumericUpDownTreshold.ValueChanged -= 
					new EventHandler(this.NumericUpDownTreshold_ValueChanged);
				NumericUpDownTreshold.Leave -= 
					new EventHandler(this.NumericUpDownTreshold_Leave);

				if (components != null) 
				{
					components.Dispose();
				} 
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelDesktopManagement));
			this.PanelMainContainer = new System.Windows.Forms.Panel();
			this.PanelPreventToolTipSpanning = new System.Windows.Forms.Panel();
			this.CheckBoxPreventToolTipSpanning = new System.Windows.Forms.CheckBox();
			this.PanelPreventMenuSpanning = new System.Windows.Forms.Panel();
			this.CheckBoxPreventMenuSpanning = new System.Windows.Forms.CheckBox();
			this.PanelMaxView = new System.Windows.Forms.Panel();
			this.ComboBoxMaxView = new System.Windows.Forms.ComboBox();
			this.CheckBoxMaxView = new System.Windows.Forms.CheckBox();
			this.PanelMaxToDesktop = new System.Windows.Forms.Panel();
			this.CheckBoxMaxToDesktop = new System.Windows.Forms.CheckBox();
			this.PanelCenterPopup = new System.Windows.Forms.Panel();
			this.ComboBoxCenterPopup = new System.Windows.Forms.ComboBox();
			this.CheckBoxCenterPopup = new System.Windows.Forms.CheckBox();
			this.PanelOpenProgInMon = new System.Windows.Forms.Panel();
			this.LinkLabelOpenProgInMon = new System.Windows.Forms.LinkLabel();
			this.CheckBoxOpenProgInMon = new System.Windows.Forms.CheckBox();
			this.PanelSaveAppPos = new System.Windows.Forms.Panel();
			this.CheckBoxSaveAppPos = new System.Windows.Forms.CheckBox();
			this.PanelSnapToMonEdge = new System.Windows.Forms.Panel();
			this.LabelSnapToEdgeUnit = new System.Windows.Forms.Label();
			this.Treshold = new System.Windows.Forms.Label();
			this.CheckBoxSnapToMonEdge = new System.Windows.Forms.CheckBox();
			this.NumericUpDownTreshold = new System.Windows.Forms.NumericUpDown();
			this.PanelRollup = new System.Windows.Forms.Panel();
			this.CheckBoxRollupWnd = new System.Windows.Forms.CheckBox();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkDisplayProperties = new SolleNix.ImageLink();
			this.ImageLinkMultiDesk = new SolleNix.ImageLink();
			this.ImageLinkAdvanced = new SolleNix.ImageLink();
			this.CheckBox_ForceToAllUsers = new System.Windows.Forms.CheckBox();
			this.PanelMainContainer.SuspendLayout();
			this.PanelPreventToolTipSpanning.SuspendLayout();
			this.PanelPreventMenuSpanning.SuspendLayout();
			this.PanelMaxView.SuspendLayout();
			this.PanelMaxToDesktop.SuspendLayout();
			this.PanelCenterPopup.SuspendLayout();
			this.PanelOpenProgInMon.SuspendLayout();
			this.PanelSaveAppPos.SuspendLayout();
			this.PanelSnapToMonEdge.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTreshold)).BeginInit();
			this.PanelRollup.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelMainContainer
			// 
			resources.ApplyResources(this.PanelMainContainer, "PanelMainContainer");
			this.PanelMainContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelMainContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.PanelPreventToolTipSpanning,
																							 this.PanelPreventMenuSpanning,
																							 this.PanelMaxView,
																							 this.PanelMaxToDesktop,
																							 this.PanelCenterPopup,
																							 this.PanelOpenProgInMon,
																							 this.PanelSaveAppPos,
																							 this.PanelSnapToMonEdge,
																							 this.PanelRollup});
			this.PanelMainContainer.Name = "PanelMainContainer";
			this.PanelMainContainer.TabStop = true;
			// 
			// PanelPreventToolTipSpanning
			// 
			resources.ApplyResources(this.PanelPreventToolTipSpanning, "PanelPreventToolTipSpanning");
			this.PanelPreventToolTipSpanning.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.CheckBoxPreventToolTipSpanning});
			this.PanelPreventToolTipSpanning.Name = "PanelPreventToolTipSpanning";
			this.PanelPreventToolTipSpanning.TabStop = true;
			// 
			// CheckBoxPreventToolTipSpanning
			// 
			resources.ApplyResources(this.CheckBoxPreventToolTipSpanning, "CheckBoxPreventToolTipSpanning");
			this.CheckBoxPreventToolTipSpanning.Name = "CheckBoxPreventToolTipSpanning";
			this.CheckBoxPreventToolTipSpanning.CheckedChanged += new System.EventHandler(this.CheckBoxPreventToolTipSpanning_CheckedChanged);
			// 
			// PanelPreventMenuSpanning
			// 
			resources.ApplyResources(this.PanelPreventMenuSpanning, "PanelPreventMenuSpanning");
			this.PanelPreventMenuSpanning.Controls.AddRange(new System.Windows.Forms.Control[] {
																								   this.CheckBoxPreventMenuSpanning});
			this.PanelPreventMenuSpanning.Name = "PanelPreventMenuSpanning";
			this.PanelPreventMenuSpanning.TabStop = true;
			// 
			// CheckBoxPreventMenuSpanning
			// 
			resources.ApplyResources(this.CheckBoxPreventMenuSpanning, "CheckBoxPreventMenuSpanning");
			this.CheckBoxPreventMenuSpanning.Name = "CheckBoxPreventMenuSpanning";
			this.CheckBoxPreventMenuSpanning.CheckedChanged += new System.EventHandler(this.CheckBoxPreventMenuSpanning_CheckedChanged);
			// 
			// PanelMaxView
			// 
			resources.ApplyResources(this.PanelMaxView, "PanelMaxView");
			this.PanelMaxView.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.ComboBoxMaxView,
																					   this.CheckBoxMaxView});
			this.PanelMaxView.Name = "PanelMaxView";
			this.PanelMaxView.TabStop = true;
			// 
			// ComboBoxMaxView
			// 
			resources.ApplyResources(this.ComboBoxMaxView, "ComboBoxMaxView");
			this.ComboBoxMaxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxMaxView.DropDownWidth = 256;
			this.ComboBoxMaxView.Items.AddRange(new object[] {
																 resources.GetString("ComboBoxMaxView.Items.Items"),
																 resources.GetString("ComboBoxMaxView.Items.Items1"),
																 resources.GetString("ComboBoxMaxView.Items.Items2")});
			this.ComboBoxMaxView.Name = "ComboBoxMaxView";
			this.ComboBoxMaxView.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMaxView_SelectedIndexChanged);
			// 
			// CheckBoxMaxView
			// 
			resources.ApplyResources(this.CheckBoxMaxView, "CheckBoxMaxView");
			this.CheckBoxMaxView.Name = "CheckBoxMaxView";
			this.CheckBoxMaxView.CheckedChanged += new System.EventHandler(this.CheckBoxMaxView_CheckedChanged);
			// 
			// PanelMaxToDesktop
			// 
			resources.ApplyResources(this.PanelMaxToDesktop, "PanelMaxToDesktop");
			this.PanelMaxToDesktop.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.CheckBoxMaxToDesktop});
			this.PanelMaxToDesktop.Name = "PanelMaxToDesktop";
			this.PanelMaxToDesktop.TabStop = true;
			// 
			// CheckBoxMaxToDesktop
			// 
			resources.ApplyResources(this.CheckBoxMaxToDesktop, "CheckBoxMaxToDesktop");
			this.CheckBoxMaxToDesktop.Name = "CheckBoxMaxToDesktop";
			this.CheckBoxMaxToDesktop.CheckedChanged += new System.EventHandler(this.CheckBoxMaxToDesktop_CheckedChanged);
			// 
			// PanelCenterPopup
			// 
			resources.ApplyResources(this.PanelCenterPopup, "PanelCenterPopup");
			this.PanelCenterPopup.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.ComboBoxCenterPopup,
																						   this.CheckBoxCenterPopup});
			this.PanelCenterPopup.Name = "PanelCenterPopup";
			this.PanelCenterPopup.TabStop = true;
			// 
			// ComboBoxCenterPopup
			// 
			resources.ApplyResources(this.ComboBoxCenterPopup, "ComboBoxCenterPopup");
			this.ComboBoxCenterPopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxCenterPopup.DropDownWidth = 256;
			this.ComboBoxCenterPopup.Items.AddRange(new object[] {
																	 resources.GetString("ComboBoxCenterPopup.Items.Items"),
																	 resources.GetString("ComboBoxCenterPopup.Items.Items1"),
																	 resources.GetString("ComboBoxCenterPopup.Items.Items2"),
																	 resources.GetString("ComboBoxCenterPopup.Items.Items3"),
																	 resources.GetString("ComboBoxCenterPopup.Items.Items4")});
			this.ComboBoxCenterPopup.Name = "ComboBoxCenterPopup";
			this.ComboBoxCenterPopup.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCenterPopup_SelectedIndexChanged);
			// 
			// CheckBoxCenterPopup
			// 
			resources.ApplyResources(this.CheckBoxCenterPopup, "CheckBoxCenterPopup");
			this.CheckBoxCenterPopup.Name = "CheckBoxCenterPopup";
			this.CheckBoxCenterPopup.CheckedChanged += new System.EventHandler(this.CheckBoxCenterPopup_CheckedChanged);
			// 
			// PanelOpenProgInMon
			// 
			resources.ApplyResources(this.PanelOpenProgInMon, "PanelOpenProgInMon");
			this.PanelOpenProgInMon.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.LinkLabelOpenProgInMon,
																							 this.CheckBoxOpenProgInMon});
			this.PanelOpenProgInMon.Name = "PanelOpenProgInMon";
			this.PanelOpenProgInMon.TabStop = true;
			// 
			// LinkLabelOpenProgInMon
			// 
			resources.ApplyResources(this.LinkLabelOpenProgInMon, "LinkLabelOpenProgInMon");
			this.LinkLabelOpenProgInMon.ActiveLinkColor = System.Drawing.Color.Blue;
			this.LinkLabelOpenProgInMon.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.LinkLabelOpenProgInMon.LinkColor = System.Drawing.Color.Blue;
			this.LinkLabelOpenProgInMon.Name = "LinkLabelOpenProgInMon";
			this.LinkLabelOpenProgInMon.TabStop = true;
			this.LinkLabelOpenProgInMon.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelOpenProgInMon_LinkClicked);
			// 
			// CheckBoxOpenProgInMon
			// 
			resources.ApplyResources(this.CheckBoxOpenProgInMon, "CheckBoxOpenProgInMon");
			this.CheckBoxOpenProgInMon.Name = "CheckBoxOpenProgInMon";
			this.CheckBoxOpenProgInMon.CheckedChanged += new System.EventHandler(this.CheckBoxOpenProgInMon_CheckedChanged);
			// 
			// PanelSaveAppPos
			// 
			resources.ApplyResources(this.PanelSaveAppPos, "PanelSaveAppPos");
			this.PanelSaveAppPos.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.CheckBoxSaveAppPos});
			this.PanelSaveAppPos.Name = "PanelSaveAppPos";
			this.PanelSaveAppPos.TabStop = true;
			// 
			// CheckBoxSaveAppPos
			// 
			resources.ApplyResources(this.CheckBoxSaveAppPos, "CheckBoxSaveAppPos");
			this.CheckBoxSaveAppPos.Name = "CheckBoxSaveAppPos";
			this.CheckBoxSaveAppPos.CheckedChanged += new System.EventHandler(this.CheckBoxSaveAppPos_CheckedChanged);
			// 
			// PanelSnapToMonEdge
			// 
			resources.ApplyResources(this.PanelSnapToMonEdge, "PanelSnapToMonEdge");
			this.PanelSnapToMonEdge.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.LabelSnapToEdgeUnit,
																							 this.Treshold,
																							 this.CheckBoxSnapToMonEdge,
																							 this.NumericUpDownTreshold});
			this.PanelSnapToMonEdge.Name = "PanelSnapToMonEdge";
			this.PanelSnapToMonEdge.TabStop = true;
			// 
			// LabelSnapToEdgeUnit
			// 
			resources.ApplyResources(this.LabelSnapToEdgeUnit, "LabelSnapToEdgeUnit");
			this.LabelSnapToEdgeUnit.Name = "LabelSnapToEdgeUnit";
			// 
			// Treshold
			// 
			resources.ApplyResources(this.Treshold, "Treshold");
			this.Treshold.Name = "Treshold";
			// 
			// CheckBoxSnapToMonEdge
			// 
			resources.ApplyResources(this.CheckBoxSnapToMonEdge, "CheckBoxSnapToMonEdge");
			this.CheckBoxSnapToMonEdge.Name = "CheckBoxSnapToMonEdge";
			this.CheckBoxSnapToMonEdge.CheckedChanged += new System.EventHandler(this.CheckBoxSnapToMonEdge_CheckedChanged);
			// 
			// NumericUpDownTreshold
			// 
			resources.ApplyResources(this.NumericUpDownTreshold, "NumericUpDownTreshold");
			this.NumericUpDownTreshold.Name = "NumericUpDownTreshold";
			this.NumericUpDownTreshold.ValueChanged += new System.EventHandler(this.NumericUpDownTreshold_ValueChanged);
			this.NumericUpDownTreshold.Leave += new System.EventHandler(this.NumericUpDownTreshold_Leave);
			// 
			// PanelRollup
			// 
			resources.ApplyResources(this.PanelRollup, "PanelRollup");
			this.PanelRollup.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.CheckBoxRollupWnd});
			this.PanelRollup.Name = "PanelRollup";
			this.PanelRollup.TabStop = true;
			// 
			// CheckBoxRollupWnd
			// 
			resources.ApplyResources(this.CheckBoxRollupWnd, "CheckBoxRollupWnd");
			this.CheckBoxRollupWnd.Name = "CheckBoxRollupWnd";
			this.CheckBoxRollupWnd.CheckedChanged += new System.EventHandler(this.CheckBoxRollupWnd_CheckedChanged);
			// 
			// ImageLinkBack
			// 
			resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkBack.Image")));
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// ImageLinkDisplayProperties
			// 
			resources.ApplyResources(this.ImageLinkDisplayProperties, "ImageLinkDisplayProperties");
			this.ImageLinkDisplayProperties.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDisplayProperties.HoveringImage")));
			this.ImageLinkDisplayProperties.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisplayProperties.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDisplayProperties.Image")));
			this.ImageLinkDisplayProperties.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Name = "ImageLinkDisplayProperties";
			this.ImageLinkDisplayProperties.TabStop = true;
			this.ImageLinkDisplayProperties.Click += new System.EventHandler(this.ImageLinkDisplayProperties_Click);
			// 
			// ImageLinkMultiDesk
			// 
			resources.ApplyResources(this.ImageLinkMultiDesk, "ImageLinkMultiDesk");
			this.ImageLinkMultiDesk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDesk.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMultiDesk.HoveringImage")));
			this.ImageLinkMultiDesk.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDesk.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkMultiDesk.Image")));
			this.ImageLinkMultiDesk.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDesk.Name = "ImageLinkMultiDesk";
			this.ImageLinkMultiDesk.TabStop = true;
			this.ImageLinkMultiDesk.Click += new System.EventHandler(this.ImageLinkMultiDesk_Click);
			// 
			// ImageLinkAdvanced
			// 
			resources.ApplyResources(this.ImageLinkAdvanced, "ImageLinkAdvanced");
			this.ImageLinkAdvanced.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdvanced.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdvanced.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkAdvanced.HoveringImage")));
			this.ImageLinkAdvanced.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkAdvanced.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkAdvanced.Image")));
			this.ImageLinkAdvanced.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkAdvanced.Name = "ImageLinkAdvanced";
			this.ImageLinkAdvanced.TabStop = true;
			this.ImageLinkAdvanced.Click += new System.EventHandler(this.ImageLinkAdvanced_Click);
			// 
			// CheckBox_ForceToAllUsers
			// 
			resources.ApplyResources(this.CheckBox_ForceToAllUsers, "CheckBox_ForceToAllUsers");
			this.CheckBox_ForceToAllUsers.Name = "CheckBox_ForceToAllUsers";
			this.CheckBox_ForceToAllUsers.CheckedChanged += new System.EventHandler(this.CheckBox_ForceToAllUsers_CheckedChanged);
			// 
			// PanelDesktopManagement
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CheckBox_ForceToAllUsers,
																		  this.ImageLinkAdvanced,
																		  this.ImageLinkMultiDesk,
																		  this.ImageLinkDisplayProperties,
																		  this.ImageLinkBack,
																		  this.PanelMainContainer});
			this.Name = "PanelDesktopManagement";
			this.VisibleChanged += new System.EventHandler(this.PanelDesktopManagement_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelDesktopManagement_Load);
			this.PanelMainContainer.ResumeLayout(false);
			this.PanelPreventToolTipSpanning.ResumeLayout(false);
			this.PanelPreventMenuSpanning.ResumeLayout(false);
			this.PanelMaxView.ResumeLayout(false);
			this.PanelMaxToDesktop.ResumeLayout(false);
			this.PanelCenterPopup.ResumeLayout(false);
			this.PanelOpenProgInMon.ResumeLayout(false);
			this.PanelSaveAppPos.ResumeLayout(false);
			this.PanelSnapToMonEdge.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownTreshold)).EndInit();
			this.PanelRollup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IPowerDeskPage Members

		/// <summary>
		/// The title is looked up on every read and is not cached.
		/// </summary>
		string IPowerDeskPage.TitleText
		{
			get	
			{
				return StaticManagers.StringManager.GetString("PanelTitle.DesktopManagement");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{	
				// The resource is read only once; later calls return the same Image object.
				if (mDefaultImage == null) 
				{
					mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Desktop Management.png");
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get 
			{
				return StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.Default");
			}
		}

        /// <summary>
        /// Called by the host when the page is shown. The flag makes repeated calls harmless.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible() 
        {
        if (mEventsRegistred == false) 
            {
                CustomSystemEvents.DisplayChanged += new EventHandler(this.DisplayChanged);
                
                mEventsRegistred = true;
            }
        }

        /// <summary>
        /// Also called from Dispose, so it must do nothing when no subscription exists, which the
        /// flag ensures.
        /// </summary>
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible() 
        { 
            if (mEventsRegistred == true) 
            {
                CustomSystemEvents.DisplayChanged -= new System.EventHandler(this.DisplayChanged);
                mEventsRegistred = false;
            }
        }

		/// <summary>
		/// Always returns true and ignores the adapter, so this page is offered on every setup.
		/// </summary>
		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			bool toReturn = true;
			return toReturn;
		}
		#endregion

		/// <summary>
		/// Registers one description per control, so hovering over any part of a feature row shows
		/// the same text. The row panel, its checkbox and any combo, link or labels all share one
		/// string.
		/// </summary>
		private void PanelDesktopManagement_Load(object sender, System.EventArgs e)
		{
			// Make sure the control panel is ready.
			FormControlPanel FCP = (FormControlPanel)this.TopLevelControl;
            
			// The cast throws InvalidCastException if the page is hosted by any other form.
			mDescManager = FCP.ControlDescriptionManager;

			// Strings.
            string maxViewDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.MaxView");
            string maxToDesktopDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.MaxToDesktop");
            string centerPopupDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.CenterPopup");
            string openProgInMonDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.OpenProgInMon");
            string saveAppPosDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.SaveAppPos");
            string snapToMonEdgeDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.SnapToMonEdge");
            string backDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            string rollupDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.RolllupWnd"); 
            string displayPropertiesDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.DisplayProperties");
            string multiDeskDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.MultiDesk"); 
            string advancedDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.Advanced");
            string allUsersDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.ApplyToAllUsers");
            string preventMenuSpanningDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.PreventMenuSpanning");
            string preventToolTipSpanningDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.PreventToolTipSpanning");
            
            // "Maximize to the desired screen"
            mDescManager.AddControl(this.PanelMaxView, maxViewDescription);
            mDescManager.AddControl(this.ComboBoxMaxView, maxViewDescription);
            mDescManager.AddControl(this.CheckBoxMaxView, maxViewDescription);

            // "Maximize to the desktop"
            mDescManager.AddControl(this.PanelMaxToDesktop, maxToDesktopDescription);
            mDescManager.AddControl(this.CheckBoxMaxToDesktop, maxToDesktopDescription);

            // "Center popup windows"
            mDescManager.AddControl(this.PanelCenterPopup, centerPopupDescription);
            mDescManager.AddControl(this.ComboBoxCenterPopup, centerPopupDescription);
            mDescManager.AddControl(this.CheckBoxCenterPopup, centerPopupDescription);

            // "Open selected Application in desired display"
            mDescManager.AddControl(this.PanelOpenProgInMon, openProgInMonDescription);
            mDescManager.AddControl(this.LinkLabelOpenProgInMon, openProgInMonDescription);
            mDescManager.AddControl(this.CheckBoxOpenProgInMon, openProgInMonDescription);

            // "Save application position on desktop"
            mDescManager.AddControl(this.PanelSaveAppPos, saveAppPosDescription);
            mDescManager.AddControl(this.CheckBoxSaveAppPos, saveAppPosDescription);

            // "Snap to monitor edge"
            mDescManager.AddControl(this.PanelSnapToMonEdge, snapToMonEdgeDescription);
            mDescManager.AddControl(this.CheckBoxSnapToMonEdge, snapToMonEdgeDescription);
            mDescManager.AddControl(this.Treshold, snapToMonEdgeDescription);
            mDescManager.AddControl(this.NumericUpDownTreshold, snapToMonEdgeDescription);
            mDescManager.AddControl(this.LabelSnapToEdgeUnit, snapToMonEdgeDescription);

            // "Back"
            mDescManager.AddControl(this.ImageLinkBack, backDescription);

            // "Roll-up windows"
            mDescManager.AddControl(this.PanelRollup, rollupDescription);
            mDescManager.AddControl(this.CheckBoxRollupWnd, rollupDescription);

            // "Display Properties"
            mDescManager.AddControl(this.ImageLinkDisplayProperties, displayPropertiesDescription);

            // "MultiDesk"
            mDescManager.AddControl(this.ImageLinkMultiDesk, multiDeskDescription);
            
            // "Advanced"
            mDescManager.AddControl(this.ImageLinkAdvanced, advancedDescription);

            // "Apply to all users"
            mDescManager.AddControl(this.CheckBox_ForceToAllUsers, allUsersDescription);

            // "Prevent menu spanning"
            mDescManager.AddControl(this.PanelPreventMenuSpanning, preventMenuSpanningDescription);
            mDescManager.AddControl(this.CheckBoxPreventMenuSpanning, preventMenuSpanningDescription);

            // "Prevent tool tip spanning"
            mDescManager.AddControl(this.PanelPreventToolTipSpanning, preventToolTipSpanningDescription);
            mDescManager.AddControl(this.CheckBoxPreventToolTipSpanning, preventToolTipSpanningDescription);

		}

		private void PanelDesktopManagement_VisibleChanged(object sender, System.EventArgs e) 
		{
			
            // Reloads every control each time the page is shown, so changes made elsewhere, such
            // as on the exclusions page, are reflected here.
            if (this.Visible) 
            {
                this.UpdateControlValues();
                string key = GetMultiDeskPath();
                // GetMultiDeskPath returns null when its registry key is missing, and File.Exists
                // returns false for null, so in that case the link is simply hidden.
                ImageLinkMultiDesk.Visible = (System.IO.File.Exists(key));
            }
        }

        /// <summary>
        /// The text is used as a composite format string, with the display number as argument 0.
        /// </summary>
        private string InDisplaySingle 
        {
            get 
            {
                if (mInDisplaySingle == null) 
                {
                    mInDisplaySingle = StaticManagers.StringManager.GetString("PanelDesktopManagement.DisplaySingle");
                }
                return mInDisplaySingle;
            }
        }

        /// <summary>
        /// Format string that takes the display number as argument 0 and an output letter as
        /// argument 1.
        /// </summary>
        private string InDisplayMerge 
        {
            get 
            {
                if (mInDisplayMerge == null) 
                {
                    mInDisplayMerge = StaticManagers.StringManager.GetString("PanelDesktopManagement.DisplayMerge");
                }
                return mInDisplayMerge;
            }
        }

        /// <summary>
        /// Runs on display configuration changes while subscribed. A DriverStateInvalidException
        /// thrown during the refresh is logged and swallowed, which can leave the controls partly
        /// updated.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs e) 
		{
            try 
            {
                this.UpdateControlValues();
                this.Invalidate(true);
            }
            catch (DriverStateInvalidException dex) 
            {
                mInternalUpdate = false;
                Log.WriteException(dex);
            }
        }

		/// <summary>
		/// Returns the hosting form to the page shown before this one.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel FCP = (FormControlPanel)this.TopLevelControl;
			FCP.ShowPreviousSubPanel();
		}

		/// <summary>
		/// Reloads stored settings and copies them into every control, then sets enable states from
		/// three things: the all-users mode, administrator rights and the monitor layout. Every
		/// Checked assignment below fires its handler; the guarded handlers skip their registry
		/// writes, but their unguarded enable lines still run and are overridden by the explicit
		/// Enabled assignments that follow.
		/// </summary>
		private void UpdateControlValues()
		{
			// Update internal flag
			mInternalUpdate = true;
			
			// Look if available - in case of multimonitor and dual head controller only
			mMultiMonFeatureMakeSense = IsMultiMonitor();

			// First, no matter where the hook feature panel is loaded from, we need to make sure the 
			//  ExportToAllUsers option won't be overwritten by the exported settings.
			HookManager.RestoreAllFromRegistry();			

			// Update Advanced setting checkbox
			bool userIsAdmin = EnvironmentEx.CurrentUser.IsAdministrator;
			// The all-users box shows as ticked only when both the load mode and the save mode
			// include machine-wide settings. For example, MergeFromAll with a CurrentUserOnly save
			// mode shows it unticked.
			bool loadAllUsers = (HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.MergeFromAll) ||
				(HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.PreferUserSetting);
			bool saveAllUsers = (HookManager.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.Always) ||
				(HookManager.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.PreferUser);

			// The flag keeps CheckBox_ForceToAllUsers_CheckedChanged from rewriting both switch
			// modes and saving all settings when this assignment changes the box.
			CheckBox_ForceToAllUsers.Checked = loadAllUsers && saveAllUsers;
			// Non-administrators never see the box.
			CheckBox_ForceToAllUsers.Visible = userIsAdmin;

			// Update all the features setting
            bool enable = CheckBox_ForceToAllUsers.Checked == true ? userIsAdmin : true;

			// Roll up widnow feature
			CheckBoxRollupWnd.Checked = HookManager.WindowShadeFeature.Enabled;
			CheckBoxRollupWnd.Enabled = enable;

			// Snap to monitor edge feature
			CheckBoxSnapToMonEdge.Checked = HookManager.SnapToWindowFeature.Enabled;
			CheckBoxSnapToMonEdge.Enabled = enable;			
			// NumericUpDown.Value throws ArgumentOutOfRangeException when the stored threshold
			// lies outside the control's Minimum..Maximum, which come from resources.
			NumericUpDownTreshold.Value = HookManager.SnapToWindowFeature.Threshold;
			// Replaces the state that the snap checkbox handler set when Checked changed above,
			// adding the enable condition to it.
			NumericUpDownTreshold.Enabled = enable && CheckBoxSnapToMonEdge.Checked;
			Treshold.Enabled = enable;
			LabelSnapToEdgeUnit.Enabled = enable;
			
			// Save window position feature
			CheckBoxSaveAppPos.Checked = HookManager.WndSaveRestorePosFeature.Enabled;
			CheckBoxSaveAppPos.Enabled = enable;

			// Max desktop view & Max screen view feature
			CheckBoxMaxToDesktop.Checked = HookManager.MaxViewFeature.Enabled && HookManager.MaxViewFeature.ProcessControl;
			// Maximize-to-desktop is offered only on multi-monitor or multi-output setups.
			CheckBoxMaxToDesktop.Enabled = enable && mMultiMonFeatureMakeSense;
			// Rebuilds the link text from the stored display and output before the related
			// checkbox is set.
			UpdateOpenAppLinkLabel();

			// Open program in monitor feature
			CheckBoxOpenProgInMon.Checked = HookManager.OpenApplicationOnDisplayFeature.Enabled;
			CheckBoxOpenProgInMon.Enabled = enable && mMultiMonFeatureMakeSense;
			LinkLabelOpenProgInMon.Enabled = enable && mMultiMonFeatureMakeSense && CheckBoxOpenProgInMon.Checked;

			// Max view combobox
			UpdateMaxViewComboBox();
			// The view box shows as ticked only when the feature is on and its policy is not
			// Inactive. The desktop-only state is stored as Enabled with the Inactive policy.
			CheckBoxMaxView.Checked = HookManager.MaxViewFeature.Enabled && HookManager.MaxViewFeature.Policy != MaxViewPolicy.Inactive;	
            ComboBoxMaxView.SelectedIndex = GetMaxViewSelectedIndexFromHookMgrMaxviewIndex();// determines which items on combo box are selected.
			CheckBoxMaxView.Enabled = enable && mMultiMonFeatureMakeSense;
			// The combo is usable only when the view option itself is ticked.
			ComboBoxMaxView.Enabled = enable && mMultiMonFeatureMakeSense && CheckBoxMaxView.Checked;

			// Center popup combobox (center popup window feature)
			UpdateCenterPopupComboBox();
			CheckBoxCenterPopup.Checked = HookManager.CenterDialogFeature.Enabled;
			CheckBoxCenterPopup.Enabled = enable;
			// The combo is refilled first, because the index returned depends on the list layout
			// that UpdateCenterPopupComboBox has just set.
			ComboBoxCenterPopup.SelectedIndex = GetCenterPopupSelectedIndexFromHookMgrCenterPopupIndex();
			ComboBoxCenterPopup.Enabled = enable && CheckBoxCenterPopup.Checked;

			// Menu Spanning
			CheckBoxPreventMenuSpanning.Checked = HookManager.PreventMnuSpanningFeature.Enabled;
		    // Menu and tooltip spanning depend on a display stretched over more than one output,
		    // not on the number of displays.
		    CheckBoxPreventMenuSpanning.Enabled = enable && IsStretchedModeEnabled();

			// Tool Tip Spanning
			CheckBoxPreventToolTipSpanning.Checked = HookManager.PreventTTSpanningFeature.Enabled;
			CheckBoxPreventToolTipSpanning.Enabled = enable && IsStretchedModeEnabled();

			// Advanced settings settings link enable
			ImageLinkAdvanced.Enabled = enable;

			// Reset internal flag
			mInternalUpdate = false;
		}

		private void CheckBoxRollupWnd_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
				// Each feature is saved on its own as soon as its box changes; there is no
				// separate apply step.
				HookManager.WindowShadeFeature.Enabled = CheckBoxRollupWnd.Checked;
                HookManager.WindowShadeFeature.SaveToRegistry();
			}
		}

		private void CheckBoxSnapToMonEdge_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
				HookManager.SnapToWindowFeature.Enabled = CheckBoxSnapToMonEdge.Checked;
                HookManager.SnapToWindowFeature.SaveToRegistry();
			}
			// Runs during internal updates too. UpdateControlValues then sets this control's state
			// again with the full condition.
			NumericUpDownTreshold.Enabled = CheckBoxSnapToMonEdge.Checked;
		}

		private void NumericUpDownTreshold_ValueChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
				// The decimal value is truncated to int; with the control's usual zero decimal
				// places nothing is lost.
				HookManager.SnapToWindowFeature.Threshold = (int)NumericUpDownTreshold.Value;
                HookManager.SnapToWindowFeature.SaveToRegistry();
			}
		}

        private void NumericUpDownTreshold_Leave(object sender, System.EventArgs e)
        {
            // Update HookManager and registry
            if (!mInternalUpdate)
            {
                // Writes the current value again when focus leaves the box, in the same way as the
                // ValueChanged handler.
                HookManager.SnapToWindowFeature.Threshold = (int)NumericUpDownTreshold.Value;
                HookManager.SnapToWindowFeature.SaveToRegistry();
            }
        }

		private void CheckBoxSaveAppPos_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{			
				HookManager.WndSaveRestorePosFeature.Enabled = CheckBoxSaveAppPos.Checked;
                HookManager.WndSaveRestorePosFeature.SaveToRegistry();
			}					
		}

		private void CheckBoxMaxToDesktop_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both max checkboxes feed one feature, so the desktop box rebuilds the whole MaxView
			// state instead of setting a single flag.
			this.UpdateMaxViewFeature();
		}

		private void UpdateMaxViewFeature()
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{

				// Neither box ticked disables the feature. View only enables it without process
				// control. Any state with the desktop box ticked enables both.
				if (!CheckBoxMaxToDesktop.Checked && !CheckBoxMaxView.Checked)
				{
					this.HookManager.MaxViewFeature.Enabled = false;
					this.HookManager.MaxViewFeature.ProcessControl = false;
				}
				else if(!CheckBoxMaxToDesktop.Checked && CheckBoxMaxView.Checked)
				{
					this.HookManager.MaxViewFeature.Enabled = true;
					this.HookManager.MaxViewFeature.ProcessControl = false;
				}
				else
				{
					this.HookManager.MaxViewFeature.Enabled = true;
					this.HookManager.MaxViewFeature.ProcessControl = true;
				}

				// The policy is derived after the flags. Desktop only gives Enabled,
				// ProcessControl and Inactive, which UpdateControlValues reads back as desktop
				// ticked and view unticked.
				HookManager.MaxViewFeature.Policy = (MaxViewPolicy)GetHookMgrMaxViewIndexFromMaxViewSelectedIndex();

                this.HookManager.MaxViewFeature.SaveToRegistry();
			}
			// Runs even during internal updates; UpdateControlValues then sets this control again
			// with the multi-monitor condition.
			ComboBoxMaxView.Enabled = CheckBoxMaxView.Checked;
		}

		private int GetHookMgrMaxViewIndexFromMaxViewSelectedIndex()
		{
			if (CheckBoxMaxView.Checked) 
			{
				// Combo index 0 maps to MaximizeToFilteredWorkingArea and every other index maps
				// to MaximizeToOutput. An unticked view box always gives Inactive, whatever the
				// selection.
				return ComboBoxMaxView.SelectedIndex == 0 ? (int)MaxViewPolicy.MaximizeToFilteredWorkingArea : (int)MaxViewPolicy.MaximizeToOutput;
			}
			else
			{
				return (int)MaxViewPolicy.Inactive;
			}
		}

		private void CheckBoxOpenProgInMon_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
                // Only the on/off flag changes here; the target display and output keep their
                // stored values.
                HookManager.OpenApplicationOnDisplayFeature.Enabled = CheckBoxOpenProgInMon.Checked;
                HookManager.OpenApplicationOnDisplayFeature.SaveToRegistry();
			}
			// The link that chooses the monitor is clickable only while the option is ticked.
			LinkLabelOpenProgInMon.Enabled = CheckBoxOpenProgInMon.Checked;
		}

		private void LinkLabelOpenProgInMon_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Prompt a dialog box for monitor selection
			FormMonitorSelection formMonitorSelection = new FormMonitorSelection();
			// The dialog opens with the currently stored display and output preselected.
			formMonitorSelection.SelectMonitor((int)HookManager.OpenApplicationOnDisplayFeature.Display,
				(int)HookManager.OpenApplicationOnDisplayFeature.Output);
			// When the dialog is cancelled nothing is stored and the label keeps its text.
			if (formMonitorSelection.ShowDialog(this.TopLevelControl) == DialogResult.OK)
			{
				// Save the desktop and output index
				HookManager.OpenApplicationOnDisplayFeature.Display = formMonitorSelection.DesktopIndex;
				HookManager.OpenApplicationOnDisplayFeature.Output = formMonitorSelection.RelativeOutputIndex;
                HookManager.OpenApplicationOnDisplayFeature.SaveToRegistry();
				
				// Update the label
				UpdateOpenAppLinkLabel();
			}
			// The dialog is disposed on both paths, because ShowDialog does not dispose it.
			formMonitorSelection.Dispose();
		}

		private void UpdateOpenAppLinkLabel()
		{
			string selectedMonitorName = GetMonitorStringFromMonitorInfo((int)HookManager.OpenApplicationOnDisplayFeature.Display,
				(int)HookManager.OpenApplicationOnDisplayFeature.Output);
			this.LinkLabelOpenProgInMon.Text = selectedMonitorName;
			// The link area covers the whole text, so every character of the monitor name is
			// clickable.
			this.LinkLabelOpenProgInMon.LinkArea = new LinkArea(0, selectedMonitorName.Length);
		}

		private void CheckBoxMaxView_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
				// Setting Enabled first makes the plain case follow the box. The branch below
				// handles the desktop-only combination.
				HookManager.MaxViewFeature.Enabled = CheckBoxMaxView.Checked;
				// Unticking the view box while the desktop box stays ticked keeps the feature on
				// with the Inactive policy, matching what UpdateMaxViewFeature stores for desktop
				// only. In every other case the combo handler reapplies the policy for the current
				// selection.
				if(this.CheckBoxMaxToDesktop.Checked && !this.CheckBoxMaxView.Checked)
				{
					this.HookManager.MaxViewFeature.Enabled = true;
					this.HookManager.MaxViewFeature.Policy = MaxViewPolicy.Inactive;
				}
				else
					ComboBoxMaxView_SelectedIndexChanged(sender, e);

				// Saved here as well, because the first branch does not pass through the combo
				// handler.
				this.HookManager.MaxViewFeature.SaveToRegistry();
			}
			// The combo follows the view box, even during internal updates.
			ComboBoxMaxView.Enabled = CheckBoxMaxView.Checked;
		}

		private void ComboBoxMaxView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
             

				// The positions match the three items loaded in InitializeComponent. Any other
				// index, including -1 for no selection, leaves the policy unchanged but still
				// saves.
				switch(this.ComboBoxMaxView.SelectedIndex) 
				{
                    case 0: // Restrict to this display - SelectedIndex = 0 ... 
						HookManager.MaxViewFeature.Policy = MaxViewPolicy.MaximizeToFilteredWorkingArea;
					    break;
					case 1: // Restrict to all displays
						HookManager.MaxViewFeature.Policy = MaxViewPolicy.MaximizeToOutput;
					    break;
					case 2: // Restrict to secific monitor
						 // Position 2 opens the monitor dialog, which stores the chosen display
						 // and output itself and then changes the selection.
						 this.PromptMonitorSelectionDialogForMaxView();
					    break;
				}

				HookManager.MaxViewFeature.SaveToRegistry();
			}
		}

		private int PromptMonitorSelectionDialogForMaxView()
		{
			// Prompt a dialog box for monitor selection
			FormMonitorSelection formMonitorSelection = new FormMonitorSelection();
			// The dialog opens with the display and output stored for this feature preselected.
			formMonitorSelection.SelectMonitor((int)HookManager.MaxViewFeature.Display,
				(int)HookManager.MaxViewFeature.Output);
			if (formMonitorSelection.ShowDialog(this.TopLevelControl) == DialogResult.OK)
			{
				// Save the desktop and output index
				HookManager.MaxViewFeature.Display = formMonitorSelection.DesktopIndex;
				HookManager.MaxViewFeature.Output = formMonitorSelection.RelativeOutputIndex;				
                HookManager.MaxViewFeature.SaveToRegistry();

				// Update the combobox string
				UpdateMaxViewComboBox();

				// Select the right item
				ComboBoxMaxView.SelectedIndex = 1;
			}
			else
			{
				ComboBoxMaxView.SelectedIndex = 0;
			}
			formMonitorSelection.Dispose();
			return 0;
		}

		/// <summary>
		/// Replaces item 1 with the name of the stored target monitor. BeginUpdate and EndUpdate
		/// keep the list from redrawing between the removal and the insertion.
		/// </summary>
		private void UpdateMaxViewComboBox()
		{
			// Update the monitor item
			ComboBoxMaxView.BeginUpdate();

			string monitorString = GetMonitorStringFromMonitorInfo((int)HookManager.MaxViewFeature.Display,
                                    (int)HookManager.MaxViewFeature.Output);

			ComboBoxMaxView.Items.RemoveAt(1);
			ComboBoxMaxView.Items.Insert(1, monitorString);
			ComboBoxMaxView.EndUpdate();
		}

		/// <summary>
		/// MaximizeToOutput maps to index 1. Every other policy, and a disabled feature, maps to
		/// index 0.
		/// </summary>
		private int GetMaxViewSelectedIndexFromHookMgrMaxviewIndex()
		{
			if (HookManager.MaxViewFeature.Enabled) 
			{
				if (HookManager.MaxViewFeature.Policy == MaxViewPolicy.MaximizeToOutput)
				{
					return 1;
				}
                // else = HookManager.MaxViewFeature.Policy == MaxViewPolicy.MaximizeToFilteredWorkingArea
				return 0;
			}
			return 0;
		}

		private void CheckBoxCenterPopup_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
				// Only the flag changes here; the policy and target monitor keep their stored
				// values.
				HookManager.CenterDialogFeature.Enabled = CheckBoxCenterPopup.Checked;
                HookManager.CenterDialogFeature.SaveToRegistry();
			}
			// The combo follows the box, even during internal updates; UpdateControlValues sets it
			// again afterwards.
			ComboBoxCenterPopup.Enabled = CheckBoxCenterPopup.Checked;
		}

        private void ComboBoxCenterPopup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Update HookManager and registry
            if (!mInternalUpdate)
            {
                // The reduced list has two entries: 0 is closest display and 1 is owner's display.
                // Any other index leaves the policy unchanged.
                if (!mMultiMonFeatureMakeSense)
                {
                    switch (this.ComboBoxCenterPopup.SelectedIndex)
                    {
                        case 0: // Center in closest display
                            HookManager.CenterDialogFeature.Policy = CenterDialog_Policy.DisplayClosest;
                            break;
                        case 1:
                            HookManager.CenterDialogFeature.Policy = CenterDialog_Policy.DisplayOfOwner;
                            break;
                    }
                }
                else
                {
                    // The full five-entry list follows the order of the resources: 0 closest, 1
                    // primary, 2 owner, 3 active, 4 monitor dialog.
                    switch (this.ComboBoxCenterPopup.SelectedIndex)
                    {
                        case 0: // Center in closest display
                            HookManager.CenterDialogFeature.Policy = CenterDialog_Policy.DisplayClosest;
                            break;
                        case 1:
                            HookManager.CenterDialogFeature.Policy = CenterDialog_Policy.DisplayPrimary;
                            break;
                        case 2:
                            HookManager.CenterDialogFeature.Policy = CenterDialog_Policy.DisplayOfOwner; 
                            break;
                        case 3:
                            HookManager.CenterDialogFeature.Policy = CenterDialog_Policy.DisplayActive;
                            break;
                        case 4: // Specify monitor
                            this.PromptMonitorSelectionDialogForCenterPopup();
                            break;
                    }
                }
                // Saved even when no case matched, which rewrites the unchanged settings.
                HookManager.CenterDialogFeature.SaveToRegistry();
            }
        }

		private int PromptMonitorSelectionDialogForCenterPopup()
		{
			// Prompt a dialog box for monitor selection
			FormMonitorSelection formMonitorSelection = new FormMonitorSelection();
			// The dialog opens with the display and output stored for this feature preselected.
			formMonitorSelection.SelectMonitor((int)HookManager.CenterDialogFeature.Display,
				(int)HookManager.CenterDialogFeature.Output);
			if (formMonitorSelection.ShowDialog(this.TopLevelControl) == DialogResult.OK)
			{
				// Save the desktop and output index
				HookManager.CenterDialogFeature.Display = formMonitorSelection.DesktopIndex;
				HookManager.CenterDialogFeature.Output = formMonitorSelection.RelativeOutputIndex;				
                HookManager.CenterDialogFeature.SaveToRegistry();

				// Update the combobox string
				UpdateCenterPopupComboBox();

				// Select the right item
				ComboBoxCenterPopup.SelectedIndex = 3;
			}
			else
			{
				ComboBoxCenterPopup.SelectedIndex = 0;
			}
			formMonitorSelection.Dispose();
			return 0;
		}

		/// <summary>
		/// Switches the list between two entries on single-monitor setups and five on multi-monitor
		/// setups, then refreshes the monitor-name entry. The mapping functions for both layouts
		/// depend on this exact order.
		/// </summary>
		private void UpdateCenterPopupComboBox()
		{
			ComboBoxCenterPopup.BeginUpdate();

		    if (!this.mMultiMonFeatureMakeSense)
			{
				// Remove the multi-monitor items
				if (ComboBoxCenterPopup.Items.Count > 2)
				{
					// Items are removed from the highest index down, so each removal leaves the
					// lower indices in place. From the five items 0–4 this keeps the original 0
					// and 2, which become 0 and 1.
					ComboBoxCenterPopup.Items.RemoveAt(4);
					ComboBoxCenterPopup.Items.RemoveAt(3);
					ComboBoxCenterPopup.Items.RemoveAt(1);
				}
			}
			else
			{
				// A count below 3 means the reduced list. Inserting at 1, then 3, then 4 in
				// ascending order rebuilds the five-item order: after the first insert the kept
				// second item moves to 2, so the last two inserts append after it.
				if (ComboBoxCenterPopup.Items.Count < 3)
				{
					// Reads the same resource keys that InitializeComponent used, so the restored
					// entries match the originals in the current UI culture.
					System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(Matrox.PowerDesk.UI.PanelDesktopManagement));
					ComboBoxCenterPopup.Items.Insert(1, resourceManager.GetString("ComboBoxCenterPopup.Items.Items1"));
					ComboBoxCenterPopup.Items.Insert(3, resourceManager.GetString("ComboBoxCenterPopup.Items.Items3"));
					ComboBoxCenterPopup.Items.Insert(4, resourceManager.GetString("ComboBoxCenterPopup.Items.Items4"));
				}

				// Update the monitor item
                string monitorString = GetMonitorStringFromMonitorInfo((int)HookManager.CenterDialogFeature.Display,
                                    (int)HookManager.CenterDialogFeature.Output);
				// The entry at position 3 is replaced with the name of the stored display and
				// output for this feature.
				ComboBoxCenterPopup.Items.RemoveAt(3);
				ComboBoxCenterPopup.Items.Insert(3, monitorString);
			}

			ComboBoxCenterPopup.EndUpdate();
		}

		/// <summary>
		/// Turns the stored policy into a combo position for whichever list layout
		/// mMultiMonFeatureMakeSense selects.
		/// </summary>
		private int GetCenterPopupSelectedIndexFromHookMgrCenterPopupIndex()
        {
            if (mMultiMonFeatureMakeSense)
            {
                switch (HookManager.CenterDialogFeature.Policy)
                {
                    case CenterDialog_Policy.DisplayClosest:
                    case CenterDialog_Policy.DisplayPrimary:
                    case CenterDialog_Policy.DisplayOfOwner:
                    case CenterDialog_Policy.DisplayActive:
                        // The cast uses the policy's own numeric value as the combo index.
                        return (int)HookManager.CenterDialogFeature.Policy;
                    default:
                        return 0;
                }
            }
            else
            {
                switch (HookManager.CenterDialogFeature.Policy)
                {
                    case CenterDialog_Policy.DisplayClosest:
                        return 0;
                    // Primary display is not offered in the two-item list, so it shows as the
                    // closest-display entry.
                    case CenterDialog_Policy.DisplayPrimary:
                        return 0;
                    case CenterDialog_Policy.DisplayOfOwner:
                        return 1;
                    default:
                        return 0;
                }
            }
		}

		/// <summary>
		/// True when Windows reports more than one attached display, or when the primary display is
		/// a compatible one with more than one output attached.
		/// </summary>
		private bool IsMultiMonitor()
		{
            if (AttachedDisplay.All.Length > 1)
            {
                // We have multi monitor setup
                return true;
            }
            else
            {
                // Check dual head setup
                IDisplay display = AttachedDisplay.PrimaryDisplay;
                // The compatibility check comes before FromDisplay, so only compatible displays
                // are converted.
                if (Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.IsCompatible(display))
                {
                    IPowerDeskCompatibleDisplay pdDisplay = Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.FromDisplay(display);
                    if (pdDisplay.AttachedOutputs.Length > 1)
                    {
                        // We have dual head setup
                        return true;
                    }
                }
            }
            // We have single monitor setup
            return false;
		}

        /// <summary>
        /// Looks for the attached display whose DesktopIndex equals the ID. A compatible display
        /// with several outputs gets the merged format, with the output shown as a character from
        /// Conversions.IntIndexToChar. Every other case, including no match, gets the single format
        /// with just the ID, so a missing display still produces a label.
        /// </summary>
        private string GetMonitorStringFromMonitorInfo(int windowsDisplayID, int outputIndex)
        {        
            IAttachedDisplay attachedDisplay = null;
            foreach (IAttachedDisplay display in AttachedDisplay.All)
            {
                if (display.DesktopIndex == windowsDisplayID)
                {
                    attachedDisplay = display;
                    break;
                }
            }

            if (attachedDisplay != null)
            {
                // Is it PD controller?
                if (Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.IsCompatible(attachedDisplay))
                {
                    IPowerDeskCompatibleDisplay pd = Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.FromDisplay(attachedDisplay);
                    if (pd.AttachedOutputs.Length > 1) // Dual Head
                    {
                        // For example, display 2 with output index 1 formats InDisplayMerge with 2
                        // and IntIndexToChar(1).
                        return string.Format(InDisplayMerge, windowsDisplayID, Conversions.IntIndexToChar(outputIndex));
                    }
                    return string.Format(InDisplaySingle, windowsDisplayID);
                }
                return string.Format(InDisplaySingle, windowsDisplayID); 
            }
            return string.Format(InDisplaySingle, windowsDisplayID); 
        }

		/// <summary>
		/// Searches the lifetime plug-in types for exactly HookMgr and takes its instance. If none
		/// matches, the result is null and the search runs again on the next access.
		/// </summary>
		private HookMgr HookManager
		{
			get
			{
				if (this.mHookMgr == null) 
				{
					// Find the hook manager among the lifetime plug-ins

					Type[] pluginTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(ILifetimePlugIn));
                    foreach (Type type in pluginTypes)
                    {
                        if (type.Equals(typeof(HookMgr)))
                        {
                            // The instance comes from the shared plug-in registry, so this page
                            // changes the same settings object that the rest of the program uses.
                            mHookMgr = (HookMgr)PluginInstances.GetPlugin(type);
                            break;
                        }
                    }
				}
				return this.mHookMgr;
			}
		}

		private void CheckBoxPreventMenuSpanning_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
                // Saved as soon as the box changes, like the other features.
                HookManager.PreventMnuSpanningFeature.Enabled = CheckBoxPreventMenuSpanning.Checked;
                HookManager.PreventMnuSpanningFeature.SaveToRegistry();
			}
		}

		private void CheckBoxPreventToolTipSpanning_CheckedChanged(object sender, System.EventArgs e)
		{
			// Update HookManager and registry
			if (!mInternalUpdate) 
			{
				
                // Saved as soon as the box changes, like the other features.
                HookManager.PreventTTSpanningFeature.Enabled = CheckBoxPreventToolTipSpanning.Checked;
                HookManager.PreventTTSpanningFeature.SaveToRegistry();
			}
		}

        private void ImageLinkDisplayProperties_Click(object sender, System.EventArgs e)
        {
            Process displayProperty = new Process();
            // Starts the Windows display control panel applet through rundll32, asking for page
            // index 3.
            displayProperty.StartInfo.FileName = "rundll32.exe";
            displayProperty.StartInfo.Arguments = "shell32.dll,Control_RunDLL desk.cpl,,3";
            displayProperty.StartInfo.UseShellExecute = true;
            displayProperty.Start();
            displayProperty.Dispose();
        }

        private void ImageLinkMultiDesk_Click(object sender, System.EventArgs e)
        {
            Process multiDesk = new Process();
            string path = GetMultiDeskPath();
            // The link is shown only when this file exists, checked each time the page becomes
            // visible.
            multiDesk.StartInfo.FileName = path;            
            multiDesk.StartInfo.UseShellExecute = true;
            multiDesk.Start();
        }

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			this.ClosePanel();
		}

        /// <summary>
        /// Reads an installation folder from a machine-wide registry value and appends the
        /// executable name. It returns null when the key is absent.
        /// </summary>
        private string GetMultiDeskPath()
        {
            string path = null;
            RegistryKey iRegKey = Registry.LocalMachine.OpenSubKey("Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\Paths");

            if (iRegKey != null)
            {
                path = (string)iRegKey.GetValue("MultiDesk");
                path += @"\PDMMD.exe";
                // The key is closed only on the path where it was opened.
                iRegKey.Close();
            }

            return path;
        }

		/// <summary>
		/// The panel must be added before FindSubPanel can return it, and the hook manager must be
		/// handed over before it is shown.
		/// </summary>
		private void ImageLinkAdvanced_Click(object sender, System.EventArgs e)
		{
			FormControlPanel FCP = (FormControlPanel)this.TopLevelControl;			
			FCP.AddPanel(typeof(PanelDesktopManagementExclusions));

			PanelDesktopManagementExclusions panel = (PanelDesktopManagementExclusions)FCP.FindSubPanel(typeof(PanelDesktopManagementExclusions));
			// Gives the exclusions page this page's instance, so both pages edit the same
			// settings.
			panel.HookManager = this.HookManager;

			FCP.ShowSubPanel(typeof(PanelDesktopManagementExclusions));
		}

		private void CheckBox_ForceToAllUsers_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticked means machine-wide saving plus merged machine and user loading. Unticked
			// restricts both saving and loading to the current user.
			if (mInternalUpdate)
				return;
			if (CheckBox_ForceToAllUsers.Checked)
			{
				// "Always load exported settings from any user" (HKLM)
				HookManager.SaveLocationSwitchMode = HookMgr.SaveLocationSwitch.Always;
				// (HKLM and HKCU) mean Merge HKLM and HKCU 
				HookManager.LoadLocationSwitchMode = HookMgr.LoadLocationSwitch.MergeFromAll;
			}
			else
			{
				// "Always save exported settings in current user only" (HKCU)
				HookManager.SaveLocationSwitchMode = HookMgr.SaveLocationSwitch.CurrentUserOnly;
				// (only HKCU)
				HookManager.LoadLocationSwitchMode = HookMgr.LoadLocationSwitch.CurrentUserOnly;
			}
			// SaveAllToRegistry writes every feature, not only the two switch modes.
			HookManager.SaveAllToRegistry();		
		}

		/// <summary>
		/// True as soon as any compatible display has more than one attached output. For example,
		/// one display driving two outputs gives true, while two separate single-output displays
		/// give false.
		/// </summary>
		private bool IsStretchedModeEnabled()
		{			
			foreach (IPowerDeskCompatibleDisplay pdDisplay in PowerDeskCompatibleDisplay.All)
			{
				if (pdDisplay.AttachedOutputs.Length > 1)
				{
					return true;
				}				
			}		

			return false;
		}
	}
}
