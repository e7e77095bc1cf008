/*
 * A settings page lets the user shift and resize the picture of one display output and change its
 * refresh rate, all through a MonitorAdjuster built for the output passed in through
 * InitialDevice. Every successful step runs through UpdateAfterCommand, which refreshes the
 * controls and starts a one-second timer that advances a progress bar; when the bar fills, the
 * saved adjustment state is restored unless the user has chosen to keep it first. Apply and OK
 * save the mode customization and adjustment state, Reset deletes the customization, and Cancel
 * restores it before the previous sub panel is shown. Becoming visible starts an adjusting session
 * and captures the display mode, while hiding the page or closing the host form ends it. The flags
 * mChangesMade, mCustomizationsReset and mInternalUpdate are shared by the handlers to decide
 * which buttons are enabled and to stop programmatic spinner updates from being taken as user
 * edits.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// The host reads title, image and description text through the page interface and hands over
    /// the output to adjust through the device-specific interface. Validate lets the host detect
    /// that the mode this page works against has changed underneath it.
    /// </summary>
    internal class PanelMonitorAdjust : UserControl, IPageDeviceSpecific, IPowerDeskPage
    {
        #region Constructors & destructors

        /// <summary>
        /// Only the controls are built here. No adjuster exists until InitialDevice is set, so
        /// every handler that checks mMonitorAdjuster for null does nothing before then.
        /// </summary>
        public PanelMonitorAdjust()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handlers wired by the designer on the spinner are detached explicitly, together with
        /// the event unregistration, before the components are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                (this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();

                // Removing with a new delegate instance works because delegates compare equal by
                // target and method, so these remove the handlers added in InitializeComponent.
                NumericUpDownRefreshRate.MouseUp -= new MouseEventHandler(NumericUpDownRefreshRate_MouseUp);
                NumericUpDownRefreshRate.ValueChanged -= new EventHandler(NumericUpDownRefreshRate_ValueChanged);
                NumericUpDownRefreshRate.Leave -= new EventHandler(NumericUpDownRefreshRate_Leave);
                if (components != null)
                {
                    components.Dispose();
                }
                if (TimerRevert != null)
                {
                    TimerRevert.Dispose();
                }
                if (ProgressBarAcceptSettings != null)
                {
                    ProgressBarAcceptSettings.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Constructors & destructors

        #region Component Designer generated code

        /// <summary>
        /// The container owns TimerRevert, which is created with it, so disposing the container
        /// also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ImageLink ImageLinkOK;
        private ImageLink ImageLinkCancel;
        private ImageLink ImageLinkApply;
        private System.Windows.Forms.Panel PanelMove;
        private System.Windows.Forms.Panel PanelVerticalSize;
        private System.Windows.Forms.Panel PanelHorizontalSize;
        private ProgressBar ProgressBarAcceptSettings;
        private System.Windows.Forms.Panel PanelTimer;
        private System.Windows.Forms.Panel PanelRefreshRate;
        private Label LabelRefreshRate;
        /// <summary>
        /// ReadOnly only blocks typed text; the arrows and arrow keys still change the value within
        /// the 30 to 200 range, starting at 60. Those changes are applied to the adjuster from
        /// MouseUp or Leave.
        /// </summary>
        private NumericUpDown NumericUpDownRefreshRate;
        private System.Windows.Forms.Panel PanelPruningWarning;
        private PictureBox PictureBoxPruningWarning;
        private Label LabelPruningWarning;
        /// <summary>
        /// Each one-second tick advances the progress bar by one Step, so the countdown lasts
        /// Maximum divided by Step ticks; for example a Maximum of 100 and a Step of 10 give ten
        /// ticks, about ten seconds, before the restore.
        /// </summary>
        private Timer TimerRevert;
        private ImageLink ImageLinkDontRevert;
        private ImageLink ImageLinkResetAdjustments;
        private LinkButton LinkButtonMoveRight;
        private LinkButton LinkButtonMoveLeft;
        private LinkButton LinkButtonMoveUp;
        private LinkButton LinkButtonMoveDown;
        private LinkButton LinkButtonShrinkVertical;
        private LinkButton LinkButtonExpandVertical;
        private LinkButton LinkButtonShrinkHorizontal;
        private LinkButton LinkButtonExpandHorizontal;
        private System.Windows.Forms.Panel PanelMerge3OrMoreWarning;
        private Label LabelMerge3OrMoreWarning;
        private PictureBox PictureBoxMerge3OrMoreWarning;

        /// <summary>
        /// Layout, text and sizes come from the resource file through ApplyResources, while images,
        /// colors and every event handler of this page are set here. The spinner range is built
        /// from decimal int arrays whose first element is the value, so 30, 200 and 60.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelMonitorAdjust));
            this.PanelMove = new System.Windows.Forms.Panel();
            this.LinkButtonMoveDown = new LinkButton();
            this.LinkButtonMoveUp = new LinkButton();
            this.LinkButtonMoveRight = new LinkButton();
            this.LinkButtonMoveLeft = new LinkButton();
            this.PanelVerticalSize = new System.Windows.Forms.Panel();
            this.LinkButtonExpandVertical = new LinkButton();
            this.LinkButtonShrinkVertical = new LinkButton();
            this.PanelHorizontalSize = new System.Windows.Forms.Panel();
            this.LinkButtonExpandHorizontal = new LinkButton();
            this.LinkButtonShrinkHorizontal = new LinkButton();
            this.PanelTimer = new System.Windows.Forms.Panel();
            this.ImageLinkDontRevert = new ImageLink();
            this.ProgressBarAcceptSettings = new ProgressBar();
            this.PanelRefreshRate = new System.Windows.Forms.Panel();
            this.LabelRefreshRate = new Label();
            this.NumericUpDownRefreshRate = new NumericUpDown();
            this.PanelPruningWarning = new System.Windows.Forms.Panel();
            this.PictureBoxPruningWarning = new PictureBox();
            this.LabelPruningWarning = new Label();
            this.PanelMerge3OrMoreWarning = new System.Windows.Forms.Panel();
            this.LabelMerge3OrMoreWarning = new Label();
            this.PictureBoxMerge3OrMoreWarning = new PictureBox();
            this.TimerRevert = new Timer(this.components);
            this.ImageLinkOK = new ImageLink();
            this.ImageLinkCancel = new ImageLink();
            this.ImageLinkApply = new ImageLink();
            this.ImageLinkResetAdjustments = new ImageLink();
            this.PanelMove.SuspendLayout();
            this.PanelVerticalSize.SuspendLayout();
            this.PanelHorizontalSize.SuspendLayout();
            this.PanelTimer.SuspendLayout();
            this.PanelRefreshRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownRefreshRate)).BeginInit();
            this.PanelPruningWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxPruningWarning)).BeginInit();
            this.PanelMerge3OrMoreWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMerge3OrMoreWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelMove
            // 
            this.PanelMove.BorderStyle = BorderStyle.Fixed3D;
            this.PanelMove.Controls.Add(this.LinkButtonMoveDown);
            this.PanelMove.Controls.Add(this.LinkButtonMoveUp);
            this.PanelMove.Controls.Add(this.LinkButtonMoveRight);
            this.PanelMove.Controls.Add(this.LinkButtonMoveLeft);
            resources.ApplyResources(this.PanelMove, "PanelMove");
            this.PanelMove.Name = "PanelMove";
            this.PanelMove.TabStop = true;
            // 
            // LinkButtonMoveDown
            // 
            this.LinkButtonMoveDown.Cursor = Cursors.Hand;
            this.LinkButtonMoveDown.HighlightedImage = Properties.Resources.ArrowOutwardBottomCenter_hot;
            resources.ApplyResources(this.LinkButtonMoveDown, "LinkButtonMoveDown");
            this.LinkButtonMoveDown.Name = "LinkButtonMoveDown";
            this.LinkButtonMoveDown.NormalImage = Properties.Resources.ArrowOutwardBottomCenter;
            this.LinkButtonMoveDown.Click += new EventHandler(this.LinkButtonMoveDown_Click);
            // 
            // LinkButtonMoveUp
            // 
            this.LinkButtonMoveUp.Cursor = Cursors.Hand;
            this.LinkButtonMoveUp.HighlightedImage = Properties.Resources.ArrowOutwardTopCenter_hot;
            resources.ApplyResources(this.LinkButtonMoveUp, "LinkButtonMoveUp");
            this.LinkButtonMoveUp.Name = "LinkButtonMoveUp";
            this.LinkButtonMoveUp.NormalImage = Properties.Resources.ArrowOutwardTopCenter;
            this.LinkButtonMoveUp.Click += new EventHandler(this.LinkButtonMoveUp_Click);
            // 
            // LinkButtonMoveRight
            // 
            this.LinkButtonMoveRight.Cursor = Cursors.Hand;
            this.LinkButtonMoveRight.HighlightedImage = Properties.Resources.ArrowOutwardCenterRight_hot;
            resources.ApplyResources(this.LinkButtonMoveRight, "LinkButtonMoveRight");
            this.LinkButtonMoveRight.Name = "LinkButtonMoveRight";
            this.LinkButtonMoveRight.NormalImage = Properties.Resources.ArrowOutwardCenterRight;
            this.LinkButtonMoveRight.Click += new EventHandler(this.LinkButtonMoveRight_Click);
            // 
            // LinkButtonMoveLeft
            // 
            this.LinkButtonMoveLeft.Cursor = Cursors.Hand;
            this.LinkButtonMoveLeft.HighlightedImage = Properties.Resources.ArrowOutwardCenterLeft_hot;
            resources.ApplyResources(this.LinkButtonMoveLeft, "LinkButtonMoveLeft");
            this.LinkButtonMoveLeft.Name = "LinkButtonMoveLeft";
            this.LinkButtonMoveLeft.NormalImage = Properties.Resources.ArrowOutwardCenterLeft;
            this.LinkButtonMoveLeft.Click += new EventHandler(this.LinkButtonMoveLeft_Click);
            // 
            // PanelVerticalSize
            // 
            this.PanelVerticalSize.BorderStyle = BorderStyle.Fixed3D;
            this.PanelVerticalSize.Controls.Add(this.LinkButtonExpandVertical);
            this.PanelVerticalSize.Controls.Add(this.LinkButtonShrinkVertical);
            resources.ApplyResources(this.PanelVerticalSize, "PanelVerticalSize");
            this.PanelVerticalSize.Name = "PanelVerticalSize";
            this.PanelVerticalSize.TabStop = true;
            // 
            // LinkButtonExpandVertical
            // 
            this.LinkButtonExpandVertical.Cursor = Cursors.Hand;
            this.LinkButtonExpandVertical.HighlightedImage = Properties.Resources.Double_Arrow_Outward_Vertical_hot;
            resources.ApplyResources(this.LinkButtonExpandVertical, "LinkButtonExpandVertical");
            this.LinkButtonExpandVertical.Name = "LinkButtonExpandVertical";
            this.LinkButtonExpandVertical.NormalImage = Properties.Resources.Double_Arrow_Outward_Vertical;
            this.LinkButtonExpandVertical.Click += new EventHandler(this.LinkButtonExpandVertical_Click);
            // 
            // LinkButtonShrinkVertical
            // 
            this.LinkButtonShrinkVertical.Cursor = Cursors.Hand;
            this.LinkButtonShrinkVertical.HighlightedImage = Properties.Resources.Double_Arrow_Inward_Vertical_hot;
            resources.ApplyResources(this.LinkButtonShrinkVertical, "LinkButtonShrinkVertical");
            this.LinkButtonShrinkVertical.Name = "LinkButtonShrinkVertical";
            this.LinkButtonShrinkVertical.NormalImage = Properties.Resources.Double_Arrow_Inward_Vertical;
            this.LinkButtonShrinkVertical.Click += new EventHandler(this.LinkButtonShrinkVertical_Click);
            // 
            // PanelHorizontalSize
            // 
            this.PanelHorizontalSize.BorderStyle = BorderStyle.Fixed3D;
            this.PanelHorizontalSize.Controls.Add(this.LinkButtonExpandHorizontal);
            this.PanelHorizontalSize.Controls.Add(this.LinkButtonShrinkHorizontal);
            resources.ApplyResources(this.PanelHorizontalSize, "PanelHorizontalSize");
            this.PanelHorizontalSize.Name = "PanelHorizontalSize";
            this.PanelHorizontalSize.TabStop = true;
            // 
            // LinkButtonExpandHorizontal
            // 
            this.LinkButtonExpandHorizontal.Cursor = Cursors.Hand;
            this.LinkButtonExpandHorizontal.HighlightedImage = Properties.Resources.Double_Arrow_Outward_Horizontal_hot;
            resources.ApplyResources(this.LinkButtonExpandHorizontal, "LinkButtonExpandHorizontal");
            this.LinkButtonExpandHorizontal.Name = "LinkButtonExpandHorizontal";
            this.LinkButtonExpandHorizontal.NormalImage = Properties.Resources.Double_Arrow_Outward_Horizontal;
            this.LinkButtonExpandHorizontal.Click += new EventHandler(this.LinkButtonExpandHorizontal_Click);
            // 
            // LinkButtonShrinkHorizontal
            // 
            this.LinkButtonShrinkHorizontal.Cursor = Cursors.Hand;
            this.LinkButtonShrinkHorizontal.HighlightedImage = Properties.Resources.Double_Arrow_Inward_Horizontal_hot;
            resources.ApplyResources(this.LinkButtonShrinkHorizontal, "LinkButtonShrinkHorizontal");
            this.LinkButtonShrinkHorizontal.Name = "LinkButtonShrinkHorizontal";
            this.LinkButtonShrinkHorizontal.NormalImage = Properties.Resources.Double_Arrow_Inward_Horizontal;
            this.LinkButtonShrinkHorizontal.Click += new EventHandler(this.LinkButtonShrinkHorizontal_Click);
            // 
            // PanelTimer
            // 
            this.PanelTimer.Controls.Add(this.ImageLinkDontRevert);
            this.PanelTimer.Controls.Add(this.ProgressBarAcceptSettings);
            resources.ApplyResources(this.PanelTimer, "PanelTimer");
            this.PanelTimer.Name = "PanelTimer";
            this.PanelTimer.TabStop = true;
            // 
            // ImageLinkDontRevert
            // 
            this.ImageLinkDontRevert.ActiveLinkColor = SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkDontRevert, "ImageLinkDontRevert");
            this.ImageLinkDontRevert.HoveringImage = Properties.Resources.TaskButton_hot;
            this.ImageLinkDontRevert.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkDontRevert.Image = Properties.Resources.TaskButton;
            this.ImageLinkDontRevert.LinkColor = SystemColors.ControlText;
            this.ImageLinkDontRevert.Name = "ImageLinkDontRevert";
            this.ImageLinkDontRevert.TabStop = true;
            this.ImageLinkDontRevert.Click += new EventHandler(this.ImageLinkDontRevert_Click);
            // 
            // ProgressBarAcceptSettings
            // 
            resources.ApplyResources(this.ProgressBarAcceptSettings, "ProgressBarAcceptSettings");
            this.ProgressBarAcceptSettings.Name = "ProgressBarAcceptSettings";
            // 
            // PanelRefreshRate
            // 
            this.PanelRefreshRate.Controls.Add(this.LabelRefreshRate);
            this.PanelRefreshRate.Controls.Add(this.NumericUpDownRefreshRate);
            resources.ApplyResources(this.PanelRefreshRate, "PanelRefreshRate");
            this.PanelRefreshRate.Name = "PanelRefreshRate";
            // 
            // LabelRefreshRate
            // 
            resources.ApplyResources(this.LabelRefreshRate, "LabelRefreshRate");
            this.LabelRefreshRate.Name = "LabelRefreshRate";
            // 
            // NumericUpDownRefreshRate
            // 
            resources.ApplyResources(this.NumericUpDownRefreshRate, "NumericUpDownRefreshRate");
            this.NumericUpDownRefreshRate.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.NumericUpDownRefreshRate.Minimum = new decimal(new int[] { 30, 0, 0, 0 });
            this.NumericUpDownRefreshRate.Name = "NumericUpDownRefreshRate";
            this.NumericUpDownRefreshRate.ReadOnly = true;
            this.NumericUpDownRefreshRate.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.NumericUpDownRefreshRate.ValueChanged += new EventHandler(this.NumericUpDownRefreshRate_ValueChanged);
            this.NumericUpDownRefreshRate.Leave += new EventHandler(this.NumericUpDownRefreshRate_Leave);
            this.NumericUpDownRefreshRate.MouseUp += new MouseEventHandler(this.NumericUpDownRefreshRate_MouseUp);
            // 
            // PanelPruningWarning
            // 
            this.PanelPruningWarning.Controls.Add(this.PictureBoxPruningWarning);
            this.PanelPruningWarning.Controls.Add(this.LabelPruningWarning);
            resources.ApplyResources(this.PanelPruningWarning, "PanelPruningWarning");
            this.PanelPruningWarning.Name = "PanelPruningWarning";
            // 
            // PictureBoxPruningWarning
            // 
            this.PictureBoxPruningWarning.Image = Properties.Resources.warning;
            resources.ApplyResources(this.PictureBoxPruningWarning, "PictureBoxPruningWarning");
            this.PictureBoxPruningWarning.Name = "PictureBoxPruningWarning";
            this.PictureBoxPruningWarning.TabStop = false;
            // 
            // LabelPruningWarning
            // 
            resources.ApplyResources(this.LabelPruningWarning, "LabelPruningWarning");
            this.LabelPruningWarning.Name = "LabelPruningWarning";
            // 
            // PanelMerge3OrMoreWarning
            // 
            resources.ApplyResources(this.PanelMerge3OrMoreWarning, "PanelMerge3OrMoreWarning");
            this.PanelMerge3OrMoreWarning.Controls.Add(this.LabelMerge3OrMoreWarning);
            this.PanelMerge3OrMoreWarning.Controls.Add(this.PictureBoxMerge3OrMoreWarning);
            this.PanelMerge3OrMoreWarning.Name = "PanelMerge3OrMoreWarning";
            // 
            // LabelMerge3OrMoreWarning
            // 
            resources.ApplyResources(this.LabelMerge3OrMoreWarning, "LabelMerge3OrMoreWarning");
            this.LabelMerge3OrMoreWarning.Name = "LabelMerge3OrMoreWarning";
            // 
            // PictureBoxMerge3OrMoreWarning
            // 
            this.PictureBoxMerge3OrMoreWarning.BackColor = Color.FromArgb(160, 184, 248);
            this.PictureBoxMerge3OrMoreWarning.Image = Properties.Resources.warning;
            resources.ApplyResources(this.PictureBoxMerge3OrMoreWarning, "PictureBoxMerge3OrMoreWarning");
            this.PictureBoxMerge3OrMoreWarning.Name = "PictureBoxMerge3OrMoreWarning";
            this.PictureBoxMerge3OrMoreWarning.TabStop = false;
            // 
            // TimerRevert
            // 
            this.TimerRevert.Interval = 1000;
            this.TimerRevert.Tick += new EventHandler(this.TimerRevert_Tick);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.ActiveLinkColor = SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.HoveringImage = Properties.Resources.TaskButton_hot;
            this.ImageLinkOK.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkOK.Image = Properties.Resources.TaskButton;
            this.ImageLinkOK.LinkColor = SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Click += new EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.ActiveLinkColor = SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.HoveringImage = Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkCancel.Image = Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkApply
            // 
            this.ImageLinkApply.ActiveLinkColor = SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkApply, "ImageLinkApply");
            this.ImageLinkApply.HoveringImage = Properties.Resources.TaskButton_hot;
            this.ImageLinkApply.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkApply.Image = Properties.Resources.TaskButton;
            this.ImageLinkApply.LinkColor = SystemColors.ControlText;
            this.ImageLinkApply.Name = "ImageLinkApply";
            this.ImageLinkApply.TabStop = true;
            this.ImageLinkApply.Click += new EventHandler(this.ImageLinkApply_Click);
            // 
            // ImageLinkResetAdjustments
            // 
            this.ImageLinkResetAdjustments.ActiveLinkColor = SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkResetAdjustments, "ImageLinkResetAdjustments");
            this.ImageLinkResetAdjustments.HoveringImage = Properties.Resources.TaskButton_hot;
            this.ImageLinkResetAdjustments.HoverLinkColor = SystemColors.HotTrack;
            this.ImageLinkResetAdjustments.Image = Properties.Resources.TaskButton;
            this.ImageLinkResetAdjustments.LinkColor = SystemColors.ControlText;
            this.ImageLinkResetAdjustments.Name = "ImageLinkResetAdjustments";
            this.ImageLinkResetAdjustments.TabStop = true;
            this.ImageLinkResetAdjustments.Click += new EventHandler(this.ImageLinkResetAdjustments_Click);
            // 
            // PanelMonitorAdjust
            // 
            this.BackColor = Color.FromArgb(160, 184, 248);
            this.Controls.Add(this.PanelMerge3OrMoreWarning);
            this.Controls.Add(this.PanelRefreshRate);
            this.Controls.Add(this.PanelTimer);
            this.Controls.Add(this.ImageLinkResetAdjustments);
            this.Controls.Add(this.PanelVerticalSize);
            this.Controls.Add(this.PanelMove);
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.ImageLinkApply);
            this.Controls.Add(this.PanelHorizontalSize);
            this.Controls.Add(this.PanelPruningWarning);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelMonitorAdjust";
            this.VisibleChanged += new EventHandler(this.PanelMonitorAdjust_VisibleChanged);
            this.Load += new EventHandler(this.PanelMonitorAdjust_Load);
            this.PanelMove.ResumeLayout(false);
            this.PanelVerticalSize.ResumeLayout(false);
            this.PanelHorizontalSize.ResumeLayout(false);
            this.PanelTimer.ResumeLayout(false);
            this.PanelRefreshRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownRefreshRate)).EndInit();
            this.PanelPruningWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxPruningWarning)).EndInit();
            this.PanelMerge3OrMoreWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxMerge3OrMoreWarning)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region IPowerDeskPage implemented methods
        string IPowerDeskPage.TitleText
        {
            // The title is looked up on each access, so it follows the string manager's current
            // language. Validate also uses it to build its details header.
            get { return StaticManagers.StringManager.GetString("PanelTitle.MonitorsAndTVs.MonitorAdjust"); }
        }

        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                // The resource image is fetched once and cached, so every later call returns the
                // same Image instance.
                if (mDefaultImage == null)
                {
                    mDefaultImage = Properties.Resources.Desktop_Image;
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            // Shown as the page's default description text until a control registered in Load
            // supplies its own.
            get { return StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.Default"); }
        }

        /// <summary>
        /// The flag makes registration idempotent, so repeated visibility changes cannot attach the
        /// handlers twice.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            if (!mEventsRegistred)
            {
                // mParentForm is assigned only in Load, so any registration before Load skips the
                // Closing handler, and that handler is not added later while the flag stays set.
                if (mParentForm != null)
                    mParentForm.Closing += new System.ComponentModel.CancelEventHandler(ParentForm_Closing);
                // With no adjuster yet nothing is attached for it, and because the flag is still
                // set, InitialDevice must unregister before it registers again, which it does when
                // it replaces the adjuster.
                if (mMonitorAdjuster != null)
                    mMonitorAdjuster.AdjustmentChanged += new FeatureChangeHandler(AdjustmentChanged);
                mEventsRegistred = true;
            }
        }
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            if (mEventsRegistred)
            {
                // Both removals mirror the additions in RegisterEventsWhenBecomeVisible and are
                // guarded by the same null checks.
                if (mParentForm != null)
                    mParentForm.Closing -= new System.ComponentModel.CancelEventHandler(ParentForm_Closing);
                if (mMonitorAdjuster != null)
                    mMonitorAdjuster.AdjustmentChanged -= new FeatureChangeHandler(AdjustmentChanged);
                // Clearing the flag allows a later registration to attach the handlers again.
                mEventsRegistred = false;
            }
        }

        #endregion IPowerDeskPage implemented methods

        #region IPageDeviceSpecific implemented methods
        /// <summary>
        /// A device that is neither an IAttachedOutput nor an output on the desktop throws, but only
        /// after mSourceOutput has already been overwritten with null.
        /// </summary>
        IDevice IPageDeviceSpecific.InitialDevice
        {
            // The getter returns the attached output that was stored, which may be one converted
            // from an IOutput rather than the object assigned.
            get { return mSourceOutput; }
            set
            {
                // The previous output is kept only to decide whether this assignment starts a new
                // configuration.
                IAttachedOutput beforeSetSourceOutput = mSourceOutput;
                // An IAttachedOutput is used directly; any other type leaves null here and falls
                // through to the IOutput conversion.
                mSourceOutput = value as IAttachedOutput;
                // The monitors and TVs page offers the adapter's outputs as IOutput; one that is on
                // the desktop is taken as its attached output.
                if (mSourceOutput == null && value is IOutput && ((IOutput)value).AttachedToDesktop)
                    mSourceOutput = AttachedOutput.FromOutput((IOutput)value);
                if (mSourceOutput == null)
                {
                    throw new ArgumentException(@"The type of the device is not compatible with the type intended", @"InitialDevice");
                }
                // Example: assigning the same output twice refreshes mCurrentMode but keeps the
                // existing adjuster, its session and mChangesMade.
                bool newConfiguration = false;
                // Equals is called on the new value, so a first assignment against a null previous
                // value counts as a new configuration.
                if (!mSourceOutput.Equals(beforeSetSourceOutput))
                {
                    newConfiguration = true;
                }

                // The mode is refreshed even when the device is unchanged, so a later Validate
                // compares against this mode.
                mCurrentMode = mSourceOutput.PowerDeskCompatibleDisplay.Mode;
                if (newConfiguration)
                {
                    if (mMonitorAdjuster != null)
                    {
                        (this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();

                        // The previous adjuster's session is ended before it is replaced, so it is
                        // not left in adjusting state.
                        if (mMonitorAdjuster.Adjusting)
                            mMonitorAdjuster.Adjusting = false;
                    }

                    mChangesMade = false;
                    // The page is passed to the adjuster, and AdjustmentChanged ignores
                    // notifications whose sender is this page.
                    mMonitorAdjuster = new MonitorAdjuster(this, mSourceOutput);

                    if (mMonitorAdjuster != null)
                    {
                        (this as IPowerDeskPage).RegisterEventsWhenBecomeVisible();

                        // When the page is hidden, adjusting starts later in VisibleChanged
                        // instead.
                        if (this.Visible)
                        {
                            // Starting the session here covers a device change while the page is
                            // already shown, since no VisibleChanged event will follow.
                            InitAdjusting();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Display state is read from the adjuster when controls update, so the host's refresh
        /// request needs no extra work.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
            // Nothing to do in this case
        }
        /// <summary>
        /// The page is invalid if the device has become invalid, or if the display size or pixel
        /// depth differs from the mode captured when adjusting began. The refresh rate is not
        /// compared.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool pageValid = true;
            bool deviceValid = true;
            bool monitorAdjustModeValid = true;
            // A valid page returns an empty details string.
            details = "";

            // First we must validate that the device is valid
            if (!mSourceOutput.Valid)
            {
                // When the device is invalid the mode comparison below is skipped, so details then
                // carry only the device reason even if the mode changed too.
                pageValid = deviceValid = false;
            }

            // Then we must verify that the monitor adjust mode hasn't changed.
            if (mSourceOutput.Valid)
            {
                Size monitorAdjustModeSize = mCurrentMode.Size;
                Size systemModeSize = mSourceOutput.PowerDeskCompatibleDisplay.Mode.Size;
                // Size.Equals compares width and height. Example: a session begun at 1024x768 in
                // 32 bits fails against a system mode of 1280x1024, but passes against 1024x768 at
                // a different refresh rate.
                bool sameSize = monitorAdjustModeSize.Equals(systemModeSize);

                int monitorAdjustModePixelDepth = mCurrentMode.PixelDepth;
                int systemModePixelDepth = mSourceOutput.PowerDeskCompatibleDisplay.Mode.PixelDepth;
                bool samePixelDepth = (monitorAdjustModePixelDepth == systemModePixelDepth);

                if (!sameSize || !samePixelDepth)
                {
                    pageValid = monitorAdjustModeValid = false;
                }
            }

            // Finally, we build the right details

            // If the page is invalid we add the reason
            if (!pageValid)
            {
                string strFormat = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                // The header is formatted with this page's title, and each reason below is
                // appended on a new CRLF line, giving for example the header, a line break and the
                // mode-changed message.
                details = String.Format(strFormat, (this as IPowerDeskPage).TitleText);
            }

            // If the device is invalid we add the reason
            if (!deviceValid)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }

            // If the monitor adjust mode has changed we add the reason
            if (!monitorAdjustModeValid)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.MonitorAdjustModeChanged");
            }
            return pageValid;
        }
        #endregion IPageDeviceSpecific implemented methods

        #region Events receivers

        private void PanelMonitorAdjust_Load(object sender, System.EventArgs e)
        {
            // The form is stored for RegisterEventsWhenBecomeVisible, which attaches its Closing
            // handler only when this is not null.
            mParentForm = this.FindForm();

            // The page assumes it is hosted inside a FormControlPanel; the cast throws otherwise.
            FormControlPanel ctrlPanel = (FormControlPanel)this.TopLevelControl;

            // Each group registers its panel and every control inside it with the same string key,
            // so any part of a group gets the same description text.
            mDescManager = ctrlPanel.ControlDescriptionManager;
            if (mDescManager != null)
            {
                // The two warning panels are registered as well, although UpdatePruningWarning and
                // UpdateMerge3OrMoreWarning control whether they are visible.
                mDescManager.AddControl(PanelPruningWarning, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PruningWarning"));
                mDescManager.AddControl(PanelMerge3OrMoreWarning, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.Merge3OrMoreWarning"));

                mDescManager.AddControl(PanelMove, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelPosition"));
                mDescManager.AddControl(LinkButtonMoveUp, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelPosition"));
                mDescManager.AddControl(LinkButtonMoveLeft, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelPosition"));
                mDescManager.AddControl(LinkButtonMoveDown, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelPosition"));
                mDescManager.AddControl(LinkButtonMoveRight, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelPosition"));

                mDescManager.AddControl(PanelVerticalSize, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelVerticalSize"));
                mDescManager.AddControl(LinkButtonShrinkVertical, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelVerticalSize"));
                mDescManager.AddControl(LinkButtonExpandVertical, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelVerticalSize"));

                mDescManager.AddControl(PanelHorizontalSize, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelHorizontalSize"));
                mDescManager.AddControl(LinkButtonShrinkHorizontal, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelHorizontalSize"));
                mDescManager.AddControl(LinkButtonExpandHorizontal, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.PanelHorizontalSize"));

                mDescManager.AddControl(PanelRefreshRate, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.RefreshRate"));
                mDescManager.AddControl(NumericUpDownRefreshRate, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.RefreshRate"));
                mDescManager.AddControl(LabelRefreshRate, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.RefreshRate"));

                mDescManager.AddControl(PanelTimer, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.TimerDontRevert"));
                mDescManager.AddControl(ProgressBarAcceptSettings, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.TimerDontRevert"));
                mDescManager.AddControl(ImageLinkDontRevert, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.TimerDontRevert"));

                mDescManager.AddControl(ImageLinkResetAdjustments, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.DeleteAdjustments"));
                mDescManager.AddControl(ImageLinkOK, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.OK"));
                mDescManager.AddControl(ImageLinkApply, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.Apply"));
                mDescManager.AddControl(ImageLinkCancel, StaticManagers.StringManager.GetString("MonitorAdjustPanel.Description.Cancel"));
            }
        }

        private void ParentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The surrounding window is being closed, like the entire power desk for example.
            DeactivateMonitorAdjust();
        }
        private void PanelMonitorAdjust_VisibleChanged(object sender, System.EventArgs e)
        {
            // Showing the page starts a session against the current mode, while hiding it ends the
            // session and unregisters events.
            if (Visible)
                InitAdjusting();
            else
                DeactivateMonitorAdjust();
            // Any countdown in progress is dropped whenever visibility changes, in either
            // direction.
            ResetProgressBarAndTimer(false);
        }

        /// <summary>
        /// Captures the mode that Validate checks against. Controls are refreshed only if the
        /// starting state could be saved.
        /// </summary>
        private void InitAdjusting()
        {
            mCurrentMode = mSourceOutput.PowerDeskCompatibleDisplay.Mode;
            // Adjusting is switched on before the state is saved, so the saved state is the
            // starting point that the revert timer restores.
            mMonitorAdjuster.Adjusting = true;
            if (mMonitorAdjuster.SaveCurrentAdjustmentState())
            {
                UpdateAllControls(false, false);
            }
        }

        /// <summary>
        /// forceResetToEnable turns Reset on regardless of CurrentModeCustomized; forceOKToEnable
        /// turns OK on even with no pending changes, except after a reset, when Apply and OK stay
        /// off.
        /// </summary>
        private void UpdateAllControls(bool forceResetToEnable, bool forceOKToEnable)
        {
            // The wait cursor is set after this return, so an early exit never leaves it stuck.
            if (mMonitorAdjuster == null)
                return;

            // When we need to update all sometimes this can take a while so we put the wait cursor
            this.Cursor = Cursors.WaitCursor;

            // Update buttons enabled status
            LinkButtonExpandVertical.Enabled = mMonitorAdjuster.CanExpandVertical;
            // Each direction button follows its Can property on the adjuster, so a button is
            // disabled once the adjuster reports that limit is reached.
            LinkButtonShrinkVertical.Enabled = mMonitorAdjuster.CanShrinkVertical;
            LinkButtonExpandHorizontal.Enabled = mMonitorAdjuster.CanExpandHorizontal;
            LinkButtonShrinkHorizontal.Enabled = mMonitorAdjuster.CanShrinkHorizontal;
            LinkButtonMoveRight.Enabled = mMonitorAdjuster.CanMoveRight;
            LinkButtonMoveDown.Enabled = mMonitorAdjuster.CanMoveDown;
            LinkButtonMoveLeft.Enabled = mMonitorAdjuster.CanMoveLeft;
            LinkButtonMoveUp.Enabled = mMonitorAdjuster.CanMoveUp;

            // Update apply and ok link enable statuses
            if (mCustomizationsReset)
            {
                // After a reset there is nothing to apply, so Apply and OK stay disabled until a
                // new command clears mCustomizationsReset.
                ImageLinkApply.Enabled = false;
                ImageLinkOK.Enabled = false;
            }
            else
            {
                // Apply is enabled exactly when edits are pending. Example: one move sets
                // mChangesMade, so Apply turns on, and a successful Apply clears it, so Apply
                // turns off.
                ImageLinkApply.Enabled = mChangesMade;
                if (forceOKToEnable)
                    ImageLinkOK.Enabled = true;
                else
                    ImageLinkOK.Enabled = mChangesMade;
            }
            // Reset is forced on after any command, because the current mode then differs from its
            // saved customization.
            if (forceResetToEnable)
                ImageLinkResetAdjustments.Enabled = true;
            else
                ImageLinkResetAdjustments.Enabled = mMonitorAdjuster.CurrentModeCustomized;

            // Update the refresh rate
            UpdatePruningWarning();
            // Both warnings are re-evaluated on every full update, since a command or an external
            // change can alter them.
            UpdateMerge3OrMoreWarning();
            // mInternalUpdate stops the MouseUp and Leave handlers from treating this programmatic
            // assignment as a user change. It must be cleared again after the assignment.
            mInternalUpdate = true;
            // NumericUpDown throws if the value lies outside 30..200, so the adjuster's rate must
            // fall in the range set in InitializeComponent.
            NumericUpDownRefreshRate.Value = mMonitorAdjuster.RefreshRate;
            // Clearing here means later spinner changes made by the user are applied again through
            // MouseUp or Leave.
            mInternalUpdate = false;

            this.Cursor = Cursors.Default;
        }

        private void UpdatePruningWarning()
        {
            if (mMonitorAdjuster == null)
                return;

            // The warning panel is shown only while the adjuster reports the picture outside the
            // Windows pruning range, and is hidden otherwise.
            PanelPruningWarning.Visible = mMonitorAdjuster.OutsideWindowsPruning;
        }

        private void UpdateMerge3OrMoreWarning()
        {
            // Adapter settings are re-read on every call, so a desktop mode changed elsewhere
            // shows up on the next update. The call uses mSourceOutput, so InitialDevice must have
            // been set.
            IPowerDeskCompatibleAdapterSettings adapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mSourceOutput.PowerDeskCompatibleAdapter);

            // The warning is shown only for these three adapter desktop modes.
            PanelMerge3OrMoreWarning.Visible = (adapterSettings.DesktopMode == DesktopMode.Merge3 ||
                                               adapterSettings.DesktopMode == DesktopMode.Merge4x1 ||
                                               adapterSettings.DesktopMode == DesktopMode.Merge2x2);
        }

        /// <summary>
        /// Always stops and zeroes first, so a restart never continues a countdown already in
        /// progress. PanelTimer is enabled only while the countdown runs.
        /// </summary>
        private void ResetProgressBarAndTimer(bool restartTimer)
        {
            // Stopping the timer before zeroing the bar keeps a pending tick from stepping a bar
            // that is being reset.
            TimerRevert.Stop();
            ProgressBarAcceptSettings.Value = (int)0;
            // Disabling the panel also disables the DontRevert link while no countdown is running.
            this.PanelTimer.Enabled = false;
            if (restartTimer)
            {
                TimerRevert.Start();
                this.PanelTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Every successful move, resize or rate change passes through here. It enables Reset and
        /// restarts the revert countdown from zero, so each further step gives a fresh full
        /// countdown.
        /// </summary>
        private void UpdateAfterCommand()
        {
            // Setting mChangesMade enables Apply and OK, and clearing mCustomizationsReset leaves
            // the post-reset state in which both were disabled.
            mChangesMade = true;
            mCustomizationsReset = false;
            // Reset is forced on because the mode has just been changed away from its saved
            // customization.
            UpdateAllControls(true, false);
            ResetProgressBarAndTimer(true);
        }
        /// <summary>
        /// Exceptions are logged and swallowed, since this also runs from Closing and from hiding
        /// the page, where throwing would disrupt the whole window.
        /// </summary>
        private void DeactivateMonitorAdjust()
        {
            try
            {
                // Events are unregistered only while a session is active, so an idle page keeps
                // its subscriptions.
                if (mMonitorAdjuster != null && mMonitorAdjuster.Adjusting)
                {
                    (this as IPowerDeskPage).UnregisterEventsWhenBecomeNotVisible();

                    mMonitorAdjuster.Adjusting = false;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }
        /// <summary>
        /// Each test masks one flag, so a change set holding several flags is handled by the first
        /// matching branch. Example: State together with Attributes cancels the page and does no
        /// control refresh.
        /// </summary>
        private void AdjustmentChanged(object sender, FeatureChanges changes)
        {
            // Notifications raised by this page itself are ignored, so its own commands do not
            // cancel or refresh the page.
            if (sender != this)
            {
                // The first matching branch wins. An adjusting-state or availability change always
                // closes the page, even when display attributes changed as well.
                if (((changes & FeatureChanges.State) == FeatureChanges.State) ||
                    ((changes & FeatureChanges.AdjustableAttributes) == FeatureChanges.AdjustableAttributes))
                {
                    // CancelOperation clears pending changes before returning to the previous sub
                    // panel.
                    CancelOperation();
                }
                else if (((changes & FeatureChanges.Attributes) == FeatureChanges.Attributes))
                {
                    // A change made elsewhere refreshes the controls and drops any countdown,
                    // since its restore point no longer matches what is shown.
                    UpdateAllControls(false, false);
                    ResetProgressBarAndTimer(false);
                }
                else if (((changes & FeatureChanges.Availability) == FeatureChanges.Availability) && !mMonitorAdjuster.Adjusting)
                {
                    // An availability change closes the page only when no session is active;
                    // during adjusting it is ignored.
                    ClosePanel();
                }
            }
        }
        private void NumericUpDownRefreshRate_ValueChanged(object sender, EventArgs e)
        {
            // Runs on every value change, including those set in code, and blocks the UI thread
            // for 100 ms each time. The step itself is applied from MouseUp or Leave, not here.
            System.Threading.Thread.Sleep(100);
        }
        /// <summary>
        /// MouseUp covers changes made with the spinner arrows, while Leave covers keyboard changes
        /// that are committed when focus moves away.
        /// </summary>
        private void NumericUpDownRefreshRate_MouseUp(object sender, EventArgs e)
        {
            // A programmatic value set through mInternalUpdate is skipped, so UpdateAllControls
            // and CancelRefreshSet never send a rate back to the adjuster.
            if (mMonitorAdjuster == null || mInternalUpdate)
                return;

            // Clicking the spinner without changing the value must not restart the revert
            // countdown or mark the page as changed.
            if (mMonitorAdjuster.RefreshRate == NumericUpDownRefreshRate.Value)
                return;

            try
            {
                // The decimal value is cast to int for the adjuster; success marks the page
                // changed and restarts the countdown.
                mMonitorAdjuster.RefreshRate = (int)NumericUpDownRefreshRate.Value;
                UpdateAfterCommand();
            }
            catch (DriverStateInvalidException ex)
            {
                // A driver-state error is only logged and the spinner keeps its new value, while
                // any other failure also rolls the spinner back through CancelRefreshSet.
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                CancelRefreshSet();
            }
        }

        private void TimerRevert_Tick(object sender, EventArgs e)
        {
            // A tick without an adjuster does nothing, and the bar stays where it is.
            if (mMonitorAdjuster == null)
                return;

            ProgressBarAcceptSettings.PerformStep();
            // The state is restored only once the bar reaches its maximum. If the restore fails,
            // the timer keeps ticking and PerformStep leaves the value at the maximum, so the
            // restore is retried every second.
            if ((ProgressBarAcceptSettings.Value == ProgressBarAcceptSettings.Maximum) &&
                 mMonitorAdjuster.RestoreCurrentAdjustmentState())
            {
                // Passing mChangesMade keeps Reset enabled after a revert whenever there were
                // unapplied edits in this session.
                UpdateAllControls(mChangesMade, false);
                ResetProgressBarAndTimer(false);
            }
        }

        /// <summary>
        /// Keeping the settings makes the current state the new restore point without saving the
        /// mode customization, so mChangesMade stays set and Apply remains available.
        /// </summary>
        private void ImageLinkDontRevert_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster == null)
                return;

            if (mMonitorAdjuster.SaveCurrentAdjustmentState())
            {
                // The countdown stops only if the save succeeded; otherwise it keeps running
                // toward the restore.
                ResetProgressBarAndTimer(false);
            }
        }
        private void NumericUpDownRefreshRate_Leave(object sender, EventArgs e)
        {
            if (mMonitorAdjuster == null || mInternalUpdate)
                return;

            try
            {
                // Despite its name, the variable holds the adjuster's current refresh rate, which
                // is compared with the spinner value.
                int mode = mMonitorAdjuster.RefreshRate;
                if (mode != (int)NumericUpDownRefreshRate.Value)
                {
                    mMonitorAdjuster.RefreshRate = (int)NumericUpDownRefreshRate.Value;
                    UpdateAfterCommand();
                }
            }
            catch (DriverStateInvalidException ex)
            {
                // As in MouseUp, driver-state errors are only logged, and other errors roll the
                // spinner back.
                Log.WriteException(ex);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                CancelRefreshSet();
            }
        }

        /// <summary>
        /// The spinner is reset to the adjuster's actual rate without triggering another set, then
        /// focused with a beep so the user sees the rejection.
        /// </summary>
        private void CancelRefreshSet()
        {
            // Without an adjuster the spinner keeps its value, but it is still focused and the
            // beep still plays.
            if (mMonitorAdjuster != null)
            {
                // Rollback the rate set if is fails
                mInternalUpdate = true;
                NumericUpDownRefreshRate.Value = mMonitorAdjuster.RefreshRate;
                mInternalUpdate = false;
            }

            NumericUpDownRefreshRate.Focus();
            // MessageBeep with -1 plays the standard simple beep.
            Win32Wrapper.Win32Windows.MessageBeep(-1);
        }

        private void ClosePanel()
        {
            // Like Load, this relies on the page being hosted inside a FormControlPanel. If
            // showing the previous sub panel hides this page, VisibleChanged then ends the
            // adjusting session.
            FormControlPanel ctrlPanel = (FormControlPanel)TopLevelControl;
            ctrlPanel.ShowPreviousSubPanel();
        }
        private void CancelOperation()
        {
            // CancelOperation itself restores nothing. Cancel restores the customization before
            // calling it, and OK saves before calling it.
            mChangesMade = false;
            ClosePanel();
        }

        /// <summary>
        /// Each move and resize handler calls UpdateAfterCommand only when the adjuster reports the
        /// step as made. A step that is not made leaves the controls and any running countdown
        /// unchanged.
        /// </summary>
        private void LinkButtonMoveUp_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.MoveUp())
            {
                UpdateAfterCommand();
            }
        }

        private void LinkButtonMoveRight_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.MoveRight())
            {
                UpdateAfterCommand();
            }
        }
        /// <summary>
        /// Same pattern as moving up, with the downward step.
        /// </summary>
        private void LinkButtonMoveDown_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.MoveDown())
            {
                UpdateAfterCommand();
            }
        }

        private void LinkButtonMoveLeft_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.MoveLeft())
            {
                UpdateAfterCommand();
            }
        }

        private void LinkButtonShrinkVertical_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.ShrinkVertical())
            {
                UpdateAfterCommand();
            }
        }

        /// <summary>
        /// Same pattern as the shrink handler, enlarging the picture vertically.
        /// </summary>
        private void LinkButtonExpandVertical_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.ExpandVertical())
            {
                UpdateAfterCommand();
            }
        }

        private void LinkButtonShrinkHorizontal_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.ShrinkHorizontal())
            {
                UpdateAfterCommand();
            }
        }

        /// <summary>
        /// Same pattern as the horizontal shrink, enlarging the picture horizontally.
        /// </summary>
        private void LinkButtonExpandHorizontal_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster != null && mMonitorAdjuster.ExpandHorizontal())
            {
                UpdateAfterCommand();
            }
        }

        private void ImageLinkResetAdjustments_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster == null)
                return;

            // The three calls short-circuit in order. If the reset or delete fails, no state is
            // saved and the flags stay unchanged.
            if (mMonitorAdjuster.ResetCurrentModeCustomization() &&
                mMonitorAdjuster.DeleteCurrentModeCustomization() &&
                mMonitorAdjuster.SaveCurrentAdjustmentState())
            {
                // Together these disable Apply and OK in UpdateAllControls while still marking
                // that something happened, until the next command clears mCustomizationsReset.
                mCustomizationsReset = true;
                // mChangesMade stays set so that OK still saves state, while mCustomizationsReset
                // keeps Apply and OK disabled in UpdateAllControls.
                mChangesMade = true;

                UpdateAllControls(false, false);
                // The reset result is already saved as the restore point, so no revert countdown
                // is needed.
                ResetProgressBarAndTimer(false);
            }
        }

        private void ImageLinkCancel_Click(object sender, System.EventArgs e)
        {
            // Unlike the other handlers, this one has no null check on mMonitorAdjuster.
            mMonitorAdjuster.RestoreCurrentModeCustomization();
            // Restoring the customization before closing leaves the output with its last saved
            // adjustments, not the unapplied ones.
            CancelOperation();
        }

        private void ImageLinkApply_Click(object sender, System.EventArgs e)
        {
            if (mMonitorAdjuster == null)
                return;

            // Cleared only after a successful save, so a failed save keeps the pending edits. The
            // countdown is stopped either way.
            if (mMonitorAdjuster.SaveCurrentModeCustomization() &&
                mMonitorAdjuster.SaveCurrentAdjustmentState())
            {
                // Clearing the flag disables Apply, and it also means a later OK only closes the
                // panel without saving again.
                mChangesMade = false;
                // OK is forced on even though mChangesMade is now false, which lets the user leave
                // with OK after applying.
                UpdateAllControls(false, true);
            }
            // Stopping the countdown even after a failed save means the adjuster is not reverted
            // automatically.
            ResetProgressBarAndTimer(false);
        }

        private void ImageLinkOK_Click(object sender, System.EventArgs e)
        {
            // With no pending changes, OK only closes the panel and saves nothing.
            if (mMonitorAdjuster != null && mChangesMade)
            {
                // The results of both saves are not checked, so the panel closes even if a save
                // fails.
                mMonitorAdjuster.SaveCurrentModeCustomization();
                mMonitorAdjuster.SaveCurrentAdjustmentState();
            }
            // Clearing the flag makes sure a later session does not start with Apply and OK
            // disabled by an earlier reset.
            mCustomizationsReset = false;
            CancelOperation();
        }

        #endregion Events receivers

        #region Fields & properties

        //-------------------------------------------------------------------------

        private bool mEventsRegistred = false;

        /// <summary>
        /// Null until InitialDevice is set. Validate, InitAdjusting and UpdateMerge3OrMoreWarning
        /// use it without a null check, so the host must set the device first.
        /// </summary>
        private IAttachedOutput mSourceOutput;
        /// <summary>
        /// The mode captured at InitialDevice and at each session start, which Validate compares
        /// with the system mode for size and pixel depth.
        /// </summary>
        private Mode mCurrentMode;

        //-------------------------------------------------------------------------

        private MonitorAdjuster mMonitorAdjuster;
        /// <summary>
        /// True while edits exist that have not been applied. It drives Apply and OK, decides
        /// whether OK saves, and is cleared by Apply, by a new device and by CancelOperation.
        /// </summary>
        private bool mChangesMade;
        /// <summary>
        /// True only after a successful reset and until the next command. While it is set, Apply
        /// and OK are disabled.
        /// </summary>
        private bool mCustomizationsReset;
        /// <summary>
        /// Set only around programmatic assignments to the spinner, so the MouseUp and Leave
        /// handlers skip them.
        /// </summary>
        private bool mInternalUpdate;

        //-------------------------------------------------------------------------

        private Form mParentForm;
        /// <summary>
        /// Set in Load from the hosting control panel; it may be null, in which case no
        /// descriptions are registered.
        /// </summary>
        private ControlDescriptionManager mDescManager;

        /// <summary>
        /// The cache read by the DefaultImage property, filled on first access.
        /// </summary>
        private Image mDefaultImage;

        #endregion Fields & properties
    }
}
