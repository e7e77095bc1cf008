/*
 * Shows driver troubleshooting switches for one adapter and its first display, and writes back
 * only the switches the user changed. Assigning InitialDevice builds the adapter and display
 * settings objects and subscribes to their change events. Each time the page is shown or a
 * settings object reports a change, four steps run in a fixed order: InitAllControls shows only
 * the adjustable options, UpdateAllControls loads their values, UpdateLastAppliedSettings takes a
 * snapshot, and UpdateApplyState compares the snapshot with the checkboxes. Apply and OK write the
 * differences to the settings objects, then hand both objects to Applier.PromptAndApply.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk;
using Matrox.PowerDesk.ProductSupport;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// The five mCheckBox fields form the page's state: checkbox values that differ from them count
	/// as pending edits.
	/// </summary>
	internal class PanelTroubleshooting : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		/// <summary>
		/// These five fields hold the checkbox values as last loaded or applied. UpdateApplyState
		/// compares against them to enable Apply, and ApplySettings compares against them so that
		/// it writes only changed options.
		/// </summary>
		private bool mCheckBoxBusMastering;
		private bool mCheckBoxYV12;
		/// <summary>
		/// This snapshot field pairs with CheckBoxFlipOverlayVSync, whose name lacks "On". All
		/// three places that compare or copy it (UpdateLastAppliedSettings, UpdateApplyState,
		/// ApplySettings) must keep that pairing.
		/// </summary>
		private bool mCheckBoxFlipOverlayOnVSync;
		private bool mCheckBoxAltFillPoly;
		private bool mCheckBoxDevBits;
		/// <summary>
		/// Each option's checkbox sits inside its own panel within this container. Hiding an
		/// option's panel therefore hides the checkbox with it.
		/// </summary>
		private System.Windows.Forms.Panel PanelContainer;
		private System.Windows.Forms.Panel PanelAltFillPoly;
		private System.Windows.Forms.CheckBox CheckBoxAltFillPoly;
		private System.Windows.Forms.Panel PanelDevBits;
		private System.Windows.Forms.CheckBox CheckBoxDevBits;
		private System.Windows.Forms.Panel PanelBusMastering;
		private System.Windows.Forms.CheckBox CheckBoxBusMastering;
		/// <summary>
		/// After construction, only UpdateApplyState sets Enabled on this link. Apply stays
		/// clickable only while some checkbox differs from its snapshot field.
		/// </summary>
		private SolleNix.ImageLink ImageLinkApply;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOK;
		private System.Windows.Forms.Panel PanelYV12;
		private System.Windows.Forms.CheckBox CheckBoxYV12;
		private System.Windows.Forms.Panel PanelFlipOverlayVSync;
		private System.Windows.Forms.CheckBox CheckBoxFlipOverlayVSync;
		/// <summary>
		/// This field is compared in the InitialDevice setter to decide whether the adapter
		/// settings must be rebuilt.
		/// </summary>
		private IPowerDeskCompatibleDisplay mSafeDisplay = null;
		/// <summary>
		/// This object decides and stores the BusMastering, SetPitchToWidth and FlipOverlayOnVSync
		/// options. It stays null until InitialDevice is first assigned.
		/// </summary>
		private IPowerDeskCompatibleAdapterSettings mAdapterSettings = null;
		/// <summary>
		/// This object decides and stores DeviceBitmapCaching and AlternateFillPolygons for
		/// mDisplay. Each InitialDevice assignment replaces it.
		/// </summary>
		private IPowerDeskCompatibleDisplaySettings mDisplaySettings = null;
		/// <summary>
		/// This is always the adapter's first compatible display, and the display-level settings
		/// are built from it.
		/// </summary>
		private IPowerDeskCompatibleDisplay mDisplay = null;
		/// <summary>
		/// InitialDevice returns this field. Refresh treats a null value as "no device yet" and
		/// does nothing.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// This flag is true while UpdateAllControls sets Checked, so CheckBox_CheckedChanged skips
		/// UpdateApplyState during loads made by the code itself.
		/// </summary>
		private bool mInternalUpdate = false;
		/// <summary>
		/// This field is set in the Load handler from the top-level form, so the page must be
		/// hosted in a FormControlPanel.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitialDevice must be assigned before the page is first shown, because the four reload
		/// steps read mAdapterSettings and mDisplaySettings.
		/// </summary>
		public PanelTroubleshooting()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are detached only on the managed-dispose path. Otherwise the settings
			// objects' events would keep referencing this page.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// All layout and text come from the resources. All five checkboxes share
		/// CheckBox_CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelTroubleshooting));
			this.PanelContainer = new System.Windows.Forms.Panel();
			this.PanelFlipOverlayVSync = new System.Windows.Forms.Panel();
			this.CheckBoxFlipOverlayVSync = new System.Windows.Forms.CheckBox();
			this.PanelYV12 = new System.Windows.Forms.Panel();
			this.CheckBoxYV12 = new System.Windows.Forms.CheckBox();
			this.PanelBusMastering = new System.Windows.Forms.Panel();
			this.CheckBoxBusMastering = new System.Windows.Forms.CheckBox();
			this.PanelAltFillPoly = new System.Windows.Forms.Panel();
			this.CheckBoxAltFillPoly = new System.Windows.Forms.CheckBox();
			this.PanelDevBits = new System.Windows.Forms.Panel();
			this.CheckBoxDevBits = new System.Windows.Forms.CheckBox();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.PanelContainer.SuspendLayout();
			this.PanelFlipOverlayVSync.SuspendLayout();
			this.PanelYV12.SuspendLayout();
			this.PanelBusMastering.SuspendLayout();
			this.PanelAltFillPoly.SuspendLayout();
			this.PanelDevBits.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelContainer
			// 
			this.PanelContainer.AccessibleDescription = ((string)(resources.GetObject("PanelContainer.AccessibleDescription")));
			this.PanelContainer.AccessibleName = ((string)(resources.GetObject("PanelContainer.AccessibleName")));
			this.PanelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelContainer.Anchor")));
			this.PanelContainer.AutoScroll = ((bool)(resources.GetObject("PanelContainer.AutoScroll")));
			this.PanelContainer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelContainer.AutoScrollMargin")));
			this.PanelContainer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelContainer.AutoScrollMinSize")));
			this.PanelContainer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelContainer.BackgroundImage")));
			this.PanelContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.PanelFlipOverlayVSync,
																						 this.PanelYV12,
																						 this.PanelBusMastering,
																						 this.PanelAltFillPoly,
																						 this.PanelDevBits});
			this.PanelContainer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelContainer.Dock")));
			this.PanelContainer.Enabled = ((bool)(resources.GetObject("PanelContainer.Enabled")));
			this.PanelContainer.Font = ((System.Drawing.Font)(resources.GetObject("PanelContainer.Font")));
			this.PanelContainer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelContainer.ImeMode")));
			this.PanelContainer.Location = ((System.Drawing.Point)(resources.GetObject("PanelContainer.Location")));
			this.PanelContainer.Name = "PanelContainer";
			this.PanelContainer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelContainer.RightToLeft")));
			this.PanelContainer.Size = ((System.Drawing.Size)(resources.GetObject("PanelContainer.Size")));
			this.PanelContainer.TabIndex = ((int)(resources.GetObject("PanelContainer.TabIndex")));
			this.PanelContainer.TabStop = true;
			this.PanelContainer.Text = resources.GetString("PanelContainer.Text");
			this.PanelContainer.Visible = ((bool)(resources.GetObject("PanelContainer.Visible")));
			// 
			// PanelFlipOverlayVSync
			// 
			this.PanelFlipOverlayVSync.AccessibleDescription = ((string)(resources.GetObject("PanelFlipOverlayVSync.AccessibleDescription")));
			this.PanelFlipOverlayVSync.AccessibleName = ((string)(resources.GetObject("PanelFlipOverlayVSync.AccessibleName")));
			this.PanelFlipOverlayVSync.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelFlipOverlayVSync.Anchor")));
			this.PanelFlipOverlayVSync.AutoScroll = ((bool)(resources.GetObject("PanelFlipOverlayVSync.AutoScroll")));
			this.PanelFlipOverlayVSync.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelFlipOverlayVSync.AutoScrollMargin")));
			this.PanelFlipOverlayVSync.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelFlipOverlayVSync.AutoScrollMinSize")));
			this.PanelFlipOverlayVSync.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelFlipOverlayVSync.BackgroundImage")));
			this.PanelFlipOverlayVSync.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.CheckBoxFlipOverlayVSync});
			this.PanelFlipOverlayVSync.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelFlipOverlayVSync.Dock")));
			this.PanelFlipOverlayVSync.Enabled = ((bool)(resources.GetObject("PanelFlipOverlayVSync.Enabled")));
			this.PanelFlipOverlayVSync.Font = ((System.Drawing.Font)(resources.GetObject("PanelFlipOverlayVSync.Font")));
			this.PanelFlipOverlayVSync.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelFlipOverlayVSync.ImeMode")));
			this.PanelFlipOverlayVSync.Location = ((System.Drawing.Point)(resources.GetObject("PanelFlipOverlayVSync.Location")));
			this.PanelFlipOverlayVSync.Name = "PanelFlipOverlayVSync";
			this.PanelFlipOverlayVSync.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelFlipOverlayVSync.RightToLeft")));
			this.PanelFlipOverlayVSync.Size = ((System.Drawing.Size)(resources.GetObject("PanelFlipOverlayVSync.Size")));
			this.PanelFlipOverlayVSync.TabIndex = ((int)(resources.GetObject("PanelFlipOverlayVSync.TabIndex")));
			this.PanelFlipOverlayVSync.TabStop = true;
			this.PanelFlipOverlayVSync.Text = resources.GetString("PanelFlipOverlayVSync.Text");
			this.PanelFlipOverlayVSync.Visible = ((bool)(resources.GetObject("PanelFlipOverlayVSync.Visible")));
			// 
			// CheckBoxFlipOverlayVSync
			// 
			this.CheckBoxFlipOverlayVSync.AccessibleDescription = ((string)(resources.GetObject("CheckBoxFlipOverlayVSync.AccessibleDescription")));
			this.CheckBoxFlipOverlayVSync.AccessibleName = ((string)(resources.GetObject("CheckBoxFlipOverlayVSync.AccessibleName")));
			this.CheckBoxFlipOverlayVSync.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxFlipOverlayVSync.Anchor")));
			this.CheckBoxFlipOverlayVSync.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxFlipOverlayVSync.Appearance")));
			this.CheckBoxFlipOverlayVSync.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxFlipOverlayVSync.BackgroundImage")));
			this.CheckBoxFlipOverlayVSync.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFlipOverlayVSync.CheckAlign")));
			this.CheckBoxFlipOverlayVSync.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxFlipOverlayVSync.Dock")));
			this.CheckBoxFlipOverlayVSync.Enabled = ((bool)(resources.GetObject("CheckBoxFlipOverlayVSync.Enabled")));
			this.CheckBoxFlipOverlayVSync.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxFlipOverlayVSync.FlatStyle")));
			this.CheckBoxFlipOverlayVSync.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxFlipOverlayVSync.Font")));
			this.CheckBoxFlipOverlayVSync.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxFlipOverlayVSync.Image")));
			this.CheckBoxFlipOverlayVSync.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFlipOverlayVSync.ImageAlign")));
			this.CheckBoxFlipOverlayVSync.ImageIndex = ((int)(resources.GetObject("CheckBoxFlipOverlayVSync.ImageIndex")));
			this.CheckBoxFlipOverlayVSync.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxFlipOverlayVSync.ImeMode")));
			this.CheckBoxFlipOverlayVSync.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxFlipOverlayVSync.Location")));
			this.CheckBoxFlipOverlayVSync.Name = "CheckBoxFlipOverlayVSync";
			this.CheckBoxFlipOverlayVSync.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxFlipOverlayVSync.RightToLeft")));
			this.CheckBoxFlipOverlayVSync.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxFlipOverlayVSync.Size")));
			this.CheckBoxFlipOverlayVSync.TabIndex = ((int)(resources.GetObject("CheckBoxFlipOverlayVSync.TabIndex")));
			this.CheckBoxFlipOverlayVSync.Text = resources.GetString("CheckBoxFlipOverlayVSync.Text");
			this.CheckBoxFlipOverlayVSync.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFlipOverlayVSync.TextAlign")));
			this.CheckBoxFlipOverlayVSync.Visible = ((bool)(resources.GetObject("CheckBoxFlipOverlayVSync.Visible")));
			this.CheckBoxFlipOverlayVSync.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// PanelYV12
			// 
			this.PanelYV12.AccessibleDescription = ((string)(resources.GetObject("PanelYV12.AccessibleDescription")));
			this.PanelYV12.AccessibleName = ((string)(resources.GetObject("PanelYV12.AccessibleName")));
			this.PanelYV12.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelYV12.Anchor")));
			this.PanelYV12.AutoScroll = ((bool)(resources.GetObject("PanelYV12.AutoScroll")));
			this.PanelYV12.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelYV12.AutoScrollMargin")));
			this.PanelYV12.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelYV12.AutoScrollMinSize")));
			this.PanelYV12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelYV12.BackgroundImage")));
			this.PanelYV12.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.CheckBoxYV12});
			this.PanelYV12.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelYV12.Dock")));
			this.PanelYV12.Enabled = ((bool)(resources.GetObject("PanelYV12.Enabled")));
			this.PanelYV12.Font = ((System.Drawing.Font)(resources.GetObject("PanelYV12.Font")));
			this.PanelYV12.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelYV12.ImeMode")));
			this.PanelYV12.Location = ((System.Drawing.Point)(resources.GetObject("PanelYV12.Location")));
			this.PanelYV12.Name = "PanelYV12";
			this.PanelYV12.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelYV12.RightToLeft")));
			this.PanelYV12.Size = ((System.Drawing.Size)(resources.GetObject("PanelYV12.Size")));
			this.PanelYV12.TabIndex = ((int)(resources.GetObject("PanelYV12.TabIndex")));
			this.PanelYV12.TabStop = true;
			this.PanelYV12.Text = resources.GetString("PanelYV12.Text");
			this.PanelYV12.Visible = ((bool)(resources.GetObject("PanelYV12.Visible")));
			// 
			// CheckBoxYV12
			// 
			this.CheckBoxYV12.AccessibleDescription = ((string)(resources.GetObject("CheckBoxYV12.AccessibleDescription")));
			this.CheckBoxYV12.AccessibleName = ((string)(resources.GetObject("CheckBoxYV12.AccessibleName")));
			this.CheckBoxYV12.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxYV12.Anchor")));
			this.CheckBoxYV12.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxYV12.Appearance")));
			this.CheckBoxYV12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxYV12.BackgroundImage")));
			this.CheckBoxYV12.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxYV12.CheckAlign")));
			this.CheckBoxYV12.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxYV12.Dock")));
			this.CheckBoxYV12.Enabled = ((bool)(resources.GetObject("CheckBoxYV12.Enabled")));
			this.CheckBoxYV12.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxYV12.FlatStyle")));
			this.CheckBoxYV12.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxYV12.Font")));
			this.CheckBoxYV12.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxYV12.Image")));
			this.CheckBoxYV12.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxYV12.ImageAlign")));
			this.CheckBoxYV12.ImageIndex = ((int)(resources.GetObject("CheckBoxYV12.ImageIndex")));
			this.CheckBoxYV12.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxYV12.ImeMode")));
			this.CheckBoxYV12.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxYV12.Location")));
			this.CheckBoxYV12.Name = "CheckBoxYV12";
			this.CheckBoxYV12.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxYV12.RightToLeft")));
			this.CheckBoxYV12.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxYV12.Size")));
			this.CheckBoxYV12.TabIndex = ((int)(resources.GetObject("CheckBoxYV12.TabIndex")));
			this.CheckBoxYV12.Text = resources.GetString("CheckBoxYV12.Text");
			this.CheckBoxYV12.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxYV12.TextAlign")));
			this.CheckBoxYV12.Visible = ((bool)(resources.GetObject("CheckBoxYV12.Visible")));
			this.CheckBoxYV12.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// PanelBusMastering
			// 
			this.PanelBusMastering.AccessibleDescription = ((string)(resources.GetObject("PanelBusMastering.AccessibleDescription")));
			this.PanelBusMastering.AccessibleName = ((string)(resources.GetObject("PanelBusMastering.AccessibleName")));
			this.PanelBusMastering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelBusMastering.Anchor")));
			this.PanelBusMastering.AutoScroll = ((bool)(resources.GetObject("PanelBusMastering.AutoScroll")));
			this.PanelBusMastering.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelBusMastering.AutoScrollMargin")));
			this.PanelBusMastering.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelBusMastering.AutoScrollMinSize")));
			this.PanelBusMastering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelBusMastering.BackgroundImage")));
			this.PanelBusMastering.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.CheckBoxBusMastering});
			this.PanelBusMastering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelBusMastering.Dock")));
			this.PanelBusMastering.Enabled = ((bool)(resources.GetObject("PanelBusMastering.Enabled")));
			this.PanelBusMastering.Font = ((System.Drawing.Font)(resources.GetObject("PanelBusMastering.Font")));
			this.PanelBusMastering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelBusMastering.ImeMode")));
			this.PanelBusMastering.Location = ((System.Drawing.Point)(resources.GetObject("PanelBusMastering.Location")));
			this.PanelBusMastering.Name = "PanelBusMastering";
			this.PanelBusMastering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelBusMastering.RightToLeft")));
			this.PanelBusMastering.Size = ((System.Drawing.Size)(resources.GetObject("PanelBusMastering.Size")));
			this.PanelBusMastering.TabIndex = ((int)(resources.GetObject("PanelBusMastering.TabIndex")));
			this.PanelBusMastering.TabStop = true;
			this.PanelBusMastering.Text = resources.GetString("PanelBusMastering.Text");
			this.PanelBusMastering.Visible = ((bool)(resources.GetObject("PanelBusMastering.Visible")));
			// 
			// CheckBoxBusMastering
			// 
			this.CheckBoxBusMastering.AccessibleDescription = ((string)(resources.GetObject("CheckBoxBusMastering.AccessibleDescription")));
			this.CheckBoxBusMastering.AccessibleName = ((string)(resources.GetObject("CheckBoxBusMastering.AccessibleName")));
			this.CheckBoxBusMastering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxBusMastering.Anchor")));
			this.CheckBoxBusMastering.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxBusMastering.Appearance")));
			this.CheckBoxBusMastering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxBusMastering.BackgroundImage")));
			this.CheckBoxBusMastering.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxBusMastering.CheckAlign")));
			this.CheckBoxBusMastering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxBusMastering.Dock")));
			this.CheckBoxBusMastering.Enabled = ((bool)(resources.GetObject("CheckBoxBusMastering.Enabled")));
			this.CheckBoxBusMastering.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxBusMastering.FlatStyle")));
			this.CheckBoxBusMastering.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxBusMastering.Font")));
			this.CheckBoxBusMastering.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxBusMastering.Image")));
			this.CheckBoxBusMastering.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxBusMastering.ImageAlign")));
			this.CheckBoxBusMastering.ImageIndex = ((int)(resources.GetObject("CheckBoxBusMastering.ImageIndex")));
			this.CheckBoxBusMastering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxBusMastering.ImeMode")));
			this.CheckBoxBusMastering.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxBusMastering.Location")));
			this.CheckBoxBusMastering.Name = "CheckBoxBusMastering";
			this.CheckBoxBusMastering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxBusMastering.RightToLeft")));
			this.CheckBoxBusMastering.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxBusMastering.Size")));
			this.CheckBoxBusMastering.TabIndex = ((int)(resources.GetObject("CheckBoxBusMastering.TabIndex")));
			this.CheckBoxBusMastering.Text = resources.GetString("CheckBoxBusMastering.Text");
			this.CheckBoxBusMastering.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxBusMastering.TextAlign")));
			this.CheckBoxBusMastering.Visible = ((bool)(resources.GetObject("CheckBoxBusMastering.Visible")));
			this.CheckBoxBusMastering.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// PanelAltFillPoly
			// 
			this.PanelAltFillPoly.AccessibleDescription = ((string)(resources.GetObject("PanelAltFillPoly.AccessibleDescription")));
			this.PanelAltFillPoly.AccessibleName = ((string)(resources.GetObject("PanelAltFillPoly.AccessibleName")));
			this.PanelAltFillPoly.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelAltFillPoly.Anchor")));
			this.PanelAltFillPoly.AutoScroll = ((bool)(resources.GetObject("PanelAltFillPoly.AutoScroll")));
			this.PanelAltFillPoly.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelAltFillPoly.AutoScrollMargin")));
			this.PanelAltFillPoly.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelAltFillPoly.AutoScrollMinSize")));
			this.PanelAltFillPoly.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelAltFillPoly.BackgroundImage")));
			this.PanelAltFillPoly.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.CheckBoxAltFillPoly});
			this.PanelAltFillPoly.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelAltFillPoly.Dock")));
			this.PanelAltFillPoly.Enabled = ((bool)(resources.GetObject("PanelAltFillPoly.Enabled")));
			this.PanelAltFillPoly.Font = ((System.Drawing.Font)(resources.GetObject("PanelAltFillPoly.Font")));
			this.PanelAltFillPoly.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelAltFillPoly.ImeMode")));
			this.PanelAltFillPoly.Location = ((System.Drawing.Point)(resources.GetObject("PanelAltFillPoly.Location")));
			this.PanelAltFillPoly.Name = "PanelAltFillPoly";
			this.PanelAltFillPoly.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelAltFillPoly.RightToLeft")));
			this.PanelAltFillPoly.Size = ((System.Drawing.Size)(resources.GetObject("PanelAltFillPoly.Size")));
			this.PanelAltFillPoly.TabIndex = ((int)(resources.GetObject("PanelAltFillPoly.TabIndex")));
			this.PanelAltFillPoly.TabStop = true;
			this.PanelAltFillPoly.Text = resources.GetString("PanelAltFillPoly.Text");
			this.PanelAltFillPoly.Visible = ((bool)(resources.GetObject("PanelAltFillPoly.Visible")));
			// 
			// CheckBoxAltFillPoly
			// 
			this.CheckBoxAltFillPoly.AccessibleDescription = ((string)(resources.GetObject("CheckBoxAltFillPoly.AccessibleDescription")));
			this.CheckBoxAltFillPoly.AccessibleName = ((string)(resources.GetObject("CheckBoxAltFillPoly.AccessibleName")));
			this.CheckBoxAltFillPoly.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxAltFillPoly.Anchor")));
			this.CheckBoxAltFillPoly.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxAltFillPoly.Appearance")));
			this.CheckBoxAltFillPoly.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxAltFillPoly.BackgroundImage")));
			this.CheckBoxAltFillPoly.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxAltFillPoly.CheckAlign")));
			this.CheckBoxAltFillPoly.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxAltFillPoly.Dock")));
			this.CheckBoxAltFillPoly.Enabled = ((bool)(resources.GetObject("CheckBoxAltFillPoly.Enabled")));
			this.CheckBoxAltFillPoly.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxAltFillPoly.FlatStyle")));
			this.CheckBoxAltFillPoly.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxAltFillPoly.Font")));
			this.CheckBoxAltFillPoly.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxAltFillPoly.Image")));
			this.CheckBoxAltFillPoly.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxAltFillPoly.ImageAlign")));
			this.CheckBoxAltFillPoly.ImageIndex = ((int)(resources.GetObject("CheckBoxAltFillPoly.ImageIndex")));
			this.CheckBoxAltFillPoly.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxAltFillPoly.ImeMode")));
			this.CheckBoxAltFillPoly.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxAltFillPoly.Location")));
			this.CheckBoxAltFillPoly.Name = "CheckBoxAltFillPoly";
			this.CheckBoxAltFillPoly.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxAltFillPoly.RightToLeft")));
			this.CheckBoxAltFillPoly.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxAltFillPoly.Size")));
			this.CheckBoxAltFillPoly.TabIndex = ((int)(resources.GetObject("CheckBoxAltFillPoly.TabIndex")));
			this.CheckBoxAltFillPoly.Text = resources.GetString("CheckBoxAltFillPoly.Text");
			this.CheckBoxAltFillPoly.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxAltFillPoly.TextAlign")));
			this.CheckBoxAltFillPoly.Visible = ((bool)(resources.GetObject("CheckBoxAltFillPoly.Visible")));
			this.CheckBoxAltFillPoly.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// PanelDevBits
			// 
			this.PanelDevBits.AccessibleDescription = ((string)(resources.GetObject("PanelDevBits.AccessibleDescription")));
			this.PanelDevBits.AccessibleName = ((string)(resources.GetObject("PanelDevBits.AccessibleName")));
			this.PanelDevBits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDevBits.Anchor")));
			this.PanelDevBits.AutoScroll = ((bool)(resources.GetObject("PanelDevBits.AutoScroll")));
			this.PanelDevBits.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDevBits.AutoScrollMargin")));
			this.PanelDevBits.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDevBits.AutoScrollMinSize")));
			this.PanelDevBits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDevBits.BackgroundImage")));
			this.PanelDevBits.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.CheckBoxDevBits});
			this.PanelDevBits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDevBits.Dock")));
			this.PanelDevBits.Enabled = ((bool)(resources.GetObject("PanelDevBits.Enabled")));
			this.PanelDevBits.Font = ((System.Drawing.Font)(resources.GetObject("PanelDevBits.Font")));
			this.PanelDevBits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDevBits.ImeMode")));
			this.PanelDevBits.Location = ((System.Drawing.Point)(resources.GetObject("PanelDevBits.Location")));
			this.PanelDevBits.Name = "PanelDevBits";
			this.PanelDevBits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDevBits.RightToLeft")));
			this.PanelDevBits.Size = ((System.Drawing.Size)(resources.GetObject("PanelDevBits.Size")));
			this.PanelDevBits.TabIndex = ((int)(resources.GetObject("PanelDevBits.TabIndex")));
			this.PanelDevBits.TabStop = true;
			this.PanelDevBits.Text = resources.GetString("PanelDevBits.Text");
			this.PanelDevBits.Visible = ((bool)(resources.GetObject("PanelDevBits.Visible")));
			// 
			// CheckBoxDevBits
			// 
			this.CheckBoxDevBits.AccessibleDescription = ((string)(resources.GetObject("CheckBoxDevBits.AccessibleDescription")));
			this.CheckBoxDevBits.AccessibleName = ((string)(resources.GetObject("CheckBoxDevBits.AccessibleName")));
			this.CheckBoxDevBits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxDevBits.Anchor")));
			this.CheckBoxDevBits.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxDevBits.Appearance")));
			this.CheckBoxDevBits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxDevBits.BackgroundImage")));
			this.CheckBoxDevBits.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxDevBits.CheckAlign")));
			this.CheckBoxDevBits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxDevBits.Dock")));
			this.CheckBoxDevBits.Enabled = ((bool)(resources.GetObject("CheckBoxDevBits.Enabled")));
			this.CheckBoxDevBits.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxDevBits.FlatStyle")));
			this.CheckBoxDevBits.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxDevBits.Font")));
			this.CheckBoxDevBits.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxDevBits.Image")));
			this.CheckBoxDevBits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxDevBits.ImageAlign")));
			this.CheckBoxDevBits.ImageIndex = ((int)(resources.GetObject("CheckBoxDevBits.ImageIndex")));
			this.CheckBoxDevBits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxDevBits.ImeMode")));
			this.CheckBoxDevBits.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxDevBits.Location")));
			this.CheckBoxDevBits.Name = "CheckBoxDevBits";
			this.CheckBoxDevBits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxDevBits.RightToLeft")));
			this.CheckBoxDevBits.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxDevBits.Size")));
			this.CheckBoxDevBits.TabIndex = ((int)(resources.GetObject("CheckBoxDevBits.TabIndex")));
			this.CheckBoxDevBits.Text = resources.GetString("CheckBoxDevBits.Text");
			this.CheckBoxDevBits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxDevBits.TextAlign")));
			this.CheckBoxDevBits.Visible = ((bool)(resources.GetObject("CheckBoxDevBits.Visible")));
			this.CheckBoxDevBits.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOK.AccessibleDescription")));
			this.ImageLinkOK.AccessibleName = ((string)(resources.GetObject("ImageLinkOK.AccessibleName")));
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
			this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
			this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
			this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
			this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
			this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
			this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
			this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
			this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.HoveringImage")));
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkOK.Image")));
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
			// ImageLinkApply
			// 
			this.ImageLinkApply.AccessibleDescription = ((string)(resources.GetObject("ImageLinkApply.AccessibleDescription")));
			this.ImageLinkApply.AccessibleName = ((string)(resources.GetObject("ImageLinkApply.AccessibleName")));
			this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkApply.Anchor")));
			this.ImageLinkApply.AutoScroll = ((bool)(resources.GetObject("ImageLinkApply.AutoScroll")));
			this.ImageLinkApply.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMargin")));
			this.ImageLinkApply.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMinSize")));
			this.ImageLinkApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.BackgroundImage")));
			this.ImageLinkApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkApply.Dock")));
			this.ImageLinkApply.Enabled = ((bool)(resources.GetObject("ImageLinkApply.Enabled")));
			this.ImageLinkApply.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkApply.Font")));
			this.ImageLinkApply.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkApply.HoveringImage")));
			this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkApply.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkApply.Image")));
			this.ImageLinkApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkApply.ImeMode")));
			this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkApply.Location")));
			this.ImageLinkApply.Name = "ImageLinkApply";
			this.ImageLinkApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkApply.RightToLeft")));
			this.ImageLinkApply.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.Size")));
			this.ImageLinkApply.TabIndex = ((int)(resources.GetObject("ImageLinkApply.TabIndex")));
			this.ImageLinkApply.TabStop = true;
			this.ImageLinkApply.Text = resources.GetString("ImageLinkApply.Text");
			this.ImageLinkApply.Visible = ((bool)(resources.GetObject("ImageLinkApply.Visible")));
			this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCancel.AccessibleDescription")));
			this.ImageLinkCancel.AccessibleName = ((string)(resources.GetObject("ImageLinkCancel.AccessibleName")));
			this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCancel.Anchor")));
			this.ImageLinkCancel.AutoScroll = ((bool)(resources.GetObject("ImageLinkCancel.AutoScroll")));
			this.ImageLinkCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMargin")));
			this.ImageLinkCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMinSize")));
			this.ImageLinkCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.BackgroundImage")));
			this.ImageLinkCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCancel.Dock")));
			this.ImageLinkCancel.Enabled = ((bool)(resources.GetObject("ImageLinkCancel.Enabled")));
			this.ImageLinkCancel.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCancel.Font")));
			this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.HoveringImage")));
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCancel.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkCancel.Image")));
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
			// PanelTroubleshooting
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
																		  this.ImageLinkOK,
																		  this.ImageLinkApply,
																		  this.ImageLinkCancel,
																		  this.PanelContainer});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelTroubleshooting";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelTroubleshooting_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelTroubleshooting_Load);
			this.PanelContainer.ResumeLayout(false);
			this.PanelFlipOverlayVSync.ResumeLayout(false);
			this.PanelYV12.ResumeLayout(false);
			this.PanelBusMastering.ResumeLayout(false);
			this.PanelAltFillPoly.ResumeLayout(false);
			this.PanelDevBits.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IPowerDeskPage
		/// <summary>
		/// Validate also inserts this title into its page-invalid message.
		/// </summary>
		string IPowerDeskPage.TitleText
		{
			get { return StaticManagers.StringManager.GetString("PanelTitle.Help.TroubleshootingSettings"); }
		}

		/// <summary>
		/// The image is read on first access and then reused.
		/// </summary>
		private Image mDefaultImage = null;
		Image IPowerDeskPage.DefaultImage
		{
			get 
			{
				if(null == mDefaultImage)
				{
					// The image is read from the executing assembly's resources under the name
					// Documentation.png.
					mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Documentation.png");
				}
				return mDefaultImage; 
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return StaticManagers.StringManager.GetString("PanelTroubleshooting.Description.Default"); }
		}

		/// <summary>
		/// This guard makes registering and unregistering repeatable: a second Register adds no
		/// duplicate handlers, and an extra Unregister does nothing.
		/// </summary>
		private bool mEventsRegistred = false;
		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			if(false == mEventsRegistred)
			{
				// Each settings object is checked separately, so registering before any device is
				// set subscribes nothing.
				if(null != mAdapterSettings)
				{
					mAdapterSettings.AdapterSettingsChanged += new AdapterSettingsChangeHandler(AdapterSettingsChanged);
				}
				if(null != mDisplaySettings)
				{
					mDisplaySettings.DisplaySettingsChanged += new DisplaySettingsChangeHandler(DisplaySettingsChanged);
				}
				// The flag becomes true even when both objects are null. The InitialDevice setter
				// unregisters first, which clears the flag, so its following Register still
				// subscribes to the new objects.
				mEventsRegistred = true;
			}
		}
		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			if(mEventsRegistred)
			{
				if(null != mAdapterSettings)
				{
					// Removal uses a new delegate for the same method and target, which .NET
					// delegate equality matches to the one added.
					mAdapterSettings.AdapterSettingsChanged -= new AdapterSettingsChangeHandler(AdapterSettingsChanged);
				}
				if(null != mDisplaySettings)
				{
					mDisplaySettings.DisplaySettingsChanged -= new DisplaySettingsChangeHandler(DisplaySettingsChanged);
				}
				mEventsRegistred = false;
			}
		}
		#endregion IPowerDeskPage

		#region IPageDeviceSpecific
		object IPageDeviceSpecific.InitialDevice
		{
			// This is the wrapped compatible adapter, not necessarily the object that was
			// assigned. Refresh passes it back into the setter, which casts it to IAdapter and
			// checks it again.
			get { return mAdapter; }
			// The setter rejects incompatible devices with ArgumentException, then swaps in the
			// new adapter. Display settings are always rebuilt, but adapter settings are rebuilt
			// only when the adapter or its safe display changed.
			set
			{
				// A value that is not an IAdapter becomes null here and is passed to IsCompatible
				// as null.
				IAdapter devTemp = value as IAdapter;

				if(false == PowerDeskCompatibleAdapter.IsCompatible(devTemp))
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

				// The old adapter is captured before mAdapter is overwritten, so the change test
				// below can compare old with new.
				IAdapter previousAdapter = mAdapter;
				// On the first assignment the previous values are null, so the comparison below is
				// what leads to the adapter settings being created.
				IPowerDeskCompatibleDisplay previousSafeDisplay = null;
				// The earlier safe display is taken only once an adapter exists; before that, the
				// comparison value stays null.
				if(null != mAdapter)
				{
					previousSafeDisplay = mSafeDisplay;
				}

				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(devTemp);
				// The safe display is read from the new adapter and kept for the next assignment's
				// comparison.
				mSafeDisplay = mAdapter.SafeDisplay;

				// to avoid recreating the AdapterSettings (UnsupportedFeature use the SafeDisplay...)
				bool adapterChanged = false;
				// Suppose the same adapter is reassigned, for example through Refresh, and its
				// safe display is unchanged. adapterChanged then stays false, and the existing
				// adapter settings object is kept.
				if(false == mAdapter.Equals(previousAdapter)
					|| false == mSafeDisplay.Equals(previousSafeDisplay))
				{
					adapterChanged = true;
				}

				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
				// Index 0 requires the adapter to expose at least one compatible display.
				mDisplay = mAdapter.PowerDeskCompatibleDisplays[0];
				// The unregister call above detaches handlers from the old settings objects before
				// they are replaced. The register call below attaches handlers to whichever
				// objects are current, whether new or kept.
				mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mDisplay);
				if(adapterChanged)
				{
					mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
				}
				((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();

				// While the page is hidden, reloading waits for VisibleChanged, which runs the
				// same four steps.
				if(this.Visible)
				{
					// The order matters: visibility first, then values for visible boxes only,
					// then the snapshot, then the Apply comparison.
					InitAllControls();
					UpdateAllControls();
					UpdateLastAppliedSettings();
					UpdateApplyState();
				}
			}
		}

		/// <summary>
		/// This re-assigns the current device through the setter, which rebuilds the settings and
		/// reloads the controls. It does nothing before a device has been set.
		/// </summary>
		void IPageDeviceSpecific.Refresh()
		{
			// The getter returns mAdapter, which is null until a device has been set.
			object devTemp = ((IPageDeviceSpecific)this).InitialDevice;

			if(null != devTemp)
			{
				((IPageDeviceSpecific)this).InitialDevice = devTemp;
			}
		}

		/// <summary>
		/// Only the adapter's Valid flag is checked. When it is false, details gets the formatted
		/// page-invalid message followed by the device-invalid line. Otherwise details stays empty.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// Both flags are cleared by the same single condition, so the message header and the
			// device-invalid line always appear together.
			bool ret = true;
			bool valid = true;
			// details starts empty, so a valid adapter returns true with an empty string.
			details = "";

			if(false == ((IAdapter)mAdapter).Valid)
			{
				ret = valid = false;
			}

			if(false == ret)
			{
				string temp = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				// The localized template receives the page title as its only format argument.
				details = String.Format(temp, ((IPowerDeskPage)this).TitleText);
			}

			if(false == valid)
			{
				// A CR-LF line break separates the header from the device-invalid line.
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			return ret;
		}
		#endregion IPageDeviceSpecific

		#region Event Handlers

		/// <summary>
		/// Each option's panel and its checkbox get the same description, so hovering over either
		/// one shows that text.
		/// </summary>
		private void PanelTroubleshooting_Load(object sender, System.EventArgs e)
		{
			// The direct cast throws if the top-level control is not a FormControlPanel. No null
			// or type check is made.
			FormControlPanel ctrlTop = (FormControlPanel)this.TopLevelControl;
			mDescManager = ctrlTop.ControlDescriptionManager;

			String strPanelDescTmp = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.AltFillPoly");
			mDescManager.AddControl(this.PanelAltFillPoly, strPanelDescTmp);
			mDescManager.AddControl(this.CheckBoxAltFillPoly, strPanelDescTmp);

			strPanelDescTmp = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.DevBits");
			mDescManager.AddControl(this.PanelDevBits, strPanelDescTmp);
			mDescManager.AddControl(this.CheckBoxDevBits, strPanelDescTmp);

			strPanelDescTmp = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.BusMastering");
			mDescManager.AddControl(this.PanelBusMastering, strPanelDescTmp);
			mDescManager.AddControl(this.CheckBoxBusMastering, strPanelDescTmp);

			strPanelDescTmp = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.YV12");
			mDescManager.AddControl(this.PanelYV12, strPanelDescTmp);
			mDescManager.AddControl(this.CheckBoxYV12, strPanelDescTmp);

			strPanelDescTmp = StaticManagers.StringManager.GetString("TroubleshootingPanel.Description.FlipOverlayOnVSync");
			mDescManager.AddControl(this.PanelFlipOverlayVSync, strPanelDescTmp);
			mDescManager.AddControl(this.CheckBoxFlipOverlayVSync, strPanelDescTmp);

			// The three action links get the shared control-panel descriptions instead of
			// page-specific text.
			String strTmp = StaticManagers.StringManager.GetString("ControlPanel.Description.Apply");
			mDescManager.AddControl(this.ImageLinkApply, strTmp);

			strTmp = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");
			mDescManager.AddControl(this.ImageLinkCancel, strTmp);

			strTmp = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
			mDescManager.AddControl(this.ImageLinkOK, strTmp);
		}

		/// <summary>
		/// Showing the page re-reads the settings, which overwrites any unapplied checkbox edits.
		/// </summary>
		private void PanelTroubleshooting_VisibleChanged(object sender, System.EventArgs e)
		{
			// Becoming hidden runs nothing here, so checkbox values and the snapshot stay as they
			// were until the page is shown again.
			if(this.Visible)
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyState();
			}
		}
		#endregion Event Handlers

		#region Private Methods
		/// <summary>
		/// Adapter settings decide the first three options and display settings the last two. A
		/// panel that is not adjustable is hidden, so its child checkbox reports Visible as false,
		/// and UpdateAllControls relies on that. An invalid driver state is only logged; any other
		/// error is logged and shown.
		/// </summary>
		private void InitAllControls()
		{
			try
			{
				// In this chained assignment, the IsAdjustable result goes to Enabled and then to
				// Visible. If BusMastering is not adjustable, for example, the panel ends up both
				// hidden and disabled.
				this.PanelBusMastering.Visible = this.PanelBusMastering.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.BusMastering);
				// The YV12 panel is governed by the SetPitchToWidth setting id, not by an id of
				// its own.
				this.PanelYV12.Visible = this.PanelYV12.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidth);
				this.PanelFlipOverlayVSync.Visible = this.PanelFlipOverlayVSync.Enabled = mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync);

				// These two options come from the display settings, so they reflect only the
				// adapter's first compatible display.
				this.PanelDevBits.Visible = this.PanelDevBits.Enabled = mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching);
				this.PanelAltFillPoly.Visible = this.PanelAltFillPoly.Enabled = mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons);
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
                // If an IsAdjustable call throws partway through, the panels after it keep the
                // visibility they had before. This catch only logs and shows no message.
                Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				// Unexpected errors are logged and also reported to the user in an owned dialog
				// that carries the exception message.
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this,
					StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Only visible checkboxes are loaded; hidden ones keep their earlier Checked value. The
		/// flag is reset after the try, and both catches swallow their exceptions, so it is always
		/// cleared.
		/// </summary>
		private void UpdateAllControls()
		{
			// The flag is set before the first Checked assignment. CheckedChanged events raised
			// during this load then skip UpdateApplyState, which would otherwise compare against a
			// stale snapshot.
			mInternalUpdate = true;
			try
			{
				if(this.CheckBoxBusMastering.Visible)
				{
					// Setting Checked to its current value raises no CheckedChanged, and setting a
					// new value is absorbed by mInternalUpdate.
					this.CheckBoxBusMastering.Checked = mAdapterSettings.BusMastering;
				}
				if(this.CheckBoxYV12.Visible)
				{
					// Checked maps to UsePitchAsWidth. ApplySettings maps unchecked to
					// UseWidthAsPitch.
					this.CheckBoxYV12.Checked = (SetPitchToWidth.UsePitchAsWidth == mAdapterSettings.SetPitchToWidth);
				}
				if(this.CheckBoxFlipOverlayVSync.Visible)
				{
					// Checked means Synchronous and unchecked means Asynchronous, mirroring
					// ApplySettings.
					this.CheckBoxFlipOverlayVSync.Checked = (FlipOverlayOnVSync.Synchronous == mAdapterSettings.FlipOverlayOnVSync);
				}

				if(this.CheckBoxDevBits.Visible)
				{
					// Display options read from mDisplaySettings, which belongs to the first
					// compatible display only.
					this.CheckBoxDevBits.Checked = mDisplaySettings.DeviceBitmapCaching;
				}
				if(this.CheckBoxAltFillPoly.Visible)
				{
					this.CheckBoxAltFillPoly.Checked = mDisplaySettings.AlternateFillPolygons;
				}
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
                Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				Log.WriteException(ex);
				MessageBoxEx.ShowOwnedWithDetails(this,
					StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
			// The flag is cleared after both catch blocks. Edits made by the user after this point
			// trigger UpdateApplyState again.
			mInternalUpdate = false;
		}

		/// <summary>
		/// An option is written only if it is adjustable and its checkbox differs from the
		/// snapshot. For example, a snapshot of false and a checked BusMastering box sets
		/// BusMastering to true, while untouched options are not assigned.
		/// </summary>
		private void ApplySettings()
		{
			try
			{
				// Adjustability is queried again at apply time rather than taken from panel
				// visibility, so an option that stopped being adjustable is skipped.
				if(mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.BusMastering)
					&& mCheckBoxBusMastering != CheckBoxBusMastering.Checked)
				{
					mAdapterSettings.BusMastering = CheckBoxBusMastering.Checked;
				}

				if(mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidth)
					&& mCheckBoxYV12 != CheckBoxYV12.Checked)
				{
					// For example, a snapshot of false and a now-checked box writes
					// UsePitchAsWidth. A snapshot of true and an unchecked box writes
					// UseWidthAsPitch.
					if(CheckBoxYV12.Checked)
					{
						mAdapterSettings.SetPitchToWidth = SetPitchToWidth.UsePitchAsWidth;
					}
					else
					{
						mAdapterSettings.SetPitchToWidth = SetPitchToWidth.UseWidthAsPitch;
					}
				}

				if(mAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync)
					&& mCheckBoxFlipOverlayOnVSync != CheckBoxFlipOverlayVSync.Checked)
				{
					// Checked writes Synchronous and unchecked writes Asynchronous, the reverse of
					// the mapping UpdateAllControls reads.
					if(CheckBoxFlipOverlayVSync.Checked)
					{
						mAdapterSettings.FlipOverlayOnVSync = FlipOverlayOnVSync.Synchronous;
					}
					else
					{
						mAdapterSettings.FlipOverlayOnVSync = FlipOverlayOnVSync.Asynchronous;
					}
				}

				// Display options are written through mDisplaySettings, under the same rule of
				// adjustable and changed from the snapshot.
				if(mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.DeviceBitmapCaching)
					&& mCheckBoxDevBits != CheckBoxDevBits.Checked)
				{
					mDisplaySettings.DeviceBitmapCaching = CheckBoxDevBits.Checked;
				}

				if(mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.AlternateFillPolygons)
					&& mCheckBoxAltFillPoly != CheckBoxAltFillPoly.Checked)
				{
					mDisplaySettings.AlternateFillPolygons = CheckBoxAltFillPoly.Checked;
				}

				// Both settings objects are passed together, even when only one of them was
				// modified.
				IApplicable[] settings = {mAdapterSettings, mDisplaySettings};
				// Any prompt, and the actual application of the values assigned above, happen
				// inside Applier.PromptAndApply.
				Applier.PromptAndApply(this, settings);
			}
			catch(Matrox.PowerDesk.Escapes.DriverStateInvalidException ex)
			{
                // When this catch runs, the snapshot is left untouched. Apply_Click reloads
                // afterwards, while OK simply closes the panel.
                Matrox.PowerDesk.Log.WriteException(ex);
			}
			catch(Exception ex)
			{
				// The generic failure path logs first and then shows the error dialog owned by
				// this page.
				Log.WriteException(ex);

				MessageBoxEx.ShowOwnedWithDetails(this,
					StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// This must follow UpdateAllControls so the snapshot matches the values just read. Hidden
		/// checkboxes are included, which keeps UpdateApplyState's comparison consistent.
		/// </summary>
		private void UpdateLastAppliedSettings()
		{
			// All five boxes are copied, including hidden ones that still hold values from an
			// earlier load.
			mCheckBoxBusMastering = CheckBoxBusMastering.Checked;
			mCheckBoxYV12 = CheckBoxYV12.Checked;
			mCheckBoxFlipOverlayOnVSync = CheckBoxFlipOverlayVSync.Checked;
			mCheckBoxAltFillPoly = CheckBoxAltFillPoly.Checked;
			mCheckBoxDevBits = CheckBoxDevBits.Checked;
		}

		/// <summary>
		/// Apply is enabled when any checkbox differs from the snapshot. Toggling a box twice
		/// returns it to the snapshot value and disables Apply again.
		/// </summary>
		private void UpdateApplyState()
		{
			// One mismatching box is enough to enable Apply. The checks stop at the first
			// difference.
			if(mCheckBoxBusMastering != CheckBoxBusMastering.Checked
				|| mCheckBoxYV12 != CheckBoxYV12.Checked
				|| mCheckBoxFlipOverlayOnVSync != CheckBoxFlipOverlayVSync.Checked
				|| mCheckBoxAltFillPoly != CheckBoxAltFillPoly.Checked
				|| mCheckBoxDevBits != CheckBoxDevBits.Checked)
			{
				this.ImageLinkApply.Enabled = true;
			}
			else
			{
				this.ImageLinkApply.Enabled = false;
			}
		}

		/// <summary>
		/// Checkbox values are not reverted here. The next VisibleChanged reloads them.
		/// </summary>
		private void ClosePanel()
		{
			// As in the Load handler, the page assumes a FormControlPanel host.
			FormControlPanel ctrlTop = (FormControlPanel)this.TopLevelControl;
			// Navigation goes back to the previous sub-panel. This page's settings objects and
			// event subscriptions are left as they are.
			ctrlTop.ShowPreviousSubPanel();
		}
		#endregion Private Methods

		#region Event Handlers
		/// <summary>
		/// Notifications this page raises itself are ignored. Any other sender triggers a full
		/// reload, which discards pending edits.
		/// </summary>
		private void AdapterSettingsChanged(object sender)
		{
			// The sender is compared by reference with this page instance.
			if(sender != this)
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyState();
			}
		}

		private void DisplaySettingsChanged(object sender)
		{
			// A display-level change reloads every option, including the adapter-level ones, using
			// the same four steps as the adapter handler.
			if(sender != this)
			{
				InitAllControls();
				UpdateAllControls();
				UpdateLastAppliedSettings();
				UpdateApplyState();
			}
		}

		private void CheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Edits made by the user recompute Apply at once. Loads made by the code are skipped,
			// and Apply is recomputed afterwards by the caller.
			if(false == mInternalUpdate)
			{
				UpdateApplyState();
			}
		}

		/// <summary>
		/// Cancel only navigates away; unapplied edits are never written.
		/// </summary>
		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel does not reload or reset the snapshot; the next VisibleChanged does that.
			ClosePanel();
		}

		/// <summary>
		/// ApplySettings catches its own exceptions, so the panel closes even if applying fails.
		/// </summary>
		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// Settings are written before navigation, so the prompt appears while this page is
			// still shown.
			ApplySettings();
			ClosePanel();
		}

		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{
			// Reloading afterwards makes the snapshot reflect what the settings objects now
			// report, so Apply becomes disabled when they match the checkboxes.
			ApplySettings();

			// InitAllControls is not called here, so panel visibility stays as set by the last
			// full reload.
			UpdateAllControls();
			UpdateLastAppliedSettings();
			UpdateApplyState();
		}
		#endregion Event Handlers
	}
}
