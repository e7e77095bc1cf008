namespace Matrox.PowerDesk.UI.SetupWizard
{
    partial class PageDisplaySetup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageDisplaySetup));
            this.LabelDescription = new System.Windows.Forms.Label();
            this.PanelDisplaySetupHost = new System.Windows.Forms.Panel();
            this.ImageLinkMerge2x2 = new SolleNix.ImageLink();
            this.ImageLinkMerge4x1 = new SolleNix.ImageLink();
            this.ImageLinkMerge3 = new SolleNix.ImageLink();
            this.ImageLinkMerge2FeaturesOnFourth = new SolleNix.ImageLink();
            this.ImageLinkMerge2FeaturesOnThird = new SolleNix.ImageLink();
            this.ImageLinkMultiDisplaysFeaturesOnFourth = new SolleNix.ImageLink();
            this.ImageLinkMultiDisplaysFeaturesOnThird = new SolleNix.ImageLink();
            this.ImageLinkClone = new SolleNix.ImageLink();
            this.ImageLinkMerge2 = new SolleNix.ImageLink();
            this.ImageLinkMultiDisplays = new SolleNix.ImageLink();
            this.ImageLinkSingleFeatureOnThirdOutput = new SolleNix.ImageLink();
            this.ImageLinkSingle = new SolleNix.ImageLink();
            this.ImageLinkSingleNoFeature = new SolleNix.ImageLink();
            this.PanelDisplaySetupHost.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // PanelDisplaySetupHost
            // 
            resources.ApplyResources(this.PanelDisplaySetupHost, "PanelDisplaySetupHost");
            this.PanelDisplaySetupHost.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2x2);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge4x1);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge3);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2FeaturesOnFourth);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2FeaturesOnThird);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMultiDisplaysFeaturesOnFourth);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMultiDisplaysFeaturesOnThird);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkClone);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMultiDisplays);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkSingleFeatureOnThirdOutput);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkSingle);
            this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkSingleNoFeature);
            this.PanelDisplaySetupHost.Name = "PanelDisplaySetupHost";
            this.PanelDisplaySetupHost.TabStop = true;
            // 
            // ImageLinkMerge2x2
            // 
            this.ImageLinkMerge2x2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMerge2x2, "ImageLinkMerge2x2");
            this.ImageLinkMerge2x2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2x2.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2x2_stretched_no_features_icon;
            this.ImageLinkMerge2x2.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2x2.Name = "ImageLinkMerge2x2";
            this.ImageLinkMerge2x2.TabStop = true;
            this.ImageLinkMerge2x2.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMerge4x1
            // 
            this.ImageLinkMerge4x1.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMerge4x1, "ImageLinkMerge4x1");
            this.ImageLinkMerge4x1.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge4x1.Image = global::Matrox.PowerDesk.UI.Properties.Resources._4x1_stretched_no_features_icon;
            this.ImageLinkMerge4x1.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge4x1.Name = "ImageLinkMerge4x1";
            this.ImageLinkMerge4x1.TabStop = true;
            this.ImageLinkMerge4x1.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMerge3
            // 
            this.ImageLinkMerge3.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMerge3, "ImageLinkMerge3");
            this.ImageLinkMerge3.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge3.Image = global::Matrox.PowerDesk.UI.Properties.Resources._3_stretched_icon;
            this.ImageLinkMerge3.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge3.Name = "ImageLinkMerge3";
            this.ImageLinkMerge3.TabStop = true;
            this.ImageLinkMerge3.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMerge2FeaturesOnFourth
            // 
            this.ImageLinkMerge2FeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMerge2FeaturesOnFourth, "ImageLinkMerge2FeaturesOnFourth");
            this.ImageLinkMerge2FeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2FeaturesOnFourth.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_stretched_HDTV_icon;
            this.ImageLinkMerge2FeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2FeaturesOnFourth.Name = "ImageLinkMerge2FeaturesOnFourth";
            this.ImageLinkMerge2FeaturesOnFourth.TabStop = true;
            this.ImageLinkMerge2FeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMerge2FeaturesOnThird
            // 
            this.ImageLinkMerge2FeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMerge2FeaturesOnThird, "ImageLinkMerge2FeaturesOnThird");
            this.ImageLinkMerge2FeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2FeaturesOnThird.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_stretched_icon;
            this.ImageLinkMerge2FeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2FeaturesOnThird.Name = "ImageLinkMerge2FeaturesOnThird";
            this.ImageLinkMerge2FeaturesOnThird.TabStop = true;
            this.ImageLinkMerge2FeaturesOnThird.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMultiDisplaysFeaturesOnFourth
            // 
            this.ImageLinkMultiDisplaysFeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMultiDisplaysFeaturesOnFourth, "ImageLinkMultiDisplaysFeaturesOnFourth");
            this.ImageLinkMultiDisplaysFeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_independent_HDTV_icon;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Name = "ImageLinkMultiDisplaysFeaturesOnFourth";
            this.ImageLinkMultiDisplaysFeaturesOnFourth.TabStop = true;
            this.ImageLinkMultiDisplaysFeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMultiDisplaysFeaturesOnThird
            // 
            this.ImageLinkMultiDisplaysFeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMultiDisplaysFeaturesOnThird, "ImageLinkMultiDisplaysFeaturesOnThird");
            this.ImageLinkMultiDisplaysFeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_1_independent_icon;
            this.ImageLinkMultiDisplaysFeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Name = "ImageLinkMultiDisplaysFeaturesOnThird";
            this.ImageLinkMultiDisplaysFeaturesOnThird.TabStop = true;
            this.ImageLinkMultiDisplaysFeaturesOnThird.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkClone
            // 
            this.ImageLinkClone.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkClone, "ImageLinkClone");
            this.ImageLinkClone.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkClone.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_1_clone_icon;
            this.ImageLinkClone.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkClone.Name = "ImageLinkClone";
            this.ImageLinkClone.TabStop = true;
            this.ImageLinkClone.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMerge2
            // 
            this.ImageLinkMerge2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMerge2, "ImageLinkMerge2");
            this.ImageLinkMerge2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMerge2.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_stretched_icon;
            this.ImageLinkMerge2.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMerge2.Name = "ImageLinkMerge2";
            this.ImageLinkMerge2.TabStop = true;
            this.ImageLinkMerge2.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkMultiDisplays
            // 
            this.ImageLinkMultiDisplays.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkMultiDisplays, "ImageLinkMultiDisplays");
            this.ImageLinkMultiDisplays.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkMultiDisplays.Image = global::Matrox.PowerDesk.UI.Properties.Resources._2_independent_icon;
            this.ImageLinkMultiDisplays.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkMultiDisplays.Name = "ImageLinkMultiDisplays";
            this.ImageLinkMultiDisplays.TabStop = true;
            this.ImageLinkMultiDisplays.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkSingleFeatureOnThirdOutput
            // 
            this.ImageLinkSingleFeatureOnThirdOutput.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkSingleFeatureOnThirdOutput, "ImageLinkSingleFeatureOnThirdOutput");
            this.ImageLinkSingleFeatureOnThirdOutput.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSingleFeatureOnThirdOutput.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_1_HDTV_icon;
            this.ImageLinkSingleFeatureOnThirdOutput.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingleFeatureOnThirdOutput.Name = "ImageLinkSingleFeatureOnThirdOutput";
            this.ImageLinkSingleFeatureOnThirdOutput.TabStop = true;
            this.ImageLinkSingleFeatureOnThirdOutput.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkSingle
            // 
            this.ImageLinkSingle.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkSingle, "ImageLinkSingle");
            this.ImageLinkSingle.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSingle.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_1_icon;
            this.ImageLinkSingle.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingle.Name = "ImageLinkSingle";
            this.ImageLinkSingle.TabStop = true;
            this.ImageLinkSingle.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // ImageLinkSingleNoFeature
            // 
            this.ImageLinkSingleNoFeature.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkSingleNoFeature, "ImageLinkSingleNoFeature");
            this.ImageLinkSingleNoFeature.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkSingleNoFeature.Image = global::Matrox.PowerDesk.UI.Properties.Resources._1_icon;
            this.ImageLinkSingleNoFeature.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkSingleNoFeature.Name = "ImageLinkSingleNoFeature";
            this.ImageLinkSingleNoFeature.TabStop = true;
            this.ImageLinkSingleNoFeature.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
            // 
            // PageDisplaySetup
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.PanelDisplaySetupHost);
            this.Controls.Add(this.LabelDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "PageDisplaySetup";
            this.VisibleChanged += new System.EventHandler(this.PageDisplaySetup_VisibleChanged);
            this.PanelDisplaySetupHost.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label LabelDescription;
        private SolleNix.ImageLink ImageLinkMerge3;
        private SolleNix.ImageLink ImageLinkMerge2FeaturesOnThird;
        private SolleNix.ImageLink ImageLinkMultiDisplaysFeaturesOnThird;
        private SolleNix.ImageLink ImageLinkClone;
        private SolleNix.ImageLink ImageLinkMerge2;
        private SolleNix.ImageLink ImageLinkMultiDisplays;
        private SolleNix.ImageLink ImageLinkSingle;
        private SolleNix.ImageLink ImageLinkSingleNoFeature;
        private System.Windows.Forms.Panel PanelDisplaySetupHost;
        private SolleNix.ImageLink ImageLinkMerge2x2;
        private SolleNix.ImageLink ImageLinkMerge4x1;
        private SolleNix.ImageLink ImageLinkSingleFeatureOnThirdOutput;
        private SolleNix.ImageLink ImageLinkMultiDisplaysFeaturesOnFourth;
        private SolleNix.ImageLink ImageLinkMerge2FeaturesOnFourth;

    }
}
