/*
 * Presents a wizard page of desktop-management options (saving window positions, centering popups,
 * maximizing to the desktop and max view) and turns the user's choices into an IApplicable that
 * writes them to the hook manager. Nothing loads until the page is first shown: the VisibleChanged
 * handler then runs InitControls once, which restores the hook settings from the registry, fills
 * the checkboxes and disables them when the user lacks access. GetObjectsToApply later copies the
 * visible groups into a HookSettings, whose setters record which values were given.
 * HookManagementAttributesApplier then writes and saves only those features. The mShow flags are
 * the state shared between loading and applying, deciding which groups get written.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Security;

using Matrox.PowerDesk.Hooks;

namespace Matrox.PowerDesk.SetupWizard
{
    public class PageDesktopManagement : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Cached HookMgr plugin instance, filled lazily by the HookManager property; stays null
        /// until that property has been read and a matching plugin was found.
        /// </summary>
        private HookMgr mHookMgr;
        /// <summary>
        /// Set after the first InitControls run, so hiding and re-showing the page does not reload
        /// the controls from the registry or overwrite the user's edits.
        /// </summary>
        private bool mInitialized;

        #region Internal class HookSettings

        /// <summary>
        /// Holds the values the page wants written plus a bit for each one that was assigned, so
        /// the applier can tell an explicit false from a value never set.
        /// </summary>
        internal class HookSettings
        {
            [Flags]
            public enum ApplicableSettings
            {
                /// <summary>
                /// Values are distinct powers of two so they combine; for example assigning
                /// SaveAppPosition and MaximizeToDesktop gives SettingsToApply 1 | 8 = 9.
                /// </summary>
                SaveAppPosition                 = 1,
                CenterPopupState                = 2,
                CenterPopupPolicy               = 4,
                MaximizeToDesktop               = 8,
                MaxViewState                    = 16,
                MaxViewPolicy                   = 32
            }

            /// <summary>
            /// Starts at zero, so a fresh HookSettings applies nothing; the setters only ever add
            /// bits, never clear them.
            /// </summary>
            private ApplicableSettings mSettingsToApply;
            public ApplicableSettings SettingsToApply
            {
                get { return mSettingsToApply; }
            }

            private bool mSaveAppPosition;
            public bool SaveAppPosition
            {
                get { return mSaveAppPosition; }
                set
                {
                    mSaveAppPosition = value;
                    // The flag is set whatever the value, so assigning false still marks the
                    // setting for writing; the other setters below follow the same rule.
                    mSettingsToApply |= ApplicableSettings.SaveAppPosition;
                }
            }

            private bool mCenterPopupEnabled;
            public bool CenterPopupEnabled
            {
                get { return mCenterPopupEnabled; }
                set
                {
                    mCenterPopupEnabled = value;
                    mSettingsToApply |= ApplicableSettings.CenterPopupState;
                }
            }

            private CenterDialog.CenterDialog_Policy mCenterPopupPolicy;
            public CenterDialog.CenterDialog_Policy CenterPopupPolicy
            {
                get { return mCenterPopupPolicy; }
                set 
                {
                    mCenterPopupPolicy = value;
                    mSettingsToApply |= ApplicableSettings.CenterPopupPolicy;
                }
            }

            private bool mMaximizeToDesktop;
            public bool MaximizeToDesktop
            {
                get { return mMaximizeToDesktop; }
                set 
                {
                    mMaximizeToDesktop = value;
                    mSettingsToApply |= ApplicableSettings.MaximizeToDesktop;
                }
            }

            private bool mMaxViewEnabled;
            public bool MaxViewEnabled
            {
                get { return mMaxViewEnabled; }
                set
                {
                    mMaxViewEnabled = value;
                    mSettingsToApply |= ApplicableSettings.MaxViewState;
                }
            }

            private MaxView.MaxViewPolicy mMaxViewPolicy;
            public MaxView.MaxViewPolicy MaxViewPolicy
            {
                get { return mMaxViewPolicy; }
                set
                {
                    mMaxViewPolicy = value;
                    mSettingsToApply |= ApplicableSettings.MaxViewPolicy;
                }
            }
        }

        #endregion

        #region Internal class HookManagementApplicable

        /// <summary>
        /// Packages the hook settings for the wizard's applier: a state part that always succeeds
        /// and one attributes applier that does the actual writing.
        /// </summary>
        internal class HookManagementApplicable : IApplicable
        {
            HookManagementStateApplier mStateApplier;
            HookManagementAttributesApplier mAttributesApplier;

            public HookManagementApplicable(HookMgr hookMgr, HookSettings settings)
            {
                mStateApplier = new HookManagementStateApplier();
                mAttributesApplier = new HookManagementAttributesApplier(hookMgr, settings);
            }

            #region IApplicable Members

            IStateApplier IApplicable.StateApplier
            {
                get { return mStateApplier; }
            }

            IAttributesApplier[] IApplicable.AttributesAppliers
            {
                // Each read returns a new one-element array wrapping the same applier instance.
                get { return new IAttributesApplier[] { mAttributesApplier }; }
            }

            void IApplicable.OnCompletion(object sender, bool stateApplier, bool attributesApplied)
            {
            }

            #endregion

            #region Class HookManagementStateApplier

            /// <summary>
            /// Fixed state part: always reports enabled and never dirty, and its Test and Apply
            /// succeed with no completion tasks; Reset does nothing.
            /// </summary>
            private class HookManagementStateApplier : IStateApplier
            {
                #region IStateApplier Members

                public bool State
                {
                    get { return true; }
                }

                public bool IsDirty
                {
                    get { return false; }
                }

                public bool Test(out ICompletionTask[] tasks)
                {
                    tasks = new ICompletionTask[0];
                    return true;
                }

                public bool Apply(out ICompletionTask[] tasks)
                {
                    tasks = new ICompletionTask[0];
                    return true;
                }

                public void Reset()
                {
                }

                #endregion
            }

            #endregion

            #region Class HookManagementAttributesApplier

            /// <summary>
            /// Writes the flagged HookSettings values to the HookMgr features and persists each
            /// feature it touched to the registry.
            /// </summary>
            private class HookManagementAttributesApplier : IAttributesApplier
            {
                private HookMgr mHookMgr;
                private HookSettings mSettings;

                public HookManagementAttributesApplier(HookMgr hookMgr, HookSettings settings)
                {
                    mHookMgr = hookMgr;
                    mSettings = settings;
                }

                #region IAttributesApplier Members

                public bool IsDirty
                {
                    // Always reports dirty, even when SettingsToApply is zero and Apply would
                    // write nothing.
                    get { return true; }
                }

                public bool Test(out ICompletionTask[] tasks)
                {
                    // There are no checks to run, so Test always succeeds without tasks.
                    tasks = new ICompletionTask[0];
                    return true;
                }

                public bool Apply(out ICompletionTask[] tasks)
                {
                    // Each feature block runs only when its flag bit is set; unflagged features
                    // keep their loaded values and are not saved again.
                    if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.SaveAppPosition) != 0)
                    {
                        mHookMgr.WndSaveRestorePosFeature.Enabled = mSettings.SaveAppPosition;
                        mHookMgr.WndSaveRestorePosFeature.SaveToRegistry();
                    }

                    // Policy and state each save the centering feature, so when both flags are set
                    // SaveToRegistry runs twice, the second save carrying both new values.
                    if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.CenterPopupPolicy) != 0)
                    {
                        mHookMgr.CenterDialogFeature.Policy = mSettings.CenterPopupPolicy;
                        mHookMgr.CenterDialogFeature.SaveToRegistry();
                    }

                    if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.CenterPopupState) != 0)
                    {
                        mHookMgr.CenterDialogFeature.Enabled = mSettings.CenterPopupEnabled;
                        mHookMgr.CenterDialogFeature.SaveToRegistry();
                    }

                    // The MaxView feature gathers three settings before writing: maxView says
                    // whether Enabled is written, maxViewEnable is that value, and maxViewChanged
                    // says whether to save once at the end.
                    bool maxView = false;
                    bool maxViewEnable = false;
                    bool maxViewChanged = false;
                    if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaximizeToDesktop) != 0)
                    {
                        mHookMgr.MaxViewFeature.ProcessControl = mSettings.MaximizeToDesktop;
                        maxViewChanged = true;
                        maxView = true;
                        // Maximizing to the desktop needs the feature enabled, so a true here
                        // enables MaxView even if the max view checkbox is off.
                        maxViewEnable = mSettings.MaximizeToDesktop;                        
                    }
                    // A policy change alone saves the feature without touching Enabled.
                    if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaxViewPolicy) != 0)
                    {
                        mHookMgr.MaxViewFeature.Policy = mSettings.MaxViewPolicy;
                        maxViewChanged = true;
                    }
                    if ((mSettings.SettingsToApply & HookSettings.ApplicableSettings.MaxViewState) != 0)
                    {
                        maxView = true;
                        // ORed with the value above, so Enabled ends true if either setting is
                        // true; e.g. MaximizeToDesktop false and MaxViewEnabled true gives
                        // ProcessControl false and Enabled true.
                        maxViewEnable |= mSettings.MaxViewEnabled;
                        maxViewChanged = true;
                    }

                    if (maxView)
                    {
                        mHookMgr.MaxViewFeature.Enabled = maxViewEnable;
                    }
                    if (maxViewChanged)
                    {
                        // Saved once, however many of the three MaxView settings were flagged.
                        mHookMgr.MaxViewFeature.SaveToRegistry();
                    }

                    tasks = new ICompletionTask[0];
                    return true;
                }

                public void Reset()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Panel PanelMaxView;
        private Panel PanelMaxToDesktop;
        private Panel PanelCenterPopup;
        private Panel PanelSaveAppPos;
        private Label LabelDescription;
        private Panel PanelMainHost;
        private CheckBox CheckBoxMaxView;
        private CheckBox CheckBoxMaxToDesktop;
        private CheckBox CheckBoxCenterPopup;
        private CheckBox CheckBoxSaveAppPos;
        private Label LabelMoreOptions;
        private Panel PanelMatroxImage;
        private PictureBox PictureBoxMatrox;
        private ComboBox ComboBoxCenterPopup;

        public PageDesktopManagement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defers loading until the page is first shown, so the registry read and plugin lookup
        /// happen only if the user reaches this page.
        /// </summary>
        private void PageDesktopManagement_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && mInitialized == false)
            {
                InitControls();
                mInitialized = true;
            }
        }

        private void InitControls()
        {
            // This must be done first, in order to load the administrator/user
            // versions of the hook settings from the registry.
            HookManager.RestoreAllFromRegistry();

            // Controls are editable for administrators, or for users whose hook settings are both
            // loaded from and saved to the current-user location (UserOnly or BothHkcuHklm for
            // each); a non-administrator with load UserOnly but any other save mode gets disabled
            // controls.
            bool isAdministrator = EnvironmentEx.CurrentUser.IsAdministrator;

            bool loadLocationUser = (HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.UserOnly) ||
                (HookManager.LoadLocationSwitchMode == HookMgr.LoadLocationSwitch.BothHkcuHklm);

            bool saveLocationUser = (HookManager.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.UserOnly) ||
                (HookManager.SaveLocationSwitchMode == HookMgr.SaveLocationSwitch.BothHkcuHklm);

            bool isUserWithAccess = loadLocationUser && saveLocationUser;

            bool value = isAdministrator | isUserWithAccess;

            this.CheckBoxSaveAppPos.Checked = this.HookManager.WndSaveRestorePosFeature.Enabled;
            this.CheckBoxSaveAppPos.Enabled = value;
            // Setting Checked may raise CheckBoxCenterPopup_CheckedChanged, which enables the
            // combo from the check alone; the combo's Enabled assignment below then applies the
            // access rule too.
            this.CheckBoxCenterPopup.Checked = this.HookManager.CenterDialogFeature.Enabled;
            this.CheckBoxCenterPopup.Enabled = value;

            // CenterOnDesktop has no combo entry, so the whole centering group is hidden and left
            // out of GetObjectsToApply, leaving that feature untouched when applying.
            int index = GetCenterPopupSelectedComboboxIndex();
            if (index != -1)
            {
                this.ComboBoxCenterPopup.SelectedIndex = index;
                this.ComboBoxCenterPopup.Enabled = value && this.CheckBoxCenterPopup.Checked;
            }
            else
            {
                this.PanelCenterPopup.Visible = false;
                this.mShowCenterPopup = false;
            }

            // Checked only when MaxView is both enabled and processing controls; applying writes
            // both of these from this one box.
            this.CheckBoxMaxToDesktop.Checked = this.HookManager.MaxViewFeature.Enabled && this.HookManager.MaxViewFeature.ProcessControl;
            this.CheckBoxMaxToDesktop.Enabled = value;

            // The max view checkbox only stands for the Never policy; any other stored policy
            // hides the group so applying never overwrites it, and when shown GetObjectsToApply
            // writes Never back.
            if (this.HookManager.MaxViewFeature.Policy == MaxView.MaxViewPolicy.Never)
            {
                this.CheckBoxMaxView.Checked = this.HookManager.MaxViewFeature.Enabled && this.HookManager.MaxViewFeature.Policy == MaxView.MaxViewPolicy.Never;
                this.CheckBoxMaxView.Enabled = value;
            }
            else
            {
                this.PanelMaxView.Visible = false;
                this.mShowMaxView = false;
            }
        }

        /// <summary>
        /// Maps the stored centering policy to a combo index by casting the enum to int, which
        /// requires the combo's three items to follow the enum's order; returns -1 for
        /// CenterOnDesktop so the caller hides the group.
        /// </summary>
        private int GetCenterPopupSelectedComboboxIndex()
        {
            if (this.HookManager.CenterDialogFeature.Policy == CenterDialog.CenterDialog_Policy.CenterOnDesktop)
            {
                return -1;
            }
            return (int)this.HookManager.CenterDialogFeature.Policy;
        }

        #region Properties and private methods

        /// <summary>
        /// Keeps the combo usable only while centering is on; the access rule is enforced in
        /// InitControls by disabling the checkbox itself, so a user without access cannot toggle
        /// it.
        /// </summary>
        private void CheckBoxCenterPopup_CheckedChanged(object sender, EventArgs e)
        {
            this.ComboBoxCenterPopup.Enabled = this.CheckBoxCenterPopup.Checked;
        }

        /// <summary>
        /// Finds the HookMgr lazily: scans the plugin types implementing ILifetimePlugIn for
        /// exactly HookMgr, then asks PluginInstances for its instance. If none matches, the field
        /// stays null and the scan repeats on the next read.
        /// </summary>
        private HookMgr HookManager
        {
            get
            {
                if (mHookMgr == null)
                {
                    Type[] hookMgrTypes = PluginFinder.GetTypesByInterface(PowerDeskPlugins.Plugins, typeof(ILifetimePlugIn));
                    foreach(Type hookMgrType in hookMgrTypes)
                    {
                        if (hookMgrType.Equals(typeof(HookMgr)))
                        {
                            mHookMgr = (HookMgr) PluginInstances.GetPlugin(hookMgrType);
                            break;
                        }
                    }
                }
                return mHookMgr;
            }
        }

        /// <summary>
        /// Decide which groups GetObjectsToApply writes; InitControls clears mShowCenterPopup and
        /// mShowMaxView when it hides their panels, while the other two stay true.
        /// </summary>
        private bool mShowSaveWndApp = true;
        private bool mShowCenterPopup = true;
        private bool mShowMaxToDesktop = true;
        private bool mShowMaxView = true;

        #endregion

        #region IApplicable properties and method

        /// <summary>
        /// Builds a fresh HookSettings from the current control state on each call, assigning only
        /// visible groups so hidden ones get no flag and the applier skips them.
        /// </summary>
        public IApplicable[] GetObjectsToApply()
        {
            HookSettings settings = new HookSettings();
            if (mShowSaveWndApp)
            {
                settings.SaveAppPosition = this.CheckBoxSaveAppPos.Checked;
            }

            if (mShowCenterPopup)
            {
                settings.CenterPopupEnabled = this.CheckBoxCenterPopup.Checked;
                // The combo index is cast straight back to the policy, the inverse of
                // GetCenterPopupSelectedComboboxIndex.
                settings.CenterPopupPolicy = (CenterDialog.CenterDialog_Policy) this.ComboBoxCenterPopup.SelectedIndex;
            }

            if (mShowMaxToDesktop)
            {
                settings.MaximizeToDesktop = this.CheckBoxMaxToDesktop.Checked;
            }

            if (mShowMaxView)
            {
                settings.MaxViewEnabled = this.CheckBoxMaxView.Checked;
                // Only Never can be shown for max view, so the policy is written as Never whenever
                // the group is visible.
                settings.MaxViewPolicy = MaxView.MaxViewPolicy.Never;
            }

            // Passes the mHookMgr field rather than the HookManager property, so the page must
            // have been shown (InitControls reads the property and fills the field) before this is
            // called.
            HookManagementApplicable applicable = new HookManagementApplicable(mHookMgr, settings);
            return new IApplicable[] { applicable };
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageDesktopManagement));
            this.PanelMainHost = new Panel();
            this.PanelMaxView = new Panel();
            this.CheckBoxMaxView = new CheckBox();
            this.PanelMaxToDesktop = new Panel();
            this.CheckBoxMaxToDesktop = new CheckBox();
            this.PanelCenterPopup = new Panel();
            this.ComboBoxCenterPopup = new ComboBox();
            this.CheckBoxCenterPopup = new CheckBox();
            this.PanelSaveAppPos = new Panel();
            this.CheckBoxSaveAppPos = new CheckBox();
            this.LabelDescription = new Label();
            this.LabelMoreOptions = new Label();
            this.PanelMatroxImage = new Panel();
            this.PictureBoxMatrox = new PictureBox();
            this.PanelMainHost.SuspendLayout();
            this.PanelMaxView.SuspendLayout();
            this.PanelMaxToDesktop.SuspendLayout();
            this.PanelCenterPopup.SuspendLayout();
            this.PanelSaveAppPos.SuspendLayout();
            this.PanelMatroxImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelMainHost
            // 
            this.PanelMainHost.AccessibleDescription = null;
            this.PanelMainHost.AccessibleName = null;
            resources.ApplyResources(this.PanelMainHost, "PanelMainHost");
            this.PanelMainHost.BackgroundImage = null;
            this.PanelMainHost.BorderStyle = BorderStyle.Fixed3D;
            this.PanelMainHost.Controls.Add(this.PanelMaxView);
            this.PanelMainHost.Controls.Add(this.PanelMaxToDesktop);
            this.PanelMainHost.Controls.Add(this.PanelCenterPopup);
            this.PanelMainHost.Controls.Add(this.PanelSaveAppPos);
            this.PanelMainHost.Font = null;
            this.PanelMainHost.Name = "PanelMainHost";
            this.PanelMainHost.TabStop = true;
            // 
            // PanelMaxView
            // 
            this.PanelMaxView.AccessibleDescription = null;
            this.PanelMaxView.AccessibleName = null;
            resources.ApplyResources(this.PanelMaxView, "PanelMaxView");
            this.PanelMaxView.BackgroundImage = null;
            this.PanelMaxView.Controls.Add(this.CheckBoxMaxView);
            this.PanelMaxView.Font = null;
            this.PanelMaxView.Name = "PanelMaxView";
            this.PanelMaxView.TabStop = true;
            // 
            // CheckBoxMaxView
            // 
            this.CheckBoxMaxView.AccessibleDescription = null;
            this.CheckBoxMaxView.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxMaxView, "CheckBoxMaxView");
            this.CheckBoxMaxView.BackgroundImage = null;
            this.CheckBoxMaxView.Name = "CheckBoxMaxView";
            // 
            // PanelMaxToDesktop
            // 
            this.PanelMaxToDesktop.AccessibleDescription = null;
            this.PanelMaxToDesktop.AccessibleName = null;
            resources.ApplyResources(this.PanelMaxToDesktop, "PanelMaxToDesktop");
            this.PanelMaxToDesktop.BackgroundImage = null;
            this.PanelMaxToDesktop.Controls.Add(this.CheckBoxMaxToDesktop);
            this.PanelMaxToDesktop.Font = null;
            this.PanelMaxToDesktop.Name = "PanelMaxToDesktop";
            this.PanelMaxToDesktop.TabStop = true;
            // 
            // CheckBoxMaxToDesktop
            // 
            this.CheckBoxMaxToDesktop.AccessibleDescription = null;
            this.CheckBoxMaxToDesktop.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxMaxToDesktop, "CheckBoxMaxToDesktop");
            this.CheckBoxMaxToDesktop.BackgroundImage = null;
            this.CheckBoxMaxToDesktop.Name = "CheckBoxMaxToDesktop";
            // 
            // PanelCenterPopup
            // 
            this.PanelCenterPopup.AccessibleDescription = null;
            this.PanelCenterPopup.AccessibleName = null;
            resources.ApplyResources(this.PanelCenterPopup, "PanelCenterPopup");
            this.PanelCenterPopup.BackgroundImage = null;
            this.PanelCenterPopup.Controls.Add(this.ComboBoxCenterPopup);
            this.PanelCenterPopup.Controls.Add(this.CheckBoxCenterPopup);
            this.PanelCenterPopup.Font = null;
            this.PanelCenterPopup.Name = "PanelCenterPopup";
            this.PanelCenterPopup.TabStop = true;
            // 
            // ComboBoxCenterPopup
            // 
            this.ComboBoxCenterPopup.AccessibleDescription = null;
            this.ComboBoxCenterPopup.AccessibleName = null;
            resources.ApplyResources(this.ComboBoxCenterPopup, "ComboBoxCenterPopup");
            this.ComboBoxCenterPopup.BackgroundImage = null;
            this.ComboBoxCenterPopup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxCenterPopup.DropDownWidth = 256;
            this.ComboBoxCenterPopup.Items.AddRange(new object[] {
            resources.GetString("ComboBoxCenterPopup.Items"),
            resources.GetString("ComboBoxCenterPopup.Items1"),
            resources.GetString("ComboBoxCenterPopup.Items2")});
            this.ComboBoxCenterPopup.Name = "ComboBoxCenterPopup";
            // 
            // CheckBoxCenterPopup
            // 
            this.CheckBoxCenterPopup.AccessibleDescription = null;
            this.CheckBoxCenterPopup.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxCenterPopup, "CheckBoxCenterPopup");
            this.CheckBoxCenterPopup.BackgroundImage = null;
            this.CheckBoxCenterPopup.Name = "CheckBoxCenterPopup";
            this.CheckBoxCenterPopup.CheckedChanged += new EventHandler(this.CheckBoxCenterPopup_CheckedChanged);
            // 
            // PanelSaveAppPos
            // 
            this.PanelSaveAppPos.AccessibleDescription = null;
            this.PanelSaveAppPos.AccessibleName = null;
            resources.ApplyResources(this.PanelSaveAppPos, "PanelSaveAppPos");
            this.PanelSaveAppPos.BackgroundImage = null;
            this.PanelSaveAppPos.Controls.Add(this.CheckBoxSaveAppPos);
            this.PanelSaveAppPos.Font = null;
            this.PanelSaveAppPos.Name = "PanelSaveAppPos";
            this.PanelSaveAppPos.TabStop = true;
            // 
            // CheckBoxSaveAppPos
            // 
            this.CheckBoxSaveAppPos.AccessibleDescription = null;
            this.CheckBoxSaveAppPos.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxSaveAppPos, "CheckBoxSaveAppPos");
            this.CheckBoxSaveAppPos.BackgroundImage = null;
            this.CheckBoxSaveAppPos.Name = "CheckBoxSaveAppPos";
            // 
            // LabelDescription
            // 
            this.LabelDescription.AccessibleDescription = null;
            this.LabelDescription.AccessibleName = null;
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // LabelMoreOptions
            // 
            this.LabelMoreOptions.AccessibleDescription = null;
            this.LabelMoreOptions.AccessibleName = null;
            resources.ApplyResources(this.LabelMoreOptions, "LabelMoreOptions");
            this.LabelMoreOptions.Name = "LabelMoreOptions";
            // 
            // PanelMatroxImage
            // 
            this.PanelMatroxImage.AccessibleDescription = null;
            this.PanelMatroxImage.AccessibleName = null;
            resources.ApplyResources(this.PanelMatroxImage, "PanelMatroxImage");
            this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.PanelMatroxImage.BackgroundImage = null;
            this.PanelMatroxImage.Controls.Add(this.PictureBoxMatrox);
            this.PanelMatroxImage.Font = null;
            this.PanelMatroxImage.Name = "PanelMatroxImage";
            // 
            // PictureBoxMatrox
            // 
            this.PictureBoxMatrox.AccessibleDescription = null;
            this.PictureBoxMatrox.AccessibleName = null;
            resources.ApplyResources(this.PictureBoxMatrox, "PictureBoxMatrox");
            this.PictureBoxMatrox.BackgroundImage = null;
            this.PictureBoxMatrox.Font = null;
            this.PictureBoxMatrox.ImageLocation = null;
            this.PictureBoxMatrox.Name = "PictureBoxMatrox";
            this.PictureBoxMatrox.TabStop = false;
            // 
            // PageDesktopManagement
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.BackgroundImage = null;
            this.Controls.Add(this.PanelMatroxImage);
            this.Controls.Add(this.LabelMoreOptions);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.PanelMainHost);
            this.Name = "PageDesktopManagement";
            this.VisibleChanged += new EventHandler(this.PageDesktopManagement_VisibleChanged);
            this.PanelMainHost.ResumeLayout(false);
            this.PanelMaxView.ResumeLayout(false);
            this.PanelMaxToDesktop.ResumeLayout(false);
            this.PanelCenterPopup.ResumeLayout(false);
            this.PanelSaveAppPos.ResumeLayout(false);
            this.PanelMatroxImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
