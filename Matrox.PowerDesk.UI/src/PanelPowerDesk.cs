/*
 * Settings page that loads a string description for each of its controls into the host form's
 * description manager. Each time the page becomes visible, or its device changes while visible, it
 * reads the stored settings and plugin state into its check boxes. The CheckedChanged handlers
 * write user changes back to per-user settings, shared admin defaults or the icon plugins. The
 * link handlers open the hotkeys dialog, launch the Windows display control panel, capture the
 * screen, or return to the previous sub-panel. mAdapter is read by the refresh and by Validate, so
 * InitialDevice must be set before the page is shown or validated.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using SolleNix;
using Matrox.ResourceManagement;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.QuickDesk;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.UI;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// This class represents the powerdesk panel (powerdesk settings panel)
	/// </summary>
	internal class PanelPowerDesk : UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		#region ATTRIBUTES

		#region Fields

		// Components...
		private ImageLink ImageLinkBack;
		/// <summary>
		/// Designer-created controls; all except the back, hotkeys and display-properties links sit
		/// inside PanelOptionsContainer.
		/// </summary>
		private ImageLink ImageLinkHotKeys;
		private System.Windows.Forms.Panel PanelOptionsContainer;
		private CheckBox CheckBoxUIReservedForAdmin;
		private CheckBox CheckBoxQuickDesk;
		private CheckBox CheckBoxPanicButton;
		private ImageLink ImageLinkSnapToClipBoard;
		private ImageLink ImageLinkSnapToFile;
		private ImageLink ImageLinkDisplayProperties;

		// Control description manager...
		private ControlDescriptionManager mDescManager = null;
		/// <summary>
		/// Cached page image, loaded on first request by DefaultImage.
		/// </summary>
		private System.Drawing.Image      mDefaultImage = null;

		// Device attached to page...
		private IPowerDeskCompatibleAdapter mAdapter = null;
		
		// To prevent updates...
		private bool mInternalUpdate = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// Constructor
		/// </summary>
		public PanelPowerDesk()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here, and only on an explicit Dispose rather
			// than from a finalizer.
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelPowerDesk));
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.PanelOptionsContainer = new System.Windows.Forms.Panel();
			this.ImageLinkSnapToClipBoard = new SolleNix.ImageLink();
			this.ImageLinkSnapToFile = new SolleNix.ImageLink();
			this.CheckBoxPanicButton = new System.Windows.Forms.CheckBox();
			this.CheckBoxQuickDesk = new System.Windows.Forms.CheckBox();
			this.CheckBoxUIReservedForAdmin = new System.Windows.Forms.CheckBox();
			this.ImageLinkDisplayProperties = new SolleNix.ImageLink();
			this.PanelOptionsContainer.SuspendLayout();
			this.SuspendLayout();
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
			this.ImageLinkBack.ForeColor = System.Drawing.Color.White;
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.Image")));
			this.ImageLinkBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBack.ImeMode")));
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBack.Location")));
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBack.RightToLeft")));
			this.ImageLinkBack.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.Size")));
			this.ImageLinkBack.TabIndex = ((int)(resources.GetObject("ImageLinkBack.TabIndex")));
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Text = resources.GetString("ImageLinkBack.Text");
			this.ImageLinkBack.Visible = ((bool)(resources.GetObject("ImageLinkBack.Visible")));
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// ImageLinkHotKeys
			// 
			this.ImageLinkHotKeys.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleDescription")));
			this.ImageLinkHotKeys.AccessibleName = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleName")));
			this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHotKeys.Anchor")));
			this.ImageLinkHotKeys.AutoScroll = ((bool)(resources.GetObject("ImageLinkHotKeys.AutoScroll")));
			this.ImageLinkHotKeys.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMargin")));
			this.ImageLinkHotKeys.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMinSize")));
			this.ImageLinkHotKeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.BackgroundImage")));
			this.ImageLinkHotKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHotKeys.Dock")));
			this.ImageLinkHotKeys.Enabled = ((bool)(resources.GetObject("ImageLinkHotKeys.Enabled")));
			this.ImageLinkHotKeys.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHotKeys.Font")));
			this.ImageLinkHotKeys.ForeColor = System.Drawing.Color.White;
			this.ImageLinkHotKeys.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.HoveringImage")));
			this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotKeys.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.Image")));
			this.ImageLinkHotKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHotKeys.ImeMode")));
			this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHotKeys.Location")));
			this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
			this.ImageLinkHotKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHotKeys.RightToLeft")));
			this.ImageLinkHotKeys.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.Size")));
			this.ImageLinkHotKeys.TabIndex = ((int)(resources.GetObject("ImageLinkHotKeys.TabIndex")));
			this.ImageLinkHotKeys.TabStop = true;
			this.ImageLinkHotKeys.Text = resources.GetString("ImageLinkHotKeys.Text");
			this.ImageLinkHotKeys.Visible = ((bool)(resources.GetObject("ImageLinkHotKeys.Visible")));
			this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
			// 
			// PanelOptionsContainer
			// 
			this.PanelOptionsContainer.AccessibleDescription = ((string)(resources.GetObject("PanelOptionsContainer.AccessibleDescription")));
			this.PanelOptionsContainer.AccessibleName = ((string)(resources.GetObject("PanelOptionsContainer.AccessibleName")));
			this.PanelOptionsContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelOptionsContainer.Anchor")));
			this.PanelOptionsContainer.AutoScroll = ((bool)(resources.GetObject("PanelOptionsContainer.AutoScroll")));
			this.PanelOptionsContainer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelOptionsContainer.AutoScrollMargin")));
			this.PanelOptionsContainer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelOptionsContainer.AutoScrollMinSize")));
			this.PanelOptionsContainer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelOptionsContainer.BackgroundImage")));
			this.PanelOptionsContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.ImageLinkSnapToClipBoard,
																								this.ImageLinkSnapToFile,
																								this.CheckBoxPanicButton,
																								this.CheckBoxQuickDesk,
																								this.CheckBoxUIReservedForAdmin});
			this.PanelOptionsContainer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelOptionsContainer.Dock")));
			this.PanelOptionsContainer.Enabled = ((bool)(resources.GetObject("PanelOptionsContainer.Enabled")));
			this.PanelOptionsContainer.Font = ((System.Drawing.Font)(resources.GetObject("PanelOptionsContainer.Font")));
			this.PanelOptionsContainer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelOptionsContainer.ImeMode")));
			this.PanelOptionsContainer.Location = ((System.Drawing.Point)(resources.GetObject("PanelOptionsContainer.Location")));
			this.PanelOptionsContainer.Name = "PanelOptionsContainer";
			this.PanelOptionsContainer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelOptionsContainer.RightToLeft")));
			this.PanelOptionsContainer.Size = ((System.Drawing.Size)(resources.GetObject("PanelOptionsContainer.Size")));
			this.PanelOptionsContainer.TabIndex = ((int)(resources.GetObject("PanelOptionsContainer.TabIndex")));
			this.PanelOptionsContainer.Text = resources.GetString("PanelOptionsContainer.Text");
			this.PanelOptionsContainer.Visible = ((bool)(resources.GetObject("PanelOptionsContainer.Visible")));
			// 
			// ImageLinkSnapToClipBoard
			// 
			this.ImageLinkSnapToClipBoard.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSnapToClipBoard.AccessibleDescription")));
			this.ImageLinkSnapToClipBoard.AccessibleName = ((string)(resources.GetObject("ImageLinkSnapToClipBoard.AccessibleName")));
			this.ImageLinkSnapToClipBoard.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSnapToClipBoard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSnapToClipBoard.Anchor")));
			this.ImageLinkSnapToClipBoard.AutoScroll = ((bool)(resources.GetObject("ImageLinkSnapToClipBoard.AutoScroll")));
			this.ImageLinkSnapToClipBoard.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSnapToClipBoard.AutoScrollMargin")));
			this.ImageLinkSnapToClipBoard.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSnapToClipBoard.AutoScrollMinSize")));
			this.ImageLinkSnapToClipBoard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSnapToClipBoard.BackgroundImage")));
			this.ImageLinkSnapToClipBoard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSnapToClipBoard.Dock")));
			this.ImageLinkSnapToClipBoard.Enabled = ((bool)(resources.GetObject("ImageLinkSnapToClipBoard.Enabled")));
			this.ImageLinkSnapToClipBoard.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSnapToClipBoard.Font")));
			this.ImageLinkSnapToClipBoard.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSnapToClipBoard.HoveringImage")));
			this.ImageLinkSnapToClipBoard.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSnapToClipBoard.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSnapToClipBoard.Image")));
			this.ImageLinkSnapToClipBoard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSnapToClipBoard.ImeMode")));
			this.ImageLinkSnapToClipBoard.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSnapToClipBoard.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSnapToClipBoard.Location")));
			this.ImageLinkSnapToClipBoard.Name = "ImageLinkSnapToClipBoard";
			this.ImageLinkSnapToClipBoard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSnapToClipBoard.RightToLeft")));
			this.ImageLinkSnapToClipBoard.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSnapToClipBoard.Size")));
			this.ImageLinkSnapToClipBoard.TabIndex = ((int)(resources.GetObject("ImageLinkSnapToClipBoard.TabIndex")));
			this.ImageLinkSnapToClipBoard.TabStop = true;
			this.ImageLinkSnapToClipBoard.Text = resources.GetString("ImageLinkSnapToClipBoard.Text");
			this.ImageLinkSnapToClipBoard.Visible = ((bool)(resources.GetObject("ImageLinkSnapToClipBoard.Visible")));
			this.ImageLinkSnapToClipBoard.Click += new System.EventHandler(this.ImageLinkSnapToClipBoard_Click);
			// 
			// ImageLinkSnapToFile
			// 
			this.ImageLinkSnapToFile.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSnapToFile.AccessibleDescription")));
			this.ImageLinkSnapToFile.AccessibleName = ((string)(resources.GetObject("ImageLinkSnapToFile.AccessibleName")));
			this.ImageLinkSnapToFile.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSnapToFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSnapToFile.Anchor")));
			this.ImageLinkSnapToFile.AutoScroll = ((bool)(resources.GetObject("ImageLinkSnapToFile.AutoScroll")));
			this.ImageLinkSnapToFile.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSnapToFile.AutoScrollMargin")));
			this.ImageLinkSnapToFile.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSnapToFile.AutoScrollMinSize")));
			this.ImageLinkSnapToFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSnapToFile.BackgroundImage")));
			this.ImageLinkSnapToFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSnapToFile.Dock")));
			this.ImageLinkSnapToFile.Enabled = ((bool)(resources.GetObject("ImageLinkSnapToFile.Enabled")));
			this.ImageLinkSnapToFile.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSnapToFile.Font")));
			this.ImageLinkSnapToFile.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSnapToFile.HoveringImage")));
			this.ImageLinkSnapToFile.HoverLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSnapToFile.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSnapToFile.Image")));
			this.ImageLinkSnapToFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSnapToFile.ImeMode")));
			this.ImageLinkSnapToFile.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSnapToFile.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSnapToFile.Location")));
			this.ImageLinkSnapToFile.Name = "ImageLinkSnapToFile";
			this.ImageLinkSnapToFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSnapToFile.RightToLeft")));
			this.ImageLinkSnapToFile.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSnapToFile.Size")));
			this.ImageLinkSnapToFile.TabIndex = ((int)(resources.GetObject("ImageLinkSnapToFile.TabIndex")));
			this.ImageLinkSnapToFile.TabStop = true;
			this.ImageLinkSnapToFile.Text = resources.GetString("ImageLinkSnapToFile.Text");
			this.ImageLinkSnapToFile.Visible = ((bool)(resources.GetObject("ImageLinkSnapToFile.Visible")));
			this.ImageLinkSnapToFile.Click += new System.EventHandler(this.ImageLinkSnapToFile_Click);
			// 
			// CheckBoxPanicButton
			// 
			this.CheckBoxPanicButton.AccessibleDescription = ((string)(resources.GetObject("CheckBoxPanicButton.AccessibleDescription")));
			this.CheckBoxPanicButton.AccessibleName = ((string)(resources.GetObject("CheckBoxPanicButton.AccessibleName")));
			this.CheckBoxPanicButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxPanicButton.Anchor")));
			this.CheckBoxPanicButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxPanicButton.Appearance")));
			this.CheckBoxPanicButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxPanicButton.BackgroundImage")));
			this.CheckBoxPanicButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPanicButton.CheckAlign")));
			this.CheckBoxPanicButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxPanicButton.Dock")));
			this.CheckBoxPanicButton.Enabled = ((bool)(resources.GetObject("CheckBoxPanicButton.Enabled")));
			this.CheckBoxPanicButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxPanicButton.FlatStyle")));
			this.CheckBoxPanicButton.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxPanicButton.Font")));
			this.CheckBoxPanicButton.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxPanicButton.Image")));
			this.CheckBoxPanicButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPanicButton.ImageAlign")));
			this.CheckBoxPanicButton.ImageIndex = ((int)(resources.GetObject("CheckBoxPanicButton.ImageIndex")));
			this.CheckBoxPanicButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxPanicButton.ImeMode")));
			this.CheckBoxPanicButton.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxPanicButton.Location")));
			this.CheckBoxPanicButton.Name = "CheckBoxPanicButton";
			this.CheckBoxPanicButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxPanicButton.RightToLeft")));
			this.CheckBoxPanicButton.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxPanicButton.Size")));
			this.CheckBoxPanicButton.TabIndex = ((int)(resources.GetObject("CheckBoxPanicButton.TabIndex")));
			this.CheckBoxPanicButton.Text = resources.GetString("CheckBoxPanicButton.Text");
			this.CheckBoxPanicButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPanicButton.TextAlign")));
			this.CheckBoxPanicButton.Visible = ((bool)(resources.GetObject("CheckBoxPanicButton.Visible")));
			this.CheckBoxPanicButton.CheckedChanged += new System.EventHandler(this.CheckBoxPanicButton_CheckedChanged);
			// 
			// CheckBoxQuickDesk
			// 
			this.CheckBoxQuickDesk.AccessibleDescription = ((string)(resources.GetObject("CheckBoxQuickDesk.AccessibleDescription")));
			this.CheckBoxQuickDesk.AccessibleName = ((string)(resources.GetObject("CheckBoxQuickDesk.AccessibleName")));
			this.CheckBoxQuickDesk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxQuickDesk.Anchor")));
			this.CheckBoxQuickDesk.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxQuickDesk.Appearance")));
			this.CheckBoxQuickDesk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxQuickDesk.BackgroundImage")));
			this.CheckBoxQuickDesk.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxQuickDesk.CheckAlign")));
			this.CheckBoxQuickDesk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxQuickDesk.Dock")));
			this.CheckBoxQuickDesk.Enabled = ((bool)(resources.GetObject("CheckBoxQuickDesk.Enabled")));
			this.CheckBoxQuickDesk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxQuickDesk.FlatStyle")));
			this.CheckBoxQuickDesk.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxQuickDesk.Font")));
			this.CheckBoxQuickDesk.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxQuickDesk.Image")));
			this.CheckBoxQuickDesk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxQuickDesk.ImageAlign")));
			this.CheckBoxQuickDesk.ImageIndex = ((int)(resources.GetObject("CheckBoxQuickDesk.ImageIndex")));
			this.CheckBoxQuickDesk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxQuickDesk.ImeMode")));
			this.CheckBoxQuickDesk.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxQuickDesk.Location")));
			this.CheckBoxQuickDesk.Name = "CheckBoxQuickDesk";
			this.CheckBoxQuickDesk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxQuickDesk.RightToLeft")));
			this.CheckBoxQuickDesk.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxQuickDesk.Size")));
			this.CheckBoxQuickDesk.TabIndex = ((int)(resources.GetObject("CheckBoxQuickDesk.TabIndex")));
			this.CheckBoxQuickDesk.Text = resources.GetString("CheckBoxQuickDesk.Text");
			this.CheckBoxQuickDesk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxQuickDesk.TextAlign")));
			this.CheckBoxQuickDesk.Visible = ((bool)(resources.GetObject("CheckBoxQuickDesk.Visible")));
			this.CheckBoxQuickDesk.CheckedChanged += new System.EventHandler(this.CheckBoxQuickDesk_CheckedChanged);
			// 
			// CheckBoxUIReservedForAdmin
			// 
			this.CheckBoxUIReservedForAdmin.AccessibleDescription = ((string)(resources.GetObject("CheckBoxUIReservedForAdmin.AccessibleDescription")));
			this.CheckBoxUIReservedForAdmin.AccessibleName = ((string)(resources.GetObject("CheckBoxUIReservedForAdmin.AccessibleName")));
			this.CheckBoxUIReservedForAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxUIReservedForAdmin.Anchor")));
			this.CheckBoxUIReservedForAdmin.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxUIReservedForAdmin.Appearance")));
			this.CheckBoxUIReservedForAdmin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxUIReservedForAdmin.BackgroundImage")));
			this.CheckBoxUIReservedForAdmin.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxUIReservedForAdmin.CheckAlign")));
			this.CheckBoxUIReservedForAdmin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxUIReservedForAdmin.Dock")));
			this.CheckBoxUIReservedForAdmin.Enabled = ((bool)(resources.GetObject("CheckBoxUIReservedForAdmin.Enabled")));
			this.CheckBoxUIReservedForAdmin.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxUIReservedForAdmin.FlatStyle")));
			this.CheckBoxUIReservedForAdmin.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxUIReservedForAdmin.Font")));
			this.CheckBoxUIReservedForAdmin.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxUIReservedForAdmin.Image")));
			this.CheckBoxUIReservedForAdmin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxUIReservedForAdmin.ImageAlign")));
			this.CheckBoxUIReservedForAdmin.ImageIndex = ((int)(resources.GetObject("CheckBoxUIReservedForAdmin.ImageIndex")));
			this.CheckBoxUIReservedForAdmin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxUIReservedForAdmin.ImeMode")));
			this.CheckBoxUIReservedForAdmin.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxUIReservedForAdmin.Location")));
			this.CheckBoxUIReservedForAdmin.Name = "CheckBoxUIReservedForAdmin";
			this.CheckBoxUIReservedForAdmin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxUIReservedForAdmin.RightToLeft")));
			this.CheckBoxUIReservedForAdmin.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxUIReservedForAdmin.Size")));
			this.CheckBoxUIReservedForAdmin.TabIndex = ((int)(resources.GetObject("CheckBoxUIReservedForAdmin.TabIndex")));
			this.CheckBoxUIReservedForAdmin.Text = resources.GetString("CheckBoxUIReservedForAdmin.Text");
			this.CheckBoxUIReservedForAdmin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxUIReservedForAdmin.TextAlign")));
			this.CheckBoxUIReservedForAdmin.Visible = ((bool)(resources.GetObject("CheckBoxUIReservedForAdmin.Visible")));
			this.CheckBoxUIReservedForAdmin.CheckedChanged += new System.EventHandler(this.CheckBoxUIReservedForAdmin_CheckedChanged);
			// 
			// ImageLinkDisplayProperties
			// 
			this.ImageLinkDisplayProperties.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDisplayProperties.AccessibleDescription")));
			this.ImageLinkDisplayProperties.AccessibleName = ((string)(resources.GetObject("ImageLinkDisplayProperties.AccessibleName")));
			this.ImageLinkDisplayProperties.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDisplayProperties.Anchor")));
			this.ImageLinkDisplayProperties.AutoScroll = ((bool)(resources.GetObject("ImageLinkDisplayProperties.AutoScroll")));
			this.ImageLinkDisplayProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisplayProperties.AutoScrollMargin")));
			this.ImageLinkDisplayProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisplayProperties.AutoScrollMinSize")));
			this.ImageLinkDisplayProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisplayProperties.BackgroundImage")));
			this.ImageLinkDisplayProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDisplayProperties.Dock")));
			this.ImageLinkDisplayProperties.Enabled = ((bool)(resources.GetObject("ImageLinkDisplayProperties.Enabled")));
			this.ImageLinkDisplayProperties.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDisplayProperties.Font")));
			this.ImageLinkDisplayProperties.ForeColor = System.Drawing.Color.White;
			this.ImageLinkDisplayProperties.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisplayProperties.HoveringImage")));
			this.ImageLinkDisplayProperties.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisplayProperties.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisplayProperties.Image")));
			this.ImageLinkDisplayProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDisplayProperties.ImeMode")));
			this.ImageLinkDisplayProperties.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisplayProperties.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDisplayProperties.Location")));
			this.ImageLinkDisplayProperties.Name = "ImageLinkDisplayProperties";
			this.ImageLinkDisplayProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDisplayProperties.RightToLeft")));
			this.ImageLinkDisplayProperties.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisplayProperties.Size")));
			this.ImageLinkDisplayProperties.TabIndex = ((int)(resources.GetObject("ImageLinkDisplayProperties.TabIndex")));
			this.ImageLinkDisplayProperties.TabStop = true;
			this.ImageLinkDisplayProperties.Text = resources.GetString("ImageLinkDisplayProperties.Text");
			this.ImageLinkDisplayProperties.Visible = ((bool)(resources.GetObject("ImageLinkDisplayProperties.Visible")));
			this.ImageLinkDisplayProperties.Click += new System.EventHandler(this.ImageLinkDisplayProperties_Click);
			// 
			// PanelPowerDesk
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
																		  this.PanelOptionsContainer,
																		  this.ImageLinkDisplayProperties,
																		  this.ImageLinkHotKeys,
																		  this.ImageLinkBack});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelPowerDesk";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelPowerDesk_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelPowerDesk_Load);
			this.PanelOptionsContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region PROPERTIES

		/// <summary>
		/// Returns the title text of the panel.
		/// </summary>
		string IPowerDeskPage.TitleText
		{
     		// Looked up on every call; Validate also uses it to name the page in its message.
     		get { return (StaticManagers.StringManager.GetString("PanelTitle.MatroxTools")); }
		}

		/// <summary>
		/// Returns the default image of the page.
		/// </summary>
		Image IPowerDeskPage.DefaultImage
		{
			get 
			{
				if( mDefaultImage == null )
				{
					// Read once from the executing assembly's resources; if the read gives null,
					// the next call tries again.
					mDefaultImage = SolvitraResourceReader.ReadImage( Assembly.GetExecutingAssembly(), "PDesk Settings.png" );
				}
				return mDefaultImage; 
			}
		}

		/// <summary>
		/// Returns the default description text of the panel
		/// </summary>
		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return (StaticManagers.StringManager.GetString("PanelMatroxTools.Description.Default")); }
		}

		#endregion

		#region INTERFACES PUBLIC METHODS

		#region IPowerDeskPage Methods

		/// <summary>
		/// Register events for sub panel when the panel become visible.
		/// </summary> 
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{

		}

		/// <summary>
		/// Unregister events for sub panel when the panle become not visible.
		/// </summary>
		/// <remarks>Inherited from IPowerDeskPage</remarks>
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}


		#endregion

		#region IPageDeviceSpecific Methods
		/// <summary>
		/// Initial device use to initialize properties.
		/// </summary>
		/// <exception cref="ArgumentException">
		///		Generate if device is of unappropriate type for the page.
		/// </exception>
		/// <remarks>Inherited from IPageDeviceSpecific</remarks>
		IDevice IPageDeviceSpecific.InitialDevice
		{
			get 
			{
				return (mAdapter); 
			}
			set
			{
				// A value that is not an IAdapter reaches IsCompatible as null through the "as"
				// cast.
				if( PowerDeskCompatibleAdapter.IsCompatible( value as IAdapter ) == false )
				{
					throw( new ArgumentException("The type of the device is not compatible with the type intended","InitialDevice" ) );
				}

				// The previous adapter is kept so that a real change can be told apart from
				// setting the same device again.
				IAdapter oldValue = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter( value as IAdapter );
				
				bool deviceChanged = false;
				if( mAdapter.Equals(oldValue) == false )
				{
					deviceChanged = true;
				}

				// A hidden page is not refreshed here, because VisibleChanged refreshes it when it
				// is next shown.
				if( (deviceChanged == true) && (this.Visible == true) )
				{
					UpdateAllControls();
				}
			}
		}
		
		/// <summary>
		/// Call by master panel when device access receive datas.
		/// </summary>
		/// <remarks>Inherited from IPageDeviceSpecific</remarks>
		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// Call by master panel when 'validate' button is pressed.
		///	Parameter 'details' contain string that provide validation details information.
		/// </summary>
		/// <remarks>Inherited from IPageDeviceSpecific</remarks>
		bool IPageDeviceSpecific.Validate( out string details )
		{
			// result fails if either check fails; deviceValid and panelValid choose which detail
			// lines get added.
			bool result = true;
			bool deviceValid = true;
			bool panelValid = true;
			
			details = "";

			// Validate adapter information.
			if (mAdapter.Valid == false)
			{
				result = deviceValid = false;
			}

			// Validate that something need to be displayed on the panel.

			if ( mAdapter.Valid && PanelShouldBeDisplayed(mAdapter) == false )
			{
				// The panel check runs only for a valid adapter, so at most one detail line
				// follows the header.
				result = panelValid = false;
			}
			
			// Build the string.
			if (result == false)
			{
				string detailsMessage = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				// Example: an invalid adapter yields the formatted header naming this page, then
				// "\r\n" and the device-invalid text.
				details = String.Format(detailsMessage, ((IPowerDeskPage)this).TitleText);
			}

			if (deviceValid == false)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			if (panelValid == false)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
			}

			return result;
		}

		#endregion

		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Returns true if the panel or a subcomponent of the panel should be displayed
		/// </summary>
		/// <param name="adapter">Adapter to use to determine availability of panels</param>
		/// <returns></returns>
		public static bool PanelShouldBeDisplayed(IAdapter adapter)
		{
			// Returns true for any adapter, including null, so the panel check in Validate never
			// fails as written.
			return (true);
		}

		#endregion

		#region EVENT HANDLERS

		#region Form events

		/// <summary>
		/// Panel_Load event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PanelPowerDesk_Load(object sender, EventArgs e)
		{
			// Fetch the control description manager.
			FormControlPanel fcp = (FormControlPanel) this.TopLevelControl;
			// Assumes the page is hosted in a FormControlPanel; another host makes the cast throw,
			// and an unparented page gives null here.
			mDescManager = fcp.ControlDescriptionManager;

			// Add the description for each control.
			String quickDeskText				= StaticManagers.StringManager.GetString("PowerDeskPanel.Description.QuickDesk");
			String uiReservedForAdmin			= StaticManagers.StringManager.GetString("PowerDeskPanel.Description.UIReservedForAdmin");
			String panicText					= StaticManagers.StringManager.GetString("PowerDeskPanel.Description.Panic");
			String backText						= StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			String hotKeysText					= StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");
			String displayPropertiesText		= StaticManagers.StringManager.GetString("ControlPanel.Description.DisplayProperties") ;
			String snapToFileText				= StaticManagers.StringManager.GetString("PowerDeskPanel.Description.SnapToFile");
			String snapToClipBoardText			= StaticManagers.StringManager.GetString("PowerDeskPanel.Description.SnapToClipBoard");

			// Every control gets a localized description registered with the form-wide manager.
			mDescManager.AddControl(CheckBoxQuickDesk, quickDeskText);
			mDescManager.AddControl(CheckBoxUIReservedForAdmin, uiReservedForAdmin);
			mDescManager.AddControl(CheckBoxPanicButton, panicText);
			mDescManager.AddControl(ImageLinkBack, backText);
			mDescManager.AddControl(ImageLinkHotKeys, hotKeysText);
			mDescManager.AddControl(ImageLinkDisplayProperties, displayPropertiesText);
			mDescManager.AddControl(ImageLinkSnapToFile, snapToFileText);
			mDescManager.AddControl(ImageLinkSnapToClipBoard, snapToClipBoardText);
		}

		/// <summary>
		/// VisibleChanged event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PanelPowerDesk_VisibleChanged(object sender, EventArgs e)
		{
			// Update if becoming visible...
			if(this.Visible == true)
			{
				// The page refreshes on every show, so settings changed while it was hidden are
				// read again.
				UpdateAllControls();
			}
		}	

		#endregion

		#endregion

		#region PRIVATE METHODS

		/// <summary>
		/// All controls that can be updated becomes up to date.
		/// </summary>
		private void UpdateAllControls()
		{
			// Do not force a update of the device...
			mInternalUpdate = true;

			switch(mAdapter.UIStyle)
			{
				default:
					// Check if any card supports DVD Max or Zoom
					bool bPanicButtonVisible = false;
					// Every compatible adapter is scanned, not only mAdapter; one card that
					// supports either feature is enough to show the button.
					ICollection compatibleAdapters = PowerDeskCompatibleAdapter.All;
					foreach (IPowerDeskCompatibleAdapter adapter in compatibleAdapters)
					{
						if (Features.DVDMax.IsSupported(adapter) || Zoom.IsSupported( adapter ))
						{
							bPanicButtonVisible = true;
						}
					}


					//Display panic button only if necessary
					if (bPanicButtonVisible)
					{
						CheckBoxPanicButton.Visible = true;
						// An unset value defaults to true (checked). Because its handler has no
						// guard, assigning Checked here writes the value straight back.
						CheckBoxPanicButton.Checked = (bool)UserSettings.SettingsEditor.GetSetting( "Matrox.QuickBar.Show", true );
					}
					else
					{
						CheckBoxPanicButton.Visible = false;
					}
					break;
			}	

			// Only if it has a QuickIcon.
			Type [] quickDeskPluginTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof (IQuickDeskIcon) );
			// The icon plugins are read so that the box reflects their current visibility.
			object [] quickDeskPluginInstances = PluginInstances.GetPlugins( quickDeskPluginTypes );
			
			if (quickDeskPluginInstances.Length == 0)
			{
				CheckBoxQuickDesk.Visible   = false;
			}
			else
			{
				CheckBoxQuickDesk.Visible   = true;

				// Each icon overwrites Checked, so the last one decides. Example: if the first
				// icon is visible and the second hidden, the box ends unchecked.
				foreach (IQuickDeskIcon icon in quickDeskPluginInstances)
				{
					CheckBoxQuickDesk.Checked    =  icon.Visible;
				}
			}

			// Only if the user has the Admin rights...
			bool isAdmin = EnvironmentEx.CurrentUser.IsAdministrator;
			CheckBoxUIReservedForAdmin.Visible  =  isAdmin;
			
			if (isAdmin)
			{
				// Stored as an int where 1 means checked; an unset value defaults to 0. For
				// non-admins the box is hidden and keeps its earlier state.
				CheckBoxUIReservedForAdmin.Checked  = ( (int) UserSharedSettings.AdminDefaultSettingsEditor.GetSetting( "Matrox.UIAvailableForAdminOnly", 0 ) == 1 );
			}

			// If this plugin has not been found, then hide the label...
			Type[] types = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof (IHotkeysManager) );
			// Shown only when at least one hotkeys-manager plugin type exists, which the click
			// handler relies on.
			ImageLinkHotKeys.Visible = (types.Length != 0);

			// Cleared so that later clicks by the user reach the plugins again.
			mInternalUpdate = false;
		}

		/// <summary>
		/// Close the panel.
		/// </summary>
		private void ClosePanel()
		{
			FormControlPanel controlPanel = (FormControlPanel) this.TopLevelControl;
			// The host form decides which sub-panel counts as previous.
			controlPanel.ShowPreviousSubPanel();
		}

		/// <summary>
		/// CheckBoxQuickDesk_CheckedChanged event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckBoxQuickDesk_CheckedChanged(object sender, System.EventArgs e)
		{
			// Do not allow after internal update...
			if(mInternalUpdate == true)
			{
				// Skipped while UpdateAllControls copies plugin state into the box, so it is not
				// pushed back to the plugins.
				return;
			}
			
			Type [] quickDeskPluginsTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof (IQuickDeskIcon) );
			object [] quickDeskInstances = PluginInstances.GetPlugins( quickDeskPluginsTypes );

			foreach(IQuickDeskIcon icon in quickDeskInstances)
			{
				// Every icon plugin gets the same state, which keeps the "last icon wins" read in
				// UpdateAllControls consistent.
				icon.Visible = CheckBoxQuickDesk.Checked;
			}
		}

		/// <summary>
		/// CheckBoxPanicButton_CheckedChanged event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckBoxPanicButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stored per user as a bool; this also runs when UpdateAllControls sets Checked.
			UserSettings.SettingsEditor.SetSetting( "Matrox.QuickBar.Show", CheckBoxPanicButton.Checked );
		}

		/// <summary>
		/// CheckBoxUIReservedForAdmin_CheckedChanged event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckBoxUIReservedForAdmin_CheckedChanged(object sender, System.EventArgs e)
		{
			// Written to the shared admin defaults as 1 or 0, the same encoding that
			// UpdateAllControls reads back with == 1.
			UserSharedSettings.AdminDefaultSettingsEditor.SetSetting( "Matrox.UIAvailableForAdminOnly", CheckBoxUIReservedForAdmin.Checked ? 1 : 0 );
		}

		/// <summary>
		/// ImageLinkHotKeys_Click event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		{
			Type[] types = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof (IHotkeysManager));
			// Takes the first manager instance; the link is visible only when a manager type was
			// found.
			IHotkeysManager manager = (IHotkeysManager) PluginInstances.GetPlugins( types )[0];

			types = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof (IHotkeysAssigner));
			// Takes the first assigner instance in the same way.
			IHotkeysAssigner assigner = (IHotkeysAssigner) PluginInstances.GetPlugins( types )[0];

			FormHotkeys dlg = new FormHotkeys(manager, assigner);
			// Modal, owned by the host form; this call blocks until the dialog closes.
			dlg.ShowDialog(this.TopLevelControl);
			// ShowDialog does not dispose the form, so it is disposed explicitly after it closes.
			dlg.Dispose();
		}

		/// <summary>
		/// ImageLinkDisplayProperties_Click event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageLinkDisplayProperties_Click(object sender, System.EventArgs e)
		{
			Process myDisplayProperties = new Process();
			myDisplayProperties.StartInfo.FileName = "rundll32.exe";
			// Opens the Windows display control panel through rundll32 and shell32's
			// Control_RunDLL entry point.
			myDisplayProperties.StartInfo.Arguments = "shell32.dll,Control_RunDLL desk.cpl,,3";
			myDisplayProperties.StartInfo.UseShellExecute = true;
			// Started without waiting, so the page stays responsive while the control panel is
			// open.
			myDisplayProperties.Start();
			myDisplayProperties.Dispose();
		}

		/// <summary>
		/// ImageLinkSnapToFile_Click event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageLinkSnapToFile_Click(object sender, System.EventArgs e)
		{
			// The capture helper handles the capture and saving to a file.
			Matrox.PowerDesk.Features.Capture.SaveToFile();
		}

		/// <summary>
		/// ImageLinkSnapToCLipBoard_Click event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageLinkSnapToClipBoard_Click(object sender, System.EventArgs e)
		{
			// The same capture sent to the clipboard instead of a file.
			Matrox.PowerDesk.Features.Capture.SaveToClipBoard();
		}

		/// <summary>
		/// OnBack_button_Click event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			// Shares the navigation in ClosePanel.
			ClosePanel();
		}



		#endregion
    }

}
