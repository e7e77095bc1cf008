/*
 * A wizard page that lets the user pick display resolutions, a TV standard and an HDTV mode, and
 * hands them back as objects the wizard can apply. The first time the page becomes visible, it
 * finds output settings for a TV output and a features adjuster for an HDTV output, and keeps both
 * for the life of the page. On later shows, it rebuilds its combo boxes only when the desktop
 * usage mode or the monitors have changed since the last build, so earlier choices survive going
 * back and forth. Each resolution combo stores a ComboBoxData in its Tag, which pairs a display
 * with the exact list of modes shown, so a selected index maps straight to a mode. TV standard and
 * HDTV choices are written into the shared settings objects as soon as they change.
 * GetObjectsToApply gathers those objects plus one mode change per filled combo, and returns an
 * empty array if the page was never shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Core;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Persistence;

using SolleNix;
namespace Matrox.PowerDesk.SetupWizard
{

	/// <summary>
	/// Wizard page for the display resolutions, the TV standard and the HDTV mode.
	/// </summary>
	internal partial class PageModeAndTVStandard : System.Windows.Forms.UserControl
	{
        #region Field
		/// <summary>
		/// Wizard configuration passed in by the caller; it is read again each time the page is
		/// shown, so changes made on other pages show up here.
		/// </summary>
		private AdapterConfiguration mConfig	= null;
		/// <summary>
		/// Snapshot of mConfig taken after the last rebuild; stays null until the first rebuild,
		/// and ShouldBeReInit compares against it.
		/// </summary>
		private AdapterConfiguration mPreviousConfig= null;
		private System.Windows.Forms.Panel PanelModeAndTVStandardHost;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.Label LabelWarning;
		private System.Windows.Forms.Label LabelDisplayResolutionHeader;
		private System.Windows.Forms.Panel PanelTVStandard;
		private System.Windows.Forms.ComboBox ComboBoxTVStandards;
		private System.Windows.Forms.Label LabelTVStandards;
		private System.Windows.Forms.Panel PanelEachDisplay;
		private System.Windows.Forms.ComboBox ComboBoxEachDisplay;
		private System.Windows.Forms.Label LabelEachDisplay;
		private System.Windows.Forms.Panel PanelDisplay2;
		private System.Windows.Forms.ComboBox ComboBoxDisplay2;
		private System.Windows.Forms.Label LabelDisplay2;
		private System.Windows.Forms.Panel PanelDisplay1;
		private System.Windows.Forms.ComboBox ComboBoxDisplay1;
		private System.Windows.Forms.Label LabelDisplay1;
		private System.Windows.Forms.Panel PanelHDTVMode;
		private System.Windows.Forms.ComboBox ComboBoxHDTVModes;
		private System.Windows.Forms.Label LabelHDTVModes;
        /// <summary>
        /// The filtered size list from AvailableModes must hold more than this many entries (three
        /// or more) to be used; otherwise InitComboBoxes falls back to AvailableRawModes.
        /// </summary>
        private readonly int MinimumAvailableModesCount = 2;
		#endregion

        #region OutputSettings
        /// <summary>
        /// Output settings of the first TV output found, or of the first attached output when there
        /// is none; looked up once and then reused, since its TVStandard is written as the user
        /// picks.
        /// </summary>
        private IOutputSettings mOutputSettings = null;
        #endregion

        #region FeaturesAdjust
        /// <summary>
        /// Adjuster for the first feature-adjustable HDTV output; while it is null, the HDTV panel
        /// stays hidden and nothing is added for it in GetObjectsToApply.
        /// </summary>
        private IFeaturesAdjuster mFeaturesAdjust = null;
        #endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region Constructor
		/// <summary>
		/// Only stores the configuration; no adapter queries run and no combos are filled until the
		/// page first becomes visible.
		/// </summary>
		public PageModeAndTVStandard(AdapterConfiguration config)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mConfig = config;
		}
		#endregion

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PageModeAndTVStandard));
			this.PanelModeAndTVStandardHost = new System.Windows.Forms.Panel();
			this.PanelHDTVMode = new System.Windows.Forms.Panel();
			this.ComboBoxHDTVModes = new System.Windows.Forms.ComboBox();
			this.LabelHDTVModes = new System.Windows.Forms.Label();
			this.PanelTVStandard = new System.Windows.Forms.Panel();
			this.ComboBoxTVStandards = new System.Windows.Forms.ComboBox();
			this.LabelTVStandards = new System.Windows.Forms.Label();
			this.PanelEachDisplay = new System.Windows.Forms.Panel();
			this.ComboBoxEachDisplay = new System.Windows.Forms.ComboBox();
			this.LabelEachDisplay = new System.Windows.Forms.Label();
			this.PanelDisplay2 = new System.Windows.Forms.Panel();
			this.ComboBoxDisplay2 = new System.Windows.Forms.ComboBox();
			this.LabelDisplay2 = new System.Windows.Forms.Label();
			this.PanelDisplay1 = new System.Windows.Forms.Panel();
			this.ComboBoxDisplay1 = new System.Windows.Forms.ComboBox();
			this.LabelDisplay1 = new System.Windows.Forms.Label();
			this.LabelDisplayResolutionHeader = new System.Windows.Forms.Label();
			this.LabelDescription = new System.Windows.Forms.Label();
			this.LabelWarning = new System.Windows.Forms.Label();
			this.PanelModeAndTVStandardHost.SuspendLayout();
			this.PanelHDTVMode.SuspendLayout();
			this.PanelTVStandard.SuspendLayout();
			this.PanelEachDisplay.SuspendLayout();
			this.PanelDisplay2.SuspendLayout();
			this.PanelDisplay1.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelModeAndTVStandardHost
			// 
			this.PanelModeAndTVStandardHost.AccessibleDescription = ((string)(resources.GetObject("PanelModeAndTVStandardHost.AccessibleDescription")));
			this.PanelModeAndTVStandardHost.AccessibleName = ((string)(resources.GetObject("PanelModeAndTVStandardHost.AccessibleName")));
			this.PanelModeAndTVStandardHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelModeAndTVStandardHost.Anchor")));
			this.PanelModeAndTVStandardHost.AutoScroll = ((bool)(resources.GetObject("PanelModeAndTVStandardHost.AutoScroll")));
			this.PanelModeAndTVStandardHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelModeAndTVStandardHost.AutoScrollMargin")));
			this.PanelModeAndTVStandardHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelModeAndTVStandardHost.AutoScrollMinSize")));
			this.PanelModeAndTVStandardHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelModeAndTVStandardHost.BackgroundImage")));
			this.PanelModeAndTVStandardHost.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.PanelHDTVMode,
																									  this.PanelTVStandard,
																									  this.PanelEachDisplay,
																									  this.PanelDisplay2,
																									  this.PanelDisplay1,
																									  this.LabelDisplayResolutionHeader});
			this.PanelModeAndTVStandardHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelModeAndTVStandardHost.Dock")));
			this.PanelModeAndTVStandardHost.Enabled = ((bool)(resources.GetObject("PanelModeAndTVStandardHost.Enabled")));
			this.PanelModeAndTVStandardHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelModeAndTVStandardHost.Font")));
			this.PanelModeAndTVStandardHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelModeAndTVStandardHost.ImeMode")));
			this.PanelModeAndTVStandardHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelModeAndTVStandardHost.Location")));
			this.PanelModeAndTVStandardHost.Name = "PanelModeAndTVStandardHost";
			this.PanelModeAndTVStandardHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelModeAndTVStandardHost.RightToLeft")));
			this.PanelModeAndTVStandardHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelModeAndTVStandardHost.Size")));
			this.PanelModeAndTVStandardHost.TabIndex = ((int)(resources.GetObject("PanelModeAndTVStandardHost.TabIndex")));
			this.PanelModeAndTVStandardHost.Text = resources.GetString("PanelModeAndTVStandardHost.Text");
			this.PanelModeAndTVStandardHost.Visible = ((bool)(resources.GetObject("PanelModeAndTVStandardHost.Visible")));
			// 
			// PanelHDTVMode
			// 
			this.PanelHDTVMode.AccessibleDescription = ((string)(resources.GetObject("PanelHDTVMode.AccessibleDescription")));
			this.PanelHDTVMode.AccessibleName = ((string)(resources.GetObject("PanelHDTVMode.AccessibleName")));
			this.PanelHDTVMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelHDTVMode.Anchor")));
			this.PanelHDTVMode.AutoScroll = ((bool)(resources.GetObject("PanelHDTVMode.AutoScroll")));
			this.PanelHDTVMode.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelHDTVMode.AutoScrollMargin")));
			this.PanelHDTVMode.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelHDTVMode.AutoScrollMinSize")));
			this.PanelHDTVMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelHDTVMode.BackgroundImage")));
			this.PanelHDTVMode.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.ComboBoxHDTVModes,
																						 this.LabelHDTVModes});
			this.PanelHDTVMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelHDTVMode.Dock")));
			this.PanelHDTVMode.Enabled = ((bool)(resources.GetObject("PanelHDTVMode.Enabled")));
			this.PanelHDTVMode.Font = ((System.Drawing.Font)(resources.GetObject("PanelHDTVMode.Font")));
			this.PanelHDTVMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelHDTVMode.ImeMode")));
			this.PanelHDTVMode.Location = ((System.Drawing.Point)(resources.GetObject("PanelHDTVMode.Location")));
			this.PanelHDTVMode.Name = "PanelHDTVMode";
			this.PanelHDTVMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelHDTVMode.RightToLeft")));
			this.PanelHDTVMode.Size = ((System.Drawing.Size)(resources.GetObject("PanelHDTVMode.Size")));
			this.PanelHDTVMode.TabIndex = ((int)(resources.GetObject("PanelHDTVMode.TabIndex")));
			this.PanelHDTVMode.Text = resources.GetString("PanelHDTVMode.Text");
			this.PanelHDTVMode.Visible = ((bool)(resources.GetObject("PanelHDTVMode.Visible")));
			// 
			// ComboBoxHDTVModes
			// 
			this.ComboBoxHDTVModes.AccessibleDescription = ((string)(resources.GetObject("ComboBoxHDTVModes.AccessibleDescription")));
			this.ComboBoxHDTVModes.AccessibleName = ((string)(resources.GetObject("ComboBoxHDTVModes.AccessibleName")));
			this.ComboBoxHDTVModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxHDTVModes.Anchor")));
			this.ComboBoxHDTVModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxHDTVModes.BackgroundImage")));
			this.ComboBoxHDTVModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxHDTVModes.Dock")));
			this.ComboBoxHDTVModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxHDTVModes.Enabled = ((bool)(resources.GetObject("ComboBoxHDTVModes.Enabled")));
			this.ComboBoxHDTVModes.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxHDTVModes.Font")));
			this.ComboBoxHDTVModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxHDTVModes.ImeMode")));
			this.ComboBoxHDTVModes.IntegralHeight = ((bool)(resources.GetObject("ComboBoxHDTVModes.IntegralHeight")));
			this.ComboBoxHDTVModes.ItemHeight = ((int)(resources.GetObject("ComboBoxHDTVModes.ItemHeight")));
			this.ComboBoxHDTVModes.Items.AddRange(new object[] {
																   resources.GetString("ComboBoxHDTVModes.Items.Items"),
																   resources.GetString("ComboBoxHDTVModes.Items.Items1"),
																   resources.GetString("ComboBoxHDTVModes.Items.Items2")});
			this.ComboBoxHDTVModes.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxHDTVModes.Location")));
			this.ComboBoxHDTVModes.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxHDTVModes.MaxDropDownItems")));
			this.ComboBoxHDTVModes.MaxLength = ((int)(resources.GetObject("ComboBoxHDTVModes.MaxLength")));
			this.ComboBoxHDTVModes.Name = "ComboBoxHDTVModes";
			this.ComboBoxHDTVModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxHDTVModes.RightToLeft")));
			this.ComboBoxHDTVModes.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxHDTVModes.Size")));
			this.ComboBoxHDTVModes.TabIndex = ((int)(resources.GetObject("ComboBoxHDTVModes.TabIndex")));
			this.ComboBoxHDTVModes.Text = resources.GetString("ComboBoxHDTVModes.Text");
			this.ComboBoxHDTVModes.Visible = ((bool)(resources.GetObject("ComboBoxHDTVModes.Visible")));
			this.ComboBoxHDTVModes.SelectedIndexChanged += new System.EventHandler(this.ComboBoxHDTVModes_SelectedIndexChanged);
			// 
			// LabelHDTVModes
			// 
			this.LabelHDTVModes.AccessibleDescription = ((string)(resources.GetObject("LabelHDTVModes.AccessibleDescription")));
			this.LabelHDTVModes.AccessibleName = ((string)(resources.GetObject("LabelHDTVModes.AccessibleName")));
			this.LabelHDTVModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelHDTVModes.Anchor")));
			this.LabelHDTVModes.AutoSize = ((bool)(resources.GetObject("LabelHDTVModes.AutoSize")));
			this.LabelHDTVModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelHDTVModes.Dock")));
			this.LabelHDTVModes.Enabled = ((bool)(resources.GetObject("LabelHDTVModes.Enabled")));
			this.LabelHDTVModes.Font = ((System.Drawing.Font)(resources.GetObject("LabelHDTVModes.Font")));
			this.LabelHDTVModes.Image = ((System.Drawing.Image)(resources.GetObject("LabelHDTVModes.Image")));
			this.LabelHDTVModes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHDTVModes.ImageAlign")));
			this.LabelHDTVModes.ImageIndex = ((int)(resources.GetObject("LabelHDTVModes.ImageIndex")));
			this.LabelHDTVModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelHDTVModes.ImeMode")));
			this.LabelHDTVModes.Location = ((System.Drawing.Point)(resources.GetObject("LabelHDTVModes.Location")));
			this.LabelHDTVModes.Name = "LabelHDTVModes";
			this.LabelHDTVModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelHDTVModes.RightToLeft")));
			this.LabelHDTVModes.Size = ((System.Drawing.Size)(resources.GetObject("LabelHDTVModes.Size")));
			this.LabelHDTVModes.TabIndex = ((int)(resources.GetObject("LabelHDTVModes.TabIndex")));
			this.LabelHDTVModes.Text = resources.GetString("LabelHDTVModes.Text");
			this.LabelHDTVModes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelHDTVModes.TextAlign")));
			this.LabelHDTVModes.Visible = ((bool)(resources.GetObject("LabelHDTVModes.Visible")));
			// 
			// PanelTVStandard
			// 
			this.PanelTVStandard.AccessibleDescription = ((string)(resources.GetObject("PanelTVStandard.AccessibleDescription")));
			this.PanelTVStandard.AccessibleName = ((string)(resources.GetObject("PanelTVStandard.AccessibleName")));
			this.PanelTVStandard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelTVStandard.Anchor")));
			this.PanelTVStandard.AutoScroll = ((bool)(resources.GetObject("PanelTVStandard.AutoScroll")));
			this.PanelTVStandard.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelTVStandard.AutoScrollMargin")));
			this.PanelTVStandard.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelTVStandard.AutoScrollMinSize")));
			this.PanelTVStandard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelTVStandard.BackgroundImage")));
			this.PanelTVStandard.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.ComboBoxTVStandards,
																						   this.LabelTVStandards});
			this.PanelTVStandard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTVStandard.Dock")));
			this.PanelTVStandard.Enabled = ((bool)(resources.GetObject("PanelTVStandard.Enabled")));
			this.PanelTVStandard.Font = ((System.Drawing.Font)(resources.GetObject("PanelTVStandard.Font")));
			this.PanelTVStandard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTVStandard.ImeMode")));
			this.PanelTVStandard.Location = ((System.Drawing.Point)(resources.GetObject("PanelTVStandard.Location")));
			this.PanelTVStandard.Name = "PanelTVStandard";
			this.PanelTVStandard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTVStandard.RightToLeft")));
			this.PanelTVStandard.Size = ((System.Drawing.Size)(resources.GetObject("PanelTVStandard.Size")));
			this.PanelTVStandard.TabIndex = ((int)(resources.GetObject("PanelTVStandard.TabIndex")));
			this.PanelTVStandard.Text = resources.GetString("PanelTVStandard.Text");
			this.PanelTVStandard.Visible = ((bool)(resources.GetObject("PanelTVStandard.Visible")));
			// 
			// ComboBoxTVStandards
			// 
			this.ComboBoxTVStandards.AccessibleDescription = ((string)(resources.GetObject("ComboBoxTVStandards.AccessibleDescription")));
			this.ComboBoxTVStandards.AccessibleName = ((string)(resources.GetObject("ComboBoxTVStandards.AccessibleName")));
			this.ComboBoxTVStandards.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxTVStandards.Anchor")));
			this.ComboBoxTVStandards.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxTVStandards.BackgroundImage")));
			this.ComboBoxTVStandards.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxTVStandards.Dock")));
			this.ComboBoxTVStandards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxTVStandards.Enabled = ((bool)(resources.GetObject("ComboBoxTVStandards.Enabled")));
			this.ComboBoxTVStandards.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxTVStandards.Font")));
			this.ComboBoxTVStandards.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxTVStandards.ImeMode")));
			this.ComboBoxTVStandards.IntegralHeight = ((bool)(resources.GetObject("ComboBoxTVStandards.IntegralHeight")));
			this.ComboBoxTVStandards.ItemHeight = ((int)(resources.GetObject("ComboBoxTVStandards.ItemHeight")));
			this.ComboBoxTVStandards.Items.AddRange(new object[] {
																	 resources.GetString("ComboBoxTVStandards.Items.Items"),
																	 resources.GetString("ComboBoxTVStandards.Items.Items1"),
																	 resources.GetString("ComboBoxTVStandards.Items.Items2")});
			this.ComboBoxTVStandards.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxTVStandards.Location")));
			this.ComboBoxTVStandards.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxTVStandards.MaxDropDownItems")));
			this.ComboBoxTVStandards.MaxLength = ((int)(resources.GetObject("ComboBoxTVStandards.MaxLength")));
			this.ComboBoxTVStandards.Name = "ComboBoxTVStandards";
			this.ComboBoxTVStandards.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxTVStandards.RightToLeft")));
			this.ComboBoxTVStandards.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxTVStandards.Size")));
			this.ComboBoxTVStandards.TabIndex = ((int)(resources.GetObject("ComboBoxTVStandards.TabIndex")));
			this.ComboBoxTVStandards.Text = resources.GetString("ComboBoxTVStandards.Text");
			this.ComboBoxTVStandards.Visible = ((bool)(resources.GetObject("ComboBoxTVStandards.Visible")));
			this.ComboBoxTVStandards.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTVStandards_SelectedIndexChanged);
			// 
			// LabelTVStandards
			// 
			this.LabelTVStandards.AccessibleDescription = ((string)(resources.GetObject("LabelTVStandards.AccessibleDescription")));
			this.LabelTVStandards.AccessibleName = ((string)(resources.GetObject("LabelTVStandards.AccessibleName")));
			this.LabelTVStandards.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTVStandards.Anchor")));
			this.LabelTVStandards.AutoSize = ((bool)(resources.GetObject("LabelTVStandards.AutoSize")));
			this.LabelTVStandards.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTVStandards.Dock")));
			this.LabelTVStandards.Enabled = ((bool)(resources.GetObject("LabelTVStandards.Enabled")));
			this.LabelTVStandards.Font = ((System.Drawing.Font)(resources.GetObject("LabelTVStandards.Font")));
			this.LabelTVStandards.Image = ((System.Drawing.Image)(resources.GetObject("LabelTVStandards.Image")));
			this.LabelTVStandards.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTVStandards.ImageAlign")));
			this.LabelTVStandards.ImageIndex = ((int)(resources.GetObject("LabelTVStandards.ImageIndex")));
			this.LabelTVStandards.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTVStandards.ImeMode")));
			this.LabelTVStandards.Location = ((System.Drawing.Point)(resources.GetObject("LabelTVStandards.Location")));
			this.LabelTVStandards.Name = "LabelTVStandards";
			this.LabelTVStandards.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTVStandards.RightToLeft")));
			this.LabelTVStandards.Size = ((System.Drawing.Size)(resources.GetObject("LabelTVStandards.Size")));
			this.LabelTVStandards.TabIndex = ((int)(resources.GetObject("LabelTVStandards.TabIndex")));
			this.LabelTVStandards.Text = resources.GetString("LabelTVStandards.Text");
			this.LabelTVStandards.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTVStandards.TextAlign")));
			this.LabelTVStandards.Visible = ((bool)(resources.GetObject("LabelTVStandards.Visible")));
			// 
			// PanelEachDisplay
			// 
			this.PanelEachDisplay.AccessibleDescription = ((string)(resources.GetObject("PanelEachDisplay.AccessibleDescription")));
			this.PanelEachDisplay.AccessibleName = ((string)(resources.GetObject("PanelEachDisplay.AccessibleName")));
			this.PanelEachDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelEachDisplay.Anchor")));
			this.PanelEachDisplay.AutoScroll = ((bool)(resources.GetObject("PanelEachDisplay.AutoScroll")));
			this.PanelEachDisplay.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelEachDisplay.AutoScrollMargin")));
			this.PanelEachDisplay.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelEachDisplay.AutoScrollMinSize")));
			this.PanelEachDisplay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelEachDisplay.BackgroundImage")));
			this.PanelEachDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.ComboBoxEachDisplay,
																						   this.LabelEachDisplay});
			this.PanelEachDisplay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelEachDisplay.Dock")));
			this.PanelEachDisplay.Enabled = ((bool)(resources.GetObject("PanelEachDisplay.Enabled")));
			this.PanelEachDisplay.Font = ((System.Drawing.Font)(resources.GetObject("PanelEachDisplay.Font")));
			this.PanelEachDisplay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelEachDisplay.ImeMode")));
			this.PanelEachDisplay.Location = ((System.Drawing.Point)(resources.GetObject("PanelEachDisplay.Location")));
			this.PanelEachDisplay.Name = "PanelEachDisplay";
			this.PanelEachDisplay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelEachDisplay.RightToLeft")));
			this.PanelEachDisplay.Size = ((System.Drawing.Size)(resources.GetObject("PanelEachDisplay.Size")));
			this.PanelEachDisplay.TabIndex = ((int)(resources.GetObject("PanelEachDisplay.TabIndex")));
			this.PanelEachDisplay.Text = resources.GetString("PanelEachDisplay.Text");
			this.PanelEachDisplay.Visible = ((bool)(resources.GetObject("PanelEachDisplay.Visible")));
			// 
			// ComboBoxEachDisplay
			// 
			this.ComboBoxEachDisplay.AccessibleDescription = ((string)(resources.GetObject("ComboBoxEachDisplay.AccessibleDescription")));
			this.ComboBoxEachDisplay.AccessibleName = ((string)(resources.GetObject("ComboBoxEachDisplay.AccessibleName")));
			this.ComboBoxEachDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxEachDisplay.Anchor")));
			this.ComboBoxEachDisplay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxEachDisplay.BackgroundImage")));
			this.ComboBoxEachDisplay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxEachDisplay.Dock")));
			this.ComboBoxEachDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxEachDisplay.Enabled = ((bool)(resources.GetObject("ComboBoxEachDisplay.Enabled")));
			this.ComboBoxEachDisplay.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxEachDisplay.Font")));
			this.ComboBoxEachDisplay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxEachDisplay.ImeMode")));
			this.ComboBoxEachDisplay.IntegralHeight = ((bool)(resources.GetObject("ComboBoxEachDisplay.IntegralHeight")));
			this.ComboBoxEachDisplay.ItemHeight = ((int)(resources.GetObject("ComboBoxEachDisplay.ItemHeight")));
			this.ComboBoxEachDisplay.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxEachDisplay.Location")));
			this.ComboBoxEachDisplay.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxEachDisplay.MaxDropDownItems")));
			this.ComboBoxEachDisplay.MaxLength = ((int)(resources.GetObject("ComboBoxEachDisplay.MaxLength")));
			this.ComboBoxEachDisplay.Name = "ComboBoxEachDisplay";
			this.ComboBoxEachDisplay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxEachDisplay.RightToLeft")));
			this.ComboBoxEachDisplay.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxEachDisplay.Size")));
			this.ComboBoxEachDisplay.TabIndex = ((int)(resources.GetObject("ComboBoxEachDisplay.TabIndex")));
			this.ComboBoxEachDisplay.Text = resources.GetString("ComboBoxEachDisplay.Text");
			this.ComboBoxEachDisplay.Visible = ((bool)(resources.GetObject("ComboBoxEachDisplay.Visible")));
			// 
			// LabelEachDisplay
			// 
			this.LabelEachDisplay.AccessibleDescription = ((string)(resources.GetObject("LabelEachDisplay.AccessibleDescription")));
			this.LabelEachDisplay.AccessibleName = ((string)(resources.GetObject("LabelEachDisplay.AccessibleName")));
			this.LabelEachDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelEachDisplay.Anchor")));
			this.LabelEachDisplay.AutoSize = ((bool)(resources.GetObject("LabelEachDisplay.AutoSize")));
			this.LabelEachDisplay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelEachDisplay.Dock")));
			this.LabelEachDisplay.Enabled = ((bool)(resources.GetObject("LabelEachDisplay.Enabled")));
			this.LabelEachDisplay.Font = ((System.Drawing.Font)(resources.GetObject("LabelEachDisplay.Font")));
			this.LabelEachDisplay.Image = ((System.Drawing.Image)(resources.GetObject("LabelEachDisplay.Image")));
			this.LabelEachDisplay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelEachDisplay.ImageAlign")));
			this.LabelEachDisplay.ImageIndex = ((int)(resources.GetObject("LabelEachDisplay.ImageIndex")));
			this.LabelEachDisplay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelEachDisplay.ImeMode")));
			this.LabelEachDisplay.Location = ((System.Drawing.Point)(resources.GetObject("LabelEachDisplay.Location")));
			this.LabelEachDisplay.Name = "LabelEachDisplay";
			this.LabelEachDisplay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelEachDisplay.RightToLeft")));
			this.LabelEachDisplay.Size = ((System.Drawing.Size)(resources.GetObject("LabelEachDisplay.Size")));
			this.LabelEachDisplay.TabIndex = ((int)(resources.GetObject("LabelEachDisplay.TabIndex")));
			this.LabelEachDisplay.Text = resources.GetString("LabelEachDisplay.Text");
			this.LabelEachDisplay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelEachDisplay.TextAlign")));
			this.LabelEachDisplay.Visible = ((bool)(resources.GetObject("LabelEachDisplay.Visible")));
			// 
			// PanelDisplay2
			// 
			this.PanelDisplay2.AccessibleDescription = ((string)(resources.GetObject("PanelDisplay2.AccessibleDescription")));
			this.PanelDisplay2.AccessibleName = ((string)(resources.GetObject("PanelDisplay2.AccessibleName")));
			this.PanelDisplay2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDisplay2.Anchor")));
			this.PanelDisplay2.AutoScroll = ((bool)(resources.GetObject("PanelDisplay2.AutoScroll")));
			this.PanelDisplay2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDisplay2.AutoScrollMargin")));
			this.PanelDisplay2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDisplay2.AutoScrollMinSize")));
			this.PanelDisplay2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDisplay2.BackgroundImage")));
			this.PanelDisplay2.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.ComboBoxDisplay2,
																						 this.LabelDisplay2});
			this.PanelDisplay2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDisplay2.Dock")));
			this.PanelDisplay2.Enabled = ((bool)(resources.GetObject("PanelDisplay2.Enabled")));
			this.PanelDisplay2.Font = ((System.Drawing.Font)(resources.GetObject("PanelDisplay2.Font")));
			this.PanelDisplay2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDisplay2.ImeMode")));
			this.PanelDisplay2.Location = ((System.Drawing.Point)(resources.GetObject("PanelDisplay2.Location")));
			this.PanelDisplay2.Name = "PanelDisplay2";
			this.PanelDisplay2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDisplay2.RightToLeft")));
			this.PanelDisplay2.Size = ((System.Drawing.Size)(resources.GetObject("PanelDisplay2.Size")));
			this.PanelDisplay2.TabIndex = ((int)(resources.GetObject("PanelDisplay2.TabIndex")));
			this.PanelDisplay2.Text = resources.GetString("PanelDisplay2.Text");
			this.PanelDisplay2.Visible = ((bool)(resources.GetObject("PanelDisplay2.Visible")));
			// 
			// ComboBoxDisplay2
			// 
			this.ComboBoxDisplay2.AccessibleDescription = ((string)(resources.GetObject("ComboBoxDisplay2.AccessibleDescription")));
			this.ComboBoxDisplay2.AccessibleName = ((string)(resources.GetObject("ComboBoxDisplay2.AccessibleName")));
			this.ComboBoxDisplay2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxDisplay2.Anchor")));
			this.ComboBoxDisplay2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxDisplay2.BackgroundImage")));
			this.ComboBoxDisplay2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxDisplay2.Dock")));
			this.ComboBoxDisplay2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxDisplay2.Enabled = ((bool)(resources.GetObject("ComboBoxDisplay2.Enabled")));
			this.ComboBoxDisplay2.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxDisplay2.Font")));
			this.ComboBoxDisplay2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxDisplay2.ImeMode")));
			this.ComboBoxDisplay2.IntegralHeight = ((bool)(resources.GetObject("ComboBoxDisplay2.IntegralHeight")));
			this.ComboBoxDisplay2.ItemHeight = ((int)(resources.GetObject("ComboBoxDisplay2.ItemHeight")));
			this.ComboBoxDisplay2.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxDisplay2.Location")));
			this.ComboBoxDisplay2.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxDisplay2.MaxDropDownItems")));
			this.ComboBoxDisplay2.MaxLength = ((int)(resources.GetObject("ComboBoxDisplay2.MaxLength")));
			this.ComboBoxDisplay2.Name = "ComboBoxDisplay2";
			this.ComboBoxDisplay2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxDisplay2.RightToLeft")));
			this.ComboBoxDisplay2.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxDisplay2.Size")));
			this.ComboBoxDisplay2.TabIndex = ((int)(resources.GetObject("ComboBoxDisplay2.TabIndex")));
			this.ComboBoxDisplay2.Text = resources.GetString("ComboBoxDisplay2.Text");
			this.ComboBoxDisplay2.Visible = ((bool)(resources.GetObject("ComboBoxDisplay2.Visible")));
			// 
			// LabelDisplay2
			// 
			this.LabelDisplay2.AccessibleDescription = ((string)(resources.GetObject("LabelDisplay2.AccessibleDescription")));
			this.LabelDisplay2.AccessibleName = ((string)(resources.GetObject("LabelDisplay2.AccessibleName")));
			this.LabelDisplay2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDisplay2.Anchor")));
			this.LabelDisplay2.AutoSize = ((bool)(resources.GetObject("LabelDisplay2.AutoSize")));
			this.LabelDisplay2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDisplay2.Dock")));
			this.LabelDisplay2.Enabled = ((bool)(resources.GetObject("LabelDisplay2.Enabled")));
			this.LabelDisplay2.Font = ((System.Drawing.Font)(resources.GetObject("LabelDisplay2.Font")));
			this.LabelDisplay2.Image = ((System.Drawing.Image)(resources.GetObject("LabelDisplay2.Image")));
			this.LabelDisplay2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplay2.ImageAlign")));
			this.LabelDisplay2.ImageIndex = ((int)(resources.GetObject("LabelDisplay2.ImageIndex")));
			this.LabelDisplay2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDisplay2.ImeMode")));
			this.LabelDisplay2.Location = ((System.Drawing.Point)(resources.GetObject("LabelDisplay2.Location")));
			this.LabelDisplay2.Name = "LabelDisplay2";
			this.LabelDisplay2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDisplay2.RightToLeft")));
			this.LabelDisplay2.Size = ((System.Drawing.Size)(resources.GetObject("LabelDisplay2.Size")));
			this.LabelDisplay2.TabIndex = ((int)(resources.GetObject("LabelDisplay2.TabIndex")));
			this.LabelDisplay2.Text = resources.GetString("LabelDisplay2.Text");
			this.LabelDisplay2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplay2.TextAlign")));
			this.LabelDisplay2.Visible = ((bool)(resources.GetObject("LabelDisplay2.Visible")));
			// 
			// PanelDisplay1
			// 
			this.PanelDisplay1.AccessibleDescription = ((string)(resources.GetObject("PanelDisplay1.AccessibleDescription")));
			this.PanelDisplay1.AccessibleName = ((string)(resources.GetObject("PanelDisplay1.AccessibleName")));
			this.PanelDisplay1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDisplay1.Anchor")));
			this.PanelDisplay1.AutoScroll = ((bool)(resources.GetObject("PanelDisplay1.AutoScroll")));
			this.PanelDisplay1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDisplay1.AutoScrollMargin")));
			this.PanelDisplay1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDisplay1.AutoScrollMinSize")));
			this.PanelDisplay1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDisplay1.BackgroundImage")));
			this.PanelDisplay1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.ComboBoxDisplay1,
																						 this.LabelDisplay1});
			this.PanelDisplay1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDisplay1.Dock")));
			this.PanelDisplay1.Enabled = ((bool)(resources.GetObject("PanelDisplay1.Enabled")));
			this.PanelDisplay1.Font = ((System.Drawing.Font)(resources.GetObject("PanelDisplay1.Font")));
			this.PanelDisplay1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDisplay1.ImeMode")));
			this.PanelDisplay1.Location = ((System.Drawing.Point)(resources.GetObject("PanelDisplay1.Location")));
			this.PanelDisplay1.Name = "PanelDisplay1";
			this.PanelDisplay1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDisplay1.RightToLeft")));
			this.PanelDisplay1.Size = ((System.Drawing.Size)(resources.GetObject("PanelDisplay1.Size")));
			this.PanelDisplay1.TabIndex = ((int)(resources.GetObject("PanelDisplay1.TabIndex")));
			this.PanelDisplay1.Text = resources.GetString("PanelDisplay1.Text");
			this.PanelDisplay1.Visible = ((bool)(resources.GetObject("PanelDisplay1.Visible")));
			// 
			// ComboBoxDisplay1
			// 
			this.ComboBoxDisplay1.AccessibleDescription = ((string)(resources.GetObject("ComboBoxDisplay1.AccessibleDescription")));
			this.ComboBoxDisplay1.AccessibleName = ((string)(resources.GetObject("ComboBoxDisplay1.AccessibleName")));
			this.ComboBoxDisplay1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxDisplay1.Anchor")));
			this.ComboBoxDisplay1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxDisplay1.BackgroundImage")));
			this.ComboBoxDisplay1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxDisplay1.Dock")));
			this.ComboBoxDisplay1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxDisplay1.Enabled = ((bool)(resources.GetObject("ComboBoxDisplay1.Enabled")));
			this.ComboBoxDisplay1.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxDisplay1.Font")));
			this.ComboBoxDisplay1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxDisplay1.ImeMode")));
			this.ComboBoxDisplay1.IntegralHeight = ((bool)(resources.GetObject("ComboBoxDisplay1.IntegralHeight")));
			this.ComboBoxDisplay1.ItemHeight = ((int)(resources.GetObject("ComboBoxDisplay1.ItemHeight")));
			this.ComboBoxDisplay1.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxDisplay1.Location")));
			this.ComboBoxDisplay1.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxDisplay1.MaxDropDownItems")));
			this.ComboBoxDisplay1.MaxLength = ((int)(resources.GetObject("ComboBoxDisplay1.MaxLength")));
			this.ComboBoxDisplay1.Name = "ComboBoxDisplay1";
			this.ComboBoxDisplay1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxDisplay1.RightToLeft")));
			this.ComboBoxDisplay1.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxDisplay1.Size")));
			this.ComboBoxDisplay1.TabIndex = ((int)(resources.GetObject("ComboBoxDisplay1.TabIndex")));
			this.ComboBoxDisplay1.Text = resources.GetString("ComboBoxDisplay1.Text");
			this.ComboBoxDisplay1.Visible = ((bool)(resources.GetObject("ComboBoxDisplay1.Visible")));
			// 
			// LabelDisplay1
			// 
			this.LabelDisplay1.AccessibleDescription = ((string)(resources.GetObject("LabelDisplay1.AccessibleDescription")));
			this.LabelDisplay1.AccessibleName = ((string)(resources.GetObject("LabelDisplay1.AccessibleName")));
			this.LabelDisplay1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDisplay1.Anchor")));
			this.LabelDisplay1.AutoSize = ((bool)(resources.GetObject("LabelDisplay1.AutoSize")));
			this.LabelDisplay1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDisplay1.Dock")));
			this.LabelDisplay1.Enabled = ((bool)(resources.GetObject("LabelDisplay1.Enabled")));
			this.LabelDisplay1.Font = ((System.Drawing.Font)(resources.GetObject("LabelDisplay1.Font")));
			this.LabelDisplay1.Image = ((System.Drawing.Image)(resources.GetObject("LabelDisplay1.Image")));
			this.LabelDisplay1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplay1.ImageAlign")));
			this.LabelDisplay1.ImageIndex = ((int)(resources.GetObject("LabelDisplay1.ImageIndex")));
			this.LabelDisplay1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDisplay1.ImeMode")));
			this.LabelDisplay1.Location = ((System.Drawing.Point)(resources.GetObject("LabelDisplay1.Location")));
			this.LabelDisplay1.Name = "LabelDisplay1";
			this.LabelDisplay1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDisplay1.RightToLeft")));
			this.LabelDisplay1.Size = ((System.Drawing.Size)(resources.GetObject("LabelDisplay1.Size")));
			this.LabelDisplay1.TabIndex = ((int)(resources.GetObject("LabelDisplay1.TabIndex")));
			this.LabelDisplay1.Text = resources.GetString("LabelDisplay1.Text");
			this.LabelDisplay1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplay1.TextAlign")));
			this.LabelDisplay1.Visible = ((bool)(resources.GetObject("LabelDisplay1.Visible")));
			// 
			// LabelDisplayResolutionHeader
			// 
			this.LabelDisplayResolutionHeader.AccessibleDescription = ((string)(resources.GetObject("LabelDisplayResolutionHeader.AccessibleDescription")));
			this.LabelDisplayResolutionHeader.AccessibleName = ((string)(resources.GetObject("LabelDisplayResolutionHeader.AccessibleName")));
			this.LabelDisplayResolutionHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelDisplayResolutionHeader.Anchor")));
			this.LabelDisplayResolutionHeader.AutoSize = ((bool)(resources.GetObject("LabelDisplayResolutionHeader.AutoSize")));
			this.LabelDisplayResolutionHeader.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelDisplayResolutionHeader.Dock")));
			this.LabelDisplayResolutionHeader.Enabled = ((bool)(resources.GetObject("LabelDisplayResolutionHeader.Enabled")));
			this.LabelDisplayResolutionHeader.Font = ((System.Drawing.Font)(resources.GetObject("LabelDisplayResolutionHeader.Font")));
			this.LabelDisplayResolutionHeader.Image = ((System.Drawing.Image)(resources.GetObject("LabelDisplayResolutionHeader.Image")));
			this.LabelDisplayResolutionHeader.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplayResolutionHeader.ImageAlign")));
			this.LabelDisplayResolutionHeader.ImageIndex = ((int)(resources.GetObject("LabelDisplayResolutionHeader.ImageIndex")));
			this.LabelDisplayResolutionHeader.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelDisplayResolutionHeader.ImeMode")));
			this.LabelDisplayResolutionHeader.Location = ((System.Drawing.Point)(resources.GetObject("LabelDisplayResolutionHeader.Location")));
			this.LabelDisplayResolutionHeader.Name = "LabelDisplayResolutionHeader";
			this.LabelDisplayResolutionHeader.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelDisplayResolutionHeader.RightToLeft")));
			this.LabelDisplayResolutionHeader.Size = ((System.Drawing.Size)(resources.GetObject("LabelDisplayResolutionHeader.Size")));
			this.LabelDisplayResolutionHeader.TabIndex = ((int)(resources.GetObject("LabelDisplayResolutionHeader.TabIndex")));
			this.LabelDisplayResolutionHeader.Text = resources.GetString("LabelDisplayResolutionHeader.Text");
			this.LabelDisplayResolutionHeader.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelDisplayResolutionHeader.TextAlign")));
			this.LabelDisplayResolutionHeader.Visible = ((bool)(resources.GetObject("LabelDisplayResolutionHeader.Visible")));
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
			// LabelWarning
			// 
			this.LabelWarning.AccessibleDescription = ((string)(resources.GetObject("LabelWarning.AccessibleDescription")));
			this.LabelWarning.AccessibleName = ((string)(resources.GetObject("LabelWarning.AccessibleName")));
			this.LabelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelWarning.Anchor")));
			this.LabelWarning.AutoSize = ((bool)(resources.GetObject("LabelWarning.AutoSize")));
			this.LabelWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelWarning.Dock")));
			this.LabelWarning.Enabled = ((bool)(resources.GetObject("LabelWarning.Enabled")));
			this.LabelWarning.Font = ((System.Drawing.Font)(resources.GetObject("LabelWarning.Font")));
			this.LabelWarning.Image = ((System.Drawing.Image)(resources.GetObject("LabelWarning.Image")));
			this.LabelWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelWarning.ImageAlign")));
			this.LabelWarning.ImageIndex = ((int)(resources.GetObject("LabelWarning.ImageIndex")));
			this.LabelWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelWarning.ImeMode")));
			this.LabelWarning.Location = ((System.Drawing.Point)(resources.GetObject("LabelWarning.Location")));
			this.LabelWarning.Name = "LabelWarning";
			this.LabelWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelWarning.RightToLeft")));
			this.LabelWarning.Size = ((System.Drawing.Size)(resources.GetObject("LabelWarning.Size")));
			this.LabelWarning.TabIndex = ((int)(resources.GetObject("LabelWarning.TabIndex")));
			this.LabelWarning.Text = resources.GetString("LabelWarning.Text");
			this.LabelWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelWarning.TextAlign")));
			this.LabelWarning.Visible = ((bool)(resources.GetObject("LabelWarning.Visible")));
			// 
			// PageModeAndTVStandard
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
																		  this.LabelWarning,
																		  this.PanelModeAndTVStandardHost,
																		  this.LabelDescription});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PageModeAndTVStandard";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PageModeAndTVStandard_VisibleChanged);
			this.PanelModeAndTVStandardHost.ResumeLayout(false);
			this.PanelHDTVMode.ResumeLayout(false);
			this.PanelTVStandard.ResumeLayout(false);
			this.PanelEachDisplay.ResumeLayout(false);
			this.PanelDisplay2.ResumeLayout(false);
			this.PanelDisplay1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

        #region Events

        /// <summary>
        /// Init the control
        /// </summary>
        private void PageModeAndTVStandard_VisibleChanged(object sender, System.EventArgs e)
		{
			// VisibleChanged also fires when the page is hidden; only the transition to visible
			// does any work.
			if (Visible)
			{	
                // The output lookup runs until both objects are set; once the fallback below fills
                // mOutputSettings, later shows only repeat it while no HDTV adjuster has been
                // found.
                if (mOutputSettings == null || mFeaturesAdjust == null)
                {
                    IPowerDeskCompatibleAdapter pwdkAdapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);

                    foreach (IOutput output in pwdkAdapter.Outputs)
                    {
                        IPowerDeskCompatibleMonitor pwdkMonitor = output.PowerDeskCompatibleMonitor;
                        
                        // The null check means the first TV output wins when several are attached.
                        if (mOutputSettings == null && pwdkMonitor.Type == MonitorType.TVMonitor)
                        {
                            mOutputSettings = OutputSettings.FromOutput(output);
                        }

                        if (mFeaturesAdjust == null && output.PowerDeskCompatibleMonitor.FeaturesAdjustable && pwdkMonitor.Type == MonitorType.HiDefTVMonitor)
                        {
                            // The adjuster comes from a singleton factory keyed by adapter and
                            // output.
                            mFeaturesAdjust = FeaturesAdjusterSingleton.GetInstance(pwdkAdapter, output);
                        }

                        // Stops scanning once both objects are known.
                        if (mOutputSettings != null && mFeaturesAdjust != null)
                        {
                            break;
                        }
                    }

                    // With no TV output, the first attached output is used so mOutputSettings is
                    // never null afterwards; the TV panel still stays hidden because no TV monitor
                    // is attached.
                    if (mOutputSettings == null)
                    {
                        mOutputSettings = OutputSettings.FromOutput(pwdkAdapter.AttachedOutputs[0]);
                    }

                }

				// Skipping the rebuild keeps what the user already selected on this page when the
				// relevant configuration is unchanged.
				if ( ShouldBeReInit )
				{
					InitAllControls();
				}
			}
		}

		private bool ShouldBeReInit
		{
			get
			{
				// Example: on the first show mPreviousConfig is null, so this is true; on
				// returning with the same usage mode and the same Monitors value, it is false.
				bool result = false;

				if (mPreviousConfig == null)
				{
					result = true;
				}
				else if (mConfig.DesktopUsageMode != this.mPreviousConfig.DesktopUsageMode || mConfig.Monitors != this.mPreviousConfig.Monitors)
				{
					result = true;
				}

				return result;
			}
		}

		private void InitAllControls()
		{
			InitModesControls();
			InitTVStandardControls();
			InitHDTVControls();
			// The snapshot is taken after all three sections are built, so the next ShouldBeReInit
			// compares against what is now on screen.
			mPreviousConfig = (AdapterConfiguration)mConfig.Clone();	
		}

		/// <summary>
		/// Init the TV standard combobox
		/// </summary>
		private void InitTVStandardControls()
		{
			bool showTheControl = false;
			
			//The control is only visible when there is a tv monitor.
			if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
			{
				IPowerDeskCompatibleAdapter pwdkAdapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
				showTheControl = pwdkAdapter.IsMonitorTypeAttached(MonitorType.TVMonitor);
			}

            // The panel needs both an attached TV monitor and output settings that support a TV
            // standard.
            if (showTheControl && mOutputSettings.IsSupported(OutputSettingsId.TVStandard))
			{
				// Items are cleared because this runs again on every rebuild.
				ComboBoxTVStandards.Items.Clear();
				PanelTVStandard.Visible = true;

                TVStandard[] supportedTVStandards = mOutputSettings.SupportedTVStandards;

                // Supported standards are always added in the fixed order NTSC, PAL, PAL60; for
                // example, support for PAL and NTSC yields the items NTSC, PAL.
                if (Array.IndexOf(supportedTVStandards, TVStandard.NTSC) != -1)
				{
					ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC"));
				}

                if (Array.IndexOf(supportedTVStandards, TVStandard.PAL) != -1)
                {
					ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL"));
				}

                if (Array.IndexOf(supportedTVStandards, TVStandard.PAL60) != -1)
				{
					ComboBoxTVStandards.Items.Add(StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60"));
				}

				// When the standard can't be adjusted, the combo is still shown with the current
				// value, but it is disabled.
				ComboBoxTVStandards.Enabled = mOutputSettings.IsAdjustable(OutputSettingsId.TVStandard);
    
				string currentTVStandard = "";

                // The current standard is turned into its localized label so it can be matched
                // against the item text; any other value is shown as NTSC.
                switch (mOutputSettings.TVStandard)
				{	
                    case TVStandard.NTSC:
						currentTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC");
						break;
                    case TVStandard.PAL:
						currentTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL");
						break;
                    case TVStandard.PAL60:
						currentTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60");
						break;
					default:
                        currentTVStandard = StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC");
						break;
				}

				// Changing SelectedIndex raises SelectedIndexChanged, which runs
				// SaveTVStandardToApply, so the preselected label is written back into
				// mOutputSettings during setup.
				ComboBoxTVStandards.SelectedIndex = 0;
				/*
				 * Find the currentTVStandard in the combo box, if not exist, use the first one in the combo box.
				 */
				for (int i = 0; i < ComboBoxTVStandards.Items.Count; i++)
				{
					// Items are matched by label text; the loop doesn't break, so if two items
					// match, the last one is selected.
					if(currentTVStandard == (string)ComboBoxTVStandards.Items[i])
					{
						ComboBoxTVStandards.SelectedIndex = i;
					}
				}
			}
			else
			{
				PanelTVStandard.Visible = false;
			}
		}
		
		private void InitHDTVControls()
		{
			bool showTheControl = false;
			
			//The control is only visible when there is a hi-def tv monitor.
			if (PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
			{
				IPowerDeskCompatibleAdapter pwdkAdapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
				showTheControl = pwdkAdapter.IsMonitorTypeAttached(MonitorType.HiDefTVMonitor);
			}

			// Besides an attached HDTV monitor, an adjuster must have been found in
			// VisibleChanged.
			if (showTheControl && mFeaturesAdjust != null)
			{
				ComboBoxHDTVModes.Items.Clear();
				PanelHDTVMode.Visible = true;

                // The supported modes are copied into an ArrayList and sorted with the elements'
                // own comparison, which sets the order of the drop-down.
                ArrayList supportedDisplayModeEx = new ArrayList(mFeaturesAdjust.DestinationAttributes.SupportedModes);
                supportedDisplayModeEx.Sort();

                foreach (DisplayModeEx displayMode in supportedDisplayModeEx)
                {
                    // Each combo item wraps the mode together with the monitor type, and keeps the
                    // underlying mode in Mode so it can be read back later.
                    LocalizableDisplayModeEx localizableDisplayModeEx = new LocalizableDisplayModeEx(displayMode, mFeaturesAdjust.Output.PowerDeskCompatibleMonitor.Type);
                    ComboBoxHDTVModes.Items.Add(localizableDisplayModeEx);
                }

				DisplayModeEx selectedMode = mFeaturesAdjust.DestinationAttributes.SelectedMode;
				
				// If the current mode is not among the supported ones, the first sorted mode is
				// preselected instead.
				if (supportedDisplayModeEx.Contains(selectedMode))
				{
					for (int i=0; i<ComboBoxHDTVModes.Items.Count; i++)
					{
                        LocalizableDisplayModeEx currentLocalizableDisplayModeEx = (LocalizableDisplayModeEx)ComboBoxHDTVModes.Items[i];
                        DisplayModeEx currentDisplayModeEx = currentLocalizableDisplayModeEx.Mode;

                        // Matching uses Equals against the adjuster's mode, not reference
                        // identity.
                        if (currentDisplayModeEx.Equals(selectedMode))
						{
							ComboBoxHDTVModes.SelectedItem = currentLocalizableDisplayModeEx;
							break;
						}
					}
				}
				else
				{
					ComboBoxHDTVModes.SelectedIndex = 0;
				}
			}
			else //I don't need to show this panel.
			{
				PanelHDTVMode.Visible = false;
			}
		}

		/// <summary>
		/// Init the mode comboboxes
		/// </summary>
		private void InitModesControls()
		{
			IPowerDeskCompatibleAdapter adp = PowerDeskCompatibleAdapter.FromAdapter(this.mConfig.Adapter);

			// Combos left hidden by this rebuild must not carry resolutions from an earlier layout.
			ComboBoxDisplay1.Tag = null;
			ComboBoxDisplay2.Tag = null;
			ComboBoxEachDisplay.Tag = null;
			
			// In multidisplay modes the displays can get separate combos; whether they do depends
			// on IsSecondResShouldBeAdjustedInIndependent.
			if (this.mConfig.DesktopUsageMode == DesktopUsageMode.MULTIDISPLAY_HORIZONTAL || this.mConfig.DesktopUsageMode == DesktopUsageMode.MULTIDISPLAY_VERTICAL || this.mConfig.DesktopUsageMode == DesktopUsageMode.MULTIDISPLAY_TVoverPC)
			{
                PanelDisplay1.Visible = true;
                PanelDisplay2.Visible = true;
                PanelEachDisplay.Visible = false;

                MoreAdapterInfo moreAdapterInfo = new MoreAdapterInfo(this.mConfig.Adapter);

                // Independent layout: Display1 and Display2 combos, each shown only if its display
                // has standard or raw modes.
                if (moreAdapterInfo.IsSecondResShouldBeAdjustedInIndependent(mConfig))
                {
                    if (adp.Displays[0].AvailableModes.Length > 0 || adp.Displays[0].AvailableRawModes.Length > 0)
                    {
                        InitComboBoxes(this.ComboBoxDisplay1, adp.Displays[0]);
                        PreSelectModeInComboBox(this.ComboBoxDisplay1);
                    }
                    else
                    {
                        this.PanelDisplay1.Visible = false;
                    }

                    if (adp.Displays.Length > 1)
                    {
                        if (adp.Displays[1].AvailableModes.Length > 0 || adp.Displays[1].AvailableRawModes.Length > 0)
                        {
                            this.InitComboBoxes(this.ComboBoxDisplay2, adp.Displays[1]);
                            this.PreSelectModeInComboBox(this.ComboBoxDisplay2);
                        }
                        else
                        {
                            this.PanelDisplay2.Visible = false;
                        }
                    }
                    else
                    {
                        this.PanelDisplay2.Visible = false;
                    }
                    // Returning here keeps the shared single-combo layout below from overriding
                    // the panel visibility just set.
                    return;
                }
				
				// When not independent but several displays exist, one shared combo is shown;
				// GetObjectsToApply then copies its resolution to the second display.
				if (mConfig.Adapter.Displays.Length > 1)
				{
					PanelEachDisplay.Visible = true;
					PanelDisplay1.Visible = false;
					PanelDisplay2.Visible = false;

					if (adp.Displays[0].AvailableModes.Length > 0 || adp.Displays[0].AvailableRawModes.Length > 0)
					{
						InitComboBoxes(ComboBoxEachDisplay, adp.Displays[0] );
						PreSelectModeInComboBox(ComboBoxEachDisplay);
					}
					else
					{
						PanelEachDisplay.Visible = false;
					}
				}
				else
				{
					PanelEachDisplay.Visible = false;
					PanelDisplay1.Visible = true;
					PanelDisplay2.Visible = false;

					if (adp.Displays[0].AvailableModes.Length > 0 || adp.Displays[0].AvailableRawModes.Length > 0)
					{
						InitComboBoxes(ComboBoxDisplay1, adp.Displays[0] );
						PreSelectModeInComboBox(ComboBoxDisplay1);
					}
					else
					{
						PanelDisplay1.Visible = false;
					}
				}
			}
			else if (this.mConfig.DesktopUsageMode == DesktopUsageMode.TWIN_HORIZONTAL || this.mConfig.DesktopUsageMode == DesktopUsageMode.TWIN_VERTICAL || this.mConfig.DesktopUsageMode == DesktopUsageMode.MULTIPLE_TWIN || this.mConfig.DesktopUsageMode == DesktopUsageMode.TWIN_TVoverPC || this.mConfig.DesktopUsageMode == DesktopUsageMode.TWIN_TVoverBoth || this.mConfig.DesktopUsageMode == DesktopUsageMode.QUAD)
			{
				// Twin, TV-over and quad modes always use the single shared combo, built from the
				// first display's modes.
				PanelEachDisplay.Visible = true;
				PanelDisplay1.Visible = false;
				PanelDisplay2.Visible = false;

				if (adp.Displays[0].AvailableModes.Length > 0 || adp.Displays[0].AvailableRawModes.Length > 0)
				{
					InitComboBoxes(ComboBoxEachDisplay, adp.Displays[0] );
					PreSelectModeInComboBox(ComboBoxEachDisplay);
				}
				else
				{
					PanelEachDisplay.Visible = false;
				}
			}
			else
			{
				// Any other usage mode is treated as single display: only the Display1 combo is
				// shown.
				PanelEachDisplay.Visible = false;
				PanelDisplay1.Visible = true;
				PanelDisplay2.Visible = false;

				if (adp.Displays[0].AvailableModes.Length > 0 || adp.Displays[0].AvailableRawModes.Length > 0)
				{
					InitComboBoxes(ComboBoxDisplay1, adp.Displays[0] );
					PreSelectModeInComboBox(ComboBoxDisplay1);
				}
				else
				{
					PanelDisplay1.Visible = false;
				}
			}
		}

		/// <summary>
		/// Init the two comboboxes of each display
		/// </summary>
		private void InitComboBoxes(ComboBox combo, IDisplay display)
		{
			// Only the combo itself is hidden here; callers hide the surrounding panel on the same
			// condition.
			if (display.AvailableModes.Length <= 0 && display.AvailableRawModes.Length <= 0)
			{
				// Don't display the group if there are no available modes.
                combo.Visible = false;
				return;
			}

			combo.Items.Clear();

			// The highest pixel depth is found so that the size list is built from the modes at
			// that depth.
			int pixelDepth = 0;
			//work out the max pixel depth
			foreach (Mode mode in display.AvailableModes)
			{
				if (mode.PixelDepth > pixelDepth)
				{
					pixelDepth = mode.PixelDepth;
				}
			}
			
			//only display a a resolution once (also exclude smaller resolutions...)
            // Use 800x600 as a threshold for small size modes

			ArrayList differentSizeModes = new ArrayList(this.GetDifferentSizeModes(display.AvailableModes, 800, 600, pixelDepth));

            //take either the available modes or the available raw modes
            ArrayList availableModesArrayList = new ArrayList();

            
            // Example: if the filtered list has 2 sizes (not more than 2), the raw modes are
            // listed instead; with 3 sizes, AvailableModes is kept.
            if (differentSizeModes.Count > MinimumAvailableModesCount)
            {
                //If we have enough modes in availableModes, use these modes.
                availableModesArrayList.AddRange(display.AvailableModes);
            }
            else
            {
                //Otherwise, add the availableRawModes.
                availableModesArrayList.AddRange(display.AvailableRawModes);
            }
            
			// The depth is worked out again because the raw mode list can have a different highest
			// depth.
			pixelDepth = 0;
            //work out the max pixel depth again
			foreach (Mode mode in availableModesArrayList)
			{
				if (mode.PixelDepth > pixelDepth)
				{
					pixelDepth = mode.PixelDepth;
				}
			}

            // This rebuilt list is both what the combo shows and what the Tag stores, so item i
            // always corresponds to Modes[i].
            differentSizeModes = new ArrayList(GetDifferentSizeModes((Mode[])availableModesArrayList.ToArray(typeof(Mode)),
                800, 600, pixelDepth));

			// The localized format receives the width as argument 0 and the height as argument 1.
			string resolutionFormat = StaticManagers.StringManager.GetString("PageModeAndTVStandard.Mode.WidthxHeight");
			foreach (Mode mode in differentSizeModes)
			{
				string resolution = string.Format(resolutionFormat, mode.Size.Width, mode.Size.Height);
				combo.Items.Add(resolution);
			}

			// A non-null Tag is what GetObjectsToApply uses to decide that a combo holds a
			// resolution to apply.
			combo.Tag = new ComboBoxData(display, (Mode[])differentSizeModes.ToArray(typeof(Mode)));
		}

		/// <summary>
		/// Returns a the associated instance of modechange given a combobox instance.
		/// </summary>
		private ModeChange GetModeChangeFromComboBox(ComboBox combo)
		{
			// Requires a selection, because SelectedIndex is used directly as an index into Modes.
			ComboBoxData cd = (ComboBoxData)combo.Tag;

			Size resolution = cd.Modes[combo.SelectedIndex].Size;
			int pixelDepth = 0;

			// A display attached to the desktop keeps its current pixel depth; otherwise the
			// highest depth among the listed modes is used, for example 32 when the listed modes
			// are at 16 and 32.
			if (cd.Display.AttachedToDesktop)
			{
				IAttachedDisplay aDisplay = AttachedDisplay.FromDisplay(cd.Display);
                pixelDepth = aDisplay.Mode.PixelDepth;
			}
			else
			{
				//work out the max pixel depth
				foreach (Mode mode in cd.Modes)
				{
					if (mode.PixelDepth > pixelDepth)
					{
						pixelDepth = mode.PixelDepth;
					}
				}
			}

			return new ModeChange(resolution, pixelDepth);
		}

		private void SaveTVStandardToApply()
		{
			// A hidden panel means no TV monitor is attached, so mOutputSettings is left
			// untouched.
			if (this.PanelTVStandard.Visible)
			{			
                // The standard is recovered by comparing the selected label with each localized
                // name, the reverse of the mapping in InitTVStandardControls.
                if ((string)this.ComboBoxTVStandards.Items[this.ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.NTSC"))
                {
                    mOutputSettings.TVStandard = TVStandard.NTSC;
                }
                
                if ((string)this.ComboBoxTVStandards.Items[this.ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL"))
                {
                    mOutputSettings.TVStandard = TVStandard.PAL;
                }
                
                if ((string)this.ComboBoxTVStandards.Items[this.ComboBoxTVStandards.SelectedIndex] == StaticManagers.StringManager.GetString("PageModeAndTVStandard.TVStandard.PAL60"))
                {
                    mOutputSettings.TVStandard = TVStandard.PAL60;
                }
			}
		}
		
		private void SaveHDTVModeToApply()
		{
			if (this.PanelHDTVMode.Visible)
			{
				// The selected item is always a LocalizableDisplayModeEx, because InitHDTVControls
				// adds only that type.
				DisplayModeEx modeToApply = ((LocalizableDisplayModeEx)this.ComboBoxHDTVModes.SelectedItem).Mode;
				
				// The destination mode is assigned only when it actually differs from the current
				// one.
				if (!mFeaturesAdjust.DestinationAttributes.SelectedMode.Equals(modeToApply))
				{
					mFeaturesAdjust.DestinationAttributes.SelectedMode = modeToApply;
				}
			}
		}

		/// <summary>
		/// Writing straight into mOutputSettings on each change means GetObjectsToApply never has
		/// to read this combo.
		/// </summary>
		private void ComboBoxTVStandards_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SaveTVStandardToApply();
		}
		
		private void ComboBoxHDTVModes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same pattern as the TV standard: the chosen mode is pushed into the adjuster at
			// once.
			SaveHDTVModeToApply();
		}
        #endregion

        #region Public methods
        /// <summary>
        /// This function returns the modes and features to apply in an array.
        /// </summary>
        /// <returns>an array of IApplicable containing the tv standard and the modes to apply</returns>
        internal IApplicable[] GetObjectsToApply() 
        {
            // Objects are collected in this order: output settings, HDTV adjuster, then mode
            // changes for Display1, Display2 and the shared combo.
            ArrayList objectsToApply = new ArrayList();
            
            IApplicable outputSettingsToAdd = this.mOutputSettings;
            // This is null only if the page has never been shown.
            if (outputSettingsToAdd != null)
                objectsToApply.Add(outputSettingsToAdd);

            IApplicable featuresAdjustToAdd = this.mFeaturesAdjust;
            if (featuresAdjustToAdd != null)
                objectsToApply.Add(featuresAdjustToAdd);

			if (ComboBoxDisplay1.Tag != null)
			{
				// The display is taken from the Tag, not from the adapter, so the mode goes to the
				// display whose modes were listed.
				ModeChange resolution1 = GetModeChangeFromComboBox(ComboBoxDisplay1);
				objectsToApply.Add(new ModeChangeApplicable( ((ComboBoxData)ComboBoxDisplay1.Tag).Display, resolution1));
			}

			if (ComboBoxDisplay2.Tag != null)
			{
				ModeChange resolution2 = GetModeChangeFromComboBox(ComboBoxDisplay2);
				objectsToApply.Add( new ModeChangeApplicable( ((ComboBoxData)ComboBoxDisplay2.Tag).Display, resolution2) );
			}

			if (ComboBoxEachDisplay.Tag != null)
			{
				ModeChange resolutionEach = GetModeChangeFromComboBox(ComboBoxEachDisplay) ;
				objectsToApply.Add(new ModeChangeApplicable( ((ComboBoxData)ComboBoxEachDisplay.Tag).Display, resolutionEach) );

                // A new MoreAdapterInfo asks the same question InitModesControls asked when it
                // chose the layout.
                MoreAdapterInfo moreAdapterInfo = new MoreAdapterInfo(this.mConfig.Adapter);

                // Example: in a twin mode with two displays, picking 1024x768 adds two
                // ModeChangeApplicable objects sharing one ModeChange, one for the Tag's display
                // and one for Displays[1].
                if (!moreAdapterInfo.IsSecondResShouldBeAdjustedInIndependent(mConfig))
                {
					if (this.mConfig.Adapter.Displays.Length > 1)
                    {
					    objectsToApply.Add(new ModeChangeApplicable(this.mConfig.Adapter.Displays[1], resolutionEach));
                    }
                }
			}

            // The ArrayList is turned into a typed IApplicable array for the wizard.
            return (IApplicable[])objectsToApply.ToArray(typeof (IApplicable));
        }
		#endregion
	}
}
