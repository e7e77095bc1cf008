/*
 * Shows the wizard's closing instructions by making labels visible or hidden according to three
 * flags of the WizardConfiguration given to the constructor. The constructor stores the
 * configuration, InitializeComponent builds the labels and attaches the VisibleChanged handler,
 * and that handler reads the flags each time the page is shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.UI.Properties;
using System;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Final wizard page; shows restart, shutdown or close instructions from the wizard
	/// configuration flags.
	/// </summary>
	internal class PageFinish : UserControl
	{
		/// <summary>
		/// Read only in PageFinish_VisibleChanged; it is null when the parameterless constructor is
		/// used.
		/// </summary>
		WizardConfiguration mWizardConfiguration;
    
    protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}
    
    #region Component Designer generated code
    
    /// <summary>
    /// Label text and layout come from the resource file through ApplyResources; only their
    /// visibility is set in code.
    /// </summary>
    void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(PageFinish));
      this.PanelDescriptions = new System.Windows.Forms.Panel();
      this.LabelClickFinishShutDown = new System.Windows.Forms.Label();
      this.LabelClickFinishReboot = new System.Windows.Forms.Label();
      this.LabelClickFinishClose = new System.Windows.Forms.Label();
      this.LabelSpacer = new System.Windows.Forms.Label();
      this.LabelRebootDescription = new System.Windows.Forms.Label();
      this.LabelShutDownDescription = new System.Windows.Forms.Label();
      this.LabelSwitchToSingle = new System.Windows.Forms.Label();
      this.LabelNoRebootDescription = new System.Windows.Forms.Label();
      this.PanelMatroxImage = new System.Windows.Forms.Panel();
      this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();

      this.PanelDescriptions.SuspendLayout();
      this.PanelMatroxImage.SuspendLayout();
      ((ISupportInitialize)(this.PictureBoxMatrox)).BeginInit();
      this.SuspendLayout();

			//
      // PanelDescriptions
      //
			resources.ApplyResources(this.PanelDescriptions, "PanelDescriptions");
			this.PanelDescriptions.Controls.Add(LabelClickFinishShutDown);
			this.PanelDescriptions.Controls.Add(LabelClickFinishReboot);
			this.PanelDescriptions.Controls.Add(LabelClickFinishClose);
			this.PanelDescriptions.Controls.Add(LabelSpacer);
			this.PanelDescriptions.Controls.Add(LabelRebootDescription);
			this.PanelDescriptions.Controls.Add(LabelShutDownDescription);
			this.PanelDescriptions.Controls.Add(LabelSwitchToSingle);
			this.PanelDescriptions.Controls.Add(LabelNoRebootDescription);
			this.PanelDescriptions.Name = "PanelDescriptions";

			//
      // LabelClickFinishShutDown
      // 
			resources.ApplyResources(this.LabelClickFinishShutDown, "LabelClickFinishShutDown");
      this.LabelClickFinishShutDown.Name = "LabelClickFinishShutDown";

			//
      // LabelClickFinishReboot
      // 
			resources.ApplyResources(this.LabelClickFinishReboot, "LabelClickFinishReboot");
      this.LabelClickFinishReboot.Name = "LabelClickFinishReboot";

			//
      // LabelClickFinishClose
      // 
      resources.ApplyResources(this.LabelClickFinishClose, "LabelClickFinishClose");
      this.LabelClickFinishClose.Name = "LabelClickFinishClose";

			//
      // LabelSpacer
      // 
      resources.ApplyResources(this.LabelSpacer, "LabelSpacer");
      this.LabelSpacer.Name = "LabelSpacer";

			//
      // LabelRebootDescription
      // 
      resources.ApplyResources(this.LabelRebootDescription, "LabelRebootDescription");
      this.LabelRebootDescription.Name = "LabelRebootDescription";

			//
      // LabelShutDownDescription
      // 
      resources.ApplyResources(this.LabelShutDownDescription, "LabelShutDownDescription");
      this.LabelShutDownDescription.Name = "LabelShutDownDescription";

			//
      // LabelSwitchToSingle
      // 
      resources.ApplyResources(this.LabelSwitchToSingle, "LabelSwitchToSingle");
      this.LabelSwitchToSingle.Name = "LabelSwitchToSingle";

			//
      // LabelNoRebootDescription
      // 
      resources.ApplyResources(this.LabelNoRebootDescription, "LabelNoRebootDescription");
      this.LabelNoRebootDescription.Name = "LabelNoRebootDescription";

			//
      // PanelMatroxImage
      // 
			this.PanelMatroxImage.BackColor = Color.FromArgb(0, 51, 153);
			this.PanelMatroxImage.Controls.Add(this.PictureBoxMatrox);
			resources.ApplyResources(this.PanelMatroxImage, "PanelMatroxImage");
      this.PanelMatroxImage.Name = "PanelMatroxImage";
			//
			// PictureBoxMatrox
			// 
			resources.ApplyResources(this.PictureBoxMatrox, "PictureBoxMatrox");
			this.PictureBoxMatrox.Image = global::Matrox.PowerDesk.UI.Properties.Resources.MatroxGraphics;
			this.PictureBoxMatrox.Name = "PictureBoxMatrox";
			this.PictureBoxMatrox.TabStop = false;

			//
			// PageFinish
			// 
      this.BackColor = Color.FromArgb(160, 184, 248);
      this.Controls.Add(this.PanelMatroxImage);
      this.Controls.Add(this.PanelDescriptions);
      resources.ApplyResources(this, "$this");
      this.Name = "PageFinish";

      this.VisibleChanged += new System.EventHandler(this.PageFinish_VisibleChanged);

      this.PanelDescriptions.ResumeLayout(false);
      this.PanelMatroxImage.ResumeLayout(false);
      ((ISupportInitialize)(this.PictureBoxMatrox)).EndInit();
      this.ResumeLayout(false);
    }

		#endregion

    private Container components;

		/// <summary>
		/// Hosts all eight instruction labels, so any mix of the flags shows its labels in one
		/// panel.
		/// </summary>
		private Panel PanelDescriptions;
		private Label LabelNoRebootDescription;
    private Label LabelClickFinishClose;
    private Label LabelClickFinishReboot;
    private Label LabelSpacer;
    private Panel PanelMatroxImage;
    private PictureBox PictureBoxMatrox;
    private Label LabelClickFinishShutDown;
		private Label LabelSwitchToSingle;
		private Label LabelShutDownDescription;
		private Label LabelRebootDescription;


    /// <summary>
    /// Parameterless constructor leaves the configuration null, so showing such an instance throws
    /// in PageFinish_VisibleChanged.
    /// </summary>
    public PageFinish()
      : this(null)
		{
		}

		/// <summary>
		/// The configuration is stored before InitializeComponent attaches the VisibleChanged
		/// handler, so the field is already set when that handler first runs.
		/// </summary>
		public PageFinish(WizardConfiguration wizardConfiguration)
    {
			mWizardConfiguration = wizardConfiguration;
      InitializeComponent();
    }

		/// <summary>
		/// Example: RebootRequired true and ShutdownRequired false show only the reboot pair; with
		/// both flags false, only the close pair shows.
		/// </summary>
		private void PageFinish_VisibleChanged(object sender, System.EventArgs e)
		{
			// Labels are refreshed each time the page becomes visible, so flags changed by earlier
			// wizard pages are picked up; hiding the page changes nothing.
			if (this.Visible)
			{
				// Display reboot message if a reboot is required and no shutdown is required.
        LabelRebootDescription.Visible = LabelClickFinishReboot.Visible = mWizardConfiguration.RebootRequired && !mWizardConfiguration.ShutdownRequired;

				// Display 'close' message if neither a reboot nor a shutdown is required.
        LabelNoRebootDescription.Visible = LabelClickFinishClose.Visible = !mWizardConfiguration.RebootRequired && !mWizardConfiguration.ShutdownRequired;

				// Display Switch-To-Single message if we must switch to single.
				LabelSwitchToSingle.Visible = mWizardConfiguration.SwitchToValidConfigRequired;

        // Shutdown takes precedence: when ShutdownRequired is set, the reboot labels above are
        // hidden even if RebootRequired is also set, so only the shutdown text shows.
        LabelClickFinishShutDown.Visible = LabelShutDownDescription.Visible = mWizardConfiguration.ShutdownRequired;
			}
		}
	}
}
