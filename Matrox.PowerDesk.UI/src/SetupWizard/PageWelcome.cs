/*
 * Builds a wizard page with a header image and one row for each adapter passed in. The constructor
 * first creates the designer layout. It then fills PanelDeviceHost with one panel per adapter,
 * holding the shared card image and the adapter's description. All row labels share one font,
 * which the page owns and disposes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	public class PageWelcome : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Panel PanelDeviceHost;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.PictureBox PictureBoxMatrox;
        private System.Windows.Forms.Panel PanelMatroxImage;
        /// <summary>
        /// One font shared by every row label; it is created in PopulateDeviceList and released in
        /// Dispose.
        /// </summary>
        private Font mRowFont;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// The labels only reference the shared row font, so the page releases it once here,
			// after the child controls are disposed.
			if( disposing && mRowFont != null )
			{
				mRowFont.Dispose();
			}
		}


		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageWelcome));
            this.LabelDescription = new System.Windows.Forms.Label();
            this.PanelDeviceHost = new System.Windows.Forms.Panel();
            this.PanelMatroxImage = new System.Windows.Forms.Panel();
            this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();
            this.PanelMatroxImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // PanelDeviceHost
            // 
            resources.ApplyResources(this.PanelDeviceHost, "PanelDeviceHost");
            this.PanelDeviceHost.Name = "PanelDeviceHost";
            // 
            // PanelMatroxImage
            // 
            this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(0, 51, 153);
            this.PanelMatroxImage.Controls.Add(this.PictureBoxMatrox);
            resources.ApplyResources(this.PanelMatroxImage, "PanelMatroxImage");
            this.PanelMatroxImage.Name = "PanelMatroxImage";
            // 
            // PictureBoxMatrox
            // 
            resources.ApplyResources(this.PictureBoxMatrox, "PictureBoxMatrox");
            this.PictureBoxMatrox.Image = global::Matrox.PowerDesk.UI.Properties.Resources.MatroxGraphics;
            this.PictureBoxMatrox.Name = "PictureBoxMatrox";
            this.PictureBoxMatrox.TabStop = false;
            // 
            // PageWelcome
            // 
            this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
            this.Controls.Add(this.PanelMatroxImage);
            this.Controls.Add(this.PanelDeviceHost);
            this.Controls.Add(this.LabelDescription);
            resources.ApplyResources(this, "$this");
            this.Name = "PageWelcome";
            this.PanelMatroxImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).EndInit();
            this.ResumeLayout(false);

        }
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PageWelcome"/> class.
        /// </summary>
        public PageWelcome() : this(new IMatroxAdapter[] { })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageWelcome"/> class.
        /// </summary>
        /// <param name="adapters">The list of Matrox adapters found in the system.</param>
        public PageWelcome(IMatroxAdapter[] adapters) 
        {
			InitializeComponent();
            // Rows are added only after InitializeComponent has created PanelDeviceHost; the
            // default constructor passes an empty array, so no rows appear.
            PopulateDeviceList(adapters);
		}
        #endregion

        #region PopulateDeviceList
        private void PopulateDeviceList(IMatroxAdapter[] adapters)
        {
            // populate the panel with one entry per device; docked entries stack in reverse order.
            PanelDeviceHost.SuspendLayout();
            Image image = global::Matrox.PowerDesk.UI.Properties.Resources.card;
            mRowFont = new Font("Tahoma", 8.75f);
            ArrayList orderedList = new ArrayList(adapters);
            // For adapters [A, B], B is added first, then A; the last-added Top-docked panel is
            // laid out first, so A shows above B, matching array order.
            orderedList.Reverse();
            foreach (IMatroxAdapter adapter in orderedList)
            {
                Panel hostPanel = new Panel();
                hostPanel.Size = new Size(200, 64);
                hostPanel.Dock = DockStyle.Top;

                PictureBox pb = new PictureBox();
                pb.Size = new Size(64, 64);
                pb.Image = image;
                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                pb.Dock = DockStyle.Left;

                Label labelText = new Label();
                labelText.Text = adapter.Description;
                labelText.TextAlign = ContentAlignment.MiddleLeft;
                labelText.Font = mRowFont;
                labelText.Dock = DockStyle.Fill;

                // The label is added before the picture box, so the picture box is laid out first
                // and takes the left 64 pixels, and the label fills the rest.
                hostPanel.Controls.AddRange(new Control[] { labelText, pb });

                PanelDeviceHost.Controls.Add(hostPanel);
            }
            PanelDeviceHost.ResumeLayout();
        }
        #endregion
	}
}
