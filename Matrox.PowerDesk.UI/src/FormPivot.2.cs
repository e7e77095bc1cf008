/*
 * Lets the user turn one display's orientation in quarter or half steps and, in some merged
 * multi-output desktop modes, choose whether monitors are linked, while keeping this small dialog
 * centred on that display. The constructor takes the display. Each time the form becomes visible
 * it builds a fresh settings object and hooks settings, zoom, DVDMax, display-change and colour
 * notifications, then runs InitAllControls before UpdateAllControls. Hiding or disposing the form
 * unhooks those notifications. Clicks write a new orientation or style into the shared settings
 * object, apply it, recentre the form and refresh the buttons. Feature or display changes run
 * ValidatePage, which warns and closes the form once pivoting no longer applies.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using SolleNix;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI
{
	public class FormPivot : Form
	{
		private System.ComponentModel.Container components = null;
		private LinkButton LinkButtonPivot90CW;
		private LinkButton LinkButtonPivot180;
		private LinkButton LinkButtonPivot90CCW;

		private PictureBox PictureBoxPivotReference;
		private ImageLink ImageLinkClose;
		private CheckBox CheckBoxPivotStyle;

		/// <summary>
		/// The display this form acts on, set once by the constructor; ValidatePage closes the form
		/// once this display reports itself no longer valid.
		/// </summary>
		private IPowerDeskCompatibleDisplay mPDDisplay;
		/// <summary>
		/// Rebuilt from mPDDisplay each time the form becomes visible; every handler below reads
		/// and writes orientation and style through this one object, so it must exist before
		/// InitAllControls or UpdateAllControls run.
		/// </summary>
		private IPowerDeskCompatibleDisplaySettings mDisplaySettings;

        private IZoomDualHead mZoomInstance; //Zoom feature object
		private IDVDMaxDualHead mDVDMaxInstance; //DVDMax feature object

		/// <summary>
		/// Removes the same subscriptions as the hide branch of FormPivot_VisibleChanged, so a form
		/// disposed while still shown leaves no handlers on the longer-lived settings, feature and
		/// system event sources. Removing a delegate that was never added is a no-op for .NET
		/// events, so this also works when the form was already hidden.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (mDisplaySettings != null)
				{
					mDisplaySettings.DisplaySettingsChanged -= new DisplaySettingsChangeHandler(DisplaySettingsChanged);
				}

				if (mZoomInstance != null)
				{
					mZoomInstance.ZoomChanged -= new FeatureChangeHandler(this.FeatureChanged);
				}

				if (mDVDMaxInstance != null)
				{
					mDVDMaxInstance.DVDMaxChanged -= new FeatureChangeHandler(this.FeatureChanged);
				}

                CustomSystemEvents.DisplayChanged -= new System.EventHandler(DisplayChanged);
                Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(UserPreferenceChangedHandler);
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPivot));
			this.LinkButtonPivot90CW = new SolleNix.LinkButton();
			this.LinkButtonPivot180 = new SolleNix.LinkButton();
			this.LinkButtonPivot90CCW = new SolleNix.LinkButton();
			this.ImageLinkClose = new SolleNix.ImageLink();
			this.PictureBoxPivotReference = new System.Windows.Forms.PictureBox();
			this.CheckBoxPivotStyle = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxPivotReference)).BeginInit();
			this.SuspendLayout();
			// 
			// LinkButtonPivot90CW
			// 
			resources.ApplyResources(this.LinkButtonPivot90CW, "LinkButtonPivot90CW");
			this.LinkButtonPivot90CW.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPivot90CW.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.RotateCW_Hot;
			this.LinkButtonPivot90CW.Name = "LinkButtonPivot90CW";
			this.LinkButtonPivot90CW.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.RotateCW;
			this.LinkButtonPivot90CW.Click += new System.EventHandler(this.LinkButtonPivot90CW_Click);
			// 
			// LinkButtonPivot180
			// 
			resources.ApplyResources(this.LinkButtonPivot180, "LinkButtonPivot180");
			this.LinkButtonPivot180.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPivot180.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.Rotate180_hot;
			this.LinkButtonPivot180.Name = "LinkButtonPivot180";
			this.LinkButtonPivot180.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.Rotate180;
			this.LinkButtonPivot180.Click += new System.EventHandler(this.LinkButtonPivot180_Click);
			// 
			// LinkButtonPivot90CCW
			// 
			resources.ApplyResources(this.LinkButtonPivot90CCW, "LinkButtonPivot90CCW");
			this.LinkButtonPivot90CCW.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LinkButtonPivot90CCW.HighlightedImage = global::Matrox.PowerDesk.UI.Properties.Resources.RotateCCW_Hot;
			this.LinkButtonPivot90CCW.Name = "LinkButtonPivot90CCW";
			this.LinkButtonPivot90CCW.NormalImage = global::Matrox.PowerDesk.UI.Properties.Resources.RotateCCW;
			this.LinkButtonPivot90CCW.Click += new System.EventHandler(this.LinkButtonPivot90CCW_Click);
			// 
			// ImageLinkClose
			// 
			this.ImageLinkClose.ActiveLinkColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.ImageLinkClose, "ImageLinkClose");
			this.ImageLinkClose.HoveringImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkClose.HoveringImage")));
			this.ImageLinkClose.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkClose.Image = ((System.Drawing.Image)(resources.GetObject("ImageLinkClose.Image")));
			this.ImageLinkClose.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkClose.Name = "ImageLinkClose";
			this.ImageLinkClose.TabStop = true;
			this.ImageLinkClose.Click += new System.EventHandler(this.ImageLinkClose_Click);
			// 
			// PictureBoxPivotReference
			// 
			resources.ApplyResources(this.PictureBoxPivotReference, "PictureBoxPivotReference");
			this.PictureBoxPivotReference.Name = "PictureBoxPivotReference";
			this.PictureBoxPivotReference.TabStop = false;
			// 
			// CheckBoxPivotStyle
			// 
			resources.ApplyResources(this.CheckBoxPivotStyle, "CheckBoxPivotStyle");
			this.CheckBoxPivotStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckBoxPivotStyle.Name = "CheckBoxPivotStyle";
			this.CheckBoxPivotStyle.Click += new System.EventHandler(this.CheckBoxPivotStyle_Click);
			// 
			// FormPivot
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(184)))), ((int)(((byte)(248)))));
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.CheckBoxPivotStyle);
			this.Controls.Add(this.PictureBoxPivotReference);
			this.Controls.Add(this.ImageLinkClose);
			this.Controls.Add(this.LinkButtonPivot90CW);
			this.Controls.Add(this.LinkButtonPivot180);
			this.Controls.Add(this.LinkButtonPivot90CCW);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPivot";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.VisibleChanged += new System.EventHandler(this.FormPivot_VisibleChanged);
			this.Load += new System.EventHandler(this.FormPivot_Load);
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxPivotReference)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		//Ensures that the background color of the form is never palettized, or that it gets repainted correctly when the system colors are changed
		private FormPalettizedWorkAround mPaletteFix = new FormPalettizedWorkAround();
		/// <summary>
		/// Stores the display before InitializeComponent because the Load and VisibleChanged
		/// handlers read it; double buffering with all painting in WM_PAINT reduces flicker when
		/// the form is invalidated after colour or display changes.
		/// </summary>
		public FormPivot(IPowerDeskCompatibleDisplay pdDisplay)
		{
			mPDDisplay = pdDisplay;

			InitializeComponent();
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
		}

		private void FormPivot_Load(object sender, System.EventArgs e)
		{
			// Centres immediately so the first paint lands on the chosen display; AppIdleHandler
			// repeats the centring once the message loop first goes idle.
			CenterFormInDisplay();

			//Subscribe to the Idle event of the application so that we can hookup the VisibleChanged event handler
			//AFTER the owner form of this Overlay form is visible.  If we don't do this the OverlayForm will lose focus.
			Application.Idle += new System.EventHandler(AppIdleHandler);
		}

		private void FormPivot_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Each show creates a new settings object and subscribes again, and the else
				// branch removes the same handlers on hide, so show/hide cycles do not pile up
				// duplicate subscriptions.
				if( this.Visible )
				{
					//Create display settings for this device
					mDisplaySettings = PowerDeskCompatibleDisplaySettings.FromDisplay( mPDDisplay );
					mDisplaySettings.DisplaySettingsChanged += new DisplaySettingsChangeHandler(DisplaySettingsChanged);

					//Get the adapter
					IPowerDeskCompatibleAdapter pdAdapter = mPDDisplay.PowerDeskCompatibleAdapter;

					//Hookup to feature instances
					if( Matrox.PowerDesk.Features.Zoom.IsSupported( pdAdapter ) )
					{
						// Kept only when the adapter supports zoom and is left null otherwise;
						// ValidatePage and Dispose test for null before using it.
						mZoomInstance = ZoomDualHeadSingleton.GetInstance( pdAdapter );
						if( mZoomInstance != null )
						{
							mZoomInstance.ZoomChanged += new FeatureChangeHandler( this.FeatureChanged );
						}
					}

					if( Matrox.PowerDesk.Features.DVDMax.IsSupported( pdAdapter ) )
					{
						mDVDMaxInstance = DVDMaxDualHeadSingleton.GetInstance( pdAdapter );
						if( mDVDMaxInstance != null )
						{
							mDVDMaxInstance.DVDMaxChanged += new FeatureChangeHandler( this.FeatureChanged );
						}
					}
				
					CustomSystemEvents.DisplayChanged += new System.EventHandler(this.DisplayChanged);
                    Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(this.UserPreferenceChangedHandler);

					//Ensure this form handles 8bpp mode correctly
					mPaletteFix.UpdateControlColor( this, FormPalettizedWorkAround.RunningIn8Bpp, true ); 
					
					//Set state of controls
					//1. The initialization pass sets the controls couldn't be enabled/disabled based on whether or not the feature is
					//   currently usefull, and the state those controls initial state, (Ex. the initial checked state)
					//2. The update pass updates the state of the controls based on programatically changed settings
					InitAllControls();
					// Must follow InitAllControls and the settings creation above, because it
					// computes the button states from mDisplaySettings.PivotOrientation.
					UpdateAllControls();
				}
				else
				{
					//Unhook from the display settings class
					if( mDisplaySettings != null )
					{
						mDisplaySettings.DisplaySettingsChanged -= new DisplaySettingsChangeHandler(DisplaySettingsChanged);
					}

                    //Unhook from the feature class
					if( mZoomInstance != null )
					{
						mZoomInstance.ZoomChanged -= new FeatureChangeHandler( this.FeatureChanged );
					}

					if( mDVDMaxInstance != null )
					{
						mDVDMaxInstance.DVDMaxChanged -= new FeatureChangeHandler( this.FeatureChanged );
					}
				
					//Unsubscribe from Display change notification
					CustomSystemEvents.DisplayChanged -= new System.EventHandler(this.DisplayChanged);
                    Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(this.UserPreferenceChangedHandler);
				}
			}

			catch( Exception exc )
			{
				Log.WriteException( exc );
				MessageBoxEx.ShowOwnedWithDetails( this,
												  StaticManagers.StringManager.GetString("Message.Text.Error"),
												  exc.Message,
												  StaticManagers.StringManager.GetString("Message.Caption.Error"),
												  MessageBoxExButtons.OK,
												  MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Runs once, because the handler removes itself first; it then moves the form only if its
		/// position differs from the centred one.
		/// </summary>
		private void AppIdleHandler(object sender, EventArgs args)
		{
			//Unsubscribe from idle event.  If we don't do this the function will be called every time the app goes idle.
			Application.Idle -= new System.EventHandler(AppIdleHandler);

			//Ensure that the OverlayForm is fully visible with all focus changes(dialogs shown modal above the OverlayForm)
			int x = mPDDisplay.WorkArea.X + (mPDDisplay.WorkArea.Width - this.Size.Width)/2;
			// Integer centring inside the work area. For example, a work area at X 1920 with width
			// 1280 and a form 400 wide gives x = 1920 + 880/2 = 2360. A form larger than the area
			// gets a negative offset and overhangs both sides.
			int y = mPDDisplay.WorkArea.Y + (mPDDisplay.WorkArea.Height - this.Size.Height)/2;
			if( Location.X != x || Location.Y != y)
			{
				this.Location = new Point(x,y);
			}
		}

		private void CenterFormInDisplay()
		{
			//ensure form is visible
			int x = mPDDisplay.WorkArea.X + (mPDDisplay.WorkArea.Width - this.Size.Width)/2;
			int y = mPDDisplay.WorkArea.Y + (mPDDisplay.WorkArea.Height - this.Size.Height)/2;
			this.Location = new Point(x,y);
		}

		private void EnsureFormIsVisible()
		{
			// Recentres only when the form rectangle shares no pixel with the display's work area;
			// a form that is partly visible stays where it is.
			if (!mPDDisplay.WorkArea.IntersectsWith(new Rectangle(this.Location, this.Size)))
			{
				CenterFormInDisplay();
			}
		}

		private void InitAllControls()
		{
			try
			{
				IPowerDeskCompatibleAdapterSettings adapterSettings = PowerDeskCompatibleAdapterSettings.FromAdapter( mPDDisplay.PowerDeskCompatibleAdapter );

				//Check whether or not to show the checkbox
				DesktopMode DMode = adapterSettings.DesktopMode;

				// Becomes true only in the three merged desktop modes and only when the adapter
				// has more than one attached output.
				bool bYHDualMode = false;

				if ((DMode == DesktopMode.Merge2) ||
					(DMode == DesktopMode.Merge2FeatureOnThird) ||
					(DMode == DesktopMode.Merge2FeatureOnFourth))
				{
					if ( this.mPDDisplay.PowerDeskCompatibleAdapter.AttachedOutputs.Length > 1)
					{
						bYHDualMode = true;
					}
				}

				//Check whether or not to show the checkbox
				bool pivotStyleAdjustable = mDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.PivotStyle );
				// The checkbox is shown only when the pivot style is adjustable and the
				// dual-output condition above holds; otherwise it is hidden, and ApplyPivotStyle
				// then ignores it.
				this.CheckBoxPivotStyle.Visible = (!pivotStyleAdjustable)?false:bYHDualMode;

				if ( pivotStyleAdjustable )
				{
					//Set control state
					this.CheckBoxPivotStyle.Checked = ( mDisplaySettings.PivotStyle == PivotStyle.MonitorsLinked );
				}
			}
			catch( Exception exc )
			{
				Log.WriteException( exc );
				MessageBoxEx.ShowOwnedWithDetails( this,
					StaticManagers.StringManager.GetString("Message.Text.Error"),
					exc.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error );
			}
		}

		private void UpdateAllControls()
		{
			try
			{

				//Update pivot buttons that are always visible, but need to be disabled if feature not active or
				//not supported in current configuration ( due to interlocks )
				this.LinkButtonPivot180.Visible = true;
				this.LinkButtonPivot90CCW.Visible = true;
				this.LinkButtonPivot90CW.Visible = true;

				// Each button is enabled only if the orientation it would switch to is in the
				// supported list. With orientation values 1 to 4, CW maps v to v%4+1 (4 gives 1),
				// 180 maps v to (v+1)%4+1 (3 gives 1), and CCW maps v to (v+2)%4+1 (1 gives 4).
				// These match the click handlers below.
				this.LinkButtonPivot180.Enabled = IsPivotOrientationSupported( (PivotOrientation)( ((int) mDisplaySettings.PivotOrientation  + 1)%4 +1 ) );
				this.LinkButtonPivot90CCW.Enabled = IsPivotOrientationSupported( (PivotOrientation)( ((int) mDisplaySettings.PivotOrientation  + 2)%4 +1 ) );
				this.LinkButtonPivot90CW.Enabled = IsPivotOrientationSupported( (PivotOrientation)( ((int) mDisplaySettings.PivotOrientation )%4 +1 ) );
			}
			catch( Exception exc )
			{
				Log.WriteException( exc );
				MessageBoxEx.ShowOwnedWithDetails( this,
					StaticManagers.StringManager.GetString("Message.Text.Error"),
					exc.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error );
			}
		}

		private bool IsPivotOrientationSupported( PivotOrientation orientation )
		{
			// Linear search; an empty supported list disables every pivot button.
			foreach( PivotOrientation supportedOrientation in this.mDisplaySettings.SupportedPivotOrientations)
			{
				if ( supportedOrientation == orientation )
				{
					return true;
				}
			}
			return false;
		}

		private void DisplaySettingsChanged( object sender )
		{
			// Skips notifications whose sender is this form; notifications from any other sender
			// refresh the button states.
			if( sender != this )
			{
				UpdateAllControls();
			}
		}

		private void DisplayChanged( object sender, System.EventArgs e)
		{
			//Perform validation
			ValidatePage();
			// A display change can leave the form off its display, so it is recentred when no part
			// of it remains in the work area.
			EnsureFormIsVisible();
		}

		private void FeatureChanged( object sender, FeatureChanges changes )
		{
			ValidatePage();
		}

		private void ValidatePage()
		{
			//Check for situation that are possible that would invalidate the running scenario
			bool bInvalidScenario = false;

			// All checks run before acting, so only one warning is shown even when several
			// conditions hold. DVDMax counts only while video runs at its destination. The
			// settings test fails when orientation cannot be adjusted or when at most one
			// orientation is supported, since then no button could change anything.
			try
			{
				//If zoom is being applied, close
				if( mZoomInstance != null && mZoomInstance.Active )
				{
					bInvalidScenario = true;
				}

				//If DVDMax is being applied, close
				if( mDVDMaxInstance != null && mDVDMaxInstance.Active && mDVDMaxInstance.Destination.VideoRunning )
				{
					bInvalidScenario = true;
				}

				//If device is not valid anymore, close
				if( !mPDDisplay.Valid )
				{
					bInvalidScenario = true;
				}

				//Valid page if display setting model valid, and setting available
				if( mDisplaySettings != null )
				{
					if( !mDisplaySettings.IsAdjustable( PowerDeskCompatibleDisplaySettingsId.PivotOrientation )
						||mDisplaySettings.SupportedPivotOrientations.Length <= 1)
					{
						bInvalidScenario = true;
					}

				}

			
				if( !bInvalidScenario )
				{
					//Ensure 8bpp mode is supported
					mPaletteFix.UpdateControlColor( this, FormPalettizedWorkAround.RunningIn8Bpp, true );

					//Update the control state
					this.Invalidate();
					UpdateAllControls();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails( this,
						StaticManagers.StringManager.GetString("Message.Text.PagesInvalid.Future"),
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );
					Close();
				} 
			}
			catch( DriverStateInvalidException DSIE )
			{
				// Only DriverStateInvalidException is caught here, and it is only logged, leaving
				// the form open; other exceptions propagate to whichever event triggered the
				// check.
				Log.WriteException( DSIE );
			}
		}

		private void UserPreferenceChangedHandler(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs args)
		{
			// Recolours only for colour-scheme changes while the screen runs in 8bpp mode; other
			// preference changes are ignored.
			if (args.Category == Microsoft.Win32.UserPreferenceCategory.Color &&
				FormPalettizedWorkAround.RunningIn8Bpp)
			{
				mPaletteFix.UpdateControlColor(this, true, true);
				this.Invalidate();
			}
		}

		private void LinkButtonPivot90CW_Click(object sender, System.EventArgs e)
		{
			// Clockwise step with wrap-around: 2 becomes 3, and 4 wraps to 1. The value goes into
			// the shared settings and is applied, and the buttons are then recomputed from the new
			// orientation.
			mDisplaySettings.PivotOrientation = (PivotOrientation)((int)mDisplaySettings.PivotOrientation%4+1);

			ApplyDisplaySettingsWithCursorPatch( this, mDisplaySettings );

			UpdateAllControls();
		}

		private void LinkButtonPivot180_Click(object sender, System.EventArgs e)
		{
			// Adds two with wrap-around: 1 becomes 3, and 4 becomes 2.
			mDisplaySettings.PivotOrientation = (PivotOrientation)(((int)mDisplaySettings.PivotOrientation+1)%4+1);

			ApplyDisplaySettingsWithCursorPatch( this, mDisplaySettings );

			UpdateAllControls();
		}

		private void LinkButtonPivot90CCW_Click(object sender, System.EventArgs e)
		{
			// Adds three with wrap-around, undoing one clockwise step: 1 becomes 4, and 3 becomes
			// 2.
			mDisplaySettings.PivotOrientation = (PivotOrientation)(((int)mDisplaySettings.PivotOrientation+2)%4+1);

			ApplyDisplaySettingsWithCursorPatch( this, mDisplaySettings );

			UpdateAllControls();
		}

		private void ApplyPivotStyle()
		{
			// Does nothing while the checkbox is hidden, so a style is written only where
			// InitAllControls found it adjustable in a dual-output merged mode.
			if (this.CheckBoxPivotStyle.Visible)
			{
				if (this.CheckBoxPivotStyle.Checked)
				{
						mDisplaySettings.PivotStyle = PivotStyle.MonitorsLinked;
				}
				else
				{
                    mDisplaySettings.PivotStyle = PivotStyle.MonitorsNotLinked;
				}
				ApplyDisplaySettingsWithCursorPatch( this, mDisplaySettings );
			}
		}

		private void ApplyDisplaySettingsWithCursorPatch( object sender, IPowerDeskCompatibleDisplaySettings pdDisplaySettings )
		{
			// After applying, the form is recentred in the display's work area and the mouse
			// pointer is placed at the form's middle, so the pointer ends up over the dialog.
			Applier.PromptAndApply( this, pdDisplaySettings );
			CenterFormInDisplay();
			Cursor.Position = new Point( this.Location.X + this.Size.Width / 2, this.Location.Y + this.Size.Height / 2 );
		}

		private void ImageLinkClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void CheckBoxPivotStyle_Click(object sender, System.EventArgs e)
		{
			// CheckBox toggles Checked before raising Click, so ApplyPivotStyle reads the state
			// the user just chose.
			ApplyPivotStyle();
			UpdateAllControls();
		}
	}
}
