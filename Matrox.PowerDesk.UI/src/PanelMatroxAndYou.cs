/*
 * Provides a settings page with links to the maker's website, the latest driver and online
 * registration, plus a back link to the previous sub-panel. On load, it registers each link's
 * description with the host form's description manager and tags each task link with a help topic.
 * Whenever the page becomes visible or gets a different adapter, each tagged link is shown only if
 * the help topic launcher accepts its topic. Clicking Register opens that topic, shows a
 * registration dialog, and then marks every compatible adapter as registered. InitialDevice must
 * be assigned before the page is shown, because only that setter creates the launcher that the
 * visibility refresh uses.
 */
namespace Matrox.PowerDesk.UI
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Reflection;
	using System.Resources;
	using System.ComponentModel;
	using System.Collections.Generic;
    
	using SolleNix;
	using Matrox.ResourceManagement;

	using Matrox.PowerDesk;
	using Matrox.PowerDesk.Devices;

	/// <summary>
	/// Control for the panel "About PowerDesk".
	/// </summary>
	internal class PanelMatroxAndYou : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		private System.Windows.Forms.Label LabelTitle;

		/// <summary>
		/// Set only through InitialDevice and stays null until then, and Validate dereferences it.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// Rebuilt from the current adapter each time InitialDevice receives a different adapter.
		/// </summary>
		private HelpTopicLauncher mHelpTopicLauncher = null;
		private ControlDescriptionManager mDescManager = null;
		private SolleNix.ImageLink ImageLinkBack;
		private SolleNix.ImageLink ImageLinkGoToWebSite;
		private SolleNix.ImageLink ImageLinkGetLatestDriver;
		private SolleNix.ImageLink ImageLinkRegister;
		private System.Windows.Forms.Panel PanelTasks;

		/// <summary>
		/// Caches the page image so the resource is read only on the first request.
		/// </summary>
		private System.Drawing.Image mDefaultImage = null;

		private System.ComponentModel.Container components = null;

		public PanelMatroxAndYou()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Matrox.PowerDesk.UI.PanelMatroxAndYou));
			this.LabelTitle = new System.Windows.Forms.Label();
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkGoToWebSite = new SolleNix.ImageLink();
			this.ImageLinkGetLatestDriver = new SolleNix.ImageLink();
			this.ImageLinkRegister = new SolleNix.ImageLink();
			this.PanelTasks = new System.Windows.Forms.Panel();
			this.PanelTasks.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelTitle
			// 
			this.LabelTitle.AccessibleDescription = ((string)(resources.GetObject("LabelTitle.AccessibleDescription")));
			this.LabelTitle.AccessibleName = ((string)(resources.GetObject("LabelTitle.AccessibleName")));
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
			// ImageLinkGoToWebSite
			// 
			this.ImageLinkGoToWebSite.AccessibleDescription = ((string)(resources.GetObject("ImageLinkGoToWebSite.AccessibleDescription")));
			this.ImageLinkGoToWebSite.AccessibleName = ((string)(resources.GetObject("ImageLinkGoToWebSite.AccessibleName")));
			this.ImageLinkGoToWebSite.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGoToWebSite.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkGoToWebSite.Anchor")));
			this.ImageLinkGoToWebSite.AutoScroll = ((bool)(resources.GetObject("ImageLinkGoToWebSite.AutoScroll")));
			this.ImageLinkGoToWebSite.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkGoToWebSite.AutoScrollMargin")));
			this.ImageLinkGoToWebSite.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkGoToWebSite.AutoScrollMinSize")));
			this.ImageLinkGoToWebSite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGoToWebSite.BackgroundImage")));
			this.ImageLinkGoToWebSite.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkGoToWebSite.Dock")));
			this.ImageLinkGoToWebSite.Enabled = ((bool)(resources.GetObject("ImageLinkGoToWebSite.Enabled")));
			this.ImageLinkGoToWebSite.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkGoToWebSite.Font")));
			this.ImageLinkGoToWebSite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGoToWebSite.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGoToWebSite.HoveringImage")));
			this.ImageLinkGoToWebSite.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkGoToWebSite.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkGoToWebSite.Image")));
			this.ImageLinkGoToWebSite.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkGoToWebSite.ImeMode")));
			this.ImageLinkGoToWebSite.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGoToWebSite.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkGoToWebSite.Location")));
			this.ImageLinkGoToWebSite.Name = "ImageLinkGoToWebSite";
			this.ImageLinkGoToWebSite.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkGoToWebSite.RightToLeft")));
			this.ImageLinkGoToWebSite.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkGoToWebSite.Size")));
			this.ImageLinkGoToWebSite.TabIndex = ((int)(resources.GetObject("ImageLinkGoToWebSite.TabIndex")));
			this.ImageLinkGoToWebSite.TabStop = true;
			this.ImageLinkGoToWebSite.Text = resources.GetString("ImageLinkGoToWebSite.Text");
			this.ImageLinkGoToWebSite.Visible = ((bool)(resources.GetObject("ImageLinkGoToWebSite.Visible")));
			this.ImageLinkGoToWebSite.Click += new System.EventHandler(this.ImageLinkPath_Click);
			// 
			// ImageLinkGetLatestDriver
			// 
			this.ImageLinkGetLatestDriver.AccessibleDescription = ((string)(resources.GetObject("ImageLinkGetLatestDriver.AccessibleDescription")));
			this.ImageLinkGetLatestDriver.AccessibleName = ((string)(resources.GetObject("ImageLinkGetLatestDriver.AccessibleName")));
			this.ImageLinkGetLatestDriver.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGetLatestDriver.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkGetLatestDriver.Anchor")));
			this.ImageLinkGetLatestDriver.AutoScroll = ((bool)(resources.GetObject("ImageLinkGetLatestDriver.AutoScroll")));
			this.ImageLinkGetLatestDriver.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkGetLatestDriver.AutoScrollMargin")));
			this.ImageLinkGetLatestDriver.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkGetLatestDriver.AutoScrollMinSize")));
			this.ImageLinkGetLatestDriver.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGetLatestDriver.BackgroundImage")));
			this.ImageLinkGetLatestDriver.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkGetLatestDriver.Dock")));
			this.ImageLinkGetLatestDriver.Enabled = ((bool)(resources.GetObject("ImageLinkGetLatestDriver.Enabled")));
			this.ImageLinkGetLatestDriver.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkGetLatestDriver.Font")));
			this.ImageLinkGetLatestDriver.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGetLatestDriver.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkGetLatestDriver.HoveringImage")));
			this.ImageLinkGetLatestDriver.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkGetLatestDriver.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkGetLatestDriver.Image")));
			this.ImageLinkGetLatestDriver.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkGetLatestDriver.ImeMode")));
			this.ImageLinkGetLatestDriver.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkGetLatestDriver.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkGetLatestDriver.Location")));
			this.ImageLinkGetLatestDriver.Name = "ImageLinkGetLatestDriver";
			this.ImageLinkGetLatestDriver.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkGetLatestDriver.RightToLeft")));
			this.ImageLinkGetLatestDriver.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkGetLatestDriver.Size")));
			this.ImageLinkGetLatestDriver.TabIndex = ((int)(resources.GetObject("ImageLinkGetLatestDriver.TabIndex")));
			this.ImageLinkGetLatestDriver.TabStop = true;
			this.ImageLinkGetLatestDriver.Text = resources.GetString("ImageLinkGetLatestDriver.Text");
			this.ImageLinkGetLatestDriver.Visible = ((bool)(resources.GetObject("ImageLinkGetLatestDriver.Visible")));
			this.ImageLinkGetLatestDriver.Click += new System.EventHandler(this.ImageLinkPath_Click);
			// 
			// ImageLinkRegister
			// 
			this.ImageLinkRegister.AccessibleDescription = ((string)(resources.GetObject("ImageLinkRegister.AccessibleDescription")));
			this.ImageLinkRegister.AccessibleName = ((string)(resources.GetObject("ImageLinkRegister.AccessibleName")));
			this.ImageLinkRegister.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRegister.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkRegister.Anchor")));
			this.ImageLinkRegister.AutoScroll = ((bool)(resources.GetObject("ImageLinkRegister.AutoScroll")));
			this.ImageLinkRegister.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkRegister.AutoScrollMargin")));
			this.ImageLinkRegister.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkRegister.AutoScrollMinSize")));
			this.ImageLinkRegister.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkRegister.BackgroundImage")));
			this.ImageLinkRegister.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkRegister.Dock")));
			this.ImageLinkRegister.Enabled = ((bool)(resources.GetObject("ImageLinkRegister.Enabled")));
			this.ImageLinkRegister.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkRegister.Font")));
			this.ImageLinkRegister.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRegister.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkRegister.HoveringImage")));
			this.ImageLinkRegister.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkRegister.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkRegister.Image")));
			this.ImageLinkRegister.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkRegister.ImeMode")));
			this.ImageLinkRegister.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkRegister.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkRegister.Location")));
			this.ImageLinkRegister.Name = "ImageLinkRegister";
			this.ImageLinkRegister.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkRegister.RightToLeft")));
			this.ImageLinkRegister.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkRegister.Size")));
			this.ImageLinkRegister.TabIndex = ((int)(resources.GetObject("ImageLinkRegister.TabIndex")));
			this.ImageLinkRegister.TabStop = true;
			this.ImageLinkRegister.Text = resources.GetString("ImageLinkRegister.Text");
			this.ImageLinkRegister.Visible = ((bool)(resources.GetObject("ImageLinkRegister.Visible")));
			this.ImageLinkRegister.Click += new System.EventHandler(this.ImageLinkRegister_Click);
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
																					 this.ImageLinkGoToWebSite,
																					 this.ImageLinkGetLatestDriver,
																					 this.ImageLinkRegister});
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
			// PanelMatroxAndYou
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PanelTasks,
																		  this.ImageLinkBack,
																		  this.LabelTitle});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelMatroxAndYou";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelMatroxAndYou_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelMatroxAndYou_Load);
			this.PanelTasks.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion		

		#region IPowerDeskPage implementation

        string IPowerDeskPage.TitleText
		{
			get
			{
				return StaticManagers.StringManager.GetString("PanelTitle.MyMatrox");
			}
		}

		Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// The image is read from the executing assembly once, and later calls return the
				// cached object.
				if (mDefaultImage == null)
				{
					Assembly a = Assembly.GetExecutingAssembly();
					mDefaultImage = SolvitraResourceReader.ReadImage(a, "Registration.png");
				}
				return mDefaultImage;
			}
		}

		string IPowerDeskPage.DefaultDescriptionText
		{
			get
			{
				return StaticManagers.StringManager.GetString("MyMatroxPanel.Description.Default");
			}
		}

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible()
		{
		}

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible()
		{
		}
		#endregion

		#region IPageDeviceSpecific implementation

		object IPageDeviceSpecific.InitialDevice
		{
			get
			{
				return mAdapter;
			}
			set
			{
				// A value that is not an IAdapter becomes null here and is passed on to
				// IsCompatible, which decides whether to throw.
				IAdapter a = value as IAdapter;
				if (!PowerDeskCompatibleAdapter.IsCompatible(a))
				{
					string details = string.Format("The type of the device is not compatible with the type intended");
					throw new System.ArgumentException(details, "InitialDevice");
				}

				IAdapter oldAdapter = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(a);

				bool raiseEvent = false;
				// On the first assignment oldAdapter is null, so Equals returns false and the
				// launcher is always created then, while reassigning an equal adapter keeps the
				// existing launcher and link visibility.
				if (!mAdapter.Equals(oldAdapter))
				{
					raiseEvent = true;
				}

				// Do refresh
				if (raiseEvent)
                {
                    mHelpTopicLauncher = new HelpTopicLauncher(mAdapter);
					// A hidden page is refreshed later by the VisibleChanged handler, so
					// refreshing now would be redundant.
					if (this.Visible)
						this.InitAllControls();
                }
			}
		}

		void IPageDeviceSpecific.Refresh()
		{
		}

		/// <summary>
		/// For example, a valid adapter whose UIStyle is Dual yields false with details set to the
		/// formatted title message followed by "\r\n" and the NothingAvailable text.
		/// </summary>
		bool IPageDeviceSpecific.Validate(out string details)
		{
			// Initialize the return code
			bool isValid = true;
			bool isDeviceValid = true;
			bool panelShouldBeDisplayed = true;

			// Initialize the details
			details = "";

 			// If device is not valid
			if (!(mAdapter as IAdapter).Valid)
			{
				isValid = isDeviceValid = false;
			}

			// Valid is tested again so that an invalid device reports only the DeviceInvalid line
			// and never also NothingAvailable.
			if ((mAdapter as IAdapter).Valid && !PanelShouldBeDisplayed(mAdapter))
			{
				isValid = panelShouldBeDisplayed = false;
			}

			// If the initial settings are not valid, modify the return code and the details.
			if (isValid == false)
			{
                string detailFormat = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = string.Format(detailFormat, (this as IPowerDeskPage).TitleText);
			}

			if (isDeviceValid == false)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			if (panelShouldBeDisplayed == false)
			{
				details += "\r\n" + StaticManagers.StringManager.GetString("Message.Text.NothingAvailable");
			}

			return isValid;
		}
        
        /// <summary>
        /// Returns false for an incompatible adapter, for the Dual or Multi UI styles, or when any
        /// exception is thrown, which is logged rather than passed to the caller.
        /// </summary>
        public static bool PanelShouldBeDisplayed(IAdapter adapter)
        {
            bool result = false;

            try
            {
                if (PowerDeskCompatibleAdapter.IsCompatible(adapter))
                {
                    IPowerDeskCompatibleAdapter fullAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);

                    if (fullAdapter.UIStyle != UIStyle.Dual 
                        && fullAdapter.UIStyle != UIStyle.Multi)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Matrox.PowerDesk.Log.WriteException(ex);
            }

            return result;
        }
        #endregion

        #region Event handlers

        private void PanelMatroxAndYou_Load(object sender, System.EventArgs e)
		{
			// The cast requires the page to sit inside a FormControlPanel, whose description
			// manager then supplies the hover descriptions.
			FormControlPanel frm = (FormControlPanel)this.TopLevelControl;
			mDescManager = frm.ControlDescriptionManager;

			string description = null;
			description = StaticManagers.StringManager.GetString("MatroxAndYouPanel.Description.GoToWebSite");
			mDescManager.AddControl(this.ImageLinkGoToWebSite, description);

			description = StaticManagers.StringManager.GetString("MatroxAndYouPanel.Description.GetLatestDriver");
			mDescManager.AddControl(this.ImageLinkGetLatestDriver, description);

			description = StaticManagers.StringManager.GetString("MatroxAndYouPanel.Description.Register");
			mDescManager.AddControl(this.ImageLinkRegister, description);

			description = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			mDescManager.AddControl(this.ImageLinkBack, description);

			// Tags are assigned only here, so before Load the refresh skips every link because its
			// Tag is null.
			this.InitItemIDs();
		}

		private void PanelMatroxAndYou_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
				this.InitAllControls();
		}

		private void InitItemIDs()
		{
			this.ImageLinkGoToWebSite.Tag = URLHelpTopic.GoToMatrox;
			this.ImageLinkGetLatestDriver.Tag = URLHelpTopic.GetLatestDriver;
			this.ImageLinkRegister.Tag = URLHelpTopic.Register;
		}

		private void InitAllControls()
		{
			// Only Panel children are searched, one level deep, so the back link, which is a
			// direct child without a Tag, never has its visibility changed.
			foreach(Control ctl in this.Controls)
			{
				if (ctl is System.Windows.Forms.Panel)
				{
					System.Windows.Forms.Panel p = ctl as System.Windows.Forms.Panel;

					foreach(Control subCtl in p.Controls)
					{
						if (subCtl is SolleNix.ImageLink && subCtl.Tag != null)
						{
							subCtl.Visible = mHelpTopicLauncher.IsValid(subCtl.Tag);
						}
					}
				}
			}
		}

		private void RegisterAllAdapters()
		{
			// Register all PowerDesk-compatible adapters
			foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
			{
				IPowerDeskCompatibleAdapterSettings adapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(adapter);
				// Only adapters not yet registered are changed, so Apply runs just for settings
				// that actually change.
				if (adapterSettings.Registration == false)
				{
					adapterSettings.Registration = true;
					Applier.Apply(adapterSettings);
				}
			}
		}

		private void ClosePanel()
		{
			FormControlPanel frm = (FormControlPanel)this.TopLevelControl;
			// Navigation is delegated to the host form, which returns to whichever sub-panel was
			// shown before this one.
			frm.ShowPreviousSubPanel();
		}

		private void ImageLinkRegister_Click(object sender, System.EventArgs e)
		{
			if (sender is SolleNix.ImageLink)
			{
				SolleNix.ImageLink linkCtl = (SolleNix.ImageLink)sender;
				if (linkCtl.Tag != null)		
				{
					mHelpTopicLauncher.Open(linkCtl.Tag);
				}
			}
			// The dialog is modal, so registration of all adapters happens only after it closes,
			// whatever result it returned.
			FormOnlineRegistration frm = new FormOnlineRegistration();
			frm.ShowDialog(this.TopLevelControl);
			frm.Dispose();
			this.RegisterAllAdapters();
		}

		private void ImageLinkPath_Click(object sender, System.EventArgs e)
		{
			if (sender is SolleNix.ImageLink)
			{
				SolleNix.ImageLink linkCtl = (SolleNix.ImageLink)sender;
				if (linkCtl.Tag != null)		
				{
					// The Tag holds the help topic assigned in InitItemIDs, and the launcher opens
					// the matching target for the current adapter.
					mHelpTopicLauncher.Open(linkCtl.Tag);
				}
			}
		}

		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			this.ClosePanel();
		}

		#endregion
	}
}
