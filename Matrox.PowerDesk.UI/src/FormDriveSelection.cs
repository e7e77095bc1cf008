/*
 * Lists drives so an administrator can choose which ones to restrict. Each time the form becomes
 * visible, FormDriveSelection_VisibleChanged walks Directory.GetLogicalDrives, asks WMI's
 * Win32_LogicalDisk for each drive's type and labels, and adds a Drive item to the checked list
 * box. Drive pairs the shown label with the drive root. After the OK or Cancel link sets
 * DialogResult, the caller reads SelectedDrives, which maps the checked items back to their roots.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// This form allows the administrator to select which drives will be restricted.
	/// </summary>
	public class FormDriveSelection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox CheckedListBoxDrives;
		private System.Windows.Forms.Label LabelDescription;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOk;

		private ArrayList				mDriveList		= new ArrayList();
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormDriveSelection()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Turns on double-buffered painting done entirely in WM_PAINT, so the form redraws
			// without flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDriveSelection));
			this.CheckedListBoxDrives = new System.Windows.Forms.CheckedListBox();
			this.LabelDescription = new System.Windows.Forms.Label();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkOk = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// CheckedListBoxDrives
			// 
			this.CheckedListBoxDrives.AccessibleDescription = ((string)(resources.GetObject("CheckedListBoxDrives.AccessibleDescription")));
			this.CheckedListBoxDrives.AccessibleName = ((string)(resources.GetObject("CheckedListBoxDrives.AccessibleName")));
			this.CheckedListBoxDrives.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckedListBoxDrives.Anchor")));
			this.CheckedListBoxDrives.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckedListBoxDrives.BackgroundImage")));
			this.CheckedListBoxDrives.CheckOnClick = true;
			this.CheckedListBoxDrives.ColumnWidth = ((int)(resources.GetObject("CheckedListBoxDrives.ColumnWidth")));
			this.CheckedListBoxDrives.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckedListBoxDrives.Dock")));
			this.CheckedListBoxDrives.Enabled = ((bool)(resources.GetObject("CheckedListBoxDrives.Enabled")));
			this.CheckedListBoxDrives.Font = ((System.Drawing.Font)(resources.GetObject("CheckedListBoxDrives.Font")));
			this.CheckedListBoxDrives.HorizontalExtent = ((int)(resources.GetObject("CheckedListBoxDrives.HorizontalExtent")));
			this.CheckedListBoxDrives.HorizontalScrollbar = ((bool)(resources.GetObject("CheckedListBoxDrives.HorizontalScrollbar")));
			this.CheckedListBoxDrives.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckedListBoxDrives.ImeMode")));
			this.CheckedListBoxDrives.IntegralHeight = ((bool)(resources.GetObject("CheckedListBoxDrives.IntegralHeight")));
			this.CheckedListBoxDrives.Location = ((System.Drawing.Point)(resources.GetObject("CheckedListBoxDrives.Location")));
			this.CheckedListBoxDrives.Name = "CheckedListBoxDrives";
			this.CheckedListBoxDrives.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckedListBoxDrives.RightToLeft")));
			this.CheckedListBoxDrives.ScrollAlwaysVisible = ((bool)(resources.GetObject("CheckedListBoxDrives.ScrollAlwaysVisible")));
			this.CheckedListBoxDrives.Size = ((System.Drawing.Size)(resources.GetObject("CheckedListBoxDrives.Size")));
			this.CheckedListBoxDrives.TabIndex = ((int)(resources.GetObject("CheckedListBoxDrives.TabIndex")));
			this.CheckedListBoxDrives.Visible = ((bool)(resources.GetObject("CheckedListBoxDrives.Visible")));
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
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.AccessibleDescription = resources.GetString("ImageLinkCancel.AccessibleDescription");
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
			this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkCancel.Image")));
			this.ImageLinkCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkCancel.ImeMode")));
			this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkCancel.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkCancel.Location")));
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkCancel.RightToLeft")));
			this.ImageLinkCancel.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkCancel.Size")));
			this.ImageLinkCancel.TabIndex = ((int)(resources.GetObject("ImageLinkCancel.TabIndex")));
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Text = resources.GetString("ImageLinkCancel.Text");
			this.ImageLinkCancel.Visible = ((bool)(resources.GetObject("ImageLinkCancel.Visible")));
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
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
			this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOk.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOk.Image")));
			this.ImageLinkOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOk.ImeMode")));
			this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOk.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOk.Location")));
			this.ImageLinkOk.Name = "ImageLinkOk";
			this.ImageLinkOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOk.RightToLeft")));
			this.ImageLinkOk.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOk.Size")));
			this.ImageLinkOk.TabIndex = ((int)(resources.GetObject("ImageLinkOk.TabIndex")));
			this.ImageLinkOk.TabStop = true;
			this.ImageLinkOk.Text = resources.GetString("ImageLinkOk.Text");
			this.ImageLinkOk.Visible = ((bool)(resources.GetObject("ImageLinkOk.Visible")));
			this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
			// 
			// FormDriveSelection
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ImageLinkOk,
																		  this.ImageLinkCancel,
																		  this.LabelDescription,
																		  this.CheckedListBoxDrives});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormDriveSelection";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.FormDriveSelection_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets the array of drives selected by the user.
		/// </summary>
		public string[] SelectedDrives
		{
			get
			{
				ArrayList infoArray = new ArrayList();

				// CheckedItems keeps list order, so roots come back in the order drives were
				// listed, not the order they were checked; with nothing checked the result is an
				// empty array.
				foreach (Drive drive in this.CheckedListBoxDrives.CheckedItems)
				{
					infoArray.Add(drive.SortName);
				}
				
				return (string[])infoArray.ToArray(typeof(string));
			}
		}

		private void FormDriveSelection_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				Cursor.Current = Cursors.WaitCursor;

				if (this.Owner != null)
				{
					// Centers the dialog over its owner: for an owner 800 pixels wide at X=100 and
					// a form 400 wide, X becomes 100 + (800 - 400) / 2 = 300.
					this.DesktopLocation = new Point(this.Owner.DesktopLocation.X + (this.Owner.Width - this.Width) / 2,
													 this.Owner.DesktopLocation.Y + (this.Owner.Height - this.Height) / 2);
				}

				this.mDriveList.Clear();
				this.CheckedListBoxDrives.Items.Clear();

				foreach (string originalName in Directory.GetLogicalDrives())
				{
					ManagementObject	managementObject	= null;
					try
					{
						// Builds a WMI object path from the first two characters of the root, so
						// "C:\" becomes win32_logicaldisk.deviceid="C:".
						string tmpName = @"win32_logicaldisk.deviceid=""";
						tmpName += originalName.Substring(0, 2);
						tmpName += @"""";

						managementObject	= new ManagementObject(tmpName);
						// Get loads the instance's properties and throws if no matching instance
						// exists, which lands in the catch below.
						managementObject.Get();

						UInt32	driveType		= (UInt32)managementObject["DriveType"];
						// Only types 3 and 4 add an item; every other type, including any value
						// with no case here, is left out of the list.
						switch(driveType)
						{
							// Local disk
							case 3:
								// The item keeps the full root, such as "C:\", as its SortName,
								// while the label combines the volume name and caption.
								this.CheckedListBoxDrives.Items.Add(new Drive((managementObject["VolumeName"] + " (" + managementObject["Caption"] + ")"), originalName), true);
								break;
							// Network disk
							case 4:
								this.CheckedListBoxDrives.Items.Add(new Drive((managementObject["ProviderName"] + " (" + managementObject["Caption"] + ")"), originalName), false);
								break;
							// CD-ROM
							case 5:
								// Cannot be restricted by the driver, too many limitations.
								break;
							// RAM disk
							case 6:
								// Cannot be restricted by the driver.
								break;
						}
						

					}
					catch (Exception exception)
					{
						// A failure for one drive is swallowed, so that drive is simply left out
						// and the loop goes on to the next.
						exception.ToString();
					}
					finally
					{
						if (managementObject != null)
							managementObject.Dispose();
					}
				}
			}
		}

		private void ImageLinkOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown with ShowDialog; the caller then reads
			// SelectedDrives.
			this.DialogResult = DialogResult.OK;
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Pairs the text shown in the list with the drive root that SelectedDrives returns.
		/// </summary>
		private class Drive
		{
			private string	mLongName;
			private string	mShortName;
	
			public Drive(string longName, string shortName)
			{
				this.mLongName = longName;
				this.mShortName = shortName;
			}

			public string LongName
			{
				get { return this.mLongName; }
				set { this.mLongName = value; }
			}

			public string SortName
			{
				get { return this.mShortName; }
				set { this.mShortName = value; }
			}

			/// <summary>
			/// CheckedListBox displays items through ToString, so the long name is what the user
			/// sees.
			/// </summary>
			public override string ToString()
			{
				return this.mLongName;
			}
		}
	}
}
