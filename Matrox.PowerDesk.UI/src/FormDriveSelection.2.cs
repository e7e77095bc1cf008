/*
 * A modal dialog that lets the user tick the local and mapped network drives to work with. Each
 * time the form becomes visible it centres itself on its owner and rebuilds the list from the
 * logical drives, with fixed drives checked and network drives unchecked. Every row holds a
 * private Drive item whose ToString supplies the displayed text. After the dialog closes, the
 * caller reads SelectedDrives to get the root paths of the checked rows. The OK and Cancel links
 * only set DialogResult.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk.Features;
using SolleNix;

namespace Matrox.PowerDesk.UI
{
	public class FormDriveSelection : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.CheckedListBox CheckedListBoxDrives;
        private System.Windows.Forms.Label LabelDescription;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkOk;

		/// <summary>
		/// Pairs the text shown in the list, the volume label followed by the root in brackets,
		/// with the root path that SelectedDrives returns.
		/// </summary>
		private class Drive
		{
			private string mLongName;
			private string mShortName;

            public Drive(string longName, string shortName)
			{
				mLongName =longName;
				mShortName = shortName;
			}

			public string LongName
			{
				get { return mLongName; }
                set { mLongName = value; }
			}

			/// <summary>
			/// Holds the shortName passed to the constructor, which is the logical drive root such
			/// as "C:\".
			/// </summary>
			public string SortName
			{
				get { return mShortName; }
                set { mShortName = value; }
			}

			/// <summary>
			/// CheckedListBox displays each item through ToString, so this is the row text.
			/// </summary>
			public override string ToString()
			{
				return mLongName;
			}

		}

        private ArrayList mDriveList = new ArrayList();

		public FormDriveSelection()
		{
			InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a new array on each read from the checked rows, in list order, holding their root
        /// paths. It is empty when nothing is checked.
        /// </summary>
        public string[] SelectedDrives
        {
            get
            {
                ArrayList SortList = new ArrayList();
                foreach (Drive selectedDrie in this.CheckedListBoxDrives.CheckedItems)
                {
                    SortList.Add(selectedDrie.SortName);
                }
                return (string[])SortList.ToArray(typeof(string));
            }
        }


        /// <summary>
        /// Runs on both show and hide, so it only does work when the form becomes visible. Any
        /// earlier ticks are lost because the list is rebuilt.
        /// </summary>
        private void FormDriveSelection_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (this.Owner != null)
                {
                    // Centres on the owner. For example, an owner at X 100 and 800 wide with a
                    // form 400 wide gives X = 100 + (800 - 400) / 2 = 300.
                    DesktopLocation = new System.Drawing.Point(this.Owner.DesktopLocation.X+(this.Owner.Width-this.Width)/2, this.Owner.DesktopLocation.Y+(this.Owner.Height-this.Height)/2);
                }

                // Clearing first stops showing the form again from listing drives twice.
                mDriveList.Clear();
                this.CheckedListBoxDrives.Items.Clear();

                string[] drives = System.IO.Directory.GetLogicalDrives();
                foreach (string drive in drives)
                {
                    try
                    {
                        // DriveInfo gives the type and the volume name of each root, such as
                        // "C:\" or "/", on every host. Any drive whose property read throws, such
                        // as an empty removable drive, is left out of the list.
                        System.IO.DriveInfo disk = new System.IO.DriveInfo(drive);

                        // Only fixed and network drives are listed. Any other drive type, such as
                        // CD-ROM or removable, falls through the switch and is not added.
                        switch (disk.DriveType)
                        {
                            case System.IO.DriveType.Fixed: // Local Drives
                                this.CheckedListBoxDrives.Items.Add(new Drive(disk.VolumeLabel + " (" + disk.Name + ")", drive), true);
                                break;
                            case System.IO.DriveType.Network: // Mapped Network Drives
                                this.CheckedListBoxDrives.Items.Add(new Drive(disk.VolumeLabel + " (" + disk.Name + ")", drive), false);
                                break;
                        }
                    }
                    catch (Exception exception)
                    {
                        exception.ToString();
                    }
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDriveSelection));
            this.CheckedListBoxDrives = new System.Windows.Forms.CheckedListBox();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkOk = new SolleNix.ImageLink();
            this.SuspendLayout();
            // 
            // CheckedListBoxDrives
            // 
            resources.ApplyResources(this.CheckedListBoxDrives, "CheckedListBoxDrives");
            this.CheckedListBoxDrives.CheckOnClick = true;
            this.CheckedListBoxDrives.Name = "CheckedListBoxDrives";
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // ImageLinkCancel
            // 
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkOk
            // 
            this.ImageLinkOk.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOk, "ImageLinkOk");
            this.ImageLinkOk.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOk.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOk.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOk.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOk.Name = "ImageLinkOk";
            this.ImageLinkOk.TabStop = true;
            this.ImageLinkOk.Click += new System.EventHandler(this.ImageLinkOk_Click);
            // 
            // FormDriveSelection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ImageLinkOk);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.CheckedListBoxDrives);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDriveSelection";
            this.VisibleChanged += new System.EventHandler(this.FormDriveSelection_VisibleChanged);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// When the form is shown with ShowDialog, setting DialogResult closes it and returns this
        /// value.
        /// </summary>
        private void ImageLinkOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
	}
	}
