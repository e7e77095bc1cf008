/*
 * Shows a fixed, topmost dialog listing every adapter from PowerDeskCompatibleAdapter.All and, for
 * the selected one, its description, memory in megabytes and serial number. The constructor fills
 * the list and tags each item with its adapter, which the selection handler reads back to fill the
 * information box. Because the form subscribes to two static system events, Dispose must run to
 * unsubscribe them, or those events keep the form alive and keep calling it. When the display runs
 * in 8 bpp, the palette workaround recolors the controls at startup and after display or color
 * changes.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
	class FormOnlineRegistration : Form
	{
		private SolleNix.FormPalettizedWorkAround mPaletteFix = new SolleNix.FormPalettizedWorkAround();	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Label LabelUnregistered;
		private SolleNix.ImageLink ImageLinkOK;
		private System.Windows.Forms.ListView ListViewBoards;
		private System.Windows.Forms.ColumnHeader ColumnHeaderBoard;
		private System.Windows.Forms.GroupBox GroupBoxInformation;
		private System.Windows.Forms.Label LabelMemory;
		private System.Windows.Forms.Label LabelSerial;
		private System.Windows.Forms.Label LabelProduct;
		private System.Windows.Forms.Label LabelProductInfo;
		private System.Windows.Forms.Label LabelMemoryInfo;
		private System.Windows.Forms.TextBox TextBoxSerialInfo;

		private System.Drawing.Size mOrgAutoScaleBaseSize;
		public FormOnlineRegistration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Double buffering with all painting in WM_PAINT reduces flicker when the invalidating
			// handlers below force repaints.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			mOrgAutoScaleBaseSize = this.AutoScaleBaseSize;

			// populate boards
			foreach (IPowerDeskCompatibleAdapter board in PowerDeskCompatibleAdapter.All)
			{
				ListViewItem item = new ListViewItem(board.Description);
				// The selection handler casts Tag back to the adapter, so every item must carry
				// one.
				item.Tag = board;
				ListViewBoards.Items.Add(item);
			}

			if (ListViewBoards.Items != null && ListViewBoards.Items.Count > 0)
			{
				// Starts with the first board selected; with no adapters the list and details stay
				// empty.
				ListViewBoards.Items[0].Selected = true;
			}

			// Subscribe to the DisplayChanged and UserPreferenceChanged events
			CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
			Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
			mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Unsubscribe from the DisplayChanged and UserPreferenceChanged events
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
				Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// DisplayChanged event handler.
		/// </summary>
		private void DisplayChanged(object sender, EventArgs args)
		{
			try {
				mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);

				this.Invalidate();
			}
			catch (DriverStateInvalidException ex) {
				// Only driver-state errors are logged and swallowed; any other exception
				// propagates to the event source.
				Log.WriteException(ex);
			}
		}

		/// <summary>
		/// User Preference Changed event handler.
		/// </summary>
		private void UserPreferenceChangedHandler(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs args) {
			// Other preference categories, and color changes outside 8 bpp, need no recoloring.
			if (args.Category == Microsoft.Win32.UserPreferenceCategory.Color && FormPalettizedWorkAround.RunningIn8Bpp) {
				mPaletteFix.UpdateControlColor(this, true, true);
				this.Invalidate();
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOnlineRegistration));
			this.LabelUnregistered = new System.Windows.Forms.Label();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ListViewBoards = new System.Windows.Forms.ListView();
			this.ColumnHeaderBoard = new System.Windows.Forms.ColumnHeader();
			this.GroupBoxInformation = new System.Windows.Forms.GroupBox();
			this.LabelMemoryInfo = new System.Windows.Forms.Label();
			this.LabelProductInfo = new System.Windows.Forms.Label();
			this.LabelProduct = new System.Windows.Forms.Label();
			this.LabelSerial = new System.Windows.Forms.Label();
			this.LabelMemory = new System.Windows.Forms.Label();
			this.TextBoxSerialInfo = new System.Windows.Forms.TextBox();
			this.GroupBoxInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelUnregistered
			// 
			resources.ApplyResources(this.LabelUnregistered, "LabelUnregistered");
			this.LabelUnregistered.Name = "LabelUnregistered";
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.HoveringImage = Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = Properties.Resources.TaskButton;
			this.ImageLinkOK.LinkColor = System.Drawing.Color.Black;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// ListViewBoards
			// 
			this.ListViewBoards.AutoArrange = false;
			this.ListViewBoards.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.ColumnHeaderBoard});
			resources.ApplyResources(this.ListViewBoards, "ListViewBoards");
			this.ListViewBoards.FullRowSelect = true;
			this.ListViewBoards.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ListViewBoards.HideSelection = false;
			this.ListViewBoards.MultiSelect = false;
			this.ListViewBoards.Name = "ListViewBoards";
			this.ListViewBoards.UseCompatibleStateImageBehavior = false;
			this.ListViewBoards.View = System.Windows.Forms.View.Details;
			this.ListViewBoards.SelectedIndexChanged += new System.EventHandler(this.ListViewBoards_SelectedIndexChanged);
			// 
			// ColumnHeaderBoard
			// 
			resources.ApplyResources(this.ColumnHeaderBoard, "ColumnHeaderBoard");
			// 
			// GroupBoxInformation
			// 
			this.GroupBoxInformation.Controls.Add(this.LabelMemoryInfo);
			this.GroupBoxInformation.Controls.Add(this.LabelProductInfo);
			this.GroupBoxInformation.Controls.Add(this.LabelProduct);
			this.GroupBoxInformation.Controls.Add(this.LabelSerial);
			this.GroupBoxInformation.Controls.Add(this.LabelMemory);
			this.GroupBoxInformation.Controls.Add(this.TextBoxSerialInfo);
			this.GroupBoxInformation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.GroupBoxInformation, "GroupBoxInformation");
			this.GroupBoxInformation.Name = "GroupBoxInformation";
			this.GroupBoxInformation.TabStop = false;
			// 
			// LabelMemoryInfo
			// 
			resources.ApplyResources(this.LabelMemoryInfo, "LabelMemoryInfo");
			this.LabelMemoryInfo.Name = "LabelMemoryInfo";
			// 
			// LabelProductInfo
			// 
			resources.ApplyResources(this.LabelProductInfo, "LabelProductInfo");
			this.LabelProductInfo.Name = "LabelProductInfo";
			// 
			// LabelProduct
			// 
			resources.ApplyResources(this.LabelProduct, "LabelProduct");
			this.LabelProduct.Name = "LabelProduct";
			// 
			// LabelSerial
			// 
			resources.ApplyResources(this.LabelSerial, "LabelSerial");
			this.LabelSerial.Name = "LabelSerial";
			// 
			// LabelMemory
			// 
			resources.ApplyResources(this.LabelMemory, "LabelMemory");
			this.LabelMemory.Name = "LabelMemory";
			// 
			// TextBoxSerialInfo
			// 
			this.TextBoxSerialInfo.BackColor = System.Drawing.Color.FromArgb(235, 235, 236);
			resources.ApplyResources(this.TextBoxSerialInfo, "TextBoxSerialInfo");
			this.TextBoxSerialInfo.Name = "TextBoxSerialInfo";
			this.TextBoxSerialInfo.ReadOnly = true;
			// 
			// FormOnlineRegistration
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.GroupBoxInformation);
			this.Controls.Add(this.ListViewBoards);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.LabelUnregistered);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOnlineRegistration";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormOnlineRegistration_Load);
			this.GroupBoxInformation.ResumeLayout(false);
			this.GroupBoxInformation.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		private void FormOnlineRegistration_Load(object sender, System.EventArgs e)
		{
			// The single headerless column is stretched to the list's inner width so each row
			// spans the control.
			ListViewBoards.Columns[0].Width = ListViewBoards.ClientSize.Width;
		}

		private void ListViewBoards_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView lstView = (ListView)sender;
			if (lstView.SelectedItems.Count > 0)
			{
				IPowerDeskCompatibleAdapter board = (IPowerDeskCompatibleAdapter)this.ListViewBoards.SelectedItems[0].Tag;
				this.LabelProductInfo.Text = board.Description;
				// Bytes become whole megabytes, e.g. 33554432 / 1048576 gives 32, inserted into
				// the localized format string.
				this.LabelMemoryInfo.Text = string.Format(StaticManagers.StringManager.GetString("Generic.Format.MB"), board.Memory.Size / (1024 * 1024));
				this.TextBoxSerialInfo.Text = board.SerialNumber;
			}
			else
			{
				// With MultiSelect off, moving the selection can briefly leave nothing selected,
				// which blanks all three fields.
				this.LabelProductInfo.Text = "";
				this.LabelMemoryInfo.Text = "";
				this.TextBoxSerialInfo.Text = "";
			}
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// Only closes the dialog; nothing is saved or sent.
			Close();
		}

		#endregion
	}
}
