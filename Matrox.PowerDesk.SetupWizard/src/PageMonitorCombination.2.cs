/*
 * A wizard page lets the user pick the monitor combination for one adapter and stores the choice
 * in the shared AdapterConfiguration's Monitors field. Each time the page becomes visible, it
 * first infers a default from the monitors detected on the adapter's outputs if none is chosen
 * yet. It then builds the clickable list once from the combinations the adapter supports,
 * highlights the current choice and shows its per-connector counts. Clicking a list entry writes
 * that entry's Tag into the configuration and refreshes the highlight, description and focus. The
 * config passed in must be non-null before the page is shown, because every handler reads
 * mConfig.Monitors without a check.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Matrox;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.Resources;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Summary description for PageMonitorCombination.
    /// </summary>
    internal class PageMonitorCombination : UserControl
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set up only by InitializeComponent; their text and layout come from the resources, while
        /// the four Number labels are filled in at run time.
        /// </summary>
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Panel PanelMonitorCombinationHost;
        private System.Windows.Forms.Panel PanelMonitorCombinationDescriptionHost;
        private System.Windows.Forms.Panel PanelDviCount;
        private System.Windows.Forms.Label LabelDviCountNumber;
        private System.Windows.Forms.Label LabelDviCountText;
        private System.Windows.Forms.Panel PanelCrtCount;
        private System.Windows.Forms.Label LabelCrtCountText;
        private System.Windows.Forms.Label LabelCrtCountNumber;
        private System.Windows.Forms.Panel PanelTvCount;
        private System.Windows.Forms.Label LabelTvCountText;
        private System.Windows.Forms.Label LabelTvCountNumber;
        private System.Windows.Forms.Panel PanelHDTvCount;
        private System.Windows.Forms.Label LabelHDTvCountText;
        private System.Windows.Forms.Label LabelHDTvCountNumber;

        /// <summary>
        /// Shared with the rest of the wizard; this page reads and writes only its Monitors field
        /// and reads Adapter.
        /// </summary>
        AdapterConfiguration mConfig;
        /// <summary>
        /// Filled on the first read of SupportedMonitorCombinations and never cleared, so the
        /// supported list is computed once for the adapter held in mConfig.
        /// </summary>
        MonitorCombination[] mFilteredCombinations;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageMonitorCombination));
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
            this.LabelDescription.AccessibleDescription = null;
            this.LabelDescription.AccessibleName = null;
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // PanelMonitorCombinationHost
            // 
            this.PanelMonitorCombinationHost.AccessibleDescription = null;
            this.PanelMonitorCombinationHost.AccessibleName = null;
            resources.ApplyResources(this.PanelMonitorCombinationHost, "PanelMonitorCombinationHost");
            this.PanelMonitorCombinationHost.BackgroundImage = null;
            this.PanelMonitorCombinationHost.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelMonitorCombinationHost.Name = "PanelMonitorCombinationHost";
            this.PanelMonitorCombinationHost.TabStop = true;
            // 
            // PanelMonitorCombinationDescriptionHost
            // 
            this.PanelMonitorCombinationDescriptionHost.AccessibleDescription = null;
            this.PanelMonitorCombinationDescriptionHost.AccessibleName = null;
            resources.ApplyResources(this.PanelMonitorCombinationDescriptionHost, "PanelMonitorCombinationDescriptionHost");
            this.PanelMonitorCombinationDescriptionHost.BackgroundImage = null;
            this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelHDTvCount);
            this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelTvCount);
            this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelCrtCount);
            this.PanelMonitorCombinationDescriptionHost.Controls.Add(this.PanelDviCount);
            this.PanelMonitorCombinationDescriptionHost.Font = null;
            this.PanelMonitorCombinationDescriptionHost.Name = "PanelMonitorCombinationDescriptionHost";
            // 
            // PanelHDTvCount
            // 
            this.PanelHDTvCount.AccessibleDescription = null;
            this.PanelHDTvCount.AccessibleName = null;
            resources.ApplyResources(this.PanelHDTvCount, "PanelHDTvCount");
            this.PanelHDTvCount.BackgroundImage = null;
            this.PanelHDTvCount.Controls.Add(this.LabelHDTvCountText);
            this.PanelHDTvCount.Controls.Add(this.LabelHDTvCountNumber);
            this.PanelHDTvCount.Font = null;
            this.PanelHDTvCount.Name = "PanelHDTvCount";
            // 
            // LabelHDTvCountText
            // 
            this.LabelHDTvCountText.AccessibleDescription = null;
            this.LabelHDTvCountText.AccessibleName = null;
            resources.ApplyResources(this.LabelHDTvCountText, "LabelHDTvCountText");
            this.LabelHDTvCountText.Name = "LabelHDTvCountText";
            // 
            // LabelHDTvCountNumber
            // 
            this.LabelHDTvCountNumber.AccessibleDescription = null;
            this.LabelHDTvCountNumber.AccessibleName = null;
            resources.ApplyResources(this.LabelHDTvCountNumber, "LabelHDTvCountNumber");
            this.LabelHDTvCountNumber.Name = "LabelHDTvCountNumber";
            // 
            // PanelTvCount
            // 
            this.PanelTvCount.AccessibleDescription = null;
            this.PanelTvCount.AccessibleName = null;
            resources.ApplyResources(this.PanelTvCount, "PanelTvCount");
            this.PanelTvCount.BackgroundImage = null;
            this.PanelTvCount.Controls.Add(this.LabelTvCountText);
            this.PanelTvCount.Controls.Add(this.LabelTvCountNumber);
            this.PanelTvCount.Font = null;
            this.PanelTvCount.Name = "PanelTvCount";
            // 
            // LabelTvCountText
            // 
            this.LabelTvCountText.AccessibleDescription = null;
            this.LabelTvCountText.AccessibleName = null;
            resources.ApplyResources(this.LabelTvCountText, "LabelTvCountText");
            this.LabelTvCountText.Name = "LabelTvCountText";
            // 
            // LabelTvCountNumber
            // 
            this.LabelTvCountNumber.AccessibleDescription = null;
            this.LabelTvCountNumber.AccessibleName = null;
            resources.ApplyResources(this.LabelTvCountNumber, "LabelTvCountNumber");
            this.LabelTvCountNumber.Name = "LabelTvCountNumber";
            // 
            // PanelCrtCount
            // 
            this.PanelCrtCount.AccessibleDescription = null;
            this.PanelCrtCount.AccessibleName = null;
            resources.ApplyResources(this.PanelCrtCount, "PanelCrtCount");
            this.PanelCrtCount.BackgroundImage = null;
            this.PanelCrtCount.Controls.Add(this.LabelCrtCountText);
            this.PanelCrtCount.Controls.Add(this.LabelCrtCountNumber);
            this.PanelCrtCount.Font = null;
            this.PanelCrtCount.Name = "PanelCrtCount";
            // 
            // LabelCrtCountText
            // 
            this.LabelCrtCountText.AccessibleDescription = null;
            this.LabelCrtCountText.AccessibleName = null;
            resources.ApplyResources(this.LabelCrtCountText, "LabelCrtCountText");
            this.LabelCrtCountText.Name = "LabelCrtCountText";
            // 
            // LabelCrtCountNumber
            // 
            this.LabelCrtCountNumber.AccessibleDescription = null;
            this.LabelCrtCountNumber.AccessibleName = null;
            resources.ApplyResources(this.LabelCrtCountNumber, "LabelCrtCountNumber");
            this.LabelCrtCountNumber.Name = "LabelCrtCountNumber";
            // 
            // PanelDviCount
            // 
            this.PanelDviCount.AccessibleDescription = null;
            this.PanelDviCount.AccessibleName = null;
            resources.ApplyResources(this.PanelDviCount, "PanelDviCount");
            this.PanelDviCount.BackgroundImage = null;
            this.PanelDviCount.Controls.Add(this.LabelDviCountText);
            this.PanelDviCount.Controls.Add(this.LabelDviCountNumber);
            this.PanelDviCount.Font = null;
            this.PanelDviCount.Name = "PanelDviCount";
            // 
            // LabelDviCountText
            // 
            this.LabelDviCountText.AccessibleDescription = null;
            this.LabelDviCountText.AccessibleName = null;
            resources.ApplyResources(this.LabelDviCountText, "LabelDviCountText");
            this.LabelDviCountText.Name = "LabelDviCountText";
            // 
            // LabelDviCountNumber
            // 
            this.LabelDviCountNumber.AccessibleDescription = null;
            this.LabelDviCountNumber.AccessibleName = null;
            resources.ApplyResources(this.LabelDviCountNumber, "LabelDviCountNumber");
            this.LabelDviCountNumber.Name = "LabelDviCountNumber";
            // 
            // PageMonitorCombination
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = null;
            this.Controls.Add(this.PanelMonitorCombinationDescriptionHost);
            this.Controls.Add(this.PanelMonitorCombinationHost);
            this.Controls.Add(this.LabelDescription);
            this.Name = "PageMonitorCombination";
            this.VisibleChanged += new System.EventHandler(this.PageMonitorCombination_VisibleChanged);
            this.PanelMonitorCombinationDescriptionHost.ResumeLayout(false);
            this.PanelHDTvCount.ResumeLayout(false);
            this.PanelTvCount.ResumeLayout(false);
            this.PanelCrtCount.ResumeLayout(false);
            this.PanelDviCount.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The constructor.
        /// </summary>
        public PageMonitorCombination () : this (null)
        {
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="config">The adapter configuration object through which the monitor combination is communicated to the rest of the wizard.</param>
        public PageMonitorCombination (AdapterConfiguration config)
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // Stays null when the parameterless constructor is used; showing the page in that
            // state fails on the first dereference of mConfig.
            mConfig = config;
        }

        #region Event handlers

        /// <summary>
        /// Only the transition to visible does work; hiding the page leaves the selection and the
        /// list untouched.
        /// </summary>
        private void PageMonitorCombination_VisibleChanged(object sender, System.EventArgs args)
        {
            if (this.Visible == true)
            {
                // Runs first so that a default selection exists before the list is highlighted and
                // described.
                UpdateSelectedMonitorCombination ();
                // Must come before UpdateSelectionHighlight, which walks the panels this call
                // creates.
                PopulateAvailableMonitorCombinations ();
                UpdateSelectionHighlight ();
                UpdateSelectionDescription ();
            }
        }

        #endregion

        #region Highlighting

        /// <summary>
        /// Highlight the selected monitor combination in the list.
        /// </summary>
        private void UpdateSelectionHighlight ()
        {
            // Iterate over all of the panels in the list
            foreach (Panel panel in PanelMonitorCombinationHost.Controls)
            {
                // Check if the current panel indicates the selected monitor combination
                if ((MonitorCombination)panel.Tag == mConfig.Monitors)
                {
                    // Highlight selection and ensure it's visible
                    panel.BackColor = Color.FromArgb(0x43, 0x4e, 0xcb);
                    // Focusing and scrolling together keep the selected entry visible even when
                    // the host has scrolled it out of view.
                    panel.Focus ();
                    PanelMonitorCombinationHost.ScrollControlIntoView (panel);
                }
                else
                {
                    // Undo previous highlighting
                    panel.BackColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Set focus on the selected monitor combination.
        /// </summary>
        private void UpdateFocus ()
        {
            // Iterate over all of the panels in the list
            foreach (Control panel in PanelMonitorCombinationHost.Controls)
            {
                // Check if the current panel indicates the selected monitor combination
                if ((MonitorCombination)panel.Tag == mConfig.Monitors)
                {
                    // Give the selection the focus
                    panel.Focus ();
                }
            }
        }

        #endregion

        #region Description display

        /// <summary>
        /// Show the monitor connection counts for the selected monitor combination.
        /// </summary>
        private void UpdateSelectionDescription ()
        {
            // With no selection the number labels keep their old text, but the whole description
            // host is hidden below, so they are not seen.
            if (mConfig.Monitors != null)
            {
                LabelDviCountNumber.Text = mConfig.Monitors.DviCount.ToString ();
                LabelCrtCountNumber.Text = mConfig.Monitors.CrtCount.ToString ();
                LabelTvCountNumber.Text = mConfig.Monitors.TvCount.ToString ();
                LabelHDTvCountNumber.Text = mConfig.Monitors.HDTvCount.ToString ();

                // Rows with a zero count are hidden; for example, a combination with 2 DVI and 1
                // TV shows only the DVI and TV rows.
                PanelDviCount.Visible = (mConfig.Monitors.DviCount != 0);
                PanelCrtCount.Visible = (mConfig.Monitors.CrtCount != 0);
                PanelTvCount.Visible = (mConfig.Monitors.TvCount != 0);
                PanelHDTvCount.Visible = (mConfig.Monitors.HDTvCount != 0);
            }

            PanelMonitorCombinationDescriptionHost.Visible = (mConfig.Monitors != null);
        }
        #endregion

        #region List population

        /// <summary>
        /// Populate the full list of available monitor combinations.
        /// </summary>
        private void PopulateAvailableMonitorCombinations ()
        {
            // The list is built only on the first showing; later showings reuse the existing
            // panels and just refresh the highlight.
            if (PanelMonitorCombinationHost.Controls.Count > 0)
            {
                return;
            }

            PanelMonitorCombinationHost.SuspendLayout ();
            PanelMonitorCombinationHost.Controls.Clear ();

            ArrayList panels = new ArrayList ();

            // Populate monitor combination list
            foreach (MonitorCombination combo in SupportedMonitorCombinations)
            {
                panels.Add (CreateMonitorCombinationPanel (combo));
            }
            // Tab indexes start at 1 and follow the supported order, and they are set before the
            // list is reversed. Docked-Top controls are stacked starting from the end of the
            // Controls collection, so the reversal makes the first supported combination appear at
            // the top.
            for (int i = 0; i < panels.Count; i++)
            {
                ((Panel)panels[i]).TabIndex = i + 1;
            }
            
            // The panels are added last to first.
            panels.Reverse ();

            // Add the panels to the host
            PanelMonitorCombinationHost.Controls.AddRange ((Control[])panels.ToArray (typeof (Control)));

            // Layout was suspended so that all docked panels are arranged in one pass.
            PanelMonitorCombinationHost.ResumeLayout ();
        }

        #region Helper methods

        /// <summary>
        /// Create a panel to represent an available monitor combination.
        /// </summary>
        /// <param name="combination">The monitor combination whose description will be returned.</param>
        private Panel CreateMonitorCombinationPanel (MonitorCombination combination)
        {
            // The container panel
            Panel panel = new Panel ();
            // The 48-pixel height matches the image strips built below, and DockStyle.Top
            // stretches the width across the host.
            panel.Size = new Size (200, 48);
            panel.Dock = DockStyle.Top;
            panel.TabStop = true;
            // Both the panel and its button carry the same combination in Tag, because the click
            // handler reads the Tag from whichever one raised the event.
            panel.Tag = combination;
            panel.Click += new EventHandler (PageMonitorCombination_CombinationClicked);

            // Image list
            Image listImage = CreateCompositeImage (48, combination.Images);
            // The normal and highlight strips are built the same way, so they have equal sizes and
            // the button can use either one.
            Image listImageHighlight = CreateCompositeImage (48, combination.HighlightImages);

            // Add image panel
            LinkButton linkButton = new LinkButton ();
            // The button is sized exactly to the strip, which is at most as tall as the panel.
            linkButton.Size = new Size (listImage.Width, listImage.Height);
            linkButton.NormalImage = listImage;
            linkButton.HighlightedImage = listImageHighlight;
            linkButton.TabStop = true;
            linkButton.Tag = combination;
            linkButton.Click += new EventHandler (PageMonitorCombination_CombinationClicked);
            panel.Controls.Add (linkButton);

            return panel;
        }

        /// <summary>
        /// Concatenate the given array of images into a single horizontal-strip image and returns that composite 
        /// image.  It conserves the aspect ratio of each image and places each subsequent image after the previous one 
        /// horizontally.
        /// </summary>
        /// <param name="imageHeight">The uniform height of the image.</param>
        /// <param name="images">The sequence of images to be concatenated into the single horizontal-strip image.</param>
        private Image CreateCompositeImage (int imageHeight, Image[] images)
        {
            // Calculate the total width of the image
            int imageWidth = 0;
            foreach (Image image in images)
            {
                // Each image is scaled to the target height while keeping its aspect ratio, using
                // integer division. For example, a 100x30 image at height 48 gives 48*100/30 =
                // 160, truncated from 4800/30.
                imageWidth += imageHeight * image.Width / image.Height;
            }
            
            // Create a new image and prepare it for drawing
            Bitmap composite = new Bitmap (imageWidth, imageHeight, PixelFormat.Format32bppArgb);
            Graphics compositeGraphics = Graphics.FromImage (composite);
            // Starting from fully transparent ARGB keeps the transparent pixels of the source
            // images transparent in the strip.
            compositeGraphics.Clear (Color.FromArgb (0, 0, 0, 0));

            // Iterate over all of the images to add them to the composite image
            int offset = 0;
            foreach (Image image in images)
            {
                // Draw and adjust position for next iteration
                int imageX = imageHeight * image.Width / image.Height;
                // The width is recomputed with the same formula as the first loop, so the offsets
                // end exactly at imageWidth; for example, widths 160 and 96 fill a 256-pixel
                // strip.
                compositeGraphics.DrawImage (image, offset, 0, imageX, imageHeight);
                offset += imageX;
            }
            // Only the Graphics object is released; the bitmap is returned and belongs to the
            // caller, here the LinkButton.
            compositeGraphics.Dispose ();

            return composite;
        }
	
        /// <summary>
        /// Returns an array of monitor combinations that are supported on this adapter.
        /// </summary>
        private MonitorCombination[] SupportedMonitorCombinations
        {
            get
            {
                // Check if the cached info is there
                if (mFilteredCombinations != null)
                {
                    // The cached array is returned directly, so callers share the same instance.
                    return mFilteredCombinations;
                }

                MoreAdapterInfo adapterDescriptor = new MoreAdapterInfo (mConfig.Adapter);

                // Build up the filtered combinations
                ArrayList combinations = new ArrayList ();
                foreach (MonitorCombination combo in MonitorCombination.All)
                {
                    // The filter keeps the order of MonitorCombination.All, and that order becomes
                    // the on-screen list order.
                    if (adapterDescriptor.IsSupported (combo))
                    {
                        combinations.Add (combo);
                    }
                }
                mFilteredCombinations = (MonitorCombination[])combinations.ToArray (typeof (MonitorCombination));

                return mFilteredCombinations;
            }
        }

        /// <summary>
        /// Update the adapter configuration object to ensure that the currently selected monitor combination is valid on a 
        /// particular adapter.
        /// </summary>
        private void UpdateSelectedMonitorCombination ()
        {
            // Check if we don't have a combination chosen yet
            if (mConfig.Monitors == null)
            {
                // Get the current monitor combination and covert it into something we can use for counting
                IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter (mConfig.Adapter);
                // These four counters mirror the four count fields of MonitorCombination, so the
                // detected setup can be compared field by field.
                int dviCount = 0, crtCount = 0, tvCount = 0, hdtvCount = 0, handledOutputs = 0;
                foreach (IOutput output in pdAdapter.Outputs)
                {
                    // Outputs with no detected monitor contribute nothing.
                    if (output.PowerDeskCompatibleMonitor != null)
                    {
                        switch (output.PowerDeskCompatibleMonitor.Type)
                        {
                        case MonitorType.Dvi:
                            ++dviCount;
                            break;
                        case MonitorType.Analog:
                            ++crtCount;
                            break;
                        case MonitorType.Composite:
                            ++tvCount;
                            break;
                        case MonitorType.SComponent:
                            ++hdtvCount;
                            break;
                        // Any other monitor type is skipped; this continue moves on to the next
                        // output of the foreach.
                        default:
                            continue;
                        }
                    }
                }
                // Only monitors of the four counted types are included in this total.
                handledOutputs = dviCount + crtCount + tvCount + hdtvCount;

                // Iterate over all the available combinations to see if we can find one that has at least as many 
                // connectors as we need.  It isn't bullet proof but it's better than taking the first combination in the list!
                int maxConnectors = 0;
                // The first pass takes the first exact match on all four counts. It also tracks
                // the largest connector total, though the break stops that tracking early once a
                // match is found.
                foreach (MonitorCombination combo in SupportedMonitorCombinations)
                {
                    // Update tracking values
                    int comboConnectors = combo.DviCount + combo.CrtCount + combo.TvCount + combo.HDTvCount;
                    if (comboConnectors > maxConnectors)
                    {
                        maxConnectors = comboConnectors;
                    }

                    // Check for equality
                    if (combo.DviCount == dviCount && combo.CrtCount == crtCount
                        && combo.TvCount == tvCount && combo.HDTvCount == hdtvCount)
                    {
                        mConfig.Monitors = combo;
                        break;
                    }
                }

                // The nearest-match fallback runs only when nothing matched exactly and more
                // monitors were detected than any supported combination can hold. In every other
                // unmatched case Monitors stays null, and the page shows no selection.
                if (mConfig.Monitors == null && handledOutputs > maxConnectors)
                {
                    int minDifference = Int32.MaxValue;
                    foreach (MonitorCombination combo in SupportedMonitorCombinations)
                    {
                        // Clamping at zero counts only the monitors a combination cannot take, so
                        // extra connectors in one type never offset a shortage in another. For
                        // example, with 2 DVI and 1 CRT detected, a combination of 2 DVI gives 1
                        // and a combination of 1 DVI plus 1 CRT also gives 1; because the test is
                        // strict, the one listed first is kept.
                        int dviDiff = Math.Max (dviCount - combo.DviCount, 0);
                        int crtDiff = Math.Max (crtCount - combo.CrtCount, 0);
                        int tvDiff = Math.Max (tvCount - combo.TvCount, 0);
                        int hdtvDiff = Math.Max (hdtvCount - combo.HDTvCount, 0);
                        int difference = dviDiff + crtDiff + tvDiff + hdtvDiff;
                        if (difference < minDifference)
                        {
                            minDifference = difference;
                            mConfig.Monitors = combo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sender is either the container panel or its LinkButton; both are wired to this
        /// handler and tagged with the same combination.
        /// </summary>
        private void PageMonitorCombination_CombinationClicked(object sender, System.EventArgs args)
        {
            Control panel = sender as Control;
            if (panel != null)
            {
                // A click always replaces the selection, even with the entry already selected; the
                // refresh calls below are harmless to repeat.
                mConfig.Monitors = (MonitorCombination)panel.Tag;

                UpdateSelectionHighlight ();
                UpdateSelectionDescription ();
                // Moves the focus back to the selected panel after the click.
                UpdateFocus();
            }
        }

        #endregion
        #endregion
    }
}
