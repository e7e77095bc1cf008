/*
 * Shows the current user's list of programs excluded from desktop-management features, and lets
 * the user add, modify or remove entries. On load it registers help texts for each control with
 * the host's description manager and caches the localized labels for the details box. Each time
 * the page becomes visible it reloads the list through HookManager.ExclusionManagerTool, rebuilds
 * the list view and selects the first row, which fills the details box and enables Modify and
 * Remove. Add and Modify open a PanelDesktopManagementEditApplication sub-panel through the host
 * FormControlPanel. Remove deletes the selected entry, calls SaveToRegistryCurrentUserList and
 * reselects a row at the same position.
 */
#region Using Directives

using Matrox.PowerDesk.Hooks;
using Matrox.PowerDesk.UI.Properties;
using static Matrox.PowerDesk.UI.StaticManagers;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// The page must sit inside a FormControlPanel as its TopLevelControl, because Load, ClosePanel
    /// and ShowEditDialog cast TopLevelControl to that type, and the cast throws
    /// InvalidCastException for any other host.
    /// </summary>
    public class PanelDesktopManagementExclusions : UserControl, IPowerDeskPage
    {
        #region Class Data

        /// <summary>
        /// Set while UpdateControlValues rebuilds the list; clearing and refilling the list view
        /// raises SelectedIndexChanged, and this flag makes that handler skip its redundant
        /// description and button updates.
        /// </summary>
        private bool                mInternalUpdate;
        /// <summary>
        /// Cache for the page image, filled from resources on the first read of DefaultImage.
        /// </summary>
        private Image               mDefaultImage;
        /// <summary>
        /// Taken from the host in the Load handler; null before Load runs.
        /// </summary>
        private ControlDescriptionManager
                                    mDescManager;

        /// <summary>
        /// Backing field for HookManager; stays null until the owner assigns the property.
        /// </summary>
        private HookMgr             mHookMgr;

        /// <summary>
        /// Localized headings and feature names used by UpdateDescription; all of them stay null
        /// until the Load handler fills them.
        /// </summary>
        private string              mDescriptionName;
        private string              mDescriptionPath;
        private string              mDescriptionExcludedFrom;
        private string              mDescriptionExcludeAll;
        private string              mDescriptionCenterPopup;
        private string              mDescriptionMaxView;
        private string              mDescriptionOpenAppOnDisplay;
        private string              mDescriptionRollUpWindow;
        private string              mDescriptionSaveRestoreWndPos;
        private string              mDescriptionSnapToBorder;
        private string mDescriptionPreventMenuSpanning;
        private string mDescriptionPreventTooltipSpanning;
        #endregion

        #region PowerDesk Form Designer Data

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label LabelExcludedPrograms;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.RichTextBox RichTextBoxDescription;
        private System.Windows.Forms.ListView ListViewExcludedPrograms;
        private SolleNix.ImageLink ImageLinkAdd;
        private SolleNix.ImageLink ImageLinkRemove;
        private SolleNix.ImageLink ImageLinkModify;
        private SolleNix.ImageLink ImageLinkBack;
        private System.Windows.Forms.ColumnHeader ColumnHeader;

        #endregion

        #region Constructors

        /// <summary>
        /// The font is assigned after InitializeComponent so it replaces whatever font the
        /// resources applied to the details box.
        /// </summary>
        public PanelDesktopManagementExclusions()
        {
            InitializeComponent();

            Font myFont = new Font("Tahoma", 8.25f);
            RichTextBoxDescription.Font = myFont;
        }

        #endregion

        #region IPowerDeskPage Members

        string			 IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.DesktopManagement.Exclusions");
			}
		}

		/// <summary>
		/// The image is loaded from resources once and reused on later reads.
		/// </summary>
		Image			 IPowerDeskPage.DefaultImage
		{
			get
			{
				if ( mDefaultImage == null )
				{
					mDefaultImage = Resources.Desktop_Management;
				}

				return mDefaultImage;
			}
		}

        string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelDesktopManagement.Exclusions.Description.Default");
			}
		}

		/// <summary>
		/// Nothing is subscribed here; refreshing the list on show is done by the VisibleChanged
		/// handler instead.
		/// </summary>
		void				IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
		}

		void				 IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}

        #endregion

        #region Private Methods

        /// <summary>
        /// Hands navigation back to the host through ShowPreviousSubPanel.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel controlPanel = (FormControlPanel)TopLevelControl;
            controlPanel.ShowPreviousSubPanel();
        }

        #endregion

        #region Callbacks (Events)

        /// <summary>
        /// Links each control to a hover help text. The list view shares the help text of its
        /// label, and both the description label and the details box use the ProgramDescription
        /// text.
        /// </summary>
        private void PanelDesktopManagementExclusions_Load(object sender, System.EventArgs e)
		{
            FormControlPanel controlPanel = (FormControlPanel)TopLevelControl;
            mDescManager = controlPanel.ControlDescriptionManager;

            // Control descriptions
            string DescLabelExcludedPrograms    = StringManager.GetString("PanelDesktopManagement.Exclusions.Description.LabelExcludedPrograms");
            string DescListViewExcludedPrograms = StringManager.GetString("PanelDesktopManagement.Exclusions.Description.ProgramDescription");
            string DescAdd                      = StringManager.GetString("PanelDesktopManagement.Exclusions.Description.Add");
            string DescRemove                   = StringManager.GetString("PanelDesktopManagement.Exclusions.Description.Remove");
            string DescModify                   = StringManager.GetString("PanelDesktopManagement.Exclusions.Description.Modify");
            string DescBack                     = StringManager.GetString("PanelDesktopManagement.Exclusions.Description.Back");
            mDescManager.AddControl(LabelExcludedPrograms, DescLabelExcludedPrograms);
            mDescManager.AddControl(ListViewExcludedPrograms, DescLabelExcludedPrograms);
            mDescManager.AddControl(LabelDescription, DescListViewExcludedPrograms);
            mDescManager.AddControl(RichTextBoxDescription, DescListViewExcludedPrograms);
            mDescManager.AddControl(ImageLinkAdd, DescAdd);
            mDescManager.AddControl(ImageLinkRemove, DescRemove);
            mDescManager.AddControl(ImageLinkModify, DescModify);
            mDescManager.AddControl(ImageLinkBack, DescBack);

            // Load translation for the rich text box
            mDescriptionName            = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.Name");
            mDescriptionPath            = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.Path");
            mDescriptionExcludedFrom    = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.ExcludedFrom");
            mDescriptionExcludeAll      = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.ExcludeAll");
            mDescriptionCenterPopup     = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.CenterPopup");
            mDescriptionMaxView         = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.MaxView");
            mDescriptionOpenAppOnDisplay= StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.OpenAppOnDisplay");
            mDescriptionRollUpWindow    = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.RollUpWindow");
            mDescriptionSaveRestoreWndPos= StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.SaveRestoreWndPos");
            mDescriptionSnapToBorder    = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.SnapToBorder");
            mDescriptionPreventMenuSpanning = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.PreventMenuSpanning");
            mDescriptionPreventTooltipSpanning = StringManager.GetString("PanelDesktopManagement.Exclusions.RTFDescription.PreventTooltipSpanning");
		}

        /// <summary>
        /// Acts only when the page is shown, not when hidden, so changes made while it was hidden,
        /// for example in the edit sub-panel, appear on return.
        /// </summary>
        private void PanelDesktopManagementExclusions_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                HookManager.ExclusionManagerTool.UpdateCurrentUserList();

                UpdateControlValues();
                
                // Selecting the first row here happens after mInternalUpdate is reset, so
                // SelectedIndexChanged runs fully and fills the details box and enables the
                // buttons. With an empty list nothing is selected, and the box stays cleared and
                // both buttons stay disabled.
                if (ListViewExcludedPrograms.Items.Count > 0)
                {
                    ListViewExcludedPrograms.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// The list view is rebuilt first, which leaves no row selected, so the following steps
        /// clear the details box and disable Modify and Remove. The finally block resets the flag
        /// even when a step throws, so selection events are not muted afterwards.
        /// </summary>
        private void UpdateControlValues()
        {
            try
            {
                mInternalUpdate = true;

                UpdateListView();
                UpdateDescription();
                UpdateModifyButton();
                UpdateRemoveButton();
            }
            finally
            {
                mInternalUpdate = false;
            }
        }

        /// <summary>
        /// Each item keeps its ApplicationExclusionData in Tag, which UpdateDescription,
        /// ShowEditDialog and ImageLinkRemove_Click cast back. ImageIndex is the icon's position in
        /// the new image list: the third program's icon is added third, so its item gets index 2.
        /// The list view sorts ascending, so display order can differ from appList order, but each
        /// item keeps its own icon index.
        /// </summary>
        private void UpdateListView()
        {
            ApplicationExclusionData[] appList = HookManager.ExclusionManagerTool.AppListCurrentUser;

            // Populate appList list
            ListViewExcludedPrograms.BeginUpdate();
            ListViewExcludedPrograms.Clear();
            ArrayList listViewItems = new ArrayList();

            // A fresh image list is attached before icons are added, and the previous one is
            // disposed only after it is detached, so no item draws from a disposed list.
            ImageList oldImageList = ListViewExcludedPrograms.SmallImageList;
            ListViewExcludedPrograms.SmallImageList = new ImageList();
            if (oldImageList != null)
            {
                oldImageList.Dispose();
            }

            foreach (ApplicationExclusionData app in appList)
            {
                ListViewItem item = new ListViewItem();
                item.Text = app.mName;
                item.Tag = app;

                // One icon is added per program, even when two entries share a path, which keeps
                // image indexes and items one-to-one.
                Icon icon = ExtractIconUtil.GetIcon(app.mPath, true);
                ListViewExcludedPrograms.SmallImageList.Images.Add(icon);
                item.ImageIndex = ListViewExcludedPrograms.SmallImageList.Images.Count - 1;
            
                listViewItems.Add(item);
            }
            
            // All items are inserted in one call between BeginUpdate and EndUpdate, so the control
            // redraws once instead of once per program.
            ListViewExcludedPrograms.Items.AddRange((ListViewItem[])listViewItems.ToArray(typeof(ListViewItem)));
            ListViewExcludedPrograms.EndUpdate();

            // Make sure the graphics are up to date
            ListViewExcludedPrograms.Refresh();
        }

        /// <summary>
        /// Writes the selected program's details as headings followed by bulleted values: name,
        /// path, then the features it is excluded from. MultiSelect is off, so SelectedItems[0] is
        /// the only selected row. Every item built by UpdateListView has a Tag, so the null check
        /// throws only for items added some other way.
        /// </summary>
        private void UpdateDescription()
        {
            // Update dynamic rich text box
            if (ListViewExcludedPrograms.SelectedItems.Count > 0)
            {
                ApplicationExclusionData app = (ApplicationExclusionData) ListViewExcludedPrograms.SelectedItems[0].Tag;

                if (app == null)
                {
                    throw new ApplicationException("Selected item in list view doesn't contains valid data.");
                }

                RichTextBoxDescription.Clear();
                // Bulleted lines are indented by 20 pixels.
                RichTextBoxDescription.BulletIndent = 20;

                // Add name            
                RichTextBoxDescription.AppendText(mDescriptionName + "\n");
                // SelectionBullet applies to text inserted at the caret, so toggling it around
                // each AppendText bullets only the value line, while the heading and blank lines
                // stay plain.
                RichTextBoxDescription.SelectionBullet = true;
                RichTextBoxDescription.AppendText(app.mName + "\n");
                RichTextBoxDescription.SelectionBullet = false;

                // Add path
                RichTextBoxDescription.AppendText("\n" + mDescriptionPath + "\n");
                RichTextBoxDescription.SelectionBullet = true;
                RichTextBoxDescription.AppendText(app.mPath + "\n");
                RichTextBoxDescription.SelectionBullet = false;

                // Add Excluded from
                RichTextBoxDescription.AppendText("\n" + mDescriptionExcludedFrom + "\n");
                RichTextBoxDescription.SelectionBullet = true;

                // With mExcludeAll set, one line replaces the feature list. Otherwise a feature is
                // listed only when its flag is true, meaning the program is excluded from it.
                if (app.mExcludeAll)
                {
                    RichTextBoxDescription.AppendText(mDescriptionExcludeAll + "\n");
                }
                else
                {
                    // The checks run in a fixed order, which sets the display order; a program
                    // with only mMaxView and mCenterPopup set shows CenterPopup first, then
                    // MaxView.
                    if (app.Features.mSnapToBorder)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionSnapToBorder + "\n");
                    }
                    if (app.Features.mRollUpWindow)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionRollUpWindow + "\n");
                    }
                    if (app.Features.mSaveRestoreWndPos)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionSaveRestoreWndPos + "\n");
                    }
                    if (app.Features.mOpenAppOnDisplay)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionOpenAppOnDisplay + "\n");
                    }
                    if (app.Features.mCenterPopup)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionCenterPopup + "\n");
                    }
                    if (app.Features.mMaxView)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionMaxView + "\n");
                    }
                    if (app.Features.mPreventMnuSpanning)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionPreventMenuSpanning + "\n");
                    }
                    if (app.Features.mPreventToolTipSpanning)
                    {
                        RichTextBoxDescription.AppendText(mDescriptionPreventTooltipSpanning + "\n");
                    }
                }

                // Bulleting is switched off again so later text starts unbulleted.
                RichTextBoxDescription.SelectionBullet = false;
            }
            else
            {
                // With no selection the box is left empty rather than showing the previous
                // program.
                RichTextBoxDescription.Clear();
            }
        }

        /// <summary>
        /// Modify needs a selected row, because ShowEditDialog reads SelectedItems[0] in Edit mode.
        /// </summary>
        private void UpdateModifyButton()
        {
            ImageLinkModify.Enabled = (ListViewExcludedPrograms.SelectedItems.Count == 0) ? false : true;
        }

        /// <summary>
        /// Remove is enabled under the same rule as Modify: only while a row is selected.
        /// </summary>
        private void UpdateRemoveButton()
        {
            ImageLinkRemove.Enabled = (ListViewExcludedPrograms.SelectedItems.Count == 0) ? false : true;
        }

        private void ImageLinkAdd_Click(object sender, EventArgs e)
        {
            ShowEditDialog(PanelDesktopManagementEditApplication.PanelMode.Create);
        }

        private void ImageLinkModify_Click(object sender, EventArgs e)
        {
            ShowEditDialog(PanelDesktopManagementEditApplication.PanelMode.Edit);
        }

        private void ImageLinkBack_Click(object sender, EventArgs e)
        {
            this.ClosePanel();
        }

        /// <summary>
        /// Edit mode needs a selected row and returns silently without one; Create mode needs none.
        /// The panel is added, fetched back with FindSubPanel, given this page's HookManager, its
        /// mode and, for Edit, a proxy wrapping the selected entry, and only then shown, so it is
        /// fully configured before it appears.
        /// </summary>
        private void ShowEditDialog(PanelDesktopManagementEditApplication.PanelMode panelMode)
        {
            if (panelMode == PanelDesktopManagementEditApplication.PanelMode.Edit && (ListViewExcludedPrograms.SelectedItems.Count == 0))
            {
                return;
            }

            FormControlPanel controlPanel = (FormControlPanel)TopLevelControl;

            // Add a PanelDesktopManagementEditApplication panel that is ready to be shown.
            controlPanel.AddPanel(typeof(PanelDesktopManagementEditApplication));

            // Initialize the panel we just created.
            PanelDesktopManagementEditApplication panel = (PanelDesktopManagementEditApplication)controlPanel.FindSubPanel(typeof(PanelDesktopManagementEditApplication));

            panel.HookManager = HookManager;
            panel.CurrentPanelMode = panelMode;

            if (panelMode == PanelDesktopManagementEditApplication.PanelMode.Edit)
            {
                panel.ProxyItem = new ApplicationExclusionDataProxy( (ApplicationExclusionData)ListViewExcludedPrograms.SelectedItems[0].Tag );
            }
            controlPanel.ShowSubPanel(typeof(PanelDesktopManagementEditApplication));
        }

        /// <summary>
        /// Removes the selected entry, saves the list, rebuilds the view and selects the row now at
        /// the old position. The index is the sorted display position: with 5 rows, removing row 1
        /// selects the next row, now at 1; removing row 4 leaves 4 rows, so 4 is clamped to 3, the
        /// new last row. Selecting it raises SelectedIndexChanged outside the internal update,
        /// which refreshes the details and buttons.
        /// </summary>
        private void ImageLinkRemove_Click(object sender, EventArgs e)
        {
            if (ListViewExcludedPrograms.Items.Count > 0)
            {
                ListViewItem item = ListViewExcludedPrograms.SelectedItems[0];

                // Get index of item before update
                int oldIndex = item.Index;

                // Remove from array
                HookManager.ExclusionManagerTool.RemoveFromCurrentUser((ApplicationExclusionData)item.Tag);

                // Update registry
                HookManager.ExclusionManagerTool.SaveToRegistryCurrentUserList();

                // Update list view
                UpdateControlValues();

                // Select next item
                if (ListViewExcludedPrograms.Items.Count > 0)
                {
                    if (oldIndex >= ListViewExcludedPrograms.Items.Count)
                    {
                        oldIndex = ListViewExcludedPrograms.Items.Count - 1;
                    }

                    ListViewExcludedPrograms.Items[oldIndex].Selected = true;
                }
            }
        }

        /// <summary>
        /// User selection changes refresh the details and buttons; changes made during
        /// UpdateControlValues are skipped, because that method updates them itself.
        /// </summary>
        private void ListViewExcludedPrograms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mInternalUpdate)
            {
                UpdateDescription();
                UpdateModifyButton();
                UpdateRemoveButton();
            }
        }
        
        /// <summary>
        /// Assigning the Rtf back to itself reloads the content, bullets included, so the text is
        /// wrapped again to the new width on every resize.
        /// </summary>
        private void RichTextBoxDescription_SizeChanged(object sender, EventArgs e)
        {
            // This code for word wrapping
            RichTextBoxDescription.Rtf = RichTextBoxDescription.Rtf;
        }

        private void RichTextBoxDescription_StyleChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before the page becomes visible or a button is clicked, because those paths
        /// dereference it; ShowEditDialog passes the same instance to the edit panel.
        /// </summary>
        public HookMgr HookManager
        {
            get	{ return mHookMgr; }
            set	{ mHookMgr = value; }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer's components container is disposed here.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            // The base Control.Dispose also disposes the child controls in the Controls
            // collection.
            base.Dispose( disposing );
        }

        #endregion

        #region PowerDesk Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelDesktopManagementExclusions));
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
            resources.ApplyResources(this.LabelExcludedPrograms, "LabelExcludedPrograms");
            this.LabelExcludedPrograms.Name = "LabelExcludedPrograms";
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // RichTextBoxDescription
            // 
            resources.ApplyResources(this.RichTextBoxDescription, "RichTextBoxDescription");
            this.RichTextBoxDescription.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
            this.RichTextBoxDescription.Name = "RichTextBoxDescription";
            this.RichTextBoxDescription.ReadOnly = true;
            this.RichTextBoxDescription.SizeChanged += new System.EventHandler(this.RichTextBoxDescription_SizeChanged);
            // 
            // ListViewExcludedPrograms
            // 
            resources.ApplyResources(this.ListViewExcludedPrograms, "ListViewExcludedPrograms");
            this.ListViewExcludedPrograms.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
            this.ListViewExcludedPrograms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader});
            this.ListViewExcludedPrograms.HideSelection = false;
            this.ListViewExcludedPrograms.MultiSelect = false;
            this.ListViewExcludedPrograms.Name = "ListViewExcludedPrograms";
            this.ListViewExcludedPrograms.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListViewExcludedPrograms.UseCompatibleStateImageBehavior = false;
            this.ListViewExcludedPrograms.View = System.Windows.Forms.View.List;
            this.ListViewExcludedPrograms.SelectedIndexChanged += new System.EventHandler(this.ListViewExcludedPrograms_SelectedIndexChanged);
            // 
            // ColumnHeader
            // 
            resources.ApplyResources(this.ColumnHeader, "ColumnHeader");
            // 
            // ImageLinkAdd
            // 
            this.ImageLinkAdd.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkAdd, "ImageLinkAdd");
            this.ImageLinkAdd.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkAdd.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkAdd.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkAdd.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkAdd.Name = "ImageLinkAdd";
            this.ImageLinkAdd.Click += new System.EventHandler(this.ImageLinkAdd_Click);
            // 
            // ImageLinkRemove
            // 
            this.ImageLinkRemove.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkRemove, "ImageLinkRemove");
            this.ImageLinkRemove.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkRemove.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkRemove.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkRemove.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkRemove.Name = "ImageLinkRemove";
            this.ImageLinkRemove.Click += new System.EventHandler(this.ImageLinkRemove_Click);
            // 
            // ImageLinkModify
            // 
            this.ImageLinkModify.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkModify, "ImageLinkModify");
            this.ImageLinkModify.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkModify.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkModify.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkModify.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkModify.Name = "ImageLinkModify";
            this.ImageLinkModify.Click += new System.EventHandler(this.ImageLinkModify_Click);
            // 
            // ImageLinkBack
            // 
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
            // 
            // PanelDesktopManagementExclusions
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
            this.Controls.Add(this.ImageLinkBack);
            this.Controls.Add(this.ImageLinkModify);
            this.Controls.Add(this.ImageLinkRemove);
            this.Controls.Add(this.ImageLinkAdd);
            this.Controls.Add(this.ListViewExcludedPrograms);
            this.Controls.Add(this.RichTextBoxDescription);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.LabelExcludedPrograms);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelDesktopManagementExclusions";
            this.VisibleChanged += new System.EventHandler(this.PanelDesktopManagementExclusions_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelDesktopManagementExclusions_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
