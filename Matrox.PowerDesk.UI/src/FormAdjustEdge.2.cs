/*
 * Runs a dialog that edits the edge-overlap settings of one display: three horizontal overlaps and
 * one vertical overlap, each shown both as a percentage and as a pixel count, plus a checkbox that
 * turns overlap adjustment on or off. On load it reads the driver's settings into the controls,
 * takes a snapshot of them, and tells the patterns form which visual aids to draw. Each edit of
 * either box recomputes its twin through the driver's granularity, refreshes the aids, and enables
 * Apply while any value differs from the snapshot. Apply and OK write only the changed percentages
 * back through Applier. Apply then reloads the controls and retakes the snapshot.
 */
namespace Matrox.PowerDesk.UI
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using Matrox.PowerDesk;
    using Matrox.PowerDesk.Devices;
    using SolleNix;
    using Matrox.PowerDesk.Escapes;

    /// <summary>
    /// Only the percentage boxes are written back by ApplySettings. The pixel boxes are kept in
    /// step with them and give a second way to enter the same value. Panels map as first horizontal
    /// to EdgeOverlapA, second to EdgeOverlapB, third to EdgeOverlapC and first vertical to
    /// EdgeOverlapM.
    /// </summary>
    public class FormAdjustEdge : System.Windows.Forms.Form
    {
        System.Windows.Forms.Panel PanelTasks;
        SolleNix.ImageLink ImageLinkOK;
        SolleNix.ImageLink ImageLinkCancel;
        SolleNix.ImageLink ImageLinkApply;
        System.Windows.Forms.Panel PanelEnableOverlap;
        System.Windows.Forms.CheckBox CheckBoxEnableOverlap;
        System.Windows.Forms.Label LabelEdgeOverlap;
        System.Windows.Forms.Panel PanelFirstHorizontalOverlap;
        System.Windows.Forms.Label LabelFirstHorizontalOverlapPixel;
        System.Windows.Forms.NumericUpDown NumericUpDownFirstHorizontalOverlapPixel;
        System.Windows.Forms.Label LabelFirstHorizontalOverlapPercentage;
        System.Windows.Forms.Label LabelFirstHorizontalOverlap;
        System.Windows.Forms.NumericUpDown NumericUpDownFirstHorizontalOverlapPercentage;
        System.Windows.Forms.Panel PanelSecondHorizontalOverlap;
        System.Windows.Forms.Label LabelSecondHorizontalOverlapPixel;
        System.Windows.Forms.NumericUpDown NumericUpDownSecondHorizontalOverlapPixel;
        System.Windows.Forms.Label LabelSecondHorizontalOverlapPercentage;
        System.Windows.Forms.Label LabelSecondHorizontalOverlap;
        System.Windows.Forms.NumericUpDown NumericUpDownSecondHorizontalOverlapPercentage;
        System.Windows.Forms.Panel PanelThirdHorizontalOverlap;
        System.Windows.Forms.Label LabelThirdHorizontalOverlapPixel;
        System.Windows.Forms.NumericUpDown NumericUpDownThirdHorizontalOverlapPixel;
        System.Windows.Forms.Label LabelThirdHorizontalOverlapPercentage;
        System.Windows.Forms.Label LabelThirdHorizontalOverlap;
        System.Windows.Forms.NumericUpDown NumericUpDownThirdHorizontalOverlapPercentage;
        System.Windows.Forms.Panel PanelFirstVerticalOverlap;
        System.Windows.Forms.Label LabelFirstVerticalOverlapPixel;
        System.Windows.Forms.NumericUpDown NumericUpDownFirstVerticalOverlapPixel;
        System.Windows.Forms.Label LabelFirstVerticalOverlapPercentage;
        System.Windows.Forms.Label LabelFirstVerticalOverlap;
        System.Windows.Forms.NumericUpDown NumericUpDownFirstVerticalOverlapPercentage;
        System.ComponentModel.Container components = null;

        /// <summary>
        /// Display whose settings are read on every update and written on apply. Its work area is
        /// also used to center the form.
        /// </summary>
        IPowerDeskCompatibleDisplay mPDeskDisplay;
        /// <summary>
        /// Companion form that draws the visual aids. It receives a new set of flags through
        /// SetEdgeAdjustmentAids after each load, edit or apply.
        /// </summary>
        FormAdjustEdgePatterns mFormAdjustEdgePatterns;
        /// <summary>
        /// Last numeric box that received focus, set by EdgeAdjustmentsControls_Enter. It is null
        /// until the user first enters a box and is never cleared afterwards. While set, it decides
        /// whether horizontal or vertical aids are drawn.
        /// </summary>
        Control mEdgeControlFocucedLast;
        /// <summary>
        /// Snapshot of the values last loaded or applied, taken by UpdateLastAppliedSettings.
        /// UpdateApplyButton compares the live controls against it, and ApplySettings writes only
        /// the fields that differ from it.
        /// </summary>
        bool mCheckBoxEnableEdgeOverlapChecked;
        decimal mNumericUpDownFirstHorizontalOverlapPercentageValue;
        decimal mNumericUpDownSecondHorizontalOverlapPercentageValue;
        decimal mNumericUpDownThirdHorizontalOverlapPercentageValue;
        decimal mNumericUpDownFirstVerticalOverlapPercentageValue;
        decimal mNumericUpDownFirstHorizontalOverlapPixelValue;
        decimal mNumericUpDownSecondHorizontalOverlapPixelValue;
        decimal mNumericUpDownThirdHorizontalOverlapPixelValue;
        decimal mNumericUpDownFirstVerticalOverlapPixelValue;
        /// <summary>
        /// Set while code fills controls, so that the checkbox handler skips its work. Only
        /// CheckBoxEnableOverlap_CheckedChanged reads it; the numeric handlers run regardless. Each
        /// Update method clears it on exit, even when it was called from inside another one.
        /// </summary>
        bool mInternalUpdate = false;
        /// <summary>
        /// Driver overlaps are in hundredths of a percent, so dividing by 100 gives the percentage
        /// shown: iOverlap 1250 shows as 12.5. The same factor turns a percentage into a share of
        /// the display size: 12.5 / 100 * 1920 = 240 pixels.
        /// </summary>
        static readonly decimal ConvertFactor = 100;

        /// <summary>
        /// Releases the designer components only when disposing from code, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Enter, ValueChanged and Leave events of every numeric
        /// box to the shared handlers. The numeric ranges and increments set here are overwritten
        /// in UpdateAllControls from the driver's limits.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdjustEdge));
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
            this.PanelEnableOverlap.Controls.Add(this.CheckBoxEnableOverlap);
            resources.ApplyResources(this.PanelEnableOverlap, "PanelEnableOverlap");
            this.PanelEnableOverlap.Name = "PanelEnableOverlap";
            this.PanelEnableOverlap.TabStop = true;
            // 
            // CheckBoxEnableOverlap
            // 
            this.CheckBoxEnableOverlap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            resources.ApplyResources(this.CheckBoxEnableOverlap, "CheckBoxEnableOverlap");
            this.CheckBoxEnableOverlap.Name = "CheckBoxEnableOverlap";
            this.CheckBoxEnableOverlap.UseVisualStyleBackColor = false;
            this.CheckBoxEnableOverlap.CheckedChanged += new System.EventHandler(this.CheckBoxEnableOverlap_CheckedChanged);
            // 
            // PanelTasks
            // 
            resources.ApplyResources(this.PanelTasks, "PanelTasks");
            this.PanelTasks.Controls.Add(this.PanelFirstVerticalOverlap);
            this.PanelTasks.Controls.Add(this.PanelThirdHorizontalOverlap);
            this.PanelTasks.Controls.Add(this.PanelSecondHorizontalOverlap);
            this.PanelTasks.Controls.Add(this.PanelFirstHorizontalOverlap);
            this.PanelTasks.Controls.Add(this.LabelEdgeOverlap);
            this.PanelTasks.Controls.Add(this.PanelEnableOverlap);
            this.PanelTasks.Name = "PanelTasks";
            this.PanelTasks.TabStop = true;
            // 
            // PanelFirstVerticalOverlap
            // 
            this.PanelFirstVerticalOverlap.Controls.Add(this.LabelFirstVerticalOverlapPixel);
            this.PanelFirstVerticalOverlap.Controls.Add(this.NumericUpDownFirstVerticalOverlapPixel);
            this.PanelFirstVerticalOverlap.Controls.Add(this.LabelFirstVerticalOverlapPercentage);
            this.PanelFirstVerticalOverlap.Controls.Add(this.LabelFirstVerticalOverlap);
            this.PanelFirstVerticalOverlap.Controls.Add(this.NumericUpDownFirstVerticalOverlapPercentage);
            resources.ApplyResources(this.PanelFirstVerticalOverlap, "PanelFirstVerticalOverlap");
            this.PanelFirstVerticalOverlap.Name = "PanelFirstVerticalOverlap";
            this.PanelFirstVerticalOverlap.TabStop = true;
            // 
            // LabelFirstVerticalOverlapPixel
            // 
            resources.ApplyResources(this.LabelFirstVerticalOverlapPixel, "LabelFirstVerticalOverlapPixel");
            this.LabelFirstVerticalOverlapPixel.Name = "LabelFirstVerticalOverlapPixel";
            // 
            // NumericUpDownFirstVerticalOverlapPixel
            // 
            resources.ApplyResources(this.NumericUpDownFirstVerticalOverlapPixel, "NumericUpDownFirstVerticalOverlapPixel");
            this.NumericUpDownFirstVerticalOverlapPixel.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.NumericUpDownFirstVerticalOverlapPixel.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147483648});
            this.NumericUpDownFirstVerticalOverlapPixel.Name = "NumericUpDownFirstVerticalOverlapPixel";
            this.NumericUpDownFirstVerticalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownFirstVerticalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
            this.NumericUpDownFirstVerticalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
            // 
            // LabelFirstVerticalOverlapPercentage
            // 
            resources.ApplyResources(this.LabelFirstVerticalOverlapPercentage, "LabelFirstVerticalOverlapPercentage");
            this.LabelFirstVerticalOverlapPercentage.Name = "LabelFirstVerticalOverlapPercentage";
            // 
            // LabelFirstVerticalOverlap
            // 
            resources.ApplyResources(this.LabelFirstVerticalOverlap, "LabelFirstVerticalOverlap");
            this.LabelFirstVerticalOverlap.Name = "LabelFirstVerticalOverlap";
            // 
            // NumericUpDownFirstVerticalOverlapPercentage
            // 
            this.NumericUpDownFirstVerticalOverlapPercentage.DecimalPlaces = 3;
            resources.ApplyResources(this.NumericUpDownFirstVerticalOverlapPercentage, "NumericUpDownFirstVerticalOverlapPercentage");
            this.NumericUpDownFirstVerticalOverlapPercentage.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.NumericUpDownFirstVerticalOverlapPercentage.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.NumericUpDownFirstVerticalOverlapPercentage.Name = "NumericUpDownFirstVerticalOverlapPercentage";
            this.NumericUpDownFirstVerticalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownFirstVerticalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
            this.NumericUpDownFirstVerticalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
            // 
            // PanelThirdHorizontalOverlap
            // 
            this.PanelThirdHorizontalOverlap.Controls.Add(this.LabelThirdHorizontalOverlapPixel);
            this.PanelThirdHorizontalOverlap.Controls.Add(this.NumericUpDownThirdHorizontalOverlapPixel);
            this.PanelThirdHorizontalOverlap.Controls.Add(this.LabelThirdHorizontalOverlapPercentage);
            this.PanelThirdHorizontalOverlap.Controls.Add(this.LabelThirdHorizontalOverlap);
            this.PanelThirdHorizontalOverlap.Controls.Add(this.NumericUpDownThirdHorizontalOverlapPercentage);
            resources.ApplyResources(this.PanelThirdHorizontalOverlap, "PanelThirdHorizontalOverlap");
            this.PanelThirdHorizontalOverlap.Name = "PanelThirdHorizontalOverlap";
            this.PanelThirdHorizontalOverlap.TabStop = true;
            // 
            // LabelThirdHorizontalOverlapPixel
            // 
            resources.ApplyResources(this.LabelThirdHorizontalOverlapPixel, "LabelThirdHorizontalOverlapPixel");
            this.LabelThirdHorizontalOverlapPixel.Name = "LabelThirdHorizontalOverlapPixel";
            // 
            // NumericUpDownThirdHorizontalOverlapPixel
            // 
            resources.ApplyResources(this.NumericUpDownThirdHorizontalOverlapPixel, "NumericUpDownThirdHorizontalOverlapPixel");
            this.NumericUpDownThirdHorizontalOverlapPixel.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.NumericUpDownThirdHorizontalOverlapPixel.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147483648});
            this.NumericUpDownThirdHorizontalOverlapPixel.Name = "NumericUpDownThirdHorizontalOverlapPixel";
            this.NumericUpDownThirdHorizontalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownThirdHorizontalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
            this.NumericUpDownThirdHorizontalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
            // 
            // LabelThirdHorizontalOverlapPercentage
            // 
            resources.ApplyResources(this.LabelThirdHorizontalOverlapPercentage, "LabelThirdHorizontalOverlapPercentage");
            this.LabelThirdHorizontalOverlapPercentage.Name = "LabelThirdHorizontalOverlapPercentage";
            // 
            // LabelThirdHorizontalOverlap
            // 
            resources.ApplyResources(this.LabelThirdHorizontalOverlap, "LabelThirdHorizontalOverlap");
            this.LabelThirdHorizontalOverlap.Name = "LabelThirdHorizontalOverlap";
            // 
            // NumericUpDownThirdHorizontalOverlapPercentage
            // 
            this.NumericUpDownThirdHorizontalOverlapPercentage.DecimalPlaces = 3;
            resources.ApplyResources(this.NumericUpDownThirdHorizontalOverlapPercentage, "NumericUpDownThirdHorizontalOverlapPercentage");
            this.NumericUpDownThirdHorizontalOverlapPercentage.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.NumericUpDownThirdHorizontalOverlapPercentage.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.NumericUpDownThirdHorizontalOverlapPercentage.Name = "NumericUpDownThirdHorizontalOverlapPercentage";
            this.NumericUpDownThirdHorizontalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownThirdHorizontalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
            this.NumericUpDownThirdHorizontalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
            // 
            // PanelSecondHorizontalOverlap
            // 
            this.PanelSecondHorizontalOverlap.Controls.Add(this.LabelSecondHorizontalOverlapPixel);
            this.PanelSecondHorizontalOverlap.Controls.Add(this.NumericUpDownSecondHorizontalOverlapPixel);
            this.PanelSecondHorizontalOverlap.Controls.Add(this.LabelSecondHorizontalOverlapPercentage);
            this.PanelSecondHorizontalOverlap.Controls.Add(this.LabelSecondHorizontalOverlap);
            this.PanelSecondHorizontalOverlap.Controls.Add(this.NumericUpDownSecondHorizontalOverlapPercentage);
            resources.ApplyResources(this.PanelSecondHorizontalOverlap, "PanelSecondHorizontalOverlap");
            this.PanelSecondHorizontalOverlap.Name = "PanelSecondHorizontalOverlap";
            this.PanelSecondHorizontalOverlap.TabStop = true;
            // 
            // LabelSecondHorizontalOverlapPixel
            // 
            resources.ApplyResources(this.LabelSecondHorizontalOverlapPixel, "LabelSecondHorizontalOverlapPixel");
            this.LabelSecondHorizontalOverlapPixel.Name = "LabelSecondHorizontalOverlapPixel";
            // 
            // NumericUpDownSecondHorizontalOverlapPixel
            // 
            resources.ApplyResources(this.NumericUpDownSecondHorizontalOverlapPixel, "NumericUpDownSecondHorizontalOverlapPixel");
            this.NumericUpDownSecondHorizontalOverlapPixel.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.NumericUpDownSecondHorizontalOverlapPixel.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147483648});
            this.NumericUpDownSecondHorizontalOverlapPixel.Name = "NumericUpDownSecondHorizontalOverlapPixel";
            this.NumericUpDownSecondHorizontalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownSecondHorizontalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
            this.NumericUpDownSecondHorizontalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
            // 
            // LabelSecondHorizontalOverlapPercentage
            // 
            resources.ApplyResources(this.LabelSecondHorizontalOverlapPercentage, "LabelSecondHorizontalOverlapPercentage");
            this.LabelSecondHorizontalOverlapPercentage.Name = "LabelSecondHorizontalOverlapPercentage";
            // 
            // LabelSecondHorizontalOverlap
            // 
            resources.ApplyResources(this.LabelSecondHorizontalOverlap, "LabelSecondHorizontalOverlap");
            this.LabelSecondHorizontalOverlap.Name = "LabelSecondHorizontalOverlap";
            // 
            // NumericUpDownSecondHorizontalOverlapPercentage
            // 
            this.NumericUpDownSecondHorizontalOverlapPercentage.DecimalPlaces = 3;
            resources.ApplyResources(this.NumericUpDownSecondHorizontalOverlapPercentage, "NumericUpDownSecondHorizontalOverlapPercentage");
            this.NumericUpDownSecondHorizontalOverlapPercentage.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.NumericUpDownSecondHorizontalOverlapPercentage.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.NumericUpDownSecondHorizontalOverlapPercentage.Name = "NumericUpDownSecondHorizontalOverlapPercentage";
            this.NumericUpDownSecondHorizontalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownSecondHorizontalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
            this.NumericUpDownSecondHorizontalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
            // 
            // PanelFirstHorizontalOverlap
            // 
            this.PanelFirstHorizontalOverlap.Controls.Add(this.LabelFirstHorizontalOverlapPixel);
            this.PanelFirstHorizontalOverlap.Controls.Add(this.NumericUpDownFirstHorizontalOverlapPixel);
            this.PanelFirstHorizontalOverlap.Controls.Add(this.LabelFirstHorizontalOverlapPercentage);
            this.PanelFirstHorizontalOverlap.Controls.Add(this.LabelFirstHorizontalOverlap);
            this.PanelFirstHorizontalOverlap.Controls.Add(this.NumericUpDownFirstHorizontalOverlapPercentage);
            resources.ApplyResources(this.PanelFirstHorizontalOverlap, "PanelFirstHorizontalOverlap");
            this.PanelFirstHorizontalOverlap.Name = "PanelFirstHorizontalOverlap";
            this.PanelFirstHorizontalOverlap.TabStop = true;
            // 
            // LabelFirstHorizontalOverlapPixel
            // 
            resources.ApplyResources(this.LabelFirstHorizontalOverlapPixel, "LabelFirstHorizontalOverlapPixel");
            this.LabelFirstHorizontalOverlapPixel.Name = "LabelFirstHorizontalOverlapPixel";
            // 
            // NumericUpDownFirstHorizontalOverlapPixel
            // 
            resources.ApplyResources(this.NumericUpDownFirstHorizontalOverlapPixel, "NumericUpDownFirstHorizontalOverlapPixel");
            this.NumericUpDownFirstHorizontalOverlapPixel.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.NumericUpDownFirstHorizontalOverlapPixel.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147483648});
            this.NumericUpDownFirstHorizontalOverlapPixel.Name = "NumericUpDownFirstHorizontalOverlapPixel";
            this.NumericUpDownFirstHorizontalOverlapPixel.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownFirstHorizontalOverlapPixel.ValueChanged += new System.EventHandler(this.PixelControls_SettingsChanged);
            this.NumericUpDownFirstHorizontalOverlapPixel.Leave += new System.EventHandler(this.PixelControls_SettingsChanged);
            // 
            // LabelFirstHorizontalOverlapPercentage
            // 
            resources.ApplyResources(this.LabelFirstHorizontalOverlapPercentage, "LabelFirstHorizontalOverlapPercentage");
            this.LabelFirstHorizontalOverlapPercentage.Name = "LabelFirstHorizontalOverlapPercentage";
            // 
            // LabelFirstHorizontalOverlap
            // 
            resources.ApplyResources(this.LabelFirstHorizontalOverlap, "LabelFirstHorizontalOverlap");
            this.LabelFirstHorizontalOverlap.Name = "LabelFirstHorizontalOverlap";
            // 
            // NumericUpDownFirstHorizontalOverlapPercentage
            // 
            this.NumericUpDownFirstHorizontalOverlapPercentage.DecimalPlaces = 3;
            resources.ApplyResources(this.NumericUpDownFirstHorizontalOverlapPercentage, "NumericUpDownFirstHorizontalOverlapPercentage");
            this.NumericUpDownFirstHorizontalOverlapPercentage.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.NumericUpDownFirstHorizontalOverlapPercentage.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.NumericUpDownFirstHorizontalOverlapPercentage.Name = "NumericUpDownFirstHorizontalOverlapPercentage";
            this.NumericUpDownFirstHorizontalOverlapPercentage.Enter += new System.EventHandler(this.EdgeAdjustmentsControls_Enter);
            this.NumericUpDownFirstHorizontalOverlapPercentage.ValueChanged += new System.EventHandler(this.PercentageControls_SettingsChanged);
            this.NumericUpDownFirstHorizontalOverlapPercentage.Leave += new System.EventHandler(this.PercentageControls_SettingsChanged);
            // 
            // LabelEdgeOverlap
            // 
            resources.ApplyResources(this.LabelEdgeOverlap, "LabelEdgeOverlap");
            this.LabelEdgeOverlap.Name = "LabelEdgeOverlap";
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.HoveringImage")));
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.Image")));
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkApply
            // 
            this.ImageLinkApply.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
            this.ImageLinkApply.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkApply.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkApply.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkApply.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkApply.Name = "ImageLinkApply";
            this.ImageLinkApply.TabStop = true;
            this.ImageLinkApply.Click += new System.EventHandler(this.ImageLinkApply_Click);
            // 
            // FormAdjustEdge
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.ImageLinkApply);
            this.Controls.Add(this.PanelTasks);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdjustEdge";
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

        /// <summary>
        /// Stores the display and the patterns form before InitializeComponent, because the Load
        /// handler and every update read them. User painting with double buffering lets the form
        /// repaint from an off-screen buffer.
        /// </summary>
        public FormAdjustEdge(IPowerDeskCompatibleDisplay pDeskDisplay, FormAdjustEdgePatterns formAdjustEdgePatterns)
        {
            mPDeskDisplay = pDeskDisplay;
            mFormAdjustEdgePatterns = formAdjustEdgePatterns;
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        void FormAdjustEdge_Load(object sender, EventArgs e)
        {
            int x;
            int y;

            // Centers the form in the display's work area. For example, X 1920, width 1920 and a
            // form 400 wide give x = 1920 + 760 = 2680. Integer division drops the half pixel when
            // the difference is odd.
            x = mPDeskDisplay.WorkArea.X + (mPDeskDisplay.WorkArea.Width - this.Size.Width) / 2;
            y = mPDeskDisplay.WorkArea.Y + (mPDeskDisplay.WorkArea.Height - this.Size.Height) / 2;
            this.Location = new System.Drawing.Point(x, y);

            // The order matters. InitAllControls decides panel visibility, which UpdateAllControls
            // uses to pick which fields to load. UpdateControlsVisibility then enables the panels
            // according to the loaded checkbox.
            InitAllControls();
            UpdateAllControls();
            UpdateControlsVisibility();

            // The snapshot is taken after loading, so every control equals it and
            // UpdateApplyButton starts with Apply disabled.
            UpdateLastAppliedSettings();
            UpdateAdjustEdgeAidsToDisplay();
            UpdateApplyButton();
        }

        /// <summary>
        /// Shows each panel only if the driver reports that setting as adjustable. Hidden panels
        /// are skipped by every later update and by ApplySettings. A DriverStateInvalidException is
        /// only logged; any other error is logged and shown in a message box, the same pattern
        /// every method below follows.
        /// </summary>
        void InitAllControls()
        {
            mInternalUpdate = true;
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);
                this.PanelEnableOverlap.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.UseEdgeOverlapAdjustments);
                this.PanelFirstVerticalOverlap.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapM);
                this.PanelThirdHorizontalOverlap.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapC);
                this.PanelSecondHorizontalOverlap.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapB);
                this.PanelFirstHorizontalOverlap.Visible = displaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.EdgeOverlapA);
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Enables the four overlap panels only while the checkbox is checked, so unchecking greys
        /// out the values without changing them. It runs on load, on apply, and after each checkbox
        /// or numeric edit.
        /// </summary>
        void UpdateControlsVisibility()
        {
            mInternalUpdate = true;
            try
            {
                this.PanelFirstHorizontalOverlap.Enabled = this.CheckBoxEnableOverlap.Checked;
                this.PanelSecondHorizontalOverlap.Enabled = this.CheckBoxEnableOverlap.Checked;
                this.PanelThirdHorizontalOverlap.Enabled = this.CheckBoxEnableOverlap.Checked;
                this.PanelFirstVerticalOverlap.Enabled = this.CheckBoxEnableOverlap.Checked;
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Loads the driver's current values and limits into every visible panel. Width and height
        /// come from EdgeOverlapReferenceMode, so pixel counts are relative to that mode rather
        /// than to the form's display size.
        /// </summary>
        void UpdateAllControls()
        {
            mInternalUpdate = true;
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);
                decimal displayWidth = displaySettings.EdgeOverlapReferenceMode.iDisplayWidth;
                decimal displayHeight = displaySettings.EdgeOverlapReferenceMode.iDisplayHeight;

                // Enable overlaps
                if (PanelEnableOverlap.Visible)
                {
                    // Setting Checked raises CheckedChanged, which mInternalUpdate suppresses
                    // here.
                    CheckBoxEnableOverlap.Checked = displaySettings.UseEdgeOverlapAdjustments;
                }

                // Horizontal overlaps
                if (PanelFirstHorizontalOverlap.Visible)
                {
                    // Range and increment are set before Value so that the new value lies inside
                    // the new range; NumericUpDown throws if Value falls outside Minimum to
                    // Maximum. With iMaxOverlap 5000, iGranularity 2 and width 1920, the
                    // percentage range is ±50 with a step of 2 / 1920 * 100 ≈ 0.104. The pixel
                    // range is ±0.5 * 1920 = ±960, in steps of 2.
                    NumericUpDownFirstHorizontalOverlapPercentage.Maximum = displaySettings.EdgeOverlapA.iMaxOverlap / ConvertFactor;
                    NumericUpDownFirstHorizontalOverlapPercentage.Minimum = -displaySettings.EdgeOverlapA.iMaxOverlap / ConvertFactor;
                    NumericUpDownFirstHorizontalOverlapPercentage.Increment = displaySettings.EdgeOverlapA.iGranularity / displayWidth * ConvertFactor;
                    // Changing the percentage raises ValueChanged, whose handler ignores
                    // mInternalUpdate and recomputes the pixel box from it; the pixel Value is
                    // never set directly here. If the value is unchanged, no event is raised and
                    // the pixel box keeps its current value.
                    NumericUpDownFirstHorizontalOverlapPercentage.Value = displaySettings.EdgeOverlapA.iOverlap / ConvertFactor;
                    NumericUpDownFirstHorizontalOverlapPixel.Maximum = displaySettings.EdgeOverlapA.iMaxOverlap / ConvertFactor / ConvertFactor * displayWidth;
                    NumericUpDownFirstHorizontalOverlapPixel.Minimum = -displaySettings.EdgeOverlapA.iMaxOverlap / ConvertFactor / ConvertFactor * displayWidth;
                    NumericUpDownFirstHorizontalOverlapPixel.Increment = displaySettings.EdgeOverlapA.iGranularity;
                }

                if (PanelSecondHorizontalOverlap.Visible)
                {
                    NumericUpDownSecondHorizontalOverlapPercentage.Maximum = displaySettings.EdgeOverlapB.iMaxOverlap / ConvertFactor;
                    NumericUpDownSecondHorizontalOverlapPercentage.Minimum = -displaySettings.EdgeOverlapB.iMaxOverlap / ConvertFactor;
                    NumericUpDownSecondHorizontalOverlapPercentage.Increment = displaySettings.EdgeOverlapB.iGranularity / displayWidth * ConvertFactor;
                    NumericUpDownSecondHorizontalOverlapPercentage.Value = displaySettings.EdgeOverlapB.iOverlap / ConvertFactor;
                    NumericUpDownSecondHorizontalOverlapPixel.Maximum = displaySettings.EdgeOverlapB.iMaxOverlap / ConvertFactor / ConvertFactor * displayWidth;
                    NumericUpDownSecondHorizontalOverlapPixel.Minimum = -displaySettings.EdgeOverlapB.iMaxOverlap / ConvertFactor / ConvertFactor * displayWidth;
                    NumericUpDownSecondHorizontalOverlapPixel.Increment = displaySettings.EdgeOverlapB.iGranularity;
                }

                if (PanelThirdHorizontalOverlap.Visible)
                {
                    NumericUpDownThirdHorizontalOverlapPercentage.Maximum = displaySettings.EdgeOverlapC.iMaxOverlap / ConvertFactor;
                    NumericUpDownThirdHorizontalOverlapPercentage.Minimum = -displaySettings.EdgeOverlapC.iMaxOverlap / ConvertFactor;
                    NumericUpDownThirdHorizontalOverlapPercentage.Increment = displaySettings.EdgeOverlapC.iGranularity / displayWidth * ConvertFactor;
                    NumericUpDownThirdHorizontalOverlapPercentage.Value = displaySettings.EdgeOverlapC.iOverlap / ConvertFactor;
                    NumericUpDownThirdHorizontalOverlapPixel.Maximum = displaySettings.EdgeOverlapC.iMaxOverlap / ConvertFactor / ConvertFactor * displayWidth;
                    NumericUpDownThirdHorizontalOverlapPixel.Minimum = -displaySettings.EdgeOverlapC.iMaxOverlap / ConvertFactor / ConvertFactor * displayWidth;
                    NumericUpDownThirdHorizontalOverlapPixel.Increment = displaySettings.EdgeOverlapC.iGranularity;
                }

                // Vertical overlaps
                if (PanelFirstVerticalOverlap.Visible)
                {
                    // The vertical overlap scales by displayHeight instead of displayWidth, for
                    // both its percentage step and its pixel range.
                    NumericUpDownFirstVerticalOverlapPercentage.Maximum = displaySettings.EdgeOverlapM.iMaxOverlap / ConvertFactor;
                    NumericUpDownFirstVerticalOverlapPercentage.Minimum = -displaySettings.EdgeOverlapM.iMaxOverlap / ConvertFactor;
                    NumericUpDownFirstVerticalOverlapPercentage.Increment = displaySettings.EdgeOverlapM.iGranularity / displayHeight * ConvertFactor;
                    NumericUpDownFirstVerticalOverlapPercentage.Value = displaySettings.EdgeOverlapM.iOverlap / ConvertFactor;
                    NumericUpDownFirstVerticalOverlapPixel.Maximum = displaySettings.EdgeOverlapM.iMaxOverlap / ConvertFactor / ConvertFactor * displayHeight;
                    NumericUpDownFirstVerticalOverlapPixel.Minimum = -displaySettings.EdgeOverlapM.iMaxOverlap / ConvertFactor / ConvertFactor * displayHeight;
                    NumericUpDownFirstVerticalOverlapPixel.Increment = displaySettings.EdgeOverlapM.iGranularity;
                }
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Apply is enabled when any of the nine values differs from the snapshot. Fields in hidden
        /// panels are not touched by the update methods, so they keep matching the snapshot.
        /// </summary>
        void UpdateApplyButton()
        {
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
        /// Records the current control values as the baseline for UpdateApplyButton and
        /// ApplySettings. It is called after load and after each apply, never after an edit.
        /// </summary>
        void UpdateLastAppliedSettings()
        {
            mCheckBoxEnableEdgeOverlapChecked = CheckBoxEnableOverlap.Checked;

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
        /// Builds the aid flags for the patterns form. Output identifiers are always included. A
        /// horizontal overlap adds diagonals for vertical edges with horizontal rulers; the
        /// vertical overlap adds diagonals for horizontal edges with vertical rulers. If no
        /// relevant box is visible, only the identifiers remain.
        /// </summary>
        void UpdateAdjustEdgeAidsToDisplay()
        {
            EdgeAdjustmentAids edgeAdjustmentAids = EdgeAdjustmentAids.None;

            edgeAdjustmentAids |= EdgeAdjustmentAids.OutputIdentifiers;

            // Before any box has been focused, a visible horizontal box wins over the vertical
            // one. Visible is false for a box whose panel InitAllControls hid.
            if (mEdgeControlFocucedLast == null)
            {
                if (NumericUpDownFirstHorizontalOverlapPercentage.Visible ||
                    NumericUpDownFirstHorizontalOverlapPixel.Visible ||
                    NumericUpDownSecondHorizontalOverlapPercentage.Visible ||
                    NumericUpDownSecondHorizontalOverlapPixel.Visible ||
                    NumericUpDownThirdHorizontalOverlapPercentage.Visible ||
                    NumericUpDownThirdHorizontalOverlapPixel.Visible)
                {
                    edgeAdjustmentAids |= EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges;
                    edgeAdjustmentAids |= EdgeAdjustmentAids.HorizontalRulers;
                }
                else if (NumericUpDownFirstVerticalOverlapPercentage.Visible ||
                    NumericUpDownFirstVerticalOverlapPixel.Visible)
                {
                    edgeAdjustmentAids |= EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges;
                    edgeAdjustmentAids |= EdgeAdjustmentAids.VerticalRulers;
                }
            }
            else
            {
                if ((mEdgeControlFocucedLast == NumericUpDownFirstHorizontalOverlapPercentage) ||
                    (mEdgeControlFocucedLast == NumericUpDownFirstHorizontalOverlapPixel) ||
                    (mEdgeControlFocucedLast == NumericUpDownSecondHorizontalOverlapPercentage) ||
                    (mEdgeControlFocucedLast == NumericUpDownSecondHorizontalOverlapPixel) ||
                    (mEdgeControlFocucedLast == NumericUpDownThirdHorizontalOverlapPercentage) ||
                    (mEdgeControlFocucedLast == NumericUpDownThirdHorizontalOverlapPixel))
                {
                    edgeAdjustmentAids |= EdgeAdjustmentAids.DiagonalsLinesForVerticalEdges;
                    edgeAdjustmentAids |= EdgeAdjustmentAids.HorizontalRulers;
                }
                else if ((mEdgeControlFocucedLast == NumericUpDownFirstVerticalOverlapPercentage) ||
                    (mEdgeControlFocucedLast == NumericUpDownFirstVerticalOverlapPixel))
                {
                    edgeAdjustmentAids |= EdgeAdjustmentAids.DiagonalsLinesForHorizontalEdges;
                    edgeAdjustmentAids |= EdgeAdjustmentAids.VerticalRulers;
                }
            }

            mFormAdjustEdgePatterns.SetEdgeAdjustmentAids(edgeAdjustmentAids);
        }

        /// <summary>
        /// Snaps a pixel count to the nearest multiple of granularity. Math.Round on a decimal
        /// rounds halves to even: with granularity 2, an input of 7 gives 3.5 → 4 → 8, and 5 gives
        /// 2.5 → 2 → 4. A granularity of 0 throws DivideByZeroException, which the calling method
        /// catches and reports.
        /// </summary>
        decimal GetValidPixelValue(decimal valueToValidate, decimal granularity)
        {
            return Math.Round(valueToValidate / granularity) * granularity;
        }

        /// <summary>
        /// Turns each visible percentage into pixels, snaps the result to that overlap's
        /// granularity, then recomputes the percentages from the snapped pixels so both boxes
        /// describe the same value. For example, 10.01% of 1920 is 192.192, which snaps to 192 with
        /// granularity 2; the percentage then becomes 192 / 1920 * 100 = 10.
        /// </summary>
        void UpdateControlsFromPercentageChanges()
        {
            mInternalUpdate = true;
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);
                decimal displayWidth = displaySettings.EdgeOverlapReferenceMode.iDisplayWidth;
                decimal displayHeight = displaySettings.EdgeOverlapReferenceMode.iDisplayHeight;

                // Horizontal overlaps
                if (PanelFirstHorizontalOverlap.Visible)
                {
                    // Setting a pixel Value raises that box's ValueChanged handler, which runs its
                    // own snap-and-recompute pass before this method continues. The passes stop
                    // once the values no longer change.
                    NumericUpDownFirstHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownFirstHorizontalOverlapPercentage.Value * displayWidth / ConvertFactor, displaySettings.EdgeOverlapA.iGranularity);
                }

                if (PanelSecondHorizontalOverlap.Visible)
                {
                    NumericUpDownSecondHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownSecondHorizontalOverlapPercentage.Value * displayWidth / ConvertFactor, displaySettings.EdgeOverlapB.iGranularity);
                }

                if (PanelThirdHorizontalOverlap.Visible)
                {
                    NumericUpDownThirdHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownThirdHorizontalOverlapPercentage.Value * displayWidth / ConvertFactor, displaySettings.EdgeOverlapC.iGranularity);
                }

                // Vertical overlaps
                if (PanelFirstVerticalOverlap.Visible)
                {
                    NumericUpDownFirstVerticalOverlapPixel.Value = GetValidPixelValue(NumericUpDownFirstVerticalOverlapPercentage.Value * displayHeight / ConvertFactor, displaySettings.EdgeOverlapM.iGranularity);
                }

                // Percentages are always rebuilt from the snapped pixels, so a percentage that no
                // pixel multiple can reach is replaced by the nearest one that can.
                UpdatePercentageControls();
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Snaps each visible pixel box to its granularity, then derives the percentages from the
        /// result. For example, 193 pixels with granularity 2 is 96.5 steps, which rounds to 96 and
        /// gives 192, shown as 10%.
        /// </summary>
        void UpdateControlsFromPixelChanges()
        {
            mInternalUpdate = true;
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);

                // Horizontal overlaps
                if (PanelFirstHorizontalOverlap.Visible)
                {
                    NumericUpDownFirstHorizontalOverlapPixel.Value= GetValidPixelValue(NumericUpDownFirstHorizontalOverlapPixel.Value, displaySettings.EdgeOverlapA.iGranularity);
                }

                if (PanelSecondHorizontalOverlap.Visible)
                {
                    NumericUpDownSecondHorizontalOverlapPixel.Value = GetValidPixelValue(NumericUpDownSecondHorizontalOverlapPixel.Value, displaySettings.EdgeOverlapB.iGranularity);
                }

                if (PanelThirdHorizontalOverlap.Visible)
                {
                    NumericUpDownThirdHorizontalOverlapPixel.Value= GetValidPixelValue(NumericUpDownThirdHorizontalOverlapPixel.Value, displaySettings.EdgeOverlapC.iGranularity);
                }

                // Vertical overlaps
                if (PanelFirstVerticalOverlap.Visible)
                {
                    NumericUpDownFirstVerticalOverlapPixel.Value= GetValidPixelValue(NumericUpDownFirstVerticalOverlapPixel.Value, displaySettings.EdgeOverlapM.iGranularity);
                }

                UpdatePercentageControls();
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Sets each visible percentage to pixels / size * 100 without rounding. The box displays
        /// three decimals but keeps the full decimal, and that full value is what ApplySettings
        /// scales and converts; 8 pixels of 1920 is 0.41666...%.
        /// </summary>
        void UpdatePercentageControls()
        {
            mInternalUpdate = true;
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);
                decimal displayWidth = displaySettings.EdgeOverlapReferenceMode.iDisplayWidth;
                decimal displayHeight = displaySettings.EdgeOverlapReferenceMode.iDisplayHeight;

                // Horizontal overlaps
                if (PanelFirstHorizontalOverlap.Visible)
                {
                    NumericUpDownFirstHorizontalOverlapPercentage.Value = NumericUpDownFirstHorizontalOverlapPixel.Value / displayWidth * ConvertFactor;
                }

                if (PanelSecondHorizontalOverlap.Visible)
                {
                    NumericUpDownSecondHorizontalOverlapPercentage.Value = NumericUpDownSecondHorizontalOverlapPixel.Value / displayWidth * ConvertFactor;
                }

                if (PanelThirdHorizontalOverlap.Visible)
                {
                    NumericUpDownThirdHorizontalOverlapPercentage.Value = NumericUpDownThirdHorizontalOverlapPixel.Value / displayWidth * ConvertFactor;
                }

                // Vertical overlaps
                if (PanelFirstVerticalOverlap.Visible)
                {
                    NumericUpDownFirstVerticalOverlapPercentage.Value = NumericUpDownFirstVerticalOverlapPixel.Value / displayHeight * ConvertFactor;
                }
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Writes back only settings that are visible and differ from the snapshot, then passes the
        /// edited settings object to Applier.Apply along with this form. Pixel boxes are never
        /// written; their effect reaches the driver through the percentage kept in step with them.
        /// </summary>
        void ApplySettings()
        {
            try
            {
                IPowerDeskCompatibleDisplaySettings displaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDeskDisplay);

                // Visible is false when InitAllControls hid the enclosing panel, so settings the
                // driver does not report as adjustable are left alone.
                if (this.CheckBoxEnableOverlap.Visible && mCheckBoxEnableEdgeOverlapChecked != this.CheckBoxEnableOverlap.Checked)
                {
                    displaySettings.UseEdgeOverlapAdjustments = this.CheckBoxEnableOverlap.Checked;
                }

                if (this.NumericUpDownFirstHorizontalOverlapPercentage.Visible && mNumericUpDownFirstHorizontalOverlapPercentageValue != this.NumericUpDownFirstHorizontalOverlapPercentage.Value)
                {
                    // The overlap is read, its iOverlap replaced, and the whole value assigned
                    // back through the setter. Convert.ToInt32 rounds halves to even: 0.41666...%
                    // times 100 is 41.666..., stored as 42, while 12.345% gives 1234.5, stored as
                    // 1234.
                    EdgeOverlap edgeOverlapA = displaySettings.EdgeOverlapA;
                    edgeOverlapA.iOverlap = Convert.ToInt32(this.NumericUpDownFirstHorizontalOverlapPercentage.Value * ConvertFactor);
                    displaySettings.EdgeOverlapA = edgeOverlapA;
                }

                if (this.NumericUpDownSecondHorizontalOverlapPercentage.Visible && mNumericUpDownSecondHorizontalOverlapPercentageValue != this.NumericUpDownSecondHorizontalOverlapPercentage.Value)
                {
                    EdgeOverlap edgeOverlapB = displaySettings.EdgeOverlapB;
                    edgeOverlapB.iOverlap = Convert.ToInt32(this.NumericUpDownSecondHorizontalOverlapPercentage.Value * ConvertFactor);
                    displaySettings.EdgeOverlapB = edgeOverlapB;
                }

                if (this.NumericUpDownThirdHorizontalOverlapPercentage.Visible && mNumericUpDownThirdHorizontalOverlapPercentageValue != this.NumericUpDownThirdHorizontalOverlapPercentage.Value)
                {
                    EdgeOverlap edgeOverlapC = displaySettings.EdgeOverlapC;
                    edgeOverlapC.iOverlap = Convert.ToInt32(this.NumericUpDownThirdHorizontalOverlapPercentage.Value * ConvertFactor);
                    displaySettings.EdgeOverlapC = edgeOverlapC;
                }

                if (this.NumericUpDownFirstVerticalOverlapPercentage.Visible && mNumericUpDownFirstVerticalOverlapPercentageValue != this.NumericUpDownFirstVerticalOverlapPercentage.Value)
                {
                    EdgeOverlap edgeOverlapM = displaySettings.EdgeOverlapM;
                    edgeOverlapM.iOverlap = Convert.ToInt32(this.NumericUpDownFirstVerticalOverlapPercentage.Value * ConvertFactor);
                    displaySettings.EdgeOverlapM = edgeOverlapM;
                }

                Applier.Apply(this, displaySettings);
            }
            catch (DriverStateInvalidException exc)
            {
                Log.WriteException(exc);
            }
            catch (Exception exc)
            {
                Log.WriteException(exc);
                MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), exc.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), MessageBoxExButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Ignores changes made by code while mInternalUpdate is set. A user toggle re-evaluates
        /// Apply and enables or disables the overlap panels.
        /// </summary>
        void CheckBoxEnableOverlap_CheckedChanged(object sender, EventArgs e)
        {
            if (!mInternalUpdate)
            {
                UpdateApplyButton();
                UpdateControlsVisibility();
            }
        }

        /// <summary>
        /// Runs for both ValueChanged and Leave, so leaving a box re-snaps it even when its value
        /// did not change. The recompute comes first so the Apply check compares the final snapped
        /// values.
        /// </summary>
        void PercentageControls_SettingsChanged(object sender, EventArgs e)
        {
            UpdateControlsFromPercentageChanges();
            UpdateAdjustEdgeAidsToDisplay();
            UpdateApplyButton();
            UpdateControlsVisibility();
        }

        /// <summary>
        /// Pixel counterpart of the percentage handler, with the same order of steps.
        /// </summary>
        void PixelControls_SettingsChanged(object sender, EventArgs e)
        {
            UpdateControlsFromPixelChanges();
            UpdateAdjustEdgeAidsToDisplay();
            UpdateApplyButton();
            UpdateControlsVisibility();
        }

        /// <summary>
        /// Remembers which box was entered so UpdateAdjustEdgeAidsToDisplay draws the aids for that
        /// edge. The aids refresh on the next value change or Leave, not on entry itself.
        /// </summary>
        void EdgeAdjustmentsControls_Enter(object sender, EventArgs e)
        {
            mEdgeControlFocucedLast = (Control)sender;
        }

        void ImageLinkOK_Click(object sender, EventArgs e)
        {
            // ApplySettings catches its own errors, so the form closes even when applying fails.
            ApplySettings();
            Close();
        }

        /// <summary>
        /// Closes without writing. Anything already sent with Apply stays applied.
        /// </summary>
        void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// After applying, the controls are reloaded from the driver so they show its current
        /// values. The snapshot is then retaken, which leaves Apply disabled until the next edit.
        /// </summary>
        void ImageLinkApply_Click(object sender, EventArgs e)
        {
            ApplySettings();
            UpdateAllControls();
            UpdateControlsVisibility();
            UpdateLastAppliedSettings();
            UpdateAdjustEdgeAidsToDisplay();
            UpdateApplyButton();
        }
    }
}
