/*
 * User control for the wizard's last page. The designer code loads every layout and text property
 * from resources. One handler then chooses which labels show. When the page becomes visible, it
 * reads RebootRequired from the configuration passed to the constructor. If the flag is set, it
 * shows the reboot description and reboot prompt; otherwise it shows the close prompt. Reading the
 * flag at visibility time, not at construction, means changes made by earlier steps are reflected
 * when the page appears.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Last page of the Setup Wizard - it should tell the user that he can now click Finish to apply his settings.
    /// </summary>
    class PageFinish : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the handler then treats a reboot as not
        /// required.
        /// </summary>
        private WizardConfiguration mWizardConfiguration;

        /// <summary>
        /// Contains the four labels the handler toggles plus LabelSpacer, whose visibility comes
        /// only from resources.
        /// </summary>
        private System.Windows.Forms.Panel PanelDescriptions;
        private System.Windows.Forms.Label LabelNoRebootDescription;
        /// <summary>
        /// Shown only when RebootRequired is true; until the page is first shown, its visibility is
        /// whatever the resources give.
        /// </summary>
        private System.Windows.Forms.Label LabelRebootDescription;
        private System.Windows.Forms.Label LabelClickFinishClose;
        private System.Windows.Forms.Label LabelClickFinishReboot;
        private System.Windows.Forms.Label LabelSpacer;
        /// <summary>
        /// Holds PictureBoxMatrox; its back colour is set in code while its other properties come
        /// from resources.
        /// </summary>
        private System.Windows.Forms.Panel PanelMatroxImage;
        private System.Windows.Forms.PictureBox PictureBoxMatrox;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Chains to the main constructor with no configuration.
        /// </summary>
        public PageFinish()
            : this(null)
        {
        }
        /// <summary>
        /// Only stores the configuration; nothing is read from it until the page becomes visible,
        /// so it may be null or filled in later.
        /// </summary>
        public PageFinish(WizardConfiguration wizardConfiguration)
        {
            // Read later by the VisibleChanged handler that InitializeComponent attaches.
            mWizardConfiguration = wizardConfiguration;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // False when called from a finalizer, in which case only base cleanup runs.
            if (disposing)
            {
                // InitializeComponent never assigns components, so this branch finds null. The
                // child controls are disposed through base.Dispose instead.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Releases the child controls held in Controls, including the panels and their labels.
            base.Dispose(disposing);
        }


        #region Désigner Windows Form

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PageFinish));
            this.PanelDescriptions = new System.Windows.Forms.Panel();
            this.LabelClickFinishReboot = new System.Windows.Forms.Label();
            this.LabelClickFinishClose = new System.Windows.Forms.Label();
            this.LabelSpacer = new System.Windows.Forms.Label();
            this.LabelRebootDescription = new System.Windows.Forms.Label();
            this.LabelNoRebootDescription = new System.Windows.Forms.Label();
            this.PanelMatroxImage = new System.Windows.Forms.Panel();
            this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();
            this.PanelDescriptions.SuspendLayout();
            this.PanelMatroxImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelDescriptions
            // 
            this.PanelDescriptions.AccessibleDescription = ((string)(resources.GetObject("PanelDescriptions.AccessibleDescription")));
            this.PanelDescriptions.AccessibleName = ((string)(resources.GetObject("PanelDescriptions.AccessibleName")));
            this.PanelDescriptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDescriptions.Anchor")));
            this.PanelDescriptions.AutoScroll = ((bool)(resources.GetObject("PanelDescriptions.AutoScroll")));
            this.PanelDescriptions.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDescriptions.AutoScrollMargin")));
            this.PanelDescriptions.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDescriptions.AutoScrollMinSize")));
            this.PanelDescriptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDescriptions.BackgroundImage")));
            this.PanelDescriptions.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.LabelClickFinishReboot,
            this.LabelClickFinishClose,
            this.LabelSpacer,
            this.LabelRebootDescription,
            this.LabelNoRebootDescription});
            this.PanelDescriptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDescriptions.Dock")));
            this.PanelDescriptions.Enabled = ((bool)(resources.GetObject("PanelDescriptions.Enabled")));
            this.PanelDescriptions.Font = ((System.Drawing.Font)(resources.GetObject("PanelDescriptions.Font")));
            this.PanelDescriptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDescriptions.ImeMode")));
            this.PanelDescriptions.Location = ((System.Drawing.Point)(resources.GetObject("PanelDescriptions.Location")));
            this.PanelDescriptions.Name = "PanelDescriptions";
            this.PanelDescriptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDescriptions.RightToLeft")));
            this.PanelDescriptions.Size = ((System.Drawing.Size)(resources.GetObject("PanelDescriptions.Size")));
            this.PanelDescriptions.TabIndex = ((int)(resources.GetObject("PanelDescriptions.TabIndex")));
            this.PanelDescriptions.Text = resources.GetString("PanelDescriptions.Text");
            this.PanelDescriptions.Visible = ((bool)(resources.GetObject("PanelDescriptions.Visible")));
            // 
            // LabelClickFinishReboot
            // 
            this.LabelClickFinishReboot.AccessibleDescription = ((string)(resources.GetObject("LabelClickFinishReboot.AccessibleDescription")));
            this.LabelClickFinishReboot.AccessibleName = ((string)(resources.GetObject("LabelClickFinishReboot.AccessibleName")));
            this.LabelClickFinishReboot.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelClickFinishReboot.Anchor")));
            this.LabelClickFinishReboot.AutoSize = ((bool)(resources.GetObject("LabelClickFinishReboot.AutoSize")));
            this.LabelClickFinishReboot.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelClickFinishReboot.Dock")));
            this.LabelClickFinishReboot.Enabled = ((bool)(resources.GetObject("LabelClickFinishReboot.Enabled")));
            this.LabelClickFinishReboot.Font = ((System.Drawing.Font)(resources.GetObject("LabelClickFinishReboot.Font")));
            this.LabelClickFinishReboot.Image = ((System.Drawing.Image)(resources.GetObject("LabelClickFinishReboot.Image")));
            this.LabelClickFinishReboot.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelClickFinishReboot.ImageAlign")));
            this.LabelClickFinishReboot.ImageIndex = ((int)(resources.GetObject("LabelClickFinishReboot.ImageIndex")));
            this.LabelClickFinishReboot.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelClickFinishReboot.ImeMode")));
            this.LabelClickFinishReboot.Location = ((System.Drawing.Point)(resources.GetObject("LabelClickFinishReboot.Location")));
            this.LabelClickFinishReboot.Name = "LabelClickFinishReboot";
            this.LabelClickFinishReboot.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelClickFinishReboot.RightToLeft")));
            this.LabelClickFinishReboot.Size = ((System.Drawing.Size)(resources.GetObject("LabelClickFinishReboot.Size")));
            this.LabelClickFinishReboot.TabIndex = ((int)(resources.GetObject("LabelClickFinishReboot.TabIndex")));
            this.LabelClickFinishReboot.Text = resources.GetString("LabelClickFinishReboot.Text");
            this.LabelClickFinishReboot.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelClickFinishReboot.TextAlign")));
            this.LabelClickFinishReboot.Visible = ((bool)(resources.GetObject("LabelClickFinishReboot.Visible")));
            // 
            // LabelClickFinishClose
            // 
            this.LabelClickFinishClose.AccessibleDescription = ((string)(resources.GetObject("LabelClickFinishClose.AccessibleDescription")));
            this.LabelClickFinishClose.AccessibleName = ((string)(resources.GetObject("LabelClickFinishClose.AccessibleName")));
            this.LabelClickFinishClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelClickFinishClose.Anchor")));
            this.LabelClickFinishClose.AutoSize = ((bool)(resources.GetObject("LabelClickFinishClose.AutoSize")));
            this.LabelClickFinishClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelClickFinishClose.Dock")));
            this.LabelClickFinishClose.Enabled = ((bool)(resources.GetObject("LabelClickFinishClose.Enabled")));
            this.LabelClickFinishClose.Font = ((System.Drawing.Font)(resources.GetObject("LabelClickFinishClose.Font")));
            this.LabelClickFinishClose.Image = ((System.Drawing.Image)(resources.GetObject("LabelClickFinishClose.Image")));
            this.LabelClickFinishClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelClickFinishClose.ImageAlign")));
            this.LabelClickFinishClose.ImageIndex = ((int)(resources.GetObject("LabelClickFinishClose.ImageIndex")));
            this.LabelClickFinishClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelClickFinishClose.ImeMode")));
            this.LabelClickFinishClose.Location = ((System.Drawing.Point)(resources.GetObject("LabelClickFinishClose.Location")));
            this.LabelClickFinishClose.Name = "LabelClickFinishClose";
            this.LabelClickFinishClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelClickFinishClose.RightToLeft")));
            this.LabelClickFinishClose.Size = ((System.Drawing.Size)(resources.GetObject("LabelClickFinishClose.Size")));
            this.LabelClickFinishClose.TabIndex = ((int)(resources.GetObject("LabelClickFinishClose.TabIndex")));
            this.LabelClickFinishClose.Text = resources.GetString("LabelClickFinishClose.Text");
            this.LabelClickFinishClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelClickFinishClose.TextAlign")));
            this.LabelClickFinishClose.Visible = ((bool)(resources.GetObject("LabelClickFinishClose.Visible")));
            // 
            // LabelSpacer
            // 
            this.LabelSpacer.AccessibleDescription = ((string)(resources.GetObject("LabelSpacer.AccessibleDescription")));
            this.LabelSpacer.AccessibleName = ((string)(resources.GetObject("LabelSpacer.AccessibleName")));
            this.LabelSpacer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSpacer.Anchor")));
            this.LabelSpacer.AutoSize = ((bool)(resources.GetObject("LabelSpacer.AutoSize")));
            this.LabelSpacer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSpacer.Dock")));
            this.LabelSpacer.Enabled = ((bool)(resources.GetObject("LabelSpacer.Enabled")));
            this.LabelSpacer.Font = ((System.Drawing.Font)(resources.GetObject("LabelSpacer.Font")));
            this.LabelSpacer.Image = ((System.Drawing.Image)(resources.GetObject("LabelSpacer.Image")));
            this.LabelSpacer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSpacer.ImageAlign")));
            this.LabelSpacer.ImageIndex = ((int)(resources.GetObject("LabelSpacer.ImageIndex")));
            this.LabelSpacer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSpacer.ImeMode")));
            this.LabelSpacer.Location = ((System.Drawing.Point)(resources.GetObject("LabelSpacer.Location")));
            this.LabelSpacer.Name = "LabelSpacer";
            this.LabelSpacer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSpacer.RightToLeft")));
            this.LabelSpacer.Size = ((System.Drawing.Size)(resources.GetObject("LabelSpacer.Size")));
            this.LabelSpacer.TabIndex = ((int)(resources.GetObject("LabelSpacer.TabIndex")));
            this.LabelSpacer.Text = resources.GetString("LabelSpacer.Text");
            this.LabelSpacer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSpacer.TextAlign")));
            this.LabelSpacer.Visible = ((bool)(resources.GetObject("LabelSpacer.Visible")));
            // 
            // LabelRebootDescription
            // 
            this.LabelRebootDescription.AccessibleDescription = ((string)(resources.GetObject("LabelRebootDescription.AccessibleDescription")));
            this.LabelRebootDescription.AccessibleName = ((string)(resources.GetObject("LabelRebootDescription.AccessibleName")));
            this.LabelRebootDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelRebootDescription.Anchor")));
            this.LabelRebootDescription.AutoSize = ((bool)(resources.GetObject("LabelRebootDescription.AutoSize")));
            this.LabelRebootDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelRebootDescription.Dock")));
            this.LabelRebootDescription.Enabled = ((bool)(resources.GetObject("LabelRebootDescription.Enabled")));
            this.LabelRebootDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelRebootDescription.Font")));
            this.LabelRebootDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelRebootDescription.Image")));
            this.LabelRebootDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelRebootDescription.ImageAlign")));
            this.LabelRebootDescription.ImageIndex = ((int)(resources.GetObject("LabelRebootDescription.ImageIndex")));
            this.LabelRebootDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelRebootDescription.ImeMode")));
            this.LabelRebootDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelRebootDescription.Location")));
            this.LabelRebootDescription.Name = "LabelRebootDescription";
            this.LabelRebootDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelRebootDescription.RightToLeft")));
            this.LabelRebootDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelRebootDescription.Size")));
            this.LabelRebootDescription.TabIndex = ((int)(resources.GetObject("LabelRebootDescription.TabIndex")));
            this.LabelRebootDescription.Text = resources.GetString("LabelRebootDescription.Text");
            this.LabelRebootDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelRebootDescription.TextAlign")));
            this.LabelRebootDescription.Visible = ((bool)(resources.GetObject("LabelRebootDescription.Visible")));
            // 
            // LabelNoRebootDescription
            // 
            this.LabelNoRebootDescription.AccessibleDescription = ((string)(resources.GetObject("LabelNoRebootDescription.AccessibleDescription")));
            this.LabelNoRebootDescription.AccessibleName = ((string)(resources.GetObject("LabelNoRebootDescription.AccessibleName")));
            this.LabelNoRebootDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelNoRebootDescription.Anchor")));
            this.LabelNoRebootDescription.AutoSize = ((bool)(resources.GetObject("LabelNoRebootDescription.AutoSize")));
            this.LabelNoRebootDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelNoRebootDescription.Dock")));
            this.LabelNoRebootDescription.Enabled = ((bool)(resources.GetObject("LabelNoRebootDescription.Enabled")));
            this.LabelNoRebootDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelNoRebootDescription.Font")));
            this.LabelNoRebootDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelNoRebootDescription.Image")));
            this.LabelNoRebootDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelNoRebootDescription.ImageAlign")));
            this.LabelNoRebootDescription.ImageIndex = ((int)(resources.GetObject("LabelNoRebootDescription.ImageIndex")));
            this.LabelNoRebootDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelNoRebootDescription.ImeMode")));
            this.LabelNoRebootDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelNoRebootDescription.Location")));
            this.LabelNoRebootDescription.Name = "LabelNoRebootDescription";
            this.LabelNoRebootDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelNoRebootDescription.RightToLeft")));
            this.LabelNoRebootDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelNoRebootDescription.Size")));
            this.LabelNoRebootDescription.TabIndex = ((int)(resources.GetObject("LabelNoRebootDescription.TabIndex")));
            this.LabelNoRebootDescription.Text = resources.GetString("LabelNoRebootDescription.Text");
            this.LabelNoRebootDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelNoRebootDescription.TextAlign")));
            this.LabelNoRebootDescription.Visible = ((bool)(resources.GetObject("LabelNoRebootDescription.Visible")));
            // 
            // PanelMatroxImage
            // 
            this.PanelMatroxImage.AccessibleDescription = ((string)(resources.GetObject("PanelMatroxImage.AccessibleDescription")));
            this.PanelMatroxImage.AccessibleName = ((string)(resources.GetObject("PanelMatroxImage.AccessibleName")));
            this.PanelMatroxImage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMatroxImage.Anchor")));
            this.PanelMatroxImage.AutoScroll = ((bool)(resources.GetObject("PanelMatroxImage.AutoScroll")));
            this.PanelMatroxImage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.AutoScrollMargin")));
            this.PanelMatroxImage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.AutoScrollMinSize")));
            this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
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
            this.PictureBoxMatrox.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxMatrox.Image")));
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
            // PageFinish
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PanelMatroxImage,
            this.PanelDescriptions});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PageFinish";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PageFinish_VisibleChanged);
            this.PanelDescriptions.ResumeLayout(false);
            this.PanelMatroxImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Shows the reboot or close messages according to the configuration when the page becomes visible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageFinish_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the page is hidden; nothing is changed then.
            if (Visible)
            {
                // A missing configuration counts as no reboot.
                bool rebootRequired = mWizardConfiguration != null && mWizardConfiguration.RebootRequired;

                // The reboot pair and the close pair are exact complements, so one description and
                // one prompt show. RebootRequired true shows the reboot description and reboot
                // prompt, while false or a null configuration shows the no-reboot description and
                // close prompt.
                LabelRebootDescription.Visible = rebootRequired;
                LabelClickFinishReboot.Visible = rebootRequired;
                // Both sides are set on each showing because the page can be shown again after the
                // flag changes and must hide the labels left visible by the previous showing.
                LabelNoRebootDescription.Visible = !rebootRequired;
                LabelClickFinishClose.Visible = !rebootRequired;
            }
        }

        #endregion
    }
}
