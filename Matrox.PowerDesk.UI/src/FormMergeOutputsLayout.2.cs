/*
 * Lets the user pick an order for the display's outputs in the first layout of the adapter's
 * display setup. Load reads a settings snapshot and subscribes to display changes, which close the
 * form. Each time the form becomes visible, InitAllControls builds a string with one character per
 * output in the current sequence and fills the list with the permutations of that string. OK turns
 * the chosen string back into real indices, writes them into the sequence, saves them when a test
 * apply succeeds, applies them and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Devices.Util;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Hook;

namespace Matrox.PowerDesk.UI
{
	public class FormMergeOutputsLayout : Form 
	{
		private IPowerDeskCompatibleDisplay						mPDDisplay;
		/// <summary>
		/// Settings snapshot read in Load; InitAllControls and ImageLinkOK_Click both read it, so
		/// they depend on Load having run first.
		/// </summary>
		private IPowerDeskCompatibleAdapterSettings				mAdapterSettings;
		/// <summary>
		/// Converts between the indices stored in the sequence and the ones shown to the user; OK
		/// uses GetRealIndex to undo what InitAllControls did with GetUserFriendlyIndex.
		/// </summary>
		private UserFriendlyOutputIndexTranslator				mIndexTranslator;
		private bool											mDisplayMoreDetails;
		/// <summary>
		/// Set once the extra description text is appended, so later rebuilds do not append it
		/// again.
		/// </summary>
		private bool											mMoreDetailsAdded;

		private ImageLink ImageLinkOK;
		private System.Windows.Forms.Label LabelMergeOutputsLayoutDescription;
		private System.Windows.Forms.ListBox ListBoxMergeOutputsLayout;
		private ImageLink ImageLinkCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormMergeOutputsLayout(IPowerDeskCompatibleDisplay pdDisplay, UserFriendlyOutputIndexTranslator indexTranslator)
		{
			mPDDisplay = pdDisplay;
			mIndexTranslator = indexTranslator;
			// Required for Windows Form Designer support

			InitializeComponent();

			// Needed for the user paint.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer , true);
		}

		#region SystemWidgets

		private void FormMergeOutputsLayout_Load(object sender, System.EventArgs e)
		{
			mAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDDisplay.PowerDeskCompatibleAdapter);

			// Listen to the display resolution event 
			CustomSystemEvents.DisplayChanged += new System.EventHandler(DisplayChanged);
		}
	
		private void FormMergeOutputsLayout_VisibleChanged(Object sender, System.EventArgs e)
		{
			// Rebuilds on every show; the list is cleared first, so showing the form again adds
			// no duplicate entries.
			if (Visible == true)
				InitAllControls();	
		}

		/// <summary>
		/// Write-only; it takes effect the next time InitAllControls runs, so it must be set before
		/// the form is shown.
		/// </summary>
		public bool DisplayMoreDetails
		{
			set
			{
				mDisplayMoreDetails = value;
			}
		}
		#endregion

		#region FormSpecificStuff
		
		private void InitAllControls()
		{
			DisplaySetup displaySetup = mAdapterSettings.DisplaySetup;
			string	wholeList = "";

			// Seed the "whole" string with everything we know about
			for (int i=0; i< mPDDisplay.AttachedOutputs.Length; i++)
			{
				// Entries equal to 255 are skipped, so the string can be shorter than the number
				// of attached outputs.
				if (displaySetup.oLayouts[0].aiOutputSequence[i] != 255)
				{
					int index = 0;
					mIndexTranslator.GetUserFriendlyIndex(displaySetup.oLayouts[0].aiOutputSequence[i],ref index);
					// One character per output: character i of a list entry is later written to
					// sequence slot i.
					wholeList += Conversions.IntIndexToChar(index);
				}
			}

			ListBoxMergeOutputsLayout.Items.Clear();
			Combinatorial.Permutations iter = new Combinatorial.Permutations(wholeList.GetEnumerator());

			while (iter.MoveNext())
			{
				// Each permutation is an array of characters joined into one string; the list box
				// is Sorted, so entries appear in sorted order, not in the order the enumerator
				// yields them.
				Array arr	 = (Array)iter.Current;
				string current = "";

				for (int i = 0; i < arr.Length; i++)
				{
					current += arr.GetValue(i).ToString();
				}

				ListBoxMergeOutputsLayout.Items.Add(current);
			}

			// Whether this page should display merge output layout
			// more details (when user goes through merge outputs
			// page, but for example corrupting data found necessitating it).
			if (mDisplayMoreDetails && !mMoreDetailsAdded)
			{
				// Appended to the existing text once, not on each rebuild.
				this.LabelMergeOutputsLayoutDescription.Text += StaticManagers.StringManager.GetString("FormMergeOutputsLayout.Description.MoreDetails");
				mMoreDetailsAdded = true;
			}

			UpdateAllControls();
		}

		private void UpdateAllControls()
		{
			// OK stays disabled until an entry is selected, because ImageLinkOK_Click reads
			// SelectedItem.
			this.ImageLinkOK.Enabled = this.ListBoxMergeOutputsLayout.SelectedItems.Count != 0;
		}

		/// <summary>
		/// Any display change closes the form instead of rebuilding the list; a
		/// DriverStateInvalidException from Close is logged and swallowed.
		/// </summary>
		private void DisplayChanged(object sender, EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch (DriverStateInvalidException ex)
			{
				Log.WriteException(ex);
			}
		}

		private void ListBoxMergeOutputsLayout_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateAllControls();	
		}

		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			DisplaySetup displaySetup = mAdapterSettings.DisplaySetup;
			
			string theList = this.ListBoxMergeOutputsLayout.SelectedItem.ToString();

			// Update the display setup to match selection.
			for (int i=0; i < theList.Length; i++ )
			{
				Char userFriendlyIndex = theList.ToCharArray()[i];
				int fakeIndex = Conversions.CharIndexToInt(userFriendlyIndex);
				int realIndex = 0;
				mIndexTranslator.GetRealIndex(fakeIndex,ref realIndex);
				displaySetup.oLayouts[0].aiOutputSequence[i] = System.Convert.ToByte(realIndex);
			}

			// The modified setup is stored back into the settings. The layout is saved for later
			// use only when Applier.Test succeeds, but it is applied to the driver in every case.
			mAdapterSettings.DisplaySetup = displaySetup;

			// Commit in case of re-boot, to be used by the Hook

			if (Applier.Test(mAdapterSettings, false))
				IdentifyDisplayAreasLauncher.SaveMergeOutputLayout(mPDDisplay.PowerDeskCompatibleAdapter, mAdapterSettings.DesktopMode, displaySetup);

			// Update the driver now.
			Applier.Apply(this, mAdapterSettings);

			this.Close();
		}

		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region dotnet framework stuff

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// A new delegate for the same target and method compares equal, so this removes
				// the handler added in Load.
				CustomSystemEvents.DisplayChanged -= new System.EventHandler(DisplayChanged);
			}

			base.Dispose( disposing );
		}

		#region Designer generated code		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMergeOutputsLayout));
			this.LabelMergeOutputsLayoutDescription = new System.Windows.Forms.Label();
			this.ImageLinkOK = new ImageLink();
			this.ListBoxMergeOutputsLayout = new System.Windows.Forms.ListBox();
			this.ImageLinkCancel = new ImageLink();
			this.SuspendLayout();
			// 
			// LabelMergeOutputsLayoutDescription
			// 
			resources.ApplyResources(this.LabelMergeOutputsLayoutDescription, "LabelMergeOutputsLayoutDescription");
			this.LabelMergeOutputsLayoutDescription.ForeColor = SystemColors.ControlText;
			this.LabelMergeOutputsLayoutDescription.Name = "LabelMergeOutputsLayoutDescription";
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.ActiveLinkColor = Color.Black;
			resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
			this.ImageLinkOK.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
			this.ImageLinkOK.HoverLinkColor = SystemColors.HotTrack;
			this.ImageLinkOK.Image = Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
			this.ImageLinkOK.LinkColor = SystemColors.ControlText;
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// ListBoxMergeOutputsLayout
			// 
			resources.ApplyResources(this.ListBoxMergeOutputsLayout, "ListBoxMergeOutputsLayout");
			this.ListBoxMergeOutputsLayout.BackColor = Color.FromArgb(160, 184, 248);
			this.ListBoxMergeOutputsLayout.Name = "ListBoxMergeOutputsLayout";
			this.ListBoxMergeOutputsLayout.Sorted = true;
			this.ListBoxMergeOutputsLayout.SelectedIndexChanged += new System.EventHandler(this.ListBoxMergeOutputsLayout_SelectedIndexChanged);
			// 
			// ImageLinkCancel
			// 
			resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
			this.ImageLinkCancel.ActiveLinkColor = SystemColors.ControlText;
			this.ImageLinkCancel.HoveringImage = Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
			this.ImageLinkCancel.HoverLinkColor = SystemColors.HotTrack;
			this.ImageLinkCancel.Image = Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
			this.ImageLinkCancel.LinkColor = SystemColors.ControlText;
			this.ImageLinkCancel.Name = "ImageLinkCancel";
			this.ImageLinkCancel.TabStop = true;
			this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
			// 
			// FormMergeOutputsLayout
			// 
			this.AcceptButton = this.ImageLinkOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = Color.FromArgb(160, 184, 248);
			this.CancelButton = this.ImageLinkCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ImageLinkCancel);
			this.Controls.Add(this.ListBoxMergeOutputsLayout);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.LabelMergeOutputsLayoutDescription);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMergeOutputsLayout";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.TopMost = true;
			this.VisibleChanged += new System.EventHandler(this.FormMergeOutputsLayout_VisibleChanged);
			this.Load += new System.EventHandler(this.FormMergeOutputsLayout_Load);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
