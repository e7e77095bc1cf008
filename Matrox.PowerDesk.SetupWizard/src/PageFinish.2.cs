/*
 * Serves as the wizard's last page, with control texts and layout applied from resources by
 * ComponentResourceManager. When the page becomes visible, the VisibleChanged handler reads the
 * RebootRequired, ShutdownRequired and SwitchToValidConfigRequired flags of the stored
 * configuration. It then shows the matching description and Finish prompt labels. The
 * configuration has to be present before the page is first shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Matrox.ResourceManagement;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// Summary description for PageFinish.
	/// </summary>
	internal class PageFinish : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Assigned only in the constructor and read only by the visibility handler.
		/// </summary>
		private WizardConfiguration mWizardConfiguration;

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Hosts all eight labels; LabelSpacer's visibility is never set in code, so it keeps the
		/// value from resources.
		/// </summary>
		private System.Windows.Forms.Panel PanelDescriptions;
		private System.Windows.Forms.Label LabelNoRebootDescription;
		private System.Windows.Forms.Label LabelClickFinishClose;
		private System.Windows.Forms.Label LabelClickFinishReboot;
		private System.Windows.Forms.Label LabelSpacer;
		/// <summary>
		/// Holds the picture box; its back colour is fixed in code rather than taken from
		/// resources.
		/// </summary>
		private System.Windows.Forms.Panel PanelMatroxImage;
		private System.Windows.Forms.PictureBox PictureBoxMatrox;
		private System.Windows.Forms.Label LabelClickFinishShutDown;
		private System.Windows.Forms.Label LabelSwitchToSingle;
		private System.Windows.Forms.Label LabelShutDownDescription;
		private System.Windows.Forms.Label LabelRebootDescription;

		// ----------------------------------------------------
		public PageFinish() : this(null)
		{
		}

		// ----------------------------------------------------
		public PageFinish(WizardConfiguration wizardConfiguration) 
		{
			// May be null through the parameterless constructor; the page must not be shown then,
			// since the visibility handler dereferences it.
			mWizardConfiguration = wizardConfiguration;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		// ----------------------------------------------------
		private void PageFinish_VisibleChanged(object sender, System.EventArgs e)
		{
			// Recomputed on each show so the labels follow the flags as they stand when the page
			// appears, not when it was built.
			if (this.Visible)
			{
				// Shutdown takes precedence over reboot: when both flags are set only the shutdown
				// texts show.
				this.LabelRebootDescription.Visible = this.LabelClickFinishReboot.Visible = this.mWizardConfiguration.RebootRequired && !this.mWizardConfiguration.ShutdownRequired;
				// The plain close text shows only when neither a reboot nor a shutdown is pending.
				this.LabelNoRebootDescription.Visible = this.LabelClickFinishClose.Visible = !this.mWizardConfiguration.RebootRequired && !this.mWizardConfiguration.ShutdownRequired;
				// Independent of the reboot and shutdown flags, so it can appear alongside either
				// of them.
				this.LabelSwitchToSingle.Visible = this.mWizardConfiguration.SwitchToValidConfigRequired;
				// Together with the lines above, exactly one prompt pair shows for any flag
				// combination. If shutdown is set, the shutdown texts show whatever the reboot
				// flag is; if only reboot is set, the reboot texts show; if neither is set, the
				// close texts show.
				this.LabelClickFinishShutDown.Visible = this.LabelShutDownDescription.Visible= this.mWizardConfiguration.ShutdownRequired;
			}
		}

		// ----------------------------------------------------
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// False on the finalizer path, where only base cleanup runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Disposes the panels, labels and picture box added to Controls.
			base.Dispose( disposing );
		}

		// ----------------------------------------------------
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageFinish));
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
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelDescriptions
			// 
			this.PanelDescriptions.AccessibleDescription = null;
			this.PanelDescriptions.AccessibleName = null;
			resources.ApplyResources(this.PanelDescriptions, "PanelDescriptions");
			this.PanelDescriptions.BackgroundImage = null;
			this.PanelDescriptions.Controls.Add(this.LabelClickFinishShutDown);
			this.PanelDescriptions.Controls.Add(this.LabelClickFinishReboot);
			this.PanelDescriptions.Controls.Add(this.LabelClickFinishClose);
			this.PanelDescriptions.Controls.Add(this.LabelSpacer);
			this.PanelDescriptions.Controls.Add(this.LabelRebootDescription);
			this.PanelDescriptions.Controls.Add(this.LabelShutDownDescription);
			this.PanelDescriptions.Controls.Add(this.LabelSwitchToSingle);
			this.PanelDescriptions.Controls.Add(this.LabelNoRebootDescription);
			this.PanelDescriptions.Font = null;
			this.PanelDescriptions.Name = "PanelDescriptions";
			// 
			// LabelClickFinishShutDown
			// 
			this.LabelClickFinishShutDown.AccessibleDescription = null;
			this.LabelClickFinishShutDown.AccessibleName = null;
			resources.ApplyResources(this.LabelClickFinishShutDown, "LabelClickFinishShutDown");
			this.LabelClickFinishShutDown.Name = "LabelClickFinishShutDown";
			// 
			// LabelClickFinishReboot
			// 
			this.LabelClickFinishReboot.AccessibleDescription = null;
			this.LabelClickFinishReboot.AccessibleName = null;
			resources.ApplyResources(this.LabelClickFinishReboot, "LabelClickFinishReboot");
			this.LabelClickFinishReboot.Name = "LabelClickFinishReboot";
			// 
			// LabelClickFinishClose
			// 
			this.LabelClickFinishClose.AccessibleDescription = null;
			this.LabelClickFinishClose.AccessibleName = null;
			resources.ApplyResources(this.LabelClickFinishClose, "LabelClickFinishClose");
			this.LabelClickFinishClose.Name = "LabelClickFinishClose";
			// 
			// LabelSpacer
			// 
			this.LabelSpacer.AccessibleDescription = null;
			this.LabelSpacer.AccessibleName = null;
			resources.ApplyResources(this.LabelSpacer, "LabelSpacer");
			this.LabelSpacer.Name = "LabelSpacer";
			// 
			// LabelRebootDescription
			// 
			this.LabelRebootDescription.AccessibleDescription = null;
			this.LabelRebootDescription.AccessibleName = null;
			resources.ApplyResources(this.LabelRebootDescription, "LabelRebootDescription");
			this.LabelRebootDescription.Name = "LabelRebootDescription";
			// 
			// LabelShutDownDescription
			// 
			this.LabelShutDownDescription.AccessibleDescription = null;
			this.LabelShutDownDescription.AccessibleName = null;
			resources.ApplyResources(this.LabelShutDownDescription, "LabelShutDownDescription");
			this.LabelShutDownDescription.Name = "LabelShutDownDescription";
			// 
			// LabelSwitchToSingle
			// 
			this.LabelSwitchToSingle.AccessibleDescription = null;
			this.LabelSwitchToSingle.AccessibleName = null;
			resources.ApplyResources(this.LabelSwitchToSingle, "LabelSwitchToSingle");
			this.LabelSwitchToSingle.Name = "LabelSwitchToSingle";
			// 
			// LabelNoRebootDescription
			// 
			this.LabelNoRebootDescription.AccessibleDescription = null;
			this.LabelNoRebootDescription.AccessibleName = null;
			resources.ApplyResources(this.LabelNoRebootDescription, "LabelNoRebootDescription");
			this.LabelNoRebootDescription.Name = "LabelNoRebootDescription";
			// 
			// PanelMatroxImage
			// 
			this.PanelMatroxImage.AccessibleDescription = null;
			this.PanelMatroxImage.AccessibleName = null;
			resources.ApplyResources(this.PanelMatroxImage, "PanelMatroxImage");
			this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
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
			// PageFinish
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = null;
			this.Controls.Add(this.PanelMatroxImage);
			this.Controls.Add(this.PanelDescriptions);
			this.Name = "PageFinish";
			this.VisibleChanged += new System.EventHandler(this.PageFinish_VisibleChanged);
			this.PanelDescriptions.ResumeLayout(false);
			this.PanelMatroxImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
