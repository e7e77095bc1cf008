/*
 * Lets the user pick how the desktop spans the attached monitors. Each image link in a panel
 * stands for one desktop usage mode, which is stored in its Tag as DesktopModeData. When the page
 * becomes visible, it creates the adapter wrapper and mode converter if they are missing, and
 * loads icons and captions that depend on attached TV or HDTV outputs and on medical boards. It
 * then shows only the links whose mode the converter supports and highlights the one matching the
 * stored configuration. Clicking a link writes its mode into the shared AdapterConfiguration, and
 * GetObjectsToApply later hands that mode back to the converter to build the settings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;



namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// The page keeps no selection state of its own: the chosen mode lives in mConfig, and the
	/// highlighted link is marked only by its BackColor.
	/// </summary>
	internal class PageDisplaySetup : UserControl
	{
		/// <summary>
		/// Boxed into each link's Tag, this ties the link to the desktop mode it selects and the
		/// number of monitors that mode uses.
		/// </summary>
		private struct DesktopModeData
		{
			public DesktopUsageMode mode;
			/// <summary>
			/// In the tags assigned on this page the value ranges from 1 for
			/// single-screen-no-features to 4 for the four-screen layouts.
			/// </summary>
			public int numberOfMonitorsUsed;

			public DesktopModeData(DesktopUsageMode thisMode, int thisNumberOfMonitorsUsed)
			{
				this.mode = thisMode;
				this.numberOfMonitorsUsed = thisNumberOfMonitorsUsed;
			}
		}
		private System.ComponentModel.Container	components;
		private Label							LabelDescription;
		/// <summary>
		/// Each link is created by InitializeComponent and wired to ImageLinkDisplaySetup_OnClick;
		/// its Tag and Image are filled in later by UpdateImagesTagsAndDescriptions, not by the
		/// designer.
		/// </summary>
		private SolleNix.ImageLink		ImageLinkMerge3;
		private SolleNix.ImageLink		ImageLinkMerge2FeaturesOnThird;
		private SolleNix.ImageLink		ImageLinkMultiDisplaysFeaturesOnThird;
		private SolleNix.ImageLink		ImageLinkClone;
		private SolleNix.ImageLink		ImageLinkMerge2;
		private SolleNix.ImageLink		ImageLinkMultiDisplays;
		private SolleNix.ImageLink		ImageLinkSingle;
		private SolleNix.ImageLink		ImageLinkSingleNoFeature;

		/// <summary>
		/// Created from mAdapter on first display or on the first ShouldBeDisplayed read. It lists
		/// the supported modes, reports the current one and builds the objects to apply.
		/// </summary>
		private DesktopUsageModeConverter		mDesktopUsageModeConverter;
		/// <summary>
		/// Shared wizard settings, whose DesktopUsageMode holds the chosen mode; zero means nothing
		/// has been chosen yet.
		/// </summary>
		private AdapterConfiguration			mConfig;
		/// <summary>
		/// Wrapper around mConfig.Adapter, created the first time the page is shown or
		/// ShouldBeDisplayed is read, then reused.
		/// </summary>
		private IPowerDeskCompatibleAdapter		mAdapter;
		/// <summary>
		/// Holds every image link. The visibility and selection loops walk its Controls in the
		/// order of the Controls.Add calls, so that order decides which link the fallback selection
		/// picks.
		/// </summary>
		private Panel							PanelDisplaySetupHost;

		/// <summary>
		/// These are the icons the links currently show, replaced on every
		/// UpdateImagesTagsAndDescriptions call; the previous set is disposed only after the links
		/// point at the new images.
		/// </summary>
		private Image							mSingleNoFeatureIcon;
		private Image							mSingleFeaturesOnSecondIcon;
		private Image							mSingleFeaturesOnThirdIcon;
		private Image							mCloneIcon;
		private Image							mMerge2Icon;
		private Image							mMerge2FeaturesOnThirdIcon;
		private Image							mMerge2FeaturesOnFourthIcon;
		private Image							mMultiDisplayIcon;
		private Image							mMultiDisplayFeaturesOnThirdIcon;
		private Image							mMultiDisplayFeaturesOnFourthIcon;
		private Image							mMerge3Icon;
		private Image							mMerge4x1Icon;
		private Image							mMerge2x2Icon;

		/// <summary>
		/// These links are wired to the same click handler and get their tags and icons the same
		/// way as the links above.
		/// </summary>
		private SolleNix.ImageLink		ImageLinkMerge4x1;
		private SolleNix.ImageLink		ImageLinkMerge2x2;
		private SolleNix.ImageLink		ImageLinkSingleFeatureOnThirdOutput;
		private SolleNix.ImageLink		ImageLinkMultiDisplaysFeaturesOnFourth;
		private SolleNix.ImageLink		ImageLinkMerge2FeaturesOnFourth;

	
		/// <summary>
		/// Standard designer pattern: the component container is released only on an explicit
		/// dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if(bDisposing && components != null)
				components.Dispose();
			base.Dispose(bDisposing);
		}

		// Designer-generated code...

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (PageDisplaySetup));
			this.LabelDescription = new System.Windows.Forms.Label();
			this.PanelDisplaySetupHost = new System.Windows.Forms.Panel();
			this.ImageLinkMerge2x2 = new SolleNix.ImageLink();
			this.ImageLinkMerge4x1 = new SolleNix.ImageLink();
			this.ImageLinkMerge3 = new SolleNix.ImageLink();
			this.ImageLinkMerge2FeaturesOnFourth = new SolleNix.ImageLink();
			this.ImageLinkMerge2FeaturesOnThird = new SolleNix.ImageLink();
			this.ImageLinkMultiDisplaysFeaturesOnFourth = new SolleNix.ImageLink();
			this.ImageLinkMultiDisplaysFeaturesOnThird = new SolleNix.ImageLink();
			this.ImageLinkClone = new SolleNix.ImageLink();
			this.ImageLinkMerge2 = new SolleNix.ImageLink();
			this.ImageLinkMultiDisplays = new SolleNix.ImageLink();
			this.ImageLinkSingleFeatureOnThirdOutput = new SolleNix.ImageLink();
			this.ImageLinkSingle = new SolleNix.ImageLink();
			this.ImageLinkSingleNoFeature = new SolleNix.ImageLink();
			this.PanelDisplaySetupHost.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelDescription
			// 
			this.LabelDescription.AccessibleDescription = null;
			this.LabelDescription.AccessibleName = null;
			resources.ApplyResources(this.LabelDescription, "LabelDescription");
			this.LabelDescription.Name = "LabelDescription";
			// 
			// PanelDisplaySetupHost
			// 
			this.PanelDisplaySetupHost.AccessibleDescription = null;
			this.PanelDisplaySetupHost.AccessibleName = null;
			resources.ApplyResources(this.PanelDisplaySetupHost, "PanelDisplaySetupHost");
			this.PanelDisplaySetupHost.BackgroundImage = null;
			this.PanelDisplaySetupHost.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2x2);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge4x1);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge3);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2FeaturesOnFourth);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2FeaturesOnThird);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMultiDisplaysFeaturesOnFourth);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMultiDisplaysFeaturesOnThird);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkClone);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMerge2);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkMultiDisplays);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkSingleFeatureOnThirdOutput);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkSingle);
			this.PanelDisplaySetupHost.Controls.Add(this.ImageLinkSingleNoFeature);
			this.PanelDisplaySetupHost.Font = null;
			this.PanelDisplaySetupHost.Name = "PanelDisplaySetupHost";
			this.PanelDisplaySetupHost.TabStop = true;
			// 
			// ImageLinkMerge2x2
			// 
			this.ImageLinkMerge2x2.AccessibleDescription = null;
			this.ImageLinkMerge2x2.AccessibleName = null;
			this.ImageLinkMerge2x2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2x2, "ImageLinkMerge2x2");
			this.ImageLinkMerge2x2.BackgroundImage = null;
			this.ImageLinkMerge2x2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2x2.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2x2.Image")));
			this.ImageLinkMerge2x2.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2x2.Name = "ImageLinkMerge2x2";
			this.ImageLinkMerge2x2.TabStop = true;
			this.ImageLinkMerge2x2.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMerge4x1
			// 
			this.ImageLinkMerge4x1.AccessibleDescription = null;
			this.ImageLinkMerge4x1.AccessibleName = null;
			this.ImageLinkMerge4x1.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge4x1, "ImageLinkMerge4x1");
			this.ImageLinkMerge4x1.BackgroundImage = null;
			this.ImageLinkMerge4x1.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge4x1.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge4x1.Image")));
			this.ImageLinkMerge4x1.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge4x1.Name = "ImageLinkMerge4x1";
			this.ImageLinkMerge4x1.TabStop = true;
			this.ImageLinkMerge4x1.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMerge3
			// 
			this.ImageLinkMerge3.AccessibleDescription = null;
			this.ImageLinkMerge3.AccessibleName = null;
			this.ImageLinkMerge3.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge3, "ImageLinkMerge3");
			this.ImageLinkMerge3.BackgroundImage = null;
			this.ImageLinkMerge3.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge3.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge3.Image")));
			this.ImageLinkMerge3.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge3.Name = "ImageLinkMerge3";
			this.ImageLinkMerge3.TabStop = true;
			this.ImageLinkMerge3.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMerge2FeaturesOnFourth
			// 
			this.ImageLinkMerge2FeaturesOnFourth.AccessibleDescription = null;
			this.ImageLinkMerge2FeaturesOnFourth.AccessibleName = null;
			this.ImageLinkMerge2FeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2FeaturesOnFourth, "ImageLinkMerge2FeaturesOnFourth");
			this.ImageLinkMerge2FeaturesOnFourth.BackgroundImage = null;
			this.ImageLinkMerge2FeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2FeaturesOnFourth.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2FeaturesOnFourth.Image")));
			this.ImageLinkMerge2FeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2FeaturesOnFourth.Name = "ImageLinkMerge2FeaturesOnFourth";
			this.ImageLinkMerge2FeaturesOnFourth.TabStop = true;
			this.ImageLinkMerge2FeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMerge2FeaturesOnThird
			// 
			this.ImageLinkMerge2FeaturesOnThird.AccessibleDescription = null;
			this.ImageLinkMerge2FeaturesOnThird.AccessibleName = null;
			this.ImageLinkMerge2FeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2FeaturesOnThird, "ImageLinkMerge2FeaturesOnThird");
			this.ImageLinkMerge2FeaturesOnThird.BackgroundImage = null;
			this.ImageLinkMerge2FeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2FeaturesOnThird.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2FeaturesOnThird.Image")));
			this.ImageLinkMerge2FeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2FeaturesOnThird.Name = "ImageLinkMerge2FeaturesOnThird";
			this.ImageLinkMerge2FeaturesOnThird.TabStop = true;
			this.ImageLinkMerge2FeaturesOnThird.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMultiDisplaysFeaturesOnFourth
			// 
			this.ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleDescription = null;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.AccessibleName = null;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMultiDisplaysFeaturesOnFourth, "ImageLinkMultiDisplaysFeaturesOnFourth");
			this.ImageLinkMultiDisplaysFeaturesOnFourth.BackgroundImage = null;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnFourth.Image")));
			this.ImageLinkMultiDisplaysFeaturesOnFourth.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.Name = "ImageLinkMultiDisplaysFeaturesOnFourth";
			this.ImageLinkMultiDisplaysFeaturesOnFourth.TabStop = true;
			this.ImageLinkMultiDisplaysFeaturesOnFourth.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMultiDisplaysFeaturesOnThird
			// 
			this.ImageLinkMultiDisplaysFeaturesOnThird.AccessibleDescription = null;
			this.ImageLinkMultiDisplaysFeaturesOnThird.AccessibleName = null;
			this.ImageLinkMultiDisplaysFeaturesOnThird.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMultiDisplaysFeaturesOnThird, "ImageLinkMultiDisplaysFeaturesOnThird");
			this.ImageLinkMultiDisplaysFeaturesOnThird.BackgroundImage = null;
			this.ImageLinkMultiDisplaysFeaturesOnThird.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplaysFeaturesOnThird.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplaysFeaturesOnThird.Image")));
			this.ImageLinkMultiDisplaysFeaturesOnThird.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplaysFeaturesOnThird.Name = "ImageLinkMultiDisplaysFeaturesOnThird";
			this.ImageLinkMultiDisplaysFeaturesOnThird.TabStop = true;
			this.ImageLinkMultiDisplaysFeaturesOnThird.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkClone
			// 
			this.ImageLinkClone.AccessibleDescription = null;
			this.ImageLinkClone.AccessibleName = null;
			this.ImageLinkClone.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkClone, "ImageLinkClone");
			this.ImageLinkClone.BackgroundImage = null;
			this.ImageLinkClone.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkClone.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkClone.Image")));
			this.ImageLinkClone.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkClone.Name = "ImageLinkClone";
			this.ImageLinkClone.TabStop = true;
			this.ImageLinkClone.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMerge2
			// 
			this.ImageLinkMerge2.AccessibleDescription = null;
			this.ImageLinkMerge2.AccessibleName = null;
			this.ImageLinkMerge2.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMerge2, "ImageLinkMerge2");
			this.ImageLinkMerge2.BackgroundImage = null;
			this.ImageLinkMerge2.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMerge2.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMerge2.Image")));
			this.ImageLinkMerge2.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMerge2.Name = "ImageLinkMerge2";
			this.ImageLinkMerge2.TabStop = true;
			this.ImageLinkMerge2.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkMultiDisplays
			// 
			this.ImageLinkMultiDisplays.AccessibleDescription = null;
			this.ImageLinkMultiDisplays.AccessibleName = null;
			this.ImageLinkMultiDisplays.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkMultiDisplays, "ImageLinkMultiDisplays");
			this.ImageLinkMultiDisplays.BackgroundImage = null;
			this.ImageLinkMultiDisplays.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkMultiDisplays.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkMultiDisplays.Image")));
			this.ImageLinkMultiDisplays.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkMultiDisplays.Name = "ImageLinkMultiDisplays";
			this.ImageLinkMultiDisplays.TabStop = true;
			this.ImageLinkMultiDisplays.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkSingleFeatureOnThirdOutput
			// 
			this.ImageLinkSingleFeatureOnThirdOutput.AccessibleDescription = null;
			this.ImageLinkSingleFeatureOnThirdOutput.AccessibleName = null;
			this.ImageLinkSingleFeatureOnThirdOutput.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSingleFeatureOnThirdOutput, "ImageLinkSingleFeatureOnThirdOutput");
			this.ImageLinkSingleFeatureOnThirdOutput.BackgroundImage = null;
			this.ImageLinkSingleFeatureOnThirdOutput.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSingleFeatureOnThirdOutput.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingleFeatureOnThirdOutput.Image")));
			this.ImageLinkSingleFeatureOnThirdOutput.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSingleFeatureOnThirdOutput.Name = "ImageLinkSingleFeatureOnThirdOutput";
			this.ImageLinkSingleFeatureOnThirdOutput.TabStop = true;
			this.ImageLinkSingleFeatureOnThirdOutput.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkSingle
			// 
			this.ImageLinkSingle.AccessibleDescription = null;
			this.ImageLinkSingle.AccessibleName = null;
			this.ImageLinkSingle.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSingle, "ImageLinkSingle");
			this.ImageLinkSingle.BackgroundImage = null;
			this.ImageLinkSingle.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSingle.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingle.Image")));
			this.ImageLinkSingle.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSingle.Name = "ImageLinkSingle";
			this.ImageLinkSingle.TabStop = true;
			this.ImageLinkSingle.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// ImageLinkSingleNoFeature
			// 
			this.ImageLinkSingleNoFeature.AccessibleDescription = null;
			this.ImageLinkSingleNoFeature.AccessibleName = null;
			this.ImageLinkSingleNoFeature.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ImageLinkSingleNoFeature, "ImageLinkSingleNoFeature");
			this.ImageLinkSingleNoFeature.BackgroundImage = null;
			this.ImageLinkSingleNoFeature.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSingleNoFeature.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkSingleNoFeature.Image")));
			this.ImageLinkSingleNoFeature.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSingleNoFeature.Name = "ImageLinkSingleNoFeature";
			this.ImageLinkSingleNoFeature.TabStop = true;
			this.ImageLinkSingleNoFeature.Click += new System.EventHandler(this.ImageLinkDisplaySetup_OnClick);
			// 
			// PageDisplaySetup
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = null;
			this.Controls.Add(this.PanelDisplaySetupHost);
			this.Controls.Add(this.LabelDescription);
			this.Name = "PageDisplaySetup";
			this.VisibleChanged += new System.EventHandler(this.PageDisplaySetup_VisibleChanged);
			this.PanelDisplaySetupHost.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// A page built this way has no configuration, so it cannot resolve an adapter; showing it
		/// and reading ShouldBeDisplayed both read mConfig.Adapter.
		/// </summary>
		public PageDisplaySetup() : this(null)
		{
		}

		/// <summary>
		/// Only stores the configuration. Creating the adapter and converter waits until the page
		/// is shown or ShouldBeDisplayed is read.
		/// </summary>
		public PageDisplaySetup(AdapterConfiguration config)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			mConfig = config;
		}

		/// <summary>
		/// Runs on both show and hide, but does work only on show, and repeats it on every show so
		/// the icons and links follow the monitors attached at that moment.
		/// </summary>
		private void PageDisplaySetup_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				if (mAdapter == null)
				{
					// The adapter and converter are built lazily on first display, because the
					// parameterless constructor leaves mConfig null and only a configured page can
					// resolve them. ShouldBeDisplayed does the same.
					mAdapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
				}
				if (mDesktopUsageModeConverter == null)
				{
					mDesktopUsageModeConverter = 
						new DesktopUsageModeConverter(mAdapter, false);
				}

				// Tags must be assigned before visibility and selection run, since both look only
				// at links whose Tag is DesktopModeData.
				UpdateImagesTagsAndDescriptions();

				UpdateAllControls();
			}
		}

		/// <summary>
		/// Highlights one link with a darker colour and gives it keyboard focus.
		/// </summary>
		private void SelectControl(Control control)
		{
			// Every other link in the panel is set back to the page background colour, so only one
			// link looks selected at a time.
			foreach (Control in_control in PanelDisplaySetupHost.Controls)
			{
				if (!control.Equals(in_control))
				{
					// Same RGB as the page BackColor set in InitializeComponent, so unselected
					// links blend into the background.
					in_control.BackColor = Color.FromArgb( 160, 184, 248);
				}
			}
			control.BackColor = Color.FromArgb( 67, 78, 203);
			control.Focus();
		}

		/// <summary>
		/// Chooses the icon set and captions for the attached hardware, then gives each link a
		/// fresh DesktopModeData tag and its icon. It runs on every show and on every
		/// VisibleImageLinks read, so each call reloads all icons and replaces all tags.
		/// </summary>
		private void UpdateImagesTagsAndDescriptions()
		{
			bool bIsTVAttached = false;
			bool bIsHDTVAttached = false;

			// Only TV and HDTV presence change the icons; other monitor types use the base set.
			if (mAdapter.IsMonitorTypeAttached(MonitorType.MONITOR_TYPE_TV))
			{
				bIsTVAttached = true;
			}

			if (mAdapter.IsMonitorTypeAttached(MonitorType.MONITOR_TYPE_HDTV))
			{
				bIsHDTVAttached = true;
			}

			// Icons are read from resources embedded in this assembly.
			System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			// Icons from the previous call are released once the links show the new ones.
			Image[] oldIcons = { mSingleNoFeatureIcon, mSingleFeaturesOnSecondIcon, mSingleFeaturesOnThirdIcon, mCloneIcon,
				mMerge2Icon, mMerge2FeaturesOnThirdIcon, mMerge2FeaturesOnFourthIcon, mMultiDisplayIcon,
				mMultiDisplayFeaturesOnThirdIcon, mMultiDisplayFeaturesOnFourthIcon, mMerge3Icon, mMerge4x1Icon, mMerge2x2Icon };


			// Base icons come first. The medical, TV and HDTV blocks below overwrite some of them,
			// so their order decides which icon wins; a TV icon replaces a medical one.
			mSingleNoFeatureIcon				= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1 icon.png"); 
			mSingleFeaturesOnSecondIcon			= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1+1 icon.png");
			mCloneIcon							= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1+1_clone icon.png"); 
			mMerge2Icon							= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2_stretched icon.png"); 
			mMultiDisplayIcon					= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2_independent icon.png"); 
			mMerge2FeaturesOnThirdIcon			= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_stretched icon.png"); 
			mMultiDisplayFeaturesOnThirdIcon	= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_independent icon.png"); 
			mMerge3Icon							= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "3_stretched icon.png"); 
			mMerge4x1Icon						= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "4x1_stretched_no_features icon.png");
			mMerge2x2Icon						= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2x2_stretched_no_features icon.png");
		
			// Features on the third or fourth output always use the HDTV icons, whether or not an
			// HDTV is attached.
			mSingleFeaturesOnThirdIcon			= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1+1_HDTV icon.png");
			mMerge2FeaturesOnFourthIcon			= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_stretched_HDTV icon.png");
			mMultiDisplayFeaturesOnFourthIcon	= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_independent_HDTV icon.png");
		
			// Captions are reset from the page's resources on every call, so medical or TV
			// captions set by an earlier call do not persist after the hardware changes.
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof (PageDisplaySetup));
		
			ImageLinkSingleNoFeature.Text			= resources.GetString("ImageLinkSingleNoFeature.Text");
			ImageLinkSingle.Text					= resources.GetString("ImageLinkSingle.Text");
			ImageLinkMerge2.Text					= resources.GetString("ImageLinkMerge2.Text");
			ImageLinkMultiDisplays.Text				= resources.GetString("ImageLinkMultiDisplays.Text");
			ImageLinkMerge2FeaturesOnThird.Text		= resources.GetString("ImageLinkMerge2FeaturesOnThird.Text");
			ImageLinkMultiDisplaysFeaturesOnThird.Text		= resources.GetString("ImageLinkMultiDisplaysFeaturesOnThird.Text");
			ImageLinkMerge3.Text					= resources.GetString("ImageLinkMerge3.Text");

			// The base Merge3 icon has already been loaded, so it is disposed before the
			// no-features variant replaces it.
			if (!FeaturesSupportedInMerge3 )
			{
				mMerge3Icon.Dispose();
				mMerge3Icon = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "3_stretched_no_features icon.png");
				ImageLinkMerge3.Text					= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.Mode.Merge3NoFeatures");
			}

			MoreAdapterInfo info = new MoreAdapterInfo(mAdapter);
			// A medical board swaps the two-screen icons for variants and relabels three links;
			// which modes it hides is decided separately in
			// IsExcludedBecauseItIsASpecialCaseForMedical.
			if (info.IsMedicalBoard)
			{
				mMerge2Icon.Dispose();
				mMultiDisplayIcon.Dispose();
				mMerge2Icon						= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2_stretched_nf icon.png"); 
				mMultiDisplayIcon				= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2_independent_nf icon.png"); 

				// Replace title texts for some desktop modes
				ImageLinkSingleNoFeature.Text	= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.MedicalDescription.Single");
				ImageLinkMerge2.Text			= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.MedicalDescription.Merge2");
				ImageLinkMultiDisplays.Text		= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.MedicalDescription.Independent2");
				
			}

			// With a TV attached, each icon that involves a second output is swapped for a TV
			// variant. The image being replaced was loaded earlier in this call and no link uses
			// it yet, so it can be disposed at once.
			if (bIsTVAttached)
			{
				mSingleFeaturesOnSecondIcon.Dispose();
				mCloneIcon.Dispose();
				mMerge2Icon.Dispose();
				mMerge2FeaturesOnThirdIcon.Dispose();
				mMultiDisplayIcon.Dispose();
				mMultiDisplayFeaturesOnThirdIcon.Dispose();
				mSingleFeaturesOnSecondIcon		= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1+1_TV icon.png");
				mCloneIcon						= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1+1_clone_TV icon.png"); 
				mMerge2Icon						= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2_stretched_TV icon.png"); 
				mMerge2FeaturesOnThirdIcon		= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_stretched_TV icon.png"); 
				mMultiDisplayIcon					= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2_independent_TV icon.png"); 
				mMultiDisplayFeaturesOnThirdIcon	= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_independent_TV icon.png"); 
			}
		
			// Reloads the three HDTV icons from the same resources read above. The caption change
			// inside this branch happens only when both a TV and an HDTV are attached.
			if (bIsHDTVAttached)
			{
				mSingleFeaturesOnThirdIcon.Dispose();
				mMerge2FeaturesOnFourthIcon.Dispose();
				mMultiDisplayFeaturesOnFourthIcon.Dispose();
				mSingleFeaturesOnThirdIcon		= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "1+1_HDTV icon.png");
				mMerge2FeaturesOnFourthIcon		= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_stretched_HDTV icon.png");
				mMultiDisplayFeaturesOnFourthIcon	= Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(myAssembly, "2+1_independent_HDTV icon.png");
			
				#region PowerPlus for TV Card
				// Replace title texts for some desktop modes
				if(bIsTVAttached)
				{
					// These three captions switch to TV-specific strings only in the combined TV
					// and HDTV case; other links keep their resource captions.
					ImageLinkSingle.Text					= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.APVeMode.TV.Single");
					ImageLinkMerge2FeaturesOnThird.Text		= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.APVeMode.TV.Merge2");
					ImageLinkMultiDisplaysFeaturesOnThird.Text		= Matrox.PowerDesk.StaticManagers.StringManager.GetString("PageDisplaySetup.APVeMode.TV.Independent2");
				}
				#endregion
			}
			
		
			// The second value is the number of monitors the layout uses. For example, Merge2 with
			// features on a third output uses 3, and the 4x1 and 2x2 layouts use 4.
			ImageLinkSingle.Tag							= new DesktopModeData( DesktopUsageMode.SINGLE_SCREEN, 2 );
			// The plain single-screen link shows the features-on-second icon, which matches its
			// count of two monitors.
			ImageLinkSingle.Image                       = mSingleFeaturesOnSecondIcon;

			ImageLinkSingleFeatureOnThirdOutput.Tag		= new DesktopModeData( DesktopUsageMode.SINGLE_SCREEN_THIRD_OUTPUT, 2 );
			ImageLinkSingleFeatureOnThirdOutput.Image	= mSingleFeaturesOnThirdIcon;

			ImageLinkSingleNoFeature.Tag				= new DesktopModeData( DesktopUsageMode.SINGLE_SCREEN_NO_FEATURES, 1 );
			ImageLinkSingleNoFeature.Image				= mSingleNoFeatureIcon;

			ImageLinkClone.Tag							= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_CLONE, 2 );
			ImageLinkClone.Image						= mCloneIcon;

			ImageLinkMultiDisplays.Tag 					= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_INDEPENDENT, 2 );
			ImageLinkMultiDisplays.Image				= mMultiDisplayIcon;

			ImageLinkMultiDisplaysFeaturesOnThird.Tag			= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_INDEPENDENT, 3 );
			ImageLinkMultiDisplaysFeaturesOnThird.Image			= mMultiDisplayFeaturesOnThirdIcon;

			ImageLinkMultiDisplaysFeaturesOnFourth.Tag	= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_FEATURES_FOURTH_OUTPUT_INDEPENDENT, 3 );
			ImageLinkMultiDisplaysFeaturesOnFourth.Image= mMultiDisplayFeaturesOnFourthIcon;

			ImageLinkMerge2.Tag							= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_STRETCH, 2 );
			ImageLinkMerge2.Image						= mMerge2Icon;

			ImageLinkMerge2FeaturesOnThird.Tag			= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_STRETCH, 3 );
			ImageLinkMerge2FeaturesOnThird.Image		= mMerge2FeaturesOnThirdIcon;

			ImageLinkMerge2FeaturesOnFourth.Tag			= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_FEATURES_FOURTH_OUTPUT_STRETCH, 3 );
			ImageLinkMerge2FeaturesOnFourth.Image		= mMerge2FeaturesOnFourthIcon;

			// Merge3 has a mode of its own, separate from Merge2 with features on the third
			// output, although both count three monitors; only the mode value decides visibility
			// and selection.
			ImageLinkMerge3.Tag							= new DesktopModeData( DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_STRETCH_MERGE3, 3 );
			ImageLinkMerge3.Image						= mMerge3Icon;

			ImageLinkMerge4x1.Tag						= new DesktopModeData( DesktopUsageMode.FOUR_SCREEN_STRETCH_4x1, 4 );
			ImageLinkMerge4x1.Image						= mMerge4x1Icon;

			ImageLinkMerge2x2.Tag						= new DesktopModeData( DesktopUsageMode.FOUR_SCREEN_STRETCH_2x2, 4 );
			ImageLinkMerge2x2.Image						= mMerge2x2Icon;

			// oldIcons was captured before any reload. It holds only images from the previous
			// call, never the fresh ones disposed in the branches above, and by now no link points
			// at any of them.
			foreach (Image oldIcon in oldIcons)
			{
				if (oldIcon != null)
					oldIcon.Dispose();
			}
		}


		private void UpdateAllControls()
		{
			// Selection skips hidden links, so visibility has to be settled first.
			UpdateControlsVisibility();
			UpdateSelectedControl();
		}

		/// <summary>
		/// Hides each tagged link unless it appears in VisibleImageLinks. An exception is logged,
		/// and links not yet reached keep their earlier visibility.
		/// </summary>
		private void UpdateControlsVisibility()
		{
			try
			{
				// The result is unused; reading the property runs the converter's first
				// initialization before the links are checked.
				DesktopUsageMode[] lModes = mDesktopUsageModeConverter.SupportedDesktopUsageMode;	// Just make sure it initializes!
				
				foreach (Control in_WindowsControlInPanel in PanelDisplaySetupHost.Controls)
				{
					if (in_WindowsControlInPanel is SolleNix.ImageLink && in_WindowsControlInPanel.Tag is DesktopModeData)
					{
						bool bVisibleByDefault = false;
						foreach (SolleNix.ImageLink assumedVisibleLink in VisibleImageLinks)
						{
							// Tags are compared by reference, and a boxed struct copy is never the
							// same object as the one in the panel, so this match fails even for
							// the same link. Because VisibleImageLinks rebuilds every Tag before
							// returning, equal contents do not help either.
							if (assumedVisibleLink.Tag == in_WindowsControlInPanel.Tag)
							{
								bVisibleByDefault = true;
								break;
							}
						}

						// Controls without a DesktopModeData tag keep whatever visibility they
						// had.
						in_WindowsControlInPanel.Visible = bVisibleByDefault;
					}
				}

				return;
			}
			catch (Exception exc)
			{
				Log.WriteException(exc);
			}

		}

		/// <summary>
		/// Returns the links whose mode the converter supports, minus the medical exclusions, in
		/// panel order. Reading it also rebuilds every icon, caption and tag.
		/// </summary>
		private SolleNix.ImageLink[] VisibleImageLinks
		{
			get
			{
				ArrayList foundControls = new ArrayList();

				try
				{
					// Rebuilding tags here replaces every Tag with a new boxed DesktopModeData, so
					// any Tag captured by a caller before this getter runs no longer matches by
					// reference.
					UpdateImagesTagsAndDescriptions();

					// A link whose mode is not in this list is left out; an empty list yields no
					// links.
					DesktopUsageMode[] supportedModes = mDesktopUsageModeConverter.SupportedDesktopUsageMode;
					foreach (Control in_windowsControlInPanel in PanelDisplaySetupHost.Controls)
					{
						if (in_windowsControlInPanel is SolleNix.ImageLink && in_windowsControlInPanel.Tag is DesktopModeData)
						{
							DesktopModeData curData = (DesktopModeData)in_windowsControlInPanel.Tag;
							foreach(DesktopUsageMode supportedMode in supportedModes)
							{
								if(curData.mode == supportedMode)
								{
									// On a medical board, a supported mode in the excluded list
									// still gets no link. The break skips the remaining modes for
									// this control, since each control carries one mode.
									if (IsExcludedBecauseItIsASpecialCaseForMedical(supportedMode))
									{
										break;
									}
									else
									{
										foundControls.Add(in_windowsControlInPanel);
									}
									break;
								}
							}
						}
					}

				}
				catch (Exception exc)
				{
					Log.WriteException(exc);
				}

				// On an error, the links gathered so far are returned, which may be none.
				return (SolleNix.ImageLink[])foundControls.ToArray(typeof(SolleNix.ImageLink));

			}
		}

		/// <summary>
		/// Picks the link to highlight: first the stored mode, or the adapter's current mode if
		/// none is stored, and otherwise the first visible link.
		/// </summary>
		private void UpdateSelectedControl()
		{
			// Zero means no choice has been stored yet, so the adapter's current mode is used as
			// the starting selection.
			if (mConfig.DesktopUsageMode == 0)
			{
				// Example: with nothing stored, a medical board running DUAL_SCREEN_CLONE has its
				// clone link hidden, so no link matches. The fallback then picks Merge2 if the
				// converter supports it, since Merge2 is added to the panel before the independent
				// and single links.
				mConfig.DesktopUsageMode = mDesktopUsageModeConverter.CurrentDesktopUsageMode;
			}

			bool bModeFound = false;
			foreach (Control in_windowsControlInPanel in PanelDisplaySetupHost.Controls)
			{
				if (in_windowsControlInPanel is SolleNix.ImageLink && in_windowsControlInPanel.Visible && in_windowsControlInPanel.Tag is DesktopModeData)
				{
					DesktopModeData curData = (DesktopModeData)in_windowsControlInPanel.Tag;
					if (curData.mode == mConfig.DesktopUsageMode)
					{
						// Selecting goes through the click handler so the highlight, focus and
						// stored mode change together.
						ImageLinkDisplaySetup_OnClick(in_windowsControlInPanel, new EventArgs());
						bModeFound = true;
						break;
					}
				}
			}

			// If the stored mode has no visible link, the first visible link in panel order is
			// chosen and its mode replaces the stored one. With no visible link, nothing is
			// selected and the stored mode stays.
			if (!bModeFound)
			{
				// Current mode was not found; just select the first one
				foreach (Control in_windowsControlInPanel in PanelDisplaySetupHost.Controls)
				{
					if (in_windowsControlInPanel is SolleNix.ImageLink && in_windowsControlInPanel.Visible && in_windowsControlInPanel.Tag is DesktopModeData)
					{
						// The click handler also overwrites mConfig.DesktopUsageMode with this
						// link's mode, so the stored choice always matches the highlight.
						ImageLinkDisplaySetup_OnClick(in_windowsControlInPanel, new EventArgs());
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns true only on a medical board and only for the listed modes; on any other board
		/// every mode passes.
		/// </summary>
		private bool IsExcludedBecauseItIsASpecialCaseForMedical(DesktopUsageMode mode)
		{
			bool bIsExcluded = false;
			MoreAdapterInfo info = new MoreAdapterInfo(mAdapter);
			
			if (info.IsMedicalBoard)
			{
				// On a medical board only the single-screen-no-features, stretched and independent
				// two-screen modes stay selectable; every mode with features on an extra output,
				// clone and the four-screen layouts are hidden.
				if (mode == DesktopUsageMode.DUAL_SCREEN_CLONE
					|| mode == DesktopUsageMode.SINGLE_SCREEN
					|| mode == DesktopUsageMode.SINGLE_SCREEN_THIRD_OUTPUT
					|| mode == DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_STRETCH
					|| mode == DesktopUsageMode.DUAL_SCREEN_FEATURES_FOURTH_OUTPUT_STRETCH
					|| mode == DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_INDEPENDENT
					|| mode == DesktopUsageMode.DUAL_SCREEN_FEATURES_FOURTH_OUTPUT_INDEPENDENT
					|| mode == DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_STRETCH_MERGE3
					|| mode == DesktopUsageMode.FOUR_SCREEN_STRETCH_2x2
					|| mode == DesktopUsageMode.FOUR_SCREEN_STRETCH_4x1
					)
				{
					bIsExcluded = true;
				}
			}
			return bIsExcluded;
		}

		private bool FeaturesSupportedInMerge3
		{
			get
			{
				// Merge3 shows the feature icon and label only if DVDMax or Zoom can run in that
				// layout on this adapter.
				DisplaySetup card = Matrox.PowerDesk.Devices.DesktopModeConverter.FromDesktopMode((DesktopMode)DesktopUsageMode.DUAL_SCREEN_FEATURES_THIRD_OUTPUT_STRETCH_MERGE3);
				return (
							DVDMax.IsSupported(mAdapter, card) ||
							Zoom.IsSupported(mAdapter, card) 
						);
			}
		}
		
		/// <summary>
		/// Shared handler for every link. The highlight is applied to any sender, but the stored
		/// mode changes only when the sender is an image link with a DesktopModeData tag.
		/// </summary>
		private void ImageLinkDisplaySetup_OnClick(object sender, EventArgs e)
		{
			SelectControl((Control)sender);
			if (sender is SolleNix.ImageLink)
			{
				object linkTag = ((SolleNix.ImageLink)sender).Tag;
				if (linkTag != null && linkTag is DesktopModeData)
				{
					DesktopModeData linkData = (DesktopModeData)((SolleNix.ImageLink)sender).Tag;
					mConfig.DesktopUsageMode = linkData.mode;
				}
			}
		}

		/// <summary>
		/// Returns an empty array rather than null when there is nothing to apply, so callers can
		/// loop over the result directly.
		/// </summary>
		internal IApplicable[] GetObjectsToApply()
		{
			if ( mDesktopUsageModeConverter != null )
			{
				// The converter's current mode is overwritten with the user's choice before it
				// builds the settings. Without a converter, meaning the page was never shown or
				// checked, nothing is applied.
				mDesktopUsageModeConverter.CurrentDesktopUsageMode = mConfig.DesktopUsageMode;
				return mDesktopUsageModeConverter.GetObjectsToApply();
			}

			return new IApplicable[0];
		}

		/// <summary>
		/// Reading this rebuilds icons, captions and tags through VisibleImageLinks, but it changes
		/// neither visibility nor the selection.
		/// </summary>
		internal bool ShouldBeDisplayed
		{
			get
			{
				if (mAdapter == null)
				{
					mAdapter = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
				}
				if (mDesktopUsageModeConverter == null)
				{
					mDesktopUsageModeConverter = new DesktopUsageModeConverter(mAdapter, false);
				}
				// The page is worth showing only when there is a real choice, meaning at least two
				// selectable layouts. Because of that, it creates the adapter and converter
				// itself, as the page may not have been shown yet.
				return VisibleImageLinks.Length > 1;
			}
		}

	}
}
