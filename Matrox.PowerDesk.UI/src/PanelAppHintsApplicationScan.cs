/*
 * Scans chosen drives on a worker thread for executables that match entries of a preset database
 * read from Presets.dat beside the program. It builds one row per application or game, each with a
 * path box, an assign check box and a preset drop-down. Each time the page is shown, the rows are
 * rebuilt from the presets and a fresh, unstarted scan thread is prepared; the Scan link then
 * starts, pauses or resumes it. The worker reports folders and matches through Invoke, so all
 * control changes run on the UI thread. On OK, checked rows go into the user hint database and to
 * the adapter, and the database is saved.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.AppHints;
using Matrox.PowerDesk.Devices;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	internal class PanelAppHintsApplicationScan : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
        /// <summary>
        /// Positions of the child controls inside each row panel, fixed by SetChildIndex in
        /// CreateAppPanel. Every lookup such as panel.Controls[mPathIndex] depends on them, and
        /// docking follows this order: the highest index docks first. So row 6 is the top line, 5
        /// the rightmost preset column, and so on down to 0, the path box that fills what is left.
        /// Changing one value moves that control and breaks every cast that reads the row.
        /// </summary>
        private const int mPathIndex = 0;
        private const int mLabelIndex = 1;
        private const int mLeftSeparatorIndex = 2;
        private const int mAssignIndex = 3;
        private const int mRightSeparatorIndex = 4;
        private const int mPresetsIndex = 5;
        private const int mTopSeparatorIndex = 6;

		/// <summary>
		/// Row geometry in pixels: row height, name column width, separator and check box widths,
		/// the height of the line above a row, and the preset column width.
		/// </summary>
		private const int mPanelHeight = 35;
		private const int mAppNameLabel = 170;
        private const int mSeparatorWith = 16;
        private const int mCheckBoxWith = 16;
        private const int mSeparatorLineHeight = 2;
        private const int mPresetsWith = 115;

        /// <summary>
        /// Folders picked in the drive dialog, written on the UI thread just before the worker
        /// starts and read only by Scan.
        /// </summary>
        private string[] mDriveToScan = null;

        enum OverwriteAction
        {
            Ask,
            OverwriteAll,
            OverwriteNone
        }

        /// <summary>
        /// Decides how AddPreset treats a path that already has hints. It is reset to Ask each time
        /// the page becomes visible, and it keeps any "yes to all" choice for the remaining rows of
        /// one OK click.
        /// </summary>
        private OverwriteAction mOverwriteAction = OverwriteAction.Ask;
        /// <summary>
        /// User hint database that OK writes into and saves; the owner must supply it through AppDB
        /// before OK is clicked.
        /// </summary>
        private AppHintsDB mAppHintsDB = null;

        /// <summary>
        /// Read-only catalogue of known presets, used for matching files and as the source of the
        /// modes copied into new entries.
        /// </summary>
        private AppHintsDB mPresetsDB = null;

        private System.ComponentModel.Container components = null;

		#region Win Form Designer Controls
        private ImageLink ImageLinkScan;
        private ImageLink ImageLinkOk;
        private ImageLink ImageLinkCancel;
        private RadioButton RadioButtonGames;
        private RadioButton RadioButtonApplications;
        private Panel PanelHeader;
        private Label LabelPreset;
        private Label LabelAssign;
        private Label LabelPath;
        private Label LabelAppName;
        private Panel PanelApplications;
        private Panel PanelGames;
        private Label LabelSeparatorLeft;
        private Label LabelSeparatorRight;
        private PathTextBox PathTextBoxProgress;

        #endregion

        /// <summary>
        /// Hands in the user hint database that AddPreset edits and ImageLinkOk_Click saves.
        /// </summary>
        public AppHintsDB AppDB { set{ mAppHintsDB = value; } }

        public PanelAppHintsApplicationScan()
		{
			InitializeComponent();
            FileSettingsReader presetSettingsReader = null;
            FileInfo excutableDirectory = new FileInfo(Application.ExecutablePath);
            // A root folder such as "C:\" already ends in a separator, giving "C:\Presets.dat";
            // "C:\Tools" needs one added, giving "C:\Tools\Presets.dat".
            if (excutableDirectory.DirectoryName.EndsWith("\\"))
            {
                presetSettingsReader = new FileSettingsReader(excutableDirectory.DirectoryName 
                    + "Presets.dat");
            }
            else
            {
                presetSettingsReader = new FileSettingsReader(excutableDirectory.DirectoryName 
                    + "\\Presets.dat");
            }
                

            // A null result here is what the VisibleChanged handler treats as missing presets,
            // disabling Scan and OK.
            mPresetsDB = AppHintsDB.FromReader(presetSettingsReader);
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelAppHintsApplicationScan));
            this.ImageLinkScan = new SolleNix.ImageLink();
            this.ImageLinkOk = new SolleNix.ImageLink();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.PanelHeader = new System.Windows.Forms.Panel();
            this.LabelSeparatorLeft = new System.Windows.Forms.Label();
            this.LabelAssign = new System.Windows.Forms.Label();
            this.LabelSeparatorRight = new System.Windows.Forms.Label();
            this.LabelPreset = new System.Windows.Forms.Label();
            this.LabelPath = new System.Windows.Forms.Label();
            this.LabelAppName = new System.Windows.Forms.Label();
            this.PanelApplications = new System.Windows.Forms.Panel();
            this.RadioButtonGames = new System.Windows.Forms.RadioButton();
            this.RadioButtonApplications = new System.Windows.Forms.RadioButton();
            this.PanelGames = new System.Windows.Forms.Panel();
            this.PathTextBoxProgress = new PathTextBox();
            this.PanelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImageLinkScan
            // 
            this.ImageLinkScan.AccessibleDescription = ((string)(resources.GetObject("ImageLinkScan.AccessibleDescription")));
            this.ImageLinkScan.AccessibleName = ((string)(resources.GetObject("ImageLinkScan.AccessibleName")));
            this.ImageLinkScan.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkScan.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkScan.Anchor")));
            this.ImageLinkScan.AutoScroll = ((bool)(resources.GetObject("ImageLinkScan.AutoScroll")));
            this.ImageLinkScan.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkScan.AutoScrollMargin")));
            this.ImageLinkScan.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkScan.AutoScrollMinSize")));
            this.ImageLinkScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkScan.BackgroundImage")));
            this.ImageLinkScan.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkScan.Dock")));
            this.ImageLinkScan.Enabled = ((bool)(resources.GetObject("ImageLinkScan.Enabled")));
            this.ImageLinkScan.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkScan.Font")));
            this.ImageLinkScan.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkScan.HoveringImage")));
            this.ImageLinkScan.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkScan.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkScan.Image")));
            this.ImageLinkScan.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkScan.ImeMode")));
            this.ImageLinkScan.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkScan.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkScan.Location")));
            this.ImageLinkScan.Name = "ImageLinkScan";
            this.ImageLinkScan.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkScan.RightToLeft")));
            this.ImageLinkScan.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkScan.Size")));
            this.ImageLinkScan.TabIndex = ((int)(resources.GetObject("ImageLinkScan.TabIndex")));
            this.ImageLinkScan.Text = resources.GetString("ImageLinkScan.Text");
            this.ImageLinkScan.Visible = ((bool)(resources.GetObject("ImageLinkScan.Visible")));
            this.ImageLinkScan.Click += new System.EventHandler(this.ImageLinkScan_Click);
            // 
            // ImageLinkOk
            // 
            this.ImageLinkOk.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOk.AccessibleDescription")));
            this.ImageLinkOk.AccessibleName = ((string)(resources.GetObject("ImageLinkOk.AccessibleName")));
            this.ImageLinkOk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOk.Anchor")));
            this.ImageLinkOk.AutoScroll = ((bool)(resources.GetObject("ImageLinkOk.AutoScroll")));
            this.ImageLinkOk.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.AutoScrollMargin")));
            this.ImageLinkOk.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.AutoScrollMinSize")));
            this.ImageLinkOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.BackgroundImage")));
            this.ImageLinkOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOk.Dock")));
            this.ImageLinkOk.Enabled = ((bool)(resources.GetObject("ImageLinkOk.Enabled")));
            this.ImageLinkOk.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOk.Font")));
            this.ImageLinkOk.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.HoveringImage")));
            this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.Image")));
            this.ImageLinkOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOk.ImeMode")));
            this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOk.Location")));
            this.ImageLinkOk.Name = "ImageLinkOk";
            this.ImageLinkOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOk.RightToLeft")));
            this.ImageLinkOk.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.Size")));
            this.ImageLinkOk.TabIndex = ((int)(resources.GetObject("ImageLinkOk.TabIndex")));
            this.ImageLinkOk.Text = resources.GetString("ImageLinkOk.Text");
            this.ImageLinkOk.Visible = ((bool)(resources.GetObject("ImageLinkOk.Visible")));
            this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCancel.AccessibleDescription")));
            this.ImageLinkCancel.AccessibleName = ((string)(resources.GetObject("ImageLinkCancel.AccessibleName")));
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkCancel.Anchor")));
            this.ImageLinkCancel.AutoScroll = ((bool)(resources.GetObject("ImageLinkCancel.AutoScroll")));
            this.ImageLinkCancel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMargin")));
            this.ImageLinkCancel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.AutoScrollMinSize")));
            this.ImageLinkCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.BackgroundImage")));
            this.ImageLinkCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkCancel.Dock")));
            this.ImageLinkCancel.Enabled = ((bool)(resources.GetObject("ImageLinkCancel.Enabled")));
            this.ImageLinkCancel.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkCancel.Font")));
            this.ImageLinkCancel.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.HoveringImage")));
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
            this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
            this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
            this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
            this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
            this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // PanelHeader
            // 
            this.PanelHeader.AccessibleDescription = ((string)(resources.GetObject("PanelHeader.AccessibleDescription")));
            this.PanelHeader.AccessibleName = ((string)(resources.GetObject("PanelHeader.AccessibleName")));
            this.PanelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelHeader.Anchor")));
            this.PanelHeader.AutoScroll = ((bool)(resources.GetObject("PanelHeader.AutoScroll")));
            this.PanelHeader.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelHeader.AutoScrollMargin")));
            this.PanelHeader.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelHeader.AutoScrollMinSize")));
            this.PanelHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelHeader.BackgroundImage")));
            this.PanelHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelHeader.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.LabelSeparatorLeft,
            this.LabelAssign,
            this.LabelSeparatorRight,
            this.LabelPreset,
            this.LabelPath,
            this.LabelAppName});
            this.PanelHeader.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelHeader.Dock")));
            this.PanelHeader.Enabled = ((bool)(resources.GetObject("PanelHeader.Enabled")));
            this.PanelHeader.Font = ((System.Drawing.Font)(resources.GetObject("PanelHeader.Font")));
            this.PanelHeader.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelHeader.ImeMode")));
            this.PanelHeader.Location = ((System.Drawing.Point)(resources.GetObject("PanelHeader.Location")));
            this.PanelHeader.Name = "PanelHeader";
            this.PanelHeader.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelHeader.RightToLeft")));
            this.PanelHeader.Size = ((System.Drawing.Size)(resources.GetObject("PanelHeader.Size")));
            this.PanelHeader.TabIndex = ((int)(resources.GetObject("PanelHeader.TabIndex")));
            this.PanelHeader.Text = resources.GetString("PanelHeader.Text");
            this.PanelHeader.Visible = ((bool)(resources.GetObject("PanelHeader.Visible")));
            // 
            // LabelSeparatorLeft
            // 
            this.LabelSeparatorLeft.AccessibleDescription = ((string)(resources.GetObject("LabelSeparatorLeft.AccessibleDescription")));
            this.LabelSeparatorLeft.AccessibleName = ((string)(resources.GetObject("LabelSeparatorLeft.AccessibleName")));
            this.LabelSeparatorLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSeparatorLeft.Anchor")));
            this.LabelSeparatorLeft.AutoSize = ((bool)(resources.GetObject("LabelSeparatorLeft.AutoSize")));
            this.LabelSeparatorLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSeparatorLeft.Dock")));
            this.LabelSeparatorLeft.Enabled = ((bool)(resources.GetObject("LabelSeparatorLeft.Enabled")));
            this.LabelSeparatorLeft.Font = ((System.Drawing.Font)(resources.GetObject("LabelSeparatorLeft.Font")));
            this.LabelSeparatorLeft.Image = ((System.Drawing.Image)(resources.GetObject("LabelSeparatorLeft.Image")));
            this.LabelSeparatorLeft.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSeparatorLeft.ImageAlign")));
            this.LabelSeparatorLeft.ImageIndex = ((int)(resources.GetObject("LabelSeparatorLeft.ImageIndex")));
            this.LabelSeparatorLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSeparatorLeft.ImeMode")));
            this.LabelSeparatorLeft.Location = ((System.Drawing.Point)(resources.GetObject("LabelSeparatorLeft.Location")));
            this.LabelSeparatorLeft.Name = "LabelSeparatorLeft";
            this.LabelSeparatorLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSeparatorLeft.RightToLeft")));
            this.LabelSeparatorLeft.Size = ((System.Drawing.Size)(resources.GetObject("LabelSeparatorLeft.Size")));
            this.LabelSeparatorLeft.TabIndex = ((int)(resources.GetObject("LabelSeparatorLeft.TabIndex")));
            this.LabelSeparatorLeft.Text = resources.GetString("LabelSeparatorLeft.Text");
            this.LabelSeparatorLeft.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSeparatorLeft.TextAlign")));
            this.LabelSeparatorLeft.Visible = ((bool)(resources.GetObject("LabelSeparatorLeft.Visible")));
            // 
            // LabelAssign
            // 
            this.LabelAssign.AccessibleDescription = ((string)(resources.GetObject("LabelAssign.AccessibleDescription")));
            this.LabelAssign.AccessibleName = ((string)(resources.GetObject("LabelAssign.AccessibleName")));
            this.LabelAssign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAssign.Anchor")));
            this.LabelAssign.AutoSize = ((bool)(resources.GetObject("LabelAssign.AutoSize")));
            this.LabelAssign.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAssign.Dock")));
            this.LabelAssign.Enabled = ((bool)(resources.GetObject("LabelAssign.Enabled")));
            this.LabelAssign.Font = ((System.Drawing.Font)(resources.GetObject("LabelAssign.Font")));
            this.LabelAssign.Image = ((System.Drawing.Image)(resources.GetObject("LabelAssign.Image")));
            this.LabelAssign.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAssign.ImageAlign")));
            this.LabelAssign.ImageIndex = ((int)(resources.GetObject("LabelAssign.ImageIndex")));
            this.LabelAssign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAssign.ImeMode")));
            this.LabelAssign.Location = ((System.Drawing.Point)(resources.GetObject("LabelAssign.Location")));
            this.LabelAssign.Name = "LabelAssign";
            this.LabelAssign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAssign.RightToLeft")));
            this.LabelAssign.Size = ((System.Drawing.Size)(resources.GetObject("LabelAssign.Size")));
            this.LabelAssign.TabIndex = ((int)(resources.GetObject("LabelAssign.TabIndex")));
            this.LabelAssign.Text = resources.GetString("LabelAssign.Text");
            this.LabelAssign.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAssign.TextAlign")));
            this.LabelAssign.Visible = ((bool)(resources.GetObject("LabelAssign.Visible")));
            // 
            // LabelSeparatorRight
            // 
            this.LabelSeparatorRight.AccessibleDescription = ((string)(resources.GetObject("LabelSeparatorRight.AccessibleDescription")));
            this.LabelSeparatorRight.AccessibleName = ((string)(resources.GetObject("LabelSeparatorRight.AccessibleName")));
            this.LabelSeparatorRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSeparatorRight.Anchor")));
            this.LabelSeparatorRight.AutoSize = ((bool)(resources.GetObject("LabelSeparatorRight.AutoSize")));
            this.LabelSeparatorRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSeparatorRight.Dock")));
            this.LabelSeparatorRight.Enabled = ((bool)(resources.GetObject("LabelSeparatorRight.Enabled")));
            this.LabelSeparatorRight.Font = ((System.Drawing.Font)(resources.GetObject("LabelSeparatorRight.Font")));
            this.LabelSeparatorRight.Image = ((System.Drawing.Image)(resources.GetObject("LabelSeparatorRight.Image")));
            this.LabelSeparatorRight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSeparatorRight.ImageAlign")));
            this.LabelSeparatorRight.ImageIndex = ((int)(resources.GetObject("LabelSeparatorRight.ImageIndex")));
            this.LabelSeparatorRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSeparatorRight.ImeMode")));
            this.LabelSeparatorRight.Location = ((System.Drawing.Point)(resources.GetObject("LabelSeparatorRight.Location")));
            this.LabelSeparatorRight.Name = "LabelSeparatorRight";
            this.LabelSeparatorRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSeparatorRight.RightToLeft")));
            this.LabelSeparatorRight.Size = ((System.Drawing.Size)(resources.GetObject("LabelSeparatorRight.Size")));
            this.LabelSeparatorRight.TabIndex = ((int)(resources.GetObject("LabelSeparatorRight.TabIndex")));
            this.LabelSeparatorRight.Text = resources.GetString("LabelSeparatorRight.Text");
            this.LabelSeparatorRight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSeparatorRight.TextAlign")));
            this.LabelSeparatorRight.Visible = ((bool)(resources.GetObject("LabelSeparatorRight.Visible")));
            // 
            // LabelPreset
            // 
            this.LabelPreset.AccessibleDescription = ((string)(resources.GetObject("LabelPreset.AccessibleDescription")));
            this.LabelPreset.AccessibleName = ((string)(resources.GetObject("LabelPreset.AccessibleName")));
            this.LabelPreset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPreset.Anchor")));
            this.LabelPreset.AutoSize = ((bool)(resources.GetObject("LabelPreset.AutoSize")));
            this.LabelPreset.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPreset.Dock")));
            this.LabelPreset.Enabled = ((bool)(resources.GetObject("LabelPreset.Enabled")));
            this.LabelPreset.Font = ((System.Drawing.Font)(resources.GetObject("LabelPreset.Font")));
            this.LabelPreset.Image = ((System.Drawing.Image)(resources.GetObject("LabelPreset.Image")));
            this.LabelPreset.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPreset.ImageAlign")));
            this.LabelPreset.ImageIndex = ((int)(resources.GetObject("LabelPreset.ImageIndex")));
            this.LabelPreset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPreset.ImeMode")));
            this.LabelPreset.Location = ((System.Drawing.Point)(resources.GetObject("LabelPreset.Location")));
            this.LabelPreset.Name = "LabelPreset";
            this.LabelPreset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPreset.RightToLeft")));
            this.LabelPreset.Size = ((System.Drawing.Size)(resources.GetObject("LabelPreset.Size")));
            this.LabelPreset.TabIndex = ((int)(resources.GetObject("LabelPreset.TabIndex")));
            this.LabelPreset.Text = resources.GetString("LabelPreset.Text");
            this.LabelPreset.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPreset.TextAlign")));
            this.LabelPreset.Visible = ((bool)(resources.GetObject("LabelPreset.Visible")));
            // 
            // LabelPath
            // 
            this.LabelPath.AccessibleDescription = ((string)(resources.GetObject("LabelPath.AccessibleDescription")));
            this.LabelPath.AccessibleName = ((string)(resources.GetObject("LabelPath.AccessibleName")));
            this.LabelPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPath.Anchor")));
            this.LabelPath.AutoSize = ((bool)(resources.GetObject("LabelPath.AutoSize")));
            this.LabelPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPath.Dock")));
            this.LabelPath.Enabled = ((bool)(resources.GetObject("LabelPath.Enabled")));
            this.LabelPath.Font = ((System.Drawing.Font)(resources.GetObject("LabelPath.Font")));
            this.LabelPath.Image = ((System.Drawing.Image)(resources.GetObject("LabelPath.Image")));
            this.LabelPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPath.ImageAlign")));
            this.LabelPath.ImageIndex = ((int)(resources.GetObject("LabelPath.ImageIndex")));
            this.LabelPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPath.ImeMode")));
            this.LabelPath.Location = ((System.Drawing.Point)(resources.GetObject("LabelPath.Location")));
            this.LabelPath.Name = "LabelPath";
            this.LabelPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPath.RightToLeft")));
            this.LabelPath.Size = ((System.Drawing.Size)(resources.GetObject("LabelPath.Size")));
            this.LabelPath.TabIndex = ((int)(resources.GetObject("LabelPath.TabIndex")));
            this.LabelPath.Text = resources.GetString("LabelPath.Text");
            this.LabelPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPath.TextAlign")));
            this.LabelPath.Visible = ((bool)(resources.GetObject("LabelPath.Visible")));
            // 
            // LabelAppName
            // 
            this.LabelAppName.AccessibleDescription = ((string)(resources.GetObject("LabelAppName.AccessibleDescription")));
            this.LabelAppName.AccessibleName = ((string)(resources.GetObject("LabelAppName.AccessibleName")));
            this.LabelAppName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelAppName.Anchor")));
            this.LabelAppName.AutoSize = ((bool)(resources.GetObject("LabelAppName.AutoSize")));
            this.LabelAppName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelAppName.Dock")));
            this.LabelAppName.Enabled = ((bool)(resources.GetObject("LabelAppName.Enabled")));
            this.LabelAppName.Font = ((System.Drawing.Font)(resources.GetObject("LabelAppName.Font")));
            this.LabelAppName.Image = ((System.Drawing.Image)(resources.GetObject("LabelAppName.Image")));
            this.LabelAppName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAppName.ImageAlign")));
            this.LabelAppName.ImageIndex = ((int)(resources.GetObject("LabelAppName.ImageIndex")));
            this.LabelAppName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelAppName.ImeMode")));
            this.LabelAppName.Location = ((System.Drawing.Point)(resources.GetObject("LabelAppName.Location")));
            this.LabelAppName.Name = "LabelAppName";
            this.LabelAppName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelAppName.RightToLeft")));
            this.LabelAppName.Size = ((System.Drawing.Size)(resources.GetObject("LabelAppName.Size")));
            this.LabelAppName.TabIndex = ((int)(resources.GetObject("LabelAppName.TabIndex")));
            this.LabelAppName.Text = resources.GetString("LabelAppName.Text");
            this.LabelAppName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelAppName.TextAlign")));
            this.LabelAppName.Visible = ((bool)(resources.GetObject("LabelAppName.Visible")));
            // 
            // PanelApplications
            // 
            this.PanelApplications.AccessibleDescription = ((string)(resources.GetObject("PanelApplications.AccessibleDescription")));
            this.PanelApplications.AccessibleName = ((string)(resources.GetObject("PanelApplications.AccessibleName")));
            this.PanelApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelApplications.Anchor")));
            this.PanelApplications.AutoScroll = ((bool)(resources.GetObject("PanelApplications.AutoScroll")));
            this.PanelApplications.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelApplications.AutoScrollMargin")));
            this.PanelApplications.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelApplications.AutoScrollMinSize")));
            this.PanelApplications.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelApplications.BackgroundImage")));
            this.PanelApplications.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelApplications.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelApplications.Dock")));
            this.PanelApplications.Enabled = ((bool)(resources.GetObject("PanelApplications.Enabled")));
            this.PanelApplications.Font = ((System.Drawing.Font)(resources.GetObject("PanelApplications.Font")));
            this.PanelApplications.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelApplications.ImeMode")));
            this.PanelApplications.Location = ((System.Drawing.Point)(resources.GetObject("PanelApplications.Location")));
            this.PanelApplications.Name = "PanelApplications";
            this.PanelApplications.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelApplications.RightToLeft")));
            this.PanelApplications.Size = ((System.Drawing.Size)(resources.GetObject("PanelApplications.Size")));
            this.PanelApplications.TabIndex = ((int)(resources.GetObject("PanelApplications.TabIndex")));
            this.PanelApplications.Text = resources.GetString("PanelApplications.Text");
            this.PanelApplications.Visible = ((bool)(resources.GetObject("PanelApplications.Visible")));
            // 
            // RadioButtonGames
            // 
            this.RadioButtonGames.AccessibleDescription = ((string)(resources.GetObject("RadioButtonGames.AccessibleDescription")));
            this.RadioButtonGames.AccessibleName = ((string)(resources.GetObject("RadioButtonGames.AccessibleName")));
            this.RadioButtonGames.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonGames.Anchor")));
            this.RadioButtonGames.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonGames.Appearance")));
            this.RadioButtonGames.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonGames.BackgroundImage")));
            this.RadioButtonGames.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonGames.CheckAlign")));
            this.RadioButtonGames.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonGames.Dock")));
            this.RadioButtonGames.Enabled = ((bool)(resources.GetObject("RadioButtonGames.Enabled")));
            this.RadioButtonGames.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonGames.FlatStyle")));
            this.RadioButtonGames.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonGames.Font")));
            this.RadioButtonGames.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonGames.Image")));
            this.RadioButtonGames.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonGames.ImageAlign")));
            this.RadioButtonGames.ImageIndex = ((int)(resources.GetObject("RadioButtonGames.ImageIndex")));
            this.RadioButtonGames.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonGames.ImeMode")));
            this.RadioButtonGames.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonGames.Location")));
            this.RadioButtonGames.Name = "RadioButtonGames";
            this.RadioButtonGames.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonGames.RightToLeft")));
            this.RadioButtonGames.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonGames.Size")));
            this.RadioButtonGames.TabIndex = ((int)(resources.GetObject("RadioButtonGames.TabIndex")));
            this.RadioButtonGames.Text = resources.GetString("RadioButtonGames.Text");
            this.RadioButtonGames.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonGames.TextAlign")));
            this.RadioButtonGames.Visible = ((bool)(resources.GetObject("RadioButtonGames.Visible")));
            this.RadioButtonGames.CheckedChanged += new System.EventHandler(this.ApplicationTypeChange);
            // 
            // RadioButtonApplications
            // 
            this.RadioButtonApplications.AccessibleDescription = ((string)(resources.GetObject("RadioButtonApplications.AccessibleDescription")));
            this.RadioButtonApplications.AccessibleName = ((string)(resources.GetObject("RadioButtonApplications.AccessibleName")));
            this.RadioButtonApplications.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RadioButtonApplications.Anchor")));
            this.RadioButtonApplications.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("RadioButtonApplications.Appearance")));
            this.RadioButtonApplications.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RadioButtonApplications.BackgroundImage")));
            this.RadioButtonApplications.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonApplications.CheckAlign")));
            this.RadioButtonApplications.Checked = true;
            this.RadioButtonApplications.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RadioButtonApplications.Dock")));
            this.RadioButtonApplications.Enabled = ((bool)(resources.GetObject("RadioButtonApplications.Enabled")));
            this.RadioButtonApplications.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("RadioButtonApplications.FlatStyle")));
            this.RadioButtonApplications.Font = ((System.Drawing.Font)(resources.GetObject("RadioButtonApplications.Font")));
            this.RadioButtonApplications.Image = ((System.Drawing.Image)(resources.GetObject("RadioButtonApplications.Image")));
            this.RadioButtonApplications.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonApplications.ImageAlign")));
            this.RadioButtonApplications.ImageIndex = ((int)(resources.GetObject("RadioButtonApplications.ImageIndex")));
            this.RadioButtonApplications.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RadioButtonApplications.ImeMode")));
            this.RadioButtonApplications.Location = ((System.Drawing.Point)(resources.GetObject("RadioButtonApplications.Location")));
            this.RadioButtonApplications.Name = "RadioButtonApplications";
            this.RadioButtonApplications.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RadioButtonApplications.RightToLeft")));
            this.RadioButtonApplications.Size = ((System.Drawing.Size)(resources.GetObject("RadioButtonApplications.Size")));
            this.RadioButtonApplications.TabIndex = ((int)(resources.GetObject("RadioButtonApplications.TabIndex")));
            this.RadioButtonApplications.TabStop = true;
            this.RadioButtonApplications.Text = resources.GetString("RadioButtonApplications.Text");
            this.RadioButtonApplications.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RadioButtonApplications.TextAlign")));
            this.RadioButtonApplications.Visible = ((bool)(resources.GetObject("RadioButtonApplications.Visible")));
            this.RadioButtonApplications.CheckedChanged += new System.EventHandler(this.ApplicationTypeChange);
            // 
            // PanelGames
            // 
            this.PanelGames.AccessibleDescription = ((string)(resources.GetObject("PanelGames.AccessibleDescription")));
            this.PanelGames.AccessibleName = ((string)(resources.GetObject("PanelGames.AccessibleName")));
            this.PanelGames.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelGames.Anchor")));
            this.PanelGames.AutoScroll = ((bool)(resources.GetObject("PanelGames.AutoScroll")));
            this.PanelGames.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelGames.AutoScrollMargin")));
            this.PanelGames.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelGames.AutoScrollMinSize")));
            this.PanelGames.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelGames.BackgroundImage")));
            this.PanelGames.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelGames.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelGames.Dock")));
            this.PanelGames.Enabled = ((bool)(resources.GetObject("PanelGames.Enabled")));
            this.PanelGames.Font = ((System.Drawing.Font)(resources.GetObject("PanelGames.Font")));
            this.PanelGames.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelGames.ImeMode")));
            this.PanelGames.Location = ((System.Drawing.Point)(resources.GetObject("PanelGames.Location")));
            this.PanelGames.Name = "PanelGames";
            this.PanelGames.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelGames.RightToLeft")));
            this.PanelGames.Size = ((System.Drawing.Size)(resources.GetObject("PanelGames.Size")));
            this.PanelGames.TabIndex = ((int)(resources.GetObject("PanelGames.TabIndex")));
            this.PanelGames.Text = resources.GetString("PanelGames.Text");
            this.PanelGames.Visible = ((bool)(resources.GetObject("PanelGames.Visible")));
            // 
            // PathTextBoxProgress
            // 
            this.PathTextBoxProgress.AccessibleDescription = ((string)(resources.GetObject("PathTextBoxProgress.AccessibleDescription")));
            this.PathTextBoxProgress.AccessibleName = ((string)(resources.GetObject("PathTextBoxProgress.AccessibleName")));
            this.PathTextBoxProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PathTextBoxProgress.Anchor")));
            this.PathTextBoxProgress.AutoScroll = ((bool)(resources.GetObject("PathTextBoxProgress.AutoScroll")));
            this.PathTextBoxProgress.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PathTextBoxProgress.AutoScrollMargin")));
            this.PathTextBoxProgress.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PathTextBoxProgress.AutoScrollMinSize")));
            this.PathTextBoxProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PathTextBoxProgress.BackgroundImage")));
            this.PathTextBoxProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PathTextBoxProgress.Dock")));
            this.PathTextBoxProgress.Enabled = ((bool)(resources.GetObject("PathTextBoxProgress.Enabled")));
            this.PathTextBoxProgress.Font = ((System.Drawing.Font)(resources.GetObject("PathTextBoxProgress.Font")));
            this.PathTextBoxProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PathTextBoxProgress.ImeMode")));
            this.PathTextBoxProgress.Location = ((System.Drawing.Point)(resources.GetObject("PathTextBoxProgress.Location")));
            this.PathTextBoxProgress.Name = "PathTextBoxProgress";
            this.PathTextBoxProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PathTextBoxProgress.RightToLeft")));
            this.PathTextBoxProgress.Size = ((System.Drawing.Size)(resources.GetObject("PathTextBoxProgress.Size")));
            this.PathTextBoxProgress.TabIndex = ((int)(resources.GetObject("PathTextBoxProgress.TabIndex")));
            this.PathTextBoxProgress.Visible = ((bool)(resources.GetObject("PathTextBoxProgress.Visible")));
            // 
            // PanelAppHintsApplicationScan
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((byte)(160)), ((byte)(184)), ((byte)(248)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.PanelGames,
            this.PanelHeader,
            this.ImageLinkScan,
            this.ImageLinkOk,
            this.PanelApplications,
            this.ImageLinkCancel,
            this.RadioButtonApplications,
            this.RadioButtonGames,
            this.PathTextBoxProgress});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PanelAppHintsApplicationScan";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PanelAppHintsApplicationScan_VisibleChanged);
            this.Resize += new System.EventHandler(this.PanelAppHintsApplicationScan_Resize);
            this.Load += new System.EventHandler(this.PanelAppHintsApplicationScan_Load);
            this.PanelHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        #region IPowerDeskPage Members

        string IPowerDeskPage.TitleText
        {
            get { return StaticManagers.StringManager.GetString("PanelTitle.AppHints"); }
        }

        Image mDefaultImage = null;
        /// <summary>
        /// Loads the page icon on first access and reuses the same image afterwards.
        /// </summary>
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                if (mDefaultImage == null)
                {
                    mDefaultImage = SolvitraResourceReader.ReadImage(
                        System.Reflection.Assembly.GetExecutingAssembly(),
                        "AppHints.png");
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            get { return StaticManagers.StringManager.GetString("PanelAppHints.Description.Default"); }
        }

        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }

        #endregion

        #region IDeviceSpecificPage Members

        IPowerDeskCompatibleAdapter mAdapter = null;
        /// <summary>
        /// The setter accepts only adapters that PowerDeskCompatibleAdapter reports as compatible,
        /// and throws ArgumentException otherwise. mAdapter must be set before Validate or
        /// AddPreset run, since both dereference it.
        /// </summary>
        object IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mAdapter;
            }

            set
            {
                IAdapter adapter = value as IAdapter;
                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    throw new ArgumentException(
                        "The type of the device is not compatible with the type intended", "InitialDevice");
                }

                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
            }
        }

        void IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// Both flags fall together when the adapter reports itself invalid, so details then holds
        /// the page-specific message with the page title filled in, followed on a new line by the
        /// device message. With a valid adapter, details stays empty and the result is true.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool isActiveDeviceValid = true;
            bool isDeviceStillValid = true;
            details = "";
            if (!mAdapter.Valid)
            {
                isActiveDeviceValid = isDeviceStillValid = false;
            }

            if (!isActiveDeviceValid)
            {
                string detailsTemplate = StaticManagers.StringManager.GetString(
                    "Message.Text.SpecificPageInvalidDetails");		
                details = String.Format(detailsTemplate, ((IPowerDeskPage)this).TitleText);
            }

            if (!isDeviceStillValid)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString(
                    "Message.Text.DeviceInvalid");	
            }

            return isActiveDeviceValid;
        }	
		
        #endregion

		#region Scan
        /// <summary>
        /// mScanThread is created unstarted in VisibleChanged and replaced in ImageLinkScan_Click
        /// after a run has ended, because a finished Thread cannot be started again.
        /// </summary>
        ThreadStart mThreadDelegate = null;
        Thread mScanThread = null;

        /// <summary>
        /// Worker thread body. It walks each selected folder in order and finishes by marshalling
        /// ScanEnded to the UI thread.
        /// </summary>
        private void Scan()
        {
            try
            {
                foreach(string folder in mDriveToScan)
                {
                    ScanFolder(folder);
                }
            }
            catch (ThreadAbortException)
            {
                // Cancel and OK abort this thread; resetting the abort lets it leave quietly, and
                // returning skips ScanEnded because those handlers close the page themselves.
                Thread.ResetAbort();
                return;
            }
            catch (Exception e)
            {
                // Any other failure is reported with its message as details, and the scan is still
                // marked finished below.
                string message = StaticManagers.StringManager.GetString("PanelApplicationScan.ScanError.Msg");
                string caption = StaticManagers.StringManager.GetString("PanelApplicationScan.ScanError.Caption");
                this.Invoke(new ScanErrorHandler(ScanErrorSafe), new object[] { message, e.Message, caption });
            }
            ScanEnded();
        }

        delegate void ScanErrorHandler(string message, string details, string caption);

        /// <summary>
        /// Shows the scan error on the UI thread.
        /// </summary>
        private void ScanErrorSafe(string message, string details, string caption)
        {
            MessageBoxEx.ShowOwnedWithDetails(
                this,
                message,
                details,
                caption,
                MessageBoxExButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Recursive depth-first walk that reports each folder through UpdatePath before listing
        /// its files. A file matches a preset when the names are equal ignoring case and the
        /// optional product name and version checks pass. One file can match several presets, and
        /// each match calls FoundApplication.
        /// </summary>
        private void ScanFolder(string folder)
        {
            UpdatePath(folder);
            DirectoryInfo dirTop = new DirectoryInfo(folder);

            try
            {
                foreach (FileInfo file in dirTop.GetFiles("*.exe"))
                {
                    foreach (string presetName in mPresetsDB.GetApplicationsName())
                    {
                        if (String.Compare(mPresetsDB.GetApplication(presetName).FileName, file.Name, true) == 0)
                        {
                            FileVersionInfo fileVersion;
                            fileVersion = FileVersionInfo.GetVersionInfo(file.FullName);

                            bool isValid = true;

                            if (mPresetsDB.GetApplication(presetName).ProductName.Trim() != "")
                            {
                                if (mPresetsDB.GetApplication(presetName).ProductName.Trim() != (fileVersion.ProductName == null ? "" : fileVersion.ProductName).Trim())
                                {
                                    isValid = false;
                                }
                            }

                            if (mPresetsDB.GetApplication(presetName).Version.Trim() != "")
                            {                        
                                if (mPresetsDB.GetApplication(presetName).Version.Trim().EndsWith("*"))
                                {
                                    // Trim with '*' strips asterisks from both ends of the preset
                                    // version.
                                    string ApplicationVersion = mPresetsDB.GetApplication(presetName).Version.Trim().Trim(new Char[] { '*' });

                                    if (!(fileVersion.FileVersion == null ? "" : fileVersion.FileVersion).Trim().StartsWith(ApplicationVersion))
                                    {
                                        isValid = false;
                                    }
                                }
                                else
                                {
                                    if (mPresetsDB.GetApplication(presetName).Version.Trim() != (fileVersion.FileVersion == null ? "" : fileVersion.FileVersion).Trim())
                                    {
                                        isValid = false;
                                    }
                                }
                            }

                            if (isValid)
                            {
                                FoundApplication(file, presetName);
                            }
                        }
                    }
                }

                // Subfolders are visited only after all files of this folder, so progress shows a
                // parent before its children.
                foreach (DirectoryInfo directory in dirTop.GetDirectories())
                {
                    ScanFolder(directory.FullName);
                }
            }
            catch
            {
            }
        }

        delegate void ScanEndedHandler();

        /// <summary>
        /// Invoke is synchronous, so the worker waits until the UI thread has applied the change.
        /// </summary>
        private void ScanEnded()
        {
            this.Invoke(new ScanEndedHandler(ScanEndedSafe));
        }

        /// <summary>
        /// Puts the Scan link back to its start text and re-enables OK once the walk completes or
        /// fails.
        /// </summary>
        private void ScanEndedSafe()
        {
            PathTextBoxProgress.Text = StaticManagers.StringManager.GetString("PanelApplicationScan.Scan.Done");
            ImageLinkScan.Text = StaticManagers.StringManager.GetString("PanelApplicationScan.Scan.Start");
            ImageLinkOk.Enabled = true;
        }

        delegate void UpdatePathHandler(String path);

        /// <summary>
        /// Shows the folder being scanned; called once per folder, before its files are checked.
        /// </summary>
        private void UpdatePath(String path)
        {
            this.Invoke(new UpdatePathHandler(UpdateSafe), new object[] { path });
        }

        private void UpdateSafe(String path)
        {
            PathTextBoxProgress.Text = path;
        }

        delegate void FoundApplicationHandler(FileInfo file, string presetName);

        /// <summary>
        /// Passes a match to the UI thread and blocks until the row list has been updated.
        /// </summary>
        private void FoundApplication(FileInfo file, string presetName)
        {
            this.Invoke(new FoundApplicationHandler(FoundApplicationSafe), new object[] { file, presetName });
        }

        /// <summary>
        /// Merges a match into the Applications or Games list. A placeholder row for the same
        /// application name that still has an empty path is filled in and checked. A row that
        /// already holds this exact path only gains the preset in its drop-down, and the drop-down
        /// is enabled so the user can choose between presets. Any other case, a new path for the
        /// same application, gets a new row.
        /// </summary>
        private void FoundApplicationSafe(FileInfo file, string presetName)
        {
            ApplicationSettings app = mPresetsDB.GetApplication(presetName);
            Panel appPanel = null;
            if (app.ApplicationType == ApplicationType.Application)
            {
                appPanel = PanelApplications;
            }
            else
            {
                appPanel = PanelGames;
            }

            bool addPanel = true;
            foreach (Panel panel in appPanel.Controls)
            {
                if ((string)panel.Tag == app.ApplicationName)
                {
                    // Rows created by FillPanel have an empty path until the first match arrives.
                    if (panel.Controls[mPathIndex].Text == "")
                    {
                        addPanel = false;
                        panel.Controls[mPathIndex].Text = file.FullName;
                        ((ComboBox)(panel.Controls[mPresetsIndex].Controls[0])).Items.Add(presetName);
                        ((ComboBox)(panel.Controls[mPresetsIndex].Controls[0])).SelectedIndex = 0;
                        ((CheckBox)(panel.Controls[mAssignIndex])).Checked = true;
                        // Index 3 is the assign check box, which CreateAppPanel creates disabled.
                        panel.Controls[3].Enabled = true;
                    }
                    else if (panel.Controls[mPathIndex].Text == file.FullName)
                    {
                        addPanel = false;
                        // Skips a preset that is already listed, so the same file matched twice
                        // keeps one entry per preset.
                        if (!((ComboBox)(panel.Controls[mPresetsIndex].Controls[0])).Items.Contains(presetName))
                        {
                            ((ComboBox)(panel.Controls[mPresetsIndex].Controls[0])).Items.Add(presetName);
                            panel.Controls[mPresetsIndex].Controls[0].Enabled = true;
                        }
                    }
                }
            }

            if (addPanel)
            {
                // Extra rows leave the name blank and hide the top line, so they read as more
                // paths under the application's existing row.
                Panel panel = CreateAppPanel(app.ApplicationName);
                panel.Controls[mLabelIndex].Text = "";
                panel.Controls[mTopSeparatorIndex].Visible = false;
                panel.Controls[mPathIndex].Text = file.FullName;

                ((ComboBox)(panel.Controls[mPresetsIndex].Controls[0])).Items.Add(presetName);
                ((ComboBox)(panel.Controls[mPresetsIndex].Controls[0])).SelectedIndex = 0;
                ((CheckBox)(panel.Controls[mAssignIndex])).Checked = true;
                panel.Controls[mAssignIndex].Enabled = true;

                appPanel.Controls.Add(panel);
                // Moves the new row in front of the matching row in the collection, so under top
                // docking it shows next to the rows already listed for that application.
                foreach (Control control in appPanel.Controls)
                {
                    if ((string)control.Tag == app.ApplicationName)
                    {
                        int newIndex = appPanel.Controls.IndexOf(control) - 1;
                        appPanel.Controls.SetChildIndex(panel, newIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Both radio buttons call this, so it runs twice per switch and each time shows only the
        /// list for the checked type.
        /// </summary>
        private void ApplicationTypeChange(object sender, System.EventArgs e)
        {
            if (RadioButtonApplications.Checked)
            {
                PanelApplications.Visible = true;
                PanelGames.Visible = false;
            }
            else
            {
                PanelApplications.Visible = false;
                PanelGames.Visible = true;
            }
        }

        /// <summary>
        /// Runs each time the page is shown. It rebuilds all rows from the presets, dropping
        /// earlier scan results, creates a new unstarted scan thread, resets the overwrite choice
        /// to Ask and disables OK until a scan ends or is paused. Without presets, it shows an
        /// error and leaves Scan and OK disabled.
        /// </summary>
        private void PanelAppHintsApplicationScan_VisibleChanged(object sender, System.EventArgs e)
        {
            if (Visible)
            {
                if (mPresetsDB == null)
                {
                    string error = StaticManagers.StringManager.GetString("Error.PresetsNotFound");
                    string caption = StaticManagers.StringManager.GetString("Error.Error");

                    MessageBoxEx.ShowOwned(
                        this,
                        error,
                        caption,
                        MessageBoxExButtons.OK,
                        MessageBoxIcon.Hand);
                    
                    ImageLinkOk.Enabled = false;
                    ImageLinkScan.Enabled = false;
                    return;
                }

                FillPanel();
                ImageLinkScan.Text = StaticManagers.StringManager.GetString("PanelApplicationScan.Scan.Start");
                mThreadDelegate = new ThreadStart(Scan);
                mScanThread = new Thread(mThreadDelegate);
                mScanThread.Name = "PanelAppHintsApplicationScan - Scan";
                mOverwriteAction = OverwriteAction.Ask;
                PathTextBoxProgress.Text = "";
                ImageLinkOk.Enabled = false;
            }
        }

        ControlDescriptionManager mDescManager = null;

        /// <summary>
        /// Stores the description manager of the hosting form. CreateAppPanel registers every row
        /// control with it, so rows can only be built after this handler has run.
        /// </summary>
        private void PanelAppHintsApplicationScan_Load(object sender, System.EventArgs e)
        {
            FormControlPanel parent = (FormControlPanel)this.TopLevelControl;
            mDescManager = parent.ControlDescriptionManager;

            string scanDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Scan");
            string okDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Ok");
            string cancelDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Cancel");
            string gameDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Game");
            string appDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.App");
            string progressDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Progress");

            mDescManager.AddControl(ImageLinkScan, scanDescription);
            mDescManager.AddControl(ImageLinkOk, okDescription);
            mDescManager.AddControl(ImageLinkCancel, cancelDescription);
            mDescManager.AddControl(RadioButtonGames, gameDescription);
            mDescManager.AddControl(RadioButtonApplications, appDescription);
            mDescManager.AddControl(PathTextBoxProgress, progressDescription);
        }

        /// <summary>
        /// Stops a running scan before leaving. A suspended thread is resumed first because Abort
        /// on a suspended thread throws, and Join waits until the worker has actually ended so it
        /// cannot touch the controls afterwards.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            if(mScanThread != null && mScanThread.IsAlive)
            {
                if((mScanThread.ThreadState == System.Threading.ThreadState.SuspendRequested) || (mScanThread.ThreadState == System.Threading.ThreadState.Suspended))
                {
                    mScanThread.Resume();
                }

                mScanThread.Abort();
                mScanThread.Join();
            }
            ClosePanel();
        }

        /// <summary>
        /// Stops the scan in the same way as Cancel, then turns every checked row in both lists
        /// into a hint entry using its application name, path and selected preset. The user
        /// database is saved only once, after all rows are processed.
        /// </summary>
        private void ImageLinkOk_Click(object sender, System.EventArgs e)
        {
            if(mScanThread != null && mScanThread.IsAlive)
            {
                if((mScanThread.ThreadState == System.Threading.ThreadState.SuspendRequested) || (mScanThread.ThreadState == System.Threading.ThreadState.Suspended))
                {
                    mScanThread.Resume();
                }

                mScanThread.Abort();
                mScanThread.Join();
            }

            foreach (Panel panel in PanelApplications.Controls)
            {
                if (((CheckBox)(panel.Controls[mAssignIndex])).Checked)
                {
                    AddPreset((string)panel.Tag, panel.Controls[mPathIndex].Text, panel.Controls[mPresetsIndex].Controls[0].Text);
                }
            }

            foreach (Panel panel in PanelGames.Controls)
            {
                if (((CheckBox)(panel.Controls[mAssignIndex])).Checked)
                {
                    AddPreset((string)panel.Tag, panel.Controls[mPathIndex].Text, panel.Controls[mPresetsIndex].Controls[0].Text);
                }
            }

            mAppHintsDB.Save(UserSettings.SettingsEditor);
            ClosePanel();
        }

        /// <summary>
        /// Acts as a three-state button. While the worker runs or waits, it suspends it and enables
        /// OK. While suspended, it resumes it and disables OK. In any other state, it asks for
        /// drives and starts a scan. A thread that has already run is replaced first, since a
        /// Thread cannot be restarted.
        /// </summary>
        private void ImageLinkScan_Click(object sender, System.EventArgs e)
        {
            switch (mScanThread.ThreadState)
            {
                case System.Threading.ThreadState.Running:
                // A worker blocked in Invoke or in file I/O reports Running together with
                // WaitSleepJoin, and it is treated like a running one.
                case (System.Threading.ThreadState.Running | System.Threading.ThreadState.WaitSleepJoin):
                    mScanThread.Suspend();
                    ImageLinkScan.Text = StaticManagers.StringManager.GetString("PanelApplicationScan.Scan.Resume");
                    ImageLinkOk.Enabled = true;
                    break;
                case (System.Threading.ThreadState.SuspendRequested):
                case (System.Threading.ThreadState.Suspended):
                    mScanThread.Resume();
                    ImageLinkScan.Text = StaticManagers.StringManager.GetString("PanelApplicationScan.Scan.Pause");
                    ImageLinkOk.Enabled = false;
                    break;
                case (System.Threading.ThreadState.StopRequested):
                default:
                    if(mScanThread.ThreadState != System.Threading.ThreadState.Unstarted)
                    {
                        mThreadDelegate = new ThreadStart(Scan);
                        mScanThread = new Thread(mThreadDelegate);
                        mScanThread.Name = "PanelAppHintsApplicationScan - Scan";
                    }
                    
                    FormDriveSelection formDriveSelection = new FormDriveSelection();
                    // Closing the dialog without OK leaves the thread unstarted, so the next click
                    // shows the dialog again.
                    if (formDriveSelection.ShowDialog(this.TopLevelControl) == DialogResult.OK)
                    {
                        mDriveToScan = formDriveSelection.SelectedDrives;
                        mScanThread.Start();
                        ImageLinkScan.Text = StaticManagers.StringManager.GetString("PanelApplicationScan.Scan.Pause");
                        ImageLinkOk.Enabled = false;
                    }
                    formDriveSelection.Dispose();
                    break;
            }
        }

        #endregion

        #region ClosePanel

        /// <summary>
        /// Returns to the previous page; this assumes the top-level control is the
        /// FormControlPanel.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel parent = (FormControlPanel)this.TopLevelControl;
            parent.ShowPreviousSubPanel();
        }

		#endregion

		#region Panel utilities

        /// <summary>
        /// Builds one placeholder row per distinct application name, split by type, since several
        /// presets can share a name, for instance one per version. It then aligns the header labels
        /// with the columns of the first Applications row.
        /// </summary>
        private void FillPanel()
        {
            ArrayList nameOfApplications = new ArrayList();
            ArrayList nameOfGames = new ArrayList();
            ApplicationSettings app = null;

            foreach (string appName in mPresetsDB.GetApplicationsName())
            {
                app = mPresetsDB.GetApplication(appName);
                if (app.ApplicationType == ApplicationType.Application)
                {
                    if (!nameOfApplications.Contains(app.ApplicationName))
                    {
                        nameOfApplications.Add(app.ApplicationName);
                    }
                }
                else
                {
                    if (!nameOfGames.Contains(app.ApplicationName))
                    {
                        nameOfGames.Add(app.ApplicationName);
                    }
                }
            }

            // The comparer sorts in descending order. Because the last child docks first under top
            // docking, adding Z to A leaves the names listed A to Z from the top.
            nameOfApplications.Sort(new AppNameComparer());
            nameOfGames.Sort(new AppNameComparer());

            PanelApplications.Controls.Clear();
            PanelGames.Controls.Clear();

            foreach (string appName in nameOfApplications)
            {
                Panel panel = CreateAppPanel(appName);
                PanelApplications.Controls.Add(panel);
            }

            foreach (string appName in nameOfGames)
            {
                Panel panel = CreateAppPanel(appName);
                PanelGames.Controls.Add(panel);
            }

            LabelAppName.Location = PanelApplications.Controls[0].Controls[mLabelIndex].Location;
            LabelPath.Location = PanelApplications.Controls[0].Controls[mPathIndex].Location;
            // The assign header is at least 48 pixels wide and ends where the preset column
            // starts. For example, a preferred width of 30 gives 48, placed 48 pixels left of the
            // preset column.
            LabelAssign.Width = Math.Max(LabelAssign.PreferredWidth, 48);

            Point relocateLabel = PanelApplications.Controls[0].Controls[mPresetsIndex].Location;
            relocateLabel.Offset(-LabelAssign.Width, 0);

            LabelAssign.Location = relocateLabel;
            LabelPreset.Location = PanelApplications.Controls[0].Controls[mPresetsIndex].Location;
        }

        /// <summary>
        /// Orders strings in reverse by swapping the arguments of CompareTo.
        /// </summary>
        class AppNameComparer : System.Collections.IComparer
        {
            public int Compare(Object a, Object b)
            {
                return ((string)b).CompareTo((string)a);
            }
        }

		/// <summary>
		/// Creates one row with the application name as Tag, which FoundApplicationSafe and
		/// ImageLinkOk_Click use to identify it. The assign check box and preset drop-down start
		/// disabled and become usable only when a match fills the row. Controls are added in any
		/// order and then placed with SetChildIndex, so the index constants decide both the lookups
		/// and the docking layout.
		/// </summary>
		private Panel CreateAppPanel(string applicationName)
		{
			Panel Panel = new Panel();
			Panel.Dock = DockStyle.Top;
			Panel.Height = mPanelHeight;
            Panel.Tag = applicationName;

            Label labelName = new Label();
			labelName.Text = applicationName;
			labelName.Width = mAppNameLabel;
			labelName.TextAlign = ContentAlignment.MiddleLeft;
			labelName.Dock = DockStyle.Left;

            PathTextBox PathTextBox = new PathTextBox();       
			PathTextBox.Dock = DockStyle.Fill;
            
            Panel separator1 = new Panel();
            separator1.Width = mSeparatorWith;
            separator1.Dock = DockStyle.Right;

            CheckBox checkBoxDisplayMessage = new CheckBox();
            checkBoxDisplayMessage.Text = "";
            checkBoxDisplayMessage.Width = mCheckBoxWith;
            checkBoxDisplayMessage.Dock = DockStyle.Right;
            checkBoxDisplayMessage.Enabled = false;

            Panel separator2 = new Panel();
            separator2.Width = mSeparatorWith;
            separator2.Dock = DockStyle.Right;

            Panel planelPresetCombo = new Panel();
            planelPresetCombo.Dock = DockStyle.Right;    

			ComboBox comboPresets = new ComboBox();
			comboPresets.Enabled = false;
			comboPresets.DropDownStyle = ComboBoxStyle.DropDownList;
            comboPresets.DropDownWidth = 300;
			planelPresetCombo.Controls.Add(comboPresets);

            GroupBox belowPanelBorder = new GroupBox();
            belowPanelBorder.Height = mSeparatorLineHeight;
            belowPanelBorder.Dock = DockStyle.Top;

			Panel.Controls.Add(belowPanelBorder);
			Panel.Controls.Add(planelPresetCombo);
			Panel.Controls.Add(separator2);
			Panel.Controls.Add(checkBoxDisplayMessage);
			Panel.Controls.Add(labelName);
            Panel.Controls.Add(PathTextBox);
			Panel.Controls.Add(separator1);

            Panel.Controls.SetChildIndex(PathTextBox, mPathIndex);
            Panel.Controls.SetChildIndex(labelName, mLabelIndex);
            Panel.Controls.SetChildIndex(separator1, mLeftSeparatorIndex);
            Panel.Controls.SetChildIndex(checkBoxDisplayMessage, mAssignIndex);
            Panel.Controls.SetChildIndex(separator2, mRightSeparatorIndex);
            Panel.Controls.SetChildIndex(planelPresetCombo, mPresetsIndex);
            Panel.Controls.SetChildIndex(belowPanelBorder, mTopSeparatorIndex);

            string applicationDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Application");
            string presetDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Preset");
            string assignDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Assign");
            string pathDescription =
                StaticManagers.StringManager.GetString("PanelApplicationScan.Description.Path");

            mDescManager.AddControl(labelName, applicationDescription);
            mDescManager.AddControl(comboPresets, presetDescription);
            mDescManager.AddControl(checkBoxDisplayMessage, assignDescription);
            mDescManager.AddControl(PathTextBox, pathDescription);

            // Centres the drop-down vertically in its holder panel, then gives both the same
            // preset column width.
            comboPresets.Location = new Point(0, (planelPresetCombo.Height - comboPresets.Height) / 2);			
            planelPresetCombo.Width = comboPresets.Width = mPresetsWith;
			return Panel;
		}

        /// <summary>
        /// Writes one row into the user database and the adapter. Existing entries with the same
        /// path are found first and, depending on mOverwriteAction, marked for replacement or cause
        /// this row to be skipped entirely. Marked entries are removed from the database and from
        /// the adapter, then a new entry with a unique name gets the preset's modes and is sent to
        /// the adapter.
        /// </summary>
        private void AddPreset(string appName, string pathName, string presetName)
        {
            ArrayList deleteAppName = new ArrayList();
            foreach (string tmpAppName in mAppHintsDB.GetApplicationsName())
            {
                if (mAppHintsDB.GetApplication(tmpAppName).PathName == pathName && !deleteAppName.Contains(tmpAppName))
                {
                    switch (mOverwriteAction)
                    {
                        case OverwriteAction.Ask:
                            {
                                string messageTemplate = StaticManagers.StringManager.GetString("PanelApplicationScan.AppExist.Msg");
                                string message = messageTemplate.Replace("%s", pathName);
                                string caption = StaticManagers.StringManager.GetString("PanelApplicationScan.AppExist.Caption");

                                DialogResultEx result;
                                // The answer decides the row: Yes replaces this entry, YesToAll
                                // replaces it and every later conflict without asking, and any
                                // other answer skips adding this row.
                                result = MessageBoxEx.ShowOwned(
                                    this.TopLevelControl, 
                                    message, 
                                    caption,
									MessageBoxExButtons.YesAllYesNo | MessageBoxExButtons.CustomNo);

                                if (result == DialogResultEx.Yes || result == DialogResultEx.YesToAll)
                                {
                                    deleteAppName.Add(tmpAppName);
                                    if (result == DialogResultEx.YesToAll)
                                    {
                                        mOverwriteAction = OverwriteAction.OverwriteAll;
                                    }
                                }
                                else
                                {
                                    if (result == DialogResultEx.NoAll)
                                    {
                                        mOverwriteAction = OverwriteAction.OverwriteNone;
                                    }
                                    return;
                                }
                                break;
                            }
                            
                        case OverwriteAction.OverwriteAll:
                            deleteAppName.Add(tmpAppName);
                            break;
                        case OverwriteAction.OverwriteNone:
                            return;
                    }
                }
            }

            // Removal is applied to both the database and the adapter, so their old hints go away
            // together.
            DeleteAppHints unregisterAppHint = new DeleteAppHints(mAdapter.SafeDisplay.Name);
            foreach (string tmpAppName in deleteAppName)
            {
                mAppHintsDB.DeleteApplication(tmpAppName);
                unregisterAppHint.Delete(tmpAppName);
            }

            string appNameSet = appName;

            // Duplicate names get a counter. For example, if "Game" and "Game (1)" already exist,
            // the loop tries "Game (1)", then stores the row as "Game (2)".
            int counter = 0;
            while (mAppHintsDB.GetApplication(appNameSet) != null)
            {
                ++counter;
                appNameSet = appName + " (" + counter + ")";
            }

            ApplicationSettings applicationSetting = mAppHintsDB.AddApplication(appNameSet);
            applicationSetting.PathName = pathName;
            applicationSetting.GigacolorMode = mPresetsDB.GetApplication(presetName).GigacolorMode;
            applicationSetting.AntialiasingMode = mPresetsDB.GetApplication(presetName).AntialiasingMode;
            applicationSetting.TextureFilteringMode = mPresetsDB.GetApplication(presetName).TextureFilteringMode;
            applicationSetting.FlipMode = mPresetsDB.GetApplication(presetName).FlipMode;
            applicationSetting.HUDMode = mPresetsDB.GetApplication(presetName).HUDMode;
            applicationSetting.OGLOverlay = mPresetsDB.GetApplication(presetName).OGLOverlay;
            applicationSetting.OGLVersion = mPresetsDB.GetApplication(presetName).OGLVersion;
            applicationSetting.AltOGLManufacturerName = mPresetsDB.GetApplication(presetName).AltOGLManufacturerName;
            applicationSetting.OGLIndependentBackBuffers = mPresetsDB.GetApplication(presetName).OGLIndependentBackBuffers;
            // Every mode is copied from the chosen preset, and the new entry is always stored as
            // enabled.
            applicationSetting.Enabled = true;

            // The escape is keyed by the executable path, and each mode enum is passed as its
            // integer value.
            SetAppHints registerEscape = new SetAppHints(mAdapter.SafeDisplay.Name);

            registerEscape.AppName = applicationSetting.PathName;
            registerEscape.GigacolorMode = (Int32)applicationSetting.GigacolorMode;
            registerEscape.AntialiasingMode = (Int32)applicationSetting.AntialiasingMode;
            registerEscape.TextureFilteringMode = (Int32)applicationSetting.TextureFilteringMode;
            registerEscape.FlipMode = (Int32)applicationSetting.FlipMode;
            registerEscape.HUDMode = (Int32)applicationSetting.HUDMode;
            registerEscape.OGLOverlay = (Int32)applicationSetting.OGLOverlay;
            registerEscape.OGLVersion = (Int32)applicationSetting.OGLVersion;
            registerEscape.AltOGLManufacturerName = (Int32)applicationSetting.AltOGLManufacturerName;
            registerEscape.OGLIndependentBackBuffers = (Int32)applicationSetting.OGLIndependentBackBuffers;
            registerEscape.Apply();
        }

		#endregion

		/// <summary>
		/// Keeps the header labels aligned with the row columns after layout changes, in the same
		/// way as FillPanel. The empty catch covers the time before any rows exist, when
		/// Controls[0] is not there.
		/// </summary>
		private void PanelAppHintsApplicationScan_Resize(object sender, System.EventArgs e)
		{
			try
			{
				LabelAppName.Location = PanelApplications.Controls[0].Controls[mLabelIndex].Location; 
                LabelPath.Location = PanelApplications.Controls[0].Controls[mPathIndex].Location;
				LabelAssign.Width = Math.Max(LabelAssign.PreferredWidth, 48);

                Point relocateLabel = PanelApplications.Controls[0].Controls[mPresetsIndex].Location;
                relocateLabel.Offset(-LabelAssign.Width, 0);

                LabelAssign.Location = relocateLabel;
                LabelPreset.Location = PanelApplications.Controls[0].Controls[mPresetsIndex].Location;
			}
			catch
			{
			}
		}
	}
}
