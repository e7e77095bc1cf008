/*
 * Provides a page for creating or editing one application exclusion entry, made of a display name,
 * an executable path and one checkbox per desktop feature. When the page becomes visible it uses
 * the ProxyItem it was given, or makes a blank one, and copies that item into the controls through
 * UpdateControlValues. Edits then flow back into ProxyItem.mItem through the TextChanged and
 * CheckedChanged handlers, and the mInternalUpdate flag stops the refresh from feeding back into
 * itself. Ok passes the item to HookManager.ExclusionManagerTool and saves the list to the
 * registry, while Cancel resets the proxy; both then return to the previous sub-panel. Callers
 * must set HookManager, and ProxyItem and CurrentPanelMode when editing, before the page is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using SolleNix;
using Matrox.PowerDesk.Hooks;

namespace Matrox.PowerDesk.UI
{
    public class PanelDesktopManagementEditApplication : System.Windows.Forms.UserControl, IPowerDeskPage
    {
        private System.Windows.Forms.TextBox TextBoxAppName;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.Label LabelExecPath;
        /// <summary>
        /// Read-only in the designer, so the user can only fill it through the Browse link, and it
        /// is also disabled in Edit mode.
        /// </summary>
        private System.Windows.Forms.TextBox TextBoxExecPath;
        private SolleNix.ImageLink ImageLinkBrowse;
        private System.Windows.Forms.GroupBox GroupBoxExcludeFrom;
        private System.Windows.Forms.CheckBox CheckBoxRollUp;
        private System.Windows.Forms.CheckBox CheckBoxSnap;
        private System.Windows.Forms.CheckBox CheckBoxSaveRestore;
        private System.Windows.Forms.CheckBox CheckBoxOpenOn;
        private System.Windows.Forms.CheckBox CheckBoxCenterDlg;
        private System.Windows.Forms.CheckBox CheckBoxMaxView;
        private SolleNix.ImageLink ImageLinkCancel;
        private SolleNix.ImageLink ImageLinkOk;
        private System.Windows.Forms.Panel PanelFeatureTasks;
        private System.Windows.Forms.CheckBox CheckBoxPreventMenuSpanning;
        private System.Windows.Forms.CheckBox CheckBoxPreventToolTipSpanning;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // Flag used internally to determinate if this panel is being updated
        private bool mInternalUpdate = false;

        // Default image mapped to this panel
		private Image mDefaultImage;

        // Control description manager
        private ControlDescriptionManager mDescManager;

        /// <summary>
        /// Values are stored in each feature checkbox's Tag during Load, so the one shared
        /// CheckedChanged handler can tell which box fired.
        /// </summary>
        private enum FeatureName
        {
            AllFeature = 0,
            RollUp,
            SnapToBorder,
            SaveRestoreWndPos,
            OpenApplicationOnDisplay,
            CenterPopup,
            MaxView,
            PreventMenuSpanning,
            PreventTooltipSpanning
        };

        private HookMgr mHookMgr;

        /// <summary>
        /// Edit locks the executable path, since the Browse link and the path box are disabled in
        /// UpdateControlValues; Create leaves them enabled.
        /// </summary>
        public enum PanelMode
        {
            Create = 1,
            Edit = 2
        };

        private PanelMode mPanelMode = PanelMode.Create;

        /// <summary>
        /// The entry being edited; controls read mItem from it and handlers write into mItem
        /// directly, so it must be non-null while the page is visible.
        /// </summary>
        private ApplicationExclusionDataProxy mProxyItem;


        public PanelDesktopManagementEditApplication()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        
        #region IPowerDeskPage Custom attributes

        string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.DesktopManagement.EditApplication");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// Loads the resource image on first access and caches it for later calls.
				if (mDefaultImage == null)
				{
					mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Desktop_Management;
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
			// To be performed when panel becamce visible
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
			// To be performed when panel becamce invisible
		}

        #endregion

        #region	Form Initialization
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelDesktopManagementEditApplication));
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
            this.TextBoxAppName.AccessibleDescription = null;
            this.TextBoxAppName.AccessibleName = null;
            resources.ApplyResources(this.TextBoxAppName, "TextBoxAppName");
            this.TextBoxAppName.BackgroundImage = null;
            this.TextBoxAppName.Name = "TextBoxAppName";
            this.TextBoxAppName.TextChanged += new System.EventHandler(this.TextBoxAppName_TextChanged);
            // 
            // LabelName
            // 
            this.LabelName.AccessibleDescription = null;
            this.LabelName.AccessibleName = null;
            resources.ApplyResources(this.LabelName, "LabelName");
            this.LabelName.Name = "LabelName";
            // 
            // LabelExecPath
            // 
            this.LabelExecPath.AccessibleDescription = null;
            this.LabelExecPath.AccessibleName = null;
            resources.ApplyResources(this.LabelExecPath, "LabelExecPath");
            this.LabelExecPath.Name = "LabelExecPath";
            // 
            // TextBoxExecPath
            // 
            this.TextBoxExecPath.AccessibleDescription = null;
            this.TextBoxExecPath.AccessibleName = null;
            resources.ApplyResources(this.TextBoxExecPath, "TextBoxExecPath");
            this.TextBoxExecPath.BackgroundImage = null;
            this.TextBoxExecPath.Name = "TextBoxExecPath";
            this.TextBoxExecPath.ReadOnly = true;
            this.TextBoxExecPath.TextChanged += new System.EventHandler(this.TextBoxExecPath_TextChanged);
            // 
            // ImageLinkBrowse
            // 
            this.ImageLinkBrowse.AccessibleDescription = null;
            this.ImageLinkBrowse.AccessibleName = null;
            this.ImageLinkBrowse.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBrowse, "ImageLinkBrowse");
            this.ImageLinkBrowse.BackgroundImage = null;
            this.ImageLinkBrowse.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkBrowse.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBrowse.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkBrowse.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBrowse.Name = "ImageLinkBrowse";
            this.ImageLinkBrowse.Click += new System.EventHandler(this.ImageLinkBrowse_Click);
            // 
            // GroupBoxExcludeFrom
            // 
            this.GroupBoxExcludeFrom.AccessibleDescription = null;
            this.GroupBoxExcludeFrom.AccessibleName = null;
            resources.ApplyResources(this.GroupBoxExcludeFrom, "GroupBoxExcludeFrom");
            this.GroupBoxExcludeFrom.BackgroundImage = null;
            this.GroupBoxExcludeFrom.Controls.Add(this.PanelFeatureTasks);
            this.GroupBoxExcludeFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.GroupBoxExcludeFrom.Name = "GroupBoxExcludeFrom";
            this.GroupBoxExcludeFrom.TabStop = false;
            // 
            // PanelFeatureTasks
            // 
            this.PanelFeatureTasks.AccessibleDescription = null;
            this.PanelFeatureTasks.AccessibleName = null;
            resources.ApplyResources(this.PanelFeatureTasks, "PanelFeatureTasks");
            this.PanelFeatureTasks.BackgroundImage = null;
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxPreventToolTipSpanning);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxPreventMenuSpanning);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxMaxView);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxCenterDlg);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxOpenOn);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxSaveRestore);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxRollUp);
            this.PanelFeatureTasks.Controls.Add(this.CheckBoxSnap);
            this.PanelFeatureTasks.Name = "PanelFeatureTasks";
            // 
            // CheckBoxPreventToolTipSpanning
            // 
            this.CheckBoxPreventToolTipSpanning.AccessibleDescription = null;
            this.CheckBoxPreventToolTipSpanning.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxPreventToolTipSpanning, "CheckBoxPreventToolTipSpanning");
            this.CheckBoxPreventToolTipSpanning.BackgroundImage = null;
            this.CheckBoxPreventToolTipSpanning.Name = "CheckBoxPreventToolTipSpanning";
            this.CheckBoxPreventToolTipSpanning.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxPreventMenuSpanning
            // 
            this.CheckBoxPreventMenuSpanning.AccessibleDescription = null;
            this.CheckBoxPreventMenuSpanning.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxPreventMenuSpanning, "CheckBoxPreventMenuSpanning");
            this.CheckBoxPreventMenuSpanning.BackgroundImage = null;
            this.CheckBoxPreventMenuSpanning.Name = "CheckBoxPreventMenuSpanning";
            this.CheckBoxPreventMenuSpanning.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxMaxView
            // 
            this.CheckBoxMaxView.AccessibleDescription = null;
            this.CheckBoxMaxView.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxMaxView, "CheckBoxMaxView");
            this.CheckBoxMaxView.BackgroundImage = null;
            this.CheckBoxMaxView.Name = "CheckBoxMaxView";
            this.CheckBoxMaxView.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxCenterDlg
            // 
            this.CheckBoxCenterDlg.AccessibleDescription = null;
            this.CheckBoxCenterDlg.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxCenterDlg, "CheckBoxCenterDlg");
            this.CheckBoxCenterDlg.BackgroundImage = null;
            this.CheckBoxCenterDlg.Name = "CheckBoxCenterDlg";
            this.CheckBoxCenterDlg.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxOpenOn
            // 
            this.CheckBoxOpenOn.AccessibleDescription = null;
            this.CheckBoxOpenOn.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxOpenOn, "CheckBoxOpenOn");
            this.CheckBoxOpenOn.BackgroundImage = null;
            this.CheckBoxOpenOn.Name = "CheckBoxOpenOn";
            this.CheckBoxOpenOn.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxSaveRestore
            // 
            this.CheckBoxSaveRestore.AccessibleDescription = null;
            this.CheckBoxSaveRestore.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxSaveRestore, "CheckBoxSaveRestore");
            this.CheckBoxSaveRestore.BackgroundImage = null;
            this.CheckBoxSaveRestore.Name = "CheckBoxSaveRestore";
            this.CheckBoxSaveRestore.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxRollUp
            // 
            this.CheckBoxRollUp.AccessibleDescription = null;
            this.CheckBoxRollUp.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxRollUp, "CheckBoxRollUp");
            this.CheckBoxRollUp.BackgroundImage = null;
            this.CheckBoxRollUp.Name = "CheckBoxRollUp";
            this.CheckBoxRollUp.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // CheckBoxSnap
            // 
            this.CheckBoxSnap.AccessibleDescription = null;
            this.CheckBoxSnap.AccessibleName = null;
            resources.ApplyResources(this.CheckBoxSnap, "CheckBoxSnap");
            this.CheckBoxSnap.BackgroundImage = null;
            this.CheckBoxSnap.Name = "CheckBoxSnap";
            this.CheckBoxSnap.CheckedChanged += new System.EventHandler(this.CheckBoxFeatures_CheckedChanged);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = null;
            this.ImageLinkCancel.AccessibleName = null;
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.BackgroundImage = null;
            this.ImageLinkCancel.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Image = Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkOk
            // 
            this.ImageLinkOk.AccessibleDescription = null;
            this.ImageLinkOk.AccessibleName = null;
            this.ImageLinkOk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOk, "ImageLinkOk");
            this.ImageLinkOk.BackgroundImage = null;
            this.ImageLinkOk.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Name = "ImageLinkOk";
            this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
            // 
            // PanelDesktopManagementEditApplication
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.BackgroundImage = null;
            this.Controls.Add(this.GroupBoxExcludeFrom);
            this.Controls.Add(this.TextBoxExecPath);
            this.Controls.Add(this.LabelExecPath);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.TextBoxAppName);
            this.Controls.Add(this.ImageLinkBrowse);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.ImageLinkOk);
            this.Name = "PanelDesktopManagementEditApplication";
            this.VisibleChanged += new System.EventHandler(this.PanelDesktopManagementEditApplication_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelDesktopManagementEditApplication_Load);
            this.GroupBoxExcludeFrom.ResumeLayout(false);
            this.PanelFeatureTasks.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs once, when the control first loads; it must run before any checkbox change is
        /// handled, because the shared handler casts Tag to FeatureName.
        /// </summary>
        private void PanelDesktopManagementEditApplication_Load(object sender, System.EventArgs e)
        {
            // Set tag for individual feature checkbox
            this.CheckBoxRollUp.Tag = FeatureName.RollUp;
            this.CheckBoxSnap.Tag = FeatureName.SnapToBorder;
            this.CheckBoxSaveRestore.Tag = FeatureName.SaveRestoreWndPos;
            this.CheckBoxOpenOn.Tag = FeatureName.OpenApplicationOnDisplay;
            this.CheckBoxCenterDlg.Tag = FeatureName.CenterPopup;
            this.CheckBoxMaxView.Tag = FeatureName.MaxView;
            this.CheckBoxPreventMenuSpanning.Tag = FeatureName.PreventMenuSpanning;
            this.CheckBoxPreventToolTipSpanning.Tag = FeatureName.PreventTooltipSpanning;


            // Capture content manager page
            FormControlPanel parent = (FormControlPanel)(this.TopLevelControl);

            // Add description text
            this.mDescManager = parent.ControlDescriptionManager;

            string nameDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Name");
            string execDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.ExecPath");
            string excludeDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.ExcludeFrom");
            string browseDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Browse");
            string okDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Ok");
            string cancelDesc = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.Description.Cancel");

            // Each control is registered with the description text the parent's description
            // manager shows for it, and a label and its text box share one string.
            this.mDescManager.AddControl(LabelName, nameDesc);
            this.mDescManager.AddControl(TextBoxAppName, nameDesc);

            this.mDescManager.AddControl(LabelExecPath, execDesc);
            this.mDescManager.AddControl(TextBoxExecPath, execDesc);

            this.mDescManager.AddControl(GroupBoxExcludeFrom, excludeDesc);
            this.mDescManager.AddControl(CheckBoxRollUp, excludeDesc);
            this.mDescManager.AddControl(CheckBoxSnap, excludeDesc);
            this.mDescManager.AddControl(CheckBoxSaveRestore, excludeDesc);
            this.mDescManager.AddControl(CheckBoxOpenOn, excludeDesc);
            this.mDescManager.AddControl(CheckBoxCenterDlg, excludeDesc);
            this.mDescManager.AddControl(CheckBoxMaxView, excludeDesc);

            this.mDescManager.AddControl(ImageLinkBrowse, browseDesc);
            this.mDescManager.AddControl(ImageLinkOk, okDesc);
            this.mDescManager.AddControl(ImageLinkCancel, cancelDesc);
            // The two spanning checkboxes reuse the same exclude-from description as the other
            // feature boxes.
            this.mDescManager.AddControl(CheckBoxPreventMenuSpanning, excludeDesc);
            this.mDescManager.AddControl(CheckBoxPreventToolTipSpanning, excludeDesc);

        }

        private void PanelDesktopManagementEditApplication_VisibleChanged(object sender, System.EventArgs e)
        {
            // On becoming visible, the controls are refreshed from the current proxy so they never
            // show the previous session's values.
            if ( this.Visible )
            {
                if ( ( this.ProxyItem == null ) )
                {
                    // With no proxy supplied, a new item is built from two empty strings, so Ok
                    // stays disabled until both a path and a name are entered.
                    this.ProxyItem = new ApplicationExclusionDataProxy( new ApplicationExclusionData( "", "" ) );
                }

                this.UpdateControlValues();
            }
            else
            {
                // Dropping the proxy on hide means the next Create session starts from a new item
                // unless the caller assigns one before showing the page.
                this.ProxyItem = null;
            }
        }

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Used only by Ok, which calls into its ExclusionManagerTool, so it must be assigned
        /// before the user can press Ok.
        /// </summary>
        public HookMgr HookManager
        {
            set
            {
                this.mHookMgr = value;
            }
            get
            {
                return mHookMgr;
            }
        }

        /// <summary>
        /// Read in UpdateControlValues; set it before the page becomes visible, because the refresh
        /// happens in VisibleChanged.
        /// </summary>
        public PanelMode CurrentPanelMode
        {
            set
            {
                mPanelMode = value;
            }
            get
            {
                return this.mPanelMode;
            }
        }

        public ApplicationExclusionDataProxy ProxyItem
        {
            set
            {
                mProxyItem = value;
            }
            get
            {
                return this.mProxyItem;
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Returns to the sub-panel that was shown before this one, which is the single exit path
        /// for both Ok and Cancel.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel parentForm = (FormControlPanel)(this.TopLevelControl);
            parentForm.ShowPreviousSubPanel();
        }


        private void ImageLinkBrowse_Click(object sender, System.EventArgs e)
        {
            // The initial directory and file filter come from the string manager, and
            // CheckFileExists plus DereferenceLinks mean a chosen shortcut yields the target
            // file's path.
            OpenFileDialog od = new OpenFileDialog();
            od.InitialDirectory = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.InitialDir");
            od.Filter = StaticManagers.StringManager.GetString("PanelDesktopManagement.EditApplication.FileFilter");
            od.FilterIndex = 1;
            od.RestoreDirectory = true;
            od.CheckFileExists = true;
            od.DereferenceLinks = true;

            // The dialog is owned by the hosting form so it stays modal to it; on any result other
            // than OK, both text boxes keep their previous text.
            if (od.ShowDialog((Form)this.TopLevelControl) == DialogResult.OK)
            {
                string appFullName = od.FileName;
                // Writing the path fires TextBoxExecPath_TextChanged, which stores it in
                // mItem.mPath and rechecks the Ok button.
                this.TextBoxExecPath.Text = System.IO.Path.GetFullPath(appFullName);
                // The display name comes from the file name without folder or extension; for
                // example, a file named MYTOOL.exe gives MYTOOL, which the next line turns into
                // Mytool.
                string appName = System.IO.Path.GetFileNameWithoutExtension(appFullName);
                // Set First letter to upper case, other to lower case
                this.TextBoxAppName.Text = appName.Substring(0, 1).ToUpper() + appName.Substring(1).ToLower();
            }
        }

        /// <summary>
        /// The handlers have already written user edits into mItem, so leaving without saving
        /// relies on the proxy's Reset.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            this.mProxyItem.Reset();
            this.ClosePanel();
        }

        /// <summary>
        /// An item that reports Empty is removed from the current user's list instead of stored;
        /// either way, the whole list is then written to the registry.
        /// </summary>
        private void ImageLinkOk_Click(object sender, System.EventArgs e)
        {
            // Add item only if it not Empty
            if (!ProxyItem.mItem.Empty)
            {
                this.HookManager.ExclusionManagerTool.UpdateToCurrentUser(this.ProxyItem.mItem);
            }
            else
            {
                this.HookManager.ExclusionManagerTool.RemoveFromCurrentUser(this.ProxyItem.mItem);
            }

            // Save change to registry
            this.HookManager.ExclusionManagerTool.SaveToRegistryCurrentUserList();

            this.ClosePanel();
        }

        /// <summary>
        /// The guard skips writes made by UpdateControlValues itself; only user typing updates
        /// mName and re-evaluates the Ok button.
        /// </summary>
        private void TextBoxAppName_TextChanged(object sender, System.EventArgs e)
        {
            if ( !mInternalUpdate )
            {
                // Update name
                this.ProxyItem.mItem.mName = this.TextBoxAppName.Text;
                
                // Check to see if Ok button can set to be enable
                UpdateOkButton ();
            }
        }

        /// <summary>
        /// The path box is read-only, so this fires mainly when Browse or a refresh sets its text.
        /// </summary>
        private void TextBoxExecPath_TextChanged(object sender, System.EventArgs e)
        {
            if ( !mInternalUpdate )
            {
                // Update program exec
                this.ProxyItem.mItem.mPath = this.TextBoxExecPath.Text;

                // Check to see if Ok button can set to be enable
                UpdateOkButton();
            }
        }

        /// <summary>
        /// A checked box is stored as a false flag and an unchecked box as a true flag; for
        /// example, unchecking Snap sets Features.mSnapToBorder to true.
        /// </summary>
        private void CheckBoxFeatures_CheckedChanged(object sender, System.EventArgs e)
        {
            if ( !mInternalUpdate )
            {
                // Tag holds the FeatureName assigned in Load; a box with no Tag would throw on
                // this cast.
                switch ( (FeatureName)((CheckBox)sender).Tag )
                {
                    case FeatureName.RollUp:
                        this.ProxyItem.mItem.Features.mRollUpWindow = !this.CheckBoxRollUp.Checked;
                        break;

                    case FeatureName.SnapToBorder:
                        this.ProxyItem.mItem.Features.mSnapToBorder = !this.CheckBoxSnap.Checked;
                        break;

                    case FeatureName.SaveRestoreWndPos:
                        this.ProxyItem.mItem.Features.mSaveRestoreWndPos = !this.CheckBoxSaveRestore.Checked;
                        break;

                    case FeatureName.OpenApplicationOnDisplay:
                        this.ProxyItem.mItem.Features.mOpenAppOnDisplay = !this.CheckBoxOpenOn.Checked;
                        break;

                    case FeatureName.CenterPopup:
                        this.ProxyItem.mItem.Features.mCenterPopup = !this.CheckBoxCenterDlg.Checked;
                        break;
                    case FeatureName.MaxView:
                        this.ProxyItem.mItem.Features.mMaxView = !this.CheckBoxMaxView.Checked;
                        break;

                    case FeatureName.PreventMenuSpanning:
                        this.ProxyItem.mItem.Features.mPreventMnuSpanning = !this.CheckBoxPreventMenuSpanning.Checked;
                        break;

                    case FeatureName.PreventTooltipSpanning:
                        this.ProxyItem.mItem.Features.mPreventToolTipSpanning = !this.CheckBoxPreventToolTipSpanning.Checked;
                        break;
                }

                // mExcludeAll becomes true only when all eight boxes are unchecked; checking any
                // one box turns it false again.
                this.ProxyItem.mItem.mExcludeAll = !this.CheckBoxRollUp.Checked
                                                    && !this.CheckBoxSnap.Checked
                                                    && !this.CheckBoxSaveRestore.Checked
                                                    && !this.CheckBoxOpenOn.Checked
                                                    && !this.CheckBoxCenterDlg.Checked
                                                    && !this.CheckBoxPreventMenuSpanning.Checked
                                                    && !this.CheckBoxPreventToolTipSpanning.Checked
                                                    && !this.CheckBoxMaxView.Checked;

                // Refresh all controls from the updated item
                this.UpdateControlValues();
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Copies the item into every control; the refresh re-derives each checkbox from
        /// mExcludeAll and its feature flag, which can change boxes other than the one clicked.
        /// </summary>
        private void UpdateControlValues()
        {
            try
            {
                // Raised first, so the TextChanged and CheckedChanged events triggered below do
                // not write back into the item or re-enter this method.
                this.mInternalUpdate = true;

                this.TextBoxAppName.Text = this.ProxyItem.mItem.mName;
                this.TextBoxExecPath.Text = this.ProxyItem.mItem.mPath;

                // Disable browse control if panel is in edit mode
                this.ImageLinkBrowse.Enabled = !(this.CurrentPanelMode == PanelMode.Edit);
                // Both Browse and the path box follow the mode: in Edit the path cannot change,
                // and in Create both are enabled.
                this.TextBoxExecPath.Enabled = !(this.CurrentPanelMode == PanelMode.Edit);

                this.UpdateExcludeFromGroupBox();

                this.UpdateOkButton();
            }
            finally
            {
                // Cleared in finally, so a failure during the refresh cannot leave handlers
                // permanently ignoring user input.
                this.mInternalUpdate = false;
            }
        }

        /// <summary>
        /// Each box shows checked only when the item is not excluded from everything and its own
        /// flag is false; with mExcludeAll true, every box shows unchecked whatever the flags hold.
        /// </summary>
        private void UpdateExcludeFromGroupBox()
        {
            this.CheckBoxRollUp.Checked = !this.ProxyItem.mItem.mExcludeAll
                                            && !this.ProxyItem.mItem.Features.mRollUpWindow;

            this.CheckBoxSnap.Checked = !this.ProxyItem.mItem.mExcludeAll
                                            && !this.ProxyItem.mItem.Features.mSnapToBorder;

            this.CheckBoxSaveRestore.Checked = !this.ProxyItem.mItem.mExcludeAll
                                            && !this.ProxyItem.mItem.Features.mSaveRestoreWndPos;

            this.CheckBoxOpenOn.Checked = !this.ProxyItem.mItem.mExcludeAll
                                            && !this.ProxyItem.mItem.Features.mOpenAppOnDisplay;

            this.CheckBoxCenterDlg.Checked = !this.ProxyItem.mItem.mExcludeAll
                                            && !this.ProxyItem.mItem.Features.mCenterPopup;

            this.CheckBoxMaxView.Checked = !this.ProxyItem.mItem.mExcludeAll
                                            && !this.ProxyItem.mItem.Features.mMaxView;
            this.CheckBoxPreventMenuSpanning.Checked = !this.ProxyItem.mItem.mExcludeAll
                                                && !this.ProxyItem.mItem.Features.mPreventMnuSpanning;

            this.CheckBoxPreventToolTipSpanning.Checked = !this.ProxyItem.mItem.mExcludeAll
                                                && !this.ProxyItem.mItem.Features.mPreventToolTipSpanning;
        }

        private void UpdateOkButton()
        {
            // Ok is enabled only with a non-empty path and a name that is not blank after
            // trimming; for example, a name of three spaces keeps it disabled.
            this.ImageLinkOk.Enabled = (this.TextBoxExecPath.Text.Length > 0) && (this.TextBoxAppName.Text.Trim().Length > 0);
        }
        #endregion
    }
}
