/*
 * Lists every ordering of the outputs in the adapter's first layout as letter strings, then writes
 * the chosen ordering back into that layout. Load fetches the adapter settings and subscribes to
 * display changes, and each time the form becomes visible the list is filled. OK turns the letters
 * back into real output indices, tests the setup, saves it for the desktop mode if the test
 * passes, applies it and closes. Any display change closes the dialog, and Dispose removes that
 * handler.
 */
using System;
using System.Management;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Devices.Util;
using Matrox.PowerDesk.Escapes;
using SolleNix;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	public class FormMergeOutputsLayout : System.Windows.Forms.Form
	{
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay mPDDisplay = null;
		/// <summary>
		/// Stays null until Load runs, and both InitAllControls and the OK handler dereference it,
		/// so neither can run before the form has loaded.
		/// </summary>
		private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapterSettings mAdapterSettings = null;
		/// <summary>
		/// Converts in both directions between the real output indices stored in the sequence and
		/// the indices shown to the user as letters.
		/// </summary>
		private	Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator mIndexTranslator = null;
		private System.Windows.Forms.Label LabelMergeOutputsLayoutDescription;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOK;
		private System.Windows.Forms.ListBox ListBoxMergeOutputsLayout;
		private bool mDisplayMoreDetails = false;
		/// <summary>
		/// Keeps the extra description from being appended again when the form is hidden and shown
		/// a second time.
		/// </summary>
		private bool mMoreDetailsAdded = false;
		private System.ComponentModel.Container components = null;

		public FormMergeOutputsLayout(Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay pdDisplay, Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator indexTranslator)
		{
			mPDDisplay = pdDisplay;
			mIndexTranslator = indexTranslator;

			InitializeComponent();

			// Set after InitializeComponent, so the form paints itself during WM_PAINT into a
			// double buffer instead of erasing the background first.
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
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
				// The event is reached through its class rather than an instance, so this removal
				// is what stops it calling a disposed form.
				CustomSystemEvents.DisplayChanged -= new System.EventHandler(DisplayChanged);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMergeOutputsLayout));
			this.LabelMergeOutputsLayoutDescription = new System.Windows.Forms.Label();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ListBoxMergeOutputsLayout = new System.Windows.Forms.ListBox();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// LabelMergeOutputsLayoutDescription
			// 
			this.LabelMergeOutputsLayoutDescription.AccessibleDescription = resources.GetString("LabelMergeOutputsLayoutDescription.AccessibleDescription");
			this.LabelMergeOutputsLayoutDescription.AccessibleName = resources.GetString("LabelMergeOutputsLayoutDescription.AccessibleName");
			this.LabelMergeOutputsLayoutDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelMergeOutputsLayoutDescription.Anchor")));
			this.LabelMergeOutputsLayoutDescription.AutoSize = ((bool)(resources.GetObject("LabelMergeOutputsLayoutDescription.AutoSize")));
			this.LabelMergeOutputsLayoutDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelMergeOutputsLayoutDescription.Dock")));
			this.LabelMergeOutputsLayoutDescription.Enabled = ((bool)(resources.GetObject("LabelMergeOutputsLayoutDescription.Enabled")));
			this.LabelMergeOutputsLayoutDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelMergeOutputsLayoutDescription.Font")));
			this.LabelMergeOutputsLayoutDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LabelMergeOutputsLayoutDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelMergeOutputsLayoutDescription.Image")));
			this.LabelMergeOutputsLayoutDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMergeOutputsLayoutDescription.ImageAlign")));
			this.LabelMergeOutputsLayoutDescription.ImageIndex = ((int)(resources.GetObject("LabelMergeOutputsLayoutDescription.ImageIndex")));
			this.LabelMergeOutputsLayoutDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelMergeOutputsLayoutDescription.ImeMode")));
			this.LabelMergeOutputsLayoutDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelMergeOutputsLayoutDescription.Location")));
			this.LabelMergeOutputsLayoutDescription.Name = "LabelMergeOutputsLayoutDescription";
			this.LabelMergeOutputsLayoutDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelMergeOutputsLayoutDescription.RightToLeft")));
			this.LabelMergeOutputsLayoutDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelMergeOutputsLayoutDescription.Size")));
			this.LabelMergeOutputsLayoutDescription.TabIndex = ((int)(resources.GetObject("LabelMergeOutputsLayoutDescription.TabIndex")));
			this.LabelMergeOutputsLayoutDescription.Text = resources.GetString("LabelMergeOutputsLayoutDescription.Text");
			this.LabelMergeOutputsLayoutDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMergeOutputsLayoutDescription.TextAlign")));
			this.LabelMergeOutputsLayoutDescription.Visible = ((bool)(resources.GetObject("LabelMergeOutputsLayoutDescription.Visible")));
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.AccessibleDescription = resources.GetString("ImageLinkOK.AccessibleDescription");
			this.ImageLinkOK.AccessibleName = resources.GetString("ImageLinkOK.AccessibleName");
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.Color.Black;
			this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
			this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
			this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
			this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
			this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
			this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
			this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
			this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
			this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.HoveringImage")));
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.Image")));
			this.ImageLinkOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOK.ImeMode")));
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOK.Location")));
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOK.RightToLeft")));
			this.ImageLinkOK.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.Size")));
			this.ImageLinkOK.TabIndex = ((int)(resources.GetObject("ImageLinkOK.TabIndex")));
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
			this.ImageLinkOK.Visible = ((bool)(resources.GetObject("ImageLinkOK.Visible")));
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// ListBoxMergeOutputsLayout
			// 
			this.ListBoxMergeOutputsLayout.AccessibleDescription = resources.GetString("ListBoxMergeOutputsLayout.AccessibleDescription");
			this.ListBoxMergeOutputsLayout.AccessibleName = resources.GetString("ListBoxMergeOutputsLayout.AccessibleName");
			this.ListBoxMergeOutputsLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListBoxMergeOutputsLayout.Anchor")));
			this.ListBoxMergeOutputsLayout.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.ListBoxMergeOutputsLayout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListBoxMergeOutputsLayout.BackgroundImage")));
			this.ListBoxMergeOutputsLayout.ColumnWidth = ((int)(resources.GetObject("ListBoxMergeOutputsLayout.ColumnWidth")));
			this.ListBoxMergeOutputsLayout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListBoxMergeOutputsLayout.Dock")));
			this.ListBoxMergeOutputsLayout.Enabled = ((bool)(resources.GetObject("ListBoxMergeOutputsLayout.Enabled")));
			this.ListBoxMergeOutputsLayout.Font = ((System.Drawing.Font)(resources.GetObject("ListBoxMergeOutputsLayout.Font")));
			this.ListBoxMergeOutputsLayout.HorizontalExtent = ((int)(resources.GetObject("ListBoxMergeOutputsLayout.HorizontalExtent")));
			this.ListBoxMergeOutputsLayout.HorizontalScrollbar = ((bool)(resources.GetObject("ListBoxMergeOutputsLayout.HorizontalScrollbar")));
			this.ListBoxMergeOutputsLayout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListBoxMergeOutputsLayout.ImeMode")));
			this.ListBoxMergeOutputsLayout.IntegralHeight = ((bool)(resources.GetObject("ListBoxMergeOutputsLayout.IntegralHeight")));
			this.ListBoxMergeOutputsLayout.ItemHeight = ((int)(resources.GetObject("ListBoxMergeOutputsLayout.ItemHeight")));
			this.ListBoxMergeOutputsLayout.Location = ((System.Drawing.Point)(resources.GetObject("ListBoxMergeOutputsLayout.Location")));
			this.ListBoxMergeOutputsLayout.Name = "ListBoxMergeOutputsLayout";
			this.ListBoxMergeOutputsLayout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListBoxMergeOutputsLayout.RightToLeft")));
			this.ListBoxMergeOutputsLayout.ScrollAlwaysVisible = ((bool)(resources.GetObject("ListBoxMergeOutputsLayout.ScrollAlwaysVisible")));
			this.ListBoxMergeOutputsLayout.Size = ((System.Drawing.Size)(resources.GetObject("ListBoxMergeOutputsLayout.Size")));
			this.ListBoxMergeOutputsLayout.Sorted = true;
			this.ListBoxMergeOutputsLayout.TabIndex = ((int)(resources.GetObject("ListBoxMergeOutputsLayout.TabIndex")));
			this.ListBoxMergeOutputsLayout.Visible = ((bool)(resources.GetObject("ListBoxMergeOutputsLayout.Visible")));
			this.ListBoxMergeOutputsLayout.SelectedIndexChanged += new System.EventHandler(this.ListBoxMergeOutputsLayout_SelectedIndexChanged);
			// 
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.AccessibleDescription = resources.GetString("ImageLinkCancel.AccessibleDescription");
			this.ImageLinkCancel.AccessibleName = resources.GetString("ImageLinkCancel.AccessibleName");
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
			// FormMergeOutputsLayout
			// 
			this.AcceptButton = this.ImageLinkOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.ImageLinkCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ListBoxMergeOutputsLayout);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.LabelMergeOutputsLayoutDescription);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormMergeOutputsLayout";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormMergeOutputsLayout_Load);
			this.VisibleChanged += new System.EventHandler(this.FormMergeOutputsLayout_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormMergeOutputsLayout_Load(object sender, System.EventArgs e)
		{
			// InitAllControls reads mAdapterSettings, so the list can only be built after this has
			// run.
			mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDDisplay.PowerDeskCompatibleAdapter);
			// Each Load adds one handler, and Dispose removes one. A form that loads once
			// therefore leaves nothing attached to the static event after disposal.
			CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
		}

		private void FormMergeOutputsLayout_VisibleChanged(object sender, System.EventArgs e)
		{
			// VisibleChanged also fires when the form hides, so the list is rebuilt only when the
			// form becomes visible.
			if (this.Visible)
			{
				InitAllControls();
			}
		}

		/// <summary>
		/// Write-only flag, read by InitAllControls on each show. Set it before Show for the extra
		/// description to appear on the first display.
		/// </summary>
		public bool DisplayMoreDetails
		{
			set 
			{
				mDisplayMoreDetails = value;
			}
		}

		private void InitAllControls() 
		{
			DisplaySetup ds = mAdapterSettings.DisplaySetup;
			string strExistingLetterCombo =  "";

			// The loop runs to the attached-output count, not the array length, so later slots are
			// never read. With two attached outputs and neither slot at 0xFF, the string gets two
			// letters and the list gets 2! = 2 entries.
			for (int i = 0; i < mPDDisplay.AttachedOutputs.Length; i++)
			{
				// Sequence entries equal to 0xFF are skipped, so only the other slots add a letter
				// to the string that gets permuted.
				if (ds.oLayouts[0].aiOutputSequence[i] != 0xFF)
				{
					int iUserFriendlyIndex = 0;
					mIndexTranslator.GetUserFriendlyIndex((int)ds.oLayouts[0].aiOutputSequence[i], ref iUserFriendlyIndex);
					strExistingLetterCombo += Conversions.IntIndexToChar(iUserFriendlyIndex);
				}
			}
			// Each permutation comes back as an Array of chars that is joined into one string. For
			// example, three letters give 3! = 6 list items. The list box is Sorted, so they are
			// shown in alphabetical order, not the order they were generated.
			this.ListBoxMergeOutputsLayout.Items.Clear();
			// The enumerator yields the string's characters one at a time, and these are the items
			// being permuted.
			Combinatorial.Permutations p = new Combinatorial.Permutations(strExistingLetterCombo.GetEnumerator());
			while (p.MoveNext()) 
			{
				Array perm = (Array)p.Current;
				string str = "";
				for(int i = 0; i < perm.Length; i++)
				{
					str += perm.GetValue(i).ToString();
				}
				this.ListBoxMergeOutputsLayout.Items.Add(str);
			}
			// The extra text is appended to the label once, not on each call.
			if (mDisplayMoreDetails && !mMoreDetailsAdded)
			{
				this.LabelMergeOutputsLayoutDescription.Text = this.LabelMergeOutputsLayoutDescription.Text + StaticManagers.StringManager.GetString("FormMergeOutputsLayout.Description.MoreDetails");
				mMoreDetailsAdded = true;
			}
			// Clearing the items also drops any selection, so after a rebuild OK is disabled until
			// the user picks an entry again.
			UpdateAllControls();
		}

		private void UpdateAllControls()
		{
			// "&OK" - Enable OK button once a layout is selected
			this.ImageLinkOK.Enabled = !(this.ListBoxMergeOutputsLayout.SelectedItems.Count == 0);
		}

		private void DisplayChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Display changes close the dialog, and a DriverStateInvalidException raised while
				// closing is logged, not rethrown.
				Close();
			}
			catch (DriverStateInvalidException ex)
			{
				Log.WriteException(ex);
			}
		}

		/// <summary>
		/// Keeps OK's enabled state in step with the selection, so the click handler always finds a
		/// selected item.
		/// </summary>
		private void ListBoxMergeOutputsLayout_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateAllControls();
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			DisplaySetup ds = mAdapterSettings.DisplaySetup;
			// SelectedItem is not null here, because OK is only enabled while an item is selected.
			string strSelectedString = ListBoxMergeOutputsLayout.SelectedItem.ToString();
			for(int i = 0; i < strSelectedString.Length; i++)
			{
				// This reverses the steps in InitAllControls: letter to user-friendly index to
				// real index. Character i fills sequence slot i, and slots past the string's
				// length keep their old values.
				char ch = strSelectedString.ToCharArray()[i];
				int iUserFriendlyOutputIndex = Conversions.CharIndexToInt(ch);
				int iRealOutputIndex = 0;
				mIndexTranslator.GetRealIndex(iUserFriendlyOutputIndex, ref iRealOutputIndex);
				// Convert.ToByte throws OverflowException if the translated index falls outside 0
				// to 255.
				ds.oLayouts[0].aiOutputSequence[i] = System.Convert.ToByte(iRealOutputIndex);
			}

			// The edited setup is assigned back through the property so the settings object
			// carries the new sequence into Test and Apply.
			mAdapterSettings.DisplaySetup = ds;

			// The setup is saved only when the test passes, but Apply runs and the form closes
			// either way.
			if (Applier.Test(mAdapterSettings, false))
			{
				// Runs only after a passing test, so the settings store never receives a setup
				// that failed Applier.Test.
				SaveDesktopMode(mAdapterSettings, ds);
			}
			// Passes this form as the owner of whatever Apply shows. The sequence already edited
			// into mAdapterSettings is what gets applied.
			Applier.Apply(this, mAdapterSettings);
			Close();
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The settings key is the desktop mode name, then "TVPresent" and/or "HDTVPresent", then
		/// the adapter's UniqueId. With both monitor types attached, the middle part is
		/// "TVPresentHDTVPresent".
		/// </summary>
		public static void SaveDesktopMode(Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapterSettings settings, DisplaySetup setup)
		{
			// Settings go to the shared user settings editor, so the stored setup can later be
			// read back for the same key.
			ISettingsEditor se = UserSharedSettings.SettingsEditor;
			DesktopMode mode = (Matrox.PowerDesk.Devices.DesktopMode)settings.DesktopMode;
			string strMode = ""; 
			// The two checks are independent. TV alone gives "TVPresent", HDTV alone gives
			// "HDTVPresent", and neither gives an empty middle part, so the key becomes just the
			// mode name followed by the UniqueId.
			if (settings.Adapter.IsMonitorTypeAttached(MonitorType.TV))
			{
				strMode = "TVPresent";
			}
			if (settings.Adapter.IsMonitorTypeAttached(MonitorType.HDTV))
			{
				strMode += "HDTVPresent";
			}
			// No separator is placed between the mode name, the monitor part and the UniqueId. The
			// whole DisplaySetup is stored as the value, not only the output sequence.
			se.SetSetting(mode.ToString()+strMode+((Matrox.PowerDesk.Devices.IAdapter)settings.Adapter).UniqueId, setup);
		}
	}
}
