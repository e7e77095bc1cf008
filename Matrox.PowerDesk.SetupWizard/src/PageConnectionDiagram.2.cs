/*
 * Wizard page that shows a connection diagram picture and its text summary for the adapter
 * configuration passed to the constructor. Each time the page becomes visible,
 * UpdateConnectionDiagram collects the diagrams whose DVI, CRT, TV and HDTV counts equal the
 * configured monitor counts. It prefers the adapter's special-case diagrams over
 * ConnectionDiagram.All and writes the chosen diagram back into the configuration's Diagram. The
 * Previous and Next buttons then step through that compatible list, updating Diagram as they go.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class PageConnectionDiagram : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.PictureBox PictureBoxConnectionDiagram;
		private System.Windows.Forms.RichTextBox RichTextBoxSummary;
		private SolleNix.LinkButton LinkButtonNext;
		private System.Windows.Forms.Label LabelCount;
		private SolleNix.LinkButton LinkButtonPrevious;
		/// <summary>
		/// Rebuilt on every visibility change. LinkButton_Click indexes into it, so it must hold
		/// the list from the latest UpdateConnectionDiagram call.
		/// </summary>
		private ConnectionDiagram []mCompatibleDiagrams;
		private AdapterConfiguration mConfig = null;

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
			this.LabelDescription.AccessibleDescription = null;
			this.LabelDescription.AccessibleName = null;
			resources.ApplyResources(this.LabelDescription, "LabelDescription");
			this.LabelDescription.Name = "LabelDescription";
			// 
			// PictureBoxConnectionDiagram
			// 
			this.PictureBoxConnectionDiagram.AccessibleDescription = null;
			this.PictureBoxConnectionDiagram.AccessibleName = null;
			resources.ApplyResources(this.PictureBoxConnectionDiagram, "PictureBoxConnectionDiagram");
			this.PictureBoxConnectionDiagram.BackgroundImage = null;
			this.PictureBoxConnectionDiagram.Font = null;
			this.PictureBoxConnectionDiagram.ImageLocation = null;
			this.PictureBoxConnectionDiagram.Name = "PictureBoxConnectionDiagram";
			this.PictureBoxConnectionDiagram.TabStop = false;
			// 
			// RichTextBoxSummary
			// 
			this.RichTextBoxSummary.AccessibleDescription = null;
			this.RichTextBoxSummary.AccessibleName = null;
			resources.ApplyResources(this.RichTextBoxSummary, "RichTextBoxSummary");
			this.RichTextBoxSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
			this.RichTextBoxSummary.BackgroundImage = null;
			this.RichTextBoxSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RichTextBoxSummary.DetectUrls = false;
			this.RichTextBoxSummary.Name = "RichTextBoxSummary";
			this.RichTextBoxSummary.ReadOnly = true;
			this.RichTextBoxSummary.Resize += new System.EventHandler(this.RichTextBoxSummary_Resize);
			// 
			// LinkButtonPrevious
			// 
			this.LinkButtonPrevious.AccessibleDescription = null;
			this.LinkButtonPrevious.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonPrevious, "LinkButtonPrevious");
			this.LinkButtonPrevious.BackgroundImage = null;
			this.LinkButtonPrevious.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPrevious.HighlightedImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPrevious.HighlightedImage")));
			this.LinkButtonPrevious.Name = "LinkButtonPrevious";
			this.LinkButtonPrevious.NormalImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPrevious.NormalImage")));
			this.LinkButtonPrevious.Click += new System.EventHandler(this.LinkButton_Click);
			// 
			// LinkButtonNext
			// 
			this.LinkButtonNext.AccessibleDescription = null;
			this.LinkButtonNext.AccessibleName = null;
			resources.ApplyResources(this.LinkButtonNext, "LinkButtonNext");
			this.LinkButtonNext.BackgroundImage = null;
			this.LinkButtonNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonNext.Font = null;
			this.LinkButtonNext.HighlightedImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonNext.HighlightedImage")));
			this.LinkButtonNext.Name = "LinkButtonNext";
			this.LinkButtonNext.NormalImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonNext.NormalImage")));
			this.LinkButtonNext.Click += new System.EventHandler(this.LinkButton_Click);
			// 
			// LabelCount
			// 
			this.LabelCount.AccessibleDescription = null;
			this.LabelCount.AccessibleName = null;
			resources.ApplyResources(this.LabelCount, "LabelCount");
			this.LabelCount.Name = "LabelCount";
			// 
			// PageConnectionDiagram
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
			this.BackgroundImage = null;
			this.Controls.Add(this.LabelCount);
			this.Controls.Add(this.LinkButtonNext);
			this.Controls.Add(this.LinkButtonPrevious);
			this.Controls.Add(this.RichTextBoxSummary);
			this.Controls.Add(this.PictureBoxConnectionDiagram);
			this.Controls.Add(this.LabelDescription);
			this.Name = "PageConnectionDiagram";
			this.VisibleChanged += new System.EventHandler(this.PageConnectionDiagram_VisibleChanged);
			this.Resize += new System.EventHandler(this.RichTextBoxSummary_Resize);
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxConnectionDiagram)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        private Hashtable mConnectionDiagrams = new Hashtable();

		public PageConnectionDiagram() 
            : this(null)
		{
        }

        /// <summary>
        /// The parameterless constructor passes null here; UpdateConnectionDiagram reads mConfig
        /// whenever the page becomes visible.
        /// </summary>
        public PageConnectionDiagram(AdapterConfiguration config)
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			mConfig = config;
        }

        private void PageConnectionDiagram_VisibleChanged(object sender, System.EventArgs e)
        {
            if (Visible) UpdateConnectionDiagram();
        }

        private void RichTextBoxSummary_Resize(object sender, System.EventArgs e)
        {
            // Reassigns the text to itself whenever the box or the page is resized, so the control
            // reloads its content at the new size.
            RichTextBoxSummary.Text = RichTextBoxSummary.Text;
        }

        private void UpdateConnectionDiagram()
        {
            // get all the connection diagrams that are compatible with the configuration
            
            ArrayList list = new ArrayList();
            MoreAdapterInfo adapterInfo = new MoreAdapterInfo(mConfig.Adapter);

            // Special-case diagrams from the adapter take precedence; the generic list is
            // consulted only when none of them matches all four counts.
            ConnectionDiagram [] specialCaseDiagrams = adapterInfo.GetSpecialCaseConnectionDiagrams();
            foreach(ConnectionDiagram connDiagram in specialCaseDiagrams)
            {
                if (mConfig.Monitors.DviCount == connDiagram.DviCount &&
                    mConfig.Monitors.CrtCount == connDiagram.CrtCount &&
                    mConfig.Monitors.TvCount == connDiagram.TvCount &&
                    mConfig.Monitors.HDTvCount == connDiagram.HDTvCount)
                {
                    list.Add(connDiagram);
                }
            }

            if (list.Count == 0)
            {
                foreach(ConnectionDiagram connDiagram in ConnectionDiagram.All)
                {
                    if (mConfig.Monitors.DviCount == connDiagram.DviCount &&
                        mConfig.Monitors.CrtCount == connDiagram.CrtCount &&
                        mConfig.Monitors.TvCount == connDiagram.TvCount &&
                        mConfig.Monitors.HDTvCount == connDiagram.HDTvCount)
                    {
                        list.Add(connDiagram);
                    }
                }
            }
            
            mCompatibleDiagrams = (ConnectionDiagram []) list.ToArray(typeof(ConnectionDiagram));

            // IndexOf returns -1 when Diagram is null or not in the new list, and in that case the
            // first compatible diagram is chosen. Example: with three compatible diagrams and the
            // current one second, index is 1, the count label shows position 2 of 3, and both
            // buttons are enabled.
            int index = Array.IndexOf(mCompatibleDiagrams, mConfig.Diagram);
            if (mConfig.Diagram == null || index == -1)
            {
                // if the config has no diagram yet or if the current diagram is not compatible with the
                // new adapter set the first compatible diagram in the config
                if (mCompatibleDiagrams.Length > 0)
                {
                    mConfig.Diagram = mCompatibleDiagrams[0];
                    index = 0;
                }
                else
                {
                    mConfig.Diagram = null;
                }
            }

            if (mConfig.Diagram != null)
            {
                PictureBoxConnectionDiagram.Image = mConfig.Diagram.Image;
                RichTextBoxSummary.Text = mConfig.Diagram.ToString();

                // With a single diagram the navigation controls are hidden, and their Enabled
                // state is left as it was.
                bool many = mCompatibleDiagrams.Length > 1;
                
                if (many)
                {
                    string format = StaticManagers.StringManager.GetString("PageConnectionDiagram.PageCountFormat");
                    LabelCount.Text = string.Format(format, (index + 1), mCompatibleDiagrams.Length);
                    LinkButtonPrevious.Enabled = (index > 0);
                    LinkButtonNext.Enabled = (index < mCompatibleDiagrams.Length - 1);
                }

                LinkButtonPrevious.Visible = many;
                LinkButtonNext.Visible = many;
                LabelCount.Visible = many;
            }
            else
            {
                // Thrown from the VisibleChanged handler when no diagram matches the monitor
                // counts.
                throw new ApplicationException("No corresponding connection diagram found for the selected monitor configuration.");
            }
        }

        private void LinkButton_Click(object sender, System.EventArgs e)
        {
            int indexOffset = 1;
            if (sender == LinkButtonPrevious)
            {
                indexOffset = -1;
            }

            // Relies on the buttons' Enabled state to keep index inside the array: Previous is
            // disabled at 0 and Next at the last entry. Example: Next from index 0 moves to 1.
            int index = Array.IndexOf(mCompatibleDiagrams, mConfig.Diagram) + indexOffset;
            mConfig.Diagram = mCompatibleDiagrams[index];

            PictureBoxConnectionDiagram.Image = mConfig.Diagram.Image;
            RichTextBoxSummary.Text = mConfig.Diagram.ToString();

            string format = StaticManagers.StringManager.GetString("PageConnectionDiagram.PageCountFormat");
            LabelCount.Text = string.Format(format, (index + 1), mCompatibleDiagrams.Length);
            LinkButtonPrevious.Enabled = (index > 0);
            LinkButtonNext.Enabled = (index < mCompatibleDiagrams.Length - 1);
        }
	}
}
