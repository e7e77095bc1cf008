/*
 * Shows a small fixed dialog with one label while the hardware scan runs. Almost every property of
 * the form and the label is read from this form's resources, so the text and layout can change per
 * language. The background color is set in code, and the control box, minimize and maximize
 * buttons are turned off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Builds the wait dialog entirely in InitializeComponent, which the constructor calls; Dispose
	/// then releases the components container, if any, before the base form.
	/// </summary>
	public class FormScanHWPleaseWait : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The form's only child control, created and added to Controls in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Label LabelPleaseWaitWarning;

		public FormScanHWPleaseWait()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, which is the case when
			// Dispose is called directly.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether disposing is true or false, so the base form always gets its own
			// cleanup.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Layout is suspended while every property is set and resumed once at the end; each
		/// resource key is looked up for the current UI culture.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormScanHWPleaseWait));
			this.LabelPleaseWaitWarning = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelPleaseWaitWarning
			// 
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).AccessibleDescription = ((string)(resources.GetObject("LabelPleaseWaitWarning.AccessibleDescription")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).AccessibleName = ((string)(resources.GetObject("LabelPleaseWaitWarning.AccessibleName")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPleaseWaitWarning.Anchor")));
			this.LabelPleaseWaitWarning.AutoSize = ((bool)(resources.GetObject("LabelPleaseWaitWarning.AutoSize")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPleaseWaitWarning.Dock")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Enabled = ((bool)(resources.GetObject("LabelPleaseWaitWarning.Enabled")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Font = ((System.Drawing.Font)(resources.GetObject("LabelPleaseWaitWarning.Font")));
			this.LabelPleaseWaitWarning.Image = ((System.Drawing.Image)(resources.GetObject("LabelPleaseWaitWarning.Image")));
			this.LabelPleaseWaitWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPleaseWaitWarning.ImageAlign")));
			this.LabelPleaseWaitWarning.ImageIndex = ((int)(resources.GetObject("LabelPleaseWaitWarning.ImageIndex")));
			this.LabelPleaseWaitWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPleaseWaitWarning.ImeMode")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Location = ((System.Drawing.Point)(resources.GetObject("LabelPleaseWaitWarning.Location")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Name = "LabelPleaseWaitWarning";
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPleaseWaitWarning.RightToLeft")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Size = ((System.Drawing.Size)(resources.GetObject("LabelPleaseWaitWarning.Size")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).TabIndex = ((int)(resources.GetObject("LabelPleaseWaitWarning.TabIndex")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Text = resources.GetString("LabelPleaseWaitWarning.Text");
			this.LabelPleaseWaitWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPleaseWaitWarning.TextAlign")));
			((System.Windows.Forms.Control)(this.LabelPleaseWaitWarning)).Visible = ((bool)(resources.GetObject("LabelPleaseWaitWarning.Visible")));
			// 
			// FormScanHWPleaseWait
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.LabelPleaseWaitWarning});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormScanHWPleaseWait";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);
		}
		#endregion

	}
}
