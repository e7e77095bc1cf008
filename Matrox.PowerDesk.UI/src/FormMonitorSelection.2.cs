/*
 * A dialog that lets the user pick a desktop display, or one output of a multi-output display,
 * from a rendered device view, and reports the choice through DesktopIndex and
 * RelativeOutputIndex. A caller can preset the choice with SelectMonitor before showing the form.
 * Each time the form becomes visible, a fresh DeviceViewManager is built and SelectInitialMonitor
 * reconciles the preset with what the view contains, falling back to a default. Click events from
 * the view update the two selection fields and the description label. OK closes with
 * DialogResult.OK only when a display is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;
using System.Runtime;
using Microsoft.Win32;


namespace Matrox.PowerDesk.UI
{
    public class FormMonitorSelection : Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label LabelMonitorDescription;
        private RenderPanel PanelDeviceView;
        private ImageLink ImageLinkOK;
        private Label LabelMonitor;
        private string mDisplaySingle = null;
        private string mDisplayMerge = null;

        /// <summary>
        /// The current selection. When an output is selected, the display is kept equal to that
        /// output's parent display, so DesktopIndex and RelativeOutputIndex describe the same
        /// device; a null output means a whole display is selected.
        /// </summary>
        private IAttachedDisplay mSelectedAttDisplay = null;
        private IAttachedOutput mSelectedAttOutput = null;

        private Size mOrgAutoScaleBaseSize;

        private DeviceViewManager mView;

        /// <summary>
        /// Static events such as SystemEvents.UserPreferenceChanged hold a delegate to this form,
        /// so they must be unhooked here; otherwise the disposed form stays reachable and its
        /// handlers keep running.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                if (mView != null)
                {
                    mView.AttachedOutputClicked -= new DeviceViewManager.AttachedOutputClickHandler(FormMonitorSelection_AttachedOutputClicked);

                    mView.DisplayClicked -= new DeviceViewManager.DisplayClickHandler(FormMonitorSelection_AttachedDisplayClicked);

                    mView.Dispose();
                }
                CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
                SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMonitorSelection));
            LabelMonitorDescription = new System.Windows.Forms.Label();
            LabelMonitor = new Label();
            ImageLinkOK = new SolleNix.ImageLink();
            PanelDeviceView = new SolleNix.RenderPanel();
            SuspendLayout();
            // 
            // LabelMonitorDescription
            // 
            resources.ApplyResources(LabelMonitorDescription, "LabelMonitorDescription");
            LabelMonitorDescription.Name = "LabelMonitorDescription";
            // 
            // LabelMonitor
            // 
            resources.ApplyResources(LabelMonitor, "LabelMonitor");
            LabelMonitor.Name = "LabelMonitor";
            // 
            // ImageLinkOK
            // 
            ImageLinkOK.ActiveLinkColor = SystemColors.ControlText;
            resources.ApplyResources(ImageLinkOK, "ImageLinkOK");
            ImageLinkOK.HoveringImage = ((System.Drawing.Image)(Properties.Resources.TaskButton_hot));
            ImageLinkOK.HoverLinkColor = SystemColors.HotTrack;
            ImageLinkOK.Image = ((System.Drawing.Image)(Properties.Resources.TaskButton));
            ImageLinkOK.LinkColor = SystemColors.ControlText;
            ImageLinkOK.Name = "ImageLinkOK";
            ImageLinkOK.TabStop = true;
            ImageLinkOK.Click += new System.EventHandler(ImageLinkOK_Click);
            // 
            // PanelDeviceView
            // 
            PanelDeviceView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(67)), ((System.Byte)(78)), ((System.Byte)(203)));
            PanelDeviceView.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(PanelDeviceView, "PanelDeviceView");
            PanelDeviceView.DoubleBuffered = true;
            PanelDeviceView.Name = "PanelDeviceView";
            PanelDeviceView.TabStop = true;
            // 
            // FormMonitorSelection
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
            resources.ApplyResources(this, "$this");
            ControlBox = false;
            Controls.Add(LabelMonitor);
            Controls.Add(ImageLinkOK);
            Controls.Add(LabelMonitorDescription);
            Controls.Add(PanelDeviceView);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormMonitorSelection";
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            VisibleChanged += new System.EventHandler(this.FormMonitorSelection_VisibleChanged);
            ResumeLayout(false);
        }

        private SolleNix.FormPalettizedWorkAround mPaletteFix = new SolleNix.FormPalettizedWorkAround();
        

        public FormMonitorSelection()
            : base()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            LabelMonitor.Text = "";

            // The designer-applied base size is saved before any later scaling changes
            // AutoScaleBaseSize.
            mOrgAutoScaleBaseSize = AutoScaleBaseSize;

            PanelDeviceView.AllowBackgroundPaint(false);

            // Display and colour changes re-run the palette correction done just below; Dispose
            // removes both subscriptions.
            CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
            SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);

            mPaletteFix.UpdateControlColor(this, SolleNix.FormPalettizedWorkAround.RunningIn8Bpp, true);
        }

        /// <summary>
        /// Format string for a display with one output, read from the string manager on first use
        /// and cached afterwards; UpdateText fills {0} with the desktop index and {1}, {2} with the
        /// area's X and Y.
        /// </summary>
        private string DisplaySingle 
        {
            get
            { 
                if (this.mDisplaySingle == null)
                {
                    this.mDisplaySingle = StaticManagers.StringManager.GetString("FormMonitorSelection.DisplaySingle");
                }
                return this.mDisplaySingle;
            }
        }

        /// <summary>
        /// Format string for an output of a multi-output display, lazily cached like DisplaySingle;
        /// UpdateText fills {0} desktop index, {1} output letter, {2}, {3} area X and Y.
        /// </summary>
        private string DisplayMerge 
        {
            get
            { 
                if (this.mDisplayMerge == null)
                {
                    this.mDisplayMerge = StaticManagers.StringManager.GetString("FormMonitorSelection.DisplayMerge");
                }
                return this.mDisplayMerge;
            }
        }


        /// <summary>
        /// Presets the selection; call it before the form is shown, since the VisibleChanged
        /// handler reads these fields. If no display has the given desktop index, both fields stay
        /// null and the default is chosen later.
        /// </summary>
        public void SelectMonitor(int windowsDisplayId, int outputIndex)
        {
            mSelectedAttDisplay = null;
            mSelectedAttOutput = null;

            foreach (IAttachedDisplay chain in AttachedDisplay.All)
            {
                if (chain.DesktopIndex == windowsDisplayId)
                {
                    mSelectedAttDisplay = chain;
                    // An incompatible display is still kept as the selection, only without an
                    // output.
                    if (!PowerDeskCompatibleDisplay.IsCompatible(chain))
                        break;
                    IPowerDeskCompatibleDisplay driverDevice = PowerDeskCompatibleDisplay.FromDisplay(chain);
                    foreach (IAttachedOutput connector in driverDevice.AttachedOutputs)
                    {
                        Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator translator = new Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator(driverDevice);
                        int realIndex = 0;
                        // outputIndex is the user-facing number; it is mapped to the driver's real
                        // index and compared with each connector's Index. If no connector matches
                        // or translation fails, the output stays null.
                        if (translator.GetRealIndex(outputIndex, ref realIndex)
                            && realIndex == connector.Index)
                        {
                            mSelectedAttOutput = connector;
                            break;
                        }
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// Requires a selected display; it is non-null whenever the form closes with
        /// DialogResult.OK.
        /// </summary>
        internal int DesktopIndex
        {
            get 
            { 
                return mSelectedAttDisplay.DesktopIndex;
            }
        }


        /// <summary>
        /// Returns 0 both when no output is selected and when the translator cannot map the
        /// output's index back to a user-facing number.
        /// </summary>
        internal int RelativeOutputIndex
        {
            get
            { 
                if (mSelectedAttOutput == null)
                    return 0;
                IPowerDeskCompatibleDisplay driverDevice = mSelectedAttOutput.PowerDeskCompatibleDisplay;
                Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator translator = new Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator(driverDevice);
                int relativeIndex = 0;
                if (!translator.GetUserFriendlyIndex(mSelectedAttOutput.Index, ref relativeIndex))
                    return 0;
                return relativeIndex;
            }
        }

        /// <summary>
        /// A DriverStateInvalidException raised while reapplying colours is logged and swallowed so
        /// it does not escape the display-change event.
        /// </summary>
        private void DisplayChanged(object sender, EventArgs args)
        {
            try
            {
                mPaletteFix.UpdateControlColor(this, SolleNix.FormPalettizedWorkAround.RunningIn8Bpp, true);
                this.Invalidate();
            }
            catch (DriverStateInvalidException ex)
            {
                Log.WriteException(ex);
            }
        }

        /// <summary>
        /// Only colour preference changes while running in 8 bpp trigger a repaint; other
        /// categories are ignored.
        /// </summary>
        private void UserPreferenceChangedHandler(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs args)
        {
            // Listen to the this event to detect user preference changes to fix a bug with 8bpp
            if (args.Category == UserPreferenceCategory.Color &&
                SolleNix.FormPalettizedWorkAround.RunningIn8Bpp)
            {
                mPaletteFix.UpdateControlColor(this, true, true);
                this.Invalidate();
            }
        }

        /// <summary>
        /// A new DeviceViewManager is created every time the form becomes visible. A form shown
        /// more than once builds a new view and event hookup on each showing, after the previous
        /// view is unhooked and disposed.
        /// </summary>
        private void FormMonitorSelection_VisibleChanged(object sender, EventArgs e)
        {
            // Create the device view only when the form is visible.
            if (this.Visible)
            {
                if (mView != null)
                {
                    mView.AttachedOutputClicked -= new DeviceViewManager.AttachedOutputClickHandler(FormMonitorSelection_AttachedOutputClicked);
                    mView.DisplayClicked -= new DeviceViewManager.DisplayClickHandler(FormMonitorSelection_AttachedDisplayClicked);
                    mView.Dispose();
                }
                mView = new DeviceViewManager(PanelDeviceView, DeviceViewDesktopComponentsToShow.ShowOutputs);

                mView.AttachedOutputClicked += new DeviceViewManager.AttachedOutputClickHandler(FormMonitorSelection_AttachedOutputClicked);

                mView.DisplayClicked += new DeviceViewManager.DisplayClickHandler(FormMonitorSelection_AttachedDisplayClicked);

                // Only desktop components are shown and selectable; adapters and outputs are
                // hidden and cannot be picked directly.
                mView.DesktopComponentsVisible = true;

                mView.AdaptersVisible = false;

                mView.OutputsVisible = false;

                mView.MakeAllAdaptersSelectable(false);
                mView.MakeAllDesktopComponentsSelectable(true);
                mView.MakeAllOutputsSelectable(false);

                // Runs after the new view exists, because SelectInitialMonitor looks up devices in
                // mView.
                SelectInitialMonitor();
            }
        }

        /// <summary>
        /// An output selection wins if the view still contains it, and the display is then reset to
        /// that output's parent. Otherwise the output is cleared and the display is kept if
        /// present; if neither is found, SelectDefault picks one.
        /// </summary>
        private void SelectInitialMonitor()
        {
            if (mSelectedAttOutput != null)
            {
                foreach (IAttachedOutput attachedOutput in mView.AttachedOutputs)
                {
                    if (attachedOutput.Equals(mSelectedAttOutput))
                    {
                        mSelectedAttDisplay = mSelectedAttOutput.PowerDeskCompatibleDisplay;
                        mView.SelectDevice(attachedOutput);
                        return;
                    }
                }
            }

            mSelectedAttOutput = null;

            if (mSelectedAttDisplay != null)
            {
                foreach (IAttachedDisplay attachedDisplay in mView.Displays)
                {
                    if (attachedDisplay.Equals(mSelectedAttDisplay))
                    {
                        mView.SelectDevice(attachedDisplay);
                        return;
                    }
                }
            }
            mSelectedAttDisplay = null;

            SelectDefault();
        }

        /// <summary>
        /// Prefers the view's first output, then its first display. With neither, it throws
        /// ApplicationException, which propagates out of the VisibleChanged handler.
        /// </summary>
        private void SelectDefault()
        {
            if (mView.AttachedOutputs.Length > 0)
            {
                mSelectedAttDisplay = mView.AttachedOutputs[0].PowerDeskCompatibleDisplay;
                mSelectedAttOutput = mView.AttachedOutputs[0];

                mView.SelectDevice(mView.AttachedOutputs[0]);
            }
            else if (mView.Displays.Length > 0)
            {
                mSelectedAttDisplay = mView.Displays[0];
                mSelectedAttOutput = null;

                mView.SelectDevice(mView.Displays[0]);
            }
            else
            {
                throw new ApplicationException("No attached Display or Output in this system.");
            }
        }

        /// <summary>
        /// Worked values: 0.5 gives 0.58, 0.95 snaps to 1, 1.005 is returned unchanged, and 1.05
        /// gives 1.13.
        /// </summary>
        private float AdjustScale(float scale)
        {
            if (scale < 0.92)
                return scale + 0.08f;
            else if (scale < 1)
                return 1;
            else if (scale > 1.01)
                return scale + 0.08f;
            return scale;
        }

        private void FormMonitorSelection_AttachedOutputClicked(object sender, DeviceViewManager.AttachedOutputClickEventArgs e)
        {
            mSelectedAttOutput = e.AttachedOutput;
            // The parent display is taken from the output so the two selection fields stay
            // consistent.
            mSelectedAttDisplay = e.AttachedOutput.PowerDeskCompatibleDisplay;
            UpdateText(e.AttachedOutput.Area);
        }

        private void FormMonitorSelection_AttachedDisplayClicked(object sender, DeviceViewManager.DisplayClickEventArgs e)
        {
            // Clicks on displays not attached to the desktop leave the selection and label
            // unchanged.
            if (e.Display.AttachedToDesktop)
            {
                mSelectedAttDisplay = e.Display;
                mSelectedAttOutput = null;
                UpdateText(e.Display.Area);
            }
        }

        private void UpdateText(Rectangle area)
        {
            // Returns early without touching the label when no display is selected.
            object[] parameters = null;

            if (mSelectedAttDisplay == null)
                return;

            // The merge text, with an output letter, is used only when the selected output's
            // display has more than one output; a single-output display or a whole-display
            // selection uses the single text.
            if (mSelectedAttOutput != null && mSelectedAttOutput.PowerDeskCompatibleDisplay.AttachedOutputs.Length > 1)
            {
                Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator translator = new Matrox.PowerDesk.Devices.Util.UserFriendlyOutputIndexTranslator(mSelectedAttOutput.PowerDeskCompatibleDisplay);
                int outputIndex = 0;
                // If translation fails, outputIndex stays 0 before it is turned into a letter.
                translator.GetUserFriendlyIndex(mSelectedAttOutput.Index, ref outputIndex);

                parameters = new object[] { mSelectedAttDisplay.DesktopIndex, Conversions.IntIndexToChar(outputIndex), area.X, area.Y };

                LabelMonitorDescription.Text = string.Format(DisplayMerge, parameters);
            }
            else
            {
                parameters = new object[] { mSelectedAttDisplay.DesktopIndex, area.X, area.Y };

                LabelMonitorDescription.Text = string.Format(DisplaySingle, parameters);
            }
        }

        private void ImageLinkOK_Click(object sender, EventArgs e)
        {
            // Cancel is returned when nothing is selected, so callers can read DesktopIndex only
            // after OK.
            if (mSelectedAttDisplay != null)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            
            Close();
        }
    }
}
