/*
 * Shows the computer's monitors in a device view and lets the user pick a whole display or one
 * output of it. A caller may preselect with SelectMonitor before showing the form. Each time the
 * form becomes visible, a DeviceViewManager is built over PanelDeviceView, and
 * SelectInitialMonitor reconciles that preselection with what the view offers, falling back to the
 * first output or display. View click events update the two selection fields and the description
 * label, and OK reports DialogResult.OK only when a display is chosen. The caller then reads
 * DesktopIndex and RelativeOutputIndex, while system display and colour events reapply the palette
 * workaround until Dispose unhooks them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.DeviceView;
using Matrox.PowerDesk.Devices.Util;
using Matrox.PowerDesk.Escapes;
using Microsoft.Win32;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Summary description for FormMonitorSelection.
	/// </summary>
	
	public class FormMonitorSelection : System.Windows.Forms.Form
	{
		#region member variables
		
		#region designer generated Code (variables)

		private System.Windows.Forms.Label LabelMonitorDescription;
		private SolleNix.RenderPanel PanelDeviceView;
		private SolleNix.ImageLink ImageLinkOK;
		private System.Windows.Forms.Label LabelMonitor;
		
		#endregion

		/// <summary>
		/// Cached format strings, null until the DisplaySingle or DisplayMerge getter first loads
		/// them.
		/// </summary>
		private string mDisplaySingle = null;
		private string mDisplayMerge = null;		
		
		/// <summary>
		/// Current selection: when an output is set, the display is normally that output's
		/// PowerDeskCompatibleDisplay; a null output means the whole display was chosen.
		/// </summary>
		private IAttachedDisplay	mSelectedAttDisplay = null;
		private IAttachedOutput		mSelectedAttOutput = null;
		
		/// <summary>
		/// Null until the form first becomes visible, so Dispose checks it before unhooking its
		/// events.
		/// </summary>
		private DeviceViewManager mView = null;
		
		// Workaround to a Framework bug with the 8 bit color palette where the standard colors are messed up.
		private SolleNix.FormPalettizedWorkAround mPaletteFix = new SolleNix.FormPalettizedWorkAround();
		
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Designer base size captured in the constructor, before Load, so Load can compare the
		/// current font's scale against it.
		/// </summary>
		private System.Drawing.Size		mOrgAutoScaleBaseSize;
		#endregion
		
		#region constructor
		
		public FormMonitorSelection()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Double buffering with user painting keeps the redrawn device view from flickering.
			this.SetStyle( ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true );

			this.LabelMonitor.Text = "";		// don't want doubletab accessibility name
			
			// Must run after InitializeComponent, which assigns AutoScaleBaseSize from resources.
			mOrgAutoScaleBaseSize = this.AutoScaleBaseSize;
			PanelDeviceView.AllowBackgroundPaint(false);

			// Both events are static, so they hold a reference to this form until Dispose removes
			// these handlers.
			CustomSystemEvents.DisplayChanged += new EventHandler(DisplayChanged);
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);

			mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);			
		}
		
		#endregion
		
		#region dispose
		
		/// <summary>
		/// clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
				// A new delegate instance removes the earlier one because delegates compare equal
				// on target and method.
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
				SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
			}
			base.Dispose( disposing );
		}
		#endregion		

		#region designer generated Code (functions)

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMonitorSelection));
			this.PanelDeviceView = new SolleNix.RenderPanel();
			this.LabelMonitorDescription = new System.Windows.Forms.Label();
			this.ImageLinkOK = new SolleNix.ImageLink();
			this.LabelMonitor = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// PanelDeviceView
			// 
			this.PanelDeviceView.AccessibleDescription = ((string)(resources.GetObject("PanelDeviceView.AccessibleDescription")));
			this.PanelDeviceView.AccessibleName = ((string)(resources.GetObject("PanelDeviceView.AccessibleName")));
			this.PanelDeviceView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PanelDeviceView.Anchor")));
			this.PanelDeviceView.AutoScroll = ((bool)(resources.GetObject("PanelDeviceView.AutoScroll")));
			this.PanelDeviceView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PanelDeviceView.AutoScrollMargin")));
			this.PanelDeviceView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PanelDeviceView.AutoScrollMinSize")));
			this.PanelDeviceView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(67)), ((System.Byte)(78)), ((System.Byte)(203)));
			this.PanelDeviceView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelDeviceView.BackgroundImage")));
			this.PanelDeviceView.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PanelDeviceView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PanelDeviceView.Dock")));
			this.PanelDeviceView.DoubleBuffered = true;
			this.PanelDeviceView.Enabled = ((bool)(resources.GetObject("PanelDeviceView.Enabled")));
			this.PanelDeviceView.Font = ((System.Drawing.Font)(resources.GetObject("PanelDeviceView.Font")));
			this.PanelDeviceView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PanelDeviceView.ImeMode")));
			this.PanelDeviceView.Location = ((System.Drawing.Point)(resources.GetObject("PanelDeviceView.Location")));
			this.PanelDeviceView.Name = "PanelDeviceView";
			this.PanelDeviceView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PanelDeviceView.RightToLeft")));
			this.PanelDeviceView.Size = ((System.Drawing.Size)(resources.GetObject("PanelDeviceView.Size")));
			this.PanelDeviceView.TabIndex = ((int)(resources.GetObject("PanelDeviceView.TabIndex")));
			this.PanelDeviceView.TabStop = true;
			this.PanelDeviceView.Text = resources.GetString("PanelDeviceView.Text");
			this.PanelDeviceView.Visible = ((bool)(resources.GetObject("PanelDeviceView.Visible")));
			// 
			// LabelMonitorDescription
			// 
			this.LabelMonitorDescription.AccessibleDescription = ((string)(resources.GetObject("LabelMonitorDescription.AccessibleDescription")));
			this.LabelMonitorDescription.AccessibleName = ((string)(resources.GetObject("LabelMonitorDescription.AccessibleName")));
			this.LabelMonitorDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelMonitorDescription.Anchor")));
			this.LabelMonitorDescription.AutoSize = ((bool)(resources.GetObject("LabelMonitorDescription.AutoSize")));
			this.LabelMonitorDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelMonitorDescription.Dock")));
			this.LabelMonitorDescription.Enabled = ((bool)(resources.GetObject("LabelMonitorDescription.Enabled")));
			this.LabelMonitorDescription.Font = ((System.Drawing.Font)(resources.GetObject("LabelMonitorDescription.Font")));
			this.LabelMonitorDescription.Image = ((System.Drawing.Image)(resources.GetObject("LabelMonitorDescription.Image")));
			this.LabelMonitorDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMonitorDescription.ImageAlign")));
			this.LabelMonitorDescription.ImageIndex = ((int)(resources.GetObject("LabelMonitorDescription.ImageIndex")));
			this.LabelMonitorDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelMonitorDescription.ImeMode")));
			this.LabelMonitorDescription.Location = ((System.Drawing.Point)(resources.GetObject("LabelMonitorDescription.Location")));
			this.LabelMonitorDescription.Name = "LabelMonitorDescription";
			this.LabelMonitorDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelMonitorDescription.RightToLeft")));
			this.LabelMonitorDescription.Size = ((System.Drawing.Size)(resources.GetObject("LabelMonitorDescription.Size")));
			this.LabelMonitorDescription.TabIndex = ((int)(resources.GetObject("LabelMonitorDescription.TabIndex")));
			this.LabelMonitorDescription.Text = resources.GetString("LabelMonitorDescription.Text");
			this.LabelMonitorDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMonitorDescription.TextAlign")));
			this.LabelMonitorDescription.Visible = ((bool)(resources.GetObject("LabelMonitorDescription.Visible")));
			// 
			// ImageLinkOK
			// 
			this.ImageLinkOK.AccessibleDescription = ((string)(resources.GetObject("ImageLinkOK.AccessibleDescription")));
			this.ImageLinkOK.AccessibleName = ((string)(resources.GetObject("ImageLinkOK.AccessibleName")));
			this.ImageLinkOK.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkOK.Anchor")));
			this.ImageLinkOK.AutoScroll = ((bool)(resources.GetObject("ImageLinkOK.AutoScroll")));
			this.ImageLinkOK.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMargin")));
			this.ImageLinkOK.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.AutoScrollMinSize")));
			this.ImageLinkOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.BackgroundImage")));
			this.ImageLinkOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkOK.Dock")));
			this.ImageLinkOK.Enabled = ((bool)(resources.GetObject("ImageLinkOK.Enabled")));
			this.ImageLinkOK.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkOK.Font")));
			this.ImageLinkOK.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.HoveringImage")));
			this.ImageLinkOK.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkOK.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkOK.Image")));
			this.ImageLinkOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkOK.ImeMode")));
			this.ImageLinkOK.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkOK.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkOK.Location")));
			this.ImageLinkOK.Name = "ImageLinkOK";
			this.ImageLinkOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkOK.RightToLeft")));
			this.ImageLinkOK.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkOK.Size")));
			this.ImageLinkOK.TabIndex = ((int)(resources.GetObject("ImageLinkOK.TabIndex")));
			this.ImageLinkOK.TabStop = true;
			this.ImageLinkOK.Text = resources.GetString("ImageLinkOK.Text");
			this.ImageLinkOK.Visible = ((bool)(resources.GetObject("ImageLinkOK.Visible")));
			this.ImageLinkOK.Click += new System.EventHandler(this.ImageLinkOK_Click);
			// 
			// LabelMonitor
			// 
			this.LabelMonitor.AccessibleDescription = ((string)(resources.GetObject("LabelMonitor.AccessibleDescription")));
			this.LabelMonitor.AccessibleName = ((string)(resources.GetObject("LabelMonitor.AccessibleName")));
			this.LabelMonitor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelMonitor.Anchor")));
			this.LabelMonitor.AutoSize = ((bool)(resources.GetObject("LabelMonitor.AutoSize")));
			this.LabelMonitor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelMonitor.Dock")));
			this.LabelMonitor.Enabled = ((bool)(resources.GetObject("LabelMonitor.Enabled")));
			this.LabelMonitor.Font = ((System.Drawing.Font)(resources.GetObject("LabelMonitor.Font")));
			this.LabelMonitor.Image = ((System.Drawing.Image)(resources.GetObject("LabelMonitor.Image")));
			this.LabelMonitor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMonitor.ImageAlign")));
			this.LabelMonitor.ImageIndex = ((int)(resources.GetObject("LabelMonitor.ImageIndex")));
			this.LabelMonitor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelMonitor.ImeMode")));
			this.LabelMonitor.Location = ((System.Drawing.Point)(resources.GetObject("LabelMonitor.Location")));
			this.LabelMonitor.Name = "LabelMonitor";
			this.LabelMonitor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelMonitor.RightToLeft")));
			this.LabelMonitor.Size = ((System.Drawing.Size)(resources.GetObject("LabelMonitor.Size")));
			this.LabelMonitor.TabIndex = ((int)(resources.GetObject("LabelMonitor.TabIndex")));
			this.LabelMonitor.Text = resources.GetString("LabelMonitor.Text");
			this.LabelMonitor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelMonitor.TextAlign")));
			this.LabelMonitor.Visible = ((bool)(resources.GetObject("LabelMonitor.Visible")));
			// 
			// FormMonitorSelection
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(160)), ((System.Byte)(184)), ((System.Byte)(248)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.LabelMonitor);
			this.Controls.Add(this.ImageLinkOK);
			this.Controls.Add(this.LabelMonitorDescription);
			this.Controls.Add(this.PanelDeviceView);
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormMonitorSelection";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.FormMonitorSelection_Load);
			this.VisibleChanged += new System.EventHandler(this.FormMonitorSelection_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region properties
		
			#region private properties
		/// <summary>
		/// This property prevents the RC string from being read many times.
		/// </summary>
		private string DisplaySingle
		{
			get
			{
				// Loads the resource string once; later calls return the cached value.
				if(mDisplaySingle == null)
				{
					mDisplaySingle = StaticManagers.StringManager.GetString("FormMonitorSelection.DisplaySingle");
				}
				
				return mDisplaySingle;
			}
		}

		/// <summary>
		/// This property prevents the RC string from being read many times.
		/// </summary>
		private string DisplayMerge
		{
			get
			{
				if(mDisplayMerge == null)
				{
					mDisplayMerge = StaticManagers.StringManager.GetString("FormMonitorSelection.DisplayMerge");
				}
				
				return mDisplayMerge;
			}
		}

			#endregion private properties
		#endregion

		#region public functions
		/// <summary>
		/// Initialize selection to a specific monitor.
		/// </summary>
		/// <param name="windowsDisplayId">Windows ID of the display to be selected</param>
		/// <param name="outputIndex">PowerDesk ID of the output to be selected.  (-1 for no output, attached to monitor) </param>
		public void SelectMonitor( int windowsDisplayId, int outputIndex )
		{
			// Cleared first so an unmatched windowsDisplayId leaves nothing selected and
			// SelectInitialMonitor falls back to the default.
			mSelectedAttDisplay = null;
			mSelectedAttOutput = null;
			
			foreach( IAttachedDisplay attDisplay in AttachedDisplay.All )
			{
				if( attDisplay.DesktopIndex == windowsDisplayId )
				{ 
					mSelectedAttDisplay = attDisplay;
					
					// A display that is not PowerDesk compatible stays selected as a whole
					// display, with no output.
					if( false == PowerDeskCompatibleDisplay.IsCompatible(attDisplay))
					{
						break;
					}

					IPowerDeskCompatibleDisplay pdDisplay = PowerDeskCompatibleDisplay.FromDisplay(attDisplay);
					foreach( IAttachedOutput attOutput in pdDisplay.AttachedOutputs )
					{
						UserFriendlyOutputIndexTranslator translator = 
							new UserFriendlyOutputIndexTranslator(pdDisplay);
						int realIndex = 0;
						// outputIndex is user-friendly, so it is translated to a real index and
						// compared with each output; if translation fails, no output matches and
						// only the display stays selected.
						if( translator.GetRealIndex(outputIndex, ref realIndex)
							&& (realIndex == attOutput.Index))
						{
							mSelectedAttOutput = attOutput;
							return;
						}
					}
					
					// The display matched, so the search ends whether or not an output was found.
					return;
				}
			}
		}
		#endregion
		
		#region internal functions
		internal int DesktopIndex
		{
			get
			{
				// Valid only when a display is selected, which ImageLinkOK_Click guarantees before
				// returning DialogResult.OK.
				return mSelectedAttDisplay.DesktopIndex;
			}
		}

		internal int RelativeOutputIndex
		{
			get
			{
				// Returns 0 both when a whole display was chosen and when the real index cannot be
				// translated.
				if (mSelectedAttOutput == null)
				{
					return 0;
				}
				IPowerDeskCompatibleDisplay pddisplay = mSelectedAttOutput.PowerDeskCompatibleDisplay;
				UserFriendlyOutputIndexTranslator translator = 
					new UserFriendlyOutputIndexTranslator(pddisplay);
				int index = 0;
				if (!translator.GetUserFriendlyIndex(mSelectedAttOutput.Index, ref index))
				{
					return 0;
				}
				return index;

			}
		}

		#endregion
		#region event handlers
		private void DisplayChanged(object sender, EventArgs args)
		{
			try
			{
				mPaletteFix.UpdateControlColor(this, FormPalettizedWorkAround.RunningIn8Bpp, true);
				Invalidate();
			}
			catch ( DriverStateInvalidException ex)
			{
				// Only driver-state failures are logged and swallowed; other exceptions propagate
				// to the event source.
				Log.WriteException(ex);
			}
		}

		void UserPreferenceChangedHandler(object sender, UserPreferenceChangedEventArgs args)
		{		
			// Colours are refreshed only for colour-preference changes while running at 8 bits per
			// pixel.
			if ((args.Category == UserPreferenceCategory.Color) 
				&& FormPalettizedWorkAround.RunningIn8Bpp)
			{
				mPaletteFix.UpdateControlColor(this, true, true);
				Invalidate();
			}
		}

		private void FormMonitorSelection_Load(object sender, EventArgs e)
		{
			double widthRatio = 1;
			double heightRatio = 1;

			// Compares the font's rounded auto-scale width with the designer base; for example,
			// base 5 and new 6 give 1.2, AdjustScale makes it 1.28, and a 300-pixel minimum width
			// becomes 384.
			double newac = Math.Round(System.Windows.Forms.Form.GetAutoScaleSize(this.Font).Width, 0);
			//width check
			if ( newac/this.mOrgAutoScaleBaseSize.Width != 1)
			{

				widthRatio = this.AdjustScale((int)newac / (float)this.mOrgAutoScaleBaseSize.Width);
			}

			newac = Math.Round(System.Windows.Forms.Form.GetAutoScaleSize(this.Font).Height, 0);
			//height check
			if ( newac/this.mOrgAutoScaleBaseSize.Height != 1)
			{
				heightRatio = this.AdjustScale((int)newac / (float)this.mOrgAutoScaleBaseSize.Height);
			}

			// Ceiling rounds the scaled minimum size up, so it never shrinks below the scaled
			// value.
			this.MinimumSize = new Size((int)Math.Ceiling(this.MinimumSize.Width * widthRatio), (int)Math.Ceiling(this.MinimumSize.Height * heightRatio));
		
		}
		
		private void FormMonitorSelection_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				if (mView != null)
				{
					mView.AttachedOutputClicked -= new DeviceViewManager.AttachedOutputClickHandler(FormMonitorSelection_AttachedOutputClicked);
					mView.DisplayClicked -= new DeviceViewManager.DisplayClickHandler(FormMonitorSelection_AttachedDisplayClicked);
					mView.Dispose();
				}
				// The view shows monitors only, and only desktop components can be selected.
				mView = new DeviceViewManager(PanelDeviceView, DeviceViewDesktopComponentsToShow.Monitors);
				mView.AttachedOutputClicked += new DeviceViewManager.AttachedOutputClickHandler(FormMonitorSelection_AttachedOutputClicked);
				mView.DisplayClicked += new DeviceViewManager.DisplayClickHandler(FormMonitorSelection_AttachedDisplayClicked);
				mView.DesktopComponentsVisible = true;
				mView.AdaptersVisible = false;
				mView.OutputsVisible = false;
				mView.MakeAllAdaptersSelectable(false);
				mView.MakeAllDesktopComponentsSelectable(true);
				mView.MakeAllOutputsSelectable(false);
				
				SelectInitialMonitor();
			}
		}
		

		#endregion
		
		#region internal functions

		private void SelectInitialMonitor()
		{
			if( mSelectedAttOutput != null )
			{
				foreach (IAttachedOutput output in mView.AttachedOutputs)
				{
					// Matching uses the view's own output objects, and the display is reset to
					// that output's display.
					if (output.Equals(mSelectedAttOutput))
					{
						mSelectedAttDisplay = mSelectedAttOutput.PowerDeskCompatibleDisplay;
						mView.SelectDevice(output);
						return;
					}
				}
			}
			// Failure to find the initial output... reset
			mSelectedAttOutput = null;

			if( mSelectedAttDisplay != null )
			{
				foreach (IAttachedDisplay display in mView.Displays)
				{
					if (display.Equals(mSelectedAttDisplay))
					{
						mView.SelectDevice(display);
						return;
					}
				}
			}
			// Failure to find the initial display... reset as well
			mSelectedAttDisplay = null;

			SelectDefault();
		}

		private void SelectDefault()
		{
			// Prefers the first output over the first display; with neither, the exception escapes
			// from VisibleChanged.
			if( mView.AttachedOutputs.Length != 0 )
			{
				mSelectedAttDisplay = mView.AttachedOutputs[0].PowerDeskCompatibleDisplay;
				mSelectedAttOutput = mView.AttachedOutputs[0];
				mView.SelectDevice(mView.AttachedOutputs[0]);
			}
			else if( mView.Displays.Length != 0)
			{
				mSelectedAttDisplay = mView.Displays[0];
				mSelectedAttOutput = null;
				mView.SelectDevice(mView.Displays[0]);
			}
			else
			{
				throw new System.ApplicationException("No attached Display or Output in this system.");
			}
		}

		/// <summary>
		/// For example, 0.8 becomes 0.88, 0.95 becomes 1, 1.005 and exactly 1 are unchanged, and
		/// 1.2 becomes 1.28.
		/// </summary>
		private float AdjustScale(float scale)
		{
			if (scale < 0.92)
			{
				return scale + 0.08f;
			}
			else if (scale < 1)
			{
				return 1f;
			}
			else if (scale > 1.01)
			{
				return scale + 0.08f;
			}

			return scale;
		}

		
		#endregion
		#region device view event handlers
		private void FormMonitorSelection_AttachedOutputClicked(object sender, 
			DeviceViewManager.AttachedOutputClickEventArgs e)
		{
			mSelectedAttOutput = e.AttachedOutput;
			mSelectedAttDisplay = e.AttachedOutput.PowerDeskCompatibleDisplay;
			UpdateText(e.AttachedOutput.Area);
		}

		private void FormMonitorSelection_AttachedDisplayClicked(object sender,
			DeviceViewManager.DisplayClickEventArgs e)
		{
			// Clicks on displays not attached to the desktop leave the current selection and text
			// unchanged.
			if (!e.Display.AttachedToDesktop) return;

			mSelectedAttDisplay = e.Display;
			mSelectedAttOutput = null;
			UpdateText(e.Display.Area);
		}

		private void UpdateText(System.Drawing.Rectangle area)
		{
			object[] textParameters = null;		// for FormatMessage

			if (null == mSelectedAttDisplay) return;
			
			// The merge format is used only for displays with more than one output; it receives
			// desktop index, output, X and Y, while the single format receives desktop index, X
			// and Y.
			if (null != mSelectedAttOutput && mSelectedAttOutput.PowerDeskCompatibleDisplay.AttachedOutputs.Length > 1)
			{
				UserFriendlyOutputIndexTranslator translator = new UserFriendlyOutputIndexTranslator(mSelectedAttOutput.PowerDeskCompatibleDisplay);
				int selectedOutputIndex = 0;
				// The return value is ignored, so a failed translation formats output index 0.
				translator.GetUserFriendlyIndex(mSelectedAttOutput.Index, ref selectedOutputIndex);

				textParameters = new object[]
					{
						mSelectedAttDisplay.DesktopIndex,
						Conversions.IntIndexToChar(selectedOutputIndex),
						area.X,
						area.Y
					};

				LabelMonitorDescription.Text = string.Format(DisplayMerge, textParameters);
			}
			else
			{
				textParameters = new object[]
					{
						mSelectedAttDisplay.DesktopIndex,
						area.X,
						area.Y
					};

				LabelMonitorDescription.Text = string.Format(DisplaySingle, textParameters);
			}
		}
		#endregion
		#region private member functions

		private void ImageLinkOK_Click(object sender, EventArgs e)
		{
			// Cancel is reported when nothing is selected; Close runs after DialogResult is set.
			if (mSelectedAttDisplay != null)
				DialogResult = DialogResult.OK;
			else
				DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
	}
}
