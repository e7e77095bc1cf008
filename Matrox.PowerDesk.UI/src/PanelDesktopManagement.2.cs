/*
 * Settings page that shows the stored state of a set of window-management features held by a hook
 * manager plugin and writes each user change straight back to the registry. Each time the page
 * becomes visible, UpdateControlValues reloads every feature, rebuilds the three monitor lists
 * from the attached displays and sets every control while a shared flag stops the change handlers
 * from saving. After that, each checkbox, combo or numeric handler copies its value into the
 * matching feature and saves it. A stored monitor choice is turned back into a list selection by
 * building a matching item and searching the list for it. A static display-change event triggers
 * the same refresh, and administrators can force the settings to all users, which switches the
 * hook manager's load and save locations and rewrites every feature.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Devices.Util;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Hooks;
using static Matrox.PowerDesk.Hooks.CenterDialog;
using static Matrox.PowerDesk.Hooks.MaxView;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Win32Wrapper;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
    internal class PanelDesktopManagement : UserControl, IPowerDeskPage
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
        /// <summary>
        /// Label beside the snap threshold box; it is enabled and disabled with the edit rights
        /// only, not with the snap check.
        /// </summary>
        private System.Windows.Forms.Label Treshold;
        /// <summary>
        /// Snap distance; its value is stored as an int in the snap feature by both the
        /// value-changed and the leave handler.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NumericUpDownTreshold;
        private System.Windows.Forms.Label LabelSnapToEdgeUnit;
        private SolleNix.ImageLink ImageLinkAdvanced;
        private System.Windows.Forms.CheckBox CheckBox_ForceToAllUsers;
        private System.Windows.Forms.Panel PanelPreventMenuSpanning;
        private System.Windows.Forms.CheckBox CheckBoxPreventMenuSpanning;
        private System.Windows.Forms.CheckBox CheckBoxPreventToolTipSpanning;
        private System.Windows.Forms.Panel PanelPreventToolTipSpanning;
        private SolleNix.ImageLink ImageLinkDesktopDivider;
        /// <summary>
        /// Monitor list for the open-program feature; unlike the other two lists it has no leading
        /// policy entries, so index 0 is already a monitor.
        /// </summary>
        private System.Windows.Forms.ComboBox ComboBoxOpenProgram;

        /// <summary>
        /// Lazily loaded format string for a display with one output; InDisplaySingle reads it once
        /// and caches it here, with null meaning not loaded yet.
        /// </summary>
        private string mInDisplaySingle = null;
        /// <summary>
        /// Lazily loaded format string for a display with several outputs; it is formatted with the
        /// display ID and an output letter.
        /// </summary>
        private string mInDisplayMerge = null;

        /// <summary>
        /// Cached hook manager plugin, found on first use by the HookManager property; if no plugin
        /// of that exact type exists it stays null and the search runs again on every access.
        /// </summary>
        private HookMgr mHookMgr = null;
        /// <summary>
        /// Set by each refresh when there is more than one monitor or any multi-cell layout; it
        /// gates the maximize and open-program controls.
        /// </summary>
        private bool mMultiMonFeatureMakeSense = false;
        /// <summary>
        /// True only while UpdateControlValues fills the controls, so the handlers raised by those
        /// assignments skip saving.
        /// </summary>
        private bool mInternalUpdate = false;
        /// <summary>
        /// Page icon, loaded from the resources on first request and reused afterwards.
        /// </summary>
        private Image mDefaultImage = null;

        /// <summary>
        /// Tracks whether DisplayChanged is attached to the static display event, so attach and
        /// detach stay balanced.
        /// </summary>
        private bool mEventsRegistred = false;

        /// <summary>
        /// Description manager of the host form, taken in the Load handler; it maps each control to
        /// its help text.
        /// </summary>
        private ControlDescriptionManager mDescManager = null;

        /// <summary>
        /// Designer container disposed with the page when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        //
        // overrides base class' implementation
        //
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached before the components are disposed; DisplayChanged is a static
            // event and would keep this page alive otherwise.
            if (disposing)
            {
                (this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();

                // Detaches the two threshold handlers attached in InitializeComponent; a new
                // delegate on the same method and target removes the earlier one because delegates
                // compare equal that way.
                NumericUpDownTreshold.ValueChanged -= new EventHandler(NumericUpDownTreshold_ValueChanged);
                NumericUpDownTreshold.Leave -= new EventHandler(NumericUpDownTreshold_Leave);

                // The null test covers a page that never created a designer container.
                if (components != null) components.Dispose();
            }
            // Base disposal then disposes the child controls of this UserControl.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the control tree: each feature has a panel with its checkbox and, where needed, a
        /// combo or numeric box, with text, positions and placeholder combo items taken from the
        /// resources. The placeholder items are replaced on every refresh, because the three
        /// list-building methods clear each combo before filling it. Every input control gets its
        /// change handler here, so handlers can already fire during later refreshes.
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
            this.ComboBoxOpenProgram = new System.Windows.Forms.ComboBox();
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
            this.ImageLinkDesktopDivider = new SolleNix.ImageLink();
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
            this.PanelMainContainer.Controls.Add(this.PanelPreventToolTipSpanning);
            this.PanelMainContainer.Controls.Add(this.PanelPreventMenuSpanning);
            this.PanelMainContainer.Controls.Add(this.PanelMaxView);
            this.PanelMainContainer.Controls.Add(this.PanelMaxToDesktop);
            this.PanelMainContainer.Controls.Add(this.PanelCenterPopup);
            this.PanelMainContainer.Controls.Add(this.PanelOpenProgInMon);
            this.PanelMainContainer.Controls.Add(this.PanelSaveAppPos);
            this.PanelMainContainer.Controls.Add(this.PanelSnapToMonEdge);
            this.PanelMainContainer.Controls.Add(this.PanelRollup);
            this.PanelMainContainer.Name = "PanelMainContainer";
            this.PanelMainContainer.TabStop = true;
            // 
            // PanelPreventToolTipSpanning
            // 
            this.PanelPreventToolTipSpanning.Controls.Add(this.CheckBoxPreventToolTipSpanning);
            resources.ApplyResources(this.PanelPreventToolTipSpanning, "PanelPreventToolTipSpanning");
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
            this.PanelPreventMenuSpanning.Controls.Add(this.CheckBoxPreventMenuSpanning);
            resources.ApplyResources(this.PanelPreventMenuSpanning, "PanelPreventMenuSpanning");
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
            this.PanelMaxView.Controls.Add(this.ComboBoxMaxView);
            this.PanelMaxView.Controls.Add(this.CheckBoxMaxView);
            resources.ApplyResources(this.PanelMaxView, "PanelMaxView");
            this.PanelMaxView.Name = "PanelMaxView";
            this.PanelMaxView.TabStop = true;
            // 
            // ComboBoxMaxView
            // 
            this.ComboBoxMaxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxMaxView.DropDownWidth = 256;
            resources.ApplyResources(this.ComboBoxMaxView, "ComboBoxMaxView");
            this.ComboBoxMaxView.Items.AddRange(new object[] {
            resources.GetString("ComboBoxMaxView.Items"),
            resources.GetString("ComboBoxMaxView.Items1"),
            resources.GetString("ComboBoxMaxView.Items2")});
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
            this.PanelMaxToDesktop.Controls.Add(this.CheckBoxMaxToDesktop);
            resources.ApplyResources(this.PanelMaxToDesktop, "PanelMaxToDesktop");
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
            this.PanelCenterPopup.Controls.Add(this.ComboBoxCenterPopup);
            this.PanelCenterPopup.Controls.Add(this.CheckBoxCenterPopup);
            resources.ApplyResources(this.PanelCenterPopup, "PanelCenterPopup");
            this.PanelCenterPopup.Name = "PanelCenterPopup";
            this.PanelCenterPopup.TabStop = true;
            // 
            // ComboBoxCenterPopup
            // 
            this.ComboBoxCenterPopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxCenterPopup.DropDownWidth = 256;
            resources.ApplyResources(this.ComboBoxCenterPopup, "ComboBoxCenterPopup");
            this.ComboBoxCenterPopup.Items.AddRange(new object[] {
            resources.GetString("ComboBoxCenterPopup.Items"),
            resources.GetString("ComboBoxCenterPopup.Items1"),
            resources.GetString("ComboBoxCenterPopup.Items2"),
            resources.GetString("ComboBoxCenterPopup.Items3"),
            resources.GetString("ComboBoxCenterPopup.Items4")});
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
            this.PanelOpenProgInMon.Controls.Add(this.ComboBoxOpenProgram);
            this.PanelOpenProgInMon.Controls.Add(this.CheckBoxOpenProgInMon);
            resources.ApplyResources(this.PanelOpenProgInMon, "PanelOpenProgInMon");
            this.PanelOpenProgInMon.Name = "PanelOpenProgInMon";
            this.PanelOpenProgInMon.TabStop = true;
            // 
            // ComboBoxOpenProgram
            // 
            this.ComboBoxOpenProgram.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxOpenProgram.DropDownWidth = 256;
            resources.ApplyResources(this.ComboBoxOpenProgram, "ComboBoxOpenProgram");
            this.ComboBoxOpenProgram.Items.AddRange(new object[] {
            resources.GetString("ComboBoxOpenProgram.Items"),
            resources.GetString("ComboBoxOpenProgram.Items1"),
            resources.GetString("ComboBoxOpenProgram.Items2"),
            resources.GetString("ComboBoxOpenProgram.Items3"),
            resources.GetString("ComboBoxOpenProgram.Items4")});
            this.ComboBoxOpenProgram.Name = "ComboBoxOpenProgram";
            this.ComboBoxOpenProgram.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOpenProgram_SelectedIndexChanged);
            // 
            // CheckBoxOpenProgInMon
            // 
            resources.ApplyResources(this.CheckBoxOpenProgInMon, "CheckBoxOpenProgInMon");
            this.CheckBoxOpenProgInMon.Name = "CheckBoxOpenProgInMon";
            this.CheckBoxOpenProgInMon.CheckedChanged += new System.EventHandler(this.CheckBoxOpenProgInMon_CheckedChanged);
            // 
            // PanelSaveAppPos
            // 
            this.PanelSaveAppPos.Controls.Add(this.CheckBoxSaveAppPos);
            resources.ApplyResources(this.PanelSaveAppPos, "PanelSaveAppPos");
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
            this.PanelSnapToMonEdge.Controls.Add(this.LabelSnapToEdgeUnit);
            this.PanelSnapToMonEdge.Controls.Add(this.Treshold);
            this.PanelSnapToMonEdge.Controls.Add(this.CheckBoxSnapToMonEdge);
            this.PanelSnapToMonEdge.Controls.Add(this.NumericUpDownTreshold);
            resources.ApplyResources(this.PanelSnapToMonEdge, "PanelSnapToMonEdge");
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
            this.PanelRollup.Controls.Add(this.CheckBoxRollupWnd);
            resources.ApplyResources(this.PanelRollup, "PanelRollup");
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
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.HoveringImage = Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.TabStop = true;
            this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
            // 
            // ImageLinkDesktopDivider
            // 
            this.ImageLinkDesktopDivider.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDesktopDivider, "ImageLinkDesktopDivider");
            this.ImageLinkDesktopDivider.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDesktopDivider.HoveringImage = Properties.Resources.TaskButton_hot;
            this.ImageLinkDesktopDivider.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkDesktopDivider.Image = Properties.Resources.TaskButton;
            this.ImageLinkDesktopDivider.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDesktopDivider.Name = "ImageLinkDesktopDivider";
            this.ImageLinkDesktopDivider.TabStop = true;
            this.ImageLinkDesktopDivider.Click += new System.EventHandler(this.ImageLinkDesktopDivider_Click);
            // 
            // ImageLinkAdvanced
            // 
            this.ImageLinkAdvanced.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkAdvanced, "ImageLinkAdvanced");
            this.ImageLinkAdvanced.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkAdvanced.HoveringImage = Properties.Resources.TaskButton_hot;
            this.ImageLinkAdvanced.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkAdvanced.Image = Properties.Resources.TaskButton;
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
            this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
            this.Controls.Add(this.CheckBox_ForceToAllUsers);
            this.Controls.Add(this.ImageLinkAdvanced);
            this.Controls.Add(this.ImageLinkDesktopDivider);
            this.Controls.Add(this.ImageLinkBack);
            this.Controls.Add(this.PanelMainContainer);
            resources.ApplyResources(this, "$this");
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

        #region Implementation of IPowerDeskPage


        /// <summary>
        /// Title the host shows for this page, read from the string manager on each call.
        /// </summary>
        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.DesktopManagement");
            }
        }

        /// <summary>
        /// Icon for the page; the resource is read only on the first request and then cached in
        /// mDefaultImage.
        /// </summary>
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                if (mDefaultImage == null)
                {
                    mDefaultImage = Properties.Resources.Desktop_Management;
                }

                return mDefaultImage;
            }
        }

        /// <summary>
        /// Default description text for this page, read from the string manager on each call.
        /// </summary>
        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.Default");
            }
        }

        /// <summary>
        /// Paired with UnregisterEventsWhenBecomeNotVisible, which Dispose also calls, so a page
        /// that is disposed while visible does not stay attached.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            // The flag keeps the static handler from being attached twice when visibility toggles
            // repeatedly.
            if (!mEventsRegistred)
            {
                // The static event keeps a reference to this page until the handler is removed
                // again.
                CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
                mEventsRegistred = true;
            }
        }

        /// <summary>
        /// Removes the handler only if it was added, so a second call, or a call before
        /// registering, does nothing.
        /// </summary>
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if (mEventsRegistred)
            {
                // Removal works with a fresh delegate because delegates on the same method and the
                // same target compare equal.
                CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
                mEventsRegistred = false;
            }
        }
        #endregion

        /// <summary>
        /// Returns true whatever adapter is passed, including null; the adapter is never examined.
        /// </summary>
        public static bool PanelShouldBeDisplayed( IAdapter adapter )
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Only builds the controls; feature state is loaded later, each time the page becomes
        /// visible.
        /// </summary>
        public PanelDesktopManagement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the page loads: registers a description for each control with the host's
        /// description manager and decides whether the desktop divider link is shown.
        /// </summary>
        private void PanelDesktopManagement_Load(object sender, EventArgs e)
        {
            // Assumes the top-level control is the control panel form; hosting elsewhere throws
            // InvalidCastException.
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            // Kept for the page's lifetime; every AddControl call below goes through it.
            mDescManager = formControlPanel.ControlDescriptionManager;

            // Description texts are looked up by key in the string manager before they are
            // attached to the controls.
            string maxViewdescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.MaxView");
            string maxToDesktopDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.MaxToDesktop");
            string centerPopupDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.CenterPopup");
            string openProgInMonDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.OpenProgInMon");
            string saveAppPosDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.SaveAppPos");
            string snapToMonEdgeDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.SnapToMonEdge");
            string backDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            string rollupWndDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.RolllupWnd");
            string deskDividerDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.DesktopDivider");
            string multiDeskDescription = StaticManagers.StringManager.GetString("ControlPanel.Description.MultiDesk");
            string advancedDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.Advanced");
            string allUsersDescription = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.ApplyToAllUsers");
            string preventMenuSpanning = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.PreventMenuSpanning");
            string preventToolTipSpanning = StaticManagers.StringManager.GetString("PanelDesktopManagement.Description.PreventToolTipSpanning");

            // A feature's panel, checkbox and combo share one text, so pointing at any part of the
            // feature shows the same description.
            mDescManager.AddControl(PanelMaxView, maxViewdescription);
            mDescManager.AddControl(ComboBoxMaxView, maxViewdescription);
            mDescManager.AddControl(CheckBoxMaxView, maxViewdescription);

            mDescManager.AddControl(PanelMaxToDesktop, maxToDesktopDescription);
            mDescManager.AddControl(CheckBoxMaxToDesktop, maxToDesktopDescription);

            mDescManager.AddControl(PanelCenterPopup, centerPopupDescription);
            mDescManager.AddControl(ComboBoxCenterPopup, centerPopupDescription);
            mDescManager.AddControl(CheckBoxCenterPopup, centerPopupDescription);

            mDescManager.AddControl(PanelOpenProgInMon, openProgInMonDescription );
            mDescManager.AddControl(CheckBoxOpenProgInMon, openProgInMonDescription);

            mDescManager.AddControl(PanelSaveAppPos, saveAppPosDescription);
            mDescManager.AddControl(CheckBoxSaveAppPos, saveAppPosDescription);

            // All five snap controls, including the two labels, share the snap description.
            mDescManager.AddControl(PanelSnapToMonEdge, snapToMonEdgeDescription);
            mDescManager.AddControl(CheckBoxSnapToMonEdge, snapToMonEdgeDescription);
            mDescManager.AddControl(Treshold, snapToMonEdgeDescription);
            mDescManager.AddControl(NumericUpDownTreshold, snapToMonEdgeDescription);
            mDescManager.AddControl(LabelSnapToEdgeUnit, snapToMonEdgeDescription);

            // The navigation links and the all-users box each get their own text.
            mDescManager.AddControl(ImageLinkBack, backDescription);
            mDescManager.AddControl(PanelRollup, rollupWndDescription);
            mDescManager.AddControl(CheckBoxRollupWnd, rollupWndDescription);
            mDescManager.AddControl(ImageLinkDesktopDivider, deskDividerDescription);
            mDescManager.AddControl(ImageLinkAdvanced, advancedDescription);
            mDescManager.AddControl(CheckBox_ForceToAllUsers, allUsersDescription);
            mDescManager.AddControl(PanelPreventMenuSpanning, preventMenuSpanning);
            mDescManager.AddControl(CheckBoxPreventMenuSpanning, preventMenuSpanning);
            mDescManager.AddControl(PanelPreventToolTipSpanning, preventToolTipSpanning);
            mDescManager.AddControl(CheckBoxPreventToolTipSpanning, preventToolTipSpanning);

            // The registry is read only here, so the link's visibility is not recomputed on later
            // display changes.
            ImageLinkDesktopDivider.Visible = ShowDesktopDividerLink;
        }

        /// <summary>
        /// Showing the page refreshes every control from stored state; hiding it leaves the
        /// controls as they are.
        /// </summary>
        private void PanelDesktopManagement_VisibleChanged(object sender, System.EventArgs e)
        {
            // Also runs when the page is first shown, after the Load handler, so the lists are
            // built before the user can edit.
            if (Visible)
                UpdateControlValues();
        }

        /// <summary>
        /// Loaded on first use and cached in mInDisplaySingle; the string manager is not asked
        /// again.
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
        /// Loaded on first use and cached in mInDisplayMerge, like InDisplaySingle.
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
        /// A display change may alter the monitor list, so all lists and states are rebuilt; an
        /// invalid driver state is logged and the page is left as it was.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs e)
        {
            // Refreshes first and then repaints this control and all of its children, so the
            // rebuilt lists and enable states are drawn.
            try
            {
                UpdateControlValues();
                Invalidate(true);
            }
            catch (DriverStateInvalidException exception)
            {
                // UpdateControlValues sets the flag at its start and clears it only at its end, so
                // a throw partway through would leave every handler ignoring user edits; resetting
                // it here restores them.
                mInternalUpdate = false;
                Log.WriteException(exception);
            }
        }

        /// <summary>
        /// Returns to the sub-panel shown before this one; like the Load handler it requires the
        /// top-level control to be the control panel form.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            formControlPanel.ShowPreviousSubPanel();
        }

        /// <summary>
        /// Refreshes the whole page from the hook manager: reads every feature, rebuilds the three
        /// monitor lists and sets the check, value, selection and enable state of each control.
        /// Enable states are set after the checks because each checkbox handler still runs during
        /// the update and overwrites its dependent control's enable state with the checked value
        /// alone.
        /// </summary>
        private void UpdateControlValues()
        {
            // Every checkbox, combo and numeric handler tests this flag so that setting the
            // controls from the stored feature state does not write that state straight back to
            // the registry; it must be cleared at the end or later user edits would be ignored.
            mInternalUpdate = true;
            // Computed once per refresh and reused for the maximize and open-program controls; one
            // display driving several outputs also counts through IsMultiMonitor.
            mMultiMonFeatureMakeSense = ( IsMultiMonitor() ||
                                          IsMultiCellMonitor() );

            // Reloads every feature from the registry before the controls are filled, so the page
            // shows what is stored now rather than a value cached from an earlier visit.
            HookManager.RestoreAllFromRegistry();

            // Rights are read again on every refresh; the all-users box is shown and checked only
            // for administrators.
            bool isAdmin = EnvironmentEx.CurrentUser.IsAdministrator;

            // Forcing to all users is read from the load mode, not the save mode; both listed load
            // modes save to user and machine.
            bool isForcingToAllUsers = (HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.LocalMachineThenCurrentUser ||
                                        HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.LocalMachine);

            // Hidden rather than disabled for non-administrators.
            CheckBox_ForceToAllUsers.Visible = isAdmin;
            // Non-administrators never see the box checked, even when forcing is active, since the
            // box is hidden from them.
            CheckBox_ForceToAllUsers.Checked = (isAdmin) ? isForcingToAllUsers : false;

            // A non-administrator may edit features only while the settings are not forced to all
            // users; administrators can always edit. Example: non-admin with forcing on gives
            // false, so every feature control is disabled.
            bool enableFeatureControls = (isAdmin == true || isForcingToAllUsers == false);

            // Assigning Checked raises CheckedChanged only when the value changes, and the handler
            // then returns early because of the flag.
            CheckBoxRollupWnd.Checked = HookManager.WindowShadeFeature.Enabled;
            // Disabled for a non-administrator while the settings are forced to all users.
            CheckBoxRollupWnd.Enabled = enableFeatureControls;

            // A change here raises the snap handler, which sets the threshold box's enable state
            // from the check alone; the threshold enable assignment below replaces it with the
            // combined rule.
            CheckBoxSnapToMonEdge.Checked = HookManager.SnapToWindowFeature.Enabled;
            CheckBoxSnapToMonEdge.Enabled = enableFeatureControls;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored threshold
            // lies outside the Minimum and Maximum set from the resources.
            NumericUpDownTreshold.Value = HookManager.SnapToWindowFeature.Threshold;
            // The threshold stays disabled while snapping is off, even for users allowed to edit.
            NumericUpDownTreshold.Enabled = enableFeatureControls && CheckBoxSnapToMonEdge.Checked;
            // The two labels follow only the edit rights, not the snap check.
            Treshold.Enabled = enableFeatureControls;
            LabelSnapToEdgeUnit.Enabled = enableFeatureControls;

            // When the feature is not authorized the whole panel is hidden and its checkbox is
            // left as it was, neither checked nor enabled from stored state.
            PanelSaveAppPos.Enabled = HookManager.WndSaveRestorePosFeature.Authorized;
            PanelSaveAppPos.Visible = HookManager.WndSaveRestorePosFeature.Authorized;
            if (HookManager.WndSaveRestorePosFeature.Authorized)
            {
                // Enabled is set before Checked here, the reverse of the other features; the flag
                // blocks the save handler either way.
                CheckBoxSaveAppPos.Enabled = enableFeatureControls;
                CheckBoxSaveAppPos.Checked = HookManager.WndSaveRestorePosFeature.Enabled;
            }

            // Maximize window to desktop feature

            CheckBoxMaxToDesktop.Checked = HookManager.MaxViewFeature.Enabled && HookManager.MaxViewFeature.ProcessControl;
            // Maximize-to-desktop only means something with more than one monitor or a multi-cell
            // layout, so it is disabled on a single screen whatever the user's rights.
            CheckBoxMaxToDesktop.Enabled = enableFeatureControls && mMultiMonFeatureMakeSense;

            // Open Program in Monitor feature

            UpdateOpenProgramComboBox();
            // This raises the open-program handler, which enables the combo from the check alone;
            // the combined rule on the next statement then replaces it.
            CheckBoxOpenProgInMon.Checked = HookManager.OpenApplicationOnDisplayFeature.Enabled;
            CheckBoxOpenProgInMon.Enabled = enableFeatureControls && mMultiMonFeatureMakeSense;
            // Example: an administrator on two monitors with the box clear gives true, true and
            // false, so the combo is disabled.
            ComboBoxOpenProgram.Enabled = enableFeatureControls &&
                                          mMultiMonFeatureMakeSense &&
                                          CheckBoxOpenProgInMon.Checked;

            // The max view list is rebuilt before the open-program selection is set and before the
            // max view selection below, because the selected index is found by searching the
            // freshly built items.
            UpdateMaxViewComboBox();
            // Setting SelectedIndex raises the combo handler; the flag keeps it from writing the
            // open-program display and output to the registry.
            ComboBoxOpenProgram.SelectedIndex = GetOpenProgramSelectedIndexFromHookMgrOpenProgramIndex();

            // Maximize window in monitor feature
            CheckBoxMaxView.Checked = HookManager.MaxViewFeature.Enabled &&
                                      (HookManager.MaxViewFeature.Policy != MaxViewPolicy.InDisplay);
            // An index of 0 (the rotate entry) is used when the stored combination matches no
            // item, for example after a monitor was removed.
            ComboBoxMaxView.SelectedIndex = GetMaxViewSelectedIndexFromHookMgrMaxviewIndex();
            // Set after Checked so the enable state the max view handler applied during the update
            // is replaced by the combined rule.
            CheckBoxMaxView.Enabled = enableFeatureControls && mMultiMonFeatureMakeSense;
            // Example: a single monitor without cells makes mMultiMonFeatureMakeSense false, so
            // the combo is disabled even when the box is checked.
            ComboBoxMaxView.Enabled = enableFeatureControls && 
                                      mMultiMonFeatureMakeSense && 
                                      CheckBoxMaxView.Checked;

            // Center windows on display feature
            UpdateCenterPopupComboBox();
            // Like the other checks, this raises the center handler, whose combo enable state is
            // replaced by the assignment below.
            CheckBoxCenterPopup.Checked = HookManager.CenterDialogFeature.Enabled;
            CheckBoxCenterPopup.Enabled = enableFeatureControls;
            // Falls back to index 0 (like last dialog) when the stored display, output and policy
            // match no list entry.
            ComboBoxCenterPopup.SelectedIndex = GetCenterPopupSelectedIndexFromHookMgrCenterPopupIndex();
            // Unlike the maximize and open-program combos, this one does not depend on the monitor
            // count.
            ComboBoxCenterPopup.Enabled = enableFeatureControls &&
                                          CheckBoxCenterPopup.Checked;

            // The stored state is still shown when the box is disabled because no display is
            // stretched.
            CheckBoxPreventMenuSpanning.Checked = HookManager.PreventMnuSpanningFeature.Enabled;
            // Menu and tooltip spanning only apply when some display stretches over several
            // outputs.
            CheckBoxPreventMenuSpanning.Enabled = enableFeatureControls && IsStretchedModeEnabled();

            CheckBoxPreventToolTipSpanning.Checked = HookManager.PreventTTSpanningFeature.Enabled;
            CheckBoxPreventToolTipSpanning.Enabled = enableFeatureControls && IsStretchedModeEnabled();

            // The exclusions link follows the edit rights, so a non-administrator cannot open the
            // advanced page while forcing is on.
            ImageLinkAdvanced.Enabled = enableFeatureControls;
            // Cleared last; every assignment above has already raised its handler while the flag
            // was set.
            mInternalUpdate = false;
        }

        /// <summary>
        /// Writes the roll-up feature's state at once for each user click.
        /// </summary>
        private void CheckBoxRollupWnd_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.WindowShadeFeature.Enabled = CheckBoxRollupWnd.Checked;
                HookManager.WindowShadeFeature.SaveToRegistry();

                // Hide all shaded windows
                if (HookManager.WindowShadeFeature.Enabled == false)
                {
                    // Broadcast with a 100 ms timeout per window so one hung window cannot block
                    // the panel; the message tells hooked windows the shade feature state changed,
                    // so windows that were rolled up are shown again.
                    uint msgID = HookProxy.GetFeatureStateMessageID();
                    // HWND_BROADCAST sends the message to every top-level window; the fifth
                    // argument 0 asks for no special send flags and the last IntPtr.Zero discards
                    // each window's result.
                    Win32Windows.SendMessageTimeout( Win32Windows.HWND_BROADCAST,
                                                    msgID,
                                                    0,
                                                    IntPtr.Zero,
                                                    0,
                                                    100,
                                                    IntPtr.Zero);
                }
            }
        }


        /// <summary>
        /// Saves only the enabled state for user clicks; the threshold value is left as stored.
        /// </summary>
        private void CheckBoxSnapToMonEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.SnapToWindowFeature.Enabled = CheckBoxSnapToMonEdge.Checked;
                HookManager.SnapToWindowFeature.SaveToRegistry();
            }

            // The enable state follows the checkbox even during an internal update, so it also
            // runs while the page is being filled.
            NumericUpDownTreshold.Enabled = CheckBoxSnapToMonEdge.Checked;
        }

        /// <summary>
        /// Saves on every value change made by the user, for example each arrow step, so the
        /// registry follows the box continuously.
        /// </summary>
        private void NumericUpDownTreshold_ValueChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                // The numeric value is truncated to int; a fractional value loses its fraction.
                HookManager.SnapToWindowFeature.Threshold = (int)NumericUpDownTreshold.Value;
                HookManager.SnapToWindowFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// The value is written again on focus loss because text typed into the numeric box may
        /// only be committed when the control is left.
        /// </summary>
        private void NumericUpDownTreshold_Leave(object sender, EventArgs e)
        {
            // Writing the same value again is harmless; for one edit both Leave and ValueChanged
            // may save.
            if (mInternalUpdate == false)
            {
                HookManager.SnapToWindowFeature.Threshold = (int)NumericUpDownTreshold.Value;
                HookManager.SnapToWindowFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// Reachable only when the feature is authorized, since otherwise UpdateControlValues hides
        /// the panel that holds this box.
        /// </summary>
        private void CheckBoxSaveAppPos_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.WndSaveRestorePosFeature.Enabled = CheckBoxSaveAppPos.Checked;
                HookManager.WndSaveRestorePosFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// Both maximize checkboxes share one stored feature, so this box defers to
        /// UpdateMaxViewFeature, which reads both of them.
        /// </summary>
        private void CheckBoxMaxToDesktop_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMaxViewFeature();
        }

        /// <summary>
        /// Maps the two checkboxes onto one stored feature: both off turns it off; only the max
        /// view box on enables it without process control; otherwise, when maximize-to-desktop is
        /// checked, it is enabled with process control. The policy comes from the max view box and
        /// combo, so it is InDisplay whenever the max view box is clear.
        /// </summary>
        private void UpdateMaxViewFeature()
        {
            if( mInternalUpdate == false )
            {
                // Example: maximize-to-desktop checked and max view clear reaches the last branch:
                // enabled with process control and, from the index mapping, policy InDisplay.
                if (CheckBoxMaxToDesktop.Checked == false && CheckBoxMaxView.Checked == false)
                {
                    HookManager.MaxViewFeature.Enabled = false;
                    HookManager.MaxViewFeature.ProcessControl = false;
                }
                else if (CheckBoxMaxToDesktop.Checked == false && CheckBoxMaxView.Checked == true)
                {
                    HookManager.MaxViewFeature.Enabled = true;
                    HookManager.MaxViewFeature.ProcessControl = false;
                }
                else
                {
                    HookManager.MaxViewFeature.Enabled = true;
                    HookManager.MaxViewFeature.ProcessControl = true;
                }

                // Replaces the policy stored by the combo handler; display and output keep their
                // stored values.
                HookManager.MaxViewFeature.Policy = (MaxViewPolicy)GetHookMgrMaxViewIndexFromMaxViewSelectedIndex();

                // One save covers the enabled state, process control and policy together.
                HookManager.MaxViewFeature.SaveToRegistry();
            }
            
            // Runs even during an internal update, like the other enable updates.
            ComboBoxMaxView.Enabled = CheckBoxMaxView.Checked;
        }

        /// <summary>
        /// Combo index 0 is the rotate entry added first by UpdateMaxViewComboBox; any other index
        /// means one fixed monitor.
        /// </summary>
        private int GetHookMgrMaxViewIndexFromMaxViewSelectedIndex()
        {
            // Only the combo index is tested, not the item, so every entry after the first gives
            // InOutput, including stretched outputs and cells.
            if (CheckBoxMaxView.Checked == true)
            {
                if (ComboBoxMaxView.SelectedIndex == 0)
                {
                    return (int)MaxViewPolicy.InParentOutput;
                }
                else
                {
                    return (int)MaxViewPolicy.InOutput;
                }
            }
            else
            {
                return (int)MaxViewPolicy.InDisplay;
            }
        }

        /// <summary>
        /// Saves only the enabled state; the chosen monitor is stored by the combo handler.
        /// </summary>
        private void CheckBoxOpenProgInMon_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.OpenApplicationOnDisplayFeature.Enabled = CheckBoxOpenProgInMon.Checked;
                HookManager.OpenApplicationOnDisplayFeature.SaveToRegistry();
            }

            // Runs during internal updates too; UpdateControlValues then replaces it with the
            // combined rule.
            ComboBoxOpenProgram.Enabled = CheckBoxOpenProgInMon.Checked;
        }

        /// <summary>
        /// Unlike UpdateMaxViewFeature, this handler leaves ProcessControl as stored and takes the
        /// policy from the selected item rather than from the index mapping.
        /// </summary>
        private void CheckBoxMaxView_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                // When maximize-to-desktop remains checked the feature must stay enabled, so
                // clearing the max view box only drops the policy to InDisplay.
                HookManager.MaxViewFeature.Enabled = CheckBoxMaxView.Checked;

                // Example: desktop box checked and max view just cleared keeps the feature enabled
                // with policy InDisplay, so on the next refresh the max view box reads as clear
                // and the desktop box as checked.
                if (CheckBoxMaxToDesktop.Checked == true && CheckBoxMaxView.Checked == false)
                {
                    HookManager.MaxViewFeature.Enabled = true;
                    HookManager.MaxViewFeature.Policy = MaxViewPolicy.InDisplay;
                }
                else
                {
                    // Re-applies the current combo item so display, output and policy are stored
                    // again with the feature enabled.
                    ComboBoxMaxView_SelectedIndexChanged(sender, e);
                }

                // In the else branch the combo handler has already saved, so the feature is
                // written twice with the same values.
                HookManager.MaxViewFeature.SaveToRegistry();
            }

            // Runs even during internal updates; UpdateControlValues replaces it afterwards.
            ComboBoxMaxView.Enabled = CheckBoxMaxView.Checked;
        }

        /// <summary>
        /// Copies the display, output and policy of the chosen entry into the feature; the rotate
        /// entry carries InParentOutput and the item type's default display and output.
        /// </summary>
        private void ComboBoxMaxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                // SelectedItem is cast with as; an empty selection or another item type gives null
                // and the property reads below throw.
                MaxViewComboBoxItem maxViewItem = ComboBoxMaxView.SelectedItem as MaxViewComboBoxItem;

                HookManager.MaxViewFeature.Display = maxViewItem.DisplayIndex;
                HookManager.MaxViewFeature.Output = maxViewItem.OutputIndex;
                HookManager.MaxViewFeature.Policy = maxViewItem.MaxViewPolicy;

                HookManager.MaxViewFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// Lets the user pick a monitor in a separate dialog preselected with the stored display
        /// and output. When this runs outside an internal update, setting SelectedIndex raises the
        /// combo handler, which then stores the display, output and policy of the selected entry.
        /// </summary>
        private int PromptMonitorSelectionDialogForMaxView()
        {
            FormMonitorSelection selectMonitorDialog = new FormMonitorSelection();
            selectMonitorDialog.SelectMonitor(HookManager.MaxViewFeature.Display, HookManager.MaxViewFeature.Output);
            if (selectMonitorDialog.ShowDialog(TopLevelControl) == DialogResult.OK)
            {
                HookManager.MaxViewFeature.Display = selectMonitorDialog.DesktopIndex;
                HookManager.MaxViewFeature.Output = selectMonitorDialog.RelativeOutputIndex;
                HookManager.MaxViewFeature.SaveToRegistry();

                // The list is rebuilt so it matches the current monitors before an index is
                // chosen.
                UpdateMaxViewComboBox();
                // Index 1 is the first monitor entry after the rotate entry, not necessarily the
                // monitor chosen in the dialog.
                ComboBoxMaxView.SelectedIndex = 1;
            }
            else
            {
                // If cancel we select first item
                ComboBoxMaxView.SelectedIndex = 0;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            selectMonitorDialog.Dispose();

            // Always returns 0; the result carries no information.
            return 0;
        }

        /// <summary>
        /// Item order matters: the rotate entry is first, so index 0 is the default and the
        /// fallback used by the lookup methods; then one entry per cell, output or display in
        /// AttachedDisplay order.
        /// </summary>
        private void UpdateMaxViewComboBox()
        {
            // BeginUpdate stops the combo from redrawing after each added item until EndUpdate.
            ComboBoxMaxView.BeginUpdate();
            ComboBoxMaxView.Items.Clear();
            // The rotate entry sets only a policy; its display and output stay at the item type's
            // defaults.
            MaxViewComboBoxItem mavViewItem = new MaxViewComboBoxItem();
            mavViewItem.MaxViewPolicy = MaxViewPolicy.InParentOutput;
            ComboBoxMaxView.Items.Add(mavViewItem);
            
            // Displays are listed in the order AttachedDisplay.All returns them, and each display
            // adds its entries in one block.
            foreach (IAttachedDisplay display in AttachedDisplay.All)
            {
                DisplayLayout displayLayout = new DisplayLayout(display);
                // Multicell
                if (displayLayout.IsMultiCell())
                {
                    // The column index i is the outer loop, so the entries of a display appear
                    // column by column although outputs are numbered row by row. Example: a 2 by 2
                    // layout adds the outputs 0, 2, 1 and 3 in that order.
                    for (int i = 0; i < displayLayout.CurrentCellWidth; i++)
                    {
                        for (int j = 0; j < displayLayout.CurrentCellHeight; j++)
                        {
                            // The constructor receives one-based column and row numbers; the
                            // output index computed below is zero-based.
                            mavViewItem = new MaxViewComboBoxItem(i + 1, j + 1);
                            mavViewItem.DisplayIndex = display.DesktopIndex;
                            // Cells are numbered row by row. Example: a 3 by 2 layout gives cell
                            // (i=2, j=1) the output 2 + 1*3 = 5.
                            mavViewItem.OutputIndex = i + j * displayLayout.CurrentCellWidth;
                            mavViewItem.MaxViewPolicy = MaxViewPolicy.InOutput;
                            ComboBoxMaxView.Items.Add(mavViewItem);
                        }
                    }
                }
                else if (IsStretchedModeEnabled())
                {
                    // While any display is stretched, a display that is not compatible reaches
                    // this branch and adds no entry at all.
                    if (PowerDeskCompatibleDisplay.IsCompatible(display))
                    {
                        IPowerDeskCompatibleDisplay compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        UserFriendlyOutputIndexTranslator translator =
                            new UserFriendlyOutputIndexTranslator(compatibleDisplay);
                        foreach (IAttachedOutput output in compatibleDisplay.AttachedOutputs)
                        {
                            // Starts at 0, so an output the translator leaves unset is listed as
                            // output 0.
                            int index = 0;

                            // The output index stored is the translated, user-facing index, not
                            // the raw output index; lookups must compare against the same
                            // translated value.
                            translator.GetUserFriendlyIndex(output.Index, ref index);

                            mavViewItem = new MaxViewComboBoxItem();
                            mavViewItem.DisplayIndex = display.DesktopIndex;
                            mavViewItem.OutputIndex = index;
                            mavViewItem.MaxViewPolicy = MaxViewPolicy.InOutput;

                            // Marks the item as coming from a stretched display; the lookup
                            // methods set the same flag so that IndexOf can match these entries.
                            mavViewItem.StretchDefault = true;

                            ComboBoxMaxView.Items.Add(mavViewItem);
                        }
                    }
                }
                else
                {
                    // A plain display has a single entry with the output left at the item's
                    // default.
                    mavViewItem = new MaxViewComboBoxItem();
                    // No output index is set, so the entry keeps the item type's default output.
                    mavViewItem.DisplayIndex = display.DesktopIndex;
                    mavViewItem.MaxViewPolicy = MaxViewPolicy.InOutput;

                    ComboBoxMaxView.Items.Add(mavViewItem);
                }
            }

            ComboBoxMaxView.EndUpdate();
        }

        /// <summary>
        /// Same layout rules as the max view list but without a leading rotate entry, so index 0 is
        /// the first monitor.
        /// </summary>
        private void UpdateOpenProgramComboBox()
        {
            // Same display walk as the max view list; the items carry only display, output and the
            // stretch flag, with no policy.
            ComboBoxOpenProgram.BeginUpdate();
            ComboBoxOpenProgram.Items.Clear();
            ComboBoxItem comboItem;
            
            foreach (IAttachedDisplay display in AttachedDisplay.All)
            {
                DisplayLayout displayLayout = new DisplayLayout(display);
                // Multicell
                if (displayLayout.IsMultiCell())
                {
                    for (int i = 0; i < displayLayout.CurrentCellWidth; i++)
                    {
                        for (int j = 0; j < displayLayout.CurrentCellHeight; j++)
                        {
                            comboItem = new ComboBoxItem(i + 1, j + 1);
                            comboItem.DisplayIndex = display.DesktopIndex;
                            // Row-by-row numbering as in the max view list: in a 3 by 2 layout the
                            // cell at i=1, j=1 gets output 4.
                            comboItem.OutputIndex = i + j * displayLayout.CurrentCellWidth;
                            ComboBoxOpenProgram.Items.Add(comboItem);
                        }
                    }
                }
                else if (IsStretchedModeEnabled())
                {
                    if (PowerDeskCompatibleDisplay.IsCompatible(display))
                    {
                        IPowerDeskCompatibleDisplay compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        UserFriendlyOutputIndexTranslator translator =
                            new UserFriendlyOutputIndexTranslator(compatibleDisplay);
                        foreach (IAttachedOutput output in compatibleDisplay.AttachedOutputs)
                        {
                            int index = 0;

                            translator.GetUserFriendlyIndex(output.Index, ref index);

                            comboItem = new ComboBoxItem();
                            comboItem.DisplayIndex = display.DesktopIndex;
                            comboItem.OutputIndex = index;
                            // Must stay in step with the flag
                            // GetOpenProgramSelectedIndexFromHookMgrOpenProgramIndex sets, or
                            // stored stretched choices would not be found.
                            comboItem.StretchDefault = true; 

                            ComboBoxOpenProgram.Items.Add(comboItem);
                        }
                    }
                }
                else
                {
                    // A plain display gets one entry with the item type's default output.
                    comboItem = new ComboBoxItem();
                    comboItem.DisplayIndex = display.DesktopIndex;

                    ComboBoxOpenProgram.Items.Add(comboItem);
                }
            }

            ComboBoxOpenProgram.EndUpdate();
        }
        
        private int GetMaxViewSelectedIndexFromHookMgrMaxviewIndex()
        {
            // Refreshes the feature from storage before building the search key.
            HookManager.MaxViewFeature.Update();

            // A fresh item built from the stored values serves only as a search key for IndexOf.
            MaxViewComboBoxItem maxViewItem = new MaxViewComboBoxItem();
            maxViewItem.DisplayIndex = HookManager.MaxViewFeature.Display;
            maxViewItem.OutputIndex = HookManager.MaxViewFeature.Output;
            maxViewItem.MaxViewPolicy = HookManager.MaxViewFeature.Policy;

            // The stretch flag is set only for a single-monitor policy in stretched mode without
            // multi-cell layouts, mirroring how the list marks stretched entries.
            maxViewItem.StretchDefault = maxViewItem.MaxViewPolicy == MaxViewPolicy.InOutput && 
                                         !IsMultiCellMonitor() &&
                                         IsStretchedModeEnabled();

            // IndexOf relies on the item type's equality over display, output, policy and the
            // stretch flag; -1 for no match becomes 0.
            return Math.Max(0, ComboBoxMaxView.Items.IndexOf(maxViewItem));
        }

        /// <summary>
        /// Saves only the enabled state; the chosen policy or monitor is stored by the combo
        /// handler.
        /// </summary>
        private void CheckBoxCenterPopup_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.CenterDialogFeature.Enabled = CheckBoxCenterPopup.Checked;
                HookManager.CenterDialogFeature.SaveToRegistry();
            }

            // Runs during internal updates too and is replaced by the combined rule in
            // UpdateControlValues.
            ComboBoxCenterPopup.Enabled = CheckBoxCenterPopup.Checked;
        }

        private void ComboBoxCenterPopup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( mInternalUpdate == false )
            {
                // A missing selection makes the cast give null, and the property reads below then
                // throw.
                CenterPopupComboBoxItem centerPopupItem = ComboBoxCenterPopup.SelectedItem as CenterPopupComboBoxItem;

                // Display and output are copied even for the three policy entries, which carry the
                // item type's default values.
                HookManager.CenterDialogFeature.Display = centerPopupItem.DisplayIndex;
                HookManager.CenterDialogFeature.Output = centerPopupItem.OutputIndex;
                HookManager.CenterDialogFeature.Policy = centerPopupItem.CenterDialogPolicy;

                HookManager.CenterDialogFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// Same flow as the max view prompt: the dialog is preselected with the stored center
        /// display and output, its choice is saved on OK, and the list is rebuilt.
        /// </summary>
        private int PromptMonitorSelectionDialogForCenterPopup()
        {
            FormMonitorSelection selectMonitorDialog = new FormMonitorSelection();
            selectMonitorDialog.SelectMonitor(HookManager.CenterDialogFeature.Display, HookManager.CenterDialogFeature.Output);
            if (selectMonitorDialog.ShowDialog(TopLevelControl) == DialogResult.OK)
            {
                HookManager.CenterDialogFeature.Display = selectMonitorDialog.DesktopIndex;
                HookManager.CenterDialogFeature.Output = selectMonitorDialog.RelativeOutputIndex;
                HookManager.CenterDialogFeature.SaveToRegistry();
                // Rebuilt before the index is set, so index 3 refers to the current list.
                UpdateCenterPopupComboBox();
                // Index 3 is the first monitor entry, after the three fixed policy entries added
                // by UpdateCenterPopupComboBox.
                ComboBoxCenterPopup.SelectedIndex = 3;
            }
            else
            {
                // If cancel we select default item "Dialog Center"
                ComboBoxCenterPopup.SelectedIndex = 0;
            }
            // The dialog form is disposed after its result has been used.
            selectMonitorDialog.Dispose();

            return 0;
        }

        /// <summary>
        /// The three policy entries come first in a fixed order (like last dialog, output,
        /// dormant); monitor entries start at index 3, which
        /// PromptMonitorSelectionDialogForCenterPopup relies on.
        /// </summary>
        private void UpdateCenterPopupComboBox()
        {
            // BeginUpdate suppresses redraws while the three policy entries and the monitor
            // entries are added.
            ComboBoxCenterPopup.BeginUpdate();
            ComboBoxCenterPopup.Items.Clear();
            CenterPopupComboBoxItem centerPopupItem = new CenterPopupComboBoxItem();
            // Index 0 holds InWindow, index 1 InMouseOutput and index 2 InParentOutput; the
            // fallback index 0 of the lookup picks InWindow.
            centerPopupItem.CenterDialogPolicy = CenterDialog_Policy.InWindow;
            ComboBoxCenterPopup.Items.Add(centerPopupItem);
            centerPopupItem = new CenterPopupComboBoxItem();
            centerPopupItem.CenterDialogPolicy = CenterDialog_Policy.InMouseOutput;
            ComboBoxCenterPopup.Items.Add(centerPopupItem);
            centerPopupItem = new CenterPopupComboBoxItem();
            centerPopupItem.CenterDialogPolicy = CenterDialog_Policy.InParentOutput;
            ComboBoxCenterPopup.Items.Add(centerPopupItem);

            foreach (IAttachedDisplay display in AttachedDisplay.All)
            {
                DisplayLayout displayLayout = new DisplayLayout(display);
                // Multicell
                if (displayLayout.IsMultiCell())
                {
                    for (int i = 0; i < displayLayout.CurrentCellWidth; i++)
                    {
                        for (int j = 0; j < displayLayout.CurrentCellHeight; j++)
                        {
                            centerPopupItem = new CenterPopupComboBoxItem(i + 1, j + 1);
                            centerPopupItem.DisplayIndex = display.DesktopIndex;
                            // Row-by-row numbering as in the other lists: in a 3 by 2 layout the
                            // cell at i=2, j=0 gets output 2.
                            centerPopupItem.OutputIndex = i + j * displayLayout.CurrentCellWidth;
                            centerPopupItem.CenterDialogPolicy = CenterDialog_Policy.InOutput;
                            ComboBoxCenterPopup.Items.Add(centerPopupItem);
                        }
                    }
                }
                else if (IsStretchedModeEnabled())
                {
                    if (PowerDeskCompatibleDisplay.IsCompatible(display))
                    {
                        IPowerDeskCompatibleDisplay compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                        UserFriendlyOutputIndexTranslator translator =
                            new UserFriendlyOutputIndexTranslator(compatibleDisplay);
                        foreach (IAttachedOutput output in compatibleDisplay.AttachedOutputs)
                        {
                            int index = 0;

                            translator.GetUserFriendlyIndex(output.Index, ref index);

                            centerPopupItem = new CenterPopupComboBoxItem();
                            centerPopupItem.DisplayIndex = display.DesktopIndex;
                            centerPopupItem.OutputIndex = index;
                            centerPopupItem.CenterDialogPolicy = CenterDialog_Policy.InOutput;
                            // Matches the flag set by
                            // GetCenterPopupSelectedIndexFromHookMgrCenterPopupIndex for stretched
                            // monitor choices.
                            centerPopupItem.StretchDefault = true;

                            ComboBoxCenterPopup.Items.Add(centerPopupItem);
                        }
                    }
                }
                else
                {
                    centerPopupItem = new CenterPopupComboBoxItem();
                    centerPopupItem.DisplayIndex = display.DesktopIndex;
                    centerPopupItem.CenterDialogPolicy = CenterDialog_Policy.InOutput;

                    ComboBoxCenterPopup.Items.Add(centerPopupItem);
                }
            }

            ComboBoxCenterPopup.EndUpdate();
        }

        private int GetCenterPopupSelectedIndexFromHookMgrCenterPopupIndex()
        {
            // Reloads the stored center settings before the key is built, so the selection
            // reflects the registry.
            HookManager.CenterDialogFeature.Update();

            CenterPopupComboBoxItem centerPopupItem = new CenterPopupComboBoxItem();
            centerPopupItem.DisplayIndex = HookManager.CenterDialogFeature.Display;
            centerPopupItem.OutputIndex = HookManager.CenterDialogFeature.Output;
            centerPopupItem.CenterDialogPolicy = HookManager.CenterDialogFeature.Policy;

            // Example: policy InOutput, no multi-cell layout and one display with two outputs
            // gives true, matching the entries built for that stretched display.
            centerPopupItem.StretchDefault = centerPopupItem.CenterDialogPolicy == CenterDialog_Policy.InOutput && 
                                             !IsMultiCellMonitor() &&
                                             IsStretchedModeEnabled();

            // Math.Max turns the -1 of a failed search into 0, the first policy entry.
            return Math.Max(0, ComboBoxCenterPopup.Items.IndexOf( centerPopupItem ) );
        }

        private int GetOpenProgramSelectedIndexFromHookMgrOpenProgramIndex()
        {
            // Reloads the stored open-program settings before the search key is built.
            HookManager.OpenApplicationOnDisplayFeature.Update();

            ComboBoxItem comboItem = new ComboBoxItem();
            comboItem.DisplayIndex = HookManager.OpenApplicationOnDisplayFeature.Display;
            comboItem.OutputIndex = HookManager.OpenApplicationOnDisplayFeature.Output;

            // No policy here, so the stretch flag depends only on the display mode.
            comboItem.StretchDefault = !IsMultiCellMonitor() &&
                                       IsStretchedModeEnabled();

            // A failed search selects index 0, the first monitor entry, because this list has no
            // policy entries.
            return Math.Max(0, ComboBoxOpenProgram.Items.IndexOf(comboItem));
        }

        /// <summary>
        /// True as soon as more than one display is attached; with a single display it checks
        /// whether the primary display drives several outputs.
        /// </summary>
        private bool IsMultiMonitor()
        {
            // Multi-monitor means more than one attached display, or a compatible primary display
            // driving more than one output.
            if (AttachedDisplay.All.Length > 1)
            {
                return true;
            }
            else
            {
                // Reached with zero or one attached display; only a compatible display is asked
                // for its output count.
                IDisplay primaryDisplay = AttachedDisplay.PrimaryDisplay;
                if (PowerDeskCompatibleDisplay.IsCompatible(primaryDisplay))
                {
                    IPowerDeskCompatibleDisplay compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(primaryDisplay);
                    if (compatibleDisplay.AttachedOutputs.Length > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Scans every display and stops at the first whose layout has more than one cell; with no
        /// displays it returns false.
        /// </summary>
        private bool IsMultiCellMonitor()
        {
            foreach (IAttachedDisplay display in AttachedDisplay.All)
            {
                DisplayLayout displayLayout = new DisplayLayout(display);
                // A layout counts as multi-cell when it has more than one cell in either
                // direction.
                if (displayLayout.CurrentCellWidth > 1 || displayLayout.CurrentCellHeight > 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Output letters are used only when the display is compatible and has more than one
        /// output; an unknown display ID still gets the single-display text.
        /// </summary>
        private string GetMonitorStringFromMonitorInfo(int windowsDisplayID, int outputIndex)
        {
            // Linear search by desktop index; the first display with that index is used.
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
                if (PowerDeskCompatibleDisplay.IsCompatible(attachedDisplay))
                {
                    IPowerDeskCompatibleDisplay compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(attachedDisplay);
                    // Example: display 2 on a compatible card with two outputs and output 1
                    // formats the merge string with 2 and the letter Conversions gives for output
                    // 1.
                    if (compatibleDisplay.AttachedOutputs.Length > 1)
                        return String.Format(InDisplayMerge, windowsDisplayID, Conversions.IntIndexToChar(outputIndex));
                    else
                        return String.Format(InDisplaySingle, windowsDisplayID);
                }
                else
                {
                    return String.Format(InDisplaySingle, windowsDisplayID);
                }
            }
            else
            {
                return String.Format(InDisplaySingle, windowsDisplayID);
            }
        }

        /// <summary>
        /// The plugin instance is looked up once and cached; if no matching plugin type is found
        /// this stays null and every feature access throws.
        /// </summary>
        private HookMgr HookManager
        {
            get
            {
                if (mHookMgr == null)
                {
                    // Lists the plugin types that implement ILifetimePlugIn and takes the running
                    // instance of HookMgr; the Equals test matches that exact type only, not a
                    // subclass.
                    Type[] autoLoadablePlugins = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(ILifetimePlugIn));
                    foreach (Type type in autoLoadablePlugins)
                    {
                        if (type.Equals(typeof(HookMgr)))
                        {
                            // The instance comes from the shared plugin registry, so other pages
                            // reaching the same plugin see the same feature state.
                            mHookMgr = (HookMgr)PluginInstances.GetPlugin(type);
                            break;
                        }
                    }
                }

                return mHookMgr;
            }
        }

        /// <summary>
        /// Saves the menu spanning state on each user click.
        /// </summary>
        private void CheckBoxPreventMenuSpanning_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.PreventMnuSpanningFeature.Enabled = CheckBoxPreventMenuSpanning.Checked;
                HookManager.PreventMnuSpanningFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// Saves the tooltip spanning state on each user click.
        /// </summary>
        private void CheckBoxPreventToolTipSpanning_CheckedChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate == false)
            {
                HookManager.PreventTTSpanningFeature.Enabled = CheckBoxPreventToolTipSpanning.Checked;
                HookManager.PreventTTSpanningFeature.SaveToRegistry();
            }
        }

        /// <summary>
        /// Starts the multi-desk program through the shell from the path in the registry; when the
        /// key is missing the path is null and Process.Start throws because no file name is set.
        /// </summary>
        private void ImageLinkMultiDesk_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process multiDesk = new System.Diagnostics.Process();
            string multiDeskPath = GetMultiDeskPath();

            multiDesk.StartInfo.FileName = multiDeskPath;
            multiDesk.StartInfo.UseShellExecute = true;
            multiDesk.Start();
        }

        private void ImageLinkBack_Click(object sender, EventArgs e)
        {
            ClosePanel();
        }

        /// <summary>
        /// Returns null when the key is missing; otherwise the stored folder with the program file
        /// name appended. Example: a stored value D gives D\PDMMD.exe.
        /// </summary>
        private string GetMultiDeskPath()
        {
            string filePath = null;
            RegistryKey pathKey = Registry.LocalMachine.OpenSubKey("Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\Paths");
            if (pathKey != null)
            {
                // The string cast throws InvalidCastException when the value has another registry
                // type.
                filePath = (string)pathKey.GetValue("MultiDesk");
                // When the key exists but the value is missing, the path becomes the file name
                // alone.
                filePath += @"\PDMMD.exe";
                pathKey.Close();
            }
            return filePath;
        }

        /// <summary>
        /// Adds the exclusions page to the host, hands it this page's hook manager so both pages
        /// edit the same plugin instance, and then shows it.
        /// </summary>
        private void ImageLinkAdvanced_Click(object sender, EventArgs e)
        {
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            formControlPanel.AddPanel(typeof(PanelDesktopManagementExclusions));
            // The page is looked up after AddPanel so the instance the host will show is the one
            // configured here.
            PanelDesktopManagementExclusions panel = (PanelDesktopManagementExclusions)formControlPanel.FindSubPanel(typeof(PanelDesktopManagementExclusions));
            panel.HookManager = HookManager;
            formControlPanel.ShowSubPanel(typeof(PanelDesktopManagementExclusions));
        }

        private void CheckBox_ForceToAllUsers_CheckedChanged(object sender, EventArgs e)
        {
            // Checking saves to both user and machine; clearing goes back to current user only.
            // Every feature is saved afterwards so the chosen location takes effect at once.
            if (mInternalUpdate)
                return;
            if (CheckBox_ForceToAllUsers.Checked)
            {
                // Checking makes loads read machine values first and then user values;
                // UpdateControlValues reads this load mode to check the box on the next refresh.
                HookManager.SaveLocationSwitchMode = HookMgr.SaveLocationSwitch.LocalMachineAndCurrentUser;
                HookManager.LoadLocationSwitchMode = HookMgr.LoadLocationSwitch.LocalMachineThenCurrentUser;
            }
            else
            {
                // Clearing makes loads read user values first, a mode the refresh treats as not
                // forced.
                HookManager.SaveLocationSwitchMode = HookMgr.SaveLocationSwitch.CurrentUser;
                HookManager.LoadLocationSwitchMode = HookMgr.LoadLocationSwitch.CurrentUserThenLocalMachine;
            }
            // Rewrites every feature under the new save location, not only the one being edited.
            HookManager.SaveAllToRegistry();
        }

        /// <summary>
        /// Public and static because it needs no page state; each call enumerates all compatible
        /// displays again and returns true at the first with more than one output.
        /// </summary>
        public static bool IsStretchedModeEnabled()
        {
            foreach (IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
            {
                if (display.AttachedOutputs.Length > 1)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the desktop divider page already known to the host; unlike the advanced link it
        /// adds no panel first.
        /// </summary>
        private void ImageLinkDesktopDivider_Click(object sender, EventArgs e)
        {
            FormControlPanel formControlPanel = (FormControlPanel)TopLevelControl;
            formControlPanel.ShowSubPanel(typeof(PanelDesktopDivider));
        }


        /// <summary>
        /// Like the other handlers this one does not save while the page is being filled.
        /// </summary>
        private void ComboBoxOpenProgram_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInternalUpdate)
                return;
            // Unlike the maximize and center lists, only display and output are stored, since this
            // feature has no policy.
            ComboBoxItem comboItem = ComboBoxOpenProgram.SelectedItem as ComboBoxItem;

            HookManager.OpenApplicationOnDisplayFeature.Display = comboItem.DisplayIndex;
            HookManager.OpenApplicationOnDisplayFeature.Output = comboItem.OutputIndex;
            HookManager.OpenApplicationOnDisplayFeature.SaveToRegistry();
        }

        private bool ShowDesktopDividerLink
        {
            get
            {
                // Shown by default: the result stays true when the key is missing or no adapter is
                // listed.
                bool showDesktopDividerLink = true;
                // The key absence means show the link. For each adapter a value keyed by the full
                // hardware ID (device plus subsystem) wins; when that value is absent (-1), the
                // device-only value is used, defaulting to 1. Only an explicit 0 hides the link,
                // and the loop stops at the first adapter that shows it, so a single adapter with
                // a nonzero or missing value keeps the link visible. Example: values
                // {DEV_x&SUBSYS_y = 0} for one adapter and nothing for a second adapter gives hide
                // = 1 on the second, so the link is shown.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\DesktopDividerLink"))
                {
                    if (key != null)
                    {
                        // Only adapters in MatroxAttachedAdapter.All are checked; each can keep
                        // the link visible.
                        foreach (IMatroxAttachedAdapter adapter in MatroxAttachedAdapter.All)
                        {
                            // The ID combines the adapter's device ID and complete subsystem ID in
                            // a fixed pattern with a fixed vendor part.
                            string strHardwareID = string.Format("VEN_102B&DEV_{0}&SUBSYS_{1}",
                                                                 adapter.DeviceId,
                                                                 adapter.CompleteSubSysId);

                            // The value is unboxed directly to int, so a stored value of another
                            // registry type throws InvalidCastException here.
                            int hide = (int)key.GetValue(strHardwareID, -1);

                            if (hide == -1)
                            {
                                string strDeviceID = string.Format("VEN_102B&DEV_{0}",
                                                                   adapter.DeviceId);

                                // The device-only value defaults to 1, so an adapter with neither
                                // value keeps the link visible.
                                hide = (int)key.GetValue(strDeviceID, 1);
                            }

                            // Only 0 hides; any other number, including -1 stored explicitly under
                            // the device-only name, shows the link.
                            showDesktopDividerLink = !(hide == 0);

                            if (showDesktopDividerLink)
                                break;
                        }

                        key.Close();
                    }
                }

                return showDesktopDividerLink;
            }
        }
    }
}
