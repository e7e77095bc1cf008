/*
 * Lets the user create or edit one application exclusion item, held in an
 * ApplicationExclusionDataProxy, through a name box, a read-only path box and eight feature check
 * boxes. When the page becomes visible, it keeps a proxy the caller assigned or creates a blank
 * one, then copies the item's values into the controls. The change handlers write user edits back
 * into ProxyItem.mItem, and mInternalUpdate stops the control refreshes from echoing back. The
 * caller sets HookManager and CurrentPanelMode, and ProxyItem when editing, before showing the
 * page. OK updates or removes the item in the current user's list and saves that list; Cancel and
 * OK both return to the previous sub-panel, and hiding the page drops the proxy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Matrox.PowerDesk.Hooks;
using System.IO;
using System.Reflection;
using Matrox.ResourceManagement;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
    public class PanelDesktopManagementEditApplication :
        System.Windows.Forms.UserControl, IPowerDeskPage
    {
        #region Controls declaration

        private System.Windows.Forms.TextBox TextBoxAppName;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.Label LabelExecPath;
        private System.Windows.Forms.TextBox TextBoxExecPath;
        private ImageLink ImageLinkBrowse;
        private System.Windows.Forms.GroupBox GroupBoxExcludeFrom;
        private System.Windows.Forms.CheckBox CheckBoxRollUp;
        private System.Windows.Forms.CheckBox CheckBoxSnap;
        private System.Windows.Forms.CheckBox CheckBoxSaveRestore;
        private System.Windows.Forms.CheckBox CheckBoxOpenOn;
        private System.Windows.Forms.CheckBox CheckBoxCenterDlg;
        private System.Windows.Forms.CheckBox CheckBoxMaxView;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkOk;
        private System.Windows.Forms.Panel PanelFeatureTasks;
        private System.Windows.Forms.CheckBox CheckBoxPreventMenuSpanning;
        private System.Windows.Forms.CheckBox CheckBoxPreventToolTipSpanning;

        #endregion

        #region Variables

        /// <summary>
        /// Set to true only inside UpdateControlValues, so the TextChanged and CheckedChanged
        /// handlers ignore values the code pushes into controls instead of writing them back into
        /// the item and refreshing again.
        /// </summary>
        private bool mInternalUpdate = false;
        /// <summary>
        /// Load stores one value in each feature check box's Tag, and
        /// CheckBoxFeatures_CheckedChanged unboxes it to pick the flag to update; AllFeature is
        /// never given to a box.
        /// </summary>
        private enum FeatureName { AllFeature, RollUp, SnapToBorder, SaveRestoreWndPos, OpenApplicationOnDisplay, CenterPopup, MaxView, PreventMenuSpanning, PreventTooltipSpanning };  //Don't change the order of this enum is used in the Tag field of CheckBox

        /// <summary>
        /// Loaded on the first read of DefaultImage and reused afterwards.
        /// </summary>
        private System.Drawing.Image mDefaultImage = null;
        /// <summary>
        /// Taken from the hosting FormControlPanel in Load; it maps each control to the description
        /// text shown for it.
        /// </summary>
        private ControlDescriptionManager mDescManager = null;
        public enum PanelMode { Create = 1, Edit = 2 };
        /// <summary>
        /// In Edit mode UpdateControlValues disables Browse and the path box, so an existing entry
        /// keeps its executable and only its name and features change.
        /// </summary>
        private PanelMode mPanelMode = PanelMode.Create;

        private Matrox.PowerDesk.Hooks.HookMgr mHookMgr = null;
        /// <summary>
        /// The item being edited; it is null while the page is hidden and a blank item replaces it
        /// on show if the caller assigned none.
        /// </summary>
        private Matrox.PowerDesk.Hooks.ApplicationExclusionDataProxy mProxyItem = null;

        private System.ComponentModel.Container components = null;

        #endregion

        #region Construction / destruction

        public PanelDesktopManagementEditApplication()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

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


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelDesktopManagementEditApplication));
            this.TextBoxAppName = new System.Windows.Forms.TextBox();
            this.LabelName = new System.Windows.Forms.Label();
            this.LabelExecPath = new System.Windows.Forms.Label();
            this.TextBoxExecPath = new System.Windows.Forms.TextBox();
            this.ImageLinkBrowse = new SolleNix.ImageLink();
            this.GroupBoxExcludeFrom = new System.Windows.Forms.GroupBox();
            this.PanelFeatureTasks = new System.Windows.Forms.Panel();
            this.CheckBoxPreventToolTipSpanning = new System.Windows.Forms.CheckBox();
            this.CheckBoxPreventMenuSpanning = new System.Windows.Forms.CheckBox();
            this.CheckBoxMaxView = new System.Windows.Forms.CheckBox();
            this.CheckBoxCenterDlg = new System.Windows.Forms.CheckBox();
            this.CheckBoxOpenOn = new System.Windows.Forms.CheckBox();
            this.CheckBoxSaveRestore = new System.Windows.Forms.CheckBox();
            this.CheckBoxRollUp = new System.Windows.Forms.CheckBox();
            this.CheckBoxSnap = new System.Windows.Forms.CheckBox();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkOk = new SolleNix.ImageLink();
            this.GroupBoxExcludeFrom.SuspendLayout();
            this.PanelFeatureTasks.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBoxAppName
            // 
            this.TextBoxAppName.AccessibleDescription = ((string)(resources.GetObject("TextBoxAppName.AccessibleDescription")));
            this.TextBoxAppName.AccessibleName = ((string)(resources.GetObject("TextBoxAppName.AccessibleName")));
            this.TextBoxAppName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxAppName.Anchor")));
            this.TextBoxAppName.AutoSize = ((bool)(resources.GetObject("TextBoxAppName.AutoSize")));
            this.TextBoxAppName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxAppName.BackgroundImage")));
            this.TextBoxAppName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxAppName.Dock")));
            this.TextBoxAppName.Enabled = ((bool)(resources.GetObject("TextBoxAppName.Enabled")));
            this.TextBoxAppName.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxAppName.Font")));
            this.TextBoxAppName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxAppName.ImeMode")));
            this.TextBoxAppName.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxAppName.Location")));
            this.TextBoxAppName.MaxLength = ((int)(resources.GetObject("TextBoxAppName.MaxLength")));
            this.TextBoxAppName.Multiline = ((bool)(resources.GetObject("TextBoxAppName.Multiline")));
            this.TextBoxAppName.Name = "TextBoxAppName";
            this.TextBoxAppName.PasswordChar = ((char)(resources.GetObject("TextBoxAppName.PasswordChar")));
            this.TextBoxAppName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxAppName.RightToLeft")));
            this.TextBoxAppName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxAppName.ScrollBars")));
            this.TextBoxAppName.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxAppName.Size")));
            this.TextBoxAppName.TabIndex = ((int)(resources.GetObject("TextBoxAppName.TabIndex")));
            this.TextBoxAppName.Text = resources.GetString("TextBoxAppName.Text");
            this.TextBoxAppName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxAppName.TextAlign")));
            this.TextBoxAppName.Visible = ((bool)(resources.GetObject("TextBoxAppName.Visible")));
            this.TextBoxAppName.WordWrap = ((bool)(resources.GetObject("TextBoxAppName.WordWrap")));
            this.TextBoxAppName.TextChanged += new System.EventHandler(this.TextBoxAppName_TextChanged);
            // 
            // LabelName
            // 
            this.LabelName.AccessibleDescription = ((string)(resources.GetObject("LabelName.AccessibleDescription")));
            this.LabelName.AccessibleName = ((string)(resources.GetObject("LabelName.AccessibleName")));
            this.LabelName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelName.Anchor")));
            this.LabelName.AutoSize = ((bool)(resources.GetObject("LabelName.AutoSize")));
            this.LabelName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelName.Dock")));
            this.LabelName.Enabled = ((bool)(resources.GetObject("LabelName.Enabled")));
            this.LabelName.Font = ((System.Drawing.Font)(resources.GetObject("LabelName.Font")));
            this.LabelName.Image = ((System.Drawing.Image)(resources.GetObject("LabelName.Image")));
            this.LabelName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelName.ImageAlign")));
            this.LabelName.ImageIndex = ((int)(resources.GetObject("LabelName.ImageIndex")));
            this.LabelName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelName.ImeMode")));
            this.LabelName.Location = ((System.Drawing.Point)(resources.GetObject("LabelName.Location")));
            this.LabelName.Name = "LabelName";
            this.LabelName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelName.RightToLeft")));
            this.LabelName.Size = ((System.Drawing.Size)(resources.GetObject("LabelName.Size")));
            this.LabelName.TabIndex = ((int)(resources.GetObject("LabelName.TabIndex")));
            this.LabelName.Text = resources.GetString("LabelName.Text");
            this.LabelName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelName.TextAlign")));
            this.LabelName.Visible = ((bool)(resources.GetObject("LabelName.Visible")));
            // 
            // LabelExecPath
            // 
            this.LabelExecPath.AccessibleDescription = ((string)(resources.GetObject("LabelExecPath.AccessibleDescription")));
            this.LabelExecPath.AccessibleName = ((string)(resources.GetObject("LabelExecPath.AccessibleName")));
            this.LabelExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelExecPath.Anchor")));
            this.LabelExecPath.AutoSize = ((bool)(resources.GetObject("LabelExecPath.AutoSize")));
            this.LabelExecPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelExecPath.Dock")));
            this.LabelExecPath.Enabled = ((bool)(resources.GetObject("LabelExecPath.Enabled")));
            this.LabelExecPath.Font = ((System.Drawing.Font)(resources.GetObject("LabelExecPath.Font")));
            this.LabelExecPath.Image = ((System.Drawing.Image)(resources.GetObject("LabelExecPath.Image")));
            this.LabelExecPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelExecPath.ImageAlign")));
            this.LabelExecPath.ImageIndex = ((int)(resources.GetObject("LabelExecPath.ImageIndex")));
            this.LabelExecPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelExecPath.ImeMode")));
            this.LabelExecPath.Location = ((System.Drawing.Point)(resources.GetObject("LabelExecPath.Location")));
            this.LabelExecPath.Name = "LabelExecPath";
            this.LabelExecPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelExecPath.RightToLeft")));
            this.LabelExecPath.Size = ((System.Drawing.Size)(resources.GetObject("LabelExecPath.Size")));
            this.LabelExecPath.TabIndex = ((int)(resources.GetObject("LabelExecPath.TabIndex")));
            this.LabelExecPath.Text = resources.GetString("LabelExecPath.Text");
            this.LabelExecPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelExecPath.TextAlign")));
            this.LabelExecPath.Visible = ((bool)(resources.GetObject("LabelExecPath.Visible")));
            // 
            // TextBoxExecPath
            // 
            this.TextBoxExecPath.AccessibleDescription = ((string)(resources.GetObject("TextBoxExecPath.AccessibleDescription")));
            this.TextBoxExecPath.AccessibleName = ((string)(resources.GetObject("TextBoxExecPath.AccessibleName")));
            this.TextBoxExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TextBoxExecPath.Anchor")));
            this.TextBoxExecPath.AutoSize = ((bool)(resources.GetObject("TextBoxExecPath.AutoSize")));
            this.TextBoxExecPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TextBoxExecPath.BackgroundImage")));
            this.TextBoxExecPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TextBoxExecPath.Dock")));
            this.TextBoxExecPath.Enabled = ((bool)(resources.GetObject("TextBoxExecPath.Enabled")));
            this.TextBoxExecPath.Font = ((System.Drawing.Font)(resources.GetObject("TextBoxExecPath.Font")));
            this.TextBoxExecPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TextBoxExecPath.ImeMode")));
            this.TextBoxExecPath.Location = ((System.Drawing.Point)(resources.GetObject("TextBoxExecPath.Location")));
            this.TextBoxExecPath.MaxLength = ((int)(resources.GetObject("TextBoxExecPath.MaxLength")));
            this.TextBoxExecPath.Multiline = ((bool)(resources.GetObject("TextBoxExecPath.Multiline")));
            this.TextBoxExecPath.Name = "TextBoxExecPath";
            this.TextBoxExecPath.PasswordChar = ((char)(resources.GetObject("TextBoxExecPath.PasswordChar")));
            this.TextBoxExecPath.ReadOnly = true;
            this.TextBoxExecPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TextBoxExecPath.RightToLeft")));
            this.TextBoxExecPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("TextBoxExecPath.ScrollBars")));
            this.TextBoxExecPath.Size = ((System.Drawing.Size)(resources.GetObject("TextBoxExecPath.Size")));
            this.TextBoxExecPath.TabIndex = ((int)(resources.GetObject("TextBoxExecPath.TabIndex")));
            this.TextBoxExecPath.Text = resources.GetString("TextBoxExecPath.Text");
            this.TextBoxExecPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("TextBoxExecPath.TextAlign")));
            this.TextBoxExecPath.Visible = ((bool)(resources.GetObject("TextBoxExecPath.Visible")));
            this.TextBoxExecPath.WordWrap = ((bool)(resources.GetObject("TextBoxExecPath.WordWrap")));
            this.TextBoxExecPath.TextChanged += new System.EventHandler(this.TextBoxExecPath_TextChanged);
            // 
            // ImageLinkBrowse
            // 
            this.ImageLinkBrowse.AccessibleDescription = ((string)(resources.GetObject("ImageLinkBrowse.AccessibleDescription")));
            this.ImageLinkBrowse.AccessibleName = ((string)(resources.GetObject("ImageLinkBrowse.AccessibleName")));
            this.ImageLinkBrowse.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkBrowse.Anchor")));
            this.ImageLinkBrowse.AutoScroll = ((bool)(resources.GetObject("ImageLinkBrowse.AutoScroll")));
            this.ImageLinkBrowse.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkBrowse.AutoScrollMargin")));
            this.ImageLinkBrowse.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkBrowse.AutoScrollMinSize")));
            this.ImageLinkBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBrowse.BackgroundImage")));
            this.ImageLinkBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkBrowse.Dock")));
            this.ImageLinkBrowse.Enabled = ((bool)(resources.GetObject("ImageLinkBrowse.Enabled")));
            this.ImageLinkBrowse.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkBrowse.Font")));
            this.ImageLinkBrowse.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBrowse.HoveringImage")));
            this.ImageLinkBrowse.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBrowse.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBrowse.Image")));
            this.ImageLinkBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBrowse.ImeMode")));
            this.ImageLinkBrowse.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBrowse.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBrowse.Location")));
            this.ImageLinkBrowse.Name = "ImageLinkBrowse";
            this.ImageLinkBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBrowse.RightToLeft")));
            this.ImageLinkBrowse.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBrowse.Size")));
            this.ImageLinkBrowse.TabIndex = ((int)(resources.GetObject("ImageLinkBrowse.TabIndex")));
            this.ImageLinkBrowse.Text = resources.GetString("ImageLinkBrowse.Text");
            this.ImageLinkBrowse.Visible = ((bool)(resources.GetObject("ImageLinkBrowse.Visible")));
            this.ImageLinkBrowse.Click += new System.EventHandler(this.ImageLinkBrowse_Click);
            // 
            // GroupBoxExcludeFrom
            // 
            this.GroupBoxExcludeFrom.AccessibleDescription = ((string)(resources.GetObject("GroupBoxExcludeFrom.AccessibleDescription")));
            this.GroupBoxExcludeFrom.AccessibleName = ((string)(resources.GetObject("GroupBoxExcludeFrom.AccessibleName")));
            this.GroupBoxExcludeFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxExcludeFrom.Anchor")));
            this.GroupBoxExcludeFrom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxExcludeFrom.BackgroundImage")));
            this.GroupBoxExcludeFrom.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.PanelFeatureTasks});
            this.GroupBoxExcludeFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxExcludeFrom.Dock")));
            this.GroupBoxExcludeFrom.Enabled = ((bool)(resources.GetObject("GroupBoxExcludeFrom.Enabled")));
            this.GroupBoxExcludeFrom.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxExcludeFrom.Font")));
            this.GroupBoxExcludeFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxExcludeFrom.ImeMode")));
            this.GroupBoxExcludeFrom.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxExcludeFrom.Location")));
            this.GroupBoxExcludeFrom.Name = "GroupBoxExcludeFrom";
            this.GroupBoxExcludeFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxExcludeFrom.RightToLeft")));
            this.GroupBoxExcludeFrom.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxExcludeFrom.Size")));
            this.GroupBoxExcludeFrom.TabIndex = ((int)(resources.GetObject("GroupBoxExcludeFrom.TabIndex")));
            this.GroupBoxExcludeFrom.TabStop = false;
            this.GroupBoxExcludeFrom.Text = resources.GetString("GroupBoxExcludeFrom.Text");
            this.GroupBoxExcludeFrom.Visible = ((bool)(resources.GetObject("GroupBoxExcludeFrom.Visible")));
            // 
            // PanelFeatureTasks
            // 
            this.PanelFeatureTasks.AccessibleDescription = ((string)(resources.GetObject("PanelFeatureTasks.AccessibleDescription")));
            this.PanelFeatureTasks.AccessibleName = ((string)(resources.GetObject("PanelFeatureTasks.AccessibleName")));
            this.PanelFeatureTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelFeatureTasks.Anchor")));
            this.PanelFeatureTasks.AutoScroll = ((bool)(resources.GetObject("PanelFeatureTasks.AutoScroll")));
            this.PanelFeatureTasks.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelFeatureTasks.AutoScrollMargin")));
            this.PanelFeatureTasks.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelFeatureTasks.AutoScrollMinSize")));
            this.PanelFeatureTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelFeatureTasks.BackgroundImage")));
            this.PanelFeatureTasks.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                             this.CheckBoxPreventToolTipSpanning,
                                                                                             this.CheckBoxPreventMenuSpanning,
                                                                                             this.CheckBoxMaxView,
                                                                                             this.CheckBoxCenterDlg,
                                                                                             this.CheckBoxOpenOn,
                                                                                             this.CheckBoxSaveRestore,
                                                                                             this.CheckBoxRollUp,
                                                                                             this.CheckBoxSnap});
            this.PanelFeatureTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelFeatureTasks.Dock")));
            this.PanelFeatureTasks.Enabled = ((bool)(resources.GetObject("PanelFeatureTasks.Enabled")));
            this.PanelFeatureTasks.Font = ((System.Drawing.Font)(resources.GetObject("PanelFeatureTasks.Font")));
            this.PanelFeatureTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelFeatureTasks.ImeMode")));
            this.PanelFeatureTasks.Location = ((System.Drawing.Point)(resources.GetObject("PanelFeatureTasks.Location")));
            this.PanelFeatureTasks.Name = "PanelFeatureTasks";
            this.PanelFeatureTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelFeatureTasks.RightToLeft")));
            this.PanelFeatureTasks.Size = ((System.Drawing.Size)(resources.GetObject("PanelFeatureTasks.Size")));
            this.PanelFeatureTasks.TabIndex = ((int)(resources.GetObject("PanelFeatureTasks.TabIndex")));
            this.PanelFeatureTasks.Text = resources.GetString("PanelFeatureTasks.Text");
            this.PanelFeatureTasks.Visible = ((bool)(resources.GetObject("PanelFeatureTasks.Visible")));
            // 
            // CheckBoxPreventToolTipSpanning
            // 
            this.CheckBoxPreventToolTipSpanning.AccessibleDescription = ((string)(resources.GetObject("CheckBoxPreventToolTipSpanning.AccessibleDescription")));
            this.CheckBoxPreventToolTipSpanning.AccessibleName = ((string)(resources.GetObject("CheckBoxPreventToolTipSpanning.AccessibleName")));
            this.CheckBoxPreventToolTipSpanning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxPreventToolTipSpanning.Anchor")));
            this.CheckBoxPreventToolTipSpanning.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxPreventToolTipSpanning.Appearance")));
            this.CheckBoxPreventToolTipSpanning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxPreventToolTipSpanning.BackgroundImage")));
            this.CheckBoxPreventToolTipSpanning.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreventToolTipSpanning.CheckAlign")));
            this.CheckBoxPreventToolTipSpanning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxPreventToolTipSpanning.Dock")));
            this.CheckBoxPreventToolTipSpanning.Enabled = ((bool)(resources.GetObject("CheckBoxPreventToolTipSpanning.Enabled")));
            this.CheckBoxPreventToolTipSpanning.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxPreventToolTipSpanning.FlatStyle")));
            this.CheckBoxPreventToolTipSpanning.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxPreventToolTipSpanning.Font")));
            this.CheckBoxPreventToolTipSpanning.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxPreventToolTipSpanning.Image")));
            this.CheckBoxPreventToolTipSpanning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreventToolTipSpanning.ImageAlign")));
            this.CheckBoxPreventToolTipSpanning.ImageIndex = ((int)(resources.GetObject("CheckBoxPreventToolTipSpanning.ImageIndex")));
            this.CheckBoxPreventToolTipSpanning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxPreventToolTipSpanning.ImeMode")));
            this.CheckBoxPreventToolTipSpanning.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxPreventToolTipSpanning.Location")));
            this.CheckBoxPreventToolTipSpanning.Name = "CheckBoxPreventToolTipSpanning";
            this.CheckBoxPreventToolTipSpanning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxPreventToolTipSpanning.RightToLeft")));
            this.CheckBoxPreventToolTipSpanning.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxPreventToolTipSpanning.Size")));
            this.CheckBoxPreventToolTipSpanning.TabIndex = ((int)(resources.GetObject("CheckBoxPreventToolTipSpanning.TabIndex")));
            this.CheckBoxPreventToolTipSpanning.Text = resources.GetString("CheckBoxPreventToolTipSpanning.Text");
            this.CheckBoxPreventToolTipSpanning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreventToolTipSpanning.TextAlign")));
            this.CheckBoxPreventToolTipSpanning.Visible = ((bool)(resources.GetObject("CheckBoxPreventToolTipSpanning.Visible")));
            this.CheckBoxPreventToolTipSpanning.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxPreventMenuSpanning
            // 
            this.CheckBoxPreventMenuSpanning.AccessibleDescription = ((string)(resources.GetObject("CheckBoxPreventMenuSpanning.AccessibleDescription")));
            this.CheckBoxPreventMenuSpanning.AccessibleName = ((string)(resources.GetObject("CheckBoxPreventMenuSpanning.AccessibleName")));
            this.CheckBoxPreventMenuSpanning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxPreventMenuSpanning.Anchor")));
            this.CheckBoxPreventMenuSpanning.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxPreventMenuSpanning.Appearance")));
            this.CheckBoxPreventMenuSpanning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxPreventMenuSpanning.BackgroundImage")));
            this.CheckBoxPreventMenuSpanning.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreventMenuSpanning.CheckAlign")));
            this.CheckBoxPreventMenuSpanning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxPreventMenuSpanning.Dock")));
            this.CheckBoxPreventMenuSpanning.Enabled = ((bool)(resources.GetObject("CheckBoxPreventMenuSpanning.Enabled")));
            this.CheckBoxPreventMenuSpanning.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxPreventMenuSpanning.FlatStyle")));
            this.CheckBoxPreventMenuSpanning.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxPreventMenuSpanning.Font")));
            this.CheckBoxPreventMenuSpanning.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxPreventMenuSpanning.Image")));
            this.CheckBoxPreventMenuSpanning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreventMenuSpanning.ImageAlign")));
            this.CheckBoxPreventMenuSpanning.ImageIndex = ((int)(resources.GetObject("CheckBoxPreventMenuSpanning.ImageIndex")));
            this.CheckBoxPreventMenuSpanning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxPreventMenuSpanning.ImeMode")));
            this.CheckBoxPreventMenuSpanning.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxPreventMenuSpanning.Location")));
            this.CheckBoxPreventMenuSpanning.Name = "CheckBoxPreventMenuSpanning";
            this.CheckBoxPreventMenuSpanning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxPreventMenuSpanning.RightToLeft")));
            this.CheckBoxPreventMenuSpanning.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxPreventMenuSpanning.Size")));
            this.CheckBoxPreventMenuSpanning.TabIndex = ((int)(resources.GetObject("CheckBoxPreventMenuSpanning.TabIndex")));
            this.CheckBoxPreventMenuSpanning.Text = resources.GetString("CheckBoxPreventMenuSpanning.Text");
            this.CheckBoxPreventMenuSpanning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPreventMenuSpanning.TextAlign")));
            this.CheckBoxPreventMenuSpanning.Visible = ((bool)(resources.GetObject("CheckBoxPreventMenuSpanning.Visible")));
            this.CheckBoxPreventMenuSpanning.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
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
            this.CheckBoxMaxView.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxCenterDlg
            // 
            this.CheckBoxCenterDlg.AccessibleDescription = ((string)(resources.GetObject("CheckBoxCenterDlg.AccessibleDescription")));
            this.CheckBoxCenterDlg.AccessibleName = ((string)(resources.GetObject("CheckBoxCenterDlg.AccessibleName")));
            this.CheckBoxCenterDlg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxCenterDlg.Anchor")));
            this.CheckBoxCenterDlg.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxCenterDlg.Appearance")));
            this.CheckBoxCenterDlg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxCenterDlg.BackgroundImage")));
            this.CheckBoxCenterDlg.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxCenterDlg.CheckAlign")));
            this.CheckBoxCenterDlg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxCenterDlg.Dock")));
            this.CheckBoxCenterDlg.Enabled = ((bool)(resources.GetObject("CheckBoxCenterDlg.Enabled")));
            this.CheckBoxCenterDlg.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxCenterDlg.FlatStyle")));
            this.CheckBoxCenterDlg.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxCenterDlg.Font")));
            this.CheckBoxCenterDlg.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxCenterDlg.Image")));
            this.CheckBoxCenterDlg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxCenterDlg.ImageAlign")));
            this.CheckBoxCenterDlg.ImageIndex = ((int)(resources.GetObject("CheckBoxCenterDlg.ImageIndex")));
            this.CheckBoxCenterDlg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxCenterDlg.ImeMode")));
            this.CheckBoxCenterDlg.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxCenterDlg.Location")));
            this.CheckBoxCenterDlg.Name = "CheckBoxCenterDlg";
            this.CheckBoxCenterDlg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxCenterDlg.RightToLeft")));
            this.CheckBoxCenterDlg.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxCenterDlg.Size")));
            this.CheckBoxCenterDlg.TabIndex = ((int)(resources.GetObject("CheckBoxCenterDlg.TabIndex")));
            this.CheckBoxCenterDlg.Text = resources.GetString("CheckBoxCenterDlg.Text");
            this.CheckBoxCenterDlg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxCenterDlg.TextAlign")));
            this.CheckBoxCenterDlg.Visible = ((bool)(resources.GetObject("CheckBoxCenterDlg.Visible")));
            this.CheckBoxCenterDlg.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxOpenOn
            // 
            this.CheckBoxOpenOn.AccessibleDescription = ((string)(resources.GetObject("CheckBoxOpenOn.AccessibleDescription")));
            this.CheckBoxOpenOn.AccessibleName = ((string)(resources.GetObject("CheckBoxOpenOn.AccessibleName")));
            this.CheckBoxOpenOn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxOpenOn.Anchor")));
            this.CheckBoxOpenOn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxOpenOn.Appearance")));
            this.CheckBoxOpenOn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxOpenOn.BackgroundImage")));
            this.CheckBoxOpenOn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOpenOn.CheckAlign")));
            this.CheckBoxOpenOn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxOpenOn.Dock")));
            this.CheckBoxOpenOn.Enabled = ((bool)(resources.GetObject("CheckBoxOpenOn.Enabled")));
            this.CheckBoxOpenOn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxOpenOn.FlatStyle")));
            this.CheckBoxOpenOn.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxOpenOn.Font")));
            this.CheckBoxOpenOn.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxOpenOn.Image")));
            this.CheckBoxOpenOn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOpenOn.ImageAlign")));
            this.CheckBoxOpenOn.ImageIndex = ((int)(resources.GetObject("CheckBoxOpenOn.ImageIndex")));
            this.CheckBoxOpenOn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxOpenOn.ImeMode")));
            this.CheckBoxOpenOn.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxOpenOn.Location")));
            this.CheckBoxOpenOn.Name = "CheckBoxOpenOn";
            this.CheckBoxOpenOn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxOpenOn.RightToLeft")));
            this.CheckBoxOpenOn.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxOpenOn.Size")));
            this.CheckBoxOpenOn.TabIndex = ((int)(resources.GetObject("CheckBoxOpenOn.TabIndex")));
            this.CheckBoxOpenOn.Text = resources.GetString("CheckBoxOpenOn.Text");
            this.CheckBoxOpenOn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxOpenOn.TextAlign")));
            this.CheckBoxOpenOn.Visible = ((bool)(resources.GetObject("CheckBoxOpenOn.Visible")));
            this.CheckBoxOpenOn.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxSaveRestore
            // 
            this.CheckBoxSaveRestore.AccessibleDescription = ((string)(resources.GetObject("CheckBoxSaveRestore.AccessibleDescription")));
            this.CheckBoxSaveRestore.AccessibleName = ((string)(resources.GetObject("CheckBoxSaveRestore.AccessibleName")));
            this.CheckBoxSaveRestore.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxSaveRestore.Anchor")));
            this.CheckBoxSaveRestore.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxSaveRestore.Appearance")));
            this.CheckBoxSaveRestore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxSaveRestore.BackgroundImage")));
            this.CheckBoxSaveRestore.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSaveRestore.CheckAlign")));
            this.CheckBoxSaveRestore.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxSaveRestore.Dock")));
            this.CheckBoxSaveRestore.Enabled = ((bool)(resources.GetObject("CheckBoxSaveRestore.Enabled")));
            this.CheckBoxSaveRestore.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxSaveRestore.FlatStyle")));
            this.CheckBoxSaveRestore.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxSaveRestore.Font")));
            this.CheckBoxSaveRestore.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxSaveRestore.Image")));
            this.CheckBoxSaveRestore.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSaveRestore.ImageAlign")));
            this.CheckBoxSaveRestore.ImageIndex = ((int)(resources.GetObject("CheckBoxSaveRestore.ImageIndex")));
            this.CheckBoxSaveRestore.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxSaveRestore.ImeMode")));
            this.CheckBoxSaveRestore.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxSaveRestore.Location")));
            this.CheckBoxSaveRestore.Name = "CheckBoxSaveRestore";
            this.CheckBoxSaveRestore.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxSaveRestore.RightToLeft")));
            this.CheckBoxSaveRestore.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxSaveRestore.Size")));
            this.CheckBoxSaveRestore.TabIndex = ((int)(resources.GetObject("CheckBoxSaveRestore.TabIndex")));
            this.CheckBoxSaveRestore.Text = resources.GetString("CheckBoxSaveRestore.Text");
            this.CheckBoxSaveRestore.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSaveRestore.TextAlign")));
            this.CheckBoxSaveRestore.Visible = ((bool)(resources.GetObject("CheckBoxSaveRestore.Visible")));
            this.CheckBoxSaveRestore.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxRollUp
            // 
            this.CheckBoxRollUp.AccessibleDescription = ((string)(resources.GetObject("CheckBoxRollUp.AccessibleDescription")));
            this.CheckBoxRollUp.AccessibleName = ((string)(resources.GetObject("CheckBoxRollUp.AccessibleName")));
            this.CheckBoxRollUp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxRollUp.Anchor")));
            this.CheckBoxRollUp.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxRollUp.Appearance")));
            this.CheckBoxRollUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxRollUp.BackgroundImage")));
            this.CheckBoxRollUp.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRollUp.CheckAlign")));
            this.CheckBoxRollUp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxRollUp.Dock")));
            this.CheckBoxRollUp.Enabled = ((bool)(resources.GetObject("CheckBoxRollUp.Enabled")));
            this.CheckBoxRollUp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxRollUp.FlatStyle")));
            this.CheckBoxRollUp.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxRollUp.Font")));
            this.CheckBoxRollUp.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxRollUp.Image")));
            this.CheckBoxRollUp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRollUp.ImageAlign")));
            this.CheckBoxRollUp.ImageIndex = ((int)(resources.GetObject("CheckBoxRollUp.ImageIndex")));
            this.CheckBoxRollUp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxRollUp.ImeMode")));
            this.CheckBoxRollUp.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxRollUp.Location")));
            this.CheckBoxRollUp.Name = "CheckBoxRollUp";
            this.CheckBoxRollUp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxRollUp.RightToLeft")));
            this.CheckBoxRollUp.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxRollUp.Size")));
            this.CheckBoxRollUp.TabIndex = ((int)(resources.GetObject("CheckBoxRollUp.TabIndex")));
            this.CheckBoxRollUp.Text = resources.GetString("CheckBoxRollUp.Text");
            this.CheckBoxRollUp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxRollUp.TextAlign")));
            this.CheckBoxRollUp.Visible = ((bool)(resources.GetObject("CheckBoxRollUp.Visible")));
            this.CheckBoxRollUp.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxSnap
            // 
            this.CheckBoxSnap.AccessibleDescription = ((string)(resources.GetObject("CheckBoxSnap.AccessibleDescription")));
            this.CheckBoxSnap.AccessibleName = ((string)(resources.GetObject("CheckBoxSnap.AccessibleName")));
            this.CheckBoxSnap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxSnap.Anchor")));
            this.CheckBoxSnap.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxSnap.Appearance")));
            this.CheckBoxSnap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxSnap.BackgroundImage")));
            this.CheckBoxSnap.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSnap.CheckAlign")));
            this.CheckBoxSnap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxSnap.Dock")));
            this.CheckBoxSnap.Enabled = ((bool)(resources.GetObject("CheckBoxSnap.Enabled")));
            this.CheckBoxSnap.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxSnap.FlatStyle")));
            this.CheckBoxSnap.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxSnap.Font")));
            this.CheckBoxSnap.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxSnap.Image")));
            this.CheckBoxSnap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSnap.ImageAlign")));
            this.CheckBoxSnap.ImageIndex = ((int)(resources.GetObject("CheckBoxSnap.ImageIndex")));
            this.CheckBoxSnap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxSnap.ImeMode")));
            this.CheckBoxSnap.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxSnap.Location")));
            this.CheckBoxSnap.Name = "CheckBoxSnap";
            this.CheckBoxSnap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxSnap.RightToLeft")));
            this.CheckBoxSnap.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxSnap.Size")));
            this.CheckBoxSnap.TabIndex = ((int)(resources.GetObject("CheckBoxSnap.TabIndex")));
            this.CheckBoxSnap.Text = resources.GetString("CheckBoxSnap.Text");
            this.CheckBoxSnap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxSnap.TextAlign")));
            this.CheckBoxSnap.Visible = ((bool)(resources.GetObject("CheckBoxSnap.Visible")));
            this.CheckBoxSnap.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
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
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
            this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
            this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
            this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
            this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
            this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkOk
            // 
            this.ImageLinkOk.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOk.AccessibleDescription")));
            this.ImageLinkOk.AccessibleName = ((string)(resources.GetObject("ImageLinkOk.AccessibleName")));
            this.ImageLinkOk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOk.Anchor")));
            this.ImageLinkOk.AutoScroll = ((bool)(resources.GetObject("ImageLinkOk.AutoScroll")));
            this.ImageLinkOk.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.AutoScrollMargin")));
            this.ImageLinkOk.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.AutoScrollMinSize")));
            this.ImageLinkOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.BackgroundImage")));
            this.ImageLinkOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOk.Dock")));
            this.ImageLinkOk.Enabled = ((bool)(resources.GetObject("ImageLinkOk.Enabled")));
            this.ImageLinkOk.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOk.Font")));
            this.ImageLinkOk.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.HoveringImage")));
            this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.Image")));
            this.ImageLinkOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOk.ImeMode")));
            this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOk.Location")));
            this.ImageLinkOk.Name = "ImageLinkOk";
            this.ImageLinkOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOk.RightToLeft")));
            this.ImageLinkOk.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.Size")));
            this.ImageLinkOk.TabIndex = ((int)(resources.GetObject("ImageLinkOk.TabIndex")));
            this.ImageLinkOk.Text = resources.GetString("ImageLinkOk.Text");
            this.ImageLinkOk.Visible = ((bool)(resources.GetObject("ImageLinkOk.Visible")));
            this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
            // 
            // PanelDesktopManagementEditApplication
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
                                                                          this.GroupBoxExcludeFrom,
                                                                          this.TextBoxExecPath,
                                                                          this.LabelExecPath,
                                                                          this.LabelName,
                                                                          this.TextBoxAppName,
                                                                          this.ImageLinkBrowse,
                                                                          this.ImageLinkCancel,
                                                                          this.ImageLinkOk});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PanelDesktopManagementEditApplication";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PanelDesktopManagementEditApplication_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelDesktopManagementEditApplication_Load);
            this.GroupBoxExcludeFrom.ResumeLayout(false);
            this.PanelFeatureTasks.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        #region IPowerDeskPage Members

        string
        IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.DesktopManagement.EditApplication");
            }
        }

        System.Drawing.Image
        IPowerDeskPage.DefaultImage
        {
            get
            {
                // The resource is read only once, the first time the image is requested.
                if (mDefaultImage == null)
                {
                    mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Desktop Management.png");
                }
                return mDefaultImage;
            }
        }

        string
        IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Default");
            }
        }

        void
        IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }


        void
        IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Runs once when the control first loads; it sets up the feature tags and registers
        /// description texts with the host's manager.
        /// </summary>
        private void PanelDesktopManagementEditApplication_Load(object sender, System.EventArgs e)
        {
            // The Tags must be set before the user can click a box, because the shared handler
            // unboxes Tag; programmatic Checked changes made while mInternalUpdate is true return
            // before Tag is read.
            CheckBoxRollUp.Tag = FeatureName.RollUp;
            CheckBoxSnap.Tag = FeatureName.SnapToBorder;
            CheckBoxSaveRestore.Tag = FeatureName.SaveRestoreWndPos;
            CheckBoxOpenOn.Tag = FeatureName.OpenApplicationOnDisplay;
            CheckBoxCenterDlg.Tag = FeatureName.CenterPopup;
            CheckBoxMaxView.Tag = FeatureName.MaxView;
            CheckBoxPreventMenuSpanning.Tag = FeatureName.PreventMenuSpanning;
            CheckBoxPreventToolTipSpanning.Tag = FeatureName.PreventTooltipSpanning;

            // Assumes the top-level control is a FormControlPanel; the cast throws if the page is
            // hosted anywhere else.
            FormControlPanel principalFormControlPanel = (FormControlPanel)this.TopLevelControl;
            mDescManager = principalFormControlPanel.ControlDescriptionManager;

            string nameDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Name");
            string execPathDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.ExecPath");
            string excludeFromDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.ExcludeFrom");
            string browseDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Browse");
            string okDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Ok");
            string CancelDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Cancel");

            // Label and text box share one description, and the group box and every feature box
            // share the exclude-from text.
            mDescManager.AddControl(LabelName, nameDesc);
            mDescManager.AddControl(TextBoxAppName, nameDesc);
            mDescManager.AddControl(LabelExecPath, execPathDesc);
            mDescManager.AddControl(TextBoxExecPath, execPathDesc);
            mDescManager.AddControl(GroupBoxExcludeFrom, excludeFromDesc);
            mDescManager.AddControl(CheckBoxRollUp, excludeFromDesc);
            mDescManager.AddControl(CheckBoxSnap, excludeFromDesc);
            mDescManager.AddControl(CheckBoxSaveRestore, excludeFromDesc);
            mDescManager.AddControl(CheckBoxOpenOn, excludeFromDesc);
            mDescManager.AddControl(CheckBoxCenterDlg, excludeFromDesc);
            mDescManager.AddControl(CheckBoxMaxView, excludeFromDesc);
            mDescManager.AddControl(ImageLinkBrowse, browseDesc);
            mDescManager.AddControl(ImageLinkOk, okDesc);
            mDescManager.AddControl(ImageLinkCancel, CancelDesc);
            mDescManager.AddControl(CheckBoxPreventMenuSpanning, excludeFromDesc);
            mDescManager.AddControl(CheckBoxPreventToolTipSpanning, excludeFromDesc);
        }


        private void PanelDesktopManagementEditApplication_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                // A proxy assigned by the caller before showing (editing an existing entry) is
                // kept; otherwise a new item with empty name and path is edited.
                if (mProxyItem == null)
                {
                    mProxyItem = new ApplicationExclusionDataProxy(new ApplicationExclusionData(String.Empty, String.Empty));
                }

                UpdateControlValues();
            }
            else
            {
                // Dropping the proxy on hide means the next show starts from whatever the caller
                // assigns, or from a blank item.
                mProxyItem = null;
            }
        }

        #endregion

        #region Properties

        public Matrox.PowerDesk.Hooks.HookMgr HookManager
        {
            get
            {
                return mHookMgr;
            }
            set
            {
                mHookMgr = value;
            }
        }

        public PanelMode CurrentPanelMode
        {
            get
            {
                return mPanelMode;
            }
            set
            {
                mPanelMode = value;
            }
        }

        public Matrox.PowerDesk.Hooks.ApplicationExclusionDataProxy ProxyItem
        {
            get
            {
                return mProxyItem;
            }
            set
            {
                mProxyItem = value;
            }
        }

        #endregion

        #region Private methods

        private void ClosePanel()
        {
            // Same cast as in Load; the host form decides which sub-panel is shown next.
            FormControlPanel principalFormControlPanel = (FormControlPanel)this.TopLevelControl;

            principalFormControlPanel.ShowPreviousSubPanel();
        }

        private void ImageLinkBrowse_Click(object sender, System.EventArgs e)
        {
            // CheckFileExists means OK is returned only for an existing file, and DereferenceLinks
            // makes a chosen shortcut yield its target path.
            OpenFileDialog open = new OpenFileDialog();
            open.InitialDirectory = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.InitialDir");
            open.Filter = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.FileFilter");
            open.FilterIndex = 1;
            open.RestoreDirectory = true;
            open.CheckFileExists = true;
            open.DereferenceLinks = true;

            if (open.ShowDialog((Form)this.TopLevelControl) == DialogResult.OK)
            {
                string fileName = open.FileName;
                // Setting the path box here raises TextBoxExecPath_TextChanged with
                // mInternalUpdate false, so the path goes into the item and OK is re-evaluated.
                TextBoxExecPath.Text = Path.GetFullPath(fileName);

                //Update also the name textbox, but put it with the right format, first letter uppercase, rest lowercase
                string fileNameNoExt = Path.GetFileNameWithoutExtension(fileName);
                // For example "NOTEPAD.EXE" gives "Notepad"; this also raises
                // TextBoxAppName_TextChanged, which stores the name in the item.
                TextBoxAppName.Text = fileNameNoExt.Substring(0, 1).ToUpper() + fileNameNoExt.Substring(1).ToLower();
            }
        }

        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            // Nothing is sent to ExclusionManagerTool on this path; only OK writes to the current
            // user's list.
            mProxyItem.Reset(); //Reset the list
            ClosePanel();
        }

        private void ImageLinkOk_Click(object sender, System.EventArgs e)
        {
            // The save call below runs in both branches, so the stored list reflects either the
            // update or the removal.
            if (!ProxyItem.mItem.Empty)
            {
                HookManager.ExclusionManagerTool.UpdateToCurrentUser(ProxyItem.mItem);
            }
            else //In this case should not appear in the list
            {
                HookManager.ExclusionManagerTool.RemoveFromCurrentUser(ProxyItem.mItem);
            }

            HookManager.ExclusionManagerTool.SaveToRegistryCurrentUserList();
            ClosePanel();
        }

        private void TextBoxAppName_TextChanged(object sender, System.EventArgs e)
        {
            // Skips changes made by UpdateControlValues; only edits the user types reach the item.
            if (!mInternalUpdate)
            {
                ProxyItem.mItem.mName = TextBoxAppName.Text;
                UpdateOkButton();
            }
        }

        private void TextBoxExecPath_TextChanged(object sender, System.EventArgs e)
        {
            // The box is read-only, so user changes arrive only through Browse setting Text.
            if (!mInternalUpdate)
            {
                ProxyItem.mItem.mPath = TextBoxExecPath.Text;
                UpdateOkButton();
            }
        }

        /// <summary>
        /// A checked box means the feature stays active for the application, so each item flag is
        /// stored as the inverse of its box: unchecking Snap sets mSnapToBorder to true (excluded).
        /// </summary>
        private void CheckBoxFeatures_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!mInternalUpdate)
            {
                switch ((FeatureName)((CheckBox)sender).Tag)
                {
                    case FeatureName.RollUp:
                        ProxyItem.mItem.Features.mRollUpWindow = !CheckBoxRollUp.Checked;
                        break;
                    case FeatureName.SnapToBorder:
                        ProxyItem.mItem.Features.mSnapToBorder = !CheckBoxSnap.Checked;
                        break;
                    case FeatureName.SaveRestoreWndPos:
                        ProxyItem.mItem.Features.mSaveRestoreWndPos = !CheckBoxSaveRestore.Checked;
                        break;
                    case FeatureName.OpenApplicationOnDisplay:
                        ProxyItem.mItem.Features.mOpenAppOnDisplay = !CheckBoxOpenOn.Checked;
                        break;
                    case FeatureName.CenterPopup:
                        ProxyItem.mItem.Features.mCenterPopup = !CheckBoxCenterDlg.Checked;
                        break;
                    case FeatureName.MaxView:
                        ProxyItem.mItem.Features.mMaxView = !CheckBoxMaxView.Checked;
                        break;
                    case FeatureName.PreventMenuSpanning:
                        ProxyItem.mItem.Features.mPreventMnuSpanning = !CheckBoxPreventMenuSpanning.Checked;
                        break;
                    case FeatureName.PreventTooltipSpanning:
                        ProxyItem.mItem.Features.mPreventToolTipSpanning = !CheckBoxPreventToolTipSpanning.Checked;
                        break;
                }

                // mExcludeAll becomes true only when all eight boxes are unchecked; for example,
                // unchecking the last checked box turns it on, and checking any box turns it off
                // again.
                ProxyItem.mItem.mExcludeAll = !(CheckBoxRollUp.Checked ||
                    CheckBoxSnap.Checked ||
                    CheckBoxSaveRestore.Checked ||
                    CheckBoxOpenOn.Checked ||
                    CheckBoxCenterDlg.Checked ||
                    CheckBoxPreventMenuSpanning.Checked ||
                    CheckBoxPreventToolTipSpanning.Checked ||
                    CheckBoxMaxView.Checked);

                // Re-syncs every control from the item; mInternalUpdate is set inside, so the
                // Checked changes this makes do not re-enter the handler.
                UpdateControlValues();
            }
        }

        /// <summary>
        /// Copies the proxy item into all controls; this is the only place mInternalUpdate is
        /// raised.
        /// </summary>
        private void UpdateControlValues()
        {
            try
            {
                // The finally block clears the flag even if a refresh throws; a stuck flag would
                // make every later user edit be ignored.
                mInternalUpdate = true;

                TextBoxAppName.Text = ProxyItem.mItem.mName;
                TextBoxExecPath.Text = ProxyItem.mItem.mPath;

                ImageLinkBrowse.Enabled = CurrentPanelMode != PanelMode.Edit;
                TextBoxExecPath.Enabled = CurrentPanelMode != PanelMode.Edit;

                UpdateExcludeFromGroupBox();
                UpdateOkButton();
            }
            finally
            {
                mInternalUpdate = false;
            }
        }

        /// <summary>
        /// A box is checked only when mExcludeAll is false and its feature flag is false; with
        /// mExcludeAll true every box shows unchecked whatever the individual flags hold.
        /// </summary>
        private void UpdateExcludeFromGroupBox()
        {
            CheckBoxRollUp.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mRollUpWindow;
            CheckBoxSnap.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mSnapToBorder;
            CheckBoxSaveRestore.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mSaveRestoreWndPos;
            CheckBoxOpenOn.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mOpenAppOnDisplay;
            CheckBoxCenterDlg.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mCenterPopup;
            CheckBoxMaxView.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mMaxView;
            CheckBoxPreventMenuSpanning.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mPreventMnuSpanning;
            CheckBoxPreventToolTipSpanning.Checked = !ProxyItem.mItem.mExcludeAll && !ProxyItem.mItem.Features.mPreventToolTipSpanning;
        }

        private void UpdateOkButton()
        {
            // Reads the text boxes rather than the item: OK is enabled only when both the name and
            // the path are non-empty, so an empty path in Create mode means Browse must be used
            // first.
            ImageLinkOk.Enabled = TextBoxExecPath.Text.Length > 0 && TextBoxAppName.Text.Length > 0;
        }
        #endregion
    }
}
