/*
 * Shows a page of video-on-TV picture controls (brightness, contrast, hue, saturation, gamma,
 * anti-flicker and a black-and-white check box) for one adapter, and writes every user change to
 * the device at once. When the page becomes visible, or its device changes while visible, it opens
 * an overlay window over the TV output, binds each adjustable proc amp to its control through the
 * control's Tag, snapshots the device's current values, and refreshes the value labels and the
 * Reset and Restore links. Those steps run in that order: the label refresh walks the Tags set by
 * the binding step and compares against the snapshot. The Reset and Cancel links, and the host
 * form closing, write the snapshot back; Restore writes each proc amp's Default. While the code
 * itself moves a control, mInternalUpdate stays true so the change handlers do not write back to
 * the device.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SolleNix;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;


namespace Matrox.PowerDesk.UI
{
	#region PanelVideoPlaybackOnTV

	/// <summary>
	/// Summary description for PanelVideoPlaybackOnTV.
	/// </summary>
    internal class PanelVideoPlaybackOnTV : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{

        #region Fields
        /// <summary>
        /// True while the DisplayChanged and parent-form Closing handlers are attached, so
        /// registering twice adds nothing and unregistering without a prior register removes
        /// nothing.
        /// </summary>
        private bool                                    mEventsRegistred    = false;

        /// <summary>
        /// Cached page image, read from resources on the first DefaultImage call and reused
        /// afterwards.
        /// </summary>
        private System.Drawing.Image                    mDefaultImage       = null;

        /// <summary>
        /// Adapter whose proc amps are shown, assigned only by the InitialDevice setter; most
        /// methods dereference it without a null check, so it must be set before the page becomes
        /// visible.
        /// </summary>
        private IPowerDeskCompatibleAdapter             mAdapter            = null;
        /// <summary>
        /// Set while the code itself assigns track bar values or check box states, so
        /// TrackBar_ValueChanged and CheckBox_CheckedChanged return at once instead of writing to
        /// the device; each method that sets it clears it after its catch blocks.
        /// </summary>
        private bool                                    mInternalUpdate     = false;

        /// <summary>
        /// Snapshot of device values keyed by ProcAmpType with boxed int values, rebuilt on each
        /// visibility or display change; while null, Reset does nothing and no control counts as
        /// changed from the original.
        /// </summary>
        private Hashtable                               mProcAmpOriginalValue = null;

        /// <summary>
        /// Taken from the top-level form in Load and filled with one description per control.
        /// </summary>
        private ControlDescriptionManager               mDescManager        = null;

        /// <summary>
        /// Overlay window covering the TV output while the page is visible; null when none is open,
        /// which is also what lets InitOverlayWndManager create a new one.
        /// </summary>
        private OverlayWindowManager                    mOverlayWndManager  = null;

        /// <summary>
        /// Form that hosts this control, found in Load; its Closing event writes the snapshot back,
        /// and the register and unregister methods skip that hookup while this is still null.
        /// </summary>
        private Form                                    mParentForm         = null;
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Each proc-amp panel holds a name label, the track bar or check box and, for track bars,
        /// a value label; the logic finds these by walking PanelProcAmps and each panel's children,
        /// not by these field names.
        /// </summary>
        private System.Windows.Forms.Label              LabelGammaValue;
		private System.Windows.Forms.Label              LabelGamma;
		private System.Windows.Forms.TrackBar           TrackBarGamma;
        private System.Windows.Forms.Panel              PanelGamma;
        private System.Windows.Forms.Panel              PanelSaturation;
        private System.Windows.Forms.Label              LabelSaturationValue;
        private System.Windows.Forms.Label              LabelSaturation;
        private System.Windows.Forms.TrackBar           TrackBarSaturation;
        private System.Windows.Forms.Panel              PanelHue;
        private System.Windows.Forms.Label              LabelHue;
        private System.Windows.Forms.TrackBar           TrackBarHue;
        private System.Windows.Forms.Panel              PanelContrast;
        private System.Windows.Forms.Label              LabelContrast;
        private System.Windows.Forms.TrackBar           TrackBarContrast;
        private System.Windows.Forms.Label              LabelContrastValue;
        private System.Windows.Forms.Panel              PanelBrightness;
        private System.Windows.Forms.Label              LabelBrightnessValue;
        private System.Windows.Forms.Label              LabelBrightness;
        private System.Windows.Forms.TrackBar           TrackBarBrightness;
        private System.Windows.Forms.Panel              PanelProcAmps;
        private System.Windows.Forms.Label              LabelHueValue;
        private System.Windows.Forms.Panel              PanelAntiFlicker;
        private System.Windows.Forms.Label              LabelAntiflickerValue;
        private System.Windows.Forms.Label              LabelAntiFlicker;
        private System.Windows.Forms.TrackBar           TrackBarAntiFlicker;
        private System.Windows.Forms.CheckBox           CheckBoxBlackAndWhite;
        private System.Windows.Forms.Panel              PanelBlackAndWhite;

        #region FormDesigner generated code
		/// <summary>
		/// Reset and Restore are enabled or disabled by UpdateImageLinksAndLabelValue; OK and
		/// Cancel are always enabled by the shown code.
		/// </summary>
		private SolleNix.ImageLink ImageLinkCancel;
		private SolleNix.ImageLink ImageLinkOK;
		private SolleNix.ImageLink ImageLinkReset;
		private SolleNix.ImageLink ImageLinkRestoreFactoryDefaults;
		/// <summary>
		/// Designer component container, disposed in Dispose when not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

        #endregion

        #region constructor/dispose

		/// <summary>
		/// Only builds the designer controls; binding to a device waits for InitialDevice and for
		/// the page to become visible.
		/// </summary>
		public PanelVideoPlaybackOnTV()
		{
			InitializeComponent();
		}

		#endregion

        #region IPowerDeskPage implementation
                
        /// <summary>
        /// Localized by resource key; Validate also puts this text into its failure details.
        /// </summary>
        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.VideoPlaybackOnTV");
            }
        }

        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                if(null == mDefaultImage)
                {
                    mDefaultImage = UI.Properties.Resources.DVD_Settings;
                }
                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelVideoPlaybackOnTV.Description.Default");
            }
        }
        

        /// <summary>
        /// The Closing handler writes the original settings back when the host form closes; it has
        /// no effect on Load, which sets mParentForm, if this runs first.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
            //
            // Register to system events
            //
            if(false == mEventsRegistred)
            {
                CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
                if ( null != mParentForm )
                    mParentForm.Closing += new CancelEventHandler(ParentForm_Closing);
                mEventsRegistred = true;
            }
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal when target
        /// and method match, so this detaches the handlers added by the register method.
        /// </summary>
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
            //
            // Unregister all events
            //
            if(mEventsRegistred)
            {
                CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
                if ( null != mParentForm )
                    mParentForm.Closing -= new CancelEventHandler(ParentForm_Closing);
                mEventsRegistred = false;
            }
        }
        #endregion

        #region IPageDeviceSpecific members
        /// <summary>
        /// Set by the host before the page becomes visible; the setter rejects incompatible devices
        /// and rebinds the controls when the device changes while the page is shown.
        /// </summary>
        IDevice IPageDeviceSpecific.InitialDevice
        { 
            get
            {
                return mAdapter;
            }
            set
            {
                //
                // Ensure the device is compatible.
                // The InitialDevice property is supposed to be called before we become visible or before calling
                // IPageDeviceSpecific.Refresh. 
                //
                IAdapter adapterToAssign = value as IAdapter;
                // The as cast yields null for a value that is not an IAdapter, and that null is
                // handed to the compatibility check like any other value.
                if(false == PowerDeskCompatibleAdapter.IsCompatible(adapterToAssign))
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

                //
				// Assign the initial device
                //
                IAdapter oldAdapter = mAdapter;
                // The field keeps the compatible wrapper returned here, not the IDevice that was
                // passed in.
                mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapterToAssign);

                bool bUpdateFromDevice = false;

                // What counts as the same device is decided by the wrapper's Equals, comparing
                // against the previous wrapper, which is null on first assignment.
                if(false == mAdapter.Equals(oldAdapter))
                    bUpdateFromDevice = true;

                // When hidden nothing is rebound here, because VisibleChanged runs the same
                // sequence later; the overlay is closed first because InitOverlayWndManager does
                // nothing while one is still open.
                if(bUpdateFromDevice && Visible)
                {
                    CloseOverlayWndManager();
                    InitOverlayWndManager();
                    InitProcAmpsControls();
                    BackupOriginalSettings();
                    UpdateImageLinksAndLabelValue();
                }
            }
        }

        /// <summary>
        /// Does nothing; the page re-reads the device on visibility, device change and display
        /// change instead.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// Worked cases: with a valid adapter this returns true and details stays empty; with an
        /// invalid one it returns false and details is the formatted page-invalid text naming
        /// TitleText, then a CRLF and the device-invalid message.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool    result = true;      // By default, we're valid
            bool    deviceInvalid = true;
            details = "";
            
            //
            // Is our device still valid ?
            //
            if (false == mAdapter.Valid)
                result = deviceInvalid = false;
                
            //
            // Fill the return parameters
            //
            if (false == result)
            {
                string strBase = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                details = string.Format(strBase, ((IPowerDeskPage)this).TitleText);
            }
            if(false == deviceInvalid)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }
            
            //
            // Return the result
            //
            return result;
        }

        #endregion

        #region UI events handlers

        /// <summary>
        /// The cast to FormControlPanel throws InvalidCastException if the top-level control is of
        /// another type. Every proc amp registers its label, track bar, value label and panel with
        /// the same text, so any part of a row shows the same description.
        /// </summary>
        private void PanelVideoPlaybackOnTV_Load(object sender, System.EventArgs e)
        {
            mParentForm     = FindForm();

            FormControlPanel formControlPanel = (FormControlPanel)this.TopLevelControl;
            mDescManager = formControlPanel.ControlDescriptionManager;

            string strBrightness    = StaticManagers.StringManager.GetString("ProcAmp.Description.Brightness");
            string strContrast      = StaticManagers.StringManager.GetString("ProcAmp.Description.Contrast");
            string strHue           = StaticManagers.StringManager.GetString("ProcAmp.Description.Hue");
            string strSaturation    = StaticManagers.StringManager.GetString("ProcAmp.Description.Saturation");
            string strGamma         = StaticManagers.StringManager.GetString("ProcAmp.Description.Gamma");
            string strAntiFlicker   = StaticManagers.StringManager.GetString("ProcAmp.Description.AntiFlicker");
            string strBlackAndWhite = StaticManagers.StringManager.GetString("ProcAmp.Description.BlackAndWhite");
            string strRestoreFactoryDefaults    = StaticManagers.StringManager.GetString("ControlPanel.Description.RestoreDefaults");
            string strReset     = StaticManagers.StringManager.GetString("ControlPanel.Description.Reset");
            string strOK        = StaticManagers.StringManager.GetString("ControlPanel.Description.OK");
            string strCancel    = StaticManagers.StringManager.GetString("ControlPanel.Description.Cancel");

            mDescManager.AddControl(LabelBrightness, strBrightness);
            mDescManager.AddControl(TrackBarBrightness, strBrightness);
            mDescManager.AddControl(LabelBrightnessValue, strBrightness);
            mDescManager.AddControl(PanelBrightness, strBrightness);

            mDescManager.AddControl(LabelContrast, strContrast);
            mDescManager.AddControl(TrackBarContrast, strContrast);
            mDescManager.AddControl(LabelContrastValue, strContrast);
            mDescManager.AddControl(PanelContrast, strContrast);

            mDescManager.AddControl(LabelHue, strHue);
            mDescManager.AddControl(TrackBarHue, strHue);
            mDescManager.AddControl(LabelHueValue, strHue);
            mDescManager.AddControl(PanelHue, strHue);

            mDescManager.AddControl(LabelSaturation, strSaturation);
            mDescManager.AddControl(TrackBarSaturation, strSaturation);
            mDescManager.AddControl(LabelSaturationValue, strSaturation);
            mDescManager.AddControl(PanelSaturation, strSaturation);

            mDescManager.AddControl(LabelGamma, strGamma);
            mDescManager.AddControl(TrackBarGamma, strGamma);
            mDescManager.AddControl(LabelGammaValue, strGamma);
            mDescManager.AddControl(PanelGamma, strGamma);

            mDescManager.AddControl(LabelAntiFlicker, strAntiFlicker);
            mDescManager.AddControl(TrackBarAntiFlicker, strAntiFlicker);
            mDescManager.AddControl(LabelAntiflickerValue, strAntiFlicker);
            mDescManager.AddControl(PanelAntiFlicker, strAntiFlicker);

            mDescManager.AddControl(CheckBoxBlackAndWhite, strBlackAndWhite);
            mDescManager.AddControl(PanelBlackAndWhite, strBlackAndWhite);

            mDescManager.AddControl(ImageLinkRestoreFactoryDefaults, strRestoreFactoryDefaults);
            mDescManager.AddControl(ImageLinkReset, strReset);
            mDescManager.AddControl(ImageLinkOK, strOK);
            mDescManager.AddControl(ImageLinkCancel, strCancel);
        }

        /// <summary>
        /// Writes the snapshot back without touching e.Cancel, so the close goes ahead.
        /// </summary>
        private void ParentForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            RestoreOriginalSettings();
        }
        
        /// <summary>
        /// On show, the order is overlay, control binding, snapshot, then label and link refresh;
        /// on hide only the overlay closes, and the device keeps whatever values the user left.
        /// </summary>
        private void PanelVideoPlaybackOnTV_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                InitOverlayWndManager();
                InitProcAmpsControls();
                BackupOriginalSettings();
                UpdateImageLinksAndLabelValue();
            }
            else
            {
                CloseOverlayWndManager();
            }
        }
       
        #endregion

        #region methods

        /// <summary>
        /// Creates an overlay only when none is open, the adapter passes the support check and the
        /// dual-head object reports no destination video running. The first attached output whose
        /// monitor type is TV gives the rectangle; failing that, an active dual-head source's work
        /// area is used; otherwise the field stays null and no overlay is shown.
        /// </summary>
        private void InitOverlayWndManager()
        {
            if(null == mOverlayWndManager)
            {
                // Is the desktop being overlaid ?
                if (DVDMax.IsSupported(mAdapter))
                {
                    IDVDMaxDualHead dvdMax = DVDMaxDualHeadSingleton.GetInstance(mAdapter);

                    if (false == dvdMax.Destination.VideoRunning)
                    {
                        //
                        // Check if the old style output (ie. SDI TV) is active. 
                        //
                        foreach(IAttachedOutput output in mAdapter.AttachedOutputs)
                        { 
                            // The cast from IAttachedOutput to IOutput throws InvalidCastException
                            // for an output that does not implement IOutput.
                            if(MonitorType.TV == ((IOutput)output).PowerDeskCompatibleMonitor.Type)
                            {
                                //
                                // Use the work area as location
                                //
                                Rectangle rect = output.WorkArea;
                                // The rectangle is passed as edges, not size: Right and Bottom
                                // equal Left plus Width and Top plus Height.
                                mOverlayWndManager = new OverlayWindowManager(rect.Left, rect.Top, rect.Right, rect.Bottom);
                                mOverlayWndManager.Show(true);
                                // Stops at the first TV output, so with several only the earliest
                                // in AttachedOutputs is covered.
                                break;
                            }
                        }
                        
                        //
                        // Check if the new style output (DVI-I) is active.
                        //
                        if ((null == mOverlayWndManager) && dvdMax.Active)
                        {
                            //
                            // Get the work area
                            //
                            Rectangle rect = dvdMax.Source.WorkArea;

                            //
                            // Display the overlay
                            //
                            mOverlayWndManager = new OverlayWindowManager(rect.Left, rect.Top, rect.Right, rect.Bottom);
                            // Shown on the dual-head source's work area, reached only when no TV
                            // output produced an overlay above.
                            mOverlayWndManager.Show(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposing and then nulling the field lets the next InitOverlayWndManager call create a
        /// fresh overlay.
        /// </summary>
        private void CloseOverlayWndManager()
        {
            if(null != mOverlayWndManager)
            {
                //
                // Force the closure
                //
                mOverlayWndManager.Dispose();
                mOverlayWndManager = null;
            }
        }

		/// <summary>
		/// Runs three passes over PanelProcAmps' child panels: clear every Tag and hide every
		/// panel, bind each adjustable proc amp to its control, then configure and show only the
		/// panels holding a bound control. Rows the adapter cannot adjust therefore stay hidden,
		/// and stale Tags from a previous device cannot survive.
		/// </summary>
		private void InitProcAmpsControls()
		{
			// Setting Value and Checked below raises the change events; this flag keeps those
			// handlers from writing the values straight back to the device.
			mInternalUpdate = true;

            try
            {
			    //
			    // Reset all the controls
			    //
			    foreach(Control c in PanelProcAmps.Controls)
			    {
				    if(c is Panel)
				    {
					    foreach(Control c2 in c.Controls)
					    {
						    if((c2 is TrackBar) || (c2 is CheckBox))
							    c2.Tag = null;
					    }

					    // Hidden panels are shown again in the third pass only if one of their
					    // controls is bound.
					    c.Visible = false;
				    }
			    }

                //
                // Adjust visibilities
                //
			    IProcAmp[] procAmps = ProcAmp.GetAdjustable(mAdapter, ProcAmpCategory.VideoOnTV);

			    foreach(IProcAmp pa in procAmps)
			    {
				    switch(pa.Type)
				    {
					    case ProcAmpType.AntiFlicker:
						    TrackBarAntiFlicker.Tag = pa;
						    break;
					    case ProcAmpType.Brightness:
						    TrackBarBrightness.Tag = pa;
						    break;
					    case ProcAmpType.ColorEnable:
						    CheckBoxBlackAndWhite.Tag = pa;
						    break;
					    case ProcAmpType.Contrast:
						    TrackBarContrast.Tag = pa;
						    break;
					    case ProcAmpType.Gamma:
						    TrackBarGamma.Tag = pa;
						    break;
					    case ProcAmpType.Hue:
						    TrackBarHue.Tag = pa;
						    break;
					    case ProcAmpType.Saturation:
						    TrackBarSaturation.Tag = pa;
						    break;
				    }
			    }

			    foreach(Control c in PanelProcAmps.Controls)
			    {
				    if(c is Panel)
				    {
					    foreach(Control c2 in c.Controls)
					    {
						    if(((c2.Tag != null) && (c2.Tag is IProcAmp)))
						    {
							    IProcAmp procAmp = (IProcAmp)c2.Tag;

							    if(c2 is TrackBar)
							    {
								    TrackBar tb = (TrackBar)c2;

								    // Value is set last so it is checked against the new range;
								    // TrackBar.Value throws ArgumentOutOfRangeException outside
								    // Minimum to Maximum, which the general catch below reports.
								    tb.Maximum = procAmp.Maximum;
								    tb.Minimum = procAmp.Minimum;
								    // Small and large steps both equal the device increment, so
								    // keyboard and page moves go one increment at a time before
								    // snapping.
								    tb.SmallChange = procAmp.Increment;
								    tb.LargeChange = procAmp.Increment;
								    tb.Value = procAmp.Current;
							    }
							    else if(c2 is CheckBox)
							    {
								    CheckBox cb = (CheckBox)c2;

								    // The box is checked when the ColorEnable value is 0; for
								    // example Current 1 leaves it unchecked.
								    cb.Checked = (0 == procAmp.Current);
							    }

						        // Showing the parent panel here is what makes a row visible for a
						        // bound control.
						        c2.Parent.Visible = true;
						    }
					    }
				    }
				    
			    }
            }
            catch(Escapes.DriverStateInvalidException e) // The use presses on cancel during a resolution change
            {
                Log.WriteException(e);
            }
            catch(Exception e)
            {
                // Any other failure is logged and shown in an error box owned by this control, and
                // the remaining controls are left as the loop reached them.
                Log.WriteException(e);
                MessageBoxEx.ShowOwnedWithDetails(
                                this,
                                StaticManagers.StringManager.GetString("Message.Text.Error"),
                                e.Message,
                                StaticManagers.StringManager.GetString("Message.Caption.Error"),
                                MessageBoxExButtons.OK,
                                MessageBoxIcon.Error);
            }
		    // Reached after either catch because the second one takes every Exception, so the
		    // handlers are not left muted after a failure.
		    mInternalUpdate = false;
		}

        /// <summary>
        /// For each bound track bar it writes the value label, and for each bound control it checks
        /// two things: whether the control differs from the device default (enables Restore) and
        /// whether it differs from the snapshot (enables Reset). Both comparisons use the control's
        /// state, not procAmp.Current.
        /// </summary>
        private void UpdateImageLinksAndLabelValue()
        {
            mInternalUpdate = true;

            try
            {
                bool aUpdated = false;  // be TRUE as soon as one value doesn't match the default
                bool bUpdated = false;  // be TRUE as soon as one value doesn't match the original

                //
                // Update the image links
                //
                foreach(Control c in PanelProcAmps.Controls)
			    {
				    if(c is Panel)
				    {
					    foreach(Control c2 in c.Controls)
					    {
						    if(((c2.Tag != null) && (c2.Tag is IProcAmp)))
						    {
							    IProcAmp procAmp = (IProcAmp)c2.Tag;

							    if(c2 is TrackBar)
							    {
								    TrackBar tb = (TrackBar)c2;

                                    Label valueLabel = FindCorrespondingLabelValue(tb);
                                    switch(procAmp.Type)
                                    {
                                        case ProcAmpType.Gamma:
                                            // Gamma is shown divided by 100 and rounded to two
                                            // places; for example Current 180 gives 1.80, and
                                            // under a culture using commas for thousands 123456
                                            // gives 1,234.56.
                                            decimal current = procAmp.Current;
                                            current = Decimal.Round(current / 100, 2);
                                            valueLabel.Text = current.ToString("N"); // the "N" will add a thousand separator
                                            break;
                                        case ProcAmpType.Hue:
                                            // Hue shows the raw device value, so negative values
                                            // appear with their sign.
                                            valueLabel.Text = procAmp.Current.ToString();
                                            break;
                                        default:
                                            // Other proc amps show a step index counted from
                                            // Minimum; for example Minimum -50, Increment 5 and
                                            // Current 0 give 10. An Increment of 0 throws
                                            // DivideByZeroException, caught below.
                                            int idx = (procAmp.Current - procAmp.Minimum) /  procAmp.Increment;
                                            valueLabel.Text = idx.ToString();
                                            break;
                                    }
								    
                                    // Once a row has set aUpdated, later rows skip this check
                                    // because the result cannot change back.
                                    if (false == aUpdated)
                                    {
                                        if (tb.Value != procAmp.Default)
                                            aUpdated = true;
                                    }
                                    if (false == bUpdated)
                                    {
                                        // A type missing from the snapshot makes the Hashtable
                                        // indexer return null, and unboxing that to int throws,
                                        // which the general catch reports.
                                        if ((null != mProcAmpOriginalValue)
                                            && (tb.Value != (int)mProcAmpOriginalValue[procAmp.Type]))
                                            bUpdated = true;
                                    }
							    }
							    else if(c2 is CheckBox)
							    {
								    CheckBox cb = (CheckBox)c2;

                                    if (false == aUpdated)
                                    {
								        // The check box matches its default when it is checked
								        // exactly when Default is 0, the same mapping
								        // InitProcAmpsControls uses.
								        if (cb.Checked != (0 == procAmp.Default))
                                            aUpdated = true;
                                    }
                                    if (false == bUpdated)
                                    {
                                        // Same mapping against the snapshot: a saved 0 means the
                                        // box should be checked.
                                        if ((null != mProcAmpOriginalValue)
                                            && (cb.Checked != (0 == (int)mProcAmpOriginalValue[procAmp.Type])))
                                            bUpdated = true;
                                    }
                                }
						    }
					    }
				    }
                }
                        
                // Neither link changes if an exception interrupts the loop, so both keep their
                // previous Enabled state.
                ImageLinkReset.Enabled = bUpdated;                          // There is an original value and the current is different
                ImageLinkRestoreFactoryDefaults.Enabled = aUpdated;         // There is one VALUE is not default
            }
            catch(Escapes.DriverStateInvalidException e) // The use presses on cancel during a resolution change
            {
                Log.WriteException(e);
            }
            catch(Exception e)
            {
                Log.WriteException(e);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    e.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Returns the first Label in the track bar's own panel whose left edge is at or right of
        /// the track bar's left edge, relying on the layout placing the name label to the left and
        /// the value label to the right. If several qualify, the panel's Controls order decides; if
        /// none does, it returns null.
        /// </summary>
        private Label FindCorrespondingLabelValue(TrackBar trackbar)
        {
            try
            {
                Control parent = trackbar.Parent;
                foreach(Control ctrl in parent.Controls)
                {
                    if(ctrl is Label)
                    {
                        if (ctrl.Location.X >= trackbar.Location.X)
                        {
                            return (Label)ctrl;
                        }
                    }
                }
            }
            catch(Escapes.DriverStateInvalidException e) // The use presses on cancel during a resolution change
            {
                Log.WriteException(e);
            }
            catch(Exception e)
            {
                Log.WriteException(e);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    e.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
            return null;
        }

        /// <summary>
        /// Reads values from the device through GetAdjustable, not from the controls, and keys them
        /// by type. The new table replaces the old one only after creation, so if GetAdjustable
        /// throws, the previous snapshot stays; a duplicate type makes Add throw and leaves a
        /// partial table.
        /// </summary>
        private void BackupOriginalSettings()
        {
            try
            {
                //
                // Backup off ProcAmps
                //
                IProcAmp [] procAmps = ProcAmp.GetAdjustable(mAdapter, ProcAmpCategory.VideoOnTV);
                mProcAmpOriginalValue = new Hashtable();
                foreach(IProcAmp pa in procAmps)
                {
                    mProcAmpOriginalValue.Add(pa.Type, pa.Current);
                }
            }
            catch(Escapes.DriverStateInvalidException e) // The use presses on cancel during a resolution change
            {
                Log.WriteException(e);
            }
            catch(Exception e)
            {
                Log.WriteException(e);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    e.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
		}

        /// <summary>
        /// Does nothing while no snapshot exists. For each bound control it sets the control first,
        /// with change events muted, then writes the device only when its value differs, so
        /// unchanged proc amps get no redundant write.
        /// </summary>
        private void RestoreOriginalSettings()
        {
            mInternalUpdate = true;

            try
            {
                if(null != mProcAmpOriginalValue)
                {
                    //
                    // Restore all proc amps
                    //
                    foreach(Control c in PanelProcAmps.Controls)
                    {
                        if(c is Panel)
                        {
                            foreach(Control c2 in c.Controls)
                            {
                                if(null != c2.Tag && c2.Tag is IProcAmp)
                                {
                                    IProcAmp procAmp = (IProcAmp)c2.Tag;

                                    if(c2 is TrackBar)
                                    {
                                        TrackBar tb = (TrackBar)c2;
                                        // Setting Value throws if the saved value is outside the
                                        // range set for the current device, and the remaining rows
                                        // are then skipped.
                                        tb.Value =(int)mProcAmpOriginalValue[procAmp.Type];
                                    }
                                    else if(c2 is CheckBox)
                                    {
                                        CheckBox cb = (CheckBox)c2;

                                        // A saved 0 means checked, the same mapping used elsewhere
                                        // for the ColorEnable proc amp.
                                        cb.Checked = ((int)mProcAmpOriginalValue[procAmp.Type] == 0);
                                    }

                                    if(procAmp.Current != (int)mProcAmpOriginalValue[procAmp.Type])
                                        procAmp.Current =(int)mProcAmpOriginalValue[procAmp.Type];
                                }
                            }
                        }
                    }
                }
            }
            catch(Escapes.DriverStateInvalidException e) // The use presses on cancel during a resolution change
            {
                Log.WriteException(e);
            }
            catch(Exception e)
            {
                Log.WriteException(e);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    e.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
            mInternalUpdate = false;
        }

        /// <summary>
        /// Same walk as RestoreOriginalSettings but with each proc amp's Default; the snapshot is
        /// untouched, so Reset afterwards still returns to the values read when the page was shown.
        /// </summary>
        private void RestoreManufacturerDefaults()
        {
            mInternalUpdate = true;

            try
            {
                foreach(Control c in PanelProcAmps.Controls)
                {
                    if(c is Panel)
                    {
                        foreach(Control c2 in c.Controls)
                        {
                            if(null != c2.Tag && c2.Tag is IProcAmp)
                            {
                                IProcAmp procAmp = (IProcAmp)c2.Tag;

                                if(c2 is TrackBar)
                                {
                                    TrackBar tb = (TrackBar)c2;
                                    tb.Value = procAmp.Default;

                                }
                                else if(c2 is CheckBox)
                                {
                                    CheckBox cb = (CheckBox)c2;
                                    // Checked when Default is 0, matching the other ColorEnable
                                    // mappings.
                                    cb.Checked = (0 == procAmp.Default);
                                }

                                // Skips the write when the device already holds its default.
                                if(procAmp.Current != procAmp.Default)
                                    procAmp.Current = procAmp.Default;
                            }
                        }
                    }
                }
            }
            catch(Escapes.DriverStateInvalidException e) // The use presses on cancel during a resolution change
            {
                Log.WriteException(e);
            }
            catch(Exception e)
            {
                Log.WriteException(e);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    e.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
            mInternalUpdate = false;
        }

		/// <summary>
		/// Snaps the track bar's value to the nearest step of Increment counted from Minimum,
		/// rounding a tie upward. For example Minimum 0, Increment 10: Value 14 has remainder 4,
		/// below 5, giving 10; Value 15 has remainder 5, giving 20. With Minimum -50 and Value -37
		/// the remainder of 13 is 3, giving -40.
		/// </summary>
		private int FindValidValue(TrackBar trackbar)
		{
			IProcAmp procAmp = (IProcAmp)trackbar.Tag;
			
			// Half an increment as a float, so an odd Increment such as 5 splits at 2.5 rather
			// than 2.
			float midValue = (float)procAmp.Increment / 2;
			int spaceBetweenKeys = (trackbar.Value - procAmp.Minimum) % procAmp.Increment;
			
			int offset = 0;
			if(spaceBetweenKeys < midValue)
			{
				offset = trackbar.Value - spaceBetweenKeys;
			}
			else
			{
				offset = trackbar.Value - spaceBetweenKeys + procAmp.Increment;
			}
			
			return offset;
		}

        /// <summary>
        /// Hands control back to the host form's previous sub-panel; the cast throws
        /// InvalidCastException if the top-level control is another type.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel fcp = (FormControlPanel)this.TopLevelControl;
            fcp.ShowPreviousSubPanel();
        }

		/// <summary>
		/// After a display change the controls are rebound and a new snapshot is taken only while
		/// the adapter is still valid, so values the user changed before the change become the new
		/// Reset point.
		/// </summary>
		private void DisplayChanged(object sender, EventArgs e)
		{
            try
            {
                if (mAdapter.Valid)
                {
                    InitProcAmpsControls();
                    BackupOriginalSettings();
                    UpdateImageLinksAndLabelValue();
                }
            }
            catch(Escapes.DriverStateInvalidException ex) // The use presses on cancel during a resolution change
            {
                Log.WriteException(ex);
            }
		}

		/// <summary>
		/// Skips work while the code itself is moving the bar. Otherwise it snaps to a step, writes
		/// the device, then moves the bar to the snapped value; if that differs, ValueChanged fires
		/// again, the nested call snaps to the same value, and the recursion ends there.
		/// </summary>
		private void TrackBar_ValueChanged(object sender, EventArgs e)
		{
            if(mInternalUpdate) return;
            try 
            {
                TrackBar trackbar = (TrackBar)sender;
                IProcAmp procAmp = (IProcAmp)trackbar.Tag;

                int property = FindValidValue(trackbar);

                // The device is written before the bar is moved, so the device value is set even
                // if the bar assignment fails.
                procAmp.Current = property;
                trackbar.Value = property;
                UpdateImageLinksAndLabelValue();
            }
            catch(Escapes.DriverStateInvalidException ex) // The use presses on cancel during a resolution change
            {
                Log.WriteException(ex);
            }
            catch(Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
		}
			
		/// <summary>
		/// Checked writes 0 and unchecked writes 1, the inverse of the mapping used when reading
		/// values into the check box.
		/// </summary>
		private void CheckBox_CheckedChanged(object sender, EventArgs e)
		{
            if(mInternalUpdate) return;
            try
            {
                CheckBox checkbox = (CheckBox)sender;
                IProcAmp procAmp = (IProcAmp)checkbox.Tag;

                procAmp.Current = checkbox.Checked ? 0 : 1;
                UpdateImageLinksAndLabelValue();
            }
            catch(Escapes.DriverStateInvalidException ex) // The use presses on cancel during a resolution change
            {
                Log.WriteException(ex);
            }
            catch(Exception ex)
            {
                Log.WriteException(ex);
                MessageBoxEx.ShowOwnedWithDetails(
                    this,
                    StaticManagers.StringManager.GetString("Message.Text.Error"),
                    ex.Message,
                    StaticManagers.StringManager.GetString("Message.Caption.Error"),
                    MessageBoxExButtons.OK,
                    MessageBoxIcon.Error);
            }
		}

		/// <summary>
		/// Labels and links are refreshed after the device write so Restore turns off and Reset
		/// reflects the new difference from the snapshot.
		/// </summary>
		private void ImageLinkRestoreFactoryDefaults_Click(object sender, EventArgs e)
        {
            RestoreManufacturerDefaults();
            UpdateImageLinksAndLabelValue();
        }

        /// <summary>
        /// Writes the snapshot back to the device and then refreshes labels and links, which
        /// disables Reset.
        /// </summary>
        private void ImageLinkReset_Click(object sender, System.EventArgs e)
        {
            RestoreOriginalSettings();
            UpdateImageLinksAndLabelValue();
        }

        /// <summary>
        /// Changes were written live as the user moved controls, so OK only leaves the page and
        /// keeps them.
        /// </summary>
        private void ImageLinkOK_Click(object sender, EventArgs e)
        {
            ClosePanel();
        }

        /// <summary>
        /// Writes the snapshot back before leaving, so the device returns to its values from when
        /// the page was shown.
        /// </summary>
        private void ImageLinkCancel_Click(object sender, EventArgs e)
        {
            RestoreOriginalSettings();
            ClosePanel();
        }

        #endregion

        #region dispose
        /// <summary>
        /// Unregistering does nothing if the handlers were never attached, and closing the overlay
        /// does nothing if none is open, so both are fine to call here unconditionally.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                //
                // Ensure we'll unregister system events
                //
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();

                //
                // Ensure we'll close the overlay
                //
                CloseOverlayWndManager();

                //
                // Dispose our fields
                //
                mProcAmpOriginalValue = null;

                //
                // Clean the form designer's resources.
                //
				if (components != null) 
				{
					components.Dispose();
				}
            }

            // The base class disposes the child controls after this class has released its own
            // state.
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelVideoPlaybackOnTV));
            this.ImageLinkCancel = new SolleNix.ImageLink();
            this.ImageLinkOK = new SolleNix.ImageLink();
            this.ImageLinkReset = new SolleNix.ImageLink();
            this.ImageLinkRestoreFactoryDefaults = new SolleNix.ImageLink();
            this.PanelAntiFlicker = new System.Windows.Forms.Panel();
            this.LabelAntiflickerValue = new System.Windows.Forms.Label();
            this.LabelAntiFlicker = new System.Windows.Forms.Label();
            this.TrackBarAntiFlicker = new System.Windows.Forms.TrackBar();
            this.PanelGamma = new System.Windows.Forms.Panel();
            this.LabelGammaValue = new System.Windows.Forms.Label();
            this.LabelGamma = new System.Windows.Forms.Label();
            this.TrackBarGamma = new System.Windows.Forms.TrackBar();
            this.PanelSaturation = new System.Windows.Forms.Panel();
            this.LabelSaturationValue = new System.Windows.Forms.Label();
            this.LabelSaturation = new System.Windows.Forms.Label();
            this.TrackBarSaturation = new System.Windows.Forms.TrackBar();
            this.PanelHue = new System.Windows.Forms.Panel();
            this.LabelHueValue = new System.Windows.Forms.Label();
            this.LabelHue = new System.Windows.Forms.Label();
            this.TrackBarHue = new System.Windows.Forms.TrackBar();
            this.PanelContrast = new System.Windows.Forms.Panel();
            this.LabelContrast = new System.Windows.Forms.Label();
            this.TrackBarContrast = new System.Windows.Forms.TrackBar();
            this.LabelContrastValue = new System.Windows.Forms.Label();
            this.PanelBrightness = new System.Windows.Forms.Panel();
            this.LabelBrightnessValue = new System.Windows.Forms.Label();
            this.LabelBrightness = new System.Windows.Forms.Label();
            this.TrackBarBrightness = new System.Windows.Forms.TrackBar();
            this.PanelProcAmps = new System.Windows.Forms.Panel();
            this.PanelBlackAndWhite = new System.Windows.Forms.Panel();
            this.CheckBoxBlackAndWhite = new System.Windows.Forms.CheckBox();
            this.PanelAntiFlicker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarAntiFlicker)).BeginInit();
            this.PanelGamma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarGamma)).BeginInit();
            this.PanelSaturation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarSaturation)).BeginInit();
            this.PanelHue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarHue)).BeginInit();
            this.PanelContrast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarContrast)).BeginInit();
            this.PanelBrightness.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarBrightness)).BeginInit();
            this.PanelProcAmps.SuspendLayout();
            this.PanelBlackAndWhite.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImageLinkCancel
            // 
            this.ImageLinkCancel.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkCancel, "ImageLinkCancel");
            this.ImageLinkCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton_hot;
            this.ImageLinkCancel.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkCancel.Image = global::Matrox.PowerDesk.UI.Properties.Resources.CancelButton;
            this.ImageLinkCancel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkCancel.Name = "ImageLinkCancel";
            this.ImageLinkCancel.TabStop = true;
            this.ImageLinkCancel.Click += new System.EventHandler(this.ImageLinkCancel_Click);
            // 
            // ImageLinkOK
            // 
            this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkOK, "ImageLinkOK");
            this.ImageLinkOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkOK.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkOK.Name = "ImageLinkOK";
            this.ImageLinkOK.TabStop = true;
            this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
            // 
            // ImageLinkReset
            // 
            this.ImageLinkReset.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkReset, "ImageLinkReset");
            this.ImageLinkReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkReset.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkReset.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkReset.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkReset.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkReset.Name = "ImageLinkReset";
            this.ImageLinkReset.TabStop = true;
            this.ImageLinkReset.Click += new System.EventHandler(this.ImageLinkReset_Click);
            // 
            // ImageLinkRestoreFactoryDefaults
            // 
            this.ImageLinkRestoreFactoryDefaults.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkRestoreFactoryDefaults, "ImageLinkRestoreFactoryDefaults");
            this.ImageLinkRestoreFactoryDefaults.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkRestoreFactoryDefaults.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkRestoreFactoryDefaults.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkRestoreFactoryDefaults.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkRestoreFactoryDefaults.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkRestoreFactoryDefaults.Name = "ImageLinkRestoreFactoryDefaults";
            this.ImageLinkRestoreFactoryDefaults.TabStop = true;
            this.ImageLinkRestoreFactoryDefaults.Click += new System.EventHandler(this.ImageLinkRestoreFactoryDefaults_Click);
            // 
            // PanelAntiFlicker
            // 
            this.PanelAntiFlicker.Controls.Add(this.LabelAntiflickerValue);
            this.PanelAntiFlicker.Controls.Add(this.LabelAntiFlicker);
            this.PanelAntiFlicker.Controls.Add(this.TrackBarAntiFlicker);
            resources.ApplyResources(this.PanelAntiFlicker, "PanelAntiFlicker");
            this.PanelAntiFlicker.Name = "PanelAntiFlicker";
            this.PanelAntiFlicker.TabStop = true;
            // 
            // LabelAntiflickerValue
            // 
            resources.ApplyResources(this.LabelAntiflickerValue, "LabelAntiflickerValue");
            this.LabelAntiflickerValue.Name = "LabelAntiflickerValue";
            // 
            // LabelAntiFlicker
            // 
            resources.ApplyResources(this.LabelAntiFlicker, "LabelAntiFlicker");
            this.LabelAntiFlicker.Name = "LabelAntiFlicker";
            // 
            // TrackBarAntiFlicker
            // 
            resources.ApplyResources(this.TrackBarAntiFlicker, "TrackBarAntiFlicker");
            this.TrackBarAntiFlicker.Name = "TrackBarAntiFlicker";
            this.TrackBarAntiFlicker.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarAntiFlicker.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // PanelGamma
            // 
            this.PanelGamma.Controls.Add(this.LabelGammaValue);
            this.PanelGamma.Controls.Add(this.LabelGamma);
            this.PanelGamma.Controls.Add(this.TrackBarGamma);
            resources.ApplyResources(this.PanelGamma, "PanelGamma");
            this.PanelGamma.Name = "PanelGamma";
            this.PanelGamma.TabStop = true;
            // 
            // LabelGammaValue
            // 
            resources.ApplyResources(this.LabelGammaValue, "LabelGammaValue");
            this.LabelGammaValue.Name = "LabelGammaValue";
            // 
            // LabelGamma
            // 
            resources.ApplyResources(this.LabelGamma, "LabelGamma");
            this.LabelGamma.Name = "LabelGamma";
            // 
            // TrackBarGamma
            // 
            resources.ApplyResources(this.TrackBarGamma, "TrackBarGamma");
            this.TrackBarGamma.Name = "TrackBarGamma";
            this.TrackBarGamma.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarGamma.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // PanelSaturation
            // 
            this.PanelSaturation.Controls.Add(this.LabelSaturationValue);
            this.PanelSaturation.Controls.Add(this.LabelSaturation);
            this.PanelSaturation.Controls.Add(this.TrackBarSaturation);
            resources.ApplyResources(this.PanelSaturation, "PanelSaturation");
            this.PanelSaturation.Name = "PanelSaturation";
            this.PanelSaturation.TabStop = true;
            // 
            // LabelSaturationValue
            // 
            resources.ApplyResources(this.LabelSaturationValue, "LabelSaturationValue");
            this.LabelSaturationValue.Name = "LabelSaturationValue";
            // 
            // LabelSaturation
            // 
            resources.ApplyResources(this.LabelSaturation, "LabelSaturation");
            this.LabelSaturation.Name = "LabelSaturation";
            // 
            // TrackBarSaturation
            // 
            resources.ApplyResources(this.TrackBarSaturation, "TrackBarSaturation");
            this.TrackBarSaturation.Name = "TrackBarSaturation";
            this.TrackBarSaturation.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarSaturation.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // PanelHue
            // 
            this.PanelHue.Controls.Add(this.LabelHueValue);
            this.PanelHue.Controls.Add(this.LabelHue);
            this.PanelHue.Controls.Add(this.TrackBarHue);
            resources.ApplyResources(this.PanelHue, "PanelHue");
            this.PanelHue.Name = "PanelHue";
            this.PanelHue.TabStop = true;
            // 
            // LabelHueValue
            // 
            resources.ApplyResources(this.LabelHueValue, "LabelHueValue");
            this.LabelHueValue.Name = "LabelHueValue";
            // 
            // LabelHue
            // 
            resources.ApplyResources(this.LabelHue, "LabelHue");
            this.LabelHue.Name = "LabelHue";
            // 
            // TrackBarHue
            // 
            resources.ApplyResources(this.TrackBarHue, "TrackBarHue");
            this.TrackBarHue.Name = "TrackBarHue";
            this.TrackBarHue.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarHue.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // PanelContrast
            // 
            this.PanelContrast.Controls.Add(this.LabelContrast);
            this.PanelContrast.Controls.Add(this.TrackBarContrast);
            this.PanelContrast.Controls.Add(this.LabelContrastValue);
            resources.ApplyResources(this.PanelContrast, "PanelContrast");
            this.PanelContrast.Name = "PanelContrast";
            this.PanelContrast.TabStop = true;
            // 
            // LabelContrast
            // 
            resources.ApplyResources(this.LabelContrast, "LabelContrast");
            this.LabelContrast.Name = "LabelContrast";
            // 
            // TrackBarContrast
            // 
            resources.ApplyResources(this.TrackBarContrast, "TrackBarContrast");
            this.TrackBarContrast.Name = "TrackBarContrast";
            this.TrackBarContrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarContrast.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // LabelContrastValue
            // 
            resources.ApplyResources(this.LabelContrastValue, "LabelContrastValue");
            this.LabelContrastValue.Name = "LabelContrastValue";
            // 
            // PanelBrightness
            // 
            this.PanelBrightness.Controls.Add(this.LabelBrightnessValue);
            this.PanelBrightness.Controls.Add(this.LabelBrightness);
            this.PanelBrightness.Controls.Add(this.TrackBarBrightness);
            resources.ApplyResources(this.PanelBrightness, "PanelBrightness");
            this.PanelBrightness.Name = "PanelBrightness";
            this.PanelBrightness.TabStop = true;
            // 
            // LabelBrightnessValue
            // 
            resources.ApplyResources(this.LabelBrightnessValue, "LabelBrightnessValue");
            this.LabelBrightnessValue.Name = "LabelBrightnessValue";
            // 
            // LabelBrightness
            // 
            resources.ApplyResources(this.LabelBrightness, "LabelBrightness");
            this.LabelBrightness.Name = "LabelBrightness";
            // 
            // TrackBarBrightness
            // 
            resources.ApplyResources(this.TrackBarBrightness, "TrackBarBrightness");
            this.TrackBarBrightness.Name = "TrackBarBrightness";
            this.TrackBarBrightness.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarBrightness.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
            // 
            // PanelProcAmps
            // 
            resources.ApplyResources(this.PanelProcAmps, "PanelProcAmps");
            this.PanelProcAmps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PanelProcAmps.Controls.Add(this.PanelAntiFlicker);
            this.PanelProcAmps.Controls.Add(this.PanelGamma);
            this.PanelProcAmps.Controls.Add(this.PanelSaturation);
            this.PanelProcAmps.Controls.Add(this.PanelHue);
            this.PanelProcAmps.Controls.Add(this.PanelContrast);
            this.PanelProcAmps.Controls.Add(this.PanelBrightness);
            this.PanelProcAmps.Controls.Add(this.PanelBlackAndWhite);
            this.PanelProcAmps.Name = "PanelProcAmps";
            this.PanelProcAmps.TabStop = true;
            // 
            // PanelBlackAndWhite
            // 
            this.PanelBlackAndWhite.Controls.Add(this.CheckBoxBlackAndWhite);
            resources.ApplyResources(this.PanelBlackAndWhite, "PanelBlackAndWhite");
            this.PanelBlackAndWhite.Name = "PanelBlackAndWhite";
            this.PanelBlackAndWhite.TabStop = true;
            // 
            // CheckBoxBlackAndWhite
            // 
            resources.ApplyResources(this.CheckBoxBlackAndWhite, "CheckBoxBlackAndWhite");
            this.CheckBoxBlackAndWhite.Name = "CheckBoxBlackAndWhite";
            this.CheckBoxBlackAndWhite.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // PanelVideoPlaybackOnTV
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.ImageLinkRestoreFactoryDefaults);
            this.Controls.Add(this.ImageLinkOK);
            this.Controls.Add(this.ImageLinkCancel);
            this.Controls.Add(this.PanelProcAmps);
            this.Controls.Add(this.ImageLinkReset);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelVideoPlaybackOnTV";
            this.VisibleChanged += new System.EventHandler(this.PanelVideoPlaybackOnTV_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelVideoPlaybackOnTV_Load);
            this.PanelAntiFlicker.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarAntiFlicker)).EndInit();
            this.PanelGamma.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarGamma)).EndInit();
            this.PanelSaturation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarSaturation)).EndInit();
            this.PanelHue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarHue)).EndInit();
            this.PanelContrast.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarContrast)).EndInit();
            this.PanelBrightness.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarBrightness)).EndInit();
            this.PanelProcAmps.ResumeLayout(false);
            this.PanelBlackAndWhite.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
	}
    #endregion PanelVideoPlaybackOnTV
}
