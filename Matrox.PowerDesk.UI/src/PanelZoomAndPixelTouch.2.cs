/*
 * Shows a panel with three links, Zoom, PixelTouch and Back, and enables the Zoom and PixelTouch
 * links according to what the selected output supports. InitialDevice receives the adapter from
 * the previous page, ConfigureDeviceView offers that adapter's display outputs for selection, and
 * SelectedDevice stores the chosen output. When the adapter or output changes while the panel is
 * visible, or when the panel becomes visible, UpdateFeaturesImageLinks checks Zoom and PixelTouch
 * support again. The static PanelShouldBeDisplayed rule decides whether an adapter has anything
 * for this panel, and Validate reuses it. Clicking Zoom or PixelTouch asks the top-level
 * FormControlPanel to add and show the matching sub-panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Matrox;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// User interface class representing the Zoom and PixelTouch panel
    /// </summary>
    class PanelZoomAndPixelTouch : UserControl, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
    {
        #region Private data members
        /// <summary>
        /// Taken from the top-level form in the Load handler; holds the hover descriptions of the
        /// three links.
        /// </summary>
        private ControlDescriptionManager   mDescManager = null;
        /// <summary>
        /// Compatible wrapper of the adapter passed to InitialDevice. Validate reads it without a
        /// null check, so InitialDevice must be set before Validate is called.
        /// </summary>
        private IPowerDeskCompatibleAdapter mAdapterFromThePreviousPage = null;
        /// <summary>
        /// Output chosen in the device view. UpdateFeaturesImageLinks reads it without a null
        /// check, so it must be set before the panel becomes visible.
        /// </summary>
        private IAttachedOutput             mSelectedDevice = null;
        /// <summary>
        /// Filled on first read of DefaultImage and then reused.
        /// </summary>
        private System.Drawing.Image        mDefaultImage = null;
        #endregion // Private data members

        #region Controls
        private ImageLink ImageLinkBack;
        private ImageLink ImageLinkZoom;
        private ImageLink ImageLinkPixelTouch;
        private System.ComponentModel.IContainer components = null;
        #endregion

        //-----------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }
            base.Dispose(disposing);
        }


        //-----------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelZoomAndPixelTouch));
            this.ImageLinkBack = new SolleNix.ImageLink();
            this.ImageLinkZoom = new SolleNix.ImageLink();
            this.ImageLinkPixelTouch = new SolleNix.ImageLink();
            this.SuspendLayout();
            // 
            // ImageLinkBack
            // 
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkBack, "ImageLinkBack");
            this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton_hot;
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = global::Matrox.PowerDesk.UI.Properties.Resources.BackButton;
            this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Name = "ImageLinkBack";
            this.ImageLinkBack.TabStop = true;
            this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
            // 
            // ImageLinkZoom
            // 
            this.ImageLinkZoom.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkZoom, "ImageLinkZoom");
            this.ImageLinkZoom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkZoom.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkZoom.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkZoom.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkZoom.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkZoom.Name = "ImageLinkZoom";
            this.ImageLinkZoom.TabStop = true;
            this.ImageLinkZoom.Click += new System.EventHandler(this.ImageLinkZoom_Click);
            // 
            // ImageLinkPixelTouch
            // 
            this.ImageLinkPixelTouch.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ImageLinkPixelTouch, "ImageLinkPixelTouch");
            this.ImageLinkPixelTouch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPixelTouch.HoveringImage = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton_hot;
            this.ImageLinkPixelTouch.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkPixelTouch.Image = global::Matrox.PowerDesk.UI.Properties.Resources.TaskButton;
            this.ImageLinkPixelTouch.LinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkPixelTouch.Name = "ImageLinkPixelTouch";
            this.ImageLinkPixelTouch.TabStop = true;
            this.ImageLinkPixelTouch.Click += new System.EventHandler(this.ImageLinkPixelTouch_Click);
            // 
            // PanelZoomAndPixelTouch
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
            this.Controls.Add(this.ImageLinkPixelTouch);
            this.Controls.Add(this.ImageLinkZoom);
            this.Controls.Add(this.ImageLinkBack);
            resources.ApplyResources(this, "$this");
            this.Name = "PanelZoomAndPixelTouch";
            this.VisibleChanged += new System.EventHandler(this.PanelZoomAndPixelTouch_VisibleChanged);
            this.Load += new System.EventHandler(this.PanelZoomAndPixelTouch_Load);
            this.ResumeLayout(false);

        }


        //-----------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public PanelZoomAndPixelTouch()
        {
            // Creates the three links and wires their Click handlers and the panel's Load and
            // VisibleChanged handlers.
            InitializeComponent();
        }

        #region IPowerDeskPage methods & properties implementation


        #region Locale-dependent properties and methods

        //-----------------------------------------------------------------------
        string IPowerDeskPage.TitleText
        {
            get 
            {
                // The same title is inserted into the detail message that Validate builds.
                return StaticManagers.StringManager.GetString("PanelTitle.Zoom");
            }
        }


        //-----------------------------------------------------------------------
        System.Drawing.Image IPowerDeskPage.DefaultImage
        {
            get
            {
                // Loaded from resources only on first access; later reads return the cached image.
                if (mDefaultImage == null)
                {
                    mDefaultImage = Matrox.PowerDesk.UI.Properties.Resources.Zoom_Settings;
                }

                return mDefaultImage;
            }
        }


        //-----------------------------------------------------------------------
        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelZoomAndPixelTouch.Description.Default");
            }
        }
        #endregion


        //-----------------------------------------------------------------------
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }


        //-----------------------------------------------------------------------
        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }
        #endregion

        #region IPageDeviceSpecific methods & properties implementation


        //-----------------------------------------------------------------------
        IDevice IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mAdapterFromThePreviousPage;
            }

            set
            {
                // A device that is not an IAdapter becomes null here, which leaves the decision to
                // IsCompatible.
                IAdapter adapter = value as IAdapter;

                if (!PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    // Thrown before the field is touched, so the previous adapter stays in place.
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
                }

                IAdapter adapterBefore = mAdapterFromThePreviousPage;

                // The new wrapper is stored first and then compared with the old one.
                mAdapterFromThePreviousPage = PowerDeskCompatibleAdapter.FromAdapter(adapter);

                bool changed = false;

                // If the new adapter equals the previous one, changed stays false and the links
                // are not refreshed.
                if (mAdapterFromThePreviousPage.Equals(adapterBefore))
                {
                }
                else
                {
                    changed = true;
                }

                if (changed)
                {
                    // While the panel is hidden the refresh is skipped; the VisibleChanged handler
                    // performs it when the panel is shown.
                    if (this.Visible)
                    {
                        UpdateFeaturesImageLinks();
                    }
                }
            }
        }


        //-----------------------------------------------------------------------
        void IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// Do validation for this page
        /// </summary>
        /// <param name="details"></param>
        /// <returns></returns>
        //-----------------------------------------------------------------------
        bool IPageDeviceSpecific.Validate(out string details)
        {
            // validate is the overall result. deviceValid and displayableItemIsAvailable each
            // record one reason for failure, and each adds its own line to details.
            bool validate = true;

            bool deviceValid = true;
            bool displayableItemIsAvailable = true;

            // Stays empty when validation passes.
            details = "";

            // An invalid adapter fails both the overall result and the device flag.
            if (!mAdapterFromThePreviousPage.Valid)
            {
                validate = deviceValid = false;
            }

            // Checked only for a valid adapter, so an invalid adapter produces just the device
            // line and never the nothing-available line.
            if (mAdapterFromThePreviousPage.Valid && !PanelShouldBeDisplayed(mAdapterFromThePreviousPage))
            {
                validate = displayableItemIsAvailable = false;
            }


            //build detail message
            if (!validate)
            {
                // For example, an invalid device gives the formatted header naming the panel
                // title, then "\r\n" and the device-invalid text.
                string format = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");

                details = string.Format(format, ((IPowerDeskPage)this).TitleText);
            }
            if (!deviceValid)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }
            if (!displayableItemIsAvailable)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
            }

            return validate;
        }

        #endregion

        #region IPageDeviceViewManager methods & properties implementation 

        //-----------------------------------------------------------------------
        bool IPageDeviceViewManager.ConfigureDeviceView(out IDevice[] visibleDeviceItems, out IDevice[] selectableDeviceItems, out IDevice[] selectedDeviceItems)
        {
            // Initialize results
            ArrayList visibles = new ArrayList();
            // The visible list holds every compatible adapter and every attached output. The
            // selectable list holds only the outputs of the compatible displays on the current
            // adapter.
            ArrayList selectables = new ArrayList();
            ArrayList selecteds = new ArrayList();

            bool result = false;

            try
            {

                visibles.AddRange(PowerDeskCompatibleAdapter.All);
                visibles.AddRange(AttachedOutput.All);

                // With no adapter nothing is selectable or selected, and the method still returns
                // true.
                if (mAdapterFromThePreviousPage != null)
                {
                    foreach (IAttachedDisplay iter_ in mAdapterFromThePreviousPage.AttachedDisplays)
                    {
                        if (PowerDeskCompatibleDisplay.IsCompatible(iter_))
                        {
                            IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(iter_);

                            foreach (IAttachedOutput attachedOutput in pdDisplay.AttachedOutputs)
                            {
                                selectables.Add(attachedOutput);
                            }
                        }
                    }
                }


                // The previous selection is kept while it is still selectable. Otherwise the first
                // selectable output is chosen; for example, if the stored output is no longer
                // offered, selectables[0] becomes the selection.
                if (mSelectedDevice != null && selectables.Contains(mSelectedDevice))
                {
                    selecteds.Add(mSelectedDevice);
                }
                else if (selectables.Count != 0)
                {
                    selecteds.Add(selectables[0]); // If the selected device has somehow be removed
                }


                result = true;
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown; the method returns false instead.
                Log.WriteException(e);
                result = false;
            }

            // Built outside the try so that the out parameters are assigned even after a failure,
            // from whatever was gathered before it.
            visibleDeviceItems = (IDevice[])visibles.ToArray(typeof(IDevice));
            selectableDeviceItems = (IDevice[])selectables.ToArray(typeof(IDevice));
            selectedDeviceItems = (IDevice[])selecteds.ToArray(typeof(IDevice));

            return result;
        }

        //-----------------------------------------------------------------------
        bool IPageDeviceViewManager.ShowDeviceView
        {
            get
            {
                // The device view is always shown for this panel.
                return true;
            }
        }

        //-----------------------------------------------------------------------
        IDevice IPageDeviceViewManager.SelectedDevice
        {
            set
            {
                IAttachedOutput outputBefore = mSelectedDevice;

                // Assigned before the type check, so a value that is not an IAttachedOutput leaves
                // the field null when the exception is thrown.
                mSelectedDevice  = value as IAttachedOutput;

                if (mSelectedDevice == null)
                {
                    throw new ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");
                }


                bool changed = false;

                // Selecting the same output again does not trigger a refresh.
                if (mSelectedDevice.Equals(outputBefore))
                {
                    //Don't update features not really changed
                }
                else
                {
                    changed = true;
                }


                if (changed)
                {
                    if (this.Visible)
                    {
                        UpdateFeaturesImageLinks();
                    }
                }
            }
        }
        #endregion

        #region Rule-related methods

        //-----------------------------------------------------------------------
        /// <summary>
        /// Decide if the panel should be displayed for the specified device
        /// </summary>
        /// <param name="adapter"></param>
        /// <returns></returns>
        public static bool PanelShouldBeDisplayed(IAdapter adapter)
        {
            // Starts false. Exceptions are logged and not rethrown, and the value reached up to
            // that point is returned.
            bool result = false;

            try
            {
                if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    IPowerDeskCompatibleAdapter pdAdapter = 
                        PowerDeskCompatibleAdapter.FromAdapter(adapter);

                    // Filter out managed display driver
                    if (pdAdapter.UIStyle != UIStyle.Medical &&
                        pdAdapter.UIStyle != UIStyle.Aurora)
                    {
                        result = true;
                    }

                    if (result)
                    {
                        // Zoom support is checked once for the whole adapter, while PixelTouch is
                        // checked on each output.
                        bool zoomAvailable = Zoom.IsSupported(pdAdapter);

                        bool pixelTouchAvailable = false;
                        IPixelTouch pixelTouch;
                        // The search stops at the first output whose PixelTouch instance exists,
                        // can adjust its zoom attribute and reports at least one supported zoom.
                        foreach (IAttachedOutput attachedOutput in pdAdapter.AttachedOutputs)
                        {
                            pixelTouch = null;

                            if (PixelTouch.IsOutputValid(attachedOutput))
                            {
                                pixelTouch = PixelTouchSingleton.GetInstance(attachedOutput);

                                if (pixelTouch != null && 
                                    pixelTouch.IsAdjustable(PixelTouchAttribute.Zoom) &&
                                    pixelTouch.SupportedZooms.Length != 0)
                                {
                                    pixelTouch = PixelTouchSingleton.GetInstance(attachedOutput);

                                    pixelTouchAvailable = true;
                                    break;
                                }
                            }

                        }

                        // For example, an adapter without Zoom support and with no qualifying
                        // output gives false, while either feature alone keeps the result true.
                        result &= (zoomAvailable || pixelTouchAvailable);
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(e);
            }


            return result;
        }

        #endregion

        // Private event handlers
        #region Event handlers

        //-----------------------------------------------------------------------
        private void PanelZoomAndPixelTouch_Load(object sender, EventArgs e)
        {
            // The cast requires the panel to be hosted in a FormControlPanel.
            FormControlPanel form = (FormControlPanel)TopLevelControl;

            mDescManager = form.ControlDescriptionManager;

            string zoomDesc = StaticManagers.StringManager.GetString("ZoomAndPixelTouchPanel.Description.Zoom");
            string ptDesc = StaticManagers.StringManager.GetString("ZoomAndPixelTouchPanel.Description.PixelTouch");
            string backDesc = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");

            // Registers the descriptions shown for each link through the form's description
            // manager.
            mDescManager.AddControl(ImageLinkZoom, zoomDesc);
            mDescManager.AddControl(ImageLinkPixelTouch, ptDesc);

            mDescManager.AddControl(ImageLinkBack, backDesc);
        }

        //-----------------------------------------------------------------------
        private void PanelZoomAndPixelTouch_VisibleChanged(object sender, EventArgs e)
        {
            // Refreshes only when the panel is shown, which completes the refreshes that the
            // setters skip while it is hidden.
            if (Visible)
            {
                UpdateFeaturesImageLinks();
            }
        }

        //-----------------------------------------------------------------------
        private void UpdateFeaturesImageLinks()
        {
            // The adapter is taken from the selected output, not from the adapter set through
            // InitialDevice.
            IPowerDeskCompatibleAdapter pdCompatibleAdapter = mSelectedDevice.PowerDeskCompatibleAdapter;

            bool zoomSupported = Zoom.IsSupported(pdCompatibleAdapter);

            bool zoomCombinationValid = Zoom.IsSourceCombinationValid(pdCompatibleAdapter, new IAttachedOutput[] { mSelectedDevice });

            // Enabled only when Zoom is supported and the single selected output forms a valid
            // source combination; if Zoom is unsupported, the combination result is ignored.
            ImageLinkZoom.Enabled = zoomSupported ? zoomCombinationValid : false;

            IPixelTouch pixelTouch = null;
            // Applies the same PixelTouch test as PanelShouldBeDisplayed, but only to the selected
            // output.
            if (PixelTouch.IsOutputValid(mSelectedDevice))
            {
                pixelTouch = PixelTouchSingleton.GetInstance(mSelectedDevice);
            }

            if (pixelTouch != null &&
                pixelTouch.IsAdjustable(PixelTouchAttribute.Zoom) &&
                pixelTouch.SupportedZooms.Length != 0)
            {
                ImageLinkPixelTouch.Enabled = true;
            }
            else
            {
                ImageLinkPixelTouch.Enabled = false;
            }

        }

        //-----------------------------------------------------------------------
        private void ClosePanel()
        {
            FormControlPanel form = (FormControlPanel)TopLevelControl;

            // Asks the form to go back to the sub-panel shown before this one.
            form.ShowPreviousSubPanel();
        }

        #region Event handler for menu controls

        //-----------------------------------------------------------------------
        private void ImageLinkZoom_Click(object sender, EventArgs e)
        {
            FormControlPanel form = (FormControlPanel)TopLevelControl;

            // The panel type is registered with the form before the form is asked to show it.
            form.AddPanel(typeof(PanelZoom));
            form.ShowSubPanel(typeof(PanelZoom));
        }

        //-----------------------------------------------------------------------
        private void ImageLinkPixelTouch_Click(object sender, EventArgs e)
        {
            FormControlPanel form = (FormControlPanel)TopLevelControl;

            // Follows the same add-then-show order as the Zoom link.
            form.AddPanel(typeof(PanelPixelTouch));
            form.ShowSubPanel(typeof(PanelPixelTouch));
        }

        //-----------------------------------------------------------------------
        private void ImageLinkBack_Click(object sender, EventArgs e)
        {
            ClosePanel();
        }
        #endregion

        #endregion // Event handlers
    }
}
