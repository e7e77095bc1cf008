/*
 * Edits the edge-overlap settings of one display: an enable flag and up to four overlap values.
 * Each overlap is shown as a linked pair of a percentage control and a pixel control. On load the
 * form reads the display's settings to decide which overlap panels exist, fills the controls and
 * their ranges, snapshots the values and tells the companion patterns form which on-screen aids to
 * draw. Every value change runs through one of two sync paths that snap the pixel value to the
 * driver's granularity and derive the percentage from it, then refresh the aids and the Apply
 * link. Apply and OK write only the visible settings that differ from the snapshot, as percentages
 * scaled back to driver units; Apply then reloads the controls and takes a new snapshot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Escapes;

using SolleNix;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// The form keeps only the display reference: every method re-reads the settings through
	/// PowerDeskCompatibleDisplaySettings.FromDisplay, so ranges and granularity always come from
	/// the display passed to the constructor.
	/// </summary>
	public class FormAdjustEdge : System.Windows.Forms.Form
	{
		#region Members

		//
		// Private members
		//
		private IPowerDeskCompatibleDisplay mPDeskDisplay = null;
		/// <summary>
		/// Receives the aid flags built in UpdateAdjustEdgeAidsToDisplay; this form only calls
		/// SetEdgeAdjustmentAids on it and neither creates nor disposes it.
		/// </summary>
		private FormAdjustEdgePatterns mFormAdjustEdgePatterns = null;
		/// <summary>
		/// The last numeric control to receive focus, set by EdgeAdjustmentsControls_Enter. While
		/// it is null the aids follow which controls are visible, and once set it is never reset to
		/// null.
		/// </summary>
		private Control mEdgeControlFocucedLast = null;

		/// <summary>
		/// Set while a method writes controls itself. Only CheckBoxEnableOverlap_CheckedChanged
		/// reads it, so it silences the check box handler but not the numeric handlers. Every
		/// writer sets it back to false on exit, including after a caught exception.
		/// </summary>
		private bool mInternalUpdate = false;
	
		// CheckBox and NumericUpDown last applied settings.
		private bool mCheckBoxEnableEdgeOverlapChecked;
		/// <summary>
		/// Compared against the live controls by UpdateApplyButton and ApplySettings, and refreshed
		/// only at load and after Apply, never after OK. Controls on hidden panels hold the same
		/// value in both places, so they never count as changed.
		/// </summary>
		private decimal mNumericUpDownFirstHorizontalOverlapPercentageValue;
		private decimal mNumericUpDownSecondHorizontalOverlapPercentageValue;
		private decimal mNumericUpDownThirdHorizontalOverlapPercentageValue;
		private decimal mNumericUpDownFirstVerticalOverlapPercentageValue;
		private decimal mNumericUpDownFirstHorizontalOverlapPixelValue;
		private decimal mNumericUpDownSecondHorizontalOverlapPixelValue;
		private decimal mNumericUpDownThirdHorizontalOverlapPixelValue;
		private decimal mNumericUpDownFirstVerticalOverlapPixelValue;

		// Factor between the driver overlap units and the displayed percentage.
		private const decimal ConvertFactor = 100;

		//
		// Controls
		//
		private System.Windows.Forms.Panel PanelTasks;
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkApply;
		private System.Windows.Forms.Panel PanelEnableOverlap;
		private System.Windows.Forms.CheckBox CheckBoxEnableOverlap;
		private System.Windows.Forms.Label LabelEdgeOverlap;
		private System.Windows.Forms.Panel PanelFirstHorizontalOverlap;
		private System.Windows.Forms.Label LabelFirstHorizontalOverlapPixel;
		private System.Windows.Forms.NumericUpDown NumericUpDownFirstHorizontalOverlapPixel;
		private System.Windows.Forms.Label LabelFirstHorizontalOverlapPercentage;
		private System.Windows.Forms.Label LabelFirstHorizontalOverlap;
		private System.Windows.Forms.NumericUpDown NumericUpDownFirstHorizontalOverlapPercentage;
		private System.Windows.Forms.Panel PanelSecondHorizontalOverlap;
		private System.Windows.Forms.Label LabelSecondHorizontalOverlapPixel;
		private System.Windows.Forms.NumericUpDown NumericUpDownSecondHorizontalOverlapPixel;
		private System.Windows.Forms.Label LabelSecondHorizontalOverlapPercentage;
		private System.Windows.Forms.Label LabelSecondHorizontalOverlap;
		private System.Windows.Forms.NumericUpDown NumericUpDownSecondHorizontalOverlapPercentage;
		private System.Windows.Forms.Panel PanelThirdHorizontalOverlap;
		private System.Windows.Forms.Label LabelThirdHorizontalOverlapPixel;
		private System.Windows.Forms.NumericUpDown NumericUpDownThirdHorizontalOverlapPixel;
		private System.Windows.Forms.Label LabelThirdHorizontalOverlapPercentage;
		private System.Windows.Forms.Label LabelThirdHorizontalOverlap;
		private System.Windows.Forms.NumericUpDown NumericUpDownThirdHorizontalOverlapPercentage;
		private System.Windows.Forms.Panel PanelFirstVerticalOverlap;
		private System.Windows.Forms.Label LabelFirstVerticalOverlapPixel;
		private System.Windows.Forms.NumericUpDown NumericUpDownFirstVerticalOverlapPixel;
		private System.Windows.Forms.Label LabelFirstVerticalOverlapPercentage;
		private System.Windows.Forms.Label LabelFirstVerticalOverlap;
		private System.Windows.Forms.NumericUpDown NumericUpDownFirstVerticalOverlapPercentage;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor and Destructor

		/// <summary>
		/// Both references are stored before InitializeComponent runs. Neither is checked for null,
		/// and the load handler dereferences both.
		/// </summary>
		public FormAdjustEdge(IPowerDeskCompatibleDisplay pDeskDisplay, FormAdjustEdgePatterns formAdjustEdgePatterns)
		{
			//
			// Required for Windows Form Designer support
			//
			mPDeskDisplay = pDeskDisplay;
			mFormAdjustEdgePatterns = formAdjustEdgePatterns;
			InitializeComponent();
			
			//
			// Enable double buffering on the form.
			//
			SetStyle(ControlStyles.DoubleBuffer
					 | ControlStyles.UserPaint
					 | ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the display and the patterns form
			// passed in are not.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAdjustEdge));
			this.PanelEnableOverlap = new System.Windows.Forms.Panel();
			this.CheckBoxEnableOverlap = new System.Windows.Forms.CheckBox();
			this.PanelTasks = new System.Windows.Forms.Panel();
			this.PanelFirstVerticalOverlap = new System.Windows.Forms.Panel();
			this.LabelFirstVerticalOverlapPixel = new System.Windows.Forms.Label();
			this.NumericUpDownFirstVerticalOverlapPixel = new System.Windows.Forms.NumericUpDown();
			this.LabelFirstVerticalOverlapPercentage = new System.Windows.Forms.Label();
			this.LabelFirstVerticalOverlap = new System.Windows.Forms.Label();
			this.NumericUpDownFirstVerticalOverlapPercentage = new System.Windows.Forms.NumericUpDown();
			this.PanelThirdHorizontalOverlap = new System.Windows.Forms.Panel();
			this.LabelThirdHorizontalOverlapPixel = new System.Windows.Forms.Label();
			this.NumericUpDownThirdHorizontalOverlapPixel = new System.Windows.Forms.NumericUpDown();
			this.LabelThirdHorizontalOverlapPercentage = new System.Windows.Forms.Label();
			this.LabelThirdHorizontalOverlap = new System.Windows.Forms.Label();
			this.NumericUpDownThirdHorizontalOverlapPercentage = new System.Windows.Forms.NumericUpDown();
			this.PanelSecondHorizontalOverlap = new System.Windows.Forms.Panel();
			this.LabelSecondHorizontalOverlapPixel = new System.Windows.Forms.Label();
			this.NumericUpDownSecondHorizontalOverlapPixel = new System.Windows.Forms.NumericUpDown();
			this.LabelSecondHorizontalOverlapPercentage = new System.Windows.Forms.Label();
			this.LabelSecondHorizontalOverlap = new System.Windows.Forms.Label();
			this.NumericUpDownSecondHorizontalOverlapPercentage = new System.Windows.Forms.NumericUpDown();
			this.PanelFirstHorizontalOverlap = new System.Windows.Forms.Panel();
			this.LabelFirstHorizontalOverlapPixel = new System.Windows.Forms.Label();
			this.NumericUpDownFirstHorizontalOverlapPixel = new System.Windows.Forms.NumericUpDown();
			this.LabelFirstHorizontalOverlapPercentage = new System.Windows.Forms.Label();
			this.LabelFirstHorizontalOverlap = new System.Windows.Forms.Label();
			this.NumericUpDownFirstHorizontalOverlapPercentage = new System.Windows.Forms.NumericUpDown();
			this.LabelEdgeOverlap = new System.Windows.Forms.Label();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.ImageLinkCancel = new SolleNix.ImageLink();
			this.ImageLinkApply = new SolleNix.ImageLink();
			this.PanelEnableOverlap.SuspendLayout();
			this.PanelTasks.SuspendLayout();
			this.PanelFirstVerticalOverlap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstVerticalOverlapPixel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstVerticalOverlapPercentage)).BeginInit();
			this.PanelThirdHorizontalOverlap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownThirdHorizontalOverlapPixel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownThirdHorizontalOverlapPercentage)).BeginInit();
			this.PanelSecondHorizontalOverlap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownSecondHorizontalOverlapPixel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownSecondHorizontalOverlapPercentage)).BeginInit();
			this.PanelFirstHorizontalOverlap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstHorizontalOverlapPixel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstHorizontalOverlapPercentage)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelEnableOverlap
			// 
			this.PanelEnableOverlap.AccessibleDescription = ((string)(resources.GetObject("PanelEnableOverlap.AccessibleDescription")));
			this.PanelEnableOverlap.AccessibleName = ((string)(resources.GetObject("PanelEnableOverlap.AccessibleName")));
			this.PanelEnableOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelEnableOverlap.Anchor")));
			this.PanelEnableOverlap.AutoScroll = ((bool)(resources.GetObject("PanelEnableOverlap.AutoScroll")));
			this.PanelEnableOverlap.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelEnableOverlap.AutoScrollMargin")));
			this.PanelEnableOverlap.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelEnableOverlap.AutoScrollMinSize")));
			this.PanelEnableOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelEnableOverlap.BackgroundImage")));
			this.PanelEnableOverlap.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.CheckBoxEnableOverlap});
			this.PanelEnableOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelEnableOverlap.Dock")));
			this.PanelEnableOverlap.Enabled = ((bool)(resources.GetObject("PanelEnableOverlap.Enabled")));
			this.PanelEnableOverlap.Font = ((System.Drawing.Font)(resources.GetObject("PanelEnableOverlap.Font")));
			this.PanelEnableOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelEnableOverlap.ImeMode")));
			this.PanelEnableOverlap.Location = ((System.Drawing.Point)(resources.GetObject("PanelEnableOverlap.Location")));
			this.PanelEnableOverlap.Name = "PanelEnableOverlap";
			this.PanelEnableOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelEnableOverlap.RightToLeft")));
			this.PanelEnableOverlap.Size = ((System.Drawing.Size)(resources.GetObject("PanelEnableOverlap.Size")));
			this.PanelEnableOverlap.TabIndex = ((int)(resources.GetObject("PanelEnableOverlap.TabIndex")));
			this.PanelEnableOverlap.TabStop = true;
			this.PanelEnableOverlap.Text = resources.GetString("PanelEnableOverlap.Text");
			this.PanelEnableOverlap.Visible = ((bool)(resources.GetObject("PanelEnableOverlap.Visible")));
			// 
			// CheckBoxEnableOverlap
			// 
			this.CheckBoxEnableOverlap.AccessibleDescription = ((string)(resources.GetObject("CheckBoxEnableOverlap.AccessibleDescription")));
			this.CheckBoxEnableOverlap.AccessibleName = ((string)(resources.GetObject("CheckBoxEnableOverlap.AccessibleName")));
			this.CheckBoxEnableOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxEnableOverlap.Anchor")));
			this.CheckBoxEnableOverlap.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxEnableOverlap.Appearance")));
			this.CheckBoxEnableOverlap.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.CheckBoxEnableOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxEnableOverlap.BackgroundImage")));
			this.CheckBoxEnableOverlap.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxEnableOverlap.CheckAlign")));
			this.CheckBoxEnableOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxEnableOverlap.Dock")));
			this.CheckBoxEnableOverlap.Enabled = ((bool)(resources.GetObject("CheckBoxEnableOverlap.Enabled")));
			this.CheckBoxEnableOverlap.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxEnableOverlap.FlatStyle")));
			this.CheckBoxEnableOverlap.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxEnableOverlap.Font")));
			this.CheckBoxEnableOverlap.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxEnableOverlap.Image")));
			this.CheckBoxEnableOverlap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxEnableOverlap.ImageAlign")));
			this.CheckBoxEnableOverlap.ImageIndex = ((int)(resources.GetObject("CheckBoxEnableOverlap.ImageIndex")));
			this.CheckBoxEnableOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxEnableOverlap.ImeMode")));
			this.CheckBoxEnableOverlap.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxEnableOverlap.Location")));
			this.CheckBoxEnableOverlap.Name = "CheckBoxEnableOverlap";
			this.CheckBoxEnableOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxEnableOverlap.RightToLeft")));
			this.CheckBoxEnableOverlap.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxEnableOverlap.Size")));
			this.CheckBoxEnableOverlap.TabIndex = ((int)(resources.GetObject("CheckBoxEnableOverlap.TabIndex")));
			this.CheckBoxEnableOverlap.Text = resources.GetString("CheckBoxEnableOverlap.Text");
			this.CheckBoxEnableOverlap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxEnableOverlap.TextAlign")));
			this.CheckBoxEnableOverlap.Visible = ((bool)(resources.GetObject("CheckBoxEnableOverlap.Visible")));
			this.CheckBoxEnableOverlap.CheckedChanged += new System.EventHandler(this.CheckBoxEnableOverlap_CheckedChanged);
			// 
			// PanelTasks
			// 
			this.PanelTasks.AccessibleDescription = ((string)(resources.GetObject("PanelTasks.AccessibleDescription")));
			this.PanelTasks.AccessibleName = ((string)(resources.GetObject("PanelTasks.AccessibleName")));
			this.PanelTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelTasks.Anchor")));
			this.PanelTasks.AutoScroll = ((bool)(resources.GetObject("PanelTasks.AutoScroll")));
			this.PanelTasks.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelTasks.AutoScrollMargin")));
			this.PanelTasks.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelTasks.AutoScrollMinSize")));
			this.PanelTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelTasks.BackgroundImage")));
			this.PanelTasks.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.PanelFirstVerticalOverlap,
																					 this.PanelThirdHorizontalOverlap,
																					 this.PanelSecondHorizontalOverlap,
																					 this.PanelFirstHorizontalOverlap,
																					 this.LabelEdgeOverlap,
																					 this.PanelEnableOverlap});
			this.PanelTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelTasks.Dock")));
			this.PanelTasks.Enabled = ((bool)(resources.GetObject("PanelTasks.Enabled")));
			this.PanelTasks.Font = ((System.Drawing.Font)(resources.GetObject("PanelTasks.Font")));
			this.PanelTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelTasks.ImeMode")));
			this.PanelTasks.Location = ((System.Drawing.Point)(resources.GetObject("PanelTasks.Location")));
			this.PanelTasks.Name = "PanelTasks";
			this.PanelTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelTasks.RightToLeft")));
			this.PanelTasks.Size = ((System.Drawing.Size)(resources.GetObject("PanelTasks.Size")));
			this.PanelTasks.TabIndex = ((int)(resources.GetObject("PanelTasks.TabIndex")));
			this.PanelTasks.TabStop = true;
			this.PanelTasks.Text = resources.GetString("PanelTasks.Text");
			this.PanelTasks.Visible = ((bool)(resources.GetObject("PanelTasks.Visible")));
			// 
			// PanelFirstVerticalOverlap
			// 
			this.PanelFirstVerticalOverlap.AccessibleDescription = ((string)(resources.GetObject("PanelFirstVerticalOverlap.AccessibleDescription")));
			this.PanelFirstVerticalOverlap.AccessibleName = ((string)(resources.GetObject("PanelFirstVerticalOverlap.AccessibleName")));
			this.PanelFirstVerticalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelFirstVerticalOverlap.Anchor")));
			this.PanelFirstVerticalOverlap.AutoScroll = ((bool)(resources.GetObject("PanelFirstVerticalOverlap.AutoScroll")));
			this.PanelFirstVerticalOverlap.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelFirstVerticalOverlap.AutoScrollMargin")));
			this.PanelFirstVerticalOverlap.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelFirstVerticalOverlap.AutoScrollMinSize")));
			this.PanelFirstVerticalOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelFirstVerticalOverlap.BackgroundImage")));
			this.PanelFirstVerticalOverlap.Controls.AddRange(new System.Windows.Forms.Control[] {
																									this.LabelFirstVerticalOverlapPixel,
																									this.NumericUpDownFirstVerticalOverlapPixel,
																									this.LabelFirstVerticalOverlapPercentage,
																									this.LabelFirstVerticalOverlap,
																									this.NumericUpDownFirstVerticalOverlapPercentage});
			this.PanelFirstVerticalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelFirstVerticalOverlap.Dock")));
			this.PanelFirstVerticalOverlap.Enabled = ((bool)(resources.GetObject("PanelFirstVerticalOverlap.Enabled")));
			this.PanelFirstVerticalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("PanelFirstVerticalOverlap.Font")));
			this.PanelFirstVerticalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelFirstVerticalOverlap.ImeMode")));
			this.PanelFirstVerticalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("PanelFirstVerticalOverlap.Location")));
			this.PanelFirstVerticalOverlap.Name = "PanelFirstVerticalOverlap";
			this.PanelFirstVerticalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelFirstVerticalOverlap.RightToLeft")));
			this.PanelFirstVerticalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("PanelFirstVerticalOverlap.Size")));
			this.PanelFirstVerticalOverlap.TabIndex = ((int)(resources.GetObject("PanelFirstVerticalOverlap.TabIndex")));
			this.PanelFirstVerticalOverlap.TabStop = true;
			this.PanelFirstVerticalOverlap.Text = resources.GetString("PanelFirstVerticalOverlap.Text");
			this.PanelFirstVerticalOverlap.Visible = ((bool)(resources.GetObject("PanelFirstVerticalOverlap.Visible")));
			// 
			// LabelFirstVerticalOverlapPixel
			// 
			this.LabelFirstVerticalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("LabelFirstVerticalOverlapPixel.AccessibleDescription")));
			this.LabelFirstVerticalOverlapPixel.AccessibleName = ((string)(resources.GetObject("LabelFirstVerticalOverlapPixel.AccessibleName")));
			this.LabelFirstVerticalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFirstVerticalOverlapPixel.Anchor")));
			this.LabelFirstVerticalOverlapPixel.AutoSize = ((bool)(resources.GetObject("LabelFirstVerticalOverlapPixel.AutoSize")));
			this.LabelFirstVerticalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFirstVerticalOverlapPixel.Dock")));
			this.LabelFirstVerticalOverlapPixel.Enabled = ((bool)(resources.GetObject("LabelFirstVerticalOverlapPixel.Enabled")));
			this.LabelFirstVerticalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("LabelFirstVerticalOverlapPixel.Font")));
			this.LabelFirstVerticalOverlapPixel.Image = ((System.Drawing.Image)(resources.GetObject("LabelFirstVerticalOverlapPixel.Image")));
			this.LabelFirstVerticalOverlapPixel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstVerticalOverlapPixel.ImageAlign")));
			this.LabelFirstVerticalOverlapPixel.ImageIndex = ((int)(resources.GetObject("LabelFirstVerticalOverlapPixel.ImageIndex")));
			this.LabelFirstVerticalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFirstVerticalOverlapPixel.ImeMode")));
			this.LabelFirstVerticalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("LabelFirstVerticalOverlapPixel.Location")));
			this.LabelFirstVerticalOverlapPixel.Name = "LabelFirstVerticalOverlapPixel";
			this.LabelFirstVerticalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFirstVerticalOverlapPixel.RightToLeft")));
			this.LabelFirstVerticalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("LabelFirstVerticalOverlapPixel.Size")));
			this.LabelFirstVerticalOverlapPixel.TabIndex = ((int)(resources.GetObject("LabelFirstVerticalOverlapPixel.TabIndex")));
			this.LabelFirstVerticalOverlapPixel.Text = resources.GetString("LabelFirstVerticalOverlapPixel.Text");
			this.LabelFirstVerticalOverlapPixel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstVerticalOverlapPixel.TextAlign")));
			this.LabelFirstVerticalOverlapPixel.Visible = ((bool)(resources.GetObject("LabelFirstVerticalOverlapPixel.Visible")));
			// 
			// NumericUpDownFirstVerticalOverlapPixel
			// 
			this.NumericUpDownFirstVerticalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.AccessibleDescription")));
			this.NumericUpDownFirstVerticalOverlapPixel.AccessibleName = ((string)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.AccessibleName")));
			this.NumericUpDownFirstVerticalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Anchor")));
			this.NumericUpDownFirstVerticalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Dock")));
			this.NumericUpDownFirstVerticalOverlapPixel.Enabled = ((bool)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Enabled")));
			this.NumericUpDownFirstVerticalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Font")));
			this.NumericUpDownFirstVerticalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.ImeMode")));
			this.NumericUpDownFirstVerticalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Location")));
			this.NumericUpDownFirstVerticalOverlapPixel.Maximum = new System.Decimal(new int[] {
																								   99999,
																								   0,
																								   0,
																								   0});
			this.NumericUpDownFirstVerticalOverlapPixel.Minimum = new System.Decimal(new int[] {
																								   99999,
																								   0,
																								   0,
																								   -2147483648});
			this.NumericUpDownFirstVerticalOverlapPixel.Name = "NumericUpDownFirstVerticalOverlapPixel";
			this.NumericUpDownFirstVerticalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.RightToLeft")));
			this.NumericUpDownFirstVerticalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Size")));
			this.NumericUpDownFirstVerticalOverlapPixel.TabIndex = ((int)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.TabIndex")));
			this.NumericUpDownFirstVerticalOverlapPixel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.TextAlign")));
			this.NumericUpDownFirstVerticalOverlapPixel.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.ThousandsSeparator")));
			this.NumericUpDownFirstVerticalOverlapPixel.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.UpDownAlign")));
			this.NumericUpDownFirstVerticalOverlapPixel.Visible = ((bool)(resources.GetObject("NumericUpDownFirstVerticalOverlapPixel.Visible")));
			this.NumericUpDownFirstVerticalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownFirstVerticalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
			this.NumericUpDownFirstVerticalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
			// 
			// LabelFirstVerticalOverlapPercentage
			// 
			this.LabelFirstVerticalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("LabelFirstVerticalOverlapPercentage.AccessibleDescription")));
			this.LabelFirstVerticalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("LabelFirstVerticalOverlapPercentage.AccessibleName")));
			this.LabelFirstVerticalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Anchor")));
			this.LabelFirstVerticalOverlapPercentage.AutoSize = ((bool)(resources.GetObject("LabelFirstVerticalOverlapPercentage.AutoSize")));
			this.LabelFirstVerticalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Dock")));
			this.LabelFirstVerticalOverlapPercentage.Enabled = ((bool)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Enabled")));
			this.LabelFirstVerticalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Font")));
			this.LabelFirstVerticalOverlapPercentage.Image = ((System.Drawing.Image)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Image")));
			this.LabelFirstVerticalOverlapPercentage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstVerticalOverlapPercentage.ImageAlign")));
			this.LabelFirstVerticalOverlapPercentage.ImageIndex = ((int)(resources.GetObject("LabelFirstVerticalOverlapPercentage.ImageIndex")));
			this.LabelFirstVerticalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFirstVerticalOverlapPercentage.ImeMode")));
			this.LabelFirstVerticalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Location")));
			this.LabelFirstVerticalOverlapPercentage.Name = "LabelFirstVerticalOverlapPercentage";
			this.LabelFirstVerticalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFirstVerticalOverlapPercentage.RightToLeft")));
			this.LabelFirstVerticalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Size")));
			this.LabelFirstVerticalOverlapPercentage.TabIndex = ((int)(resources.GetObject("LabelFirstVerticalOverlapPercentage.TabIndex")));
			this.LabelFirstVerticalOverlapPercentage.Text = resources.GetString("LabelFirstVerticalOverlapPercentage.Text");
			this.LabelFirstVerticalOverlapPercentage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstVerticalOverlapPercentage.TextAlign")));
			this.LabelFirstVerticalOverlapPercentage.Visible = ((bool)(resources.GetObject("LabelFirstVerticalOverlapPercentage.Visible")));
			// 
			// LabelFirstVerticalOverlap
			// 
			this.LabelFirstVerticalOverlap.AccessibleDescription = ((string)(resources.GetObject("LabelFirstVerticalOverlap.AccessibleDescription")));
			this.LabelFirstVerticalOverlap.AccessibleName = ((string)(resources.GetObject("LabelFirstVerticalOverlap.AccessibleName")));
			this.LabelFirstVerticalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFirstVerticalOverlap.Anchor")));
			this.LabelFirstVerticalOverlap.AutoSize = ((bool)(resources.GetObject("LabelFirstVerticalOverlap.AutoSize")));
			this.LabelFirstVerticalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFirstVerticalOverlap.Dock")));
			this.LabelFirstVerticalOverlap.Enabled = ((bool)(resources.GetObject("LabelFirstVerticalOverlap.Enabled")));
			this.LabelFirstVerticalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("LabelFirstVerticalOverlap.Font")));
			this.LabelFirstVerticalOverlap.Image = ((System.Drawing.Image)(resources.GetObject("LabelFirstVerticalOverlap.Image")));
			this.LabelFirstVerticalOverlap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstVerticalOverlap.ImageAlign")));
			this.LabelFirstVerticalOverlap.ImageIndex = ((int)(resources.GetObject("LabelFirstVerticalOverlap.ImageIndex")));
			this.LabelFirstVerticalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFirstVerticalOverlap.ImeMode")));
			this.LabelFirstVerticalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("LabelFirstVerticalOverlap.Location")));
			this.LabelFirstVerticalOverlap.Name = "LabelFirstVerticalOverlap";
			this.LabelFirstVerticalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFirstVerticalOverlap.RightToLeft")));
			this.LabelFirstVerticalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("LabelFirstVerticalOverlap.Size")));
			this.LabelFirstVerticalOverlap.TabIndex = ((int)(resources.GetObject("LabelFirstVerticalOverlap.TabIndex")));
			this.LabelFirstVerticalOverlap.Text = resources.GetString("LabelFirstVerticalOverlap.Text");
			this.LabelFirstVerticalOverlap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstVerticalOverlap.TextAlign")));
			this.LabelFirstVerticalOverlap.Visible = ((bool)(resources.GetObject("LabelFirstVerticalOverlap.Visible")));
			// 
			// NumericUpDownFirstVerticalOverlapPercentage
			// 
			this.NumericUpDownFirstVerticalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.AccessibleDescription")));
			this.NumericUpDownFirstVerticalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.AccessibleName")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Anchor")));
			this.NumericUpDownFirstVerticalOverlapPercentage.DecimalPlaces = 3;
			this.NumericUpDownFirstVerticalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Dock")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Enabled = ((bool)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Enabled")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Font")));
			this.NumericUpDownFirstVerticalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.ImeMode")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Increment = new System.Decimal(new int[] {
																										  1,
																										  0,
																										  0,
																										  196608});
			this.NumericUpDownFirstVerticalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Location")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Minimum = new System.Decimal(new int[] {
																										100,
																										0,
																										0,
																										-2147483648});
			this.NumericUpDownFirstVerticalOverlapPercentage.Name = "NumericUpDownFirstVerticalOverlapPercentage";
			this.NumericUpDownFirstVerticalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.RightToLeft")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Size")));
			this.NumericUpDownFirstVerticalOverlapPercentage.TabIndex = ((int)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.TabIndex")));
			this.NumericUpDownFirstVerticalOverlapPercentage.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.TextAlign")));
			this.NumericUpDownFirstVerticalOverlapPercentage.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.ThousandsSeparator")));
			this.NumericUpDownFirstVerticalOverlapPercentage.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.UpDownAlign")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Visible = ((bool)(resources.GetObject("NumericUpDownFirstVerticalOverlapPercentage.Visible")));
			this.NumericUpDownFirstVerticalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownFirstVerticalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
			this.NumericUpDownFirstVerticalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
			// 
			// PanelThirdHorizontalOverlap
			// 
			this.PanelThirdHorizontalOverlap.AccessibleDescription = ((string)(resources.GetObject("PanelThirdHorizontalOverlap.AccessibleDescription")));
			this.PanelThirdHorizontalOverlap.AccessibleName = ((string)(resources.GetObject("PanelThirdHorizontalOverlap.AccessibleName")));
			this.PanelThirdHorizontalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelThirdHorizontalOverlap.Anchor")));
			this.PanelThirdHorizontalOverlap.AutoScroll = ((bool)(resources.GetObject("PanelThirdHorizontalOverlap.AutoScroll")));
			this.PanelThirdHorizontalOverlap.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelThirdHorizontalOverlap.AutoScrollMargin")));
			this.PanelThirdHorizontalOverlap.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelThirdHorizontalOverlap.AutoScrollMinSize")));
			this.PanelThirdHorizontalOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelThirdHorizontalOverlap.BackgroundImage")));
			this.PanelThirdHorizontalOverlap.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.LabelThirdHorizontalOverlapPixel,
																									  this.NumericUpDownThirdHorizontalOverlapPixel,
																									  this.LabelThirdHorizontalOverlapPercentage,
																									  this.LabelThirdHorizontalOverlap,
																									  this.NumericUpDownThirdHorizontalOverlapPercentage});
			this.PanelThirdHorizontalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelThirdHorizontalOverlap.Dock")));
			this.PanelThirdHorizontalOverlap.Enabled = ((bool)(resources.GetObject("PanelThirdHorizontalOverlap.Enabled")));
			this.PanelThirdHorizontalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("PanelThirdHorizontalOverlap.Font")));
			this.PanelThirdHorizontalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelThirdHorizontalOverlap.ImeMode")));
			this.PanelThirdHorizontalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("PanelThirdHorizontalOverlap.Location")));
			this.PanelThirdHorizontalOverlap.Name = "PanelThirdHorizontalOverlap";
			this.PanelThirdHorizontalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelThirdHorizontalOverlap.RightToLeft")));
			this.PanelThirdHorizontalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("PanelThirdHorizontalOverlap.Size")));
			this.PanelThirdHorizontalOverlap.TabIndex = ((int)(resources.GetObject("PanelThirdHorizontalOverlap.TabIndex")));
			this.PanelThirdHorizontalOverlap.TabStop = true;
			this.PanelThirdHorizontalOverlap.Text = resources.GetString("PanelThirdHorizontalOverlap.Text");
			this.PanelThirdHorizontalOverlap.Visible = ((bool)(resources.GetObject("PanelThirdHorizontalOverlap.Visible")));
			// 
			// LabelThirdHorizontalOverlapPixel
			// 
			this.LabelThirdHorizontalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("LabelThirdHorizontalOverlapPixel.AccessibleDescription")));
			this.LabelThirdHorizontalOverlapPixel.AccessibleName = ((string)(resources.GetObject("LabelThirdHorizontalOverlapPixel.AccessibleName")));
			this.LabelThirdHorizontalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Anchor")));
			this.LabelThirdHorizontalOverlapPixel.AutoSize = ((bool)(resources.GetObject("LabelThirdHorizontalOverlapPixel.AutoSize")));
			this.LabelThirdHorizontalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Dock")));
			this.LabelThirdHorizontalOverlapPixel.Enabled = ((bool)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Enabled")));
			this.LabelThirdHorizontalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Font")));
			this.LabelThirdHorizontalOverlapPixel.Image = ((System.Drawing.Image)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Image")));
			this.LabelThirdHorizontalOverlapPixel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelThirdHorizontalOverlapPixel.ImageAlign")));
			this.LabelThirdHorizontalOverlapPixel.ImageIndex = ((int)(resources.GetObject("LabelThirdHorizontalOverlapPixel.ImageIndex")));
			this.LabelThirdHorizontalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelThirdHorizontalOverlapPixel.ImeMode")));
			this.LabelThirdHorizontalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Location")));
			this.LabelThirdHorizontalOverlapPixel.Name = "LabelThirdHorizontalOverlapPixel";
			this.LabelThirdHorizontalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelThirdHorizontalOverlapPixel.RightToLeft")));
			this.LabelThirdHorizontalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Size")));
			this.LabelThirdHorizontalOverlapPixel.TabIndex = ((int)(resources.GetObject("LabelThirdHorizontalOverlapPixel.TabIndex")));
			this.LabelThirdHorizontalOverlapPixel.Text = resources.GetString("LabelThirdHorizontalOverlapPixel.Text");
			this.LabelThirdHorizontalOverlapPixel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelThirdHorizontalOverlapPixel.TextAlign")));
			this.LabelThirdHorizontalOverlapPixel.Visible = ((bool)(resources.GetObject("LabelThirdHorizontalOverlapPixel.Visible")));
			// 
			// NumericUpDownThirdHorizontalOverlapPixel
			// 
			this.NumericUpDownThirdHorizontalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.AccessibleDescription")));
			this.NumericUpDownThirdHorizontalOverlapPixel.AccessibleName = ((string)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.AccessibleName")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Anchor")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Dock")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Enabled = ((bool)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Enabled")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Font")));
			this.NumericUpDownThirdHorizontalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.ImeMode")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Location")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Maximum = new System.Decimal(new int[] {
																									 99999,
																									 0,
																									 0,
																									 0});
			this.NumericUpDownThirdHorizontalOverlapPixel.Minimum = new System.Decimal(new int[] {
																									 99999,
																									 0,
																									 0,
																									 -2147483648});
			this.NumericUpDownThirdHorizontalOverlapPixel.Name = "NumericUpDownThirdHorizontalOverlapPixel";
			this.NumericUpDownThirdHorizontalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.RightToLeft")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Size")));
			this.NumericUpDownThirdHorizontalOverlapPixel.TabIndex = ((int)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.TabIndex")));
			this.NumericUpDownThirdHorizontalOverlapPixel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.TextAlign")));
			this.NumericUpDownThirdHorizontalOverlapPixel.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.ThousandsSeparator")));
			this.NumericUpDownThirdHorizontalOverlapPixel.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.UpDownAlign")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Visible = ((bool)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPixel.Visible")));
			this.NumericUpDownThirdHorizontalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownThirdHorizontalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
			this.NumericUpDownThirdHorizontalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
			// 
			// LabelThirdHorizontalOverlapPercentage
			// 
			this.LabelThirdHorizontalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.AccessibleDescription")));
			this.LabelThirdHorizontalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.AccessibleName")));
			this.LabelThirdHorizontalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Anchor")));
			this.LabelThirdHorizontalOverlapPercentage.AutoSize = ((bool)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.AutoSize")));
			this.LabelThirdHorizontalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Dock")));
			this.LabelThirdHorizontalOverlapPercentage.Enabled = ((bool)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Enabled")));
			this.LabelThirdHorizontalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Font")));
			this.LabelThirdHorizontalOverlapPercentage.Image = ((System.Drawing.Image)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Image")));
			this.LabelThirdHorizontalOverlapPercentage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.ImageAlign")));
			this.LabelThirdHorizontalOverlapPercentage.ImageIndex = ((int)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.ImageIndex")));
			this.LabelThirdHorizontalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.ImeMode")));
			this.LabelThirdHorizontalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Location")));
			this.LabelThirdHorizontalOverlapPercentage.Name = "LabelThirdHorizontalOverlapPercentage";
			this.LabelThirdHorizontalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.RightToLeft")));
			this.LabelThirdHorizontalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Size")));
			this.LabelThirdHorizontalOverlapPercentage.TabIndex = ((int)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.TabIndex")));
			this.LabelThirdHorizontalOverlapPercentage.Text = resources.GetString("LabelThirdHorizontalOverlapPercentage.Text");
			this.LabelThirdHorizontalOverlapPercentage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.TextAlign")));
			this.LabelThirdHorizontalOverlapPercentage.Visible = ((bool)(resources.GetObject("LabelThirdHorizontalOverlapPercentage.Visible")));
			// 
			// LabelThirdHorizontalOverlap
			// 
			this.LabelThirdHorizontalOverlap.AccessibleDescription = ((string)(resources.GetObject("LabelThirdHorizontalOverlap.AccessibleDescription")));
			this.LabelThirdHorizontalOverlap.AccessibleName = ((string)(resources.GetObject("LabelThirdHorizontalOverlap.AccessibleName")));
			this.LabelThirdHorizontalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelThirdHorizontalOverlap.Anchor")));
			this.LabelThirdHorizontalOverlap.AutoSize = ((bool)(resources.GetObject("LabelThirdHorizontalOverlap.AutoSize")));
			this.LabelThirdHorizontalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelThirdHorizontalOverlap.Dock")));
			this.LabelThirdHorizontalOverlap.Enabled = ((bool)(resources.GetObject("LabelThirdHorizontalOverlap.Enabled")));
			this.LabelThirdHorizontalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("LabelThirdHorizontalOverlap.Font")));
			this.LabelThirdHorizontalOverlap.Image = ((System.Drawing.Image)(resources.GetObject("LabelThirdHorizontalOverlap.Image")));
			this.LabelThirdHorizontalOverlap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelThirdHorizontalOverlap.ImageAlign")));
			this.LabelThirdHorizontalOverlap.ImageIndex = ((int)(resources.GetObject("LabelThirdHorizontalOverlap.ImageIndex")));
			this.LabelThirdHorizontalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelThirdHorizontalOverlap.ImeMode")));
			this.LabelThirdHorizontalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("LabelThirdHorizontalOverlap.Location")));
			this.LabelThirdHorizontalOverlap.Name = "LabelThirdHorizontalOverlap";
			this.LabelThirdHorizontalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelThirdHorizontalOverlap.RightToLeft")));
			this.LabelThirdHorizontalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("LabelThirdHorizontalOverlap.Size")));
			this.LabelThirdHorizontalOverlap.TabIndex = ((int)(resources.GetObject("LabelThirdHorizontalOverlap.TabIndex")));
			this.LabelThirdHorizontalOverlap.Text = resources.GetString("LabelThirdHorizontalOverlap.Text");
			this.LabelThirdHorizontalOverlap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelThirdHorizontalOverlap.TextAlign")));
			this.LabelThirdHorizontalOverlap.Visible = ((bool)(resources.GetObject("LabelThirdHorizontalOverlap.Visible")));
			// 
			// NumericUpDownThirdHorizontalOverlapPercentage
			// 
			this.NumericUpDownThirdHorizontalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.AccessibleDescription")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.AccessibleName")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Anchor")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.DecimalPlaces = 3;
			this.NumericUpDownThirdHorizontalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Dock")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Enabled = ((bool)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Enabled")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Font")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.ImeMode")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Increment = new System.Decimal(new int[] {
																											1,
																											0,
																											0,
																											196608});
			this.NumericUpDownThirdHorizontalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Location")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Minimum = new System.Decimal(new int[] {
																										  100,
																										  0,
																										  0,
																										  -2147483648});
			this.NumericUpDownThirdHorizontalOverlapPercentage.Name = "NumericUpDownThirdHorizontalOverlapPercentage";
			this.NumericUpDownThirdHorizontalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.RightToLeft")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Size")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.TabIndex = ((int)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.TabIndex")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.TextAlign")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.ThousandsSeparator")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.UpDownAlign")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Visible = ((bool)(resources.GetObject("NumericUpDownThirdHorizontalOverlapPercentage.Visible")));
			this.NumericUpDownThirdHorizontalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownThirdHorizontalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
			this.NumericUpDownThirdHorizontalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
			// 
			// PanelSecondHorizontalOverlap
			// 
			this.PanelSecondHorizontalOverlap.AccessibleDescription = ((string)(resources.GetObject("PanelSecondHorizontalOverlap.AccessibleDescription")));
			this.PanelSecondHorizontalOverlap.AccessibleName = ((string)(resources.GetObject("PanelSecondHorizontalOverlap.AccessibleName")));
			this.PanelSecondHorizontalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelSecondHorizontalOverlap.Anchor")));
			this.PanelSecondHorizontalOverlap.AutoScroll = ((bool)(resources.GetObject("PanelSecondHorizontalOverlap.AutoScroll")));
			this.PanelSecondHorizontalOverlap.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelSecondHorizontalOverlap.AutoScrollMargin")));
			this.PanelSecondHorizontalOverlap.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelSecondHorizontalOverlap.AutoScrollMinSize")));
			this.PanelSecondHorizontalOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelSecondHorizontalOverlap.BackgroundImage")));
			this.PanelSecondHorizontalOverlap.Controls.AddRange(new System.Windows.Forms.Control[] {
																									   this.LabelSecondHorizontalOverlapPixel,
																									   this.NumericUpDownSecondHorizontalOverlapPixel,
																									   this.LabelSecondHorizontalOverlapPercentage,
																									   this.LabelSecondHorizontalOverlap,
																									   this.NumericUpDownSecondHorizontalOverlapPercentage});
			this.PanelSecondHorizontalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelSecondHorizontalOverlap.Dock")));
			this.PanelSecondHorizontalOverlap.Enabled = ((bool)(resources.GetObject("PanelSecondHorizontalOverlap.Enabled")));
			this.PanelSecondHorizontalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("PanelSecondHorizontalOverlap.Font")));
			this.PanelSecondHorizontalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelSecondHorizontalOverlap.ImeMode")));
			this.PanelSecondHorizontalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("PanelSecondHorizontalOverlap.Location")));
			this.PanelSecondHorizontalOverlap.Name = "PanelSecondHorizontalOverlap";
			this.PanelSecondHorizontalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelSecondHorizontalOverlap.RightToLeft")));
			this.PanelSecondHorizontalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("PanelSecondHorizontalOverlap.Size")));
			this.PanelSecondHorizontalOverlap.TabIndex = ((int)(resources.GetObject("PanelSecondHorizontalOverlap.TabIndex")));
			this.PanelSecondHorizontalOverlap.TabStop = true;
			this.PanelSecondHorizontalOverlap.Text = resources.GetString("PanelSecondHorizontalOverlap.Text");
			this.PanelSecondHorizontalOverlap.Visible = ((bool)(resources.GetObject("PanelSecondHorizontalOverlap.Visible")));
			// 
			// LabelSecondHorizontalOverlapPixel
			// 
			this.LabelSecondHorizontalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("LabelSecondHorizontalOverlapPixel.AccessibleDescription")));
			this.LabelSecondHorizontalOverlapPixel.AccessibleName = ((string)(resources.GetObject("LabelSecondHorizontalOverlapPixel.AccessibleName")));
			this.LabelSecondHorizontalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Anchor")));
			this.LabelSecondHorizontalOverlapPixel.AutoSize = ((bool)(resources.GetObject("LabelSecondHorizontalOverlapPixel.AutoSize")));
			this.LabelSecondHorizontalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Dock")));
			this.LabelSecondHorizontalOverlapPixel.Enabled = ((bool)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Enabled")));
			this.LabelSecondHorizontalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Font")));
			this.LabelSecondHorizontalOverlapPixel.Image = ((System.Drawing.Image)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Image")));
			this.LabelSecondHorizontalOverlapPixel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSecondHorizontalOverlapPixel.ImageAlign")));
			this.LabelSecondHorizontalOverlapPixel.ImageIndex = ((int)(resources.GetObject("LabelSecondHorizontalOverlapPixel.ImageIndex")));
			this.LabelSecondHorizontalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSecondHorizontalOverlapPixel.ImeMode")));
			this.LabelSecondHorizontalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Location")));
			this.LabelSecondHorizontalOverlapPixel.Name = "LabelSecondHorizontalOverlapPixel";
			this.LabelSecondHorizontalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSecondHorizontalOverlapPixel.RightToLeft")));
			this.LabelSecondHorizontalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Size")));
			this.LabelSecondHorizontalOverlapPixel.TabIndex = ((int)(resources.GetObject("LabelSecondHorizontalOverlapPixel.TabIndex")));
			this.LabelSecondHorizontalOverlapPixel.Text = resources.GetString("LabelSecondHorizontalOverlapPixel.Text");
			this.LabelSecondHorizontalOverlapPixel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSecondHorizontalOverlapPixel.TextAlign")));
			this.LabelSecondHorizontalOverlapPixel.Visible = ((bool)(resources.GetObject("LabelSecondHorizontalOverlapPixel.Visible")));
			// 
			// NumericUpDownSecondHorizontalOverlapPixel
			// 
			this.NumericUpDownSecondHorizontalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.AccessibleDescription")));
			this.NumericUpDownSecondHorizontalOverlapPixel.AccessibleName = ((string)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.AccessibleName")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Anchor")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Dock")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Enabled = ((bool)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Enabled")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Font")));
			this.NumericUpDownSecondHorizontalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.ImeMode")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Location")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Maximum = new System.Decimal(new int[] {
																									  99999,
																									  0,
																									  0,
																									  0});
			this.NumericUpDownSecondHorizontalOverlapPixel.Minimum = new System.Decimal(new int[] {
																									  99999,
																									  0,
																									  0,
																									  -2147483648});
			this.NumericUpDownSecondHorizontalOverlapPixel.Name = "NumericUpDownSecondHorizontalOverlapPixel";
			this.NumericUpDownSecondHorizontalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.RightToLeft")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Size")));
			this.NumericUpDownSecondHorizontalOverlapPixel.TabIndex = ((int)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.TabIndex")));
			this.NumericUpDownSecondHorizontalOverlapPixel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.TextAlign")));
			this.NumericUpDownSecondHorizontalOverlapPixel.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.ThousandsSeparator")));
			this.NumericUpDownSecondHorizontalOverlapPixel.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.UpDownAlign")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Visible = ((bool)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPixel.Visible")));
			this.NumericUpDownSecondHorizontalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownSecondHorizontalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
			this.NumericUpDownSecondHorizontalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
			// 
			// LabelSecondHorizontalOverlapPercentage
			// 
			this.LabelSecondHorizontalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.AccessibleDescription")));
			this.LabelSecondHorizontalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.AccessibleName")));
			this.LabelSecondHorizontalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Anchor")));
			this.LabelSecondHorizontalOverlapPercentage.AutoSize = ((bool)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.AutoSize")));
			this.LabelSecondHorizontalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Dock")));
			this.LabelSecondHorizontalOverlapPercentage.Enabled = ((bool)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Enabled")));
			this.LabelSecondHorizontalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Font")));
			this.LabelSecondHorizontalOverlapPercentage.Image = ((System.Drawing.Image)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Image")));
			this.LabelSecondHorizontalOverlapPercentage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.ImageAlign")));
			this.LabelSecondHorizontalOverlapPercentage.ImageIndex = ((int)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.ImageIndex")));
			this.LabelSecondHorizontalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.ImeMode")));
			this.LabelSecondHorizontalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Location")));
			this.LabelSecondHorizontalOverlapPercentage.Name = "LabelSecondHorizontalOverlapPercentage";
			this.LabelSecondHorizontalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.RightToLeft")));
			this.LabelSecondHorizontalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Size")));
			this.LabelSecondHorizontalOverlapPercentage.TabIndex = ((int)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.TabIndex")));
			this.LabelSecondHorizontalOverlapPercentage.Text = resources.GetString("LabelSecondHorizontalOverlapPercentage.Text");
			this.LabelSecondHorizontalOverlapPercentage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.TextAlign")));
			this.LabelSecondHorizontalOverlapPercentage.Visible = ((bool)(resources.GetObject("LabelSecondHorizontalOverlapPercentage.Visible")));
			// 
			// LabelSecondHorizontalOverlap
			// 
			this.LabelSecondHorizontalOverlap.AccessibleDescription = ((string)(resources.GetObject("LabelSecondHorizontalOverlap.AccessibleDescription")));
			this.LabelSecondHorizontalOverlap.AccessibleName = ((string)(resources.GetObject("LabelSecondHorizontalOverlap.AccessibleName")));
			this.LabelSecondHorizontalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelSecondHorizontalOverlap.Anchor")));
			this.LabelSecondHorizontalOverlap.AutoSize = ((bool)(resources.GetObject("LabelSecondHorizontalOverlap.AutoSize")));
			this.LabelSecondHorizontalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelSecondHorizontalOverlap.Dock")));
			this.LabelSecondHorizontalOverlap.Enabled = ((bool)(resources.GetObject("LabelSecondHorizontalOverlap.Enabled")));
			this.LabelSecondHorizontalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("LabelSecondHorizontalOverlap.Font")));
			this.LabelSecondHorizontalOverlap.Image = ((System.Drawing.Image)(resources.GetObject("LabelSecondHorizontalOverlap.Image")));
			this.LabelSecondHorizontalOverlap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSecondHorizontalOverlap.ImageAlign")));
			this.LabelSecondHorizontalOverlap.ImageIndex = ((int)(resources.GetObject("LabelSecondHorizontalOverlap.ImageIndex")));
			this.LabelSecondHorizontalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelSecondHorizontalOverlap.ImeMode")));
			this.LabelSecondHorizontalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("LabelSecondHorizontalOverlap.Location")));
			this.LabelSecondHorizontalOverlap.Name = "LabelSecondHorizontalOverlap";
			this.LabelSecondHorizontalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelSecondHorizontalOverlap.RightToLeft")));
			this.LabelSecondHorizontalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("LabelSecondHorizontalOverlap.Size")));
			this.LabelSecondHorizontalOverlap.TabIndex = ((int)(resources.GetObject("LabelSecondHorizontalOverlap.TabIndex")));
			this.LabelSecondHorizontalOverlap.Text = resources.GetString("LabelSecondHorizontalOverlap.Text");
			this.LabelSecondHorizontalOverlap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelSecondHorizontalOverlap.TextAlign")));
			this.LabelSecondHorizontalOverlap.Visible = ((bool)(resources.GetObject("LabelSecondHorizontalOverlap.Visible")));
			// 
			// NumericUpDownSecondHorizontalOverlapPercentage
			// 
			this.NumericUpDownSecondHorizontalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.AccessibleDescription")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.AccessibleName")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Anchor")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.DecimalPlaces = 3;
			this.NumericUpDownSecondHorizontalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Dock")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Enabled = ((bool)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Enabled")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Font")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.ImeMode")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Increment = new System.Decimal(new int[] {
																											 1,
																											 0,
																											 0,
																											 196608});
			this.NumericUpDownSecondHorizontalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Location")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Minimum = new System.Decimal(new int[] {
																										   100,
																										   0,
																										   0,
																										   -2147483648});
			this.NumericUpDownSecondHorizontalOverlapPercentage.Name = "NumericUpDownSecondHorizontalOverlapPercentage";
			this.NumericUpDownSecondHorizontalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.RightToLeft")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Size")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.TabIndex = ((int)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.TabIndex")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.TextAlign")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.ThousandsSeparator")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.UpDownAlign")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Visible = ((bool)(resources.GetObject("NumericUpDownSecondHorizontalOverlapPercentage.Visible")));
			this.NumericUpDownSecondHorizontalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownSecondHorizontalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
			this.NumericUpDownSecondHorizontalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
			// 
			// PanelFirstHorizontalOverlap
			// 
			this.PanelFirstHorizontalOverlap.AccessibleDescription = ((string)(resources.GetObject("PanelFirstHorizontalOverlap.AccessibleDescription")));
			this.PanelFirstHorizontalOverlap.AccessibleName = ((string)(resources.GetObject("PanelFirstHorizontalOverlap.AccessibleName")));
			this.PanelFirstHorizontalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelFirstHorizontalOverlap.Anchor")));
			this.PanelFirstHorizontalOverlap.AutoScroll = ((bool)(resources.GetObject("PanelFirstHorizontalOverlap.AutoScroll")));
			this.PanelFirstHorizontalOverlap.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelFirstHorizontalOverlap.AutoScrollMargin")));
			this.PanelFirstHorizontalOverlap.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelFirstHorizontalOverlap.AutoScrollMinSize")));
			this.PanelFirstHorizontalOverlap.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelFirstHorizontalOverlap.BackgroundImage")));
			this.PanelFirstHorizontalOverlap.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.LabelFirstHorizontalOverlapPixel,
																									  this.NumericUpDownFirstHorizontalOverlapPixel,
																									  this.LabelFirstHorizontalOverlapPercentage,
																									  this.LabelFirstHorizontalOverlap,
																									  this.NumericUpDownFirstHorizontalOverlapPercentage});
			this.PanelFirstHorizontalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelFirstHorizontalOverlap.Dock")));
			this.PanelFirstHorizontalOverlap.Enabled = ((bool)(resources.GetObject("PanelFirstHorizontalOverlap.Enabled")));
			this.PanelFirstHorizontalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("PanelFirstHorizontalOverlap.Font")));
			this.PanelFirstHorizontalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelFirstHorizontalOverlap.ImeMode")));
			this.PanelFirstHorizontalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("PanelFirstHorizontalOverlap.Location")));
			this.PanelFirstHorizontalOverlap.Name = "PanelFirstHorizontalOverlap";
			this.PanelFirstHorizontalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelFirstHorizontalOverlap.RightToLeft")));
			this.PanelFirstHorizontalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("PanelFirstHorizontalOverlap.Size")));
			this.PanelFirstHorizontalOverlap.TabIndex = ((int)(resources.GetObject("PanelFirstHorizontalOverlap.TabIndex")));
			this.PanelFirstHorizontalOverlap.TabStop = true;
			this.PanelFirstHorizontalOverlap.Text = resources.GetString("PanelFirstHorizontalOverlap.Text");
			this.PanelFirstHorizontalOverlap.Visible = ((bool)(resources.GetObject("PanelFirstHorizontalOverlap.Visible")));
			// 
			// LabelFirstHorizontalOverlapPixel
			// 
			this.LabelFirstHorizontalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("LabelFirstHorizontalOverlapPixel.AccessibleDescription")));
			this.LabelFirstHorizontalOverlapPixel.AccessibleName = ((string)(resources.GetObject("LabelFirstHorizontalOverlapPixel.AccessibleName")));
			this.LabelFirstHorizontalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Anchor")));
			this.LabelFirstHorizontalOverlapPixel.AutoSize = ((bool)(resources.GetObject("LabelFirstHorizontalOverlapPixel.AutoSize")));
			this.LabelFirstHorizontalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Dock")));
			this.LabelFirstHorizontalOverlapPixel.Enabled = ((bool)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Enabled")));
			this.LabelFirstHorizontalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Font")));
			this.LabelFirstHorizontalOverlapPixel.Image = ((System.Drawing.Image)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Image")));
			this.LabelFirstHorizontalOverlapPixel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstHorizontalOverlapPixel.ImageAlign")));
			this.LabelFirstHorizontalOverlapPixel.ImageIndex = ((int)(resources.GetObject("LabelFirstHorizontalOverlapPixel.ImageIndex")));
			this.LabelFirstHorizontalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFirstHorizontalOverlapPixel.ImeMode")));
			this.LabelFirstHorizontalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Location")));
			this.LabelFirstHorizontalOverlapPixel.Name = "LabelFirstHorizontalOverlapPixel";
			this.LabelFirstHorizontalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFirstHorizontalOverlapPixel.RightToLeft")));
			this.LabelFirstHorizontalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Size")));
			this.LabelFirstHorizontalOverlapPixel.TabIndex = ((int)(resources.GetObject("LabelFirstHorizontalOverlapPixel.TabIndex")));
			this.LabelFirstHorizontalOverlapPixel.Text = resources.GetString("LabelFirstHorizontalOverlapPixel.Text");
			this.LabelFirstHorizontalOverlapPixel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstHorizontalOverlapPixel.TextAlign")));
			this.LabelFirstHorizontalOverlapPixel.Visible = ((bool)(resources.GetObject("LabelFirstHorizontalOverlapPixel.Visible")));
			// 
			// NumericUpDownFirstHorizontalOverlapPixel
			// 
			this.NumericUpDownFirstHorizontalOverlapPixel.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.AccessibleDescription")));
			this.NumericUpDownFirstHorizontalOverlapPixel.AccessibleName = ((string)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.AccessibleName")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Anchor")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Dock")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Enabled = ((bool)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Enabled")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Font")));
			this.NumericUpDownFirstHorizontalOverlapPixel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.ImeMode")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Location")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Maximum = new System.Decimal(new int[] {
																									 99999,
																									 0,
																									 0,
																									 0});
			this.NumericUpDownFirstHorizontalOverlapPixel.Minimum = new System.Decimal(new int[] {
																									 99999,
																									 0,
																									 0,
																									 -2147483648});
			this.NumericUpDownFirstHorizontalOverlapPixel.Name = "NumericUpDownFirstHorizontalOverlapPixel";
			this.NumericUpDownFirstHorizontalOverlapPixel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.RightToLeft")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Size")));
			this.NumericUpDownFirstHorizontalOverlapPixel.TabIndex = ((int)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.TabIndex")));
			this.NumericUpDownFirstHorizontalOverlapPixel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.TextAlign")));
			this.NumericUpDownFirstHorizontalOverlapPixel.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.ThousandsSeparator")));
			this.NumericUpDownFirstHorizontalOverlapPixel.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.UpDownAlign")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Visible = ((bool)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPixel.Visible")));
			this.NumericUpDownFirstHorizontalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownFirstHorizontalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
			this.NumericUpDownFirstHorizontalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
			// 
			// LabelFirstHorizontalOverlapPercentage
			// 
			this.LabelFirstHorizontalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.AccessibleDescription")));
			this.LabelFirstHorizontalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.AccessibleName")));
			this.LabelFirstHorizontalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Anchor")));
			this.LabelFirstHorizontalOverlapPercentage.AutoSize = ((bool)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.AutoSize")));
			this.LabelFirstHorizontalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Dock")));
			this.LabelFirstHorizontalOverlapPercentage.Enabled = ((bool)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Enabled")));
			this.LabelFirstHorizontalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Font")));
			this.LabelFirstHorizontalOverlapPercentage.Image = ((System.Drawing.Image)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Image")));
			this.LabelFirstHorizontalOverlapPercentage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.ImageAlign")));
			this.LabelFirstHorizontalOverlapPercentage.ImageIndex = ((int)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.ImageIndex")));
			this.LabelFirstHorizontalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.ImeMode")));
			this.LabelFirstHorizontalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Location")));
			this.LabelFirstHorizontalOverlapPercentage.Name = "LabelFirstHorizontalOverlapPercentage";
			this.LabelFirstHorizontalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.RightToLeft")));
			this.LabelFirstHorizontalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Size")));
			this.LabelFirstHorizontalOverlapPercentage.TabIndex = ((int)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.TabIndex")));
			this.LabelFirstHorizontalOverlapPercentage.Text = resources.GetString("LabelFirstHorizontalOverlapPercentage.Text");
			this.LabelFirstHorizontalOverlapPercentage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.TextAlign")));
			this.LabelFirstHorizontalOverlapPercentage.Visible = ((bool)(resources.GetObject("LabelFirstHorizontalOverlapPercentage.Visible")));
			// 
			// LabelFirstHorizontalOverlap
			// 
			this.LabelFirstHorizontalOverlap.AccessibleDescription = ((string)(resources.GetObject("LabelFirstHorizontalOverlap.AccessibleDescription")));
			this.LabelFirstHorizontalOverlap.AccessibleName = ((string)(resources.GetObject("LabelFirstHorizontalOverlap.AccessibleName")));
			this.LabelFirstHorizontalOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelFirstHorizontalOverlap.Anchor")));
			this.LabelFirstHorizontalOverlap.AutoSize = ((bool)(resources.GetObject("LabelFirstHorizontalOverlap.AutoSize")));
			this.LabelFirstHorizontalOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelFirstHorizontalOverlap.Dock")));
			this.LabelFirstHorizontalOverlap.Enabled = ((bool)(resources.GetObject("LabelFirstHorizontalOverlap.Enabled")));
			this.LabelFirstHorizontalOverlap.Font = ((System.Drawing.Font)(resources.GetObject("LabelFirstHorizontalOverlap.Font")));
			this.LabelFirstHorizontalOverlap.Image = ((System.Drawing.Image)(resources.GetObject("LabelFirstHorizontalOverlap.Image")));
			this.LabelFirstHorizontalOverlap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstHorizontalOverlap.ImageAlign")));
			this.LabelFirstHorizontalOverlap.ImageIndex = ((int)(resources.GetObject("LabelFirstHorizontalOverlap.ImageIndex")));
			this.LabelFirstHorizontalOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelFirstHorizontalOverlap.ImeMode")));
			this.LabelFirstHorizontalOverlap.Location = ((System.Drawing.Point)(resources.GetObject("LabelFirstHorizontalOverlap.Location")));
			this.LabelFirstHorizontalOverlap.Name = "LabelFirstHorizontalOverlap";
			this.LabelFirstHorizontalOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelFirstHorizontalOverlap.RightToLeft")));
			this.LabelFirstHorizontalOverlap.Size = ((System.Drawing.Size)(resources.GetObject("LabelFirstHorizontalOverlap.Size")));
			this.LabelFirstHorizontalOverlap.TabIndex = ((int)(resources.GetObject("LabelFirstHorizontalOverlap.TabIndex")));
			this.LabelFirstHorizontalOverlap.Text = resources.GetString("LabelFirstHorizontalOverlap.Text");
			this.LabelFirstHorizontalOverlap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelFirstHorizontalOverlap.TextAlign")));
			this.LabelFirstHorizontalOverlap.Visible = ((bool)(resources.GetObject("LabelFirstHorizontalOverlap.Visible")));
			// 
			// NumericUpDownFirstHorizontalOverlapPercentage
			// 
			this.NumericUpDownFirstHorizontalOverlapPercentage.AccessibleDescription = ((string)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.AccessibleDescription")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.AccessibleName = ((string)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.AccessibleName")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Anchor")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.DecimalPlaces = 3;
			this.NumericUpDownFirstHorizontalOverlapPercentage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Dock")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Enabled = ((bool)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Enabled")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Font = ((System.Drawing.Font)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Font")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.ImeMode")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Increment = new System.Decimal(new int[] {
																											1,
																											0,
																											0,
																											196608});
			this.NumericUpDownFirstHorizontalOverlapPercentage.Location = ((System.Drawing.Point)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Location")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Minimum = new System.Decimal(new int[] {
																										  100,
																										  0,
																										  0,
																										  -2147483648});
			this.NumericUpDownFirstHorizontalOverlapPercentage.Name = "NumericUpDownFirstHorizontalOverlapPercentage";
			this.NumericUpDownFirstHorizontalOverlapPercentage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.RightToLeft")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Size = ((System.Drawing.Size)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Size")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.TabIndex = ((int)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.TabIndex")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.TextAlign")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.ThousandsSeparator = ((bool)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.ThousandsSeparator")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.UpDownAlign")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Visible = ((bool)(resources.GetObject("NumericUpDownFirstHorizontalOverlapPercentage.Visible")));
			this.NumericUpDownFirstHorizontalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
			this.NumericUpDownFirstHorizontalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
			this.NumericUpDownFirstHorizontalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
			// 
			// LabelEdgeOverlap
			// 
			this.LabelEdgeOverlap.AccessibleDescription = ((string)(resources.GetObject("LabelEdgeOverlap.AccessibleDescription")));
			this.LabelEdgeOverlap.AccessibleName = ((string)(resources.GetObject("LabelEdgeOverlap.AccessibleName")));
			this.LabelEdgeOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelEdgeOverlap.Anchor")));
			this.LabelEdgeOverlap.AutoSize = ((bool)(resources.GetObject("LabelEdgeOverlap.AutoSize")));
			this.LabelEdgeOverlap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelEdgeOverlap.Dock")));
			this.LabelEdgeOverlap.Enabled = ((bool)(resources.GetObject("LabelEdgeOverlap.Enabled")));
			this.LabelEdgeOverlap.Font = ((System.Drawing.Font)(resources.GetObject("LabelEdgeOverlap.Font")));
			this.LabelEdgeOverlap.Image = ((System.Drawing.Image)(resources.GetObject("LabelEdgeOverlap.Image")));
			this.LabelEdgeOverlap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelEdgeOverlap.ImageAlign")));
			this.LabelEdgeOverlap.ImageIndex = ((int)(resources.GetObject("LabelEdgeOverlap.ImageIndex")));
			this.LabelEdgeOverlap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelEdgeOverlap.ImeMode")));
			this.LabelEdgeOverlap.Location = ((System.Drawing.Point)(resources.GetObject("LabelEdgeOverlap.Location")));
			this.LabelEdgeOverlap.Name = "LabelEdgeOverlap";
			this.LabelEdgeOverlap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelEdgeOverlap.RightToLeft")));
			this.LabelEdgeOverlap.Size = ((System.Drawing.Size)(resources.GetObject("LabelEdgeOverlap.Size")));
			this.LabelEdgeOverlap.TabIndex = ((int)(resources.GetObject("LabelEdgeOverlap.TabIndex")));
			this.LabelEdgeOverlap.Text = resources.GetString("LabelEdgeOverlap.Text");
			this.LabelEdgeOverlap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelEdgeOverlap.TextAlign")));
			this.LabelEdgeOverlap.Visible = ((bool)(resources.GetObject("LabelEdgeOverlap.Visible")));
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOK.AccessibleDescription")));
			this.ImageLinkOK.AccessibleName = ((string)(resources.GetObject("ImageLinkOK.AccessibleName")));
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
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
			// ImageLinkCancel
			// 
			this.ImageLinkCancel.AccessibleDescription = ((string)(resources.GetObject("ImageLinkCancel.AccessibleDescription")));
			this.ImageLinkCancel.AccessibleName = ((string)(resources.GetObject("ImageLinkCancel.AccessibleName")));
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
			// ImageLinkApply
			// 
			this.ImageLinkApply.AccessibleDescription = ((string)(resources.GetObject("ImageLinkApply.AccessibleDescription")));
			this.ImageLinkApply.AccessibleName = ((string)(resources.GetObject("ImageLinkApply.AccessibleName")));
			this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkApply.Anchor")));
			this.ImageLinkApply.AutoScroll = ((bool)(resources.GetObject("ImageLinkApply.AutoScroll")));
			this.ImageLinkApply.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMargin")));
			this.ImageLinkApply.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.AutoScrollMinSize")));
			this.ImageLinkApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.BackgroundImage")));
			this.ImageLinkApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkApply.Dock")));
			this.ImageLinkApply.Enabled = ((bool)(resources.GetObject("ImageLinkApply.Enabled")));
			this.ImageLinkApply.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkApply.Font")));
			this.ImageLinkApply.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.HoveringImage")));
			this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkApply.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkApply.Image")));
			this.ImageLinkApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkApply.ImeMode")));
			this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkApply.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkApply.Location")));
			this.ImageLinkApply.Name = "ImageLinkApply";
			this.ImageLinkApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkApply.RightToLeft")));
			this.ImageLinkApply.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkApply.Size")));
			this.ImageLinkApply.TabIndex = ((int)(resources.GetObject("ImageLinkApply.TabIndex")));
			this.ImageLinkApply.TabStop = true;
			this.ImageLinkApply.Text = resources.GetString("ImageLinkApply.Text");
			this.ImageLinkApply.Visible = ((bool)(resources.GetObject("ImageLinkApply.Visible")));
			this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
			// 
			// FormAdjustEdge
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ImageLinkOK,
																		  this.ImageLinkCancel,
																		  this.ImageLinkApply,
																		  this.PanelTasks});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormAdjustEdge";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.FormAdjustEdge_Load);
			this.PanelEnableOverlap.ResumeLayout(false);
			this.PanelTasks.ResumeLayout(false);
			this.PanelFirstVerticalOverlap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstVerticalOverlapPixel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstVerticalOverlapPercentage)).EndInit();
			this.PanelThirdHorizontalOverlap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownThirdHorizontalOverlapPixel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownThirdHorizontalOverlapPercentage)).EndInit();
			this.PanelSecondHorizontalOverlap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownSecondHorizontalOverlapPixel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownSecondHorizontalOverlapPercentage)).EndInit();
			this.PanelFirstHorizontalOverlap.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstHorizontalOverlapPixel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownFirstHorizontalOverlapPercentage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Form Events
		/// <summary>
		/// Form Load Event handler.
		/// </summary>
		private void FormAdjustEdge_Load(object sender, System.EventArgs e)
		{
			// Position the Adjust Edge Overlap dialog box in the center of the PowerDesk display.
			int iCenterX = mPDeskDisplay.WorkArea.X + (mPDeskDisplay.WorkArea.Width - Size.Width)/2;
			// Example: a work area at X 1920 with width 1920 and a form 400 pixels wide gives 1920
			// + (1920 - 400) / 2 = 2680. Integer division drops a half pixel, and a form larger
			// than the work area lands left of or above it.
			int iCenterY = mPDeskDisplay.WorkArea.Y + (mPDeskDisplay.WorkArea.Height - Size.Height)/2;
			Location = new Point(iCenterX, iCenterY);

			// First, all controls have to be initialized since everythings depends on the display.
			InitAllControls();
			// Then, the settings must be updated before making the form visible.
			UpdateAllControls();
			// Then, shows/hides certain controls only after all has been updated.
			UpdateControlsVisibility();
			// After this was done, we can finally save the last applied settings in order to track changes later on.
			UpdateLastAppliedSettings();
			// And, obviously, after all the settings are up-to-date, the edge patterns are applied accordingly.
			UpdateAdjustEdgeAidsToDisplay();
			// And the Apply button state depends on the last applied settings, which are now only set when the form is loaded and
			// finished to do these things.
			UpdateApplyButton();
		}
		#endregion

		#region Private Members

		private void InitAllControls()
		{
			// Decides which panels exist by asking IsAdjustable for each setting. This must run
			// before UpdateAllControls, because that method and both sync paths read each panel's
			// Visible to skip settings the display cannot adjust.
			mInternalUpdate = true;
			
			try
			{
				IPowerDeskCompatibleDisplaySettings pDeskDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);

				// If the corresponding display settings is adjustable,
				// then show the panel, otherwise hide it.
				PanelEnableOverlap.Visible = pDeskDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapEnable);
				// The four panels map to driver settings M (vertical, scaled by height) and C, B,
				// A (horizontal, scaled by width).
				PanelFirstVerticalOverlap.Visible = pDeskDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapM);
				PanelThirdHorizontalOverlap.Visible = pDeskDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapC);
				PanelSecondHorizontalOverlap.Visible = pDeskDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapB);
				PanelFirstHorizontalOverlap.Visible = pDeskDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapA);
			}
			catch (DriverStateInvalidException exc)
			{
				// A DriverStateInvalidException is only logged, and the panels keep their designer
				// visibility. Any other exception is logged and also shown in an error box owned
				// by this form, a pattern every method below repeats.
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}

			//
			// Always reset internal update flag.
			//
			mInternalUpdate = false;
		}

		/// <summary>
		/// Enable or disable the overlap panels according to the enable check box.
		/// </summary>
		private void UpdateControlsVisibility()
		{			
			// Turns the four overlap panels on or off together from the check box, which also
			// disables the numeric controls inside them; the enable panel itself stays usable. It
			// is called after every edit, because the check box handler is skipped while
			// mInternalUpdate is set.
			mInternalUpdate = true;

			try
			{
				PanelFirstHorizontalOverlap.Enabled = CheckBoxEnableOverlap.Checked;
				PanelSecondHorizontalOverlap.Enabled = CheckBoxEnableOverlap.Checked;
				PanelThirdHorizontalOverlap.Enabled = CheckBoxEnableOverlap.Checked;
				PanelFirstVerticalOverlap.Enabled = CheckBoxEnableOverlap.Checked;
			}
			catch (DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}
			
			//
			// Always reset internal update flag.
			//
			mInternalUpdate = false;
		}

		/// <summary>
		/// Update all controls according to the display settings.
		/// </summary>
		private void UpdateAllControls()
		{
			// Fills the check box and the percentage controls from the current driver values, and
			// sets both controls' ranges and steps. It runs at load and again after Apply, so the
			// ranges follow what the driver reports.
			mInternalUpdate = true;
			
			try
			{	
				IPowerDeskCompatibleDisplaySettings pDeskDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);
				
				// Cache the display resolution.
				decimal DisplayWidth = pDeskDisplaySettings.EdgeOverlapReferenceMode.iDisplayWidth;
				// The horizontal overlaps (A, B, C) scale by the width and the vertical one (M) by
				// the height. A zero width or height throws DivideByZeroException in the increment
				// lines below.
				decimal DisplayHeight = pDeskDisplaySettings.EdgeOverlapReferenceMode.iDisplayHeight;

				// Fill edge overlap enable by the current setting.
				if (PanelEnableOverlap.Visible)
				{
					// Written under mInternalUpdate, so CheckedChanged returns at once and
					// enabling the panels is left to the later UpdateControlsVisibility call.
					CheckBoxEnableOverlap.Checked	= pDeskDisplaySettings.UseEdgeOverlapAdjustments;
				}

				// Fill first edge overlap by the current setting.
				if (PanelFirstHorizontalOverlap.Visible)
				{
					// Driver values are in hundredths of a percent, so dividing by ConvertFactor
					// gives percent: an iMaxOverlap of 2500 allows -25 to 25. The bounds are set
					// before Value, so the new value is already inside them when assigned.
					NumericUpDownFirstHorizontalOverlapPercentage.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapA.iMaxOverlap / ConvertFactor;
					NumericUpDownFirstHorizontalOverlapPercentage.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapA.iMaxOverlap / ConvertFactor);
					// One granularity step expressed in percent: a granularity of 4 pixels on a
					// width of 1920 gives 4 / 1920 * 100 = 0.208333..., which the three-decimal
					// control shows as 0.208.
					NumericUpDownFirstHorizontalOverlapPercentage.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapA.iGranularity / DisplayWidth * ConvertFactor;
					// The pixel control gets no value here. Assigning this Value raises
					// ValueChanged, and PercentageControls_SettingsChanged, which ignores
					// mInternalUpdate, derives the pixel value from it. If the value equals what
					// the control already holds, no event fires and the pixel control keeps its
					// old value.
					NumericUpDownFirstHorizontalOverlapPercentage.Value = (decimal)pDeskDisplaySettings.EdgeOverlapA.iOverlap / ConvertFactor;

					// The same limit in pixels: dividing by 10000 turns hundredths of a percent
					// into a fraction of the width, so 2500 on 1920 pixels allows -480 to 480.
					NumericUpDownFirstHorizontalOverlapPixel.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapA.iMaxOverlap / 10000 * DisplayWidth;
					NumericUpDownFirstHorizontalOverlapPixel.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapA.iMaxOverlap / 10000 * DisplayWidth);
					// The spin arrows step the pixel value by exactly one granularity unit.
					NumericUpDownFirstHorizontalOverlapPixel.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapA.iGranularity;
				}

				// Fill second edge overlap by the current setting.
				if (PanelSecondHorizontalOverlap.Visible)
				{		
					NumericUpDownSecondHorizontalOverlapPercentage.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapB.iMaxOverlap / ConvertFactor;
					NumericUpDownSecondHorizontalOverlapPercentage.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapB.iMaxOverlap / ConvertFactor);
					NumericUpDownSecondHorizontalOverlapPercentage.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapB.iGranularity / DisplayWidth * ConvertFactor;
					NumericUpDownSecondHorizontalOverlapPercentage.Value = (decimal)pDeskDisplaySettings.EdgeOverlapB.iOverlap / ConvertFactor;		
			
					NumericUpDownSecondHorizontalOverlapPixel.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapB.iMaxOverlap / 10000 * DisplayWidth;
					NumericUpDownSecondHorizontalOverlapPixel.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapB.iMaxOverlap / 10000 * DisplayWidth);
					NumericUpDownSecondHorizontalOverlapPixel.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapB.iGranularity;
				}

				// Fill third edge overlap by the current setting.
				if (PanelThirdHorizontalOverlap.Visible)
				{
					NumericUpDownThirdHorizontalOverlapPercentage.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapC.iMaxOverlap / ConvertFactor;
					NumericUpDownThirdHorizontalOverlapPercentage.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapC.iMaxOverlap / ConvertFactor);
					NumericUpDownThirdHorizontalOverlapPercentage.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapC.iGranularity / DisplayWidth * ConvertFactor;
					NumericUpDownThirdHorizontalOverlapPercentage.Value = (decimal)pDeskDisplaySettings.EdgeOverlapC.iOverlap / ConvertFactor;

					NumericUpDownThirdHorizontalOverlapPixel.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapC.iMaxOverlap / 10000 * DisplayWidth;
					NumericUpDownThirdHorizontalOverlapPixel.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapC.iMaxOverlap / 10000 * DisplayWidth);
					NumericUpDownThirdHorizontalOverlapPixel.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapC.iGranularity;
				}

				// Fill first vertical edge overlap by the current setting.
				if (PanelFirstVerticalOverlap.Visible)
				{
					NumericUpDownFirstVerticalOverlapPercentage.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapM.iMaxOverlap / ConvertFactor;
					NumericUpDownFirstVerticalOverlapPercentage.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapM.iMaxOverlap / ConvertFactor);
					// The vertical overlap uses DisplayHeight for its step and pixel range, unlike
					// the three horizontal ones.
					NumericUpDownFirstVerticalOverlapPercentage.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapM.iGranularity / DisplayHeight * ConvertFactor;
					NumericUpDownFirstVerticalOverlapPercentage.Value = (decimal)pDeskDisplaySettings.EdgeOverlapM.iOverlap / ConvertFactor;

					NumericUpDownFirstVerticalOverlapPixel.Maximum = (decimal)pDeskDisplaySettings.EdgeOverlapM.iMaxOverlap / 10000 * DisplayHeight;
					NumericUpDownFirstVerticalOverlapPixel.Minimum = -((decimal)pDeskDisplaySettings.EdgeOverlapM.iMaxOverlap / 10000 * DisplayHeight);
					NumericUpDownFirstVerticalOverlapPixel.Increment = (decimal)pDeskDisplaySettings.EdgeOverlapM.iGranularity;
				}
			}
			catch (DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}
			
			//
			// Always reset internal update flag.
			//
			mInternalUpdate = false;
		}

		/// <summary>
		/// Update Apply ImageLink.
		/// </summary>
		private void UpdateApplyButton()
		{
			// Apply is enabled while any of the nine tracked values differs from the snapshot.
			// Values are compared exactly, so returning every control to its snapshot value
			// disables Apply again.
			ImageLinkApply.Enabled = mCheckBoxEnableEdgeOverlapChecked != CheckBoxEnableOverlap.Checked ||
									 mNumericUpDownFirstHorizontalOverlapPercentageValue != NumericUpDownFirstHorizontalOverlapPercentage.Value ||
									 mNumericUpDownSecondHorizontalOverlapPercentageValue != NumericUpDownSecondHorizontalOverlapPercentage.Value ||
									 mNumericUpDownThirdHorizontalOverlapPercentageValue != NumericUpDownThirdHorizontalOverlapPercentage.Value ||
									 mNumericUpDownFirstVerticalOverlapPercentageValue != NumericUpDownFirstVerticalOverlapPercentage.Value ||
									 mNumericUpDownFirstHorizontalOverlapPixelValue != NumericUpDownFirstHorizontalOverlapPixel.Value ||
									 mNumericUpDownSecondHorizontalOverlapPixelValue != NumericUpDownSecondHorizontalOverlapPixel.Value ||
									 mNumericUpDownThirdHorizontalOverlapPixelValue != NumericUpDownThirdHorizontalOverlapPixel.Value ||
									 mNumericUpDownFirstVerticalOverlapPixelValue != NumericUpDownFirstVerticalOverlapPixel.Value;
		}

		/// <summary>
		/// Save the last applied setting.
		/// </summary>
		private void UpdateLastAppliedSettings()
		{
			// Always save the last applied settings in order to track changes.
			mCheckBoxEnableEdgeOverlapChecked = CheckBoxEnableOverlap.Checked;
			// Copies the current control values as the baseline for change tracking. It must run
			// after the controls are filled; otherwise Apply would compare against the designer
			// defaults.
			mNumericUpDownFirstHorizontalOverlapPercentageValue = NumericUpDownFirstHorizontalOverlapPercentage.Value;
			mNumericUpDownSecondHorizontalOverlapPercentageValue = NumericUpDownSecondHorizontalOverlapPercentage.Value;
			mNumericUpDownThirdHorizontalOverlapPercentageValue = NumericUpDownThirdHorizontalOverlapPercentage.Value;
			mNumericUpDownFirstVerticalOverlapPercentageValue = NumericUpDownFirstVerticalOverlapPercentage.Value;
			
			mNumericUpDownFirstHorizontalOverlapPixelValue = NumericUpDownFirstHorizontalOverlapPixel.Value;
			mNumericUpDownSecondHorizontalOverlapPixelValue = NumericUpDownSecondHorizontalOverlapPixel.Value;
			mNumericUpDownThirdHorizontalOverlapPixelValue = NumericUpDownThirdHorizontalOverlapPixel.Value;
			mNumericUpDownFirstVerticalOverlapPixelValue = NumericUpDownFirstVerticalOverlapPixel.Value;
		}

		/// <summary>
		/// Update the edge adjustment aids according to the controls and the last focused control.
		/// </summary>
		private void UpdateAdjustEdgeAidsToDisplay()
		{
			// Builds the flags sent to the patterns form: screen identifiers always, plus either
			// vertical-edge diagonals with horizontal rulers for the horizontal overlaps, or
			// horizontal-edge diagonals with vertical rulers for the vertical one. With no control
			// focused yet, the horizontal overlaps win whenever any of their controls is visible.
			// If no overlap control is visible, only the identifiers are shown.
			EdgeAdjustmentAids edgeAdjustmentAidsToDisplay = EdgeAdjustmentAids.None; 

			// Always output the screen identifiers.
			edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.OutputIdentifiers;

			// Display some extra pattern to help user adjusting edge overlap settings.
			if (mEdgeControlFocucedLast == null)
			{
				// Display patterns depending on visible controls.
				if (NumericUpDownFirstHorizontalOverlapPercentage.Visible || NumericUpDownFirstHorizontalOverlapPixel.Visible ||
					NumericUpDownSecondHorizontalOverlapPercentage.Visible || NumericUpDownSecondHorizontalOverlapPixel.Visible  ||
					NumericUpDownThirdHorizontalOverlapPercentage.Visible || NumericUpDownThirdHorizontalOverlapPixel.Visible)
				{
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges;
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.HorizontalRulers;
				}
				else if (NumericUpDownFirstVerticalOverlapPercentage.Visible || NumericUpDownFirstVerticalOverlapPixel.Visible)
				{
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges;
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.VerticalRulers;
				}
			}
			else 
			{
				// Display patterns depending on control being focuced last.
				if (mEdgeControlFocucedLast == NumericUpDownFirstHorizontalOverlapPercentage || mEdgeControlFocucedLast == NumericUpDownFirstHorizontalOverlapPixel ||
					mEdgeControlFocucedLast == NumericUpDownSecondHorizontalOverlapPercentage || mEdgeControlFocucedLast == NumericUpDownSecondHorizontalOverlapPixel ||
					mEdgeControlFocucedLast == NumericUpDownThirdHorizontalOverlapPercentage || mEdgeControlFocucedLast == NumericUpDownThirdHorizontalOverlapPixel)
				{
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges;
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.HorizontalRulers;
				}
				else if (mEdgeControlFocucedLast == NumericUpDownFirstVerticalOverlapPercentage || mEdgeControlFocucedLast == NumericUpDownFirstVerticalOverlapPixel)
				{
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges;
					edgeAdjustmentAidsToDisplay |= EdgeAdjustmentAids.VerticalRulers;
				}
			}	
			
			// Finally, apply the edge patterns.
			mFormAdjustEdgePatterns.SetEdgeAdjustmentAids(edgeAdjustmentAidsToDisplay);
		}

		/// <summary>
		/// Return the valid pixel value from the specified pixel value and the specified pixel granularity.
		/// </summary>
		/// <param name="valueToValidate">Pixel value to validate.</param>
		/// <param name="granularity">Pixel granularity.</param>
		private decimal GetValidPixelValue(decimal valueToValidate, decimal granularity)
		{
			// Round the value to the nearest multiple of the granularity.
			return Math.Round(valueToValidate / granularity) * granularity;
		}

		/// <summary>
		/// Update all controls according to user settings changes percentage related.
		/// </summary>
		private void UpdateControlsFromPercentageChanges()
		{		
			// The percentage-to-pixel path, run when a percentage control changes or loses focus.
			// Each visible pixel value is recomputed from its percentage and snapped to the
			// granularity. The percentages are then recomputed from the snapped pixels, so both
			// controls show a value the hardware can hold.
			mInternalUpdate = true;

			try
			{
				// Get the display settings from the display.
				IPowerDeskCompatibleDisplaySettings pDeskDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);	

				// Cache the display resolution.
				decimal DisplayWidth = pDeskDisplaySettings.EdgeOverlapReferenceMode.iDisplayWidth;
				decimal DisplayHeight = pDeskDisplaySettings.EdgeOverlapReferenceMode.iDisplayHeight;
				
				// Update the pixel overlap numeric up/down by the percentage value of the same component and validate it.
				if (PanelFirstHorizontalOverlap.Visible)
				{
					// Converts percent to pixels, then snaps: 0.5 % of 1920 is 9.6 pixels. With a
					// granularity of 4, GetValidPixelValue computes Math.Round(9.6 / 4) * 4 = 2 *
					// 4 = 8. A zero granularity throws DivideByZeroException, which the catch
					// blocks below log and report.
					NumericUpDownFirstHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownFirstHorizontalOverlapPercentage.Value * DisplayWidth / ConvertFactor,
																						(decimal)pDeskDisplaySettings.EdgeOverlapA.iGranularity);
				}

				// Update the pixel overlap numeric up/down by the percentage value of the same component and validate it.
				if (PanelSecondHorizontalOverlap.Visible)
				{
					NumericUpDownSecondHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownSecondHorizontalOverlapPercentage.Value * DisplayWidth / ConvertFactor,
																						 (decimal)pDeskDisplaySettings.EdgeOverlapB.iGranularity);
				}

				// Update the pixel overlap numeric up/down by the percentage value of the same component and validate it.
				if (PanelThirdHorizontalOverlap.Visible)
				{
					NumericUpDownThirdHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownThirdHorizontalOverlapPercentage.Value * DisplayWidth / ConvertFactor,
																						(decimal)pDeskDisplaySettings.EdgeOverlapC.iGranularity);
				}			


				// Update the pixel overlap numeric up/down by the percentage value of the same component and validate it.
				if (PanelFirstVerticalOverlap.Visible)
				{
					NumericUpDownFirstVerticalOverlapPixel.Value = GetValidPixelValue(NumericUpDownFirstVerticalOverlapPercentage.Value * DisplayHeight / ConvertFactor,
																					  (decimal)pDeskDisplaySettings.EdgeOverlapM.iGranularity);
				}

				// Update other remainings controls.
				UpdatePercentageControls();
			}
			catch (DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}
			
			//
			// Always reset internal update flag.
			//
			mInternalUpdate = false;
		}

		/// <summary>
		/// Update all controls according to user settings changes pixel related.
		/// </summary>
		private void UpdateControlsFromPixelChanges()
		{		
			// The pixel path, run when a pixel control changes or loses focus. The pixel value is
			// snapped in place, and the percentages then follow from it. Handling Leave as well
			// snaps the value once more when focus moves away.
			mInternalUpdate = true;

			try
			{
				// Get the display settings from the display.
				IPowerDeskCompatibleDisplaySettings pDeskDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);	
				
				// Resize all pixel up/downs control values to match granularity constraint.
				if (PanelFirstHorizontalOverlap.Visible)
				{
					// Snapping uses Math.Round on decimal, which rounds halves to even. With
					// granularity 4, a value of 10 gives 10 / 4 = 2.5, which rounds to 2, so 8; a
					// value of 14 gives 3.5, which rounds to 4, so 16.
					NumericUpDownFirstHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownFirstHorizontalOverlapPixel.Value,
																						(decimal)pDeskDisplaySettings.EdgeOverlapA.iGranularity);
				}

				if (PanelSecondHorizontalOverlap.Visible)
				{
					NumericUpDownSecondHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownSecondHorizontalOverlapPixel.Value,
																						 (decimal)pDeskDisplaySettings.EdgeOverlapB.iGranularity);
				}

				if (PanelThirdHorizontalOverlap.Visible)
				{
					NumericUpDownThirdHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownThirdHorizontalOverlapPixel.Value,
																						(decimal)pDeskDisplaySettings.EdgeOverlapC.iGranularity);
				}			

				if (PanelFirstVerticalOverlap.Visible)
				{
					NumericUpDownFirstVerticalOverlapPixel.Value = GetValidPixelValue(NumericUpDownFirstVerticalOverlapPixel.Value,
																					  (decimal)pDeskDisplaySettings.EdgeOverlapM.iGranularity);
				}

				// Update other remainings controls.
				UpdatePercentageControls();
			}
			catch (DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}
			
			//
			// Always reset internal update flag.
			//
			mInternalUpdate = false;
		}

		/// <summary>
		/// Update all percentage controls according to the display resolution.
		/// </summary>
		private void UpdatePercentageControls()
		{		
			// Recomputes each visible percentage from its pixel value, the inverse of the scaling
			// in UpdateAllControls. It is called at the end of both sync paths and clears
			// mInternalUpdate on exit, before its caller does.
			mInternalUpdate = true;

			try
			{
				// Get the display settings from the display.
				IPowerDeskCompatibleDisplaySettings pDeskDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);

				// Cache the display resolution.
				decimal DisplayWidth = pDeskDisplaySettings.EdgeOverlapReferenceMode.iDisplayWidth;
				decimal DisplayHeight = pDeskDisplaySettings.EdgeOverlapReferenceMode.iDisplayHeight;

				// Update the percentage overlap numeric up/down by the pixel value of the same component.
				if (PanelFirstHorizontalOverlap.Visible)
				{
					// Example: 8 pixels on a width of 1920 gives 8 / 1920 * 100 = 0.41666..., kept
					// at full precision in Value although the control shows 0.417. A result
					// outside the control's Minimum and Maximum makes the Value setter throw
					// ArgumentOutOfRangeException, which lands in the general catch below.
					NumericUpDownFirstHorizontalOverlapPercentage.Value = NumericUpDownFirstHorizontalOverlapPixel.Value / DisplayWidth * ConvertFactor;
				}

				// Update the percentage overlap numeric up/down by the pixel value of the same component.
				if (PanelSecondHorizontalOverlap.Visible)
				{
					NumericUpDownSecondHorizontalOverlapPercentage.Value = NumericUpDownSecondHorizontalOverlapPixel.Value / DisplayWidth * ConvertFactor;
				}

				// Update the percentage overlap numeric up/down by the pixel value of the same component.
				if (PanelThirdHorizontalOverlap.Visible)
				{
					NumericUpDownThirdHorizontalOverlapPercentage.Value = NumericUpDownThirdHorizontalOverlapPixel.Value / DisplayWidth * ConvertFactor;
				}			


				// Update the percentage overlap numeric up/down by the pixel value of the same component.
				if (PanelFirstVerticalOverlap.Visible)
				{
					NumericUpDownFirstVerticalOverlapPercentage.Value = NumericUpDownFirstVerticalOverlapPixel.Value / DisplayHeight * ConvertFactor;
				}
			}
			catch (DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}
			
			//
			// Always reset internal update flag.
			//
			mInternalUpdate = false;
		}

		/// <summary>
		/// Apply current settings.
		/// </summary>
		private void ApplySettings()
		{
			// Writes back only settings whose control is visible and differs from the snapshot, so
			// untouched settings go out as they were read. The pixel controls are never written;
			// only the percentage is converted to driver units. The snapshot is not updated here.
			try
			{
				// Get the display settings from the display.
				IPowerDeskCompatibleDisplaySettings pDeskDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);

				// Apply different edge overlap settings.
				if (CheckBoxEnableOverlap.Visible && mCheckBoxEnableEdgeOverlapChecked != CheckBoxEnableOverlap.Checked)
				{
					pDeskDisplaySettings.UseEdgeOverlapAdjustments = CheckBoxEnableOverlap.Checked;
				}

				// Apply different edge overlap settings.
				if (NumericUpDownFirstHorizontalOverlapPercentage.Visible && mNumericUpDownFirstHorizontalOverlapPercentageValue != NumericUpDownFirstHorizontalOverlapPercentage.Value)
				{
					// The overlap is read whole, only iOverlap is replaced, and it is assigned
					// back, so iMaxOverlap and iGranularity go out as they were read.
					EdgeOverlap edgeOverlap = pDeskDisplaySettings.EdgeOverlapA;
					// Converts percent back to hundredths of a percent: 0.41666 % times 100 is
					// 41.666, and Convert.ToInt32 rounds to the nearest integer, with halves to
					// even, giving 42.
					edgeOverlap.iOverlap = Convert.ToInt32(NumericUpDownFirstHorizontalOverlapPercentage.Value * ConvertFactor);
					pDeskDisplaySettings.EdgeOverlapA = edgeOverlap;
				}

				// Apply different edge overlap settings.
				if (NumericUpDownSecondHorizontalOverlapPercentage.Visible && mNumericUpDownSecondHorizontalOverlapPercentageValue != NumericUpDownSecondHorizontalOverlapPercentage.Value)
				{
					EdgeOverlap edgeOverlap = pDeskDisplaySettings.EdgeOverlapB;
					edgeOverlap.iOverlap = Convert.ToInt32(NumericUpDownSecondHorizontalOverlapPercentage.Value * ConvertFactor);
					pDeskDisplaySettings.EdgeOverlapB = edgeOverlap;
				}

				// Apply different edge overlap settings.
				if (NumericUpDownThirdHorizontalOverlapPercentage.Visible && mNumericUpDownThirdHorizontalOverlapPercentageValue != NumericUpDownThirdHorizontalOverlapPercentage.Value)
				{
					EdgeOverlap edgeOverlap = pDeskDisplaySettings.EdgeOverlapC;
					edgeOverlap.iOverlap = Convert.ToInt32(NumericUpDownThirdHorizontalOverlapPercentage.Value * ConvertFactor);
					pDeskDisplaySettings.EdgeOverlapC = edgeOverlap;
				}

				// Apply different edge overlap settings.
				if (NumericUpDownFirstVerticalOverlapPercentage.Visible && mNumericUpDownFirstVerticalOverlapPercentageValue != NumericUpDownFirstVerticalOverlapPercentage.Value)
				{
					EdgeOverlap edgeOverlap = pDeskDisplaySettings.EdgeOverlapM;
					edgeOverlap.iOverlap = Convert.ToInt32(NumericUpDownFirstVerticalOverlapPercentage.Value * ConvertFactor);
					pDeskDisplaySettings.EdgeOverlapM = edgeOverlap;
				}

				// Apply new display settings.
				Applier.Apply(this, pDeskDisplaySettings);
			}
			catch (DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
				// Exit silently
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);	
				MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Stop);				
			}
		}

		#endregion

		#region Controls Events
		// CheckBox
		private void CheckBoxEnableOverlap_CheckedChanged(object sender, System.EventArgs e)
		{
			// Returns early when UpdateAllControls made the change, so loading or reloading does
			// not run the edit path. For a user click it refreshes Apply and enables or disables
			// the overlap panels; the aids are not refreshed by a check box change.
			if (mInternalUpdate)
			{
				return;
			}

			UpdateApplyButton();
			UpdateControlsVisibility();
		}

		// NumericUpDown(s)
		private void PercentageControls_SettingsChanged(object sender, System.EventArgs e)
		{	
			// The controls are synchronized first, so the aids and the Apply comparison see the
			// snapped values. This handler is wired to both ValueChanged and Leave of every
			// percentage control. The Value assignments made by the sync path can call it again
			// from inside itself; NumericUpDown raises ValueChanged only on an actual change, so
			// the chain stops once pixel and percentage agree.
			UpdateControlsFromPercentageChanges();
			UpdateAdjustEdgeAidsToDisplay();
			UpdateApplyButton();
			UpdateControlsVisibility();
		}
	
		// NumericUpDown(s)
		private void PixelControls_SettingsChanged(object sender, System.EventArgs e)
		{		
			// Follows the same sequence as the percentage handler, but starts from the pixel
			// values, which are snapped before the percentages are derived from them.
			UpdateControlsFromPixelChanges();
			UpdateAdjustEdgeAidsToDisplay();
			UpdateApplyButton();
			UpdateControlsVisibility();
		}
		
		// NumericUpDown(s)
		private void EdgeAdjustmentsControls_Enter(object sender, System.EventArgs e)
		{		
			// Records the control so UpdateAdjustEdgeAidsToDisplay can choose the patterns for its
			// direction. The aids change only at the next value change or Apply, because this
			// handler does not refresh them. The cast holds because the handler is attached only
			// to the eight NumericUpDown controls.
			mEdgeControlFocucedLast = (Control)sender;
		}
		
		// ImageLinks
		private void ImageLinkOK_Click(object sender, System.EventArgs e)
		{
			// Writes the changed settings and closes without refreshing the controls or the
			// snapshot. If ApplySettings catches an error, the form still closes.
			ApplySettings();
			Close();
		}
		
		// ImageLinks
		private void ImageLinkCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without writing anything. Values already written by an earlier Apply stay in
			// effect; only edits made since then are dropped.
			Close();
		}
		
		// ImageLinks
		private void ImageLinkApply_Click(object sender, System.EventArgs e)
		{			
			// After writing, the controls are reloaded from the driver instead of being kept as
			// typed, so the ranges and values reflect what FromDisplay now reports. The snapshot
			// must follow UpdateAllControls and precede UpdateApplyButton, which then disables
			// Apply. Panel visibility is not re-evaluated, because InitAllControls is not called
			// again.
			ApplySettings();

			// Apply may need to change a control visibility.
			// It will also need to start all over again and redefine the valid ranges of all 
			// settings.
			UpdateAllControls();
			// Shows/hides certain controls.
			UpdateControlsVisibility();

			UpdateLastAppliedSettings();
			UpdateAdjustEdgeAidsToDisplay();
			UpdateApplyButton();
		}
		#endregion
	}
}
