namespace Matrox.PowerDesk.UI
{
    partial class PanelHelp
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelHelp));
            this.LabelDocumentation = new System.Windows.Forms.Label();
            this.LabelInternetResources = new System.Windows.Forms.Label();
            this.PanelInYourComputer = new System.Windows.Forms.Panel();
            this.ImageLinkTroubleshootingSettings = new SolleNix.ImageLink();
            this.ImageLinkGenerateConfigReport = new SolleNix.ImageLink();
            this.ImageLinkHardwareGuide = new SolleNix.ImageLink();
            this.ImageLinkReadMe = new SolleNix.ImageLink();
            this.ImageLinkPowerDeskGuide = new SolleNix.ImageLink();
            this.PanelOnTheInternet = new System.Windows.Forms.Panel();
            this.ImageLinkDriverDownload = new SolleNix.ImageLink();
            this.ImageLinkCustomerSupportForum = new SolleNix.ImageLink();
            this.ImageLinkFAQ = new SolleNix.ImageLink();
            this.ImageLinkCustomerSupportHome = new SolleNix.ImageLink();
            this.ImageLinkMatroxWebSite = new SolleNix.ImageLink();
            this.ImageLinkBack = new SolleNix.ImageLink();
            this.PanelInYourComputer.SuspendLayout();
            this.PanelOnTheInternet.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelDocumentation
            // 
            resources.ApplyResources(this.LabelDocumentation, "LabelDocumentation");
            this.LabelDocumentation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelDocumentation.Name = "LabelDocumentation";
            // 
            // LabelInternetResources
            // 
            resources.ApplyResources(this.LabelInternetResources, "LabelInternetResources");
            this.LabelInternetResources.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelInternetResources.Name = "LabelInternetResources";
            // 
            // PanelInYourComputer
            // 
            this.PanelInYourComputer.Controls.Add(this.ImageLinkTroubleshootingSettings);
            this.PanelInYourComputer.Controls.Add(this.ImageLinkGenerateConfigReport);
            this.PanelInYourComputer.Controls.Add(this.ImageLinkHardwareGuide);
            this.PanelInYourComputer.Controls.Add(this.ImageLinkReadMe);
            this.PanelInYourComputer.Controls.Add(this.ImageLinkPowerDeskGuide);
            resources.ApplyResources(this.PanelInYourComputer, "PanelInYourComputer");
            this.PanelInYourComputer.Name = "PanelInYourComputer";
            this.PanelInYourComputer.TabStop = true;
            // 
            // ImageLinkTroubleshootingSettings
            // 
            this.ImageLinkTroubleshootingSettings.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkTroubleshootingSettings, "ImageLinkTroubleshootingSettings");
            this.ImageLinkTroubleshootingSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkTroubleshootingSettings.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkTroubleshootingSettings.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkTroubleshootingSettings.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkTroubleshootingSettings.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkTroubleshootingSettings.Name = "ImageLinkTroubleshootingSettings";
            this.ImageLinkTroubleshootingSettings.TabStop = true;
            this.ImageLinkTroubleshootingSettings.Click += new System.EventHandler(this.ImageLinkTroubleshootingSettings_Click);
            // 
            // ImageLinkGenerateConfigReport
            // 
            this.ImageLinkGenerateConfigReport.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkGenerateConfigReport, "ImageLinkGenerateConfigReport");
            this.ImageLinkGenerateConfigReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkGenerateConfigReport.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkGenerateConfigReport.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkGenerateConfigReport.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkGenerateConfigReport.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkGenerateConfigReport.Name = "ImageLinkGenerateConfigReport";
            this.ImageLinkGenerateConfigReport.TabStop = true;
            // 
            // ImageLinkHardwareGuide
            // 
            this.ImageLinkHardwareGuide.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkHardwareGuide, "ImageLinkHardwareGuide");
            this.ImageLinkHardwareGuide.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHardwareGuide.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkHardwareGuide.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkHardwareGuide.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkHardwareGuide.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHardwareGuide.Name = "ImageLinkHardwareGuide";
            this.ImageLinkHardwareGuide.TabStop = true;
            this.ImageLinkHardwareGuide.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkReadMe
            // 
            this.ImageLinkReadMe.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkReadMe, "ImageLinkReadMe");
            this.ImageLinkReadMe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkReadMe.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkReadMe.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkReadMe.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkReadMe.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkReadMe.Name = "ImageLinkReadMe";
            this.ImageLinkReadMe.TabStop = true;
            this.ImageLinkReadMe.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkPowerDeskGuide
            // 
            this.ImageLinkPowerDeskGuide.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkPowerDeskGuide, "ImageLinkPowerDeskGuide");
            this.ImageLinkPowerDeskGuide.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPowerDeskGuide.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkPowerDeskGuide.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkPowerDeskGuide.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkPowerDeskGuide.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPowerDeskGuide.Name = "ImageLinkPowerDeskGuide";
            this.ImageLinkPowerDeskGuide.TabStop = true;
            this.ImageLinkPowerDeskGuide.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // PanelOnTheInternet
            // 
            this.PanelOnTheInternet.Controls.Add(this.ImageLinkDriverDownload);
            this.PanelOnTheInternet.Controls.Add(this.ImageLinkCustomerSupportForum);
            this.PanelOnTheInternet.Controls.Add(this.ImageLinkFAQ);
            this.PanelOnTheInternet.Controls.Add(this.ImageLinkCustomerSupportHome);
            this.PanelOnTheInternet.Controls.Add(this.ImageLinkMatroxWebSite);
            resources.ApplyResources(this.PanelOnTheInternet, "PanelOnTheInternet");
            this.PanelOnTheInternet.Name = "PanelOnTheInternet";
            this.PanelOnTheInternet.TabStop = true;
            // 
            // ImageLinkDriverDownload
            // 
            this.ImageLinkDriverDownload.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDriverDownload, "ImageLinkDriverDownload");
            this.ImageLinkDriverDownload.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDriverDownload.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkDriverDownload.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkDriverDownload.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkDriverDownload.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkDriverDownload.Name = "ImageLinkDriverDownload";
            this.ImageLinkDriverDownload.TabStop = true;
            this.ImageLinkDriverDownload.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkCustomerSupportForum
            // 
            this.ImageLinkCustomerSupportForum.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCustomerSupportForum, "ImageLinkCustomerSupportForum");
            this.ImageLinkCustomerSupportForum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCustomerSupportForum.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkCustomerSupportForum.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCustomerSupportForum.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkCustomerSupportForum.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCustomerSupportForum.Name = "ImageLinkCustomerSupportForum";
            this.ImageLinkCustomerSupportForum.TabStop = true;
            this.ImageLinkCustomerSupportForum.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkFAQ
            // 
            this.ImageLinkFAQ.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkFAQ, "ImageLinkFAQ");
            this.ImageLinkFAQ.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkFAQ.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkFAQ.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkFAQ.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkFAQ.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkFAQ.Name = "ImageLinkFAQ";
            this.ImageLinkFAQ.TabStop = true;
            this.ImageLinkFAQ.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkCustomerSupportHome
            // 
            this.ImageLinkCustomerSupportHome.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCustomerSupportHome, "ImageLinkCustomerSupportHome");
            this.ImageLinkCustomerSupportHome.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCustomerSupportHome.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkCustomerSupportHome.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCustomerSupportHome.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkCustomerSupportHome.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCustomerSupportHome.Name = "ImageLinkCustomerSupportHome";
            this.ImageLinkCustomerSupportHome.TabStop = true;
            this.ImageLinkCustomerSupportHome.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkMatroxWebSite
            // 
            this.ImageLinkMatroxWebSite.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMatroxWebSite, "ImageLinkMatroxWebSite");
            this.ImageLinkMatroxWebSite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMatroxWebSite.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkMatroxWebSite.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMatroxWebSite.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkMatroxWebSite.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMatroxWebSite.Name = "ImageLinkMatroxWebSite";
            this.ImageLinkMatroxWebSite.TabStop = true;
            this.ImageLinkMatroxWebSite.Click += new System.EventHandler(this.ImageLinkPath_Click);
            // 
            // ImageLinkBack
            // 
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.ForeColor = System.Drawing.Color.White;
            this.ImageLinkBack.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = Matrox.PowerDesk.UI.Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.TabStop = true;
            this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
            // 
            // PanelHelp
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.PanelOnTheInternet);
            this.Controls.Add(this.PanelInYourComputer);
            this.Controls.Add(this.ImageLinkBack);
            this.Controls.Add(this.LabelDocumentation);
            this.Controls.Add(this.LabelInternetResources);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelHelp";
            this.VisibleChanged += new System.EventHandler(this.PanelHelp_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelHelp_Load);
            this.PanelInYourComputer.ResumeLayout(false);
            this.PanelOnTheInternet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label LabelDocumentation;
        private System.Windows.Forms.Label LabelInternetResources;
        private SolleNix.ImageLink ImageLinkBack;
        private SolleNix.ImageLink ImageLinkDriverDownload;
        private SolleNix.ImageLink ImageLinkCustomerSupportForum;
        private SolleNix.ImageLink ImageLinkMatroxWebSite;
        private SolleNix.ImageLink ImageLinkHardwareGuide;
        private SolleNix.ImageLink ImageLinkReadMe;
        private SolleNix.ImageLink ImageLinkPowerDeskGuide;
        private System.Windows.Forms.Panel PanelInYourComputer;
        private System.Windows.Forms.Panel PanelOnTheInternet;
        private SolleNix.ImageLink ImageLinkCustomerSupportHome;
        private SolleNix.ImageLink ImageLinkTroubleshootingSettings;
        private SolleNix.ImageLink ImageLinkGenerateConfigReport;
        private SolleNix.ImageLink ImageLinkFAQ;
    }
}
