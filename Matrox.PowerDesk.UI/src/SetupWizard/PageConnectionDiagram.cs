/*
 * Shows a wizard page with a connection diagram whose monitor counts match those in a shared
 * AdapterConfiguration, and lets the user page through the diagrams that match. Each time the page
 * becomes visible, UpdateConnectionDiagram rebuilds the list of matches, keeps or picks the
 * selected diagram in mConfig.Diagram, and fills in the picture, the summary and the page counter.
 * Both arrow buttons use LinkButton_Click, which steps through that same list, so the list must
 * have been built by an earlier visibility change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.UI.Properties;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class PageConnectionDiagram : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Matches found by the last UpdateConnectionDiagram, in source order; null until the page
		/// is first shown, and indexed by LinkButton_Click.
		/// </summary>
		private ConnectionDiagram[] mCompatibleDiagrams;

		private System.Collections.Hashtable mConnectionDiagrams = new Hashtable();
		/// <summary>
		/// Supplies the adapter and monitor counts, and stores the selected diagram so it is found
		/// again when the page is shown another time.
		/// </summary>
		private Matrox.PowerDesk.UI.SetupWizard.AdapterConfiguration mConfig;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.PictureBox PictureBoxConnectionDiagram;
		private System.Windows.Forms.RichTextBox RichTextBoxSummary;
		private SolleNix.LinkButton LinkButtonNext;
		private System.Windows.Forms.Label LabelCount;
		private SolleNix.LinkButton LinkButtonPrevious;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PageConnectionDiagram() : this(null)
		{
		}
		public PageConnectionDiagram(AdapterConfiguration config)
		{
			InitializeComponent();

			mConfig = config;
		}

		/// <summary>
		/// Refreshing on each show picks up monitor counts changed elsewhere since the last visit;
		/// hiding the page does nothing.
		/// </summary>
		private void PageConnectionDiagram_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				UpdateConnectionDiagram();
			}
		}

		/// <summary>
		/// InitializeComponent hooks this handler to both the box's Resize and the page's own
		/// Resize.
		/// </summary>
		private void RichTextBoxSummary_Resize(object sender, System.EventArgs e)
		{
			// Reassigning the same text makes the box lay its content out again at the new size.
			RichTextBoxSummary.Text = RichTextBoxSummary.Text;
		}

		/// <summary>
		/// A diagram matches only when its DVI, CRT, TV and HDTV counts all equal the configured
		/// ones; for example, a setup of 2 DVI and nothing else matches a diagram with 2 DVI and 0
		/// of each other type, but not one with 2 DVI and 1 CRT.
		/// </summary>
		private void UpdateConnectionDiagram()
		{
			ArrayList compatibleDiagramsList = new ArrayList();
			// Accessing mConfig here throws if the page was built with the parameterless
			// constructor.
			MoreAdapterInfo moreAdapterInfo = new MoreAdapterInfo(mConfig.Adapter);

			ConnectionDiagram[] specialDiagrams = moreAdapterInfo.GetSpecialCaseConnectionDiagrams();
			foreach (ConnectionDiagram diagram in specialDiagrams)
			{
				if (mConfig.Monitors.DviCount == diagram.DviCount &&
					mConfig.Monitors.CrtCount == diagram.CrtCount &&
					mConfig.Monitors.TvCount == diagram.TvCount &&
					mConfig.Monitors.HDTvCount == diagram.HDTvCount)
				{
					compatibleDiagramsList.Add(diagram);
				}
			}

			// Adapter-specific diagrams take precedence; the generic list is searched only when
			// none match all four monitor counts.
			if (compatibleDiagramsList.Count == 0)
			{
				foreach (ConnectionDiagram diagram in ConnectionDiagram.All)
				{
					if (mConfig.Monitors.DviCount == diagram.DviCount &&
						mConfig.Monitors.CrtCount == diagram.CrtCount &&
						mConfig.Monitors.TvCount == diagram.TvCount &&
						mConfig.Monitors.HDTvCount == diagram.HDTvCount)
					{
						compatibleDiagramsList.Add(diagram);
					}
				}
			}

			// List order follows the source arrays, so the first match becomes the default
			// selection.
			mCompatibleDiagrams = (ConnectionDiagram[])compatibleDiagramsList.ToArray(typeof(ConnectionDiagram));

			// A diagram chosen earlier is kept when it still matches, so returning to the page
			// keeps its position.
			int i = Array.IndexOf(mCompatibleDiagrams, mConfig.Diagram);
			if (mConfig.Diagram == null || i == -1)
			{
				if (mCompatibleDiagrams.Length > 0)
				{
					mConfig.Diagram = mCompatibleDiagrams[0];
					i = 0;
				}
				else
				{
					// When nothing matches, Diagram is cleared and the exception below is thrown.
					mConfig.Diagram = null;
				}
			}

			if (mConfig.Diagram != null)
			{
				PictureBoxConnectionDiagram.Image = mConfig.Diagram.Image;
				RichTextBoxSummary.Text = mConfig.Diagram.ToString();

				// With one match the paging controls are hidden, so their Enabled state is left as
				// it was.
				bool hasMultiple = (mCompatibleDiagrams.Length > 1);
				// With 3 matches and i = 2, the label reads 3 of 3, Previous is enabled and Next
				// is disabled.
				if (hasMultiple)
				{
					string template = StaticManagers.StringManager.GetString("PageConnectionDiagram.PageCountFormat");
					// Page numbers are shown from 1, e.g. index 0 of 3 matches appears as 1 of 3.
					LabelCount.Text = String.Format(template, i + 1, mCompatibleDiagrams.Length);
					LinkButtonPrevious.Enabled = (i > 0);
					LinkButtonNext.Enabled = (i < mCompatibleDiagrams.Length - 1);
				}

				// Visibility is set on every refresh, so the controls reappear if a later visit
				// finds several matches again.
				LinkButtonPrevious.Visible = hasMultiple;
				LinkButtonNext.Visible = hasMultiple;
				LabelCount.Visible = hasMultiple;
			}
			else
			{
				// Reached when no diagram matches the monitor counts.
				throw new ApplicationException("No corresponding connection diagram found for the selected monitor configuration.");
			}
		}

		/// <summary>
		/// Assumes mConfig.Diagram is in mCompatibleDiagrams, as UpdateConnectionDiagram leaves it;
		/// with 3 matches at index 1, Next moves to index 2 and disables itself.
		/// </summary>
		private void LinkButton_Click(object sender, System.EventArgs e)
		{
			int delta = 1;
			// Both arrow buttons share this handler; the sender decides the direction.
			if (sender == LinkButtonPrevious)
			{
				delta = -1;
			}

			// Buttons are disabled at either end, which keeps i within the array.
			int i = Array.IndexOf(mCompatibleDiagrams, mConfig.Diagram) + delta;
			mConfig.Diagram = mCompatibleDiagrams[i];

			PictureBoxConnectionDiagram.Image = mConfig.Diagram.Image;
			RichTextBoxSummary.Text = mConfig.Diagram.ToString();

			// Uses the same counter format and button rules as UpdateConnectionDiagram so the two
			// paths show the same state.
			string template = StaticManagers.StringManager.GetString("PageConnectionDiagram.PageCountFormat");
			LabelCount.Text = String.Format(template, i + 1, mCompatibleDiagrams.Length);
			LinkButtonPrevious.Enabled = (i > 0);
			LinkButtonNext.Enabled = (i < mCompatibleDiagrams.Length - 1);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; child controls are disposed by the
			// base Control.Dispose.
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageConnectionDiagram));
            this.LabelDescription = new System.Windows.Forms.Label();
            this.PictureBoxConnectionDiagram = new System.Windows.Forms.PictureBox();
            this.RichTextBoxSummary = new System.Windows.Forms.RichTextBox();
            this.LinkButtonPrevious = new SolleNix.LinkButton();
            this.LinkButtonNext = new SolleNix.LinkButton();
            this.LabelCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxConnectionDiagram)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // PictureBoxConnectionDiagram
            // 
            resources.ApplyResources(this.PictureBoxConnectionDiagram, "PictureBoxConnectionDiagram");
            this.PictureBoxConnectionDiagram.Name = "PictureBoxConnectionDiagram";
            this.PictureBoxConnectionDiagram.TabStop = false;
            // 
            // RichTextBoxSummary
            // 
            resources.ApplyResources(this.RichTextBoxSummary, "RichTextBoxSummary");
            this.RichTextBoxSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.RichTextBoxSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBoxSummary.DetectUrls = false;
            this.RichTextBoxSummary.Name = "RichTextBoxSummary";
            this.RichTextBoxSummary.ReadOnly = true;
            this.RichTextBoxSummary.Resize += new System.EventHandler(this.RichTextBoxSummary_Resize);
            // 
            // LinkButtonPrevious
            // 
            this.LinkButtonPrevious.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.LinkButtonPrevious, "LinkButtonPrevious");
            this.LinkButtonPrevious.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterLeft_hot;
            this.LinkButtonPrevious.Name = "LinkButtonPrevious";
            this.LinkButtonPrevious.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterLeft;
            this.LinkButtonPrevious.Click += new System.EventHandler(this.LinkButton_Click);
            // 
            // LinkButtonNext
            // 
            this.LinkButtonNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LinkButtonNext.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterRight_hot;
            resources.ApplyResources(this.LinkButtonNext, "LinkButtonNext");
            this.LinkButtonNext.Name = "LinkButtonNext";
            this.LinkButtonNext.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.ArrowOutwardCenterRight;
            this.LinkButtonNext.Click += new System.EventHandler(this.LinkButton_Click);
            // 
            // LabelCount
            // 
            resources.ApplyResources(this.LabelCount, "LabelCount");
            this.LabelCount.Name = "LabelCount";
            // 
            // PageConnectionDiagram
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.LabelCount);
            this.Controls.Add(this.LinkButtonNext);
            this.Controls.Add(this.LinkButtonPrevious);
            this.Controls.Add(this.RichTextBoxSummary);
            this.Controls.Add(this.PictureBoxConnectionDiagram);
            this.Controls.Add(this.LabelDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "PageConnectionDiagram";
            this.VisibleChanged += new System.EventHandler(this.PageConnectionDiagram_VisibleChanged);
            this.Resize += new System.EventHandler(this.RichTextBoxSummary_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxConnectionDiagram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
