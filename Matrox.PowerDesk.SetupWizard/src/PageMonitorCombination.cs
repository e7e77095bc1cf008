/*
 * Lets the user choose which supported monitor combination an adapter configuration will use. Each
 * time the page becomes visible, it picks a default combination from the monitors found on the
 * adapter's outputs. On the first showing it builds one clickable picture panel per supported
 * combination. It then highlights the chosen panel and shows the non-zero counts for each monitor
 * kind. The selection lives in mConfig.Monitors, which the highlight, focus and description
 * methods all read, and the supported list is computed once and cached in mFilteredCombinations.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Matrox;
using SolleNix;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// Set up a pc wizard page about the number of monitors of each kind to connect.
	/// </summary>
	internal class PageMonitorCombination : UserControl
	{
		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Instantiate the UI for the monitor combination settings.
		/// </summary>
		public PageMonitorCombination() : this(null)
		{
		}

		/// <summary>
		/// Instantiate the UI for the monitor combination settings.
		/// </summary>
		public PageMonitorCombination(AdapterConfiguration config)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// The parameterless constructor passes null here, but every update method dereferences
			// mConfig, so the page needs a configuration before it is first shown.
			mConfig = config;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here, and only on an explicit dispose, since
			// during finalization the other managed objects may already be gone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PageMonitorCombination));
			this.LabelDescription = new System.Windows.Forms.Label();
			this.PanelMonitorCombinationHost = new System.Windows.Forms.Panel();
			this.PanelMonitorCombinationDescriptionHost = new System.Windows.Forms.Panel();
			this.PanelHDTvCount = new System.Windows.Forms.Panel();
			this.LabelHDTvCountText = new System.Windows.Forms.Label();
			this.LabelHDTvCountNumber = new System.Windows.Forms.Label();
			this.PanelTvCount = new System.Windows.Forms.Panel();
			this.LabelTvCountText = new System.Windows.Forms.Label();
			this.LabelTvCountNumber = new System.Windows.Forms.Label();
			this.PanelCrtCount = new System.Windows.Forms.Panel();
			this.LabelCrtCountText = new System.Windows.Forms.Label();
			this.LabelCrtCountNumber = new System.Windows.Forms.Label();
			this.PanelDviCount = new System.Windows.Forms.Panel();
			this.LabelDviCountText = new System.Windows.Forms.Label();
			this.LabelDviCountNumber = new System.Windows.Forms.Label();
			this.PanelMonitorCombinationDescriptionHost.SuspendLayout();
			this.PanelHDTvCount.SuspendLayout();
			this.PanelTvCount.SuspendLayout();
			this.PanelCrtCount.SuspendLayout();
			this.PanelDviCount.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelDescription
			// 
			this.LabelDescription.AccessibleDescription = ((string)(resources.GetObject("LabelDescription.AccessibleDescription")));
			this.LabelDescription.AccessibleName = ((string)(resources.GetObject("LabelDescription.AccessibleName")));
			this.LabelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDescription.Anchor")));
			this.LabelDescription.AutoSize = ((bool)(resources.GetObject("LabelDescription.AutoSize")));
			this.LabelDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDescription.Dock")));
			this.LabelDescription.Enabled = ((bool)(resources.GetObject("LabelDescription.Enabled")));
			this.LabelDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelDescription.Font")));
			this.LabelDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelDescription.Image")));
			this.LabelDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.ImageAlign")));
			this.LabelDescription.ImageIndex = ((int)(resources.GetObject("LabelDescription.ImageIndex")));
			this.LabelDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDescription.ImeMode")));
			this.LabelDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelDescription.Location")));
			this.LabelDescription.Name = "LabelDescription";
			this.LabelDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDescription.RightToLeft")));
			this.LabelDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelDescription.Size")));
			this.LabelDescription.TabIndex = ((int)(resources.GetObject("LabelDescription.TabIndex")));
			this.LabelDescription.Text = resources.GetString("LabelDescription.Text");
			this.LabelDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDescription.TextAlign")));
			this.LabelDescription.Visible = ((bool)(resources.GetObject("LabelDescription.Visible")));
			// 
			// PanelMonitorCombinationHost
			// 
			this.PanelMonitorCombinationHost.AccessibleDescription = ((string)(resources.GetObject("PanelMonitorCombinationHost.AccessibleDescription")));
			this.PanelMonitorCombinationHost.AccessibleName = ((string)(resources.GetObject("PanelMonitorCombinationHost.AccessibleName")));
			this.PanelMonitorCombinationHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMonitorCombinationHost.Anchor")));
			this.PanelMonitorCombinationHost.AutoScroll = ((bool)(resources.GetObject("PanelMonitorCombinationHost.AutoScroll")));
			this.PanelMonitorCombinationHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMonitorCombinationHost.AutoScrollMargin")));
			this.PanelMonitorCombinationHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMonitorCombinationHost.AutoScrollMinSize")));
			this.PanelMonitorCombinationHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMonitorCombinationHost.BackgroundImage")));
			this.PanelMonitorCombinationHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PanelMonitorCombinationHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMonitorCombinationHost.Dock")));
			this.PanelMonitorCombinationHost.Enabled = ((bool)(resources.GetObject("PanelMonitorCombinationHost.Enabled")));
			this.PanelMonitorCombinationHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelMonitorCombinationHost.Font")));
			this.PanelMonitorCombinationHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMonitorCombinationHost.ImeMode")));
			this.PanelMonitorCombinationHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelMonitorCombinationHost.Location")));
			this.PanelMonitorCombinationHost.Name = "PanelMonitorCombinationHost";
			this.PanelMonitorCombinationHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMonitorCombinationHost.RightToLeft")));
			this.PanelMonitorCombinationHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelMonitorCombinationHost.Size")));
			this.PanelMonitorCombinationHost.TabIndex = ((int)(resources.GetObject("PanelMonitorCombinationHost.TabIndex")));
			this.PanelMonitorCombinationHost.TabStop = true;
			this.PanelMonitorCombinationHost.Text = resources.GetString("PanelMonitorCombinationHost.Text");
			this.PanelMonitorCombinationHost.Visible = ((bool)(resources.GetObject("PanelMonitorCombinationHost.Visible")));
			// 
			// PanelMonitorCombinationDescriptionHost
			// 
			this.PanelMonitorCombinationDescriptionHost.AccessibleDescription = ((string)(resources.GetObject("PanelMonitorCombinationDescriptionHost.AccessibleDescription")));
			this.PanelMonitorCombinationDescriptionHost.AccessibleName = ((string)(resources.GetObject("PanelMonitorCombinationDescriptionHost.AccessibleName")));
			this.PanelMonitorCombinationDescriptionHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Anchor")));
			this.PanelMonitorCombinationDescriptionHost.AutoScroll = ((bool)(resources.GetObject("PanelMonitorCombinationDescriptionHost.AutoScroll")));
			this.PanelMonitorCombinationDescriptionHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMonitorCombinationDescriptionHost.AutoScrollMargin")));
			this.PanelMonitorCombinationDescriptionHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMonitorCombinationDescriptionHost.AutoScrollMinSize")));
			this.PanelMonitorCombinationDescriptionHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMonitorCombinationDescriptionHost.BackgroundImage")));
			this.PanelMonitorCombinationDescriptionHost.Controls.AddRange(new System.Windows.Forms.Control[] {
																											  this.PanelHDTvCount,
																											  this.PanelTvCount,
																											  this.PanelCrtCount,
																											  this.PanelDviCount});
			this.PanelMonitorCombinationDescriptionHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Dock")));
			this.PanelMonitorCombinationDescriptionHost.Enabled = ((bool)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Enabled")));
			this.PanelMonitorCombinationDescriptionHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Font")));
			this.PanelMonitorCombinationDescriptionHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMonitorCombinationDescriptionHost.ImeMode")));
			this.PanelMonitorCombinationDescriptionHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Location")));
			this.PanelMonitorCombinationDescriptionHost.Name = "PanelMonitorCombinationDescriptionHost";
			this.PanelMonitorCombinationDescriptionHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMonitorCombinationDescriptionHost.RightToLeft")));
			this.PanelMonitorCombinationDescriptionHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Size")));
			this.PanelMonitorCombinationDescriptionHost.TabIndex = ((int)(resources.GetObject("PanelMonitorCombinationDescriptionHost.TabIndex")));
			this.PanelMonitorCombinationDescriptionHost.Text = resources.GetString("PanelMonitorCombinationDescriptionHost.Text");
			this.PanelMonitorCombinationDescriptionHost.Visible = ((bool)(resources.GetObject("PanelMonitorCombinationDescriptionHost.Visible")));
			// 
			// PanelHDTvCount
			// 
			this.PanelHDTvCount.AccessibleDescription = ((string)(resources.GetObject("PanelHDTvCount.AccessibleDescription")));
			this.PanelHDTvCount.AccessibleName = ((string)(resources.GetObject("PanelHDTvCount.AccessibleName")));
			this.PanelHDTvCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelHDTvCount.Anchor")));
			this.PanelHDTvCount.AutoScroll = ((bool)(resources.GetObject("PanelHDTvCount.AutoScroll")));
			this.PanelHDTvCount.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelHDTvCount.AutoScrollMargin")));
			this.PanelHDTvCount.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelHDTvCount.AutoScrollMinSize")));
			this.PanelHDTvCount.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelHDTvCount.BackgroundImage")));
			this.PanelHDTvCount.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.LabelHDTvCountText,
																						 this.LabelHDTvCountNumber});
			this.PanelHDTvCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelHDTvCount.Dock")));
			this.PanelHDTvCount.Enabled = ((bool)(resources.GetObject("PanelHDTvCount.Enabled")));
			this.PanelHDTvCount.Font = ((System.Drawing.Font)(resources.GetObject("PanelHDTvCount.Font")));
			this.PanelHDTvCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelHDTvCount.ImeMode")));
			this.PanelHDTvCount.Location = ((System.Drawing.Point)(resources.GetObject("PanelHDTvCount.Location")));
			this.PanelHDTvCount.Name = "PanelHDTvCount";
			this.PanelHDTvCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelHDTvCount.RightToLeft")));
			this.PanelHDTvCount.Size = ((System.Drawing.Size)(resources.GetObject("PanelHDTvCount.Size")));
			this.PanelHDTvCount.TabIndex = ((int)(resources.GetObject("PanelHDTvCount.TabIndex")));
			this.PanelHDTvCount.Text = resources.GetString("PanelHDTvCount.Text");
			this.PanelHDTvCount.Visible = ((bool)(resources.GetObject("PanelHDTvCount.Visible")));
			// 
			// LabelHDTvCountText
			// 
			this.LabelHDTvCountText.AccessibleDescription = ((string)(resources.GetObject("LabelHDTvCountText.AccessibleDescription")));
			this.LabelHDTvCountText.AccessibleName = ((string)(resources.GetObject("LabelHDTvCountText.AccessibleName")));
			this.LabelHDTvCountText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelHDTvCountText.Anchor")));
			this.LabelHDTvCountText.AutoSize = ((bool)(resources.GetObject("LabelHDTvCountText.AutoSize")));
			this.LabelHDTvCountText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelHDTvCountText.Dock")));
			this.LabelHDTvCountText.Enabled = ((bool)(resources.GetObject("LabelHDTvCountText.Enabled")));
			this.LabelHDTvCountText.Font = ((System.Drawing.Font)(resources.GetObject("LabelHDTvCountText.Font")));
			this.LabelHDTvCountText.Image = ((System.Drawing.Image)(resources.GetObject("LabelHDTvCountText.Image")));
			this.LabelHDTvCountText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHDTvCountText.ImageAlign")));
			this.LabelHDTvCountText.ImageIndex = ((int)(resources.GetObject("LabelHDTvCountText.ImageIndex")));
			this.LabelHDTvCountText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelHDTvCountText.ImeMode")));
			this.LabelHDTvCountText.Location = ((System.Drawing.Point)(resources.GetObject("LabelHDTvCountText.Location")));
			this.LabelHDTvCountText.Name = "LabelHDTvCountText";
			this.LabelHDTvCountText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelHDTvCountText.RightToLeft")));
			this.LabelHDTvCountText.Size = ((System.Drawing.Size)(resources.GetObject("LabelHDTvCountText.Size")));
			this.LabelHDTvCountText.TabIndex = ((int)(resources.GetObject("LabelHDTvCountText.TabIndex")));
			this.LabelHDTvCountText.Text = resources.GetString("LabelHDTvCountText.Text");
			this.LabelHDTvCountText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHDTvCountText.TextAlign")));
			this.LabelHDTvCountText.Visible = ((bool)(resources.GetObject("LabelHDTvCountText.Visible")));
			// 
			// LabelHDTvCountNumber
			// 
			this.LabelHDTvCountNumber.AccessibleDescription = ((string)(resources.GetObject("LabelHDTvCountNumber.AccessibleDescription")));
			this.LabelHDTvCountNumber.AccessibleName = ((string)(resources.GetObject("LabelHDTvCountNumber.AccessibleName")));
			this.LabelHDTvCountNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelHDTvCountNumber.Anchor")));
			this.LabelHDTvCountNumber.AutoSize = ((bool)(resources.GetObject("LabelHDTvCountNumber.AutoSize")));
			this.LabelHDTvCountNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelHDTvCountNumber.Dock")));
			this.LabelHDTvCountNumber.Enabled = ((bool)(resources.GetObject("LabelHDTvCountNumber.Enabled")));
			this.LabelHDTvCountNumber.Font = ((System.Drawing.Font)(resources.GetObject("LabelHDTvCountNumber.Font")));
			this.LabelHDTvCountNumber.Image = ((System.Drawing.Image)(resources.GetObject("LabelHDTvCountNumber.Image")));
			this.LabelHDTvCountNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHDTvCountNumber.ImageAlign")));
			this.LabelHDTvCountNumber.ImageIndex = ((int)(resources.GetObject("LabelHDTvCountNumber.ImageIndex")));
			this.LabelHDTvCountNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelHDTvCountNumber.ImeMode")));
			this.LabelHDTvCountNumber.Location = ((System.Drawing.Point)(resources.GetObject("LabelHDTvCountNumber.Location")));
			this.LabelHDTvCountNumber.Name = "LabelHDTvCountNumber";
			this.LabelHDTvCountNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelHDTvCountNumber.RightToLeft")));
			this.LabelHDTvCountNumber.Size = ((System.Drawing.Size)(resources.GetObject("LabelHDTvCountNumber.Size")));
			this.LabelHDTvCountNumber.TabIndex = ((int)(resources.GetObject("LabelHDTvCountNumber.TabIndex")));
			this.LabelHDTvCountNumber.Text = resources.GetString("LabelHDTvCountNumber.Text");
			this.LabelHDTvCountNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHDTvCountNumber.TextAlign")));
			this.LabelHDTvCountNumber.Visible = ((bool)(resources.GetObject("LabelHDTvCountNumber.Visible")));
			// 
			// PanelTvCount
			// 
			this.PanelTvCount.AccessibleDescription = ((string)(resources.GetObject("PanelTvCount.AccessibleDescription")));
			this.PanelTvCount.AccessibleName = ((string)(resources.GetObject("PanelTvCount.AccessibleName")));
			this.PanelTvCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelTvCount.Anchor")));
			this.PanelTvCount.AutoScroll = ((bool)(resources.GetObject("PanelTvCount.AutoScroll")));
			this.PanelTvCount.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelTvCount.AutoScrollMargin")));
			this.PanelTvCount.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelTvCount.AutoScrollMinSize")));
			this.PanelTvCount.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelTvCount.BackgroundImage")));
			this.PanelTvCount.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.LabelTvCountText,
																					   this.LabelTvCountNumber});
			this.PanelTvCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTvCount.Dock")));
			this.PanelTvCount.Enabled = ((bool)(resources.GetObject("PanelTvCount.Enabled")));
			this.PanelTvCount.Font = ((System.Drawing.Font)(resources.GetObject("PanelTvCount.Font")));
			this.PanelTvCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTvCount.ImeMode")));
			this.PanelTvCount.Location = ((System.Drawing.Point)(resources.GetObject("PanelTvCount.Location")));
			this.PanelTvCount.Name = "PanelTvCount";
			this.PanelTvCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTvCount.RightToLeft")));
			this.PanelTvCount.Size = ((System.Drawing.Size)(resources.GetObject("PanelTvCount.Size")));
			this.PanelTvCount.TabIndex = ((int)(resources.GetObject("PanelTvCount.TabIndex")));
			this.PanelTvCount.Text = resources.GetString("PanelTvCount.Text");
			this.PanelTvCount.Visible = ((bool)(resources.GetObject("PanelTvCount.Visible")));
			// 
			// LabelTvCountText
			// 
			this.LabelTvCountText.AccessibleDescription = ((string)(resources.GetObject("LabelTvCountText.AccessibleDescription")));
			this.LabelTvCountText.AccessibleName = ((string)(resources.GetObject("LabelTvCountText.AccessibleName")));
			this.LabelTvCountText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTvCountText.Anchor")));
			this.LabelTvCountText.AutoSize = ((bool)(resources.GetObject("LabelTvCountText.AutoSize")));
			this.LabelTvCountText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTvCountText.Dock")));
			this.LabelTvCountText.Enabled = ((bool)(resources.GetObject("LabelTvCountText.Enabled")));
			this.LabelTvCountText.Font = ((System.Drawing.Font)(resources.GetObject("LabelTvCountText.Font")));
			this.LabelTvCountText.Image = ((System.Drawing.Image)(resources.GetObject("LabelTvCountText.Image")));
			this.LabelTvCountText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTvCountText.ImageAlign")));
			this.LabelTvCountText.ImageIndex = ((int)(resources.GetObject("LabelTvCountText.ImageIndex")));
			this.LabelTvCountText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTvCountText.ImeMode")));
			this.LabelTvCountText.Location = ((System.Drawing.Point)(resources.GetObject("LabelTvCountText.Location")));
			this.LabelTvCountText.Name = "LabelTvCountText";
			this.LabelTvCountText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTvCountText.RightToLeft")));
			this.LabelTvCountText.Size = ((System.Drawing.Size)(resources.GetObject("LabelTvCountText.Size")));
			this.LabelTvCountText.TabIndex = ((int)(resources.GetObject("LabelTvCountText.TabIndex")));
			this.LabelTvCountText.Text = resources.GetString("LabelTvCountText.Text");
			this.LabelTvCountText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTvCountText.TextAlign")));
			this.LabelTvCountText.Visible = ((bool)(resources.GetObject("LabelTvCountText.Visible")));
			// 
			// LabelTvCountNumber
			// 
			this.LabelTvCountNumber.AccessibleDescription = ((string)(resources.GetObject("LabelTvCountNumber.AccessibleDescription")));
			this.LabelTvCountNumber.AccessibleName = ((string)(resources.GetObject("LabelTvCountNumber.AccessibleName")));
			this.LabelTvCountNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTvCountNumber.Anchor")));
			this.LabelTvCountNumber.AutoSize = ((bool)(resources.GetObject("LabelTvCountNumber.AutoSize")));
			this.LabelTvCountNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTvCountNumber.Dock")));
			this.LabelTvCountNumber.Enabled = ((bool)(resources.GetObject("LabelTvCountNumber.Enabled")));
			this.LabelTvCountNumber.Font = ((System.Drawing.Font)(resources.GetObject("LabelTvCountNumber.Font")));
			this.LabelTvCountNumber.Image = ((System.Drawing.Image)(resources.GetObject("LabelTvCountNumber.Image")));
			this.LabelTvCountNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTvCountNumber.ImageAlign")));
			this.LabelTvCountNumber.ImageIndex = ((int)(resources.GetObject("LabelTvCountNumber.ImageIndex")));
			this.LabelTvCountNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTvCountNumber.ImeMode")));
			this.LabelTvCountNumber.Location = ((System.Drawing.Point)(resources.GetObject("LabelTvCountNumber.Location")));
			this.LabelTvCountNumber.Name = "LabelTvCountNumber";
			this.LabelTvCountNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTvCountNumber.RightToLeft")));
			this.LabelTvCountNumber.Size = ((System.Drawing.Size)(resources.GetObject("LabelTvCountNumber.Size")));
			this.LabelTvCountNumber.TabIndex = ((int)(resources.GetObject("LabelTvCountNumber.TabIndex")));
			this.LabelTvCountNumber.Text = resources.GetString("LabelTvCountNumber.Text");
			this.LabelTvCountNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTvCountNumber.TextAlign")));
			this.LabelTvCountNumber.Visible = ((bool)(resources.GetObject("LabelTvCountNumber.Visible")));
			// 
			// PanelCrtCount
			// 
			this.PanelCrtCount.AccessibleDescription = ((string)(resources.GetObject("PanelCrtCount.AccessibleDescription")));
			this.PanelCrtCount.AccessibleName = ((string)(resources.GetObject("PanelCrtCount.AccessibleName")));
			this.PanelCrtCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelCrtCount.Anchor")));
			this.PanelCrtCount.AutoScroll = ((bool)(resources.GetObject("PanelCrtCount.AutoScroll")));
			this.PanelCrtCount.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelCrtCount.AutoScrollMargin")));
			this.PanelCrtCount.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelCrtCount.AutoScrollMinSize")));
			this.PanelCrtCount.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelCrtCount.BackgroundImage")));
			this.PanelCrtCount.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.LabelCrtCountText,
																						this.LabelCrtCountNumber});
			this.PanelCrtCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelCrtCount.Dock")));
			this.PanelCrtCount.Enabled = ((bool)(resources.GetObject("PanelCrtCount.Enabled")));
			this.PanelCrtCount.Font = ((System.Drawing.Font)(resources.GetObject("PanelCrtCount.Font")));
			this.PanelCrtCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelCrtCount.ImeMode")));
			this.PanelCrtCount.Location = ((System.Drawing.Point)(resources.GetObject("PanelCrtCount.Location")));
			this.PanelCrtCount.Name = "PanelCrtCount";
			this.PanelCrtCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelCrtCount.RightToLeft")));
			this.PanelCrtCount.Size = ((System.Drawing.Size)(resources.GetObject("PanelCrtCount.Size")));
			this.PanelCrtCount.TabIndex = ((int)(resources.GetObject("PanelCrtCount.TabIndex")));
			this.PanelCrtCount.Text = resources.GetString("PanelCrtCount.Text");
			this.PanelCrtCount.Visible = ((bool)(resources.GetObject("PanelCrtCount.Visible")));
			// 
			// LabelCrtCountText
			// 
			this.LabelCrtCountText.AccessibleDescription = ((string)(resources.GetObject("LabelCrtCountText.AccessibleDescription")));
			this.LabelCrtCountText.AccessibleName = ((string)(resources.GetObject("LabelCrtCountText.AccessibleName")));
			this.LabelCrtCountText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCrtCountText.Anchor")));
			this.LabelCrtCountText.AutoSize = ((bool)(resources.GetObject("LabelCrtCountText.AutoSize")));
			this.LabelCrtCountText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCrtCountText.Dock")));
			this.LabelCrtCountText.Enabled = ((bool)(resources.GetObject("LabelCrtCountText.Enabled")));
			this.LabelCrtCountText.Font = ((System.Drawing.Font)(resources.GetObject("LabelCrtCountText.Font")));
			this.LabelCrtCountText.Image = ((System.Drawing.Image)(resources.GetObject("LabelCrtCountText.Image")));
			this.LabelCrtCountText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCrtCountText.ImageAlign")));
			this.LabelCrtCountText.ImageIndex = ((int)(resources.GetObject("LabelCrtCountText.ImageIndex")));
			this.LabelCrtCountText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCrtCountText.ImeMode")));
			this.LabelCrtCountText.Location = ((System.Drawing.Point)(resources.GetObject("LabelCrtCountText.Location")));
			this.LabelCrtCountText.Name = "LabelCrtCountText";
			this.LabelCrtCountText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCrtCountText.RightToLeft")));
			this.LabelCrtCountText.Size = ((System.Drawing.Size)(resources.GetObject("LabelCrtCountText.Size")));
			this.LabelCrtCountText.TabIndex = ((int)(resources.GetObject("LabelCrtCountText.TabIndex")));
			this.LabelCrtCountText.Text = resources.GetString("LabelCrtCountText.Text");
			this.LabelCrtCountText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCrtCountText.TextAlign")));
			this.LabelCrtCountText.Visible = ((bool)(resources.GetObject("LabelCrtCountText.Visible")));
			// 
			// LabelCrtCountNumber
			// 
			this.LabelCrtCountNumber.AccessibleDescription = ((string)(resources.GetObject("LabelCrtCountNumber.AccessibleDescription")));
			this.LabelCrtCountNumber.AccessibleName = ((string)(resources.GetObject("LabelCrtCountNumber.AccessibleName")));
			this.LabelCrtCountNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelCrtCountNumber.Anchor")));
			this.LabelCrtCountNumber.AutoSize = ((bool)(resources.GetObject("LabelCrtCountNumber.AutoSize")));
			this.LabelCrtCountNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelCrtCountNumber.Dock")));
			this.LabelCrtCountNumber.Enabled = ((bool)(resources.GetObject("LabelCrtCountNumber.Enabled")));
			this.LabelCrtCountNumber.Font = ((System.Drawing.Font)(resources.GetObject("LabelCrtCountNumber.Font")));
			this.LabelCrtCountNumber.Image = ((System.Drawing.Image)(resources.GetObject("LabelCrtCountNumber.Image")));
			this.LabelCrtCountNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCrtCountNumber.ImageAlign")));
			this.LabelCrtCountNumber.ImageIndex = ((int)(resources.GetObject("LabelCrtCountNumber.ImageIndex")));
			this.LabelCrtCountNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelCrtCountNumber.ImeMode")));
			this.LabelCrtCountNumber.Location = ((System.Drawing.Point)(resources.GetObject("LabelCrtCountNumber.Location")));
			this.LabelCrtCountNumber.Name = "LabelCrtCountNumber";
			this.LabelCrtCountNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelCrtCountNumber.RightToLeft")));
			this.LabelCrtCountNumber.Size = ((System.Drawing.Size)(resources.GetObject("LabelCrtCountNumber.Size")));
			this.LabelCrtCountNumber.TabIndex = ((int)(resources.GetObject("LabelCrtCountNumber.TabIndex")));
			this.LabelCrtCountNumber.Text = resources.GetString("LabelCrtCountNumber.Text");
			this.LabelCrtCountNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelCrtCountNumber.TextAlign")));
			this.LabelCrtCountNumber.Visible = ((bool)(resources.GetObject("LabelCrtCountNumber.Visible")));
			// 
			// PanelDviCount
			// 
			this.PanelDviCount.AccessibleDescription = ((string)(resources.GetObject("PanelDviCount.AccessibleDescription")));
			this.PanelDviCount.AccessibleName = ((string)(resources.GetObject("PanelDviCount.AccessibleName")));
			this.PanelDviCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDviCount.Anchor")));
			this.PanelDviCount.AutoScroll = ((bool)(resources.GetObject("PanelDviCount.AutoScroll")));
			this.PanelDviCount.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDviCount.AutoScrollMargin")));
			this.PanelDviCount.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDviCount.AutoScrollMinSize")));
			this.PanelDviCount.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDviCount.BackgroundImage")));
			this.PanelDviCount.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.LabelDviCountText,
																						this.LabelDviCountNumber});
			this.PanelDviCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDviCount.Dock")));
			this.PanelDviCount.Enabled = ((bool)(resources.GetObject("PanelDviCount.Enabled")));
			this.PanelDviCount.Font = ((System.Drawing.Font)(resources.GetObject("PanelDviCount.Font")));
			this.PanelDviCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDviCount.ImeMode")));
			this.PanelDviCount.Location = ((System.Drawing.Point)(resources.GetObject("PanelDviCount.Location")));
			this.PanelDviCount.Name = "PanelDviCount";
			this.PanelDviCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDviCount.RightToLeft")));
			this.PanelDviCount.Size = ((System.Drawing.Size)(resources.GetObject("PanelDviCount.Size")));
			this.PanelDviCount.TabIndex = ((int)(resources.GetObject("PanelDviCount.TabIndex")));
			this.PanelDviCount.Text = resources.GetString("PanelDviCount.Text");
			this.PanelDviCount.Visible = ((bool)(resources.GetObject("PanelDviCount.Visible")));
			// 
			// LabelDviCountText
			// 
			this.LabelDviCountText.AccessibleDescription = ((string)(resources.GetObject("LabelDviCountText.AccessibleDescription")));
			this.LabelDviCountText.AccessibleName = ((string)(resources.GetObject("LabelDviCountText.AccessibleName")));
			this.LabelDviCountText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDviCountText.Anchor")));
			this.LabelDviCountText.AutoSize = ((bool)(resources.GetObject("LabelDviCountText.AutoSize")));
			this.LabelDviCountText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDviCountText.Dock")));
			this.LabelDviCountText.Enabled = ((bool)(resources.GetObject("LabelDviCountText.Enabled")));
			this.LabelDviCountText.Font = ((System.Drawing.Font)(resources.GetObject("LabelDviCountText.Font")));
			this.LabelDviCountText.Image = ((System.Drawing.Image)(resources.GetObject("LabelDviCountText.Image")));
			this.LabelDviCountText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDviCountText.ImageAlign")));
			this.LabelDviCountText.ImageIndex = ((int)(resources.GetObject("LabelDviCountText.ImageIndex")));
			this.LabelDviCountText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDviCountText.ImeMode")));
			this.LabelDviCountText.Location = ((System.Drawing.Point)(resources.GetObject("LabelDviCountText.Location")));
			this.LabelDviCountText.Name = "LabelDviCountText";
			this.LabelDviCountText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDviCountText.RightToLeft")));
			this.LabelDviCountText.Size = ((System.Drawing.Size)(resources.GetObject("LabelDviCountText.Size")));
			this.LabelDviCountText.TabIndex = ((int)(resources.GetObject("LabelDviCountText.TabIndex")));
			this.LabelDviCountText.Text = resources.GetString("LabelDviCountText.Text");
			this.LabelDviCountText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDviCountText.TextAlign")));
			this.LabelDviCountText.Visible = ((bool)(resources.GetObject("LabelDviCountText.Visible")));
			// 
			// LabelDviCountNumber
			// 
			this.LabelDviCountNumber.AccessibleDescription = ((string)(resources.GetObject("LabelDviCountNumber.AccessibleDescription")));
			this.LabelDviCountNumber.AccessibleName = ((string)(resources.GetObject("LabelDviCountNumber.AccessibleName")));
			this.LabelDviCountNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDviCountNumber.Anchor")));
			this.LabelDviCountNumber.AutoSize = ((bool)(resources.GetObject("LabelDviCountNumber.AutoSize")));
			this.LabelDviCountNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDviCountNumber.Dock")));
			this.LabelDviCountNumber.Enabled = ((bool)(resources.GetObject("LabelDviCountNumber.Enabled")));
			this.LabelDviCountNumber.Font = ((System.Drawing.Font)(resources.GetObject("LabelDviCountNumber.Font")));
			this.LabelDviCountNumber.Image = ((System.Drawing.Image)(resources.GetObject("LabelDviCountNumber.Image")));
			this.LabelDviCountNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDviCountNumber.ImageAlign")));
			this.LabelDviCountNumber.ImageIndex = ((int)(resources.GetObject("LabelDviCountNumber.ImageIndex")));
			this.LabelDviCountNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDviCountNumber.ImeMode")));
			this.LabelDviCountNumber.Location = ((System.Drawing.Point)(resources.GetObject("LabelDviCountNumber.Location")));
			this.LabelDviCountNumber.Name = "LabelDviCountNumber";
			this.LabelDviCountNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDviCountNumber.RightToLeft")));
			this.LabelDviCountNumber.Size = ((System.Drawing.Size)(resources.GetObject("LabelDviCountNumber.Size")));
			this.LabelDviCountNumber.TabIndex = ((int)(resources.GetObject("LabelDviCountNumber.TabIndex")));
			this.LabelDviCountNumber.Text = resources.GetString("LabelDviCountNumber.Text");
			this.LabelDviCountNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDviCountNumber.TextAlign")));
			this.LabelDviCountNumber.Visible = ((bool)(resources.GetObject("LabelDviCountNumber.Visible")));
			// 
			// PageMonitorCombination
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.PanelMonitorCombinationDescriptionHost,
																		   this.PanelMonitorCombinationHost,
																		   this.LabelDescription});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PageMonitorCombination";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PageMonitorCombination_VisibleChanged);
			this.PanelMonitorCombinationDescriptionHost.ResumeLayout(false);
			this.PanelHDTvCount.ResumeLayout(false);
			this.PanelTvCount.ResumeLayout(false);
			this.PanelCrtCount.ResumeLayout(false);
			this.PanelDviCount.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Update UI
		/// <summary>
		/// Runs each time the page is shown or hidden; hiding does nothing. Each showing re-reads
		/// the adapter only when no selection exists yet, then refreshes the highlight and counts
		/// from mConfig.Monitors.
		/// </summary>
		private void PageMonitorCombination_VisibleChanged(object sender, EventArgs args)
		{
			if (this.Visible)
			{
				// The selection must be settled first, because the highlight compares each panel's
				// Tag against it and the description reads its counts.
				UpdateSelectedMonitorCombination();
				PopulateAvailableMonitorCombinations();
				UpdateSelectionHighlight();
				UpdateSelectionDescription();
			}
		}
		/// <summary>
		/// The foreach casts every host child to Panel, which holds because the host only ever
		/// receives the panels built by CreateMonitorCombinationPanel.
		/// </summary>
		private void UpdateSelectionHighlight()
		{
			foreach (Panel panel in PanelMonitorCombinationHost.Controls)
			{
				// The panel tagged with the selected combination gets the highlight colour and
				// focus, and is scrolled into view; every other panel is reset to transparent.
				if ((MonitorCombination) panel.Tag == mConfig.Monitors)
				{
					panel.BackColor = Color.FromArgb(67, 78, 203);
					panel.Focus();
					PanelMonitorCombinationHost.ScrollControlIntoView(panel);
				}
				else
				{
					panel.BackColor = Color.Transparent;
				}
			}
		}
		/// <summary>
		/// Unlike the highlight pass, this only moves focus and leaves colours and scrolling alone;
		/// it is used after a click, once the selection has changed.
		/// </summary>
		private void UpdateFocus()
		{
			foreach ( Panel panel in PanelMonitorCombinationHost.Controls)
			{
				if ((MonitorCombination) panel.Tag == mConfig.Monitors)
				{
					panel.Focus();
				}
			}			
		}

		/// <summary>
		/// Reads only mConfig.Monitors, so it must run after any change to the selection. Each
		/// per-kind row is toggled on its own, so any subset of the four rows may be shown.
		/// </summary>
		private void UpdateSelectionDescription()
		{
			if (mConfig.Monitors != null)
			{
				LabelDviCountNumber.Text  = mConfig.Monitors.DviCount.ToString();
				LabelCrtCountNumber.Text  = mConfig.Monitors.CrtCount.ToString();
				LabelTvCountNumber.Text   = mConfig.Monitors.TvCount.ToString();
				LabelHDTvCountNumber.Text = mConfig.Monitors.HDTvCount.ToString();

				// Kinds with a zero count are hidden, so a combination of 2 digital panels and 1
				// TV shows only the digital and TV rows.
				PanelDviCount.Visible  = (mConfig.Monitors.DviCount  != 0);
				PanelCrtCount.Visible  = (mConfig.Monitors.CrtCount  != 0);
				PanelTvCount.Visible   = (mConfig.Monitors.TvCount   != 0);
				PanelHDTvCount.Visible = (mConfig.Monitors.HDTvCount != 0);
			}
			// The whole description area is shown only when a selection exists, regardless of how
			// the per-kind rows were set above.
			PanelMonitorCombinationDescriptionHost.Visible = (mConfig.Monitors != null);
		}

		/// <summary>
		/// Because of the early return, a change to the supported list after the first showing
		/// would not be reflected in the panels.
		/// </summary>
		private void PopulateAvailableMonitorCombinations()
		{
			// Panels are built only on the first showing and are reused on later showings.
			if ( PanelMonitorCombinationHost.Controls.Count != 0 )
				return;
			
			int i;
			
			// Layout is suspended while the docked panels are added, so the stack is arranged once
			// at ResumeLayout instead of once per panel.
			PanelMonitorCombinationHost.SuspendLayout();
			PanelMonitorCombinationHost.Controls.Clear();
			
			ArrayList panels = new ArrayList();
			foreach (MonitorCombination combination in SupportedMonitorCombinations)
			{
				panels.Add(CreateMonitorCombinationPanel(combination));
			}
			// Tab indexes follow the supported-list order, starting at 1.
			for (i = 0; i < panels.Count; i++)
			{
				((Panel) panels[i]).TabIndex = i + 1;
			}
			// Every panel docks Top, and docking stacks the last control in the collection
			// topmost, so the list is reversed to put the first combination at the top.
			panels.Reverse();
			// The tab indexes were set before the reverse, so tab order still runs top to bottom.
			// For example, combinations A, B and C get tab indexes 1, 2 and 3, are added as C, B,
			// A, and show with A at the top.
			PanelMonitorCombinationHost.Controls.AddRange((Control[]) panels.ToArray(typeof(Control)));
			PanelMonitorCombinationHost.ResumeLayout();
		}

		/// <summary>
		/// Builds one list entry: a panel docked to the top that holds a LinkButton showing the
		/// combination's pictures. A click on either control selects the combination.
		/// </summary>
		private Panel CreateMonitorCombinationPanel(MonitorCombination combination)
		{
			Panel panel = new Panel();
			// The height of 48 matches the height passed to CreateCompositeImage, so the button
			// fills the panel vertically.
			panel.Size = new Size(200, 48);
			panel.Dock = DockStyle.Top;
			panel.TabStop = true;
			// Both the panel and its button carry the combination in Tag, because the shared click
			// handler reads the selection from whichever control raised the event.
			panel.Tag = combination;
			panel.Click	+= new EventHandler(this.PageMonitorCombination_CombinationClicked);
						
			// The button takes the normal strip's size. The highlight strip is drawn at the same
			// 48-pixel height, so its width matches only when its source images have the same
			// proportions.
			Image normalImage = CreateCompositeImage(48, combination.Images);
			Image highlightImage = CreateCompositeImage(48, combination.HighlightImages);
			
			LinkButton button = new LinkButton();
			button.Size = new Size(normalImage.Width, normalImage.Height);
			button.NormalImage = normalImage;
			button.HighlightedImage = highlightImage;
			button.TabStop = true;
			button.Tag = combination;
			button.Click += new EventHandler(this.PageMonitorCombination_CombinationClicked);
			
			panel.Controls.Add(button);
			return panel;
		}

		/// <summary>
		/// The images array must hold at least one image with a nonzero height. A zero total width
		/// makes the Bitmap constructor throw, and a zero height divides by zero.
		/// </summary>
		private Image CreateCompositeImage(int imageHeight, Image[] images)
		{
			int compositeImageWidth = 0 ;
			foreach (Image image in images) 
			{
				// Each image is scaled to the target height while keeping its aspect ratio,
				// multiplying before the integer divide; for example, a 96x64 image at height 48
				// becomes 48*96/64 = 72 pixels wide.
				compositeImageWidth += imageHeight * image.Width / image.Height;
			}
			
			Bitmap compositeImage = new Bitmap(compositeImageWidth, imageHeight, PixelFormat.Format32bppArgb);
			Graphics canvas = Graphics.FromImage(compositeImage);

			int width;
			int x = 0;
			
			// Clearing to fully transparent keeps the transparent parts of the images see-through,
			// so the panel's highlight colour shows behind them.
			canvas.Clear(Color.FromArgb(0,0,0,0));
			foreach (Image image in images)
			{
				// This uses the same formula as the sizing pass, so the last image ends exactly at
				// the bitmap's right edge. For two 96x64 images, x goes 0, 72, 144, which equals
				// the width.
				width = imageHeight * image.Width / image.Height;
				canvas.DrawImage(image, x, 0, width, imageHeight);
				x += width;
			}
			// Only the drawing surface is released here; the bitmap stays valid and is handed back
			// to the caller.
			canvas.Dispose();
			
			return compositeImage;
		}
		#endregion

		#region View Model
		/// <summary>
		/// The order follows MonitorCombination.All. That order fixes the list order, the tab
		/// order, which exact match wins and which entry the fallback takes.
		/// </summary>
		private MonitorCombination[] SupportedMonitorCombinations
		{
			get 
			{ 
				// The filter against the adapter runs once per page instance, and later reads
				// return the cached array.
				if (mFilteredCombinations != null)
					return mFilteredCombinations;
				
				// Support is judged against the adapter in mConfig at the first read, so mConfig
				// must be set by then. A later change of mConfig.Adapter does not refresh the
				// cached array.
				MoreAdapterInfo configAdapter = new MoreAdapterInfo(mConfig.Adapter);
				ArrayList combinations = new ArrayList();
				foreach (MonitorCombination combo in MonitorCombination.All) 
				{
					if (configAdapter.IsSupported(combo)) 
					{
						combinations.Add(combo);
					}
				}
				mFilteredCombinations = (MonitorCombination[]) combinations.ToArray(typeof(MonitorCombination));
				return mFilteredCombinations ;
			}
		}

		private void UpdateSelectedMonitorCombination()
		{
			// A default is derived only when nothing is selected yet, so a choice made earlier
			// survives re-showing the page.
			if (mConfig.Monitors == null)
			{
				// NOTE: We're basing the selected combination on the existing connections.
				
				int dviCount,  crtCount,  tvCount,  hdtvCount;
				dviCount = crtCount = tvCount = hdtvCount = 0;
				
				// Each output with a monitor adds one to the count for its kind. For example, two
				// CRT monitors and one HD TV give crt 2, hdtv 1, dvi 0 and tv 0.
				foreach (IOutput output in PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter).Outputs)
				{
					// Outputs with no monitor are skipped, and monitor types outside the four
					// cases are not counted.
					if (output.PowerDeskCompatibleMonitor == null)
						continue;
					switch (output.PowerDeskCompatibleMonitor.Type)
					{
						case MonitorType.CrtMonitor:
							++crtCount;
							break;
						case MonitorType.DfpMonitor:
							++dviCount;
							break;
						case MonitorType.SdTv: 
							++tvCount;
							break;
						case MonitorType.HdTv: 
							++hdtvCount;
							break;
					}
				}

				// Only an exact match on all four counts is taken; for example, one CRT and one
				// digital panel selects the first supported combination with CRT 1, digital 1, TV
				// 0 and HD TV 0.
				foreach (MonitorCombination combination in SupportedMonitorCombinations)
				{
					// All four counts must be equal. A combination with spare connectors, such as
					// digital 2 when only 1 digital panel is present, is not taken.
					if (   combination.DviCount  == dviCount 
						&& combination.CrtCount  == crtCount
						&& combination.TvCount   == tvCount
						&& combination.HDTvCount == hdtvCount)
					{
						mConfig.Monitors = combination;
						break;
					}
				}
			}
			
			// This check sits outside the block above, but it can only be true when that block
			// found no match. For example, three digital panels with no supported combination for
			// exactly three selects the first supported entry; an empty list would throw
			// IndexOutOfRangeException here.
			if (mConfig.Monitors == null)	// no combination with same number of monitors
			{
				// Falls back to the first supported combination, which requires the supported list
				// to hold at least one entry.
				mConfig.Monitors = SupportedMonitorCombinations[0];
			}
		}

		private void PageMonitorCombination_CombinationClicked(object sender, EventArgs args)
		{
			// The sender may be either a panel or its LinkButton; both carry the combination in
			// Tag.
			Control panel = sender as Control;
			if (panel != null)
			{
				// The cast relies on Tag holding a MonitorCombination, which is true for the
				// panels and buttons made in CreateMonitorCombinationPanel, the controls wired to
				// this handler.
				mConfig.Monitors = (MonitorCombination) panel.Tag;
				UpdateSelectionHighlight();
				UpdateSelectionDescription();
				UpdateFocus();
			}
		}
		#endregion

		/// <summary>
		/// Shared with the rest of the wizard, and this page writes the user's choice into its
		/// Monitors property.
		/// </summary>
		private AdapterConfiguration mConfig;
		/// <summary>
		/// Holds the supported combinations after the first read of SupportedMonitorCombinations,
		/// and stays null until then.
		/// </summary>
		MonitorCombination[] mFilteredCombinations;
		/// <summary>
		/// These controls are created in InitializeComponent; at runtime the count panels and
		/// number labels are changed only by UpdateSelectionDescription.
		/// </summary>
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.Panel PanelMonitorCombinationHost;
		private System.Windows.Forms.Panel PanelMonitorCombinationDescriptionHost;
		
		private System.Windows.Forms.Panel PanelDviCount;
		private System.Windows.Forms.Label LabelDviCountNumber;
		private System.Windows.Forms.Label LabelDviCountText;

		private System.Windows.Forms.Panel PanelCrtCount;
		private System.Windows.Forms.Label LabelCrtCountText;
		private System.Windows.Forms.Label LabelCrtCountNumber;

		private System.Windows.Forms.Panel PanelTvCount;
		private System.Windows.Forms.Label LabelTvCountText;
		private System.Windows.Forms.Label LabelTvCountNumber;

		private System.Windows.Forms.Panel PanelHDTvCount;
		private System.Windows.Forms.Label LabelHDTvCountText;
		private System.Windows.Forms.Label LabelHDTvCountNumber;
	}
}
