/*
 * Builds a wizard page that, the first time it becomes visible, reloads the hook manager's
 * features from the registry and shows them in checkboxes and a policy combo box. Panels whose
 * stored policy the page cannot show are hidden. The hook manager is found among the lifetime
 * plugins and cached. GetObjectsToApply copies the shown controls into a HookSettings, whose
 * setters record which values were set in a flag mask. The returned applicable pairs an applier
 * that does no work with an attributes applier that writes only the flagged values back to the
 * features and saves each one to the registry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Hooks;
using Matrox.PowerDesk.Security.Configuration;
using Matrox.PowerDesk.MouseHook;
using Matrox.PowerDesk.Plugins;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// A wizard page whose only declared public members are its constructor and GetObjectsToApply.
	/// GetObjectsToApply should be called after the page has been shown, since both the controls
	/// and the cached hook manager are filled on first show.
	/// </summary>
	public class PageDesktopManagement : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each option's controls sit in their own panel inside PanelMainHost, so InitControls can
		/// hide a whole option by clearing one panel's Visible.
		/// </summary>
		private System.Windows.Forms.Panel PanelMaxView;
		private System.Windows.Forms.CheckBox CheckBoxMaxView;
		private System.Windows.Forms.Panel PanelMaxToDesktop;
		private System.Windows.Forms.CheckBox CheckBoxMaxToDesktop;
		private System.Windows.Forms.Panel PanelCenterPopup;
		/// <summary>
		/// The DropDownList style limits this box to its three resource strings. SelectedIndex is
		/// therefore either -1 or an index that GetObjectsToApply casts back to a center-dialog
		/// policy.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboBoxCenterPopup;
		private System.Windows.Forms.CheckBox CheckBoxCenterPopup;
		private System.Windows.Forms.Panel PanelSaveAppPos;
		private System.Windows.Forms.CheckBox CheckBoxSaveAppPos;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.Panel PanelMainHost;
		private System.Windows.Forms.Label LabelMoreOptions;
		private System.Windows.Forms.Panel PanelMatroxImage;
		private System.Windows.Forms.PictureBox PictureBoxMatrox;
		
		/// <summary>
		/// Set by the HookManager property on its first read. InitControls reads that property, so
		/// this field is filled once the page has been shown.
		/// </summary>
		private HookMgr mHookMgr = null;
		/// <summary>
		/// Guards InitControls so the registry is read into the controls only once.
		/// </summary>
		bool mInitialized = false;
		
		/// <summary>
		/// These start true and are cleared by InitControls when it hides a panel.
		/// GetObjectsToApply then leaves that option's settings unset, so a hidden option is never
		/// written back.
		/// </summary>
		bool mShowSaveWndApp = true;
		/// <summary>
		/// Of the four flags, InitControls clears only mShowCenterPopup and mShowMaxView.
		/// SaveAppPosition and MaximizeToDesktop are therefore assigned on every call to
		/// GetObjectsToApply.
		/// </summary>
		bool mShowCenterPopup = true;
		bool mShowMaxToDesktop = true;
		bool mShowMaxView = true;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls only. Nothing reads the hook manager or the registry until the page
		/// is first made visible.
		/// </summary>
		public PageDesktopManagement()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer
			// pass. The base call runs in both cases.
			if(disposing)
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PageDesktopManagement));
            this.PanelMainHost = new System.Windows.Forms.Panel();
            this.PanelMaxView = new System.Windows.Forms.Panel();
            this.CheckBoxMaxView = new System.Windows.Forms.CheckBox();
            this.PanelMaxToDesktop = new System.Windows.Forms.Panel();
            this.CheckBoxMaxToDesktop = new System.Windows.Forms.CheckBox();
            this.PanelCenterPopup = new System.Windows.Forms.Panel();
            this.ComboBoxCenterPopup = new System.Windows.Forms.ComboBox();
            this.CheckBoxCenterPopup = new System.Windows.Forms.CheckBox();
            this.PanelSaveAppPos = new System.Windows.Forms.Panel();
            this.CheckBoxSaveAppPos = new System.Windows.Forms.CheckBox();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelMoreOptions = new System.Windows.Forms.Label();
            this.PanelMatroxImage = new System.Windows.Forms.Panel();
            this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();
            this.PanelMainHost.SuspendLayout();
            this.PanelMaxView.SuspendLayout();
            this.PanelMaxToDesktop.SuspendLayout();
            this.PanelCenterPopup.SuspendLayout();
            this.PanelSaveAppPos.SuspendLayout();
            this.PanelMatroxImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMainHost
            // 
            this.PanelMainHost.AccessibleDescription = ((string)(resources.GetObject("PanelMainHost.AccessibleDescription")));
            this.PanelMainHost.AccessibleName = ((string)(resources.GetObject("PanelMainHost.AccessibleName")));
            this.PanelMainHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMainHost.Anchor")));
            this.PanelMainHost.AutoScroll = ((bool)(resources.GetObject("PanelMainHost.AutoScroll")));
            this.PanelMainHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMainHost.AutoScrollMargin")));
            this.PanelMainHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMainHost.AutoScrollMinSize")));
            this.PanelMainHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMainHost.BackgroundImage")));
            this.PanelMainHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelMainHost.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PanelMaxView,
            this.PanelMaxToDesktop,
            this.PanelCenterPopup,
            this.PanelSaveAppPos});
            this.PanelMainHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMainHost.Dock")));
            this.PanelMainHost.Enabled = ((bool)(resources.GetObject("PanelMainHost.Enabled")));
            this.PanelMainHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelMainHost.Font")));
            this.PanelMainHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMainHost.ImeMode")));
            this.PanelMainHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelMainHost.Location")));
            this.PanelMainHost.Name = "PanelMainHost";
            this.PanelMainHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMainHost.RightToLeft")));
            this.PanelMainHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelMainHost.Size")));
            this.PanelMainHost.TabIndex = ((int)(resources.GetObject("PanelMainHost.TabIndex")));
            this.PanelMainHost.TabStop = true;
            this.PanelMainHost.Text = resources.GetString("PanelMainHost.Text");
            this.PanelMainHost.Visible = ((bool)(resources.GetObject("PanelMainHost.Visible")));
            // 
            // PanelMaxView
            // 
            this.PanelMaxView.AccessibleDescription = ((string)(resources.GetObject("PanelMaxView.AccessibleDescription")));
            this.PanelMaxView.AccessibleName = ((string)(resources.GetObject("PanelMaxView.AccessibleName")));
            this.PanelMaxView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMaxView.Anchor")));
            this.PanelMaxView.AutoScroll = ((bool)(resources.GetObject("PanelMaxView.AutoScroll")));
            this.PanelMaxView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMaxView.AutoScrollMargin")));
            this.PanelMaxView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMaxView.AutoScrollMinSize")));
            this.PanelMaxView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMaxView.BackgroundImage")));
            this.PanelMaxView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.CheckBoxMaxView});
            this.PanelMaxView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMaxView.Dock")));
            this.PanelMaxView.Enabled = ((bool)(resources.GetObject("PanelMaxView.Enabled")));
            this.PanelMaxView.Font = ((System.Drawing.Font)(resources.GetObject("PanelMaxView.Font")));
            this.PanelMaxView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMaxView.ImeMode")));
            this.PanelMaxView.Location = ((System.Drawing.Point)(resources.GetObject("PanelMaxView.Location")));
            this.PanelMaxView.Name = "PanelMaxView";
            this.PanelMaxView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMaxView.RightToLeft")));
            this.PanelMaxView.Size = ((System.Drawing.Size)(resources.GetObject("PanelMaxView.Size")));
            this.PanelMaxView.TabIndex = ((int)(resources.GetObject("PanelMaxView.TabIndex")));
            this.PanelMaxView.TabStop = true;
            this.PanelMaxView.Text = resources.GetString("PanelMaxView.Text");
            this.PanelMaxView.Visible = ((bool)(resources.GetObject("PanelMaxView.Visible")));
            // 
            // CheckBoxMaxView
            // 
            this.CheckBoxMaxView.AccessibleDescription = ((string)(resources.GetObject("CheckBoxMaxView.AccessibleDescription")));
            this.CheckBoxMaxView.AccessibleName = ((string)(resources.GetObject("CheckBoxMaxView.AccessibleName")));
            this.CheckBoxMaxView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxMaxView.Anchor")));
            this.CheckBoxMaxView.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxMaxView.Appearance")));
            this.CheckBoxMaxView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxMaxView.BackgroundImage")));
            this.CheckBoxMaxView.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxMaxView.CheckAlign")));
            this.CheckBoxMaxView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxMaxView.Dock")));
            this.CheckBoxMaxView.Enabled = ((bool)(resources.GetObject("CheckBoxMaxView.Enabled")));
            this.CheckBoxMaxView.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxMaxView.FlatStyle")));
            this.CheckBoxMaxView.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxMaxView.Font")));
            this.CheckBoxMaxView.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxMaxView.Image")));
            this.CheckBoxMaxView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxMaxView.ImageAlign")));
            this.CheckBoxMaxView.ImageIndex = ((int)(resources.GetObject("CheckBoxMaxView.ImageIndex")));
            this.CheckBoxMaxView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxMaxView.ImeMode")));
            this.CheckBoxMaxView.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxMaxView.Location")));
            this.CheckBoxMaxView.Name = "CheckBoxMaxView";
            this.CheckBoxMaxView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxMaxView.RightToLeft")));
            this.CheckBoxMaxView.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxMaxView.Size")));
            this.CheckBoxMaxView.TabIndex = ((int)(resources.GetObject("CheckBoxMaxView.TabIndex")));
            this.CheckBoxMaxView.Text = resources.GetString("CheckBoxMaxView.Text");
            this.CheckBoxMaxView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxMaxView.TextAlign")));
            this.CheckBoxMaxView.Visible = ((bool)(resources.GetObject("CheckBoxMaxView.Visible")));
            // 
            // PanelMaxToDesktop
            // 
            this.PanelMaxToDesktop.AccessibleDescription = ((string)(resources.GetObject("PanelMaxToDesktop.AccessibleDescription")));
            this.PanelMaxToDesktop.AccessibleName = ((string)(resources.GetObject("PanelMaxToDesktop.AccessibleName")));
            this.PanelMaxToDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMaxToDesktop.Anchor")));
            this.PanelMaxToDesktop.AutoScroll = ((bool)(resources.GetObject("PanelMaxToDesktop.AutoScroll")));
            this.PanelMaxToDesktop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMaxToDesktop.AutoScrollMargin")));
            this.PanelMaxToDesktop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMaxToDesktop.AutoScrollMinSize")));
            this.PanelMaxToDesktop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMaxToDesktop.BackgroundImage")));
            this.PanelMaxToDesktop.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.CheckBoxMaxToDesktop});
            this.PanelMaxToDesktop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMaxToDesktop.Dock")));
            this.PanelMaxToDesktop.Enabled = ((bool)(resources.GetObject("PanelMaxToDesktop.Enabled")));
            this.PanelMaxToDesktop.Font = ((System.Drawing.Font)(resources.GetObject("PanelMaxToDesktop.Font")));
            this.PanelMaxToDesktop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMaxToDesktop.ImeMode")));
            this.PanelMaxToDesktop.Location = ((System.Drawing.Point)(resources.GetObject("PanelMaxToDesktop.Location")));
            this.PanelMaxToDesktop.Name = "PanelMaxToDesktop";
            this.PanelMaxToDesktop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMaxToDesktop.RightToLeft")));
            this.PanelMaxToDesktop.Size = ((System.Drawing.Size)(resources.GetObject("PanelMaxToDesktop.Size")));
            this.PanelMaxToDesktop.TabIndex = ((int)(resources.GetObject("PanelMaxToDesktop.TabIndex")));
            this.PanelMaxToDesktop.TabStop = true;
            this.PanelMaxToDesktop.Text = resources.GetString("PanelMaxToDesktop.Text");
            this.PanelMaxToDesktop.Visible = ((bool)(resources.GetObject("PanelMaxToDesktop.Visible")));
            // 
            // CheckBoxMaxToDesktop
            // 
            this.CheckBoxMaxToDesktop.AccessibleDescription = ((string)(resources.GetObject("CheckBoxMaxToDesktop.AccessibleDescription")));
            this.CheckBoxMaxToDesktop.AccessibleName = ((string)(resources.GetObject("CheckBoxMaxToDesktop.AccessibleName")));
            this.CheckBoxMaxToDesktop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxMaxToDesktop.Anchor")));
            this.CheckBoxMaxToDesktop.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxMaxToDesktop.Appearance")));
            this.CheckBoxMaxToDesktop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxMaxToDesktop.BackgroundImage")));
            this.CheckBoxMaxToDesktop.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxMaxToDesktop.CheckAlign")));
            this.CheckBoxMaxToDesktop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxMaxToDesktop.Dock")));
            this.CheckBoxMaxToDesktop.Enabled = ((bool)(resources.GetObject("CheckBoxMaxToDesktop.Enabled")));
            this.CheckBoxMaxToDesktop.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxMaxToDesktop.FlatStyle")));
            this.CheckBoxMaxToDesktop.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxMaxToDesktop.Font")));
            this.CheckBoxMaxToDesktop.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxMaxToDesktop.Image")));
            this.CheckBoxMaxToDesktop.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxMaxToDesktop.ImageAlign")));
            this.CheckBoxMaxToDesktop.ImageIndex = ((int)(resources.GetObject("CheckBoxMaxToDesktop.ImageIndex")));
            this.CheckBoxMaxToDesktop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxMaxToDesktop.ImeMode")));
            this.CheckBoxMaxToDesktop.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxMaxToDesktop.Location")));
            this.CheckBoxMaxToDesktop.Name = "CheckBoxMaxToDesktop";
            this.CheckBoxMaxToDesktop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxMaxToDesktop.RightToLeft")));
            this.CheckBoxMaxToDesktop.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxMaxToDesktop.Size")));
            this.CheckBoxMaxToDesktop.TabIndex = ((int)(resources.GetObject("CheckBoxMaxToDesktop.TabIndex")));
            this.CheckBoxMaxToDesktop.Text = resources.GetString("CheckBoxMaxToDesktop.Text");
            this.CheckBoxMaxToDesktop.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxMaxToDesktop.TextAlign")));
            this.CheckBoxMaxToDesktop.Visible = ((bool)(resources.GetObject("CheckBoxMaxToDesktop.Visible")));
            // 
            // PanelCenterPopup
            // 
            this.PanelCenterPopup.AccessibleDescription = ((string)(resources.GetObject("PanelCenterPopup.AccessibleDescription")));
            this.PanelCenterPopup.AccessibleName = ((string)(resources.GetObject("PanelCenterPopup.AccessibleName")));
            this.PanelCenterPopup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelCenterPopup.Anchor")));
            this.PanelCenterPopup.AutoScroll = ((bool)(resources.GetObject("PanelCenterPopup.AutoScroll")));
            this.PanelCenterPopup.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelCenterPopup.AutoScrollMargin")));
            this.PanelCenterPopup.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelCenterPopup.AutoScrollMinSize")));
            this.PanelCenterPopup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelCenterPopup.BackgroundImage")));
            this.PanelCenterPopup.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ComboBoxCenterPopup,
            this.CheckBoxCenterPopup});
            this.PanelCenterPopup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelCenterPopup.Dock")));
            this.PanelCenterPopup.Enabled = ((bool)(resources.GetObject("PanelCenterPopup.Enabled")));
            this.PanelCenterPopup.Font = ((System.Drawing.Font)(resources.GetObject("PanelCenterPopup.Font")));
            this.PanelCenterPopup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelCenterPopup.ImeMode")));
            this.PanelCenterPopup.Location = ((System.Drawing.Point)(resources.GetObject("PanelCenterPopup.Location")));
            this.PanelCenterPopup.Name = "PanelCenterPopup";
            this.PanelCenterPopup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelCenterPopup.RightToLeft")));
            this.PanelCenterPopup.Size = ((System.Drawing.Size)(resources.GetObject("PanelCenterPopup.Size")));
            this.PanelCenterPopup.TabIndex = ((int)(resources.GetObject("PanelCenterPopup.TabIndex")));
            this.PanelCenterPopup.TabStop = true;
            this.PanelCenterPopup.Text = resources.GetString("PanelCenterPopup.Text");
            this.PanelCenterPopup.Visible = ((bool)(resources.GetObject("PanelCenterPopup.Visible")));
            // 
            // ComboBoxCenterPopup
            // 
            this.ComboBoxCenterPopup.AccessibleDescription = ((string)(resources.GetObject("ComboBoxCenterPopup.AccessibleDescription")));
            this.ComboBoxCenterPopup.AccessibleName = ((string)(resources.GetObject("ComboBoxCenterPopup.AccessibleName")));
            this.ComboBoxCenterPopup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxCenterPopup.Anchor")));
            this.ComboBoxCenterPopup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxCenterPopup.BackgroundImage")));
            this.ComboBoxCenterPopup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxCenterPopup.Dock")));
            this.ComboBoxCenterPopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxCenterPopup.DropDownWidth = 256;
            this.ComboBoxCenterPopup.Enabled = ((bool)(resources.GetObject("ComboBoxCenterPopup.Enabled")));
            this.ComboBoxCenterPopup.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxCenterPopup.Font")));
            this.ComboBoxCenterPopup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxCenterPopup.ImeMode")));
            this.ComboBoxCenterPopup.IntegralHeight = ((bool)(resources.GetObject("ComboBoxCenterPopup.IntegralHeight")));
            this.ComboBoxCenterPopup.ItemHeight = ((int)(resources.GetObject("ComboBoxCenterPopup.ItemHeight")));
            this.ComboBoxCenterPopup.Items.AddRange(new object[] {
            resources.GetString("ComboBoxCenterPopup.Items.Items"),
            resources.GetString("ComboBoxCenterPopup.Items.Items1"),
            resources.GetString("ComboBoxCenterPopup.Items.Items2")});
            this.ComboBoxCenterPopup.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxCenterPopup.Location")));
            this.ComboBoxCenterPopup.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxCenterPopup.MaxDropDownItems")));
            this.ComboBoxCenterPopup.MaxLength = ((int)(resources.GetObject("ComboBoxCenterPopup.MaxLength")));
            this.ComboBoxCenterPopup.Name = "ComboBoxCenterPopup";
            this.ComboBoxCenterPopup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxCenterPopup.RightToLeft")));
            this.ComboBoxCenterPopup.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxCenterPopup.Size")));
            this.ComboBoxCenterPopup.TabIndex = ((int)(resources.GetObject("ComboBoxCenterPopup.TabIndex")));
            this.ComboBoxCenterPopup.Text = resources.GetString("ComboBoxCenterPopup.Text");
            this.ComboBoxCenterPopup.Visible = ((bool)(resources.GetObject("ComboBoxCenterPopup.Visible")));
            // 
            // CheckBoxCenterPopup
            // 
            this.CheckBoxCenterPopup.AccessibleDescription = ((string)(resources.GetObject("CheckBoxCenterPopup.AccessibleDescription")));
            this.CheckBoxCenterPopup.AccessibleName = ((string)(resources.GetObject("CheckBoxCenterPopup.AccessibleName")));
            this.CheckBoxCenterPopup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxCenterPopup.Anchor")));
            this.CheckBoxCenterPopup.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxCenterPopup.Appearance")));
            this.CheckBoxCenterPopup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxCenterPopup.BackgroundImage")));
            this.CheckBoxCenterPopup.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxCenterPopup.CheckAlign")));
            this.CheckBoxCenterPopup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxCenterPopup.Dock")));
            this.CheckBoxCenterPopup.Enabled = ((bool)(resources.GetObject("CheckBoxCenterPopup.Enabled")));
            this.CheckBoxCenterPopup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxCenterPopup.FlatStyle")));
            this.CheckBoxCenterPopup.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxCenterPopup.Font")));
            this.CheckBoxCenterPopup.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxCenterPopup.Image")));
            this.CheckBoxCenterPopup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxCenterPopup.ImageAlign")));
            this.CheckBoxCenterPopup.ImageIndex = ((int)(resources.GetObject("CheckBoxCenterPopup.ImageIndex")));
            this.CheckBoxCenterPopup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxCenterPopup.ImeMode")));
            this.CheckBoxCenterPopup.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxCenterPopup.Location")));
            this.CheckBoxCenterPopup.Name = "CheckBoxCenterPopup";
            this.CheckBoxCenterPopup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxCenterPopup.RightToLeft")));
            this.CheckBoxCenterPopup.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxCenterPopup.Size")));
            this.CheckBoxCenterPopup.TabIndex = ((int)(resources.GetObject("CheckBoxCenterPopup.TabIndex")));
            this.CheckBoxCenterPopup.Text = resources.GetString("CheckBoxCenterPopup.Text");
            this.CheckBoxCenterPopup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxCenterPopup.TextAlign")));
            this.CheckBoxCenterPopup.Visible = ((bool)(resources.GetObject("CheckBoxCenterPopup.Visible")));
            this.CheckBoxCenterPopup.CheckedChanged += new System.EventHandler(this.CheckBoxCenterPopup_CheckedChanged);
            // 
            // PanelSaveAppPos
            // 
            this.PanelSaveAppPos.AccessibleDescription = ((string)(resources.GetObject("PanelSaveAppPos.AccessibleDescription")));
            this.PanelSaveAppPos.AccessibleName = ((string)(resources.GetObject("PanelSaveAppPos.AccessibleName")));
            this.PanelSaveAppPos.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelSaveAppPos.Anchor")));
            this.PanelSaveAppPos.AutoScroll = ((bool)(resources.GetObject("PanelSaveAppPos.AutoScroll")));
            this.PanelSaveAppPos.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelSaveAppPos.AutoScrollMargin")));
            this.PanelSaveAppPos.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelSaveAppPos.AutoScrollMinSize")));
            this.PanelSaveAppPos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelSaveAppPos.BackgroundImage")));
            this.PanelSaveAppPos.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.CheckBoxSaveAppPos});
            this.PanelSaveAppPos.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelSaveAppPos.Dock")));
            this.PanelSaveAppPos.Enabled = ((bool)(resources.GetObject("PanelSaveAppPos.Enabled")));
            this.PanelSaveAppPos.Font = ((System.Drawing.Font)(resources.GetObject("PanelSaveAppPos.Font")));
            this.PanelSaveAppPos.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelSaveAppPos.ImeMode")));
            this.PanelSaveAppPos.Location = ((System.Drawing.Point)(resources.GetObject("PanelSaveAppPos.Location")));
            this.PanelSaveAppPos.Name = "PanelSaveAppPos";
            this.PanelSaveAppPos.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelSaveAppPos.RightToLeft")));
            this.PanelSaveAppPos.Size = ((System.Drawing.Size)(resources.GetObject("PanelSaveAppPos.Size")));
            this.PanelSaveAppPos.TabIndex = ((int)(resources.GetObject("PanelSaveAppPos.TabIndex")));
            this.PanelSaveAppPos.TabStop = true;
            this.PanelSaveAppPos.Text = resources.GetString("PanelSaveAppPos.Text");
            this.PanelSaveAppPos.Visible = ((bool)(resources.GetObject("PanelSaveAppPos.Visible")));
            // 
            // CheckBoxSaveAppPos
            // 
            this.CheckBoxSaveAppPos.AccessibleDescription = ((string)(resources.GetObject("CheckBoxSaveAppPos.AccessibleDescription")));
            this.CheckBoxSaveAppPos.AccessibleName = ((string)(resources.GetObject("CheckBoxSaveAppPos.AccessibleName")));
            this.CheckBoxSaveAppPos.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxSaveAppPos.Anchor")));
            this.CheckBoxSaveAppPos.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxSaveAppPos.Appearance")));
            this.CheckBoxSaveAppPos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxSaveAppPos.BackgroundImage")));
            this.CheckBoxSaveAppPos.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSaveAppPos.CheckAlign")));
            this.CheckBoxSaveAppPos.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxSaveAppPos.Dock")));
            this.CheckBoxSaveAppPos.Enabled = ((bool)(resources.GetObject("CheckBoxSaveAppPos.Enabled")));
            this.CheckBoxSaveAppPos.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxSaveAppPos.FlatStyle")));
            this.CheckBoxSaveAppPos.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxSaveAppPos.Font")));
            this.CheckBoxSaveAppPos.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxSaveAppPos.Image")));
            this.CheckBoxSaveAppPos.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSaveAppPos.ImageAlign")));
            this.CheckBoxSaveAppPos.ImageIndex = ((int)(resources.GetObject("CheckBoxSaveAppPos.ImageIndex")));
            this.CheckBoxSaveAppPos.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxSaveAppPos.ImeMode")));
            this.CheckBoxSaveAppPos.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxSaveAppPos.Location")));
            this.CheckBoxSaveAppPos.Name = "CheckBoxSaveAppPos";
            this.CheckBoxSaveAppPos.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxSaveAppPos.RightToLeft")));
            this.CheckBoxSaveAppPos.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxSaveAppPos.Size")));
            this.CheckBoxSaveAppPos.TabIndex = ((int)(resources.GetObject("CheckBoxSaveAppPos.TabIndex")));
            this.CheckBoxSaveAppPos.Text = resources.GetString("CheckBoxSaveAppPos.Text");
            this.CheckBoxSaveAppPos.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSaveAppPos.TextAlign")));
            this.CheckBoxSaveAppPos.Visible = ((bool)(resources.GetObject("CheckBoxSaveAppPos.Visible")));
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
            // LabelMoreOptions
            // 
            this.LabelMoreOptions.AccessibleDescription = ((string)(resources.GetObject("LabelMoreOptions.AccessibleDescription")));
            this.LabelMoreOptions.AccessibleName = ((string)(resources.GetObject("LabelMoreOptions.AccessibleName")));
            this.LabelMoreOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelMoreOptions.Anchor")));
            this.LabelMoreOptions.AutoSize = ((bool)(resources.GetObject("LabelMoreOptions.AutoSize")));
            this.LabelMoreOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelMoreOptions.Dock")));
            this.LabelMoreOptions.Enabled = ((bool)(resources.GetObject("LabelMoreOptions.Enabled")));
            this.LabelMoreOptions.Font = ((System.Drawing.Font)(resources.GetObject("LabelMoreOptions.Font")));
            this.LabelMoreOptions.Image = ((System.Drawing.Image)(resources.GetObject("LabelMoreOptions.Image")));
            this.LabelMoreOptions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMoreOptions.ImageAlign")));
            this.LabelMoreOptions.ImageIndex = ((int)(resources.GetObject("LabelMoreOptions.ImageIndex")));
            this.LabelMoreOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelMoreOptions.ImeMode")));
            this.LabelMoreOptions.Location = ((System.Drawing.Point)(resources.GetObject("LabelMoreOptions.Location")));
            this.LabelMoreOptions.Name = "LabelMoreOptions";
            this.LabelMoreOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelMoreOptions.RightToLeft")));
            this.LabelMoreOptions.Size = ((System.Drawing.Size)(resources.GetObject("LabelMoreOptions.Size")));
            this.LabelMoreOptions.TabIndex = ((int)(resources.GetObject("LabelMoreOptions.TabIndex")));
            this.LabelMoreOptions.Text = resources.GetString("LabelMoreOptions.Text");
            this.LabelMoreOptions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMoreOptions.TextAlign")));
            this.LabelMoreOptions.Visible = ((bool)(resources.GetObject("LabelMoreOptions.Visible")));
            // 
            // PanelMatroxImage
            // 
            this.PanelMatroxImage.AccessibleDescription = ((string)(resources.GetObject("PanelMatroxImage.AccessibleDescription")));
            this.PanelMatroxImage.AccessibleName = ((string)(resources.GetObject("PanelMatroxImage.AccessibleName")));
            this.PanelMatroxImage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMatroxImage.Anchor")));
            this.PanelMatroxImage.AutoScroll = ((bool)(resources.GetObject("PanelMatroxImage.AutoScroll")));
            this.PanelMatroxImage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.AutoScrollMargin")));
            this.PanelMatroxImage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.AutoScrollMinSize")));
            this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)),
                ((System.Byte)(51)), ((System.Byte)(153)));
            this.PanelMatroxImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMatroxImage.BackgroundImage")));
            this.PanelMatroxImage.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PictureBoxMatrox});
            this.PanelMatroxImage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMatroxImage.Dock")));
            this.PanelMatroxImage.Enabled = ((bool)(resources.GetObject("PanelMatroxImage.Enabled")));
            this.PanelMatroxImage.Font = ((System.Drawing.Font)(resources.GetObject("PanelMatroxImage.Font")));
            this.PanelMatroxImage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMatroxImage.ImeMode")));
            this.PanelMatroxImage.Location = ((System.Drawing.Point)(resources.GetObject("PanelMatroxImage.Location")));
            this.PanelMatroxImage.Name = "PanelMatroxImage";
            this.PanelMatroxImage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMatroxImage.RightToLeft")));
            this.PanelMatroxImage.Size = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.Size")));
            this.PanelMatroxImage.TabIndex = ((int)(resources.GetObject("PanelMatroxImage.TabIndex")));
            this.PanelMatroxImage.Text = resources.GetString("PanelMatroxImage.Text");
            this.PanelMatroxImage.Visible = ((bool)(resources.GetObject("PanelMatroxImage.Visible")));
            // 
            // PictureBoxMatrox
            // 
            this.PictureBoxMatrox.AccessibleDescription = ((string)(resources.GetObject("PictureBoxMatrox.AccessibleDescription")));
            this.PictureBoxMatrox.AccessibleName = ((string)(resources.GetObject("PictureBoxMatrox.AccessibleName")));
            this.PictureBoxMatrox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxMatrox.Anchor")));
            this.PictureBoxMatrox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxMatrox.BackgroundImage")));
            this.PictureBoxMatrox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxMatrox.Dock")));
            this.PictureBoxMatrox.Enabled = ((bool)(resources.GetObject("PictureBoxMatrox.Enabled")));
            this.PictureBoxMatrox.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxMatrox.Font")));
            this.PictureBoxMatrox.Image = ((System.Drawing.Bitmap)(resources.GetObject("PictureBoxMatrox.Image")));
            this.PictureBoxMatrox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxMatrox.ImeMode")));
            this.PictureBoxMatrox.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxMatrox.Location")));
            this.PictureBoxMatrox.Name = "PictureBoxMatrox";
            this.PictureBoxMatrox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxMatrox.RightToLeft")));
            this.PictureBoxMatrox.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxMatrox.Size")));
            this.PictureBoxMatrox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxMatrox.SizeMode")));
            this.PictureBoxMatrox.TabIndex = ((int)(resources.GetObject("PictureBoxMatrox.TabIndex")));
            this.PictureBoxMatrox.TabStop = false;
            this.PictureBoxMatrox.Text = resources.GetString("PictureBoxMatrox.Text");
            this.PictureBoxMatrox.Visible = ((bool)(resources.GetObject("PictureBoxMatrox.Visible")));
            // 
            // PageDesktopManagement
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)),
                ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PanelMatroxImage,
            this.LabelMoreOptions,
            this.LabelDescription,
            this.PanelMainHost});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PageDesktopManagement";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PageDesktopManagement_VisibleChanged);
            this.PanelMainHost.ResumeLayout(false);
            this.PanelMaxView.ResumeLayout(false);
            this.PanelMaxToDesktop.ResumeLayout(false);
            this.PanelCenterPopup.ResumeLayout(false);
            this.PanelSaveAppPos.ResumeLayout(false);
            this.PanelMatroxImage.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// VisibleChanged also fires on later hides and shows. The flag keeps those later events
		/// from reloading the registry and overwriting choices the user has already made.
		/// </summary>
		private void PageDesktopManagement_VisibleChanged(object sender, System.EventArgs e)
		{
			// VisibleChanged fires on hide as well as on show, so Visible is tested to make sure
			// InitControls runs only on a show.
			if(Visible == true && mInitialized == false){
				// we initialize only when the control is first visible
				InitControls();
				// Set only after InitControls returns. If it throws, the flag stays false and the
				// next show tries again.
				mInitialized = true;
			}
		}
		
		private void InitControls()
		{
			// Reloads every feature first, so the controls reflect the stored values rather than
			// what the hook manager held in memory.
			HookManager.RestoreAllFromRegistry();
			// Administrators may edit the options whatever the location modes are.
			bool bAdmin = EnvironmentEx.CurrentUser.IsAdministrator;
			// Controls are editable when both the load and save location modes are one of the two
			// listed choices, or whenever the user is an administrator. For example, a
			// non-administrator with any other load mode gets disabled checkboxes.
			bool cbModificationsAllowed = (HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.eUseMatroxRoutine || HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.eaAutomaticChoice);
			cbModificationsAllowed &= (HookManager.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.eUseMatroxRoutine || HookManager.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.eaAutomaticChoice);
			cbModificationsAllowed |= bAdmin;
			
			CheckBoxSaveAppPos.Checked = HookManager.WndSaveRestorePosFeature.Enabled;
			CheckBoxSaveAppPos.Enabled = cbModificationsAllowed;
            // When this changes Checked, it raises CheckBoxCenterPopup_CheckedChanged, which
            // enables the combo box from Checked alone. The assignment further down replaces that
            // with a value that also honours cbModificationsAllowed, so it must stay after this
            // line.
            CheckBoxCenterPopup.Checked = HookManager.CenterDialogFeature.Enabled;
            CheckBoxCenterPopup.Enabled = cbModificationsAllowed;
            
			// A result of -1 means the stored policy has no combo entry. In that case the whole
			// center-popup panel is hidden and its settings are left out of the apply step.
			int tmpi = GetCenterPopupSelectedComboboxIndex(); 
			if(tmpi != -1)
			{
			    ComboBoxCenterPopup.SelectedIndex = tmpi;
				// The combo box is usable only while the user may make changes and centering is
				// checked.
				ComboBoxCenterPopup.Enabled = cbModificationsAllowed && CheckBoxCenterPopup.Checked;
			} else {
				// The checkbox values set above stay on the hidden controls but are never read,
				// because mShowCenterPopup is now false.
				PanelCenterPopup.Visible = false;
				mShowCenterPopup = false;
			}

            // Shown as checked only when the feature is enabled and ProcessControl is also set.
            CheckBoxMaxToDesktop.Checked = HookManager.MaxViewFeature.Enabled && HookManager.MaxViewFeature.ProcessControl;
			// This panel is never hidden, so its value is always written back by the apply step.
			CheckBoxMaxToDesktop.Enabled = cbModificationsAllowed;
			
			// The max-view option is offered only for eDesktopProcessSwitch. Any other stored
			// policy hides the panel, so that policy is never overwritten from here.
			if(HookManager.MaxViewFeature.Policy == MaxView.MaxViewPolicy.eDesktopProcessSwitch)
			{
				// The policy test repeats the enclosing if and is always true here, so Checked
				// equals MaxViewFeature.Enabled.
				CheckBoxMaxView.Checked = HookManager.MaxViewFeature.Enabled && HookManager.MaxViewFeature.Policy == MaxView.MaxViewPolicy.eDesktopProcessSwitch;	
				CheckBoxMaxView.Enabled = cbModificationsAllowed;
			}
			else
			{
				PanelMaxView.Visible = false;
				mShowMaxView = false;
			}
		}
		
		/// <summary>
		/// Uses the policy's enum value directly as the combo index. The three combo items must
		/// therefore stay in the same order as those enum values.
		/// </summary>
		private int GetCenterPopupSelectedComboboxIndex()
		{
			// ePrimaryMonitor is the only policy this method rejects. Any other policy value is
			// returned as its integer value without a range check.
			if(HookManager.CenterDialogFeature.Policy == CenterDialog.CenterDialog_Policy.ePrimaryMonitor)
				return -1; // policy not supported

			return (int)HookManager.CenterDialogFeature.Policy;
		}
		
		private void CheckBoxCenterPopup_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignores cbModificationsAllowed. A user can only toggle the box while it is enabled,
			// and InitControls sets the combo's Enabled again after its own change to Checked.
			ComboBoxCenterPopup.Enabled = CheckBoxCenterPopup.Checked;
		}
		
		#region setup plugin specificities
		
		/// <summary>
		/// Scans the types that implement ILifetimePlugIn for HookMgr and takes its instance from
		/// PluginInstances. If no type matches, the result stays null and the scan runs again on
		/// the next read.
		/// </summary>
		HookMgr HookManager
		{
			get {
				if(mHookMgr == null)
				{
				    Type[] lifetimeTypeArray;
				    // Asks the plugin finder for every type in PowerDeskPlugins.Plugins that
				    // implements ILifetimePlugIn.
				    lifetimeTypeArray = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(ILifetimePlugIn));
				    foreach(Type pluginType in lifetimeTypeArray) {
				        // Type.Equals matches the exact type only, so a type derived from HookMgr
				        // would not be picked.
				        if(pluginType.Equals(typeof(HookMgr)))
				        {
				            // The instance is fetched from PluginInstances rather than constructed
				            // here, and the loop stops at the first match.
				            mHookMgr = (HookMgr)PluginInstances.GetPlugin(pluginType);
				            break;
				        }
				    }
				}

				// Null when no matching type was found. InitControls needs a non-null result.
				return mHookMgr;
			}
		}
		
		/// <summary>
		/// Only settings whose panels are shown get assigned, and each assignment flags that
		/// setting for the applier. For example, a hidden max-view panel leaves MaxViewState and
		/// MaxViewPolicy unflagged. The combo index is cast back to the policy enum, which reverses
		/// GetCenterPopupSelectedComboboxIndex.
		/// </summary>
		public IApplicable[] GetObjectsToApply()
		{
			// we fill the object the applicables classes should use
			HookSettings settings = new HookSettings();
			// The mask in settings starts empty, and each guarded assignment below adds that
			// setting's bit.
			if(mShowSaveWndApp)
				settings.SaveAppPosition = CheckBoxSaveAppPos.Checked;
			if(mShowCenterPopup)
			{
				settings.CenterPopupEnabled = CheckBoxCenterPopup.Checked;
				// For example, a SelectedIndex of 1 becomes the policy whose integer value is 1,
				// the same number that InitControls turned into that index.
				settings.CenterPopupPolicy = (CenterDialog.CenterDialog_Policy)ComboBoxCenterPopup.SelectedIndex;
			}
			if(mShowMaxToDesktop)
				settings.MaximizeToDesktop = CheckBoxMaxToDesktop.Checked;
			if(mShowMaxView)
			{
				settings.MaxViewEnabled = CheckBoxMaxView.Checked;
				// Always eDesktopProcessSwitch, since that is the only policy for which this panel
				// stays visible.
				settings.MaxViewPolicy = MaxView.MaxViewPolicy.eDesktopProcessSwitch;
			}
			
			// Uses the cached field, which is filled when InitControls reads HookManager. This
			// therefore expects the page to have been shown before it is called.
			HookManagementApplicable result = new HookManagementApplicable(mHookMgr,settings);
			// The page yields exactly one applicable.
			IApplicable[] resultArray = new IApplicable[1];
			resultArray[0] = result;
			return resultArray;
		}
			
		/// <summary>
		/// Holds the chosen values together with a mask of which ones were assigned. A value that
		/// is never assigned keeps its default and is skipped by HookManagementAttributesApplier.
		/// </summary>
		internal class HookSettings
		{
			/// <summary>
			/// Each member is a separate bit, so the setters can OR them together. For example,
			/// assigning SaveAppPosition and CenterPopupState gives a mask of 0x0003.
			/// </summary>
			[FlagsAttribute]
				public enum ApplicableSettings
			{
				SaveAppPosition			= 0x0001,
				CenterPopupState		= 0x0002,
				CenterPopupPolicy		= 0x0004,
				MaximizeToDesktop		= 0x0008,
				MaxViewState			= 0x0010,
				MaxViewPolicy			= 0x0020
			}
			
			/// <summary>
			/// Starts as zero, meaning nothing is flagged.
			/// </summary>
			private ApplicableSettings mSettingsToApply;
			/// <summary>
			/// Read-only: the mask only gains bits, through the property setters below.
			/// </summary>
			public ApplicableSettings SettingsToApply
			{
				get {return mSettingsToApply;}
			}
			
			private bool mSaveAppPosition;
			public bool SaveAppPosition
			{
				get {return mSaveAppPosition;}
				set {
					mSaveAppPosition = value;
					// The bit is added even when the value assigned is the default false, so an
					// unchecked box is still written back.
					mSettingsToApply |= ApplicableSettings.SaveAppPosition;
				}
			}
			
			private bool mCenterPopupEnabled;
			public bool CenterPopupEnabled
			{
				get {return mCenterPopupEnabled;}
				set {
					mCenterPopupEnabled = value;
					mSettingsToApply |= ApplicableSettings.CenterPopupState;
				}
			}
			private CenterDialog.CenterDialog_Policy mCenterPopupPolicy;
			public CenterDialog.CenterDialog_Policy CenterPopupPolicy
			{
				get {return mCenterPopupPolicy;}
				set {
					mCenterPopupPolicy = value;
					mSettingsToApply |= ApplicableSettings.CenterPopupPolicy;
				}
			}
			
			private bool mMaximizeToDesktop;
			public bool MaximizeToDesktop
			{
				get {return mMaximizeToDesktop;}
				set {
					mMaximizeToDesktop = value;
					mSettingsToApply |= ApplicableSettings.MaximizeToDesktop;
				}
			}
			private bool mMaxViewEnabled;
			public bool MaxViewEnabled
			{
				get {return mMaxViewEnabled;}
				set {
					mMaxViewEnabled = value;
					mSettingsToApply |= ApplicableSettings.MaxViewState;
				}
			}
			private MaxView.MaxViewPolicy mMaxViewPolicy;
			public MaxView.MaxViewPolicy MaxViewPolicy
			{
				get {return mMaxViewPolicy;}
				set {
					mMaxViewPolicy = value;
					mSettingsToApply |= ApplicableSettings.MaxViewPolicy;
				}
			}
			
			/// <summary>
			/// Leaves every value at its default and the mask at zero.
			/// </summary>
			public HookSettings()
			{
			}
		}
		
		/// <summary>
		/// Pairs the two appliers for this page. The settings object is shared with the attributes
		/// applier as passed, not copied.
		/// </summary>
		internal class HookManagementApplicable : IApplicable
		{
			HookManagementStateApplier mStateApplier;
			HookManagementAttributesApplier mAttributesApplier;
			
			public HookManagementApplicable(HookMgr hookMgr, HookSettings settings)
			{
				// The state applier holds no data and needs neither argument.
				mStateApplier = new HookManagementStateApplier();
				mAttributesApplier = new HookManagementAttributesApplier(hookMgr,settings);
			}
			
			#region IApplicable Members

			Matrox.PowerDesk.IStateApplier IApplicable.StateApplier
			{
				get {
					return mStateApplier;
				}
			}

			/// <summary>
			/// Builds a new one-element array on each read.
			/// </summary>
			Matrox.PowerDesk.IAttributesApplier[] IApplicable.AttributesAppliers
			{
				get {
					IAttributesApplier[] tmp = new IAttributesApplier[1];
					// Every array holds the same applier instance, so repeated reads share one
					// settings object.
					tmp[0] = mAttributesApplier;
					return tmp;
				}
			}

			/// <summary>
			/// Completion results are ignored.
			/// </summary>
			void IApplicable.OnCompletion(object sender, bool stateApplier, bool attributesApplied)
			{
			}

			#endregion
			
			/// <summary>
			/// Always reports state true and never dirty. Test and Apply succeed with no completion
			/// tasks, so all of the page's writes happen in the attributes applier.
			/// </summary>
			class HookManagementStateApplier : IStateApplier
			{	
				#region IStateApplier Members

				public bool State
				{
					get {
						return true;
					}
				}

				public bool IsDirty
				{
					get {
						return false;
					}
				}

				#endregion

				#region IApplier Members

				public bool Test(out ICompletionTask[] tasks)
				{
					// An empty array, not null, signals that there is no follow-up work.
					tasks = new ICompletionTask[0];
					return true;
				}

				public bool Apply(out ICompletionTask[] tasks)
				{
					tasks = new ICompletionTask[0];
					return true;
				}

				/// <summary>
				/// There is nothing to reset, since this applier holds no state.
				/// </summary>
				public void Reset()
				{
				}

				#endregion

			}
			
			class HookManagementAttributesApplier : IAttributesApplier
			{
				HookMgr mHookMgr;
				HookSettings mSettings;

				public HookManagementAttributesApplier( HookMgr hookMgr, HookSettings settings )
				{
					mHookMgr = hookMgr;
					// Only references are kept, so Apply reads the settings as they are when it
					// runs.
					mSettings = settings;
				}
				#region IAttributesApplier Members

				/// <summary>
				/// Always reports dirty.
				/// </summary>
				public bool IsDirty
				{
					get {
						// Reported dirty even when the mask is empty.
						return true;
					}
				}

				#endregion

				#region IApplier Members

				public bool Test(out ICompletionTask[] tasks)
				{
					// Performs no checks before Apply and returns success unconditionally.
					tasks = new ICompletionTask[0];
					return true;
				}

				/// <summary>
				/// Each flagged setting is assigned to its feature and then saved. The centering
				/// policy is written before the centering enabled state, and each write saves on
				/// its own.
				/// </summary>
				public bool Apply(out ICompletionTask[] tasks)
				{
					// windows location save/restore
					if((mSettings.SettingsToApply & HookSettings.ApplicableSettings.SaveAppPosition  ) != 0)
					{
						// Each feature block here saves right after its own assignment.
						mHookMgr.WndSaveRestorePosFeature.Enabled = mSettings.SaveAppPosition;
						mHookMgr.WndSaveRestorePosFeature.SaveToRegistry();
					}
					// Policy and state each call SaveToRegistry. The centering feature is saved
					// twice when both are flagged, as they are whenever its panel is shown.
					if((mSettings.SettingsToApply & HookSettings.ApplicableSettings.CenterPopupPolicy  ) != 0)
					{
						mHookMgr.CenterDialogFeature.Policy = mSettings.CenterPopupPolicy;
						mHookMgr.CenterDialogFeature.SaveToRegistry();
					}
					if((mSettings.SettingsToApply & HookSettings.ApplicableSettings.CenterPopupState  ) != 0)
					{
						mHookMgr.CenterDialogFeature.Enabled = mSettings.CenterPopupEnabled;
						mHookMgr.CenterDialogFeature.SaveToRegistry();
					}
					
					// Max-to-desktop and max-view share the feature's single Enabled flag.
					// tmpModified says whether Enabled is written, tmpModifiedValue holds its new
					// value, and tmpModifiedOnce says whether a save is needed. For example,
					// MaximizeToDesktop false with MaxViewEnabled true sets ProcessControl false
					// but Enabled true. Both false sets Enabled false.
					bool tmpModified = false;
					bool tmpModifiedValue = false;
					bool tmpModifiedOnce = false;
					// GetObjectsToApply always flags MaximizeToDesktop, so for applicables built
					// by this page this block always runs. That makes both tmpModified and
					// tmpModifiedOnce true.
					if((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaximizeToDesktop  ) != 0)
					{
						mHookMgr.MaxViewFeature.ProcessControl = mSettings.MaximizeToDesktop;
						tmpModifiedOnce = true;
						tmpModified = true;
						tmpModifiedValue = mSettings.MaximizeToDesktop;
					}
					if((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaxViewPolicy  ) != 0)
					{
						// Flagged only while the max-view panel is shown, and the value is then
						// always eDesktopProcessSwitch.
						mHookMgr.MaxViewFeature.Policy = mSettings.MaxViewPolicy;
						tmpModifiedOnce = true;
					}
					if((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaxViewState  ) != 0)
					{
						tmpModified = true;
						// OR keeps Enabled true if max-to-desktop asked for it. With
						// MaximizeToDesktop unflagged, Enabled would equal MaxViewEnabled alone.
						tmpModifiedValue |= mSettings.MaxViewEnabled;
						tmpModifiedOnce = true;
					}
					// Enabled is set after ProcessControl and Policy, and a single save at the end
					// writes all three changes together.
					if(tmpModified) mHookMgr.MaxViewFeature.Enabled = tmpModifiedValue;
					// When none of the three bits is flagged, the max-view feature is neither
					// changed nor saved.
					if(tmpModifiedOnce)	mHookMgr.MaxViewFeature.SaveToRegistry();

					tasks = new ICompletionTask[0];
					// Returns true with no completion tasks. No step here reports failure through
					// the return value.
					return true;
				}

				/// <summary>
				/// Settings are left as they are, and nothing already written is undone.
				/// </summary>
				public void Reset()
				{
				}

				#endregion

			}
		}
		
		#endregion
		
	}//end class PageDesktopManagement
}//end namespace
