extern alias PixelTouchPlugIn;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Text;

using SolleNix;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.UI
{

    [SuppressMessage ("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    /// <summary>
    /// Summary description for PanelPixelTouch.
    /// </summary>
    internal class PanelPixelTouch : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
    {
        private IPixelTouch mPixelTouch;
        private bool mEventsRegistred;
        private IAttachedOutput mSourceOutput;
        private bool mInternalUpdate;
        private bool mPixelTouchSupported;
        private bool mPanningSupported;
        private bool mZoomFactorSupported;
        private bool mPanningAdjustable;
        private bool mZoomFactorAdjustable;
        private Image mDefaultImage;
        private ControlDescriptionManager mDescManager;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.GroupBox GroupBoxZoomFactors;
        private System.Windows.Forms.RadioButton RadioButtonZoomX2;
        private System.Windows.Forms.RadioButton RadioButtonZoomX4;
        private System.Windows.Forms.RadioButton RadioButtonZoomX1;
        private System.Windows.Forms.Label LabelMoveRegion;
        private System.Windows.Forms.ComboBox ComboBoxPanningStyle;
        private SolleNix.ImageLink ImageLinkBack;
        private SolleNix.ImageLink ImageLinkHotKeys;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelPixelTouch"/> class.
        /// </summary>
        /// <exception cref="Exception">If can't create the component`s.</exception>
        public PanelPixelTouch ()
            : base ()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Retrieves the page title
        /// </summary>
        /// <value>The page`s title.</value>
        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString ("PanelTitle.Zoom.PixelTouch");
            }
        }

        /// <summary>
        /// Retrieves the default image
        /// </summary>
        /// <value>The default <see cref="Image"/> to be place over the left pannel.</value>
        Image IPowerDeskPage.DefaultImage
        {
            get
            {
                if (mDefaultImage == null)
                {
                    mDefaultImage = Properties.Resources.Zoom_Settings;
                }
                return mDefaultImage;
            }
        }

        /// <summary>
        /// Retrieves the default description text
        /// </summary>
        /// <value>The default description text to be place on top of the page.</value>
        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString ("PanelPixelTouch.Description.Default");
            }
        }

        /// <summary>
        /// Called when becomming the current visible page
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible ()
        {
            // Registration is tracked with mEventsRegistred so that repeated visibility changes
            // never add the same handlers twice. Without an instance there is nothing to listen
            // to.
            if (!mEventsRegistred && (mPixelTouch != null ))
            {
                mPixelTouch.PixelTouchChanged += new FeatureChangeHandler (PixelTouchChanged);
                CustomSystemEvents.PowerRestored += new EventHandler (PowerRestored);
                mEventsRegistred = true;
            }
        }

        /// <summary>
        /// Called when an other page becomes the current visible one
        /// </summary>
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible ()
        {
            // The same flag makes this a no-op when nothing is registered, so it can be called
            // from both the device setter and Dispose.
            if (mEventsRegistred && (mPixelTouch != null ))
            {
                mPixelTouch.PixelTouchChanged -= new FeatureChangeHandler (PixelTouchChanged);
                CustomSystemEvents.PowerRestored -= new EventHandler (PowerRestored);
                mEventsRegistred = false;
            }
        }

        /// <summary>
        /// Called by the <see cref="FormControlPanel"/>. Retrieves device required to specialized the page.
        /// </summary>
        /// <value>
        /// The device to be use to draw the interface informations.
        /// </value>
        /// <exception cref="ArgumentException">If the device doesn't implement <see cref="IAttachedOutput"/> interface.</exception>
        IDevice IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mSourceOutput;
            }
            set
            {
                // The previous output is kept so the rest of the setup only runs when the page is
                // given a different output.
                IAttachedOutput oldOutput = mSourceOutput;
                mSourceOutput = value as IAttachedOutput;
                
                // Any device that is not an attached output, or whose output does not support the
                // feature, is rejected before the page state changes. The field has already been
                // overwritten, though, even when this throws.
                if (mSourceOutput == null || !PixelTouch.IsOutputValid (mSourceOutput))
                {
                    throw new ArgumentException ("The type of the device is not compatible with the type intended",
                        "InitialDevice");
                }

                bool bGraphicDeviceChanged = false;
                if (!mSourceOutput.Equals (oldOutput))
                {
                    bGraphicDeviceChanged = true;
                } // end if

                // Handlers are detached from the old instance before mPixelTouch is replaced.
                // Otherwise the unregister call would remove them from the new instance and leave
                // the old one still calling into this page.
                if (bGraphicDeviceChanged)
                {
                    // Clean events registration
                    ((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible ();

                    // mPixelTouch Management
                    mPixelTouchSupported = PixelTouch.IsOutputValid (mSourceOutput);
                    // This check repeats the validation above, so on this path the flag is always
                    // true here.
                    if (mPixelTouchSupported)
                    {
                        // Each output gets its instance from the singleton, so this page and other
                        // users of the same output share one object and its change events.
                        mPixelTouch = PixelTouchSingleton.GetInstance (mSourceOutput);
                        
                        // Reload new events registration
                        ((IPowerDeskPage) this).RegisterEventsWhenBecomeVisible ();
                    }

                    // Update controls Interface
                    if (Visible)
                    {
                        InitAllControls ();
                        UpdateAllControls (true);
                    } // end if
                    
                } // end if
            }
        }

        /// <summary>
        /// Called by the <see cref="FormControlPanel"/> when the set device is false
        /// </summary>
        void IPageDeviceSpecific.Refresh ()
        {
        }

        /// <summary>
        /// Called by the <see cref="FormControlPanel"/> before the set of the device
        /// </summary>
        /// <param name="details">
        /// If the device was declared as invalid, put additional informations in it to
        /// be display in a message box.
        /// </param>
        /// <returns>False if the called device is *not* usable by the Advanced Feature.</returns>
        bool IPageDeviceSpecific.Validate (out string details)
        {
            bool bValid = true;
            bool bDeviceValid = true;
            bool bFeatureValid = true;

            details = "";
            // mSourceOutput is used without a null check, so Validate relies on InitialDevice
            // having been set first.
            if (!mSourceOutput.Valid)
            {
                bValid = bDeviceValid = false;
            }

            // The feature is only tested on an output that is valid, so at most one of the two
            // detail lines below is added.
            if (mSourceOutput.Valid && !PixelTouch.IsOutputValid (mSourceOutput))
            {
                bValid = bFeatureValid = false;
            }

            // The detail text starts with the page title; the reasons are then appended, each on
            // its own line.
            if (!bValid)
            {
                string txt = StaticManagers.StringManager.GetString ("Message.Text.SpecificPageInvalidDetails");
                details = String.Format (txt, ((IPowerDeskPage) this).TitleText);
            }

            if (!bDeviceValid)
            {
                details = details + "\r\n" + StaticManagers.StringManager.GetString ("Message.Text.DeviceInvalid");
            }

            if (!bFeatureValid)
            {
                details = details + "\r\n" + StaticManagers.StringManager.GetString ("Message.Text.FeatureInvalid");
            }

            return bValid;
        }

        ///<summary>
        /// Called when Load event is triggered.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        private void PanelPixelTouch_Load (object sender, EventArgs e)
        {
            // The page relies on being hosted directly in a FormControlPanel; any other top-level
            // control makes this cast throw.
            FormControlPanel container = (FormControlPanel) TopLevelControl;
            mDescManager = container.ControlDescriptionManager;

            string descPixelTouchZoomX2 = StaticManagers.StringManager.GetString ("PixelTouchPanel.Description.ZoomX2");
            string descPixelTouchZoomX4 = StaticManagers.StringManager.GetString ("PixelTouchPanel.Description.ZoomX4");
            string descPixelTouchZoomX1 = StaticManagers.StringManager.GetString ("PixelTouchPanel.Description.ZoomX1");
            string descPanning = StaticManagers.StringManager.GetString ("PixelTouchPanel.Description.PanningStyle");
            string descBack = StaticManagers.StringManager.GetString ("ControlPanel.Description.Back");
            string descHotkeys = StaticManagers.StringManager.GetString ("ControlPanel.Description.Hotkeys");

            mDescManager.AddControl (RadioButtonZoomX2, descPixelTouchZoomX2);
            mDescManager.AddControl (RadioButtonZoomX4, descPixelTouchZoomX4);
            mDescManager.AddControl (RadioButtonZoomX1, descPixelTouchZoomX1);
            mDescManager.AddControl (LabelMoveRegion, descPanning);
            mDescManager.AddControl (ComboBoxPanningStyle, descPanning);
            mDescManager.AddControl (ImageLinkBack, descBack);
            mDescManager.AddControl (ImageLinkHotKeys, descHotkeys);
        }

        ///<summary>
        /// Called when the VisibleChanged event is triggered.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        private void PanelPixelTouch_VisibleChanged (object sender, EventArgs e)
        {
            if (Visible)
            {
                InitAllControls ();
                UpdateAllControls (true);
            } // end if
        }

        ///<summary>
        /// Setup all controls in the interface according to the information
        /// retrieved from <see cref="mPixelTouch"/>.
        /// </summary>
        private void InitAllControls ()
        {
            // Every Visible and Enabled change made while this flag is set is ignored by the
            // change handlers. The flag is reset after the catch blocks, so an exception does not
            // leave it stuck on true.
            mInternalUpdate = true;
            try
            {
                // Init hotkeys
                IHotkeysPlugIn Hotkeys = new PixelTouchPlugIn::Matrox.PowerDesk.PixelTouch.PixelTouchHotKeys ();
                // The hotkeys link is shown if at least one PixelTouch hotkey is supported; with
                // none supported, or an empty list, it is hidden.
                bool bHotkeysSupported = false;
                foreach (IHotkeysItem i in Hotkeys.Items)
                {
                    if (i.Supported)
                    {
                        bHotkeysSupported = true;
                        break;
                    }
                }

                ImageLinkHotKeys.Visible = bHotkeysSupported;

                // The capability flags are only read when the feature is supported. Otherwise they
                // keep their values from the last supported output, which is why every Visible
                // below is also ANDed with mPixelTouchSupported.
                if (mPixelTouchSupported)
                {
                    // Generic panel stuff
                    mPanningSupported = mPixelTouch.IsSupported (PixelTouchAttribute.PanningStyle);
                    mZoomFactorSupported = mPixelTouch.IsSupported (PixelTouchAttribute.Zoom);
                    mPanningAdjustable = mPixelTouch.IsAdjustable (PixelTouchAttribute.PanningStyle);
                    mZoomFactorAdjustable = mPixelTouch.IsAdjustable (PixelTouchAttribute.Zoom);
                }

                // Init specific PixelTouch panning control
                RadioButtonZoomX1.Visible = mPixelTouchSupported && mZoomFactorSupported;
                RadioButtonZoomX2.Visible = mPixelTouchSupported && mZoomFactorSupported;
                RadioButtonZoomX4.Visible = mPixelTouchSupported && mZoomFactorSupported;

                // Init controls
                GroupBoxZoomFactors.Visible = mPixelTouchSupported && mZoomFactorSupported;
                ComboBoxPanningStyle.Visible = mPixelTouchSupported && mPanningSupported;
                // Panning controls follow the same rule as the zoom group: visible only when the
                // output supports the feature and the panning attribute is reported as supported.
                LabelMoveRegion.Visible = mPixelTouchSupported && mPanningSupported;

                // Enabled controls
                RadioButtonZoomX1.Enabled = mZoomFactorAdjustable;
                RadioButtonZoomX2.Enabled = mZoomFactorAdjustable;
                RadioButtonZoomX4.Enabled = mZoomFactorAdjustable;
                GroupBoxZoomFactors.Enabled = mZoomFactorAdjustable;
                ComboBoxPanningStyle.Enabled = mPanningAdjustable;
                LabelMoveRegion.Enabled = mPanningAdjustable;
            }
            catch (DriverStateInvalidException DevStateException)
            {
                //Resume execution normally - the user can try again if they want.
                Log.WriteException (DevStateException);
            }
            catch (Exception eException)
            {
                Log.WriteException (eException);
                // If the output has lost support for the feature, the user gets a warning and the
                // page closes. Any other failure shows an error and the page stays open.
                if (mSourceOutput != null &&
                    !PixelTouch.IsOutputValid (mSourceOutput))
                {
                    // 'XXXInvalid' are more accurate and used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"),
                        eException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Warning"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Warning);
                    ClosePanel ();
                } // end if
                else
                {
                    // 'XXXFailed' are more generic and not used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.Error"),
                        eException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Error"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Error);
                } // end else
            }
            mInternalUpdate = false;
        }

        ///<summary>
        /// Retrieves information from <see cref="mPixelTouch"/>, and update all
        /// controls into the interface accordingly.
        /// </summary>
        /// <param name="bUpdateRadioButtonFocus">Take the focus.</param>
        private void UpdateAllControls (bool bUpdateRadioButtonFocus)
        {
            mInternalUpdate = true;
            try
            {
                // Without feature support the controls are left as they are; InitAllControls has
                // already hidden them.
                if (mPixelTouchSupported)
                {

                    // Update the ZoomFactor radioButton
                    if (mPixelTouch.Active)
                    {
                        switch (mPixelTouch.CurrentZoom)
                        {
                            case PixelTouchZoomFactor.ZoomX2:
                                RadioButtonZoomX2.Checked = true;
                                if (bUpdateRadioButtonFocus) RadioButtonZoomX2.Focus ();
                                break;
                            case PixelTouchZoomFactor.ZoomX4:
                                RadioButtonZoomX4.Checked = true;
                                if (bUpdateRadioButtonFocus) RadioButtonZoomX4.Focus ();
                                break;
                            // An unrecognised zoom factor is shown as X1 as well.
                            default:
                                RadioButtonZoomX1.Checked = true;
                                if (bUpdateRadioButtonFocus) RadioButtonZoomX1.Focus ();
                                break;
                        }
                    }
                    else // Inactived => zoomX1
                    {
                        RadioButtonZoomX1.Checked = true;
                        if (bUpdateRadioButtonFocus) RadioButtonZoomX1.Focus ();
                    }

                    // Update the ComboBox PanningStyle
                    if (mPanningSupported)
                    {
                        switch (mPixelTouch.PanningStyle)
                        {
                            case PixelTouchPanningStyle.Edge:
                                // These indices must stay in step with
                                // ComboBoxPanningStyle_SelectedIndexChanged. An unknown style
                                // clears the selection with -1 rather than showing a wrong one.
                                ComboBoxPanningStyle.SelectedIndex = 0;
                                break;
                            case PixelTouchPanningStyle.Center:
                                ComboBoxPanningStyle.SelectedIndex = 1;
                                break;
                            default:
                                // Should never happen (unknown panning style)
                                ComboBoxPanningStyle.SelectedIndex = -1;
                                break;
                        }
                    }
                }
            }
            catch (DriverStateInvalidException DevStateException)
            {
                //Resume execution normally - the user can try again if they want.
                Log.WriteException (DevStateException);
            }
            catch (Exception eException)
            {
                Log.WriteException (eException);
                if (mSourceOutput != null &&
                    !PixelTouch.IsOutputValid (mSourceOutput))
                {
                    // 'XXXInvalid' are more accurate and used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"),
                        eException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Warning"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Warning);
                    ClosePanel ();
                } // end if
                else
                {
                    // 'XXXFailed' are more generic and not used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.Error"),
                        eException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Error"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Error);
                } // end else
            }
            mInternalUpdate = false;
        }

        ///<summary>
        /// Get rid of this panel and go back to the top page.
        /// </summary>
        private void ClosePanel ()
        {
            // Navigation is handed to the hosting FormControlPanel, which picks the page to return
            // to.
            FormControlPanel parent = ((FormControlPanel)this.TopLevelControl);
            parent.ShowPreviousSubPanel ();
        }


        /// <summary>
        /// Called when <see cref="mPixelTouch"/> received a Changed event
        /// </summary>
        /// <param name="sender">Expected to be <see cref="mPixelTouch"/></param>
        /// <param name="changes"></param>
        private void PixelTouchChanged (object sender, FeatureChanges changes)
        {
            try
            {
                // Ignore changes made by this page itself
                if (sender != this)
                {
                    // if Device or Feature changed
                    if (((changes & FeatureChanges.Support) == FeatureChanges.Support) ||
                        ((changes & FeatureChanges.State) == FeatureChanges.State))
                    {
                        ClosePanel ();
                    }
                    else // Another parameter of the feature changed
                    {
                        // Update UI
                        InitAllControls ();
                        UpdateAllControls (true);
                    } // end else
                } // end if
            }
            catch (DriverStateInvalidException DevStateException)
            {
                Log.WriteException (DevStateException);
            }
        }

        /// <summary>
        /// Called whne the OS receives a PowerRestored message
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void PowerRestored (object sender, EventArgs e)
        {
            // After the system resumes, capabilities and current values are read again, since the
            // device state may have changed while it was suspended.
            InitAllControls ();
            UpdateAllControls (true);
        }

        ///<summary>
        /// Called when the RadioButtonZoomXX component is checked. 
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        private void RadioButtonZoom_CheckedChanged (object sender, EventArgs e)
        {
            // mInternalUpdate is true while InitAllControls or UpdateAllControls set Checked from
            // the device state; without this guard, reflecting the current zoom would write it
            // back and prompt the user to apply it.
            if (mInternalUpdate || !mPixelTouchSupported)
            {
                return;
            } // end if

            // Only RadioButtonXXX which is checked can trigger an apply
            // This avoids three trigger instead of one
            RadioButton rb = sender as RadioButton;
            // Checking one radio button in a group unchecks the previous one, so CheckedChanged
            // fires twice per user click: once for the button losing its check and once for the
            // button gaining it. Only the newly checked button goes on, so the change is applied
            // once.
            if (rb != null && !rb.Checked)
            {
                return;
            } // end if

            try
            {
                // X1 is shown as "no zoom": it turns the feature off instead of setting a zoom
                // factor, matching UpdateAllControls, which checks X1 whenever the feature is
                // inactive.
                if (RadioButtonZoomX1.Checked)
                {
                    if (mPixelTouch.Active)
                    {
                        mPixelTouch.Active = false;
                    } // end if
                }
                else if (RadioButtonZoomX2.Checked)
                {
                    // The zoom factor is set before activation, so the feature is switched on
                    // already at the chosen factor.
                    mPixelTouch.CurrentZoom = PixelTouchZoomFactor.ZoomX2;
                    if (!mPixelTouch.Active)
                    {
                        mPixelTouch.Active = true;
                    }// end if
                }
                else if (RadioButtonZoomX4.Checked)
                {
                    mPixelTouch.CurrentZoom = PixelTouchZoomFactor.ZoomX4;
                    if (!mPixelTouch.Active)
                    {
                        mPixelTouch.Active = true;
                    } // end if
                }

                // When the apply does not go through, the adjustable flag is read again; if the
                // zoom factor can no longer be adjusted, the user is warned and the page is closed
                // instead of being left with controls that do nothing.
                if (!Applier.PromptAndApply (this, mPixelTouch))
                {
                    mZoomFactorAdjustable = mPixelTouch.IsAdjustable (PixelTouchAttribute.Zoom);

                    if (!mZoomFactorAdjustable)
                    {
                        MessageBoxEx.ShowOwned (
                            this, 
                            StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"),
                            StaticManagers.StringManager.GetString ("Message.Caption.Warning"), 
                            MessageBoxExButtons.OK, 
                            MessageBoxIcon.Warning);
                        ClosePanel ();
                    }
                }

                // The controls are refreshed from the device in every case, so a cancelled or
                // refused apply puts the radio buttons back to the real state.
                UpdateAllControls (true);
            }
            catch (DriverStateInvalidException DevStateException)
            {
                Log.WriteException (DevStateException);
            }
            catch (Exception thisException)
            {
                Log.WriteException (thisException);

                // On failure, either the zoom factor is no longer adjustable or the output no
                // longer supports the feature. That is treated as a loss of support and the page
                // is closed; anything else is reported as a plain error and the page stays open.
                mZoomFactorAdjustable = mPixelTouch.IsAdjustable (PixelTouchAttribute.Zoom);

                if (!mZoomFactorAdjustable || (mSourceOutput != null &&
                    !PixelTouch.IsOutputValid (mSourceOutput)))
                {
                    // 'XXXInvalid' are more accurate and used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"),
                        thisException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Warning"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Warning);
                    ClosePanel ();
                } // end if
                else
                {
                    // 'XXXFailed' are more generic and not used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.Error"),
                        thisException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Error"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Error);
                } // end else
            }
        }

        ///<summary>
        /// Called when the <see cref="ComboBoxPanningStyle"/> selected index changed. 
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        private void ComboBoxPanningStyle_SelectedIndexChanged (object sender, EventArgs e)
        {
            if (mInternalUpdate || !mPanningSupported)
            {
                return;
            }

            try
            {
                // Combo indices are tied to the order in which the items are added in
                // InitializeComponent: 0 is Destination (Edge), 1 is Region (Center). Any other
                // index, including -1, falls back to Region (Center).
                switch (ComboBoxPanningStyle.SelectedIndex)
                {
                    case 0:
                        mPixelTouch.PanningStyle = PixelTouchPanningStyle.Edge;
                        break;
                    case 1:
                    default:
                        mPixelTouch.PanningStyle = PixelTouchPanningStyle.Center;
                        break;
                }

                Applier.PromptAndApply (this, mPixelTouch);
                // No focus change here, so keyboard focus stays on the combo box the user just
                // used.
                UpdateAllControls (false);
            }
            catch (DriverStateInvalidException DevStateException)
            {
                Log.WriteException (DevStateException);
            }
            catch (Exception thisException)
            {
                Log.WriteException (thisException);
                if (mSourceOutput != null &&
                    !PixelTouch.IsOutputValid (mSourceOutput))
                {
                    // 'XXXInvalid' are more accurate and used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.FeatureSupport"),
                        thisException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Warning"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Warning);
                    ClosePanel ();
                } // end if
                else
                {
                    // 'XXXFailed' are more generic and not used to update UI
                    MessageBoxEx.ShowOwnedWithDetails (
                        this, 
                        StaticManagers.StringManager.GetString ("Message.Text.Error"),
                        thisException.Message,
                        StaticManagers.StringManager.GetString ("Message.Caption.Error"), 
                        MessageBoxExButtons.OK, 
                        MessageBoxIcon.Error);
                } // end else
            }
        }

        ///<summary>
        /// Called when <see cref="ImageLinkHotKeys"/> is clicked. 
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        private void ImageLinkHotKeys_Click (object sender, EventArgs e)
        {
            // prepare PixelTouch specific Hotkeys
            IHotkeysPlugIn hotkeys = new PixelTouchPlugIn::Matrox.PowerDesk.PixelTouch.PixelTouchHotKeys ();

            // Create the dialog and populate it with hotkeys from our plug-ins.
            FormHotkeys dlg = new FormHotkeys (hotkeys.Caption);
            // The dialog is modal and owned by the top-level form; it is disposed once it closes.
            dlg.ShowDialog (TopLevelControl);

            // Clean up.
            dlg.Dispose ();
        }

        /// <summary>
        /// Called when the <see cref="ImageLinkBack"/> button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
        private void ImageLinkBack_Click (object sender, EventArgs e)
        {
            ClosePanel ();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Indicate if its called following a programatic call or automatically during garbage collection.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose ();
                }
                ((IPowerDeskPage) this).UnregisterEventsWhenBecomeNotVisible ();
            }
            base.Dispose (disposing);
        }

        #region Code genrated by the Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (PanelPixelTouch));
            this.GroupBoxZoomFactors = new System.Windows.Forms.GroupBox ();
            this.RadioButtonZoomX2 = new System.Windows.Forms.RadioButton ();
            this.RadioButtonZoomX4 = new System.Windows.Forms.RadioButton ();
            this.RadioButtonZoomX1 = new System.Windows.Forms.RadioButton ();
            this.LabelMoveRegion = new System.Windows.Forms.Label ();
            this.ComboBoxPanningStyle = new System.Windows.Forms.ComboBox ();
            this.ImageLinkBack = new SolleNix.ImageLink ();
            this.ImageLinkHotKeys = new SolleNix.ImageLink ();
            this.GroupBoxZoomFactors.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // GroupBoxZoomFactors
            // 
            this.GroupBoxZoomFactors.Controls.Add (this.RadioButtonZoomX2);
            this.GroupBoxZoomFactors.Controls.Add (this.RadioButtonZoomX4);
            this.GroupBoxZoomFactors.Controls.Add (this.RadioButtonZoomX1);
            this.GroupBoxZoomFactors.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources (this.GroupBoxZoomFactors, "GroupBoxZoomFactors");
            this.GroupBoxZoomFactors.Name = "GroupBoxZoomFactors";
            this.GroupBoxZoomFactors.TabStop = false;
            // 
            // RadioButtonZoomX2
            // 
            resources.ApplyResources (this.RadioButtonZoomX2, "RadioButtonZoomX2");
            this.RadioButtonZoomX2.Name = "RadioButtonZoomX2";
            this.RadioButtonZoomX2.TabStop = true;
            this.RadioButtonZoomX2.CheckedChanged += new System.EventHandler (this.RadioButtonZoom_CheckedChanged);
            // 
            // RadioButtonZoomX4
            // 
            resources.ApplyResources (this.RadioButtonZoomX4, "RadioButtonZoomX4");
            this.RadioButtonZoomX4.Name = "RadioButtonZoomX4";
            this.RadioButtonZoomX4.TabStop = true;
            this.RadioButtonZoomX4.CheckedChanged += new System.EventHandler (this.RadioButtonZoom_CheckedChanged);
            // 
            // RadioButtonZoomX1
            // 
            this.RadioButtonZoomX1.Checked = true;
            resources.ApplyResources (this.RadioButtonZoomX1, "RadioButtonZoomX1");
            this.RadioButtonZoomX1.Name = "RadioButtonZoomX1";
            this.RadioButtonZoomX1.TabStop = true;
            this.RadioButtonZoomX1.CheckedChanged += new System.EventHandler (this.RadioButtonZoom_CheckedChanged);
            // 
            // LabelMoveRegion
            // 
            resources.ApplyResources (this.LabelMoveRegion, "LabelMoveRegion");
            this.LabelMoveRegion.Name = "LabelMoveRegion";
            // 
            // ComboBoxPanningStyle
            // 
            this.ComboBoxPanningStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources (this.ComboBoxPanningStyle, "ComboBoxPanningStyle");
            // The order of these two items sets the index mapping used by both the panning handler
            // and UpdateAllControls.
            this.ComboBoxPanningStyle.Items.AddRange (new object [] {
            resources.GetString ("ComboBoxPanningStyle.Items"),
            resources.GetString ("ComboBoxPanningStyle.Items1")});
            this.ComboBoxPanningStyle.Name = "ComboBoxPanningStyle";
            this.ComboBoxPanningStyle.SelectedIndexChanged += new System.EventHandler (this.ComboBoxPanningStyle_SelectedIndexChanged);
            // 
            // ImageLinkBack
            // 
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources (this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.HoveringImage = Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.TabStop = true;
            this.ImageLinkBack.Click += new System.EventHandler (this.ImageLinkBack_Click);
            // 
            // ImageLinkHotKeys
            // 
            this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources (this.ImageLinkHotKeys, "ImageLinkHotKeys");
            this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotKeys.HoveringImage = Properties.Resources.SeeAlsoButton_hot;
            this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkHotKeys.Image = Properties.Resources.SeeAlsoButton;
            this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
            this.ImageLinkHotKeys.TabStop = true;
            this.ImageLinkHotKeys.Click += new System.EventHandler (this.ImageLinkHotKeys_Click);
            // 
            // PanelPixelTouch
            // 
            this.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (160)))), ((int) (((byte) (184)))), ((int) (((byte) (248)))));
            this.Controls.Add (this.ImageLinkHotKeys);
            this.Controls.Add (this.ImageLinkBack);
            this.Controls.Add (this.GroupBoxZoomFactors);
            this.Controls.Add (this.LabelMoveRegion);
            this.Controls.Add (this.ComboBoxPanningStyle);
            resources.ApplyResources (this, "$this");
            this.Name = "PanelPixelTouch";
            // VisibleChanged fills the controls every time the page is shown, and Load registers
            // the control descriptions.
            this.VisibleChanged += new System.EventHandler (this.PanelPixelTouch_VisibleChanged);
            this.Load += new System.EventHandler (this.PanelPixelTouch_Load);
            this.GroupBoxZoomFactors.ResumeLayout (false);
            this.ResumeLayout (false);
        }
        #endregion
    }

}
