/*
 * Shows a sub-panel of the control panel with a back link and two links, one to the zoom page and
 * one to the pixel-touch page. The host sets the adapter through InitialDevice and the output
 * through SelectedDevice. When either value changes while the page is visible, or when the page
 * becomes visible, UpdateFeaturesImageLinks enables each link from feature queries on the selected
 * output. ConfigureDeviceView tells the host which devices to list and which to select. Validate
 * and the static PanelShouldBeDisplayed decide whether the page has anything to offer. Link clicks
 * ask the top-level FormControlPanel to register and show the target page.
 */
#region System Includes

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

#endregion

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// Every handler that reaches the form casts TopLevelControl to FormControlPanel, so the page
    /// only works while it is hosted inside that form.
    /// </summary>
    internal class PanelZoomAndPixelTouch : UserControl, IPageDeviceViewManager, IPageDeviceSpecific, IPowerDeskPage
    {
        #region Variables

        private SolleNix.ImageLink ImageLinkBack;
        private SolleNix.ImageLink ImageLinkZoom;
        private SolleNix.ImageLink ImageLinkPixelTouch;

        /// <summary>
        /// The wrapped adapter set through InitialDevice, which stays null until the host assigns
        /// it. Validate reads it without a null check, so InitialDevice must be set before Validate
        /// is called.
        /// </summary>
        private Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter mAdapterFromThePreviousPage = null;
        /// <summary>
        /// The output set through SelectedDevice. It alone decides which links
        /// UpdateFeaturesImageLinks enables.
        /// </summary>
        private Matrox.PowerDesk.Devices.IAttachedOutput mSelectedDevice = null;

        /// <summary>
        /// Cache for DefaultImage, filled on the first read.
        /// </summary>
        private System.Drawing.Image mDefaultImage = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Taken from the host form in the Load handler and used to attach hover descriptions to
        /// the three links.
        /// </summary>
        private ControlDescriptionManager mDescManager = null;

        #endregion

        #region Constructor

        public PanelZoomAndPixelTouch()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods overrides

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components, then calls the page's unregister hook, which is
            // empty here.
            if (disposing )
            {
                if (components != null) 
				{
                    components.Dispose();
                }

                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Every property is read from the class's resource set, so layout and text follow the
        /// localized resources. The same method also wires the three Click handlers plus the Load
        /// and VisibleChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelZoomAndPixelTouch));
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkZoom = new SolleNix.ImageLink();
			this.ImageLinkPixelTouch = new SolleNix.ImageLink();
			this.SuspendLayout();
			// 
			// ImageLinkBack
			// 
			this.ImageLinkBack.AccessibleDescription = ((string)(resources.GetObject("ImageLinkBack.AccessibleDescription")));
			this.ImageLinkBack.AccessibleName = ((string)(resources.GetObject("ImageLinkBack.AccessibleName")));
			this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkBack.Anchor")));
			this.ImageLinkBack.AutoScroll = ((bool)(resources.GetObject("ImageLinkBack.AutoScroll")));
			this.ImageLinkBack.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMargin")));
			this.ImageLinkBack.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMinSize")));
			this.ImageLinkBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.BackgroundImage")));
			this.ImageLinkBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkBack.Dock")));
			this.ImageLinkBack.Enabled = ((bool)(resources.GetObject("ImageLinkBack.Enabled")));
			this.ImageLinkBack.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkBack.Font")));
			this.ImageLinkBack.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.HoveringImage")));
			this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkBack.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.Image")));
			this.ImageLinkBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkBack.ImeMode")));
			this.ImageLinkBack.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkBack.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkBack.Location")));
			this.ImageLinkBack.Name = "ImageLinkBack";
			this.ImageLinkBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkBack.RightToLeft")));
			this.ImageLinkBack.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.Size")));
			this.ImageLinkBack.TabIndex = ((int)(resources.GetObject("ImageLinkBack.TabIndex")));
			this.ImageLinkBack.TabStop = true;
			this.ImageLinkBack.Text = resources.GetString("ImageLinkBack.Text");
			this.ImageLinkBack.Visible = ((bool)(resources.GetObject("ImageLinkBack.Visible")));
			this.ImageLinkBack.Click += new System.EventHandler(this.ImageLinkBack_Click);
			// 
			// ImageLinkZoom
			// 
			this.ImageLinkZoom.AccessibleDescription = ((string)(resources.GetObject("ImageLinkZoom.AccessibleDescription")));
			this.ImageLinkZoom.AccessibleName = ((string)(resources.GetObject("ImageLinkZoom.AccessibleName")));
			this.ImageLinkZoom.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkZoom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkZoom.Anchor")));
			this.ImageLinkZoom.AutoScroll = ((bool)(resources.GetObject("ImageLinkZoom.AutoScroll")));
			this.ImageLinkZoom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkZoom.AutoScrollMargin")));
			this.ImageLinkZoom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkZoom.AutoScrollMinSize")));
			this.ImageLinkZoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkZoom.BackgroundImage")));
			this.ImageLinkZoom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkZoom.Dock")));
			this.ImageLinkZoom.Enabled = ((bool)(resources.GetObject("ImageLinkZoom.Enabled")));
			this.ImageLinkZoom.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkZoom.Font")));
			this.ImageLinkZoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkZoom.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkZoom.HoveringImage")));
			this.ImageLinkZoom.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkZoom.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkZoom.Image")));
			this.ImageLinkZoom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkZoom.ImeMode")));
			this.ImageLinkZoom.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkZoom.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkZoom.Location")));
			this.ImageLinkZoom.Name = "ImageLinkZoom";
			this.ImageLinkZoom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkZoom.RightToLeft")));
			this.ImageLinkZoom.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkZoom.Size")));
			this.ImageLinkZoom.TabIndex = ((int)(resources.GetObject("ImageLinkZoom.TabIndex")));
			this.ImageLinkZoom.TabStop = true;
			this.ImageLinkZoom.Text = resources.GetString("ImageLinkZoom.Text");
			this.ImageLinkZoom.Visible = ((bool)(resources.GetObject("ImageLinkZoom.Visible")));
			this.ImageLinkZoom.Click += new System.EventHandler(this.ImageLinkZoom_Click);
			// 
			// ImageLinkPixelTouch
			// 
			this.ImageLinkPixelTouch.AccessibleDescription = ((string)(resources.GetObject("ImageLinkPixelTouch.AccessibleDescription")));
			this.ImageLinkPixelTouch.AccessibleName = ((string)(resources.GetObject("ImageLinkPixelTouch.AccessibleName")));
			this.ImageLinkPixelTouch.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPixelTouch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkPixelTouch.Anchor")));
			this.ImageLinkPixelTouch.AutoScroll = ((bool)(resources.GetObject("ImageLinkPixelTouch.AutoScroll")));
			this.ImageLinkPixelTouch.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkPixelTouch.AutoScrollMargin")));
			this.ImageLinkPixelTouch.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkPixelTouch.AutoScrollMinSize")));
			this.ImageLinkPixelTouch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPixelTouch.BackgroundImage")));
			this.ImageLinkPixelTouch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkPixelTouch.Dock")));
			this.ImageLinkPixelTouch.Enabled = ((bool)(resources.GetObject("ImageLinkPixelTouch.Enabled")));
			this.ImageLinkPixelTouch.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkPixelTouch.Font")));
			this.ImageLinkPixelTouch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPixelTouch.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkPixelTouch.HoveringImage")));
			this.ImageLinkPixelTouch.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkPixelTouch.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkPixelTouch.Image")));
			this.ImageLinkPixelTouch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkPixelTouch.ImeMode")));
			this.ImageLinkPixelTouch.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkPixelTouch.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkPixelTouch.Location")));
			this.ImageLinkPixelTouch.Name = "ImageLinkPixelTouch";
			this.ImageLinkPixelTouch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkPixelTouch.RightToLeft")));
			this.ImageLinkPixelTouch.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkPixelTouch.Size")));
			this.ImageLinkPixelTouch.TabIndex = ((int)(resources.GetObject("ImageLinkPixelTouch.TabIndex")));
			this.ImageLinkPixelTouch.TabStop = true;
			this.ImageLinkPixelTouch.Text = resources.GetString("ImageLinkPixelTouch.Text");
			this.ImageLinkPixelTouch.Visible = ((bool)(resources.GetObject("ImageLinkPixelTouch.Visible")));
			this.ImageLinkPixelTouch.Click += new System.EventHandler(this.ImageLinkPixelTouch_Click);
			// 
			// PanelZoomAndPixelTouch
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ImageLinkPixelTouch);
			this.Controls.Add(this.ImageLinkZoom);
			this.Controls.Add(this.ImageLinkBack);
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelZoomAndPixelTouch";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelZoomAndPixelTouch_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelZoomAndPixelTouch_Load);
			this.ResumeLayout(false);
		}
        #endregion

        #region IPowerDeskPage Members

        string IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.Zoom");
            }
        }

        System.Drawing.Image IPowerDeskPage.DefaultImage
        {
            get
            {
                // The image is read once from the assembly's embedded resources and the same
                // instance is returned afterwards.
                if (mDefaultImage == null)
                {
					mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Zoom Settings.png");
                }

                return mDefaultImage;
            }
        }

        string IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelZoomAndPixelTouch.Description.Default");
            }
        }

        /// <summary>
        /// Both visibility hooks are empty, so the page subscribes to no outside events.
        /// </summary>
        void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }

        void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }

        #endregion

        #region IPageDeviceSpecific Members

        object IPageDeviceSpecific.InitialDevice
        {
            get
            {
                return mAdapterFromThePreviousPage;
            }
            set
            {
                Matrox.PowerDesk.Devices.IAdapter adapter = value as Matrox.PowerDesk.Devices.IAdapter;

                // Values that IsCompatible rejects throw ArgumentException before anything is
                // stored, so the previous adapter stays in place.
                if (!Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    throw new System.ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");
                }

                Matrox.PowerDesk.Devices.IAdapter oldValue = mAdapterFromThePreviousPage;

                mAdapterFromThePreviousPage = Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.FromAdapter(adapter);

                bool bRefresh = false;

                if (!mAdapterFromThePreviousPage.Equals(oldValue))
                {
                    bRefresh = true;
                }

                // While the page is hidden, the refresh is skipped; the VisibleChanged handler
                // updates the links when the page is shown again.
                if (bRefresh && this.Visible)
                {
                    this.UpdateFeaturesImageLinks();
                }
            }
        }

        /// <summary>
        /// Nothing to refresh here; link state is recomputed from the setters and from
        /// VisibleChanged instead.
        /// </summary>
        void IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// The two failure cases exclude each other, because the second check runs only for a valid
        /// adapter. An invalid adapter gives the formatted header plus a line break and the
        /// device-invalid text. A valid adapter that PanelShouldBeDisplayed rejects gives the
        /// header plus the nothing-available text. On success, details stays empty.
        /// </summary>
        bool IPageDeviceSpecific.Validate(out string details)
        {
            bool bValidationPassed = true;
            bool bValidDevice = true;
            bool bNotEmpty = true;

            details = "";

            if (!mAdapterFromThePreviousPage.Valid)
            {
                bValidationPassed = bValidDevice = false;
            }

            if (mAdapterFromThePreviousPage.Valid && !PanelShouldBeDisplayed(mAdapterFromThePreviousPage))
            {
                bValidationPassed = bNotEmpty = false;
            }

            if (!bValidationPassed)
            {
                string detailsTemplate = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
                // The page title is passed as the single format argument of the localized
                // template.
                details = String.Format(detailsTemplate, ((IPowerDeskPage)this).TitleText);
            }

            if (!bValidDevice)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
            }

            if (!bNotEmpty)
            {
                details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
            }

            return bValidationPassed;
        }

        #endregion

        #region IPageDeviceViewManager Members

        /// <summary>
        /// Every compatible adapter and every output are listed as visible, but only the outputs of
        /// compatible displays on the current adapter can be selected. The method returns true once
        /// the lists are built.
        /// </summary>
        bool IPageDeviceViewManager.ConfigureDeviceView(out ArrayList visibleDeviceItems, out ArrayList selectableDeviceItems, out ArrayList selectedDeviceItems)
        {
            visibleDeviceItems = new ArrayList();
            selectableDeviceItems = new ArrayList();
            selectedDeviceItems = new ArrayList();

            try
            {
                visibleDeviceItems.AddRange(Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.All);

                visibleDeviceItems.AddRange(Matrox.PowerDesk.Devices.AttachedOutput.All);

                if (mAdapterFromThePreviousPage != null)
                {
                    foreach (Matrox.PowerDesk.Devices.IAttachedDisplay display in mAdapterFromThePreviousPage.AttachedDisplays)
                    {
                        // Displays that fail IsCompatible are skipped, so their outputs are never
                        // selectable.
                        if (Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.IsCompatible(display))
                        {
                            Matrox.PowerDesk.Devices.IPowerDeskCompatibleDisplay powerDeskDisplay = Matrox.PowerDesk.Devices.PowerDeskCompatibleDisplay.FromDisplay(display);

                            foreach (Matrox.PowerDesk.Devices.IAttachedOutput attachedOutput in powerDeskDisplay.AttachedOutputs)
                            {
                                selectableDeviceItems.Add(attachedOutput);
                            }
                        }
                    }
                }

                // The previous output stays selected if it is still selectable. For example, after
                // switching to another adapter the old output is no longer in the selectable list,
                // so the first output of the new adapter is selected instead. With no selectable
                // outputs, the selection list stays empty.
                if ((mSelectedDevice != null) && selectableDeviceItems.Contains(mSelectedDevice))
                {
                    selectedDeviceItems.Add(mSelectedDevice);
                }
                else if (selectableDeviceItems.Count != 0)
                {
                    selectedDeviceItems.Add(selectableDeviceItems[0]);
                }

                return true;
            }
            catch (Exception e)
            {
                Matrox.PowerDesk.Log.WriteException(e);
                // Any exception makes the method return false, and the out lists may then be
                // partly filled.
                return false;
            }
        }

        bool IPageDeviceViewManager.ShowDeviceView
        {
            get
            {
                // The device view is always shown for this page.
                return true;
            }
        }

        object IPageDeviceViewManager.SelectedDevice
        {
            set
            {
                Matrox.PowerDesk.Devices.IAttachedOutput oldValue = mSelectedDevice;

                mSelectedDevice = value as Matrox.PowerDesk.Devices.IAttachedOutput;

                // Values that are not an output are rejected with ArgumentException.
                if (mSelectedDevice == null)
                {
                    throw new System.ArgumentException("The type of the device is not compatible with the type intended", "SelectedDevice");
                }
                else
                {
                    bool bRefresh = false;

                    if (!mSelectedDevice.Equals(oldValue))
                    {
                        bRefresh = true;
                    }

                    // Same rule as InitialDevice: links refresh only when the output differs from
                    // the previous one and the page is visible.
                    if (bRefresh && this.Visible)
                    {
                        this.UpdateFeaturesImageLinks();
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when the adapter is compatible, its UI style is neither Mura nor
        /// MuraReadOnly, and either the adapter supports Zoom or some output supports pixel-touch
        /// zoom. Exceptions are logged and the flag is returned as it stood, so a failure after the
        /// style check but before the feature checks leaves it true.
        /// </summary>
        public static bool PanelShouldBeDisplayed(Matrox.PowerDesk.Devices.IAdapter adapter)
        {
            bool adapterWillBeDisplayed = false;

            try
            {
                if (Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter powerDeskAdapter = Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.FromAdapter(adapter);

                    if (powerDeskAdapter.UIStyle != Matrox.PowerDesk.Devices.UIStyle.Mura && powerDeskAdapter.UIStyle != Matrox.PowerDesk.Devices.UIStyle.MuraReadOnly)
                    {
                        adapterWillBeDisplayed = true;
                    }

                    if (adapterWillBeDisplayed)
                    {
                        bool bZoom = Matrox.PowerDesk.Features.Zoom.IsSupported(powerDeskAdapter);
                        bool bPixelTouch = false;

                        // Outputs that fail IsOutputValid are skipped, and the loop stops at the
                        // first output that is adjustable for zoom and lists at least one
                        // supported zoom.
                        foreach (Matrox.PowerDesk.Devices.IAttachedOutput attachedOutput in powerDeskAdapter.AttachedOutputs)
                        {
                            Matrox.PowerDesk.Features.IPixelTouch features = null;
                            if (Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(attachedOutput))
                            {
                                features = Matrox.PowerDesk.Features.PixelTouchSingleton.GetInstance(attachedOutput);

                                if ((features != null) &&
                                    features.IsAdjustable(Matrox.PowerDesk.Features.PixelTouchAttribute.Zoom) &&
                                    features.SupportedZooms.Length != 0)
                                {
                                    features = Matrox.PowerDesk.Features.PixelTouchSingleton.GetInstance(attachedOutput);
                                    bPixelTouch = true;
                                    break;
                                }
                            }
                        }

                        // Example: Zoom is unsupported but one output is adjustable with three
                        // supported zooms, so the result stays true. With Zoom unsupported and no
                        // qualifying output, the result becomes false.
                        adapterWillBeDisplayed &= bZoom || bPixelTouch;
                    }
                }
            }
            catch (Exception e)
            {
                Matrox.PowerDesk.Log.WriteException(e);
            }

            return adapterWillBeDisplayed;
        }

        #endregion

        #region Events

        private void PanelZoomAndPixelTouch_Load(object sender, System.EventArgs e)
        {
            // The form's description manager is only reachable once the control is parented, which
            // is why this is done in Load rather than in the constructor.
            FormControlPanel form = (FormControlPanel)this.TopLevelControl;
            this.mDescManager = form.ControlDescriptionManager;

            string descPixelOffset = StaticManagers.StringManager.GetString("ZoomAndPixelTouchPanel.Description.Zoom");
            string descBrightnessContrast = StaticManagers.StringManager.GetString("ZoomAndPixelTouchPanel.Description.PixelTouch");
            string descBack = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
            mDescManager.AddControl(ImageLinkZoom, descPixelOffset);
            mDescManager.AddControl(ImageLinkPixelTouch, descBrightnessContrast);
            mDescManager.AddControl(ImageLinkBack, descBack);
        }

        private void PanelZoomAndPixelTouch_VisibleChanged(object sender, System.EventArgs e)
        {
            // Changes made while the page was hidden did not update the links, so they are
            // recomputed every time it is shown.
            if (this.Visible)
            {
                UpdateFeaturesImageLinks();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the adapter through the selected output, so SelectedDevice must be set before the
        /// page becomes visible. Zoom needs adapter support plus a valid combination with the
        /// selected output as the only source. Pixel-touch needs the selected output to be valid,
        /// adjustable for zoom and to report at least one zoom. Unlike PanelShouldBeDisplayed, only
        /// the selected output is checked, so the page can appear with the pixel-touch link
        /// disabled.
        /// </summary>
        private void UpdateFeaturesImageLinks()
        {
            Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter adapter = this.mSelectedDevice.PowerDeskCompatibleAdapter;

            bool bZoom = Matrox.PowerDesk.Features.Zoom.IsSupported(adapter);
            bool bValidCombination = Matrox.PowerDesk.Features.Zoom.IsSourceCombinationValid(adapter, new Matrox.PowerDesk.Devices.IAttachedOutput[] {this.mSelectedDevice});
            this.ImageLinkZoom.Enabled = bZoom && bValidCombination;

            Matrox.PowerDesk.Features.IPixelTouch pixelTouch = null;

            if (Matrox.PowerDesk.Features.PixelTouch.IsOutputValid(mSelectedDevice))
            {
                pixelTouch = Matrox.PowerDesk.Features.PixelTouchSingleton.GetInstance(mSelectedDevice);
            }

            if ((pixelTouch != null) &&
                pixelTouch.IsAdjustable(Matrox.PowerDesk.Features.PixelTouchAttribute.Zoom) &&
                pixelTouch.SupportedZooms.Length != 0)
            {
                this.ImageLinkPixelTouch.Enabled = true;
            }
            else
            {
                this.ImageLinkPixelTouch.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the host form to the sub-panel that was shown before this one.
        /// </summary>
        private void ClosePanel()
        {
            FormControlPanel form = (FormControlPanel)this.TopLevelControl;
            form.ShowPreviousSubPanel();
        }

        private void ImageLinkZoom_Click(object sender, System.EventArgs e)
        {
            FormControlPanel form = (FormControlPanel)this.TopLevelControl;

            // The target page is registered with the form first and then shown, in that order.
            form.AddPanel(typeof(PanelZoom));
            form.ShowSubPanel(typeof(PanelZoom));
        }

        private void ImageLinkPixelTouch_Click(object sender, System.EventArgs e)
        {
            FormControlPanel form = (FormControlPanel)this.TopLevelControl;

            form.AddPanel(typeof(PanelPixelTouch));
            form.ShowSubPanel(typeof(PanelPixelTouch));
        }

        private void ImageLinkBack_Click(object sender, System.EventArgs e)
        {
            ClosePanel();
        }

        #endregion
    }
}
