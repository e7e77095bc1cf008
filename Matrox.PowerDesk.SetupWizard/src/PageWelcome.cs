/*
 * A welcome page user control. The designer code lays out a description label, an image banner and
 * a host panel from the control's resources. The constructor then fills the host panel with one
 * row per adapter, each row showing the shared card image beside the adapter description. The
 * parameterless constructor gives a page with no rows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using System.Reflection;
using System.Resources;

namespace Matrox.PowerDesk.SetupWizard
{

	/// <summary>
	/// A wizard page whose device rows are built only once, in the constructor; nothing here
	/// rebuilds them if the adapter set changes later.
	/// </summary>
	public class PageWelcome : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel PanelDeviceHost;
		private System.Windows.Forms.Label LabelDescription;
		private System.Windows.Forms.PictureBox PictureBoxMatrox;
		private System.Windows.Forms.Panel PanelMatroxImage;
		/// <summary>
		/// Created by PopulateDeviceList and shared by every row label, so the page owns it and
		/// releases it in Dispose rather than each label.
		/// </summary>
		private Font rowFont;

		/// <summary>
		/// Chains to the adapter constructor so that both constructors share one initialization
		/// path.
		/// </summary>
		public PageWelcome() : this(new IMatroxAdapter[0])
		{
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The adapters array must not be null, because the ArrayList copy in PopulateDeviceList
		/// throws on a null collection.
		/// </summary>
		public PageWelcome(IMatroxAdapter[] adapters):base()
		{
			// InitializeComponent must run first because it creates PanelDeviceHost, which
			// PopulateDeviceList fills.
			InitializeComponent();
			PopulateDeviceList(adapters);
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
			// The font is released only after base.Dispose has disposed the child labels that use
			// it; the null check covers a constructor that failed before the font was created.
			if( disposing && rowFont != null )
				rowFont.Dispose();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PageWelcome));
			this.LabelDescription = new System.Windows.Forms.Label();
			this.PanelDeviceHost = new System.Windows.Forms.Panel();
			this.PictureBoxMatrox = new System.Windows.Forms.PictureBox();
			this.PanelMatroxImage = new System.Windows.Forms.Panel();
			this.PanelMatroxImage.SuspendLayout();
			this.SuspendLayout();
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
			this.PanelDeviceHost.AccessibleDescription = ((string)(resources.GetObject("PanelDeviceHost.AccessibleDescription")));
			this.PanelDeviceHost.AccessibleName = ((string)(resources.GetObject("PanelDeviceHost.AccessibleName")));
			this.PanelDeviceHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDeviceHost.Anchor")));
			this.PanelDeviceHost.AutoScroll = ((bool)(resources.GetObject("PanelDeviceHost.AutoScroll")));
			this.PanelDeviceHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDeviceHost.AutoScrollMargin")));
			this.PanelDeviceHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDeviceHost.AutoScrollMinSize")));
			this.PanelDeviceHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDeviceHost.BackgroundImage")));
			this.PanelDeviceHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDeviceHost.Dock")));
			this.PanelDeviceHost.Enabled = ((bool)(resources.GetObject("PanelDeviceHost.Enabled")));
			this.PanelDeviceHost.Font = ((System.Drawing.Font)(resources.GetObject("PanelDeviceHost.Font")));
			this.PanelDeviceHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDeviceHost.ImeMode")));
			this.PanelDeviceHost.Location = ((System.Drawing.Point)(resources.GetObject("PanelDeviceHost.Location")));
			this.PanelDeviceHost.Name = "PanelDeviceHost";
			this.PanelDeviceHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDeviceHost.RightToLeft")));
			this.PanelDeviceHost.Size = ((System.Drawing.Size)(resources.GetObject("PanelDeviceHost.Size")));
			this.PanelDeviceHost.TabIndex = ((int)(resources.GetObject("PanelDeviceHost.TabIndex")));
			this.PanelDeviceHost.Text = resources.GetString("PanelDeviceHost.Text");
			this.PanelDeviceHost.Visible = ((bool)(resources.GetObject("PanelDeviceHost.Visible")));
			this.PictureBoxMatrox.AccessibleDescription = ((string)(resources.GetObject("PictureBoxMatrox.AccessibleDescription")));
			this.PictureBoxMatrox.AccessibleName = ((string)(resources.GetObject("PictureBoxMatrox.AccessibleName")));
			this.PictureBoxMatrox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxMatrox.Anchor")));
			this.PictureBoxMatrox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxMatrox.BackgroundImage")));
			this.PictureBoxMatrox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxMatrox.Dock")));
			this.PictureBoxMatrox.Enabled = ((bool)(resources.GetObject("PictureBoxMatrox.Enabled")));
			this.PictureBoxMatrox.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxMatrox.Font")));
			this.PictureBoxMatrox.Image = ((System.Drawing.Bitmap)(resources.GetObject("PictureBoxMatrox.Image")));
			this.PictureBoxMatrox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxMatrox.ImeMode")));
			this.PictureBoxMatrox.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxMatrox.Location")));
			this.PictureBoxMatrox.Name = "PictureBoxMatrox";
			this.PictureBoxMatrox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxMatrox.RightToLeft")));
			this.PictureBoxMatrox.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxMatrox.Size")));
			this.PictureBoxMatrox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxMatrox.SizeMode")));
			this.PictureBoxMatrox.TabIndex = ((int)(resources.GetObject("PictureBoxMatrox.TabIndex")));
			this.PictureBoxMatrox.TabStop = false;
			this.PictureBoxMatrox.Text = resources.GetString("PictureBoxMatrox.Text");
			this.PictureBoxMatrox.Visible = ((bool)(resources.GetObject("PictureBoxMatrox.Visible")));
			this.PanelMatroxImage.AccessibleDescription = ((string)(resources.GetObject("PanelMatroxImage.AccessibleDescription")));
			this.PanelMatroxImage.AccessibleName = ((string)(resources.GetObject("PanelMatroxImage.AccessibleName")));
			this.PanelMatroxImage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelMatroxImage.Anchor")));
			this.PanelMatroxImage.AutoScroll = ((bool)(resources.GetObject("PanelMatroxImage.AutoScroll")));
			this.PanelMatroxImage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.AutoScrollMargin")));
			this.PanelMatroxImage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.AutoScrollMinSize")));
			this.PanelMatroxImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(51)), ((System.Byte)(153)));
			this.PanelMatroxImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelMatroxImage.BackgroundImage")));
			this.PanelMatroxImage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.PictureBoxMatrox});
			this.PanelMatroxImage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelMatroxImage.Dock")));
			this.PanelMatroxImage.Enabled = ((bool)(resources.GetObject("PanelMatroxImage.Enabled")));
			this.PanelMatroxImage.Font = ((System.Drawing.Font)(resources.GetObject("PanelMatroxImage.Font")));
			this.PanelMatroxImage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelMatroxImage.ImeMode")));
			this.PanelMatroxImage.Location = ((System.Drawing.Point)(resources.GetObject("PanelMatroxImage.Location")));
			this.PanelMatroxImage.Name = "PanelMatroxImage";
			this.PanelMatroxImage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelMatroxImage.RightToLeft")));
			this.PanelMatroxImage.Size = ((System.Drawing.Size)(resources.GetObject("PanelMatroxImage.Size")));
			this.PanelMatroxImage.TabIndex = ((int)(resources.GetObject("PanelMatroxImage.TabIndex")));
			this.PanelMatroxImage.Text = resources.GetString("PanelMatroxImage.Text");
			this.PanelMatroxImage.Visible = ((bool)(resources.GetObject("PanelMatroxImage.Visible")));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PanelMatroxImage,
																		  this.PanelDeviceHost,
																		  this.LabelDescription});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PageWelcome";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.PanelMatroxImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void PopulateDeviceList(IMatroxAdapter[] adapters)
		{
			// Layout stays suspended until every row is added, so docking is worked out once
			// instead of once per row.
			PanelDeviceHost.SuspendLayout();

			// The image is read once from this assembly's resources and shared by the picture box
			// of every row.
			Image cardImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(),
																					"card.png");
			rowFont = new Font("Verdana", 10.0f);

			// Docked controls are laid out starting from the last one added, so with DockStyle.Top
			// the row added last sits at the top. Reversing a copy makes the rows appear in the
			// array's order and leaves the caller's array unchanged.
			ArrayList reversedAdapters = new ArrayList(adapters);
			reversedAdapters.Reverse();
			foreach(IMatroxAdapter adapter in reversedAdapters)
			{
				Panel panel = new Panel();
				// Once docked to the top, only the height of 64 is kept; the width stretches to
				// the host panel.
				panel.Size = new Size(200, 64);
				panel.Dock = DockStyle.Top;
				
				PictureBox imageBox = new PictureBox();
				imageBox.Size = new Size(64, 64);
				imageBox.Image = cardImage;
				imageBox.SizeMode = PictureBoxSizeMode.StretchImage;
				imageBox.Dock = DockStyle.Left;

				Label label = new Label();
				label.Text = adapter.Description;
				label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
				label.Font = rowFont;
				label.Dock = DockStyle.Fill;

				// The picture box is added after the label so that it is docked first and takes
				// the left 64 pixels, leaving the rest to the Fill label.
				panel.Controls.AddRange(new Control[] {label, imageBox});

				// With adapters [A, B], B is added first and A last, so A ends up on top and B
				// below it.
				PanelDeviceHost.Controls.Add(panel);

			}

			// Runs the deferred layout once, stacking all rows from the top of the host panel.
			PanelDeviceHost.ResumeLayout();
		}

	}
}
