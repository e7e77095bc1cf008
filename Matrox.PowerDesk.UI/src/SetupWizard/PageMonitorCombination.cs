/*
 * Presents a wizard page where the user picks one monitor combination for the adapter held in the
 * configuration given to the constructor. Each time the page becomes visible, it runs four steps.
 * It picks a default by counting the monitor types found on the adapter's outputs. On the first
 * visit only, it builds one clickable row per combination the adapter supports. It then highlights
 * the selected row and shows its per-type counts. A click writes the clicked row's combination
 * into the shared configuration and refreshes the highlight, counts and focus. The supported list
 * is computed once and cached, so it reflects the adapter as it was on first use.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class PageMonitorCombination : UserControl
	{
		#region Variables

		private Container components = null;
		private Label LabelDescription;
		private Panel PanelMonitorCombinationHost;
		private Panel PanelMonitorCombinationDescriptionHost;
		private Panel PanelDviCount;
		private Label LabelDviCountNumber;
		private Label LabelDviCountText;
		private Panel PanelCrtCount;
		private Label LabelCrtCountText;
		private Label LabelCrtCountNumber;
		private Panel PanelTvCount;
		private Label LabelTvCountText;
		private Label LabelTvCountNumber;
		private Panel PanelHDTvCount;
		private Label LabelHDTvCountText;
		private Label LabelHDTvCountNumber;
    
        /// <summary>
        /// Supplies the adapter whose combinations are offered, and receives the chosen combination
        /// in Monitors; every handler reads it, so it must be non-null before the page is shown.
        /// </summary>
        private AdapterConfiguration mConfig;
		/// <summary>
		/// Null until SupportedMonitorCombinations first runs; after that it holds the filtered
		/// list.
		/// </summary>
		private MonitorCombination[] mFilteredCombinations;
	
		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#endregion

		/// <summary>
		/// Layout and text come from the resources. The VisibleChanged hookup made here is what
		/// drives all of the page's selection logic.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(PageMonitorCombination));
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
			resources.ApplyResources(this.LabelDescription, "LabelDescription");
			this.LabelDescription.Name = "LabelDescription";
			// 
			// PanelMonitorCombinationHost
			// 
			resources.ApplyResources(this.PanelMonitorCombinationHost, "PanelMonitorCombinationHost");
			this.PanelMonitorCombinationHost.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelMonitorCombinationHost.Name = "PanelMonitorCombinationHost";
			this.PanelMonitorCombinationHost.TabStop = true;
			// 
			// PanelMonitorCombinationDescriptionHost
			// 
			resources.ApplyResources(this.PanelMonitorCombinationDescriptionHost, "PanelMonitorCombinationDescriptionHost");
			this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelHDTvCount);
			this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelTvCount);
			this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelCrtCount);
			this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelDviCount);
			this.PanelMonitorCombinationDescriptionHost.Name = "PanelMonitorCombinationDescriptionHost";
			// 
			// PanelHDTvCount
			// 
			this.PanelHDTvCount.Controls.Add(this.LabelHDTvCountText);
			this.PanelHDTvCount.Controls.Add(this.LabelHDTvCountNumber);
			resources.ApplyResources(this.PanelHDTvCount, "PanelHDTvCount");
			this.PanelHDTvCount.Name = "PanelHDTvCount";
			// 
			// LabelHDTvCountText
			// 
			resources.ApplyResources(this.LabelHDTvCountText, "LabelHDTvCountText");
			this.LabelHDTvCountText.Name = "LabelHDTvCountText";
			// 
			// LabelHDTvCountNumber
			// 
			resources.ApplyResources(this.LabelHDTvCountNumber, "LabelHDTvCountNumber");
			this.LabelHDTvCountNumber.Name = "LabelHDTvCountNumber";
			// 
			// PanelTvCount
			// 
			this.PanelTvCount.Controls.Add(this.LabelTvCountText);
			this.PanelTvCount.Controls.Add(this.LabelTvCountNumber);
			resources.ApplyResources(this.PanelTvCount, "PanelTvCount");
			this.PanelTvCount.Name = "PanelTvCount";
			// 
			// LabelTvCountText
			// 
			resources.ApplyResources(this.LabelTvCountText, "LabelTvCountText");
			this.LabelTvCountText.Name = "LabelTvCountText";
			// 
			// LabelTvCountNumber
			// 
			resources.ApplyResources(this.LabelTvCountNumber, "LabelTvCountNumber");
			this.LabelTvCountNumber.Name = "LabelTvCountNumber";
			// 
			// PanelCrtCount
			// 
			this.PanelCrtCount.Controls.Add(this.LabelCrtCountText);
			this.PanelCrtCount.Controls.Add(this.LabelCrtCountNumber);
			resources.ApplyResources(this.PanelCrtCount, "PanelCrtCount");
			this.PanelCrtCount.Name = "PanelCrtCount";
			// 
			// LabelCrtCountText
			// 
			resources.ApplyResources(this.LabelCrtCountText, "LabelCrtCountText");
			this.LabelCrtCountText.Name = "LabelCrtCountText";
			// 
			// LabelCrtCountNumber
			// 
			resources.ApplyResources(this.LabelCrtCountNumber, "LabelCrtCountNumber");
			this.LabelCrtCountNumber.Name = "LabelCrtCountNumber";
			// 
			// PanelDviCount
			// 
			this.PanelDviCount.Controls.Add(this.LabelDviCountText);
			this.PanelDviCount.Controls.Add(this.LabelDviCountNumber);
			resources.ApplyResources(this.PanelDviCount, "PanelDviCount");
			this.PanelDviCount.Name = "PanelDviCount";
			// 
			// LabelDviCountText
			// 
			resources.ApplyResources(this.LabelDviCountText, "LabelDviCountText");
			this.LabelDviCountText.Name = "LabelDviCountText";
			// 
			// LabelDviCountNumber
			// 
			resources.ApplyResources(this.LabelDviCountNumber, "LabelDviCountNumber");
			this.LabelDviCountNumber.Name = "LabelDviCountNumber";
			// 
			// PageMonitorCombination
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.Controls.Add(this.PanelMonitorCombinationDescriptionHost);
			this.Controls.Add(this.PanelMonitorCombinationHost);
			this.Controls.Add(this.LabelDescription);
			resources.ApplyResources(this, "$this");
			this.Name = "PageMonitorCombination";
			this.VisibleChanged += new System.EventHandler(this.PageMonitorCombination_VisibleChanged);
			this.PanelMonitorCombinationDescriptionHost.ResumeLayout(false);
			this.PanelHDTvCount.ResumeLayout(false);
			this.PanelTvCount.ResumeLayout(false);
			this.PanelCrtCount.ResumeLayout(false);
			this.PanelDviCount.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#region Constructor + Destructor

		/// <summary>
		/// Passes a null configuration, so a page built this way must not become visible, since
		/// each visibility handler dereferences mConfig.
		/// </summary>
		public PageMonitorCombination() : this (null) {}

		public PageMonitorCombination(AdapterConfiguration config)
		{
			InitializeComponent();

			mConfig = config;
		}

		#endregion

		#region Public Event Handlers

		/// <summary>
		/// The selection must be chosen first, because the highlight and description read
		/// mConfig.Monitors.
		/// </summary>
		private void PageMonitorCombination_VisibleChanged(object sender, EventArgs args)
		{
			// Hiding the page does nothing, so the selection and built rows persist between
			// visits.
			if (Visible)
			{
				UpdateSelectedMonitorCombination();
				PopulateAvailableMonitorCombinations();
				UpdateSelectionHighlight();
				UpdateSelectionDescription();
			}
		}

		#endregion

		#region Private Methods

		private void UpdateSelectionHighlight()
		{
			foreach (Panel panel in PanelMonitorCombinationHost.Controls)
			{
				// Each row panel carries its combination in Tag, so the highlight follows
				// mConfig.Monitors by comparing against it.
				if ((MonitorCombination)panel.Tag == mConfig.Monitors)
				{
					// Only the row whose Tag matches the selection gets this colour; every other
					// row is reset to transparent, so at most one row looks selected.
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
		/// Sets focus only, leaving colours untouched; the click handler calls it after the
		/// highlight has been redrawn.
		/// </summary>
		private void UpdateFocus()
		{
			foreach (Panel panel in PanelMonitorCombinationHost.Controls)
			{
				if ((MonitorCombination)panel.Tag == mConfig.Monitors)
				{
					panel.Focus();
				} 
			}

		}

		private void UpdateSelectionDescription()
		{
			if (mConfig.Monitors != null)
			{
				LabelDviCountNumber.Text = mConfig.Monitors.DviCount.ToString();
				LabelCrtCountNumber.Text = mConfig.Monitors.CrtCount.ToString();
				LabelTvCountNumber.Text = mConfig.Monitors.TvCount.ToString();
				LabelHDTvCountNumber.Text = mConfig.Monitors.HDTvCount.ToString();

				// Types with a zero count are hidden, so a combination of 2 DVI and 0 of
				// everything else shows only the DVI line.
				PanelDviCount.Visible = mConfig.Monitors.DviCount != 0;
				PanelCrtCount.Visible = mConfig.Monitors.CrtCount != 0;
				PanelTvCount.Visible = mConfig.Monitors.TvCount != 0;
				PanelHDTvCount.Visible = mConfig.Monitors.HDTvCount != 0;
			}

			// The count panel stays hidden until a combination is selected.
			PanelMonitorCombinationDescriptionHost.Visible = mConfig.Monitors != null;
		}
 
		private void PopulateAvailableMonitorCombinations()
		{
			// The rows are built only once; later visits reuse them and only refresh the
			// highlight.
			if (PanelMonitorCombinationHost.Controls.Count == 0)
			{
				// Suspending layout lets all docked rows be placed in a single pass rather than
				// once per added row.
				PanelMonitorCombinationHost.SuspendLayout();

				PanelMonitorCombinationHost.Controls.Clear();
				ArrayList panels = new ArrayList();

				foreach (MonitorCombination combination in SupportedMonitorCombinations)
				{
					panels.Add(CreateMonitorCombinationPanel(combination));
				}

				// Tab order follows list order, and is assigned before the reversal.
				for (int i = 0; i < panels.Count; ++i)
				{
					((Panel)panels[i]).TabIndex = i + 1;
				}

				// With Dock Top the last control added ends up on top, so reversing keeps the
				// first combination at the top.
				panels.Reverse();
				// ToArray with typeof(Control) produces the Control[] that AddRange requires.
				PanelMonitorCombinationHost.Controls.AddRange((Control[])panels.ToArray(typeof(Control)));
				PanelMonitorCombinationHost.ResumeLayout();
			}
		}

		private Panel CreateMonitorCombinationPanel(MonitorCombination combination)
		{
			// Dock Top stretches the width to the host, so only the 48-pixel height here takes
			// effect.
			Panel panelParent = new Panel();
			panelParent.Size = new Size(200, 48);
			panelParent.Dock = DockStyle.Top;
			panelParent.TabStop = true;
			panelParent.Tag = combination;
			panelParent.Click += new EventHandler(this.PageMonitorCombination_CombinationClicked);

			// Both images are 48 pixels high to match the 48-pixel row.
			Image image = CreateCompositeImage(48, combination.Images);
			Image imageHighlight = CreateCompositeImage(48, combination.HighlightImages);

			SolleNix.LinkButton linkButton = new SolleNix.LinkButton();
			// Sizing the button to the composite image makes the image fill it exactly.
			linkButton.Size = new Size(image.Width, image.Height);
			linkButton.NormalImage = image;
			linkButton.HighlightedImage = imageHighlight;
			linkButton.TabStop = true;
			linkButton.Tag = combination;
			linkButton.Click += new EventHandler(this.PageMonitorCombination_CombinationClicked);

			panelParent.Controls.Add(linkButton);
			
			return panelParent;
		}

		/// <summary>
		/// Draws the images left to right, each scaled to imageHeight. For example, 64x32 and 48x48
		/// images at height 48 give a 144x48 bitmap, placed at x=0 and x=96. An empty array gives
		/// width 0, which the Bitmap constructor rejects.
		/// </summary>
		private Image CreateCompositeImage(int imageHeight, Image[] images)
		{
			int width = 0;
			foreach (Image image in images)
			{
				// Each image is scaled to the common height with its aspect ratio kept; 64x32 at
				// height 48 gives 96, and integer division truncates fractions.
				width += imageHeight * image.Width / image.Height;
			}

			Bitmap dstImage = new Bitmap(width, imageHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			Graphics dstImageGraphics = Graphics.FromImage(dstImage);
			// A fully transparent clear lets the row's background colour show through any pixels
			// not covered by the images.
			dstImageGraphics.Clear(Color.FromArgb(0, 0, 0 ,0));
			int x = 0;
			foreach (Image image in images)
			{
				// This repeats the first loop's formula, so x ends exactly at the computed width
				// and truncation leaves no gap at the right edge.
				int imageWidth = imageHeight * image.Width / image.Height;
				dstImageGraphics.DrawImage(image, x, 0, imageWidth, imageHeight);
				x += imageWidth;
			}

			// Only the Graphics is disposed here; the bitmap goes to the caller, which hands it to
			// the link button.
			dstImageGraphics.Dispose();
			return dstImage;
		}

		private MonitorCombination[] SupportedMonitorCombinations
		{
			get
			{
				// Cached after the first call; the list depends only on mConfig.Adapter.
				if (mFilteredCombinations != null)
					return mFilteredCombinations;

				MoreAdapterInfo adapterInfo = new MoreAdapterInfo(mConfig.Adapter);
				ArrayList supported = new ArrayList();

				// The order of MonitorCombination.All is preserved, and that order decides ties in
				// the scoring and which combination is the fallback.
				foreach (MonitorCombination combination in MonitorCombination.All)
				{
					if (adapterInfo.IsSupported(combination))
					{
						supported.Add(combination);
					}
				}

				mFilteredCombinations = (MonitorCombination[])supported.ToArray(typeof(MonitorCombination));
				return mFilteredCombinations;
			}
		}

		private void UpdateSelectedMonitorCombination()
		{
			// Detection runs only when no combination has been chosen yet, so a user's pick
			// survives later visits.
			if (mConfig.Monitors == null)
			{
				IPowerDeskCompatibleAdapter theAdapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);

				int dviCount = 0;
				int crtCount = 0;
				int tvCount = 0;
				int hdTvCount = 0;

				// Outputs with no compatible monitor, and monitor types outside these four cases,
				// add to no count.
				foreach (IOutput output in theAdapter.Outputs)
				{
					if (output.PowerDeskCompatibleMonitor != null)
					{
						switch(output.PowerDeskCompatibleMonitor.Type)
						{
							case MonitorType.CRT : 
								++crtCount; 
								break;
							case MonitorType.FlatPanel : 
								// Flat panels are tallied as DVI, which is the count compared
								// against DviCount.
								++dviCount; 
								break;
							case MonitorType.TV : 
								++tvCount; 
								break;
							case MonitorType.HDTV : 
								++hdTvCount; 
								break;
						}
					}
				}

				// An exact match on all four counts is preferred.
				foreach (MonitorCombination combination in SupportedMonitorCombinations)
				{
					if (combination.DviCount == dviCount && 
						combination.CrtCount == crtCount && 
						combination.TvCount == tvCount && 
						combination.HDTvCount == hdTvCount)
					{
						mConfig.Monitors = combination;
						// Stopping at the first match keeps the earliest exact combination in list
						// order.
						break;
					}
				}

				if (mConfig.Monitors == null)
				{
					int matchCount = 0;
					foreach (MonitorCombination combination in SupportedMonitorCombinations)
					{
						// Each Min counts how many detected monitors of a type the combination can
						// cover. For example, 3 detected CRTs against a 1-CRT combination count as
						// 1.
						int nDviCount = Math.Min(combination.DviCount, dviCount);
						int nTvCount = Math.Min(combination.TvCount, tvCount);
						int nHDTvCount = Math.Min(combination.HDTvCount, hdTvCount);
						int nCrtCount = Math.Min(combination.CrtCount, crtCount);

						// DVI, TV and HDTV matches weigh twice a CRT match; with 1 DVI and 1 CRT
						// detected, a 2-DVI combination scores 2 and a CRT+TV one scores 1.
						int match = nDviCount*2 + nTvCount*2 + nHDTvCount*2 + nCrtCount;

						// Strict comparison keeps the earliest combination among equal scores, and
						// a score of 0 never selects.
						if (matchCount < match)
						{
							matchCount = match;
							mConfig.Monitors = combination;
						}
					}
				}
				// With nothing matching, the first supported combination is used.
				if (mConfig.Monitors == null)
				{
					// Relies on the adapter supporting at least one combination, since this reads
					// index 0 of the filtered list.
					mConfig.Monitors = SupportedMonitorCombinations[0];
				}
			}
		}
		#endregion

		#region Private Event Handlers


		private void PageMonitorCombination_CombinationClicked(object sender, EventArgs args)
		{
			Control control = sender as Control;
			// Senders that are not controls are ignored, and the selection stays unchanged.
			if (control != null)
			{
				// The panel and its button both carry the combination in Tag, so a click on either
				// selects it.
				mConfig.Monitors = (MonitorCombination)control.Tag;
				UpdateSelectionHighlight();
				UpdateSelectionDescription();
				UpdateFocus();
			}
		}

		#endregion
	}
}
