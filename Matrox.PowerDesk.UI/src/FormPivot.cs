/*
 * Shows a small fixed dialog that rotates the picture of one display and keeps itself centred in
 * that display's work area. The display settings object and the feature subscriptions are acquired
 * each time the form becomes visible and released when it is hidden, so the settings object is
 * null until the first show. Each rotation button writes a new orientation, applies it, re-centres
 * the form and refreshes which buttons are enabled. Display, feature and colour changes from
 * outside run the page check, which either refreshes the controls or warns and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Summary description for FormPivot.
	/// </summary>
	public class FormPivot : System.Windows.Forms.Form
	{
		private SolleNix.LinkButton LinkButtonPivot90CW;
		private SolleNix.LinkButton LinkButtonPivot180;
		private SolleNix.LinkButton LinkButtonPivot90CCW;
		private System.Windows.Forms.PictureBox PictureBoxPivotReference;
		private SolleNix.ImageLink ImageLinkClose;
		private System.Windows.Forms.CheckBox CheckBoxPivotStyle;

		/// <summary>
		/// The display passed in at construction; its work area drives all positioning, and its
		/// Valid flag is checked by the page check.
		/// </summary>
		private IPowerDeskCompatibleDisplay mPDDisplay = null;
		/// <summary>
		/// Obtained on every show; the init, update and click paths read it, so they must not run
		/// before the form is visible.
		/// </summary>
		private IPowerDeskCompatibleDisplaySettings mDisplaySettings = null;
		/// <summary>
		/// Stays null unless the adapter supports the feature and a shared instance is returned;
		/// every use checks for null first.
		/// </summary>
		private IZoomDualHead mZoomInstance = null;
		private IDVDMaxDualHead mDVDMaxInstance = null;

		private SolleNix.FormPalettizedWorkAround mPaletteFix = new SolleNix.FormPalettizedWorkAround();

		private System.ComponentModel.Container components = null;

		public FormPivot(IPowerDeskCompatibleDisplay pdDisplay)
		{
			mPDDisplay = pdDisplay;

			InitializeComponent();

			// This must come after InitializeComponent otherwise the SetStyle is overridden.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();

				// The visibility handler also removes these handlers when the form is hidden.
				// Removing a handler that is not attached does nothing, so a second removal here
				// is harmless.
				if (mDisplaySettings != null)
				{
					mDisplaySettings.DisplaySettingsChanged -= new DisplaySettingsChangeHandler(DisplaySettingsChanged);
				}
				if (mZoomInstance != null)
				{
					mZoomInstance.ZoomChanged -= new FeatureChangeHandler(FeatureChanged);
				}
				if (mDVDMaxInstance != null)
				{
					mDVDMaxInstance.DVDMaxChanged -= new FeatureChangeHandler(FeatureChanged);
				}

				// SystemEvents is static and holds a reference to this form until the handler is
				// removed.
				CustomSystemEvents.DisplayChanged -= new EventHandler(DisplayChanged);
				Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPivot));
			this.LinkButtonPivot90CW = new SolleNix.LinkButton();
			this.LinkButtonPivot180 = new SolleNix.LinkButton();
			this.LinkButtonPivot90CCW = new SolleNix.LinkButton();
			this.ImageLinkClose = new SolleNix.ImageLink();
			this.PictureBoxPivotReference = new System.Windows.Forms.PictureBox();
			this.CheckBoxPivotStyle = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// LinkButtonPivot90CW
			// 
			this.LinkButtonPivot90CW.AccessibleDescription = resources.GetString("LinkButtonPivot90CW.AccessibleDescription");
			this.LinkButtonPivot90CW.AccessibleName = resources.GetString("LinkButtonPivot90CW.AccessibleName");
			this.LinkButtonPivot90CW.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkButtonPivot90CW.Anchor")));
			this.LinkButtonPivot90CW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot90CW.BackgroundImage")));
			this.LinkButtonPivot90CW.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPivot90CW.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkButtonPivot90CW.Dock")));
			this.LinkButtonPivot90CW.Enabled = ((bool)(resources.GetObject("LinkButtonPivot90CW.Enabled")));
			this.LinkButtonPivot90CW.Font = ((System.Drawing.Font)(resources.GetObject("LinkButtonPivot90CW.Font")));
			this.LinkButtonPivot90CW.HighlightedImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot90CW.HighlightedImage")));
			this.LinkButtonPivot90CW.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkButtonPivot90CW.ImeMode")));
			this.LinkButtonPivot90CW.Location = ((System.Drawing.Point)(resources.GetObject("LinkButtonPivot90CW.Location")));
			this.LinkButtonPivot90CW.Name = "LinkButtonPivot90CW";
			this.LinkButtonPivot90CW.NormalImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot90CW.NormalImage")));
			this.LinkButtonPivot90CW.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkButtonPivot90CW.RightToLeft")));
			this.LinkButtonPivot90CW.Size = ((System.Drawing.Size)(resources.GetObject("LinkButtonPivot90CW.Size")));
			this.LinkButtonPivot90CW.TabIndex = ((int)(resources.GetObject("LinkButtonPivot90CW.TabIndex")));
			this.LinkButtonPivot90CW.Text = resources.GetString("LinkButtonPivot90CW.Text");
			this.LinkButtonPivot90CW.Visible = ((bool)(resources.GetObject("LinkButtonPivot90CW.Visible")));
			this.LinkButtonPivot90CW.Click += new System.EventHandler(this.LinkButtonPivot90CW_Click);
			// 
			// LinkButtonPivot180
			// 
			this.LinkButtonPivot180.AccessibleDescription = resources.GetString("LinkButtonPivot180.AccessibleDescription");
			this.LinkButtonPivot180.AccessibleName = resources.GetString("LinkButtonPivot180.AccessibleName");
			this.LinkButtonPivot180.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkButtonPivot180.Anchor")));
			this.LinkButtonPivot180.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot180.BackgroundImage")));
			this.LinkButtonPivot180.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPivot180.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkButtonPivot180.Dock")));
			this.LinkButtonPivot180.Enabled = ((bool)(resources.GetObject("LinkButtonPivot180.Enabled")));
			this.LinkButtonPivot180.Font = ((System.Drawing.Font)(resources.GetObject("LinkButtonPivot180.Font")));
			this.LinkButtonPivot180.HighlightedImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot180.HighlightedImage")));
			this.LinkButtonPivot180.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkButtonPivot180.ImeMode")));
			this.LinkButtonPivot180.Location = ((System.Drawing.Point)(resources.GetObject("LinkButtonPivot180.Location")));
			this.LinkButtonPivot180.Name = "LinkButtonPivot180";
			this.LinkButtonPivot180.NormalImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot180.NormalImage")));
			this.LinkButtonPivot180.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkButtonPivot180.RightToLeft")));
			this.LinkButtonPivot180.Size = ((System.Drawing.Size)(resources.GetObject("LinkButtonPivot180.Size")));
			this.LinkButtonPivot180.TabIndex = ((int)(resources.GetObject("LinkButtonPivot180.TabIndex")));
			this.LinkButtonPivot180.Text = resources.GetString("LinkButtonPivot180.Text");
			this.LinkButtonPivot180.Visible = ((bool)(resources.GetObject("LinkButtonPivot180.Visible")));
			this.LinkButtonPivot180.Click += new System.EventHandler(this.LinkButtonPivot180_Click);
			// 
			// LinkButtonPivot90CCW
			// 
			this.LinkButtonPivot90CCW.AccessibleDescription = resources.GetString("LinkButtonPivot90CCW.AccessibleDescription");
			this.LinkButtonPivot90CCW.AccessibleName = resources.GetString("LinkButtonPivot90CCW.AccessibleName");
			this.LinkButtonPivot90CCW.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LinkButtonPivot90CCW.Anchor")));
			this.LinkButtonPivot90CCW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot90CCW.BackgroundImage")));
			this.LinkButtonPivot90CCW.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPivot90CCW.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LinkButtonPivot90CCW.Dock")));
			this.LinkButtonPivot90CCW.Enabled = ((bool)(resources.GetObject("LinkButtonPivot90CCW.Enabled")));
			this.LinkButtonPivot90CCW.Font = ((System.Drawing.Font)(resources.GetObject("LinkButtonPivot90CCW.Font")));
			this.LinkButtonPivot90CCW.HighlightedImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot90CCW.HighlightedImage")));
			this.LinkButtonPivot90CCW.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LinkButtonPivot90CCW.ImeMode")));
			this.LinkButtonPivot90CCW.Location = ((System.Drawing.Point)(resources.GetObject("LinkButtonPivot90CCW.Location")));
			this.LinkButtonPivot90CCW.Name = "LinkButtonPivot90CCW";
			this.LinkButtonPivot90CCW.NormalImage = ((System.Drawing.Image)(resources.GetObject("LinkButtonPivot90CCW.NormalImage")));
			this.LinkButtonPivot90CCW.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LinkButtonPivot90CCW.RightToLeft")));
			this.LinkButtonPivot90CCW.Size = ((System.Drawing.Size)(resources.GetObject("LinkButtonPivot90CCW.Size")));
			this.LinkButtonPivot90CCW.TabIndex = ((int)(resources.GetObject("LinkButtonPivot90CCW.TabIndex")));
			this.LinkButtonPivot90CCW.Text = resources.GetString("LinkButtonPivot90CCW.Text");
			this.LinkButtonPivot90CCW.Visible = ((bool)(resources.GetObject("LinkButtonPivot90CCW.Visible")));
			this.LinkButtonPivot90CCW.Click += new System.EventHandler(this.LinkButtonPivot90CCW_Click);
			// 
			// ImageLinkClose
			// 
			this.ImageLinkClose.AccessibleDescription = resources.GetString("ImageLinkClose.AccessibleDescription");
			this.ImageLinkClose.AccessibleName = resources.GetString("ImageLinkClose.AccessibleName");
			this.ImageLinkClose.ActiveLinkColor = System.Drawing.Color.Black;
			this.ImageLinkClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkClose.Anchor")));
			this.ImageLinkClose.AutoScroll = ((bool)(resources.GetObject("ImageLinkClose.AutoScroll")));
			this.ImageLinkClose.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkClose.AutoScrollMargin")));
			this.ImageLinkClose.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkClose.AutoScrollMinSize")));
			this.ImageLinkClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkClose.BackgroundImage")));
			this.ImageLinkClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkClose.Dock")));
			this.ImageLinkClose.Enabled = ((bool)(resources.GetObject("ImageLinkClose.Enabled")));
			this.ImageLinkClose.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkClose.Font")));
			this.ImageLinkClose.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkClose.HoveringImage")));
			this.ImageLinkClose.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkClose.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkClose.Image")));
			this.ImageLinkClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkClose.ImeMode")));
			this.ImageLinkClose.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkClose.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkClose.Location")));
			this.ImageLinkClose.Name = "ImageLinkClose";
			this.ImageLinkClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkClose.RightToLeft")));
			this.ImageLinkClose.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkClose.Size")));
			this.ImageLinkClose.TabIndex = ((int)(resources.GetObject("ImageLinkClose.TabIndex")));
			this.ImageLinkClose.TabStop = true;
			this.ImageLinkClose.Text = resources.GetString("ImageLinkClose.Text");
			this.ImageLinkClose.Visible = ((bool)(resources.GetObject("ImageLinkClose.Visible")));
			this.ImageLinkClose.Click += new System.EventHandler(this.ImageLinkClose_Click);
			// 
			// PictureBoxPivotReference
			// 
			this.PictureBoxPivotReference.AccessibleDescription = resources.GetString("PictureBoxPivotReference.AccessibleDescription");
			this.PictureBoxPivotReference.AccessibleName = resources.GetString("PictureBoxPivotReference.AccessibleName");
			this.PictureBoxPivotReference.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PictureBoxPivotReference.Anchor")));
			this.PictureBoxPivotReference.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PictureBoxPivotReference.BackgroundImage")));
			this.PictureBoxPivotReference.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PictureBoxPivotReference.Dock")));
			this.PictureBoxPivotReference.Enabled = ((bool)(resources.GetObject("PictureBoxPivotReference.Enabled")));
			this.PictureBoxPivotReference.Font = ((System.Drawing.Font)(resources.GetObject("PictureBoxPivotReference.Font")));
			this.PictureBoxPivotReference.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxPivotReference.Image")));
			this.PictureBoxPivotReference.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PictureBoxPivotReference.ImeMode")));
			this.PictureBoxPivotReference.Location = ((System.Drawing.Point)(resources.GetObject("PictureBoxPivotReference.Location")));
			this.PictureBoxPivotReference.Name = "PictureBoxPivotReference";
			this.PictureBoxPivotReference.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PictureBoxPivotReference.RightToLeft")));
			this.PictureBoxPivotReference.Size = ((System.Drawing.Size)(resources.GetObject("PictureBoxPivotReference.Size")));
			this.PictureBoxPivotReference.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("PictureBoxPivotReference.SizeMode")));
			this.PictureBoxPivotReference.TabIndex = ((int)(resources.GetObject("PictureBoxPivotReference.TabIndex")));
			this.PictureBoxPivotReference.TabStop = false;
			this.PictureBoxPivotReference.Text = resources.GetString("PictureBoxPivotReference.Text");
			this.PictureBoxPivotReference.Visible = ((bool)(resources.GetObject("PictureBoxPivotReference.Visible")));
			// 
			// CheckBoxPivotStyle
			// 
			this.CheckBoxPivotStyle.AccessibleDescription = resources.GetString("CheckBoxPivotStyle.AccessibleDescription");
			this.CheckBoxPivotStyle.AccessibleName = resources.GetString("CheckBoxPivotStyle.AccessibleName");
			this.CheckBoxPivotStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxPivotStyle.Anchor")));
			this.CheckBoxPivotStyle.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxPivotStyle.Appearance")));
			this.CheckBoxPivotStyle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxPivotStyle.BackgroundImage")));
			this.CheckBoxPivotStyle.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPivotStyle.CheckAlign")));
			this.CheckBoxPivotStyle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxPivotStyle.Dock")));
			this.CheckBoxPivotStyle.Enabled = ((bool)(resources.GetObject("CheckBoxPivotStyle.Enabled")));
			this.CheckBoxPivotStyle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxPivotStyle.FlatStyle")));
			this.CheckBoxPivotStyle.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxPivotStyle.Font")));
			this.CheckBoxPivotStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxPivotStyle.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxPivotStyle.Image")));
			this.CheckBoxPivotStyle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPivotStyle.ImageAlign")));
			this.CheckBoxPivotStyle.ImageIndex = ((int)(resources.GetObject("CheckBoxPivotStyle.ImageIndex")));
			this.CheckBoxPivotStyle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxPivotStyle.ImeMode")));
			this.CheckBoxPivotStyle.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxPivotStyle.Location")));
			this.CheckBoxPivotStyle.Name = "CheckBoxPivotStyle";
			this.CheckBoxPivotStyle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxPivotStyle.RightToLeft")));
			this.CheckBoxPivotStyle.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxPivotStyle.Size")));
			this.CheckBoxPivotStyle.TabIndex = ((int)(resources.GetObject("CheckBoxPivotStyle.TabIndex")));
			this.CheckBoxPivotStyle.Text = resources.GetString("CheckBoxPivotStyle.Text");
			this.CheckBoxPivotStyle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxPivotStyle.TextAlign")));
			this.CheckBoxPivotStyle.Visible = ((bool)(resources.GetObject("CheckBoxPivotStyle.Visible")));
			this.CheckBoxPivotStyle.Click += new System.EventHandler(this.CheckBoxPivotStyle_Click);
			// 
			// FormPivot
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(160, 184, 248);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.ImageLinkClose;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.CheckBoxPivotStyle);
			this.Controls.Add(this.PictureBoxPivotReference);
			this.Controls.Add(this.ImageLinkClose);
			this.Controls.Add(this.LinkButtonPivot90CW);
			this.Controls.Add(this.LinkButtonPivot180);
			this.Controls.Add(this.LinkButtonPivot90CCW);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormPivot";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FormPivot_Load);
			this.VisibleChanged += new System.EventHandler(this.FormPivot_VisibleChanged);
			this.ResumeLayout(false);

		}

		private void FormPivot_Load(object sender, System.EventArgs e)
		{
			// Centres the form once now; the idle pass below re-centres it after the layout has
			// settled.
			CenterFormInDisplay();

			// move the form one more time on the idle of the application thread
			// because the menu may resize itself after the form load
			Application.Idle += new EventHandler(this.AppIdleHandler);
		}

		private void FormPivot_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (Visible)
				{
					// Assigned before anything below reads it; InitAllControls and
					// UpdateAllControls both depend on it.
					mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay(mPDDisplay);
					mDisplaySettings.DisplaySettingsChanged += new DisplaySettingsChangeHandler(this.DisplaySettingsChanged);

					IPowerDeskCompatibleAdapter pda = mPDDisplay.PowerDeskCompatibleAdapter;
					if (Zoom.IsSupported(pda))
					{
						mZoomInstance = ZoomDualHeadSingleton.GetInstance(pda);
						if (mZoomInstance != null)
						{
							mZoomInstance.ZoomChanged += new FeatureChangeHandler(FeatureChanged);
						}
					}
					if (DVDMax.IsSupported(pda))
					{
						mDVDMaxInstance = DVDMaxDualHeadSingleton.GetInstance(pda);
						if (mDVDMaxInstance != null)
						{
							mDVDMaxInstance.DVDMaxChanged += new FeatureChangeHandler(FeatureChanged);
						}
					}

					CustomSystemEvents.DisplayChanged += new EventHandler(this.DisplayChanged);

					Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
					
					// This method hooks all the controls, so must be called after InitializeComponent
					mPaletteFix.UpdateControlColor(this, SolleNix.FormPalettizedWorkAround.RunningIn8Bpp, true);

					// Init must run before Update: it sets the checkbox's visibility and checked
					// state, which ApplyPivotStyle reads later.
					InitAllControls();
					UpdateAllControls();
				}
				else
				{
					// This is the reverse of the show branch, so events never reach a hidden form.
					if (mDisplaySettings != null)
					{
						mDisplaySettings.DisplaySettingsChanged -= new DisplaySettingsChangeHandler(this.DisplaySettingsChanged);
					}

					if (mZoomInstance != null)
					{
						mZoomInstance.ZoomChanged -= new FeatureChangeHandler(FeatureChanged);
					}
					if (mDVDMaxInstance != null)
					{
						mDVDMaxInstance.DVDMaxChanged -= new FeatureChangeHandler(FeatureChanged);
					}
					CustomSystemEvents.DisplayChanged -= new EventHandler(this.DisplayChanged);
					Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
				}
			}
			catch (Exception ex)
			{
				// A failure part way through leaves only the handlers attached so far; the user
				// gets an error box.
				Log.WriteException(ex);
				SolleNix.MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Form position coding

		private void AppIdleHandler(object sender, EventArgs args)
		{
			// Unsubscribes before doing anything else, so the handler runs only on the first idle
			// after load.
			Application.Idle -= new EventHandler(this.AppIdleHandler);

			// Worked example: work area X=1280, Width=1280, form width 300 gives newX = 1280 + 490
			// = 1770. If the form is wider than the area, the offset is negative and the form
			// starts left of it.
			int newX = mPDDisplay.WorkArea.X + (mPDDisplay.WorkArea.Width - Size.Width) / 2;
			int newY = mPDDisplay.WorkArea.Y + (mPDDisplay.WorkArea.Height - Size.Height) / 2;

			// Moves only when the position differs, so no redundant move events are raised.
			if (Location.X != newX || Location.Y != newY)
			{
				Location = new Point(newX, newY);
			}
		}

		private void CenterFormInDisplay()
		{
			int newX = mPDDisplay.WorkArea.X + (mPDDisplay.WorkArea.Width - Size.Width) / 2;
			int newY = mPDDisplay.WorkArea.Y + (mPDDisplay.WorkArea.Height - Size.Height) / 2;

			Location = new Point(newX, newY);
		}

		private void EnsureFormIsVisible()
		{
			Rectangle r = new Rectangle(Location, Size);

			// if form is not in display, move it back in
			if (!mPDDisplay.WorkArea.IntersectsWith(r))
			{
				CenterFormInDisplay();
			}
		}
		#endregion

		#region PowerDesk-specific methods

		private void InitAllControls()
		{
			try
			{
				IPowerDeskCompatibleAdapterSettings pdAdapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter(mPDDisplay.PowerDeskCompatibleAdapter);
				DesktopMode desktopMode = pdAdapterSettings.DesktopMode;

				bool belongsToLogicalDisplay = false;
				// The style checkbox applies only in snap or spanning desktop modes on an adapter
				// with more than one attached output.
				if (desktopMode == DesktopMode.InterlockedSnap || 
					desktopMode == DesktopMode.NonInterlockedSnap ||
					desktopMode == DesktopMode.Spanning)
				{
					if (mPDDisplay.PowerDeskCompatibleAdapter.AttachedOutputs.Length > 1)
					{
						belongsToLogicalDisplay = true;
					}
				}
				bool isAdjustableInSpanning = mDisplaySettings.IsAdjustable(PowerDeskCompatibleDisplaySettingsId.PivotStyle);
				CheckBoxPivotStyle.Visible = isAdjustableInSpanning && belongsToLogicalDisplay;

				// The checkbox is checked whenever the setting is adjustable, even if it stays
				// hidden on a single-output adapter.
				if (isAdjustableInSpanning)
				{
					CheckBoxPivotStyle.Checked = (mDisplaySettings.PivotStyle == PivotStyle.Same);
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				SolleNix.MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void UpdateAllControls()
		{
			try
			{
				// Enabled is recomputed on every call from the current orientation, so a button is
				// live only when the orientation it would set appears in the supported list.
				this.LinkButtonPivot180.Visible = true;
				this.LinkButtonPivot90CCW.Visible = true;
				this.LinkButtonPivot90CW.Visible = true;
				// These expressions match the click handlers, so each button is enabled only for
				// the orientation its click would set. For a current value of 2, CW gives 3, 180
				// gives 4 and CCW gives 1. For 4 they give 1, 2 and 3.
				this.LinkButtonPivot180.Enabled		= IsPivotOrientationSupported((PivotOrientation)(((int)mDisplaySettings.PivotOrientation + 1)%4 + 1));
				this.LinkButtonPivot90CCW.Enabled	= IsPivotOrientationSupported((PivotOrientation)(((int)mDisplaySettings.PivotOrientation + 2)%4 + 1));
				this.LinkButtonPivot90CW.Enabled	= IsPivotOrientationSupported((PivotOrientation)(((int)mDisplaySettings.PivotOrientation)%4 + 1));

			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				SolleNix.MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.Error"), ex.Message, StaticManagers.StringManager.GetString("Message.Caption.Error"), SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// A linear search through the supported list; an empty list disables all three buttons.
		/// </summary>
		private bool IsPivotOrientationSupported(PivotOrientation orientation)
		{
			foreach (PivotOrientation po in mDisplaySettings.SupportedPivotOrientations)
			{
				if (po == orientation)
					return true;
			}
			return false;
		}

		private void DisplaySettingsChanged(object sender)
		{
			// Changes whose sender is this form are skipped; the click handlers already call
			// UpdateAllControls after applying.
			if (sender != this)
			{
				UpdateAllControls();
			}
		}

		private void DisplayChanged(object sender, EventArgs e)
		{
			ValidatePage();
			// After a mode or layout change, the work area may no longer contain the form.
			EnsureFormIsVisible();
		}

		private void FeatureChanged(object sender, FeatureChanges changes)
		{
			ValidatePage();
		}

		private void ValidatePage()
		{
			bool close = false;
			try
			{
				// Any one condition closes the page: zoom active, the DVDMax feature active with
				// video running at its destination, or the display no longer valid.
				if ((mZoomInstance != null) && (mZoomInstance.Active))
				{
					close = true;
				}
				if ((mDVDMaxInstance != null) && (mDVDMaxInstance.Active))
				{
					if (mDVDMaxInstance.Destination.VideoRunning)
					{
						close = true;
					}
				}
				if (!mPDDisplay.Valid)
				{
					close = true;
				}
				if (!close)
				{
					// Sometimes the mode change doesn't trigger the back to 8bpp and the colours don't revert.  Safer to call this every time the mode changes.
					mPaletteFix.UpdateControlColor(this, SolleNix.FormPalettizedWorkAround.RunningIn8Bpp, true);
					// Forces a repaint so that the refreshed control colours show at once.
					Invalidate();
					UpdateAllControls();
				}
				else
				{
					SolleNix.MessageBoxEx.ShowOwnedWithDetails(this, StaticManagers.StringManager.GetString("Message.Text.PagesInvalid.Future"), StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"), StaticManagers.StringManager.GetString("Message.Caption.Warning"), SolleNix.MessageBoxExButtons.OK, MessageBoxIcon.Warning);
					// Warns first and then closes; the close hides the form, which detaches all
					// handlers.
					Close();
				}
			}
			catch (Escapes.DriverStateInvalidException ex)
			{
				// Only this exception is caught, and the form stays open without a refresh; any
				// other exception reaches the event source.
				Log.WriteException(ex);
			}
		}

		private void UserPreferenceChangedHandler(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs args)
		{
			// Reacts only to colour-scheme changes, and only while running in 8 bpp.
			if (args.Category == Microsoft.Win32.UserPreferenceCategory.Color)
			{
				if (SolleNix.FormPalettizedWorkAround.RunningIn8Bpp)
				{
					mPaletteFix.UpdateControlColor(this, true, true);
					Invalidate();
				}
			}
		}

		private void LinkButtonPivot90CW_Click(object sender, System.EventArgs e)
		{
			// With the current value 1 this gives 2, and with 4 it wraps to 1. Any non-negative
			// value lands in the range 1 to 4.
			mDisplaySettings.PivotOrientation = (PivotOrientation)(((int)mDisplaySettings.PivotOrientation)%4 + 1);
			ApplyDisplaySettingsWithCursorPatch(this, mDisplaySettings);
			UpdateAllControls();
		}

		private void LinkButtonPivot180_Click(object sender, System.EventArgs e)
		{
			// Adds one more step than the CW button. With a current value of 1 this gives 3, and
			// with 3 it gives 1.
			mDisplaySettings.PivotOrientation = (PivotOrientation)(((int)mDisplaySettings.PivotOrientation + 1)%4 + 1);
			ApplyDisplaySettingsWithCursorPatch(this, mDisplaySettings);
			UpdateAllControls();
		}

		private void LinkButtonPivot90CCW_Click(object sender, System.EventArgs e)
		{
			// Adds two more steps than the CW button. With a current value of 1 this gives 4, and
			// with 2 it gives 1.
			mDisplaySettings.PivotOrientation = (PivotOrientation)(((int)mDisplaySettings.PivotOrientation + 2)%4 + 1);
			ApplyDisplaySettingsWithCursorPatch(this, mDisplaySettings);
			UpdateAllControls();
		}

		private void ApplyPivotStyle()
		{
			// Does nothing while the checkbox is hidden, so single-output or non-spanning setups
			// never write the style.
			if (CheckBoxPivotStyle.Visible)
			{
				if (CheckBoxPivotStyle.Checked)
				{
					mDisplaySettings.PivotStyle = PivotStyle.Same;
				}
				else
				{
					mDisplaySettings.PivotStyle = PivotStyle.Opposite;
				}
				ApplyDisplaySettingsWithCursorPatch(this, mDisplaySettings);
			}
		}

		private void ApplyDisplaySettingsWithCursorPatch(object sender, IPowerDeskCompatibleDisplaySettings pdDisplaySettings)
		{
			// PromptAndApply gets this form as owner. The sender parameter of this method is not
			// used.
			Applier.PromptAndApply(this, (IApplicable)pdDisplaySettings);

			// update the position of the form
			// because the main panel might be resized if not in 8bpp
			// and the context menu panel as well
			CenterFormInDisplay();

			// move the cursor back to the center of the form to avoid the "popup menu" effect
			Point center = new Point(this.Location.X + this.Size.Width / 2, this.Location.Y + this.Size.Height / 2);
			// Uses the location just set by CenterFormInDisplay, so the cursor lands in the middle
			// of the form's new bounds.
			Cursor.Position = center;
		}
		#endregion
		#region GUI Events

		private void ImageLinkClose_Click(object sender, System.EventArgs e)
		{
			// Closing hides the form, which removes the event handlers in the visibility handler.
			Close();
		}

		private void CheckBoxPivotStyle_Click(object sender, System.EventArgs e)
		{
			// The click writes the style and then refreshes the buttons. The checkbox is read
			// after its Checked value has already toggled.
			ApplyPivotStyle();
			UpdateAllControls();
		}
		#endregion
	}
}
