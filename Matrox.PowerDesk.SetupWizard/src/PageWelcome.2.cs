/*
 * Builds a wizard page that shows one row per display adapter, each row an image beside the
 * adapter's Description text. The constructor lays out the designer controls first and then fills
 * PanelDeviceHost, so the host panel exists before rows are added. The row font is created while
 * filling the list and kept in a field so that Dispose can release it along with the page.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Matrox.ResourceManagement;
using Matrox.PowerDesk.Devices;
using System.Reflection;


namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// Summary description for PageWelcome.
	/// </summary>
    public class PageWelcome : System.Windows.Forms.UserControl
    {
        // Required designer variable.
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel PanelDeviceHost;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.PictureBox PictureBoxMatrox;
        private System.Windows.Forms.Panel PanelMatroxImage;
        /// <summary>
        /// Shared by every row label; created in PopulateDeviceList and disposed in Dispose.
        /// </summary>
        private Font rowFont;

        // ----------------------------------------------------
        public PageWelcome()
            : this(new IMatroxAdapter[0])
        {
        }

        // ----------------------------------------------------
        public PageWelcome(IMatroxAdapter[] adapters)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The parameterless constructor passes an empty array, so the page then shows no rows.
            PopulateDeviceList(adapters);
        }

        // ----------------------------------------------------
        private void PopulateDeviceList(IMatroxAdapter[] adapters)
        {
            // Layout is suspended while rows are added so the docking is worked out once, at
            // ResumeLayout below.
            PanelDeviceHost.SuspendLayout();

            // One image is read here and set on every row's picture box.
            Image currentImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "card.png");
            rowFont = new Font("Tahoma", 8.75f);

            ArrayList deviceList = new ArrayList(adapters);
            // With DockStyle.Top each newly added row docks above the rows added before it, so
            // reversing first makes the first adapter appear at the top.
            deviceList.Reverse();
            foreach (IAdapter device in deviceList)
            {
                Panel panel = new Panel();
                panel.Size = new Size(200, 64);
                panel.Dock = DockStyle.Top;

                PictureBox pictureBox = new PictureBox();
                pictureBox.Size = new Size(64, 64);
                pictureBox.Image = currentImage;
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox.Dock = DockStyle.Left;

                Label label = new Label();
                label.Text = device.Description;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.Font = rowFont;
                label.Dock = DockStyle.Fill;

                // The label goes first in the collection: docking is laid out from the last
                // control backward, so the picture box claims its left strip before the Fill label
                // takes what is left.
                panel.Controls.AddRange(new Control[] { label, pictureBox });

                PanelDeviceHost.Controls.Add(panel);
            }

            PanelDeviceHost.ResumeLayout();
        }

        // ----------------------------------------------------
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
            }
            base.Dispose(disposing);
            // Runs after base.Dispose has disposed the child labels that use the font.
            if (disposing && rowFont != null)
            {
                rowFont.Dispose();
            }
        }

        // ----------------------------------------------------
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageWelcome));
            this.LabelDescription = new System.Windows.Forms.Label();
            this.PanelDeviceHost = new System.Windows.Forms.Panel();
            this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();
            this.PanelMatroxImage = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).BeginInit();
            this.PanelMatroxImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelDescription
            // 
            this.LabelDescription.AccessibleDescription = null;
            this.LabelDescription.AccessibleName = null;
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // PanelDeviceHost
            // 
            this.PanelDeviceHost.AccessibleDescription = null;
            this.PanelDeviceHost.AccessibleName = null;
            resources.ApplyResources(this.PanelDeviceHost, "PanelDeviceHost");
            this.PanelDeviceHost.BackgroundImage = null;
            this.PanelDeviceHost.Font = null;
            this.PanelDeviceHost.Name = "PanelDeviceHost";
            // 
            // PictureBoxMatrox
            // 
            this.PictureBoxMatrox.AccessibleDescription = null;
            this.PictureBoxMatrox.AccessibleName = null;
            resources.ApplyResources(this.PictureBoxMatrox, "PictureBoxMatrox");
            this.PictureBoxMatrox.BackgroundImage = null;
            this.PictureBoxMatrox.Font = null;
            this.PictureBoxMatrox.ImageLocation = null;
            this.PictureBoxMatrox.Name = "PictureBoxMatrox";
            this.PictureBoxMatrox.TabStop = false;
            // 
            // PanelMatroxImage
            // 
            this.PanelMatroxImage.AccessibleDescription = null;
            this.PanelMatroxImage.AccessibleName = null;
            resources.ApplyResources(this.PanelMatroxImage, "PanelMatroxImage");
            this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
            this.PanelMatroxImage.BackgroundImage = null;
            this.PanelMatroxImage.Controls.Add(this.PictureBoxMatrox);
            this.PanelMatroxImage.Font = null;
            this.PanelMatroxImage.Name = "PanelMatroxImage";
            // 
            // PageWelcome
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            this.BackgroundImage = null;
            this.Controls.Add(this.PanelMatroxImage);
            this.Controls.Add(this.PanelDeviceHost);
            this.Controls.Add(this.LabelDescription);
            this.Name = "PageWelcome";
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMatrox)).EndInit();
            this.PanelMatroxImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
