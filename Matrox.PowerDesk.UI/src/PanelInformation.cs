/*
 * Shows hardware details for whichever card, screen or video output the hosting control panel
 * selects, as rows in a two-column list view. The host first calls ConfigureDeviceView to learn
 * which devices to offer, then assigns SelectedDevice. UpdateListViewWithSelectedDevice looks at
 * the device's interfaces and hands it to one of the UpdateListView methods. Each of those methods
 * clears the list and rebuilds it, using AddMonitorInfo and AddOutputInfo for the shared monitor
 * and output sections. The list is rebuilt only while the page is visible; VisibleChanged catches
 * up when the page is shown, and Resize and every rebuild stretch the value column to fit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.UI;
using Matrox.ResourceManagement;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// To display the information
	/// </summary>
	internal class PanelInformation:System.Windows.Forms.UserControl,IPageDeviceViewManager, 
                                    IPageDeviceSpecific, IPowerDeskPage
    {
        // forward declarations
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView ListViewInformation;
        private System.Windows.Forms.Label LabelTitle;
        private SolleNix.ImageLink ImageLinkBack;

        /// <summary>
        /// Last device handed in through SelectedDevice. ConfigureDeviceView reuses it so the
        /// selection survives a rebuild of the device view.
        /// </summary>
        private object mSelectedDevice = null;
		/// <summary>
		/// Obtained from the hosting form on Load, so it is null until the page has been loaded.
		/// </summary>
		private ControlDescriptionManager mDescManager = null;
        /// <summary>
        /// Cache for DefaultImage, filled on first read.
        /// </summary>
        private Image mDefaultImage = null;
        private System.ComponentModel.Container components = null;
		
        /// <summary>
        /// Constructor.
        /// </summary>
        public PanelInformation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method called when dispose of resources is required.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Unregister all the events
                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
            }

            base.Dispose( disposing );
        }

        #region Description of this Form
        /// <summary>
        /// Nearly every property is read from the class's resource set, so localized resources can
        /// change layout, text and visibility. Both back colors are set in code and ignore the
        /// resources. The list view uses Details view with no header row, so its first column reads
        /// as labels and its second as values. Event handlers are attached at the end, just before
        /// layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (PanelInformation));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ListViewInformation = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.ImageLinkBack = new SolleNix.ImageLink();
            this.SuspendLayout();
            //
            // columnHeader1
            //
            this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
            this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
            this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
            //
            // ListViewInformation
            //
            this.ListViewInformation.AccessibleDescription = resources.GetString("ListViewInformation.AccessibleDescription");
            this.ListViewInformation.AccessibleName = resources.GetString("ListViewInformation.AccessibleName");
            this.ListViewInformation.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("ListViewInformation.Alignment")));
            this.ListViewInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListViewInformation.Anchor")));
            this.ListViewInformation.BackColor = Color.FromArgb(160, 184, 248);
            this.ListViewInformation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListViewInformation.BackgroundImage")));
            this.ListViewInformation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            this.ListViewInformation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListViewInformation.Dock")));
            this.ListViewInformation.Enabled = ((bool)(resources.GetObject("ListViewInformation.Enabled")));
            this.ListViewInformation.Font = ((System.Drawing.Font)(resources.GetObject("ListViewInformation.Font")));
            this.ListViewInformation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ListViewInformation.FullRowSelect = true;
            this.ListViewInformation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewInformation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListViewInformation.ImeMode")));
            this.ListViewInformation.LabelWrap = ((bool)(resources.GetObject("ListViewInformation.LabelWrap")));
            this.ListViewInformation.Location = ((System.Drawing.Point)(resources.GetObject("ListViewInformation.Location")));
            this.ListViewInformation.MultiSelect = false;
            this.ListViewInformation.Name = "ListViewInformation";
            this.ListViewInformation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListViewInformation.RightToLeft")));
            this.ListViewInformation.Size = ((System.Drawing.Size)(resources.GetObject("ListViewInformation.Size")));
            this.ListViewInformation.TabIndex = ((int)(resources.GetObject("ListViewInformation.TabIndex")));
            this.ListViewInformation.Text = resources.GetString("ListViewInformation.Text");
            this.ListViewInformation.View = System.Windows.Forms.View.Details;
            this.ListViewInformation.Visible = ((bool)(resources.GetObject("ListViewInformation.Visible")));
            //
            // columnHeader2
            //
            this.columnHeader2.Text = resources.GetString("columnHeader2.Text");
            this.columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader2.TextAlign")));
            this.columnHeader2.Width = ((int)(resources.GetObject("columnHeader2.Width")));
            //
            // LabelTitle
            //
            this.LabelTitle.AccessibleDescription = resources.GetString("LabelTitle.AccessibleDescription");
            this.LabelTitle.AccessibleName = resources.GetString("LabelTitle.AccessibleName");
            this.LabelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelTitle.Anchor")));
            this.LabelTitle.AutoSize = ((bool)(resources.GetObject("LabelTitle.AutoSize")));
            this.LabelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelTitle.Dock")));
            this.LabelTitle.Enabled = ((bool)(resources.GetObject("LabelTitle.Enabled")));
            this.LabelTitle.Font = ((System.Drawing.Font)(resources.GetObject("LabelTitle.Font")));
            this.LabelTitle.Image = ((System.Drawing.Image)(resources.GetObject("LabelTitle.Image")));
            this.LabelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTitle.ImageAlign")));
            this.LabelTitle.ImageIndex = ((int)(resources.GetObject("LabelTitle.ImageIndex")));
            this.LabelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelTitle.ImeMode")));
            this.LabelTitle.Location = ((System.Drawing.Point)(resources.GetObject("LabelTitle.Location")));
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelTitle.RightToLeft")));
            this.LabelTitle.Size = ((System.Drawing.Size)(resources.GetObject("LabelTitle.Size")));
            this.LabelTitle.TabIndex = ((int)(resources.GetObject("LabelTitle.TabIndex")));
            this.LabelTitle.Text = resources.GetString("LabelTitle.Text");
            this.LabelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelTitle.TextAlign")));
            this.LabelTitle.Visible = ((bool)(resources.GetObject("LabelTitle.Visible")));
            //
            // ImageLinkBack
            //
            this.ImageLinkBack.AccessibleDescription = resources.GetString("ImageLinkBack.AccessibleDescription");
            this.ImageLinkBack.AccessibleName = resources.GetString("ImageLinkBack.AccessibleName");
            this.ImageLinkBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.ImageLinkBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkBack.Anchor")));
            this.ImageLinkBack.AutoScroll = ((bool)(resources.GetObject("ImageLinkBack.AutoScroll")));
            this.ImageLinkBack.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMargin")));
            this.ImageLinkBack.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkBack.AutoScrollMinSize")));
            this.ImageLinkBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkBack.BackgroundImage")));
            this.ImageLinkBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkBack.Dock")));
            this.ImageLinkBack.Enabled = ((bool)(resources.GetObject("ImageLinkBack.Enabled")));
            this.ImageLinkBack.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkBack.Font")));
            this.ImageLinkBack.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkBack.HoveringImage")));
            this.ImageLinkBack.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
            this.ImageLinkBack.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkBack.Image")));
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
            // PanelInformation
            //
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = Color.FromArgb(160, 184, 248);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                ImageLinkBack,
                LabelTitle,
                ListViewInformation});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PanelInformation";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.VisibleChanged += new System.EventHandler(this.PanelInformation_VisibleChanged);
            this.Resize += new System.EventHandler(this.PanelInformation_Resize);
            this.Load += new System.EventHandler(this.PanelInformation_Load);
            this.ResumeLayout(false);
        }
		
        #endregion

        #region IPowerDeskPage Members

        string Matrox.PowerDesk.UI.IPowerDeskPage.TitleText
        {
            get
            {
                return StaticManagers.StringManager.GetString("PanelTitle.GraphicsInformation");
            }
        }

        System.Drawing.Image Matrox.PowerDesk.UI.IPowerDeskPage.DefaultImage
        {
            get
            {
                if (mDefaultImage == null)
                {
                    // The image is read once and cached, so later reads return the same Image
                    // instance.
                    mDefaultImage = SolvitraResourceReader.ReadImage(Assembly.GetExecutingAssembly(), "Hardware Info.png");
                }
                return mDefaultImage;
            }
        }

        string Matrox.PowerDesk.UI.IPowerDeskPage.DefaultDescriptionText
        {
            get
            {
                return StaticManagers.StringManager.GetString("InformationPanel.Description.Default");
            }
        }

        /// <summary>
        /// This page subscribes to no outside events, so there is nothing to register here or to
        /// remove in the next method.
        /// </summary>
        void Matrox.PowerDesk.UI.IPowerDeskPage.RegisterEventsWhenBecomeVisible()
        {
        }

        void Matrox.PowerDesk.UI.IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
        {
        }

        #endregion

        #region IPageDeviceSpecific Members

        object Matrox.PowerDesk.UI.IPageDeviceSpecific.InitialDevice
        {
            get
            {
                // Always returns null and ignores assigned values; this page takes its device only
                // through IPageDeviceViewManager.SelectedDevice.
                return null;
            }
            set
            {
            }
        }

        void Matrox.PowerDesk.UI.IPageDeviceSpecific.Refresh()
        {
        }

        /// <summary>
        /// The page edits nothing, so validation always passes with empty details.
        /// </summary>
        bool Matrox.PowerDesk.UI.IPageDeviceSpecific.Validate(out string details)
        {
            details = "";
            return true;
        }

        #endregion

        #region IPageDeviceViewManager Members

        /// <summary>
        /// All compatible adapters come first, then all outputs, and every visible item is also
        /// selectable. The previous selection is kept if it is still listed; otherwise the first
        /// item is chosen, which is the first adapter when any exist. For example, if the stored
        /// output is no longer in Output.All, the first adapter becomes selected. With no devices
        /// at all, the selected list stays empty.
        /// </summary>
        bool Matrox.PowerDesk.UI.IPageDeviceViewManager.ConfigureDeviceView(out ArrayList visibleDeviceItems, out ArrayList selectableDeviceItems, out ArrayList selectedDeviceItems)
        {
            visibleDeviceItems = new ArrayList();
            selectableDeviceItems = new ArrayList();
            selectedDeviceItems = new ArrayList();
            try
            {
                visibleDeviceItems.AddRange(PowerDeskCompatibleAdapter.All);
                visibleDeviceItems.AddRange(Output.All);
                selectableDeviceItems.AddRange(visibleDeviceItems);
                if ( mSelectedDevice != null && selectableDeviceItems.Contains(mSelectedDevice) )
                {
                    selectedDeviceItems.Add(mSelectedDevice);
                }
                else if ( selectableDeviceItems.Count != 0 )
                {
                    selectedDeviceItems.Add(selectableDeviceItems[0]);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception while gathering devices is logged and reported as false, and the
                // lists may already hold some items.
                Log.WriteException(ex);
                return false;
            }
        }

        bool Matrox.PowerDesk.UI.IPageDeviceViewManager.ShowDeviceView
        {
            get
            {
                // Always true, so the host shows its device selector next to this page.
                return true;
            }
        }

        object Matrox.PowerDesk.UI.IPageDeviceViewManager.SelectedDevice
        {
            // A null value throws ArgumentException. When the page is hidden, the list is not
            // rebuilt here; PanelInformation_VisibleChanged rebuilds it once the page is shown.
            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException("value", "The selected device cannot be null.");
                }
                mSelectedDevice = value;
                if ( Visible )
                {
                    UpdateListViewWithSelectedDevice();
                }
            }
        }

        #endregion

        #region Panel information specific tests

        /// <summary>
        /// Always returns true, whatever adapter is passed.
        /// </summary>
        public static bool PanelShouldBeDisplayed(IAdapter adapter)
        {
            bool shouldBeDisplayed = true;
            return shouldBeDisplayed;
        }

        #endregion

        #region Event handlers

        private void PanelInformation_Load(object sender, System.EventArgs e)
        {
            // The page must be hosted in a FormControlPanel when it loads. Any other top-level
            // control makes this cast throw, and none at all leaves form null.
            FormControlPanel form = (FormControlPanel)TopLevelControl;
            mDescManager = form.ControlDescriptionManager;
            string textDescriptionDisplayInfo = StaticManagers.StringManager.GetString("InformationPanel.Description.Information");
            // back
            string textDescriptionBack = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");

            // Registers the text the description manager shows for the list and the back link.
            mDescManager.AddControl(this.ListViewInformation, textDescriptionDisplayInfo);
            mDescManager.AddControl(this.ImageLinkBack, textDescriptionBack);
        }

        private void PanelInformation_VisibleChanged(object sender, System.EventArgs e)
        {
            // Only on becoming visible; hiding the page leaves the list as it was.
            if ( Visible )
            {
                UpdateListViewWithSelectedDevice();
            }
        }

        #endregion

        /// <summary>
        /// Each UpdateListView method clears the list first, so if the device matches several
        /// interfaces the later match replaces the earlier one. An object that is both an adapter
        /// and an attached display ends with the desktop rows only. An attached output is tested
        /// before the plain output path because IAttachedOutput extends the output case with
        /// desktop rows. A device matching none of the interfaces leaves the list unchanged.
        /// </summary>
        private void UpdateListViewWithSelectedDevice()
        {
            try
            {
                IAdapter adapter = null;
                IAttachedDisplay attachedDisplay = null;
                IOutput output = null;
                IAttachedOutput attachedOutput = null;

                if ( (adapter = mSelectedDevice as IAdapter) != null )
                {
                    UpdateListViewWithAdapterInfo(adapter);
                }
                if ( (attachedDisplay = mSelectedDevice as IAttachedDisplay) != null )
                {
                    UpdateListViewWithDisplayInfo(attachedDisplay);
                    return;
                }
                if ( (output = mSelectedDevice as IOutput) != null )
                {
                    if ( (attachedOutput = output as IAttachedOutput) != null )
                    {
                        UpdateListViewWithAttachedOutputInfo(attachedOutput);
                    }
                    else
                    {
                        UpdateListViewWithOutputInfo(output);
                    }
                    return;
                }
            }
            catch ( Exception ex )
            {
                // Failures are logged and swallowed, so a rebuild that fails partway can leave a
                // partly filled list.
                Log.WriteException(ex);
            }
        }

        /// <summary>
        /// Rows built from one string act as section headings, and empty-string rows act as blank
        /// spacers. Each ListViewItem builds its subitems from the array when it is constructed, so
        /// the same strValues array is refilled for each row.
        /// </summary>
        private void UpdateListViewWithAdapterInfo(IAdapter adapter)
        {
            ListViewInformation.Items.Clear();
            string[] strValues = new string[2];
            string textName;

            string textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.DisplayAdapter");
            ListViewInformation.Items.Add(new ListViewItem(textTitle));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.AdapterType");
            strValues[0] = textName;
            strValues[1] = adapter.Description;
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            // Adapters that are not compatible show only the heading and the adapter type.
            if ( !PowerDeskCompatibleAdapter.IsCompatible(adapter) )
            {
                return;
            }
            IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
            // The serial number row is left out when the value is null or empty.
            if ( pdAdapter.SerialNumber != null && pdAdapter.SerialNumber.Length != 0 )
            {
                textName = StaticManagers.StringManager.GetString("InformationPanel.Item.SerialNumber");
                strValues[0] = textName;
                strValues[1] = pdAdapter.SerialNumber;
                ListViewInformation.Items.Add(new ListViewItem(strValues));
            }
            ListViewInformation.Items.Add(new ListViewItem(""));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.Memory");
            ListViewInformation.Items.Add(new ListViewItem(textName));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.Memory.Type");
            strValues[0] = textName;
            strValues[1] = GetMemoryType(pdAdapter);
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.Memory.Amount");
            strValues[0] = textName;
            strValues[1] = GetMemoryAmount(pdAdapter);
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            ListViewInformation.Items.Add(new ListViewItem(""));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.PackageVersion");
            strValues[0] = textName;
            strValues[1] = pdAdapter.PackageVersion;
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.BIOSVersion");
            strValues[0] = textName;
            strValues[1] = pdAdapter.Bios.Version;
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            // A width of -2 makes the list view size the column to its content; for the last
            // column it also fills the remaining width.
            ListViewInformation.Columns[1].Width = -2;
        }

        /// <summary>
        /// Writes the desktop area as position and size rows. For example, an Area at (1280, 0)
        /// with size 1024 by 768 gives "(1280, 0)" and "1024 x 768".
        /// </summary>
        private void UpdateListViewWithDisplayInfo(IAttachedDisplay display)
        {
            ListViewInformation.Items.Clear();
            string[] strValues = new string[2];
            string textName;

            string textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.Desktop");
            ListViewInformation.Items.Add(new ListViewItem(textTitle));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.DesktopPosition");
            Rectangle rect = display.Area;
            strValues[0] = textName;
            strValues[1] = "(" + rect.Location.X + ", " + rect.Location.Y + ")";
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.Dimension");
            strValues[0] = textName;
            strValues[1] = rect.Size.Width + " x " + rect.Size.Height;
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            ListViewInformation.Columns[1].Width = -2;
        }

        /// <summary>
        /// Desktop position and size are shown as in UpdateListViewWithDisplayInfo, followed by
        /// monitor and capability sections separated by blank rows.
        /// </summary>
        private void UpdateListViewWithAttachedOutputInfo(IAttachedOutput attachedOutput)
        {
            ListViewInformation.Items.Clear();
            string[] strValues = new string[2];
            string textName;

            string textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.Desktop");
            ListViewInformation.Items.Add(new ListViewItem(textTitle));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.DesktopPosition");
            Rectangle rect = attachedOutput.Area;
            strValues[0] = textName;
            strValues[1] = "(" + rect.Location.X + ", " + rect.Location.Y + ")";
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            textName = StaticManagers.StringManager.GetString("InformationPanel.Item.Dimension");
            strValues[0] = textName;
            strValues[1] = rect.Size.Width + " x " + rect.Size.Height;
            ListViewInformation.Items.Add(new ListViewItem(strValues));
            ListViewInformation.Items.Add(new ListViewItem(""));
            // AddMonitorInfo adds nothing for a null monitor, so the blank rows around it can end
            // up next to each other.
            AddMonitorInfo(this.ListViewInformation, attachedOutput.PowerDeskCompatibleMonitor);
            ListViewInformation.Items.Add(new ListViewItem(""));
            AddOutputInfo(this.ListViewInformation, attachedOutput);
            ListViewInformation.Columns[1].Width = -2;
        }

        /// <summary>
        /// An output not on the desktop has no area, so only its monitor and capability sections
        /// are shown.
        /// </summary>
        private void UpdateListViewWithOutputInfo(IOutput output)
        {
            ListViewInformation.Items.Clear();
            AddMonitorInfo(this.ListViewInformation, output.PowerDeskCompatibleMonitor);
            ListViewInformation.Items.Add(new ListViewItem(""));
            AddOutputInfo(this.ListViewInformation, output);
            ListViewInformation.Columns[1].Width = -2;
        }

        private void ClosePanel()
        {
            // Depends on the same FormControlPanel host as PanelInformation_Load and goes back to
            // the sub panel shown before this one.
            FormControlPanel form = (FormControlPanel)TopLevelControl;
            form.ShowPreviousSubPanel();
        }

        /// <summary>
        /// Several enum members share one label, such as all the MSGram variants reading "SGRAM".
        /// Any member not listed falls to the localized unknown text.
        /// </summary>
        private string GetMemoryType(IPowerDeskCompatibleAdapter adapter)
        {
            switch ( adapter.Memory.Type )
            {
                case MemoryType.WRam:
                    return "WRAM";
                case MemoryType.MDram2:
                    return "SDRAM";
                case MemoryType.MSGram:
                case MemoryType.MSGram16:
                case MemoryType.MSGram32:
                case MemoryType.MSGram32_2Px:
                case MemoryType.MSGram32_4Px:
                case MemoryType.MSGram128:
                    return "SGRAM";
                case MemoryType.MDdr:
                case MemoryType.GddrVideo:
                    return "DDR";
                case MemoryType.MRdram:
                    return "FCRAM";
                case MemoryType.MDdr_Rdram:
                    return "DDR FCRAM";
                default:
                    return StaticManagers.StringManager.GetString("Generic.Unknown");
            }
        }

        private string GetMemoryAmount(IPowerDeskCompatibleAdapter adapter)
        {
            // Size is divided by 1048576 to give megabytes before it is put into the localized
            // format. For example, 33554432 gives 32.
            return string.Format(StaticManagers.StringManager.GetString("Generic.Format.MB"), (adapter.Memory.Size / 1048576));
        }


        private void AddMonitorInfo(ListView listView, IPowerDeskCompatibleMonitor monitor)
        {
            const int kListViewItemSize = 2;
            string[] strValues = new string[kListViewItemSize];
            
            // A null monitor adds no rows at all.
            if ( monitor != null )
            {
                string textTitle;
                switch ( monitor.Type )
                {
                    case MonitorType.Normal:
                        textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.Monitor");
                        break;
                    case MonitorType.Flat:
                        textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.FlatPanel");
                        break;
                    case MonitorType.TV:
                        textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.TV");
                        break;
                    case MonitorType.HDTV:
                        textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.HDTV");
                        break;
                    default:
                        textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.UnknownMonitor");
                        break;
                }

                listView.Items.Add(new ListViewItem(textTitle));

                // For TV and HDTV only the heading row is shown.
                if ( (monitor.Type == MonitorType.TV) || (monitor.Type == MonitorType.HDTV) )
                {
                    // no more data is displayable
                    return;
                }

                // this code deals with monitors and not TV/HDTV

                // Supported interfaces
                strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.SupportedInterfaces");
                // The list is built from the flags. Both give "DDC, GTF", one gives just that
                // name, and neither gives the localized none text.
                string textInterfaces = "";
                if ( (monitor.DDCCompliant) )
                {
                    textInterfaces += "DDC";
                }
                if ( monitor.GTFCompliant )
                {
                    if ( textInterfaces.Length != 0 )
                    {
                        textInterfaces += ", ";
                    }
                    textInterfaces += "GTF";
                }
                if ( textInterfaces.Length == 0 )
                {
                    textInterfaces = StaticManagers.StringManager.GetString("InformationPanel.Value.SupportedInterfaces.None");
                }
                strValues[1] = textInterfaces;
                listView.Items.Add(new ListViewItem(strValues));

                // Manufacturer, model and serial number rows appear only for DDC-compliant
                // monitors.
                if ( monitor.DDCCompliant )
                {
                    // manufacturer
                    strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.Manufacturer");
                    strValues[1] = monitor.Manufacturer;
                    listView.Items.Add(new ListViewItem(strValues));

                    // model
                    strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.Model");
                    strValues[1] = monitor.Model;
                    listView.Items.Add(new ListViewItem(strValues));

                    // serial number
                    strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.SerialNumber");
                    strValues[1] = monitor.SerialNumber;
                    listView.Items.Add(new ListViewItem(strValues));
                }
            }
        }

        private void AddOutputInfo(ListView listView, IOutput output)
        {
            const int kListViewItemSize = 4;
            string[] strValues = new string[kListViewItemSize];
            string textTitle = StaticManagers.StringManager.GetString("InformationPanel.Title.Capabilities");
            listView.Items.Add(new ListViewItem(textTitle));
            // A frequency of zero is treated as not reported, and its row is left out.
            if ( output.RamDac.MaxAnalogFrequency != 0 )
            {
                strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.MaximumAnalogFrequency");
                strValues[1] = output.RamDac.MaxAnalogFrequency + " MHz";
                listView.Items.Add(new ListViewItem(strValues));
            }
            if ( output.RamDac.MaxDigitalFrequency != 0 )
            {
                strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.MaximumDigitalFrequency");
                strValues[1] = output.RamDac.MaxDigitalFrequency + " MHz";
                listView.Items.Add(new ListViewItem(strValues));
            }
            // The overlay row appears only for outputs attached to the desktop.
            if ( output.AttachedToDesktop )
            {
                // show if it is a supported video overlay
                strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.VideoOverlay");
                if ( output.OverlayPresent )
                {
                    strValues[1] = StaticManagers.StringManager.GetString("Generic.Supported");
                }
                else
                {
                    strValues[1] = StaticManagers.StringManager.GetString("Generic.NotSupported");
                }
                listView.Items.Add(new ListViewItem(strValues));
            }
            // The feature destination row appears only when the output's adapter has
            // UIStyle.Dx8Pro.
            if ( output.PowerDeskCompatibleAdapter.UIStyle == UIStyle.Dx8Pro )
            {
                strValues[0] = StaticManagers.StringManager.GetString("InformationPanel.Item.UsableAsFeatureDestination");
                if ( output.UsableForFeatures )
                {
                    strValues[1] = StaticManagers.StringManager.GetString("Generic.Yes");
                }
                else
                {
                    strValues[1] = StaticManagers.StringManager.GetString("Generic.No");
                }
                listView.Items.Add(new ListViewItem(strValues));
            }
        }

        #region Control Events

        private void ImageLinkBack_Click(object sender, System.EventArgs e)
        {
            ClosePanel();
        }

        #endregion

        /// <summary>
        /// BeginUpdate and EndUpdate hold back repainting while the value column is refitted to the
        /// new width.
        /// </summary>
        private void PanelInformation_Resize(object sender, System.EventArgs e)
        {
            ListViewInformation.BeginUpdate();
            ListViewInformation.Columns[1].Width = -2;
            ListViewInformation.EndUpdate();
        }
    }
}
