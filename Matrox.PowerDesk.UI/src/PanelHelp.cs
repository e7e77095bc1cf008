/*
 * Provides the help page of the control panel. On load it registers a description string for every
 * link with the form's ControlDescriptionManager and tags each documentation or web link with a
 * help topic value. Whenever the page becomes visible, or its adapter changes while it is visible,
 * a new HelpTopicLauncher is built for the current adapter, and every tagged link inside the two
 * child panels is shown or hidden by whether the launcher accepts its topic. A click on a tagged
 * link hands that tag to the launcher, while the back and troubleshooting links ask the top-level
 * FormControlPanel to switch sub panels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;

using Matrox.PowerDesk.UI.Properties;

using SolleNix;
namespace Matrox.PowerDesk.UI
{
    //The help panel
    internal partial class PanelHelp : UserControl, IPageDeviceSpecific
    {
        /// <summary>
        /// Filled on the first read of DefaultImage and reused afterwards.
        /// </summary>
        private Image mDefaultImage = null;
        /// <summary>
        /// Set only through InitialDevice. Validate, the visibility handler and
        /// UpdateItemsVisibility all dereference it, so it must be assigned before the page is
        /// shown or validated.
        /// </summary>
        private IPowerDeskCompatibleAdapter mAdapter;
        /// <summary>
        /// Rebuilt for the current adapter each time the page becomes visible, or when the adapter
        /// changes while it is visible. Both the link visibility and the link clicks go through it.
        /// </summary>
        private HelpTopicLauncher mHelpTopicLauncher;

        /// <summary>
        /// Taken from the top-level form in PanelHelp_Load and used there to register each link's
        /// description.
        /// </summary>
        private ControlDescriptionManager mDescManager;

        public PanelHelp()
        {
            InitializeComponent();
        }
        #region IPowerDeskPage Members

        string IPowerDeskPage.TitleText
        {
            get { return StaticManagers.StringManager.GetString("PanelTitle.Help"); ; }
        }

        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                if (mDefaultImage == null)
                {
                    mDefaultImage = Resources.Documentation;
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelHelp.Description.Default");
            }
        }

        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }

        #endregion

        #region IPageDeviceSpecific Members

        IDevice IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mAdapter;
            }
            set
            {
                // A value that is not an IAdapter becomes null here. Any value that fails the
                // compatibility check throws before mAdapter is touched, so the previous adapter
                // stays in place.
                IAdapter adapter = value as IAdapter;
                if (PowerDeskCompatibleAdapter.IsCompatible(adapter) == false)
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

                // The previous wrapper is kept only for the Equals test below. Assigning an
                // adapter equal to the current one therefore does not rebuild the launcher or the
                // link visibility.
                IAdapter oldAdapter = mAdapter;
                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);

                bool changed = false;
                if (mAdapter.Equals(oldAdapter) == false)
                {
                    changed = true;
                }
                
                // While the page is hidden the rebuild is skipped, because
                // PanelHelp_VisibleChanged does the same work once the page becomes visible.
                if (changed && this.Visible)
                {
                    mHelpTopicLauncher = new HelpTopicLauncher(mAdapter);
                    UpdateItemsVisibility();
                }
            }
        }

        void IPageDeviceSpecific.Refresh()
        {
            //Nothing to do here
        }

        /// <summary>
        /// Builds a header from the page title, then appends one line for each failed check. For
        /// example, an invalid adapter gives the formatted header, then "\r\n", then the
        /// DeviceInvalid text, and the method returns false. The panel check runs only for a valid
        /// adapter, so the two extra lines never both appear.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool result = true;
            bool validDevice = true;
            bool validPanel = true;
            details = "";
            if (!mAdapter.Valid)
            {
                result = validDevice = false;
            }
            if (mAdapter.Valid && (PanelShouldBeDisplayed(mAdapter) == false))
            {
                result = validPanel = false;
            }
            if (result == false)
            {
                string message = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details = string.Format(message, ((IPowerDeskPage)(this)).TitleText);
            }
            if (!validDevice)
            {
                details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }
            if (!validPanel)
            {
                details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
            }
            return result;
        }
        #endregion

        /// <summary>
        /// The adapter is not examined; every call returns true.
        /// </summary>
        public static bool PanelShouldBeDisplayed(IAdapter adapter)
        {
            // always return true
            return true;
        }

        //--------------------------------------------------------------------------
        //Do an initilization the first time that the panel is created
        //--------------------------------------------------------------------------
        private void PanelHelp_Load(object sender, EventArgs e)
        {
            // The cast requires the page to be hosted in a FormControlPanel.
            FormControlPanel form = ((FormControlPanel)this.TopLevelControl);
            this.mDescManager = form.ControlDescriptionManager;

            string troubleshootingSetttingsRes = StaticManagers.StringManager.GetString("PanelHelp.Description.TroubleshootingSettings");
            string generateConfigReportRes = StaticManagers.StringManager.GetString("PanelHelp.Description.GenerateConfigReport");
            string fAQRes = StaticManagers.StringManager.GetString("PanelHelp.Description.FAQ");
            string driverDownloadRes = StaticManagers.StringManager.GetString("PanelHelp.Description.DriverDownload");
            string customerSupportForumRes = StaticManagers.StringManager.GetString("PanelHelp.Description.CustomerSupportForum");
            string customerSupportHomeRes = StaticManagers.StringManager.GetString("PanelHelp.Description.CustomerSupportHome");
            string matroxWebSiteRes = StaticManagers.StringManager.GetString("PanelHelp.Description.MatroxWebSite");
            string hardwareGuideRes = StaticManagers.StringManager.GetString("PanelHelp.Description.HardwareGuide");
            string readmeRes = StaticManagers.StringManager.GetString("PanelHelp.Description.Readme");
            string powerDeskGuideRes = StaticManagers.StringManager.GetString("PanelHelp.Description.PowerDeskGuide");
            string backRes = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            //------------------------------------------------------------------------------------
            // Attach the manager to the form
            //------------------------------------------------------------------------------------
            mDescManager.AddControl(ImageLinkTroubleshootingSettings, troubleshootingSetttingsRes);
            mDescManager.AddControl(ImageLinkGenerateConfigReport, generateConfigReportRes);
            mDescManager.AddControl(ImageLinkFAQ, fAQRes);
            mDescManager.AddControl(ImageLinkDriverDownload, driverDownloadRes);
            mDescManager.AddControl(ImageLinkCustomerSupportHome, customerSupportHomeRes);
            mDescManager.AddControl(ImageLinkCustomerSupportForum, customerSupportForumRes);
            mDescManager.AddControl(ImageLinkMatroxWebSite, matroxWebSiteRes);
            mDescManager.AddControl(ImageLinkHardwareGuide, hardwareGuideRes);
            mDescManager.AddControl(ImageLinkReadMe, readmeRes);
            mDescManager.AddControl(ImageLinkPowerDeskGuide, powerDeskGuideRes);
            mDescManager.AddControl(ImageLinkBack, backRes);

            // Tags are assigned after the descriptions are registered. UpdateItemsVisibility only
            // touches links that carry a tag, so untagged links are left as they are.
            InitItemIDs();
        }

        private void PanelHelp_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // A fresh launcher is built before visibility is updated, because
                // UpdateItemsVisibility asks this launcher about each link's topic.
                mHelpTopicLauncher = new HelpTopicLauncher(mAdapter);
                UpdateItemsVisibility();
            }
        }

        private void ClosePanel()
        {
            //close the panel;
            FormControlPanel form = ((FormControlPanel)this.TopLevelControl);
            // Returns to the sub panel that the form shows before this one.
            form.ShowPreviousSubPanel();
        }

         /// <summary>
         /// Each tag is the key the launcher receives in both IsValid and Open. Web links get
         /// URLHelpTopic values and document links get FileHelpTopic values. The troubleshooting,
         /// config report and back links get no tag.
         /// </summary>
         private void InitItemIDs()
        {
            ImageLinkCustomerSupportForum.Tag = URLHelpTopic.CustomerSupportForum;
            ImageLinkCustomerSupportHome.Tag = URLHelpTopic.CustomerSupportHome;
            ImageLinkDriverDownload.Tag = URLHelpTopic.DriverDownload;
            ImageLinkFAQ.Tag = URLHelpTopic.FAQ;
            ImageLinkMatroxWebSite.Tag = URLHelpTopic.MatroxWebSite;
            ImageLinkHardwareGuide.Tag = FileHelpTopic.HardwareGuide;
            ImageLinkPowerDeskGuide.Tag = FileHelpTopic.PowerDeskGuide;
            ImageLinkReadMe.Tag = FileHelpTopic.ReadMe;
         }

        // ---------------------------------------------------------------------------
        // Update visibility of items depending on the currently selected device and HelpTopics found
        // ---------------------------------------------------------------------------
        private void UpdateItemsVisibility()
        {
            // Every UI style reaches the default branch, so the troubleshooting link is shown for
            // any adapter.
            UIStyle uiStyleToUse = mAdapter.UIStyle;

            switch (uiStyleToUse)
            {
                default:
                    ImageLinkTroubleshootingSettings.Visible = true;
                    break;
            }
          
            // Only ImageLinks that sit one level inside a Panel child are examined. The back link
            // and the labels are placed directly on the page, so they are never changed here.
            foreach (Control control in this.Controls)
            {
                if (control is Panel)
                {
                    foreach (Control subControl in ((Panel)control).Controls)
                    {
                        if (subControl is ImageLink && subControl.Tag != null)
                        {
                            // The launcher's answer sets the link's visibility. For example, if it
                            // rejects FileHelpTopic.ReadMe, the ReadMe link is hidden until a
                            // later update accepts it.
                            subControl.Visible = mHelpTopicLauncher.IsValid(subControl.Tag);
                        }
                    }
                }
            }
        }

        // ---------------------------------------------------------------------------
        // Open the appropriate help topic
        // ---------------------------------------------------------------------------
        private void ImageLinkPath_Click(object sender, EventArgs e)
        {
            // One handler serves every tagged link, and the sender's Tag selects the topic to
            // open. A sender without a tag does nothing.
            if (sender is ImageLink)
            {
                ImageLink imageLink = (ImageLink)sender;
                Object itemID = imageLink.Tag;
                if (itemID != null)
                {
                    mHelpTopicLauncher.Open(itemID);
                }
            }
        }

        // ---------------------------------------------------------------------------
        // Go back to the previous panel.
        // ---------------------------------------------------------------------------
        private void ImageLinkBack_Click(object sender, EventArgs e)
        {            
            // Leaves this page through the form's sub panel history and does not reset any of the
            // page's own state.
            ClosePanel();
        }

        // ---------------------------------------------------------------------------
        // Show the sub panel with the troubleshooting items
        // ---------------------------------------------------------------------------
        private void ImageLinkTroubleshootingSettings_Click(object sender, EventArgs e)
        {
            // Asks the host form, by type, to show the troubleshooting sub panel in place of this
            // page.
            FormControlPanel form = ((FormControlPanel)this.TopLevelControl);
            form.ShowSubPanel(typeof(PanelTroubleshooting));
        }
    }
}
