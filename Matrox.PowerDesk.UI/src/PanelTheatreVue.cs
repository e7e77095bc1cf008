/*
 * Runs a settings page that configures mirroring onto an adapter's second output. The host assigns
 * a device through InitialDevice, which fetches the shared mTheatreVue object, subscribes to its
 * change event and refreshes the page if it is showing; becoming visible also triggers a refresh.
 * InitAllControls reads which attributes are supported (control visible) and adjustable (control
 * enabled), fills the mode and orientation lists, and ends with UpdateAllControls, which selects
 * the current values. Each user action writes one attribute to mTheatreVue, applies it through
 * Applier.PromptAndApply, then re-reads the state. The mInternalUpdate flag keeps these
 * programmatic refreshes from being handled as user edits.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Control panel page used to configure TheatreVue on the second output of an adapter.
	/// </summary>
	public class PanelTheatreVue : System.Windows.Forms.UserControl, IPageDeviceSpecific, IPowerDeskPage
	{
		//
		// Nested Class
		//
		
		/// <summary>
		/// This nested class is an helper class that allows TheatreVueOrientation object to be localized.
		/// This objects implements the Equals, GetHashCode and the ToString method in order to be easily used as items of
		/// a ComboBox.
		/// </summary>

		internal class LocalizableTheatreVueOrientation
		{
			/// <summary>
			/// Constructor for the LocalizableTheatreVueOrientation class.
			/// </summary>
			/// <param name="orientation">TheatreVue orientation.</param>

			internal LocalizableTheatreVueOrientation( TheatreVueOrientation orientation )
			{
				// The wrapper keeps only this value, so two wrappers built separately for the same
				// orientation compare equal.
				mOrientation = orientation;
			}	// LocalizableTheatreVueOrientation

			/// <summary>
			/// The TheatreVueOrientation object for this LocalizableTheatreVueOrientation.
			/// </summary>

			public TheatreVueOrientation TheatreVueOrientation { get { return mOrientation; } }

			/// <summary>
			/// This method overrides the Object.Equals method. This method compares the current mode with a given mode.
			/// Comparison is made by value. Overriding this method allows the ComboBox to locate items.
			/// </summary>
			/// <param name="src"> the object to compare.</param>
			/// <returns>True if both objects are equal.</returns>

			public override bool Equals(Object src)
			{
				// A null or any other type never matches. This includes a raw orientation value,
				// so callers must wrap a value before comparing it with combo items.
				if( src == null || !(src is LocalizableTheatreVueOrientation) )
					return false;

				// The cast cannot fail because the type test above has already passed.
				LocalizableTheatreVueOrientation convertedSrc = (LocalizableTheatreVueOrientation)src;

				// Orientation is the only state compared. A fresh wrapper built in
				// UpdateAllControls therefore finds the item added in InitAllControls when
				// assigned to SelectedItem.
				if( convertedSrc.TheatreVueOrientation != mOrientation )
					return false;

				return true; 
			}	// Equals

			/// <summary>
			/// This method returns the hashcode of the orientation.
			/// </summary>
			/// <returns>HashCode</returns>

			public override int GetHashCode( )
			{
				// The hash comes from the same single field that Equals compares, so equal
				// wrappers always hash alike.
				return mOrientation.GetHashCode( );
			}	// GetHashCode

			/// <summary>
			/// This method returns the text displayed in the ComboBox of the control panel for this LocalizableTheatreVueOrientation object.
			/// </summary>
			/// <returns>Return the string localized for this TheatreVueOrientation.</returns>

			public override string ToString( )
			{
				// The ComboBox displays each item through this method, so the visible text changes
				// with the loaded string table.
				switch( mOrientation )
				{
					case TheatreVueOrientation.Orientation0:
						return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.0");
					case TheatreVueOrientation.Orientation90:
						return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.90");
					case TheatreVueOrientation.Orientation180:
						return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.180");
					case TheatreVueOrientation.Orientation270:
						return StaticManagers.StringManager.GetString("PanelTheatreVue.DestinationOrientation.270");
					default:
						// Only the four listed orientations have text. Any other value in the
						// supported-orientation list makes displaying the item throw.
						throw new ApplicationException("Invalid orientation");
				}
			}	// ToString

			//
			// Private fields
			//
			
			readonly private TheatreVueOrientation mOrientation;

		}	// LocalizableTheatreVueOrientation


		/// <summary>
		/// Constructor for the PanelTheatreVue class.
		/// </summary>
		
		public PanelTheatreVue()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		//
		// IPowerDeskPage interface implementation.
		//

		/// <summary>
		/// Return the title of this page
		/// </summary>
		
		string IPowerDeskPage.TitleText
		{
			// The page title is also inserted into the message that Validate builds.
			get { return StaticManagers.StringManager.GetString("PanelTitle.TheatreVue"); }
		}

		/// <summary>
		/// Return the big image used on this page when there is no active device.
		/// </summary>

		System.Drawing.Image IPowerDeskPage.DefaultImage
		{
			get
			{
				// The image is read from the executing assembly on first request and then cached
				// in mDefaultImage for the life of the page.
				if( mDefaultImage == null )
					mDefaultImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage( System.Reflection.Assembly.GetExecutingAssembly(), "TheatreVue Settings.png" );
				// Every later call returns the same cached instance without reading the resource
				// again.
				return mDefaultImage;
			}
		}

		/// <summary>
		/// Return the default description text used on this page when there is no description
		/// that replaces the default one. 
		/// </summary>

		string IPowerDeskPage.DefaultDescriptionText
		{
			get { return StaticManagers.StringManager.GetString( "PanelTheatreVue.Description.Default" ); }
		}

		/// <summary>
		/// Called when the page becomes visible in order to lick events.
		/// </summary>

		void IPowerDeskPage.RegisterEventsWhenBecomeVisible( )
		{
			// The flag blocks a second subscription if this runs twice, as InitialDevice and the
			// host may both call it. The null test covers a page whose device has no supported
			// feature object yet.
			if( !mEventsRegistred && mTheatreVue != null )
			{
				// While subscribed, changes made elsewhere to the feature reach TheatreVueChanged,
				// which either rebuilds the controls or closes the page.
				mTheatreVue.TheatreVueChanged += new FeatureChangeHandler( TheatreVueChanged );
				mEventsRegistred = true;
			}
		}	// RegisterEventsWhenBecomeVisible

		/// <summary>
		/// Called when the page becomes invisible in order to unlick events.
		/// </summary>

		void IPowerDeskPage.UnregisterEventsWhenBecomeNotVisible( )
		{
			// Subscribing and unsubscribing are paired through mEventsRegistred, so an unpaired
			// call does nothing.
			if( mEventsRegistred && mTheatreVue != null )
			{
				// A new delegate built from the same target and method compares equal to the one
				// added earlier, so this removes that subscription.
				mTheatreVue.TheatreVueChanged -= new FeatureChangeHandler( TheatreVueChanged );
				mEventsRegistred = false;
			}
		}	// UnregisterEventsWhenBecomeNotVisible

		//
		// IPageDeviceSpecific interface implementation.
		//

		/// <summary>
		/// Reference to the IAdapter for which we are displaying device info.
		/// </summary>

		Object IPageDeviceSpecific.InitialDevice
		{
			// Returns the wrapped adapter, not the object that was originally assigned.
			get	{ return mAdapter; }
			set
			{
				// A value that is not an IAdapter becomes null here, before the compatibility
				// check runs.
				IAdapter newAdap = value as IAdapter;
				if( !PowerDeskCompatibleAdapter.IsCompatible( newAdap ) )
					throw new ArgumentException("The type of the device is not compatible with the type intended", "InitialDevice");

				// The previous adapter is kept only for the identity test below.
				IAdapter oldAdapter = mAdapter;
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter( newAdap );
				// The first attached output is treated as the source desktop. Its Area is what the
				// region dialog shows and what "show all" mirrors.
				mSourceOutput = mAdapter.AttachedOutputs[0];
				
				// Assigning the same adapter again stops here, after the source output has been
				// refreshed, and leaves the event subscription unchanged.
				if( mAdapter.Equals(oldAdapter) ) // The default Equals method of the interface IDevice compares the references of the device.
					return;

				// Unregister previous device feature events

				((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
				
				// The support flag gates every handler, and UpdateAllControls returns immediately
				// while it is false.
				mTheatreVueSupported = TheatreVue.IsSupported( mAdapter );

				// Events are detached from the old feature object before a new one is fetched.
				// Otherwise the page would keep receiving change notifications for the previous
				// adapter.
				if( mTheatreVueSupported )
				{
				// The feature object comes from a per-adapter shared instance, so other pages
				// working on the same adapter see the same state and events.
				mTheatreVue = TheatreVueDualHeadSingleton.GetInstance( mAdapter );

				// Register new device 'TheatreVue' feature events
					((IPowerDeskPage)this).RegisterEventsWhenBecomeVisible();
				}

				// A hidden page is refreshed later by PanelTheatreVue_VisibleChanged, so the
				// controls are filled only once the page is shown.
				if( Visible )
				{
					// Initialize controls with information about the new device.
					InitAllControls();
				}
			}
		}	// InitialDevice

		/// <summary>
		/// Refresh the panel
		/// This method don't do anything since the page refreshes itself when needed
		/// </summary>

		void IPageDeviceSpecific.Refresh( )
		{
		}	// Refresh

		/// <summary>
		/// Validate if the page can be used with the current device.
		/// All panel must be sure that the current device is valid ( exists in the system ).
		/// A tab panel contains several features and may be valid even if all it's features
		/// are not valid ( not supported for example ).
		/// </summary>
		/// <param name="details">Return the reason why the current device is invalid.</param>
		/// <returns>Return true if the page can be used with the current device.</returns>
		
		bool IPageDeviceSpecific.Validate( out string details )
		{
			// The three flags separate the overall result from its two causes, so the detail text
			// can say which one applied.
			bool isDeviceValid = true;
			bool isValid = true;
			bool isFeatureValid = true;

			// A valid page returns an empty string, never null.
			details = "";

			// Is the adapter has been removed or is being removed ?

			if( !mAdapter.Valid )
				isDeviceValid = isValid = false;

			// Is TheatreVue supported on this device ?

			if( (mAdapter.Valid) && ( !TheatreVue.IsSupported( mAdapter ) ) )
			{
				// The support check runs only on a valid adapter, so device-invalid and
				// feature-invalid never occur together. The detail text therefore gets at most one
				// extra line.
				isValid = isFeatureValid = false;
			}

			// The header line is built by formatting the page title into a localized template.
			if( !isValid )
			{
				string issue = StaticManagers.StringManager.GetString("Message.Text.SpecificPageInvalidDetails");
				details = String.Format( issue, ((IPowerDeskPage)this).TitleText);
			}

			if( !isDeviceValid )
			{
				// The cause is appended after a CRLF, so the result reads as header plus one
				// reason line.
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.DeviceInvalid");
			}

			if( !isFeatureValid )
			{
				details = details + "\r\n" + StaticManagers.StringManager.GetString("Message.Text.FeatureInvalid");
			}

			// The result is false exactly when the adapter is gone or the feature is unsupported
			// on it.
			return isValid;
		}	// Validate

		/// <summary>
		/// This method returns a boolean true if the PanelTheatreVue should be displayed.
		/// This happens when the device is compatible with powerdesk, uses a UI style with a second head
		/// and supports TheatreVue.
		/// </summary>
		/// <param name="adapter">Device we want to know if the PanelTheatreVue should be displayed.</param>
		/// <returns>
		/// - If the device is not compatible, this method returns false.<br />
		/// - If the UI style of the device has no second head, this method returns false.<br />
		/// - Otherwise this method returns true if TheatreVue is supported on the device.
		/// </returns>

		static public bool PanelShouldBeDisplayed( IAdapter adapter )
		{
			// The result starts false, so an incompatible adapter or any exception returns false.
			bool isPanelShown = false;
			
			// Any exception from the adapter queries is logged and treated as "do not show".
			try
			{
				if( PowerDeskCompatibleAdapter.IsCompatible( adapter ) )
				{
					IPowerDeskCompatibleAdapter convertedAdapter = PowerDeskCompatibleAdapter.FromAdapter( adapter );

					// Only the Quad and SingleTwoHeads UI styles have a second head to mirror
					// onto. The support query is skipped for every other style.
					if( convertedAdapter.UIStyle == UIStyle.Quad || convertedAdapter.UIStyle == UIStyle.SingleTwoHeads )
						isPanelShown = true;

					if( isPanelShown )
						isPanelShown = TheatreVue.IsSupported( convertedAdapter );
				}
			}
			catch( Exception e )
			{
				// The exception is not rethrown, so the caller only ever sees a boolean.
				Log.WriteException( e );
			}

			return isPanelShown;
		}	// PanelShouldBeDisplayed

		/// <summary>
		/// This method is called when the PanelTheatreVue is loaded.
		/// </summary>

		private void PanelTheatreVue_Load( object sender, System.EventArgs e )
		{
			// The page must already be hosted inside a FormControlPanel when Load fires. Any other
			// host makes this cast throw.
			FormControlPanel controlPanel = (FormControlPanel) this.TopLevelControl;
			// The description manager shows help text for the control under focus or pointer, so
			// every interactive control is registered below.
			mDescManager = controlPanel.ControlDescriptionManager;

			string textHideModes = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.HideModes");
			string textResolution = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Mode");
			string textOrientation = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Orientation");
			string textFiltering = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.Filtering");
			string textShowAll = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.SelectAll");
			string textShowRegion = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.SelectRegion");
			string textDisableTheatreVue = StaticManagers.StringManager.GetString("PanelTheatreVue.Description.DisableTheatreVue");
			string textBack = StaticManagers.StringManager.GetString("ControlPanel.Description.Back");
			string textHotkeys = StaticManagers.StringManager.GetString("ControlPanel.Description.Hotkeys");

			// Each label shares its text with its combo box, so hovering either one shows the same
			// help.
			mDescManager.AddControl( this.LabelResolution, textResolution );
			mDescManager.AddControl( this.CheckBoxHideModes, textHideModes );
			mDescManager.AddControl( this.ComboBoxResolution, textResolution );
			mDescManager.AddControl( this.LabelOrientation, textOrientation );
			mDescManager.AddControl( this.ComboBoxOrientation, textOrientation );
			mDescManager.AddControl( this.CheckBoxFiltering, textFiltering );
			mDescManager.AddControl( this.ImageLinkSelectRegion, textShowRegion );
			mDescManager.AddControl( this.ImageLinkShowAll, textShowAll );
			mDescManager.AddControl( ImageLinkDisableTheatreVue, textDisableTheatreVue );
			mDescManager.AddControl( this.ImageLinkBack, textBack );
			mDescManager.AddControl( this.ImageLinkHotKeys, textHotkeys );
		}	// PanelTheatreVue_Load

		/// <summary>
		/// This method is called when the PanelTheatreVue visibility changes in order to initialize
		/// all the controls if the PanelTheatreVue is shown.
		/// </summary>

		private void PanelTheatreVue_VisibleChanged( object sender, System.EventArgs e )
		{
			// Only becoming visible triggers a rebuild. Hiding the page leaves the controls as
			// they are.
			if( Visible )
			{
				InitAllControls( );
			}
		}	// PanelTheatreVue_VisibleChanged

		/// <summary>
		/// This method initialize all controls to their initial states depending on the current device.
		/// </summary>

		private void InitAllControls( )
		{
			// The flag is raised first because the steps below set Checked, Items and
			// SelectedItem. Those fire the change handlers, which would otherwise write values
			// back to the device.
			mInternalUpdate = true;
			try
			{
				// Is Hotkeys visible
				
				Type[] hotkeysFallName = PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof(IHotkeysManager) );
				// The hotkeys link appears only when a manager plugin exists. This is the same
				// condition ImageLinkHotKeys_Click needs before it can open its editor.
				ImageLinkHotKeys.Visible = hotkeysFallName.Length >0;

				// The four Supported flags decide which controls are visible below.
				mFilteringSupported = mTheatreVue.DestinationAttributes.IsSupported( TheatreVueDestinationAttribute.Filtering );
				mModeSupported = mTheatreVue.DestinationAttributes.IsSupported( TheatreVueDestinationAttribute.Mode );
				mOrientationSupported = mTheatreVue.DestinationAttributes.IsSupported( TheatreVueDestinationAttribute.Orientation );
				mSourceRectangleSupported = mTheatreVue.SourceAttributes.IsSupported( TheatreVueSourceAttribute.SourceRectangle );

				// The four Adjustable flags decide which of the visible controls can be edited.
				mFilteringAdjustable = mTheatreVue.DestinationAttributes.IsAdjustable( TheatreVueDestinationAttribute.Filtering );
				mModeAdjustable = mTheatreVue.DestinationAttributes.IsAdjustable( TheatreVueDestinationAttribute.Mode );
				mOrientationAdjustable = mTheatreVue.DestinationAttributes.IsAdjustable( TheatreVueDestinationAttribute.Orientation );
				mSourceRectangleAdjustable = mTheatreVue.SourceAttributes.IsAdjustable( TheatreVueSourceAttribute.SourceRectangle );

				// The disable link follows source-rectangle support, like the two region links.
				// Whether it is enabled is set later from the active state in UpdateAllControls.
				ImageLinkDisableTheatreVue.Visible = mTheatreVueSupported && mSourceRectangleSupported;
				ImageLinkSelectRegion.Visible = ImageLinkShowAll.Visible = mTheatreVueSupported && mSourceRectangleSupported;
				CheckBoxFiltering.Visible = mTheatreVueSupported && mFilteringSupported;
				LabelOrientation.Visible = ComboBoxOrientation.Visible = mTheatreVueSupported && mOrientationSupported;
				LabelResolution.Visible = ComboBoxResolution.Visible = mTheatreVueSupported && mModeSupported;

				// A control can be shown but disabled when the attribute is reported but fixed.
				ImageLinkShowAll.Enabled = ImageLinkSelectRegion.Enabled = mSourceRectangleAdjustable;
				CheckBoxFiltering.Enabled = mFilteringAdjustable;
				LabelOrientation.Enabled = ComboBoxOrientation.Enabled = mOrientationAdjustable;
				LabelResolution.Enabled = ComboBoxResolution.Enabled = mModeAdjustable;

				// Hide modes check box state should reflect current state
				bool checkBoxEnabled = false;

				// Without a monitor object there is nothing to compare modes against, so the
				// hide-modes option stays disabled.
				if( mTheatreVue.Destination.PowerDeskCompatibleMonitor != null )
				{
					// The option is enabled only when the monitor reports more than one mode and
					// filtering still leaves more than one. For example, a monitor listing 4 modes
					// with 3 matches enables it; a single match does not.
					checkBoxEnabled = mTheatreVue.Destination.PowerDeskCompatibleMonitor.SupportedModes.Length > 1 &&
										TheatreVueFilteredDestinationModes.Count > 1;
				}

				CheckBoxHideModes.Enabled = checkBoxEnabled;

				// The stored preference is applied only when the box is enabled. mInternalUpdate
				// stops this assignment from rerunning CheckBoxHideModes_CheckedChanged, which
				// would save the setting and re-enter this method.
				if( checkBoxEnabled )
					CheckBoxHideModes.Checked = (bool)UserSettings.SettingsEditor.GetSetting("TheatreVUE.HideModes", false);
				
				if( ComboBoxResolution.Visible )
				{
					// Build modes combo box
					ComboBoxResolution.Items.Clear();
					// The list depends on the hide-modes check box state that was just restored,
					// so this step must come after it.
					foreach( Mode mode in TheatreVueDestinationModes )
					{
						// Each mode is wrapped so the combo box can show it and later match a
						// freshly built wrapper by value.
						LocalizableDisplayMode localizedModeItem = new LocalizableDisplayMode( mode );

						ComboBoxResolution.Items.Add( localizedModeItem );
					}
				}

				if( ComboBoxOrientation.Visible )
				{
					// Build orientations combo box
					ComboBoxOrientation.Items.Clear();
					// Only the orientations the destination reports are offered.
					foreach( TheatreVueOrientation orient in mTheatreVue.DestinationAttributes.SupportedOrientations )
					{
						LocalizableTheatreVueOrientation localizedOrient = new LocalizableTheatreVueOrientation( orient );

						ComboBoxOrientation.Items.Add( localizedOrient );
					}
				}

				// Update controls state
				UpdateAllControls();
			}
			catch( DriverStateInvalidException de )
			{
				// A driver-state error is only logged, with no message box, and the controls keep
				// whatever state they had reached.
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				// Other errors are logged first. The message then depends on whether the feature
				// is still supported on the adapter.
				Log.WriteException( ex );
				
				// If the feature has vanished, a warning is shown and the page returns to the
				// previous one. Otherwise an error is shown and the page stays open.
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					// Leaves this page because its controls can no longer be filled for this
					// adapter.
					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
			// UpdateAllControls also clears this flag when it returns. Because it is the last step
			// of the try block, no further control changes run unguarded, and any step added after
			// it would run with the flag already false.
			mInternalUpdate = false;
		}	// InitAllControls

		/// <summary>
		/// This private readonly property contains a collection of all supported modes that should be used based on
		/// "Hide modes" check box state.
		/// If the check box is checked, all non-native modes are filtered out.
		/// </summary>
		
		private ArrayList TheatreVueDestinationModes
		{
			get
			{
				// The list of all supported modes is built only when the hide-modes box is
				// unchecked.
				ArrayList modes = new ArrayList();

				// When checked and enabled, the filtered set from TheatreVueFilteredDestinationModes
				// is returned instead.
				if( CheckBoxHideModes.Checked && CheckBoxHideModes.Enabled )
					return TheatreVueFilteredDestinationModes;

				// The list is a fresh copy each time, so callers may change it without affecting
				// the feature's own array.
				modes.AddRange( mTheatreVue.DestinationAttributes.SupportedModes );

				return modes;
			}
		}

		/// <summary>
		/// This private readonly property contains a collection of all supported modes , filtered out all non-native modes.
		/// </summary>

		private ArrayList TheatreVueFilteredDestinationModes
		{
			get
			{
				// The flag records whether the monitor gave enough data to filter by, which
				// happens when it lists two or more modes.
				bool nativeModeExists = false;
				ArrayList modes = new ArrayList();
				// The copy keeps the destination's own mode order, so the filtered list keeps that
				// order too.
				ArrayList supportedModes = new ArrayList(mTheatreVue.DestinationAttributes.SupportedModes);
				IOutput destination = mTheatreVue.Destination;
				ArrayList monitorModes = new ArrayList();

				if( destination.PowerDeskCompatibleMonitor != null )
				{
					monitorModes.AddRange( destination.PowerDeskCompatibleMonitor.SupportedModes );

					// With zero or one monitor mode, no filtering takes place and the full
					// supported list is returned below.
					if( monitorModes.Count > 1 )
					{
						// Once this is set, the filtered list is returned even if no supported
						// mode matched, so it can be empty.
						nativeModeExists = true;
						foreach( Mode supMode in supportedModes )
						{
							// Modes with a pixel depth are compared as if the depth were 0, so
							// only size and frequency decide the match. For example, a supported
							// mode of 800x600 at depth 32 matches a monitor entry of 800x600 at
							// depth 0 with the same frequency.
							if( supMode.PixelDepth > 0 )
							{
								// All three fields are assigned before the value is used, so the
								// local needs no constructor call.
								Mode tempMode;
								tempMode.Frequency = supMode.Frequency;
								tempMode.PixelDepth = 0;
								tempMode.Size = supMode.Size;

								// Contains uses the Equals of each stored mode, so the comparison
								// covers size, frequency and the zeroed depth.
								if( monitorModes.Contains( tempMode ) )
									modes.Add( supMode );
							}
							else
							{
								// A depth-0 supported mode is looked up unchanged.
								if( monitorModes.Contains( supMode ) )
									modes.Add( supMode );
							}
						}
					}
				}

				if( nativeModeExists )
					return modes;

				// When there is no monitor or too few monitor modes, the full supported list is
				// used unchanged.
				modes.AddRange( mTheatreVue.DestinationAttributes.SupportedModes );

				return modes;
			}
		}

		/// <summary>
		/// This method updates all controls to reflect current state of the device.
		/// </summary>

		private void UpdateAllControls( )
		{
			// An unsupported device leaves every control as InitAllControls set it.
			if( !mTheatreVueSupported )
				return;

			// The guard is raised because setting Checked or SelectedItem below fires the change
			// handlers.
			mInternalUpdate = true;

			try
			{
				// Disabling makes sense only while mirroring is active, so the link is greyed out
				// otherwise.
				ImageLinkDisableTheatreVue.Enabled = mTheatreVueSupported && mTheatreVue.Active;

				if( mFilteringSupported )
				{
					// Any filtering type other than Off shows as checked. The handler writes only
					// Horizontal or Off back.
					CheckBoxFiltering.Checked = !(mTheatreVue.DestinationAttributes.FilteringType == TheatreVueFilteringType.Off ); // UI is "FLICKER"
				}

				if( mModeSupported )
				{
					// The current mode may be missing from the list, for example after hide-modes
					// removed it.
					if( TheatreVueDestinationModes.Contains(mTheatreVue.DestinationAttributes.SelectedMode) )
					{
						// Collection of mode may have been recalculated. Recreate a new object to select into
						// the list.
						LocalizableDisplayMode sel = new LocalizableDisplayMode( mTheatreVue.DestinationAttributes.SelectedMode );
						// The wrapper is new, so this selection works only because the combo finds
						// the matching item by value.
						ComboBoxResolution.SelectedItem = sel;
					}
					else
					{
						// A mode that is not listed falls back to the first entry in the combo
						// box. This fallback assumes the list holds at least one item.
						ComboBoxResolution.SelectedItem = ComboBoxResolution.Items[0];
					}
				}

				if( mOrientationSupported )
				{
					// The new wrapper finds the item added in InitAllControls through the
					// value-based Equals.
					LocalizableTheatreVueOrientation localizedOrient = new LocalizableTheatreVueOrientation( mTheatreVue.DestinationAttributes.SelectedOrientation );
					ComboBoxOrientation.SelectedItem = localizedOrient;
				}
			}
			catch( DriverStateInvalidException de )
			{
				// Driver-state errors are logged without telling the user, as in InitAllControls.
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				Log.WriteException( ex );
				
				// Same split as InitAllControls: warn and close if the feature disappeared,
				// otherwise show an error and stay.
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					// Closing here means a refresh that fails for lack of support takes the user
					// back to the previous page.
					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
			// Not in a finally block, so this line is reached only after the try or a catch has
			// finished.
			mInternalUpdate = false;
		}	// UpdateAllControls

		/// <summary>
		/// This method closes the PanelTheatreVue.
		/// </summary>

		private void ClosePanel( )
		{
			// Relies on the page being hosted in FormControlPanel, as the Load handler also does.
			FormControlPanel fmControlPanel = (FormControlPanel)this.TopLevelControl;

			// The host decides which page comes back; this page only asks to leave.
			fmControlPanel.ShowPreviousSubPanel( );
		}	// ClosePanel

		/// <summary>
		/// This method computes aspect ratio of selected resolution and orientation for the destination screen.
		/// </summary>
		/// <returns></returns>

		private float ComputeAspectRatio( )
		{
			// The two branches below always replace this starting value.
			float aspectRatio = 128.0f / 96.0f;

			// The ratio uses the mode and orientation the feature currently holds, not the combo
			// box selections.
			Mode selMode = mTheatreVue.DestinationAttributes.SelectedMode;
			TheatreVueOrientation selOrient = mTheatreVue.DestinationAttributes.SelectedOrientation;

			// At 0 or 180 degrees the mode keeps its shape: 720x480 gives 1.5.
			if( selOrient == TheatreVueOrientation.Orientation0 ||  selOrient == TheatreVueOrientation.Orientation180 )
			{
				aspectRatio = (float)selMode.Size.Width/(float)selMode.Size.Height;
			}
			else
			{
				// At 90 or 270 degrees the sides swap, so 720x480 gives 480/720, about 0.667. A
				// zero dimension gives an infinite or NaN float here rather than an exception.
				aspectRatio = (float)selMode.Size.Height/(float)selMode.Size.Width;
			}

			// This ratio is passed to the region dialog in ImageLinkSelectRegion_Click.
			return aspectRatio;
		}	// ComputeAspectRatio

		//
		// Event Handlers
		//

		// mTheatreVue.TheatreVueChanged
		private void TheatreVueChanged( Object sender, FeatureChanges changes )
		{
			// Only driver-state errors are caught here. Any other exception goes back to whatever
			// raised the event.
			try
			{
				// We don't want to Init all controls if the source has been changed,
				// because we are using a form with a forced source rectangle.
				if( sender != this )
				{
					// If destination orientation has changed (because of the setting
					// of 16:9 aspect ratio, then close the panel).
					if( (changes & FeatureChanges.DestinationOrientation) == FeatureChanges.DestinationOrientation ||
						(changes & FeatureChanges.DestinationResolution) == FeatureChanges.DestinationResolution )
					{
						// An orientation or resolution change raised elsewhere closes the page
						// instead of rebuilding it. Both flags are tested as bits, so they also
						// match when combined with other changes.
						ClosePanel();
					}
					else
					{
						// Any other change, such as filtering, activation or source, rebuilds
						// every control from the device state.
						InitAllControls();
					}
				}
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
		}	// TheatreVueChanged

		// label select region
		private void ImageLinkSelectRegion_Click(object sender, System.EventArgs e)
		{
			// Same catch layout as the other action handlers: driver-state errors are only logged,
			// and other errors show a warning and close, or show an error.
			try
			{
				// Guards the case where the link is clicked on a device without source-rectangle
				// support.
				if( !mTheatreVueSupported || !mSourceRectangleSupported)
					return;

				// The ratio comes from the destination's current mode and orientation, which lets
				// the dialog keep the chosen region in the destination's shape.
				float ratio = ComputeAspectRatio();

				// The dialog covers the source output's area.
				FormDesktopAreaSelection frm = new FormDesktopAreaSelection( mSourceOutput.Area, ratio, false );
				try
				{

				frm.ShowDialog( (FormControlPanel)TopLevelControl );

				// Read after the modal dialog closes. An empty rectangle, with all fields zero,
				// means nothing was chosen.
				Rectangle sel = frm.SelectedArea;

				if( !sel.IsEmpty )
				{
					// The source rectangle is written before activation, so the feature starts
					// already showing the chosen region.
					mTheatreVue.SourceAttributes.SourceRect = sel;

					if( !mTheatreVue.Active )
						mTheatreVue.Active = true;

					// Active state is saved only when the apply step returns true.
					if( Applier.PromptAndApply( this, mTheatreVue ) )
					{
						SaveEnabledState();

						// The notice appears when the chosen region is the whole source area and
						// the user has not opted out.
						if( !DontBotherMeAgain && sel.Equals( mSourceOutput.Area ) )
						{
							bool dontBotherMeAgain = false;
							// The dialog writes the "don't show again" choice into the ref
							// variable.
							MessageBoxEx.ShowOwned( this, StaticManagers.StringManager.GetString("TheatreVue.Information.RegionSameAsSource"), StaticManagers.StringManager.GetString("Message.Caption.Information"), MessageBoxExButtons.OK, MessageBoxIcon.Information, MessageBoxExDefaultButton.First, 0, ref dontBotherMeAgain );
							// The choice is stored only after the dialog closes.
							DontBotherMeAgain = dontBotherMeAgain;
						}

					}
				}

				}
				finally
				{
					// The dialog is disposed whether or not an exception was thrown above.
					frm.Dispose();
				}

				// The page is refreshed whether or not a region was chosen or applied.
				UpdateAllControls( );
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				Log.WriteException( ex );
				
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
		}	// ImageLinkSelectRegion_Click

		// label show all
		private void ImageLinkShowAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same guard as region selection.
				if( !mTheatreVueSupported || !mSourceRectangleSupported)
					return;

				// The whole source area becomes the source rectangle. An empty area leaves the
				// feature untouched and only refreshes the page.
				if( !mSourceOutput.Area.IsEmpty )
				{
					mTheatreVue.SourceAttributes.SourceRect = mSourceOutput.Area;

					if( !mTheatreVue.Active )
						mTheatreVue.Active = true;

					// Applies the same activation and save steps as region selection, without the
					// region-equals-source notice.
					if( Applier.PromptAndApply( this, mTheatreVue ) )
					{
						SaveEnabledState();
					}
				}

				UpdateAllControls( );
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				// Error handling matches the other action handlers.
				Log.WriteException( ex );
				
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
		}	// ImageLinkShowAll_Click

		// label disable theatreVue
		private void ImageLinkDisableTheatreVue_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Without support mTheatreVue may belong to another adapter or be null, so nothing
				// is touched.
				if( !mTheatreVueSupported )
					return;

				// An inactive feature is not applied again; only the refresh below runs.
				if( mTheatreVue.Active )
				{
					mTheatreVue.Active = false;

					// The saved state is per adapter, so it records false only for this adapter.
					if( Applier.PromptAndApply( this, mTheatreVue ) )
						SaveEnabledState();
				}

				// The refresh disables this link if the deactivation took effect.
				UpdateAllControls( );
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				// Error handling matches the other action handlers.
				Log.WriteException( ex );
				
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
		}	// ImageLinkDisableTheatreVue_Click

		// mFilteringCheckBox
		private void CheckBoxFiltering_CheckedChanged(object sender, System.EventArgs e)
		{
			// Changes made by InitAllControls or UpdateAllControls are ignored here, so only user
			// clicks reach the device.
			if( mInternalUpdate | !mTheatreVueSupported)
				return;

			try
			{
				if( CheckBoxFiltering.Checked )
				{
					// Checking writes Horizontal. UpdateAllControls treats any non-Off type as
					// checked, so other filtering types show as checked but are never written from
					// this page.
					mTheatreVue.DestinationAttributes.FilteringType = TheatreVueFilteringType.Horizontal;
				}
				else
				{
					mTheatreVue.DestinationAttributes.FilteringType = TheatreVueFilteringType.Off;
				}

				// The result of the apply step is not used. The refresh that follows re-reads the
				// feature, so the box shows whatever filtering the feature now holds.
				Applier.PromptAndApply( this, mTheatreVue );
				UpdateAllControls( );
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				// Error handling matches the other action handlers.
				Log.WriteException( ex );
				
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
		}	// CheckBoxFiltering_CheckedChanged

		// HideModes
		private void CheckBoxHideModes_CheckedChanged(object sender, System.EventArgs e)
		{
			// The same guard stops the programmatic Checked assignment in InitAllControls from
			// saving the setting and rebuilding again.
			if( mInternalUpdate | !mTheatreVueSupported)
				return;

			// The preference is global, not per adapter, and is read back by InitAllControls.
			UserSettings.SettingsEditor.SetSetting( "TheatreVUE.HideModes", CheckBoxHideModes.Checked );
			// A full rebuild is needed because the mode list itself changes. InitAllControls
			// handles its own errors, so this handler has no try block.
			InitAllControls();
		}	// CheckBoxHideModes_CheckedChanged

		// mResolutionComboBox
		private void ComboBoxResolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing and refilling Items during InitAllControls raises this event, and the flag
			// skips it.
			if( mInternalUpdate || !mTheatreVueSupported)
				return;

			try
			{
				// Each item is a LocalizableDisplayMode built in InitAllControls, so the cast
				// holds for items added by this page.
				mTheatreVue.DestinationAttributes.SelectedMode = ((LocalizableDisplayMode)ComboBoxResolution.SelectedItem).Mode;

				// After the apply step, the refresh shows the mode the feature actually holds.
				Applier.PromptAndApply( this, mTheatreVue );
				UpdateAllControls( );
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				// Error handling matches the other action handlers.
				Log.WriteException( ex );

				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
		}	// ComboBoxResolution_SelectedIndexChanged

		// mOrientationComboBox
		private void ComboBoxOrientation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same guard as the resolution combo box.
			if( mInternalUpdate || !mTheatreVueSupported)
				return;

			try
			{
				// The selected wrapper is unwrapped back to the orientation value before it is
				// written to the device.
				mTheatreVue.DestinationAttributes.SelectedOrientation = ((LocalizableTheatreVueOrientation)ComboBoxOrientation.SelectedItem).TheatreVueOrientation;

				// A successful orientation change can also raise a feature change.
				// TheatreVueChanged closes the page for that change when its sender is not this
				// page.
				Applier.PromptAndApply( this, mTheatreVue );
				UpdateAllControls( );
			}
			catch( DriverStateInvalidException de )
			{
				Log.WriteException( de );
			}
			catch( Exception ex )
			{
				// Error handling matches the other action handlers.
				Log.WriteException( ex );
				
				if( mAdapter != null && !TheatreVue.IsSupported(mAdapter))
				{
					String issue = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");

					MessageBoxEx.ShowOwnedWithDetails(
						this,
						issue,
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Warning"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning );

					ClosePanel();
				}
				else
				{
					MessageBoxEx.ShowOwnedWithDetails(
						this,
						(string)StaticManagers.StringManager.GetString("Message.Text.Error"),
						ex.Message,
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						MessageBoxExButtons.OK,
						MessageBoxIcon.Error );
				}
			}
		}	// ComboBoxOrientation_SelectedIndexChanged

		//
		// Events Handler
		// Back
		//
		private void ImageLinkBack_Click(object sender, System.EventArgs e)
		{
			// Goes back to the previous page through the host form; no settings are saved.
			ClosePanel();
		}	// ImageLinkBack_Click

		//
		// Events Handler
		// Hotkeys
		//
		private void ImageLinkHotKeys_Click(object sender, System.EventArgs e)
		{
			// Stays null when no plugin from the mirroring assembly is found, and the editor then
			// opens without a caption.
			IHotkeysPlugIn hotkeysPlugin = null;

			// Lists every plugin type that implements IHotkeysPlugIn.
			Type[] hotkeysFallName = PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof(IHotkeysPlugIn) );

			foreach( Type hotkeyType in hotkeysFallName )
			{
				// An assembly FullName starts with the simple name followed by a comma. The
				// trailing comma therefore matches that assembly exactly and not one whose name
				// merely begins the same way.
				if( hotkeyType.Assembly.FullName.StartsWith( "Matrox.PowerDesk.TheatreVUE," ) )
				{
					// Only the first matching type is used.
					hotkeysPlugin = (IHotkeysPlugIn)PluginInstances.GetPlugin(hotkeyType);
					// The loop stops at the first match.
					break;
				}
			}

			// The editor needs both a manager and an assigner plugin. If either is missing, the
			// click does nothing.
			Type[] hotkeysManager = PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof(IHotkeysManager) );

			if( hotkeysManager.Length > 0)
			{
				// When several managers exist, the first found type is used, and likewise for the
				// assigner below.
				IHotkeysManager manager = (IHotkeysManager)PluginInstances.GetPlugin(hotkeysManager[0]);
				// Lists the types that implement IHotkeysAssigner.
				Type[] hotkeyEditor = PluginFinder.GetTypesByInterface( PowerDeskPlugins.Plugins, typeof(IHotkeysAssigner) );
				if( hotkeyEditor.Length > 0 )
				{
					// The first assigner type found is the one used.
					IHotkeysAssigner hotkeysAssigner = (IHotkeysAssigner)PluginInstances.GetPlugin(hotkeyEditor[0]);

					// Declared here so both constructor branches below can assign it.
					FormHotkeys formEditor;
					
					// The plugin caption is passed only when a plugin from the mirroring assembly
					// was found.
					if( hotkeysPlugin != null )
					{
						// Opens the editor with the plugin's caption.
						formEditor = new FormHotkeys(manager, hotkeysAssigner, hotkeysPlugin.Caption);
					}
					else
					{
						// Without a matching plugin, the editor opens without a caption.
						formEditor = new FormHotkeys(manager, hotkeysAssigner);
					}

					// Modal over the host form, so the page stays blocked until the editor closes.
					formEditor.ShowDialog( (FormControlPanel)TopLevelControl );
					// The editor is disposed once its modal dialog returns.
					formEditor.Dispose( );
				}
			}
		}	// ImageLinkHotKeys_Click

		/// <summary>
		/// Stores the current Active value keyed by the feature's adapter, so each adapter keeps
		/// its own saved state.
		/// </summary>
		private void SaveEnabledState()
		{
			// Called by the action handlers only after the apply step reports success.
			UserSettings.SettingsEditor.SetSettingEx( "Feature.TheatreVue.Active", mTheatreVue.Adapter, mTheatreVue.Active );
		}


		/// <summary>
		/// Reads and writes the user's opt-out for the region-equals-source notice through the
		/// settings store.
		/// </summary>
		bool DontBotherMeAgain
		{
			// Reads the stored opt-out.
			get 
			{ 
				// Defaults to false, so the notice shows until the user opts out.
				return (bool)UserSettings.SettingsEditor.GetSetting( "Feature.TheatreVue.WarningRegionEqualsSource", false );
			}
			// Writes the user's choice back to the store.
			set
			{
				// Stored globally, not per adapter.
				UserSettings.SettingsEditor.SetSetting( "Feature.TheatreVue.WarningRegionEqualsSource", value );
			}
		}

		#region Attributes

		#region Private

		/// <summary>
		/// Returns to the previous page.
		/// </summary>
		private SolleNix.ImageLink ImageLinkBack;
		/// <summary>
		/// Shown only when a hotkeys manager plugin exists.
		/// </summary>
		private SolleNix.ImageLink ImageLinkHotKeys;
		/// <summary>
		/// Opens the area-selection dialog.
		/// </summary>
		private SolleNix.ImageLink ImageLinkSelectRegion;
		/// <summary>
		/// Holds the filtering, orientation, resolution and hide-modes controls.
		/// </summary>
		private System.Windows.Forms.GroupBox GroupBoxSettings;
		/// <summary>
		/// Shares its help text with ComboBoxResolution.
		/// </summary>
		private System.Windows.Forms.Label LabelResolution;
		/// <summary>
		/// Items are LocalizableDisplayMode wrappers after InitAllControls replaces the designer
		/// entries.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboBoxResolution;
		/// <summary>
		/// Checked means any filtering type other than Off.
		/// </summary>
		private System.Windows.Forms.CheckBox CheckBoxFiltering;
		/// <summary>
		/// Shares its help text with ComboBoxOrientation.
		/// </summary>
		private System.Windows.Forms.Label LabelOrientation;
		/// <summary>
		/// Items are LocalizableTheatreVueOrientation wrappers after InitAllControls replaces the
		/// designer entries.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboBoxOrientation;
		/// <summary>
		/// Sets the source rectangle to the whole source area.
		/// </summary>
		private SolleNix.ImageLink ImageLinkShowAll;
		/// <summary>
		/// Visible with source-rectangle support; enabled only while mirroring is active.
		/// </summary>
		private SolleNix.ImageLink ImageLinkDisableTheatreVue;
		/// <summary>
		/// Restricts the mode list to modes the monitor reports.
		/// </summary>
		private System.Windows.Forms.CheckBox CheckBoxHideModes;

		/// <summary>
		/// Set only through InitialDevice, always as the compatible wrapper.
		/// </summary>
		private IPowerDeskCompatibleAdapter mAdapter = null;
		/// <summary>
		/// The adapter's first attached output; its area is the source for region selection and
		/// "show all".
		/// </summary>
		private IAttachedOutput mSourceOutput = null;

		/// <summary>
		/// True while TheatreVueChanged is attached to mTheatreVue; it pairs the register and
		/// unregister calls.
		/// </summary>
		private bool mEventsRegistred = false;
		/// <summary>
		/// True while the code itself changes controls, so the change handlers ignore those
		/// changes.
		/// </summary>
		private bool mInternalUpdate = false;

		/// <summary>
		/// Set from the support query in InitialDevice; every handler tests it before touching
		/// mTheatreVue.
		/// </summary>
		private bool mTheatreVueSupported = false;
		/// <summary>
		/// Each Supported flag decides whether the matching control is visible.
		/// </summary>
		private bool mFilteringSupported = false;
		private bool mOrientationSupported = false;
		private bool mModeSupported = false;
		private bool mSourceRectangleSupported = false;
		/// <summary>
		/// Each Adjustable flag decides whether the matching visible control is enabled.
		/// </summary>
		private bool mFilteringAdjustable = false;
		private bool mOrientationAdjustable = false;
		private bool mModeAdjustable = false;
		private bool mSourceRectangleAdjustable = false;

		/// <summary>
		/// Shared per-adapter feature object fetched in InitialDevice; null until a supporting
		/// adapter is assigned.
		/// </summary>
		private ITheatreVueDualHead mTheatreVue = null;

		/// <summary>
		/// Loaded on first use by DefaultImage and reused afterwards.
		/// </summary>
		private Image mDefaultImage = null;

		
		// References
		private ControlDescriptionManager mDescManager = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#endregion

		#region Windows Form Designer Generated Code

	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only on an explicit Dispose, and it also detaches from the
			// feature event. Otherwise the shared feature object would keep holding a reference to
			// this page.
			if( disposing )
			{
				// Disposes the designer container when one exists.
				if(components != null)
					components.Dispose();

                ((IPowerDeskPage)this).UnregisterEventsWhenBecomeNotVisible();
			}
			// The base class is always called, whether or not managed cleanup ran.
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PanelTheatreVue));
			this.ImageLinkBack = new SolleNix.ImageLink();
			this.ImageLinkDisableTheatreVue = new SolleNix.ImageLink();
			this.ImageLinkHotKeys = new SolleNix.ImageLink();
			this.ImageLinkSelectRegion = new SolleNix.ImageLink();
			this.GroupBoxSettings = new System.Windows.Forms.GroupBox();
			this.CheckBoxHideModes = new System.Windows.Forms.CheckBox();
			this.LabelOrientation = new System.Windows.Forms.Label();
			this.ComboBoxOrientation = new System.Windows.Forms.ComboBox();
			this.LabelResolution = new System.Windows.Forms.Label();
			this.ComboBoxResolution = new System.Windows.Forms.ComboBox();
			this.CheckBoxFiltering = new System.Windows.Forms.CheckBox();
			this.ImageLinkShowAll = new SolleNix.ImageLink();
			this.GroupBoxSettings.SuspendLayout();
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
			// ImageLinkDisableTheatreVue
			// 
			this.ImageLinkDisableTheatreVue.AccessibleDescription = ((string)(resources.GetObject("ImageLinkDisableTheatreVue.AccessibleDescription")));
			this.ImageLinkDisableTheatreVue.AccessibleName = ((string)(resources.GetObject("ImageLinkDisableTheatreVue.AccessibleName")));
			this.ImageLinkDisableTheatreVue.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableTheatreVue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkDisableTheatreVue.Anchor")));
			this.ImageLinkDisableTheatreVue.AutoScroll = ((bool)(resources.GetObject("ImageLinkDisableTheatreVue.AutoScroll")));
			this.ImageLinkDisableTheatreVue.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableTheatreVue.AutoScrollMargin")));
			this.ImageLinkDisableTheatreVue.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableTheatreVue.AutoScrollMinSize")));
			this.ImageLinkDisableTheatreVue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkDisableTheatreVue.BackgroundImage")));
			this.ImageLinkDisableTheatreVue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkDisableTheatreVue.Dock")));
			this.ImageLinkDisableTheatreVue.Enabled = ((bool)(resources.GetObject("ImageLinkDisableTheatreVue.Enabled")));
			this.ImageLinkDisableTheatreVue.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkDisableTheatreVue.Font")));
			this.ImageLinkDisableTheatreVue.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableTheatreVue.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDisableTheatreVue.HoveringImage")));
			this.ImageLinkDisableTheatreVue.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkDisableTheatreVue.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkDisableTheatreVue.Image")));
			this.ImageLinkDisableTheatreVue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkDisableTheatreVue.ImeMode")));
			this.ImageLinkDisableTheatreVue.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkDisableTheatreVue.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkDisableTheatreVue.Location")));
			this.ImageLinkDisableTheatreVue.Name = "ImageLinkDisableTheatreVue";
			this.ImageLinkDisableTheatreVue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkDisableTheatreVue.RightToLeft")));
			this.ImageLinkDisableTheatreVue.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkDisableTheatreVue.Size")));
			this.ImageLinkDisableTheatreVue.TabIndex = ((int)(resources.GetObject("ImageLinkDisableTheatreVue.TabIndex")));
			this.ImageLinkDisableTheatreVue.TabStop = true;
			this.ImageLinkDisableTheatreVue.Text = resources.GetString("ImageLinkDisableTheatreVue.Text");
			this.ImageLinkDisableTheatreVue.Visible = ((bool)(resources.GetObject("ImageLinkDisableTheatreVue.Visible")));
			this.ImageLinkDisableTheatreVue.Click += new System.EventHandler(this.ImageLinkDisableTheatreVue_Click);
			// 
			// ImageLinkHotKeys
			// 
			this.ImageLinkHotKeys.AccessibleDescription = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleDescription")));
			this.ImageLinkHotKeys.AccessibleName = ((string)(resources.GetObject("ImageLinkHotKeys.AccessibleName")));
			this.ImageLinkHotKeys.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkHotKeys.Anchor")));
			this.ImageLinkHotKeys.AutoScroll = ((bool)(resources.GetObject("ImageLinkHotKeys.AutoScroll")));
			this.ImageLinkHotKeys.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMargin")));
			this.ImageLinkHotKeys.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.AutoScrollMinSize")));
			this.ImageLinkHotKeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkHotKeys.BackgroundImage")));
			this.ImageLinkHotKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkHotKeys.Dock")));
			this.ImageLinkHotKeys.Enabled = ((bool)(resources.GetObject("ImageLinkHotKeys.Enabled")));
			this.ImageLinkHotKeys.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkHotKeys.Font")));
			this.ImageLinkHotKeys.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkHotKeys.HoveringImage")));
			this.ImageLinkHotKeys.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkHotKeys.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkHotKeys.Image")));
			this.ImageLinkHotKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkHotKeys.ImeMode")));
			this.ImageLinkHotKeys.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkHotKeys.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkHotKeys.Location")));
			this.ImageLinkHotKeys.Name = "ImageLinkHotKeys";
			this.ImageLinkHotKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkHotKeys.RightToLeft")));
			this.ImageLinkHotKeys.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkHotKeys.Size")));
			this.ImageLinkHotKeys.TabIndex = ((int)(resources.GetObject("ImageLinkHotKeys.TabIndex")));
			this.ImageLinkHotKeys.TabStop = true;
			this.ImageLinkHotKeys.Text = resources.GetString("ImageLinkHotKeys.Text");
			this.ImageLinkHotKeys.Visible = ((bool)(resources.GetObject("ImageLinkHotKeys.Visible")));
			this.ImageLinkHotKeys.Click += new System.EventHandler(this.ImageLinkHotKeys_Click);
			// 
			// ImageLinkSelectRegion
			// 
			this.ImageLinkSelectRegion.AccessibleDescription = ((string)(resources.GetObject("ImageLinkSelectRegion.AccessibleDescription")));
			this.ImageLinkSelectRegion.AccessibleName = ((string)(resources.GetObject("ImageLinkSelectRegion.AccessibleName")));
			this.ImageLinkSelectRegion.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkSelectRegion.Anchor")));
			this.ImageLinkSelectRegion.AutoScroll = ((bool)(resources.GetObject("ImageLinkSelectRegion.AutoScroll")));
			this.ImageLinkSelectRegion.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.AutoScrollMargin")));
			this.ImageLinkSelectRegion.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.AutoScrollMinSize")));
			this.ImageLinkSelectRegion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkSelectRegion.BackgroundImage")));
			this.ImageLinkSelectRegion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkSelectRegion.Dock")));
			this.ImageLinkSelectRegion.Enabled = ((bool)(resources.GetObject("ImageLinkSelectRegion.Enabled")));
			this.ImageLinkSelectRegion.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkSelectRegion.Font")));
			this.ImageLinkSelectRegion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkSelectRegion.HoveringImage")));
			this.ImageLinkSelectRegion.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkSelectRegion.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkSelectRegion.Image")));
			this.ImageLinkSelectRegion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkSelectRegion.ImeMode")));
			this.ImageLinkSelectRegion.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkSelectRegion.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkSelectRegion.Location")));
			this.ImageLinkSelectRegion.Name = "ImageLinkSelectRegion";
			this.ImageLinkSelectRegion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkSelectRegion.RightToLeft")));
			this.ImageLinkSelectRegion.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkSelectRegion.Size")));
			this.ImageLinkSelectRegion.TabIndex = ((int)(resources.GetObject("ImageLinkSelectRegion.TabIndex")));
			this.ImageLinkSelectRegion.TabStop = true;
			this.ImageLinkSelectRegion.Text = resources.GetString("ImageLinkSelectRegion.Text");
			this.ImageLinkSelectRegion.Visible = ((bool)(resources.GetObject("ImageLinkSelectRegion.Visible")));
			this.ImageLinkSelectRegion.Click += new System.EventHandler(this.ImageLinkSelectRegion_Click);
			// 
			// GroupBoxSettings
			// 
			this.GroupBoxSettings.AccessibleDescription = ((string)(resources.GetObject("GroupBoxSettings.AccessibleDescription")));
			this.GroupBoxSettings.AccessibleName = ((string)(resources.GetObject("GroupBoxSettings.AccessibleName")));
			this.GroupBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GroupBoxSettings.Anchor")));
			this.GroupBoxSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GroupBoxSettings.BackgroundImage")));
			this.GroupBoxSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.CheckBoxHideModes,
																							this.LabelOrientation,
																							this.ComboBoxOrientation,
																							this.LabelResolution,
																							this.ComboBoxResolution,
																							this.CheckBoxFiltering});
			this.GroupBoxSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GroupBoxSettings.Dock")));
			this.GroupBoxSettings.Enabled = ((bool)(resources.GetObject("GroupBoxSettings.Enabled")));
			this.GroupBoxSettings.Font = ((System.Drawing.Font)(resources.GetObject("GroupBoxSettings.Font")));
			this.GroupBoxSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GroupBoxSettings.ImeMode")));
			this.GroupBoxSettings.Location = ((System.Drawing.Point)(resources.GetObject("GroupBoxSettings.Location")));
			this.GroupBoxSettings.Name = "GroupBoxSettings";
			this.GroupBoxSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GroupBoxSettings.RightToLeft")));
			this.GroupBoxSettings.Size = ((System.Drawing.Size)(resources.GetObject("GroupBoxSettings.Size")));
			this.GroupBoxSettings.TabIndex = ((int)(resources.GetObject("GroupBoxSettings.TabIndex")));
			this.GroupBoxSettings.TabStop = false;
			this.GroupBoxSettings.Text = resources.GetString("GroupBoxSettings.Text");
			this.GroupBoxSettings.Visible = ((bool)(resources.GetObject("GroupBoxSettings.Visible")));
			// 
			// CheckBoxHideModes
			// 
			this.CheckBoxHideModes.AccessibleDescription = ((string)(resources.GetObject("CheckBoxHideModes.AccessibleDescription")));
			this.CheckBoxHideModes.AccessibleName = ((string)(resources.GetObject("CheckBoxHideModes.AccessibleName")));
			this.CheckBoxHideModes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxHideModes.Anchor")));
			this.CheckBoxHideModes.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxHideModes.Appearance")));
			this.CheckBoxHideModes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxHideModes.BackgroundImage")));
			this.CheckBoxHideModes.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHideModes.CheckAlign")));
			this.CheckBoxHideModes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxHideModes.Dock")));
			this.CheckBoxHideModes.Enabled = ((bool)(resources.GetObject("CheckBoxHideModes.Enabled")));
			this.CheckBoxHideModes.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxHideModes.FlatStyle")));
			this.CheckBoxHideModes.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxHideModes.Font")));
			this.CheckBoxHideModes.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxHideModes.Image")));
			this.CheckBoxHideModes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHideModes.ImageAlign")));
			this.CheckBoxHideModes.ImageIndex = ((int)(resources.GetObject("CheckBoxHideModes.ImageIndex")));
			this.CheckBoxHideModes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxHideModes.ImeMode")));
			this.CheckBoxHideModes.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxHideModes.Location")));
			this.CheckBoxHideModes.Name = "CheckBoxHideModes";
			this.CheckBoxHideModes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxHideModes.RightToLeft")));
			this.CheckBoxHideModes.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxHideModes.Size")));
			this.CheckBoxHideModes.TabIndex = ((int)(resources.GetObject("CheckBoxHideModes.TabIndex")));
			this.CheckBoxHideModes.Text = resources.GetString("CheckBoxHideModes.Text");
			this.CheckBoxHideModes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxHideModes.TextAlign")));
			this.CheckBoxHideModes.Visible = ((bool)(resources.GetObject("CheckBoxHideModes.Visible")));
			this.CheckBoxHideModes.CheckedChanged += new System.EventHandler(this.CheckBoxHideModes_CheckedChanged);
			// 
			// LabelOrientation
			// 
			this.LabelOrientation.AccessibleDescription = ((string)(resources.GetObject("LabelOrientation.AccessibleDescription")));
			this.LabelOrientation.AccessibleName = ((string)(resources.GetObject("LabelOrientation.AccessibleName")));
			this.LabelOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelOrientation.Anchor")));
			this.LabelOrientation.AutoSize = ((bool)(resources.GetObject("LabelOrientation.AutoSize")));
			this.LabelOrientation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelOrientation.Dock")));
			this.LabelOrientation.Enabled = ((bool)(resources.GetObject("LabelOrientation.Enabled")));
			this.LabelOrientation.Font = ((System.Drawing.Font)(resources.GetObject("LabelOrientation.Font")));
			this.LabelOrientation.Image = ((System.Drawing.Image)(resources.GetObject("LabelOrientation.Image")));
			this.LabelOrientation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelOrientation.ImageAlign")));
			this.LabelOrientation.ImageIndex = ((int)(resources.GetObject("LabelOrientation.ImageIndex")));
			this.LabelOrientation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelOrientation.ImeMode")));
			this.LabelOrientation.Location = ((System.Drawing.Point)(resources.GetObject("LabelOrientation.Location")));
			this.LabelOrientation.Name = "LabelOrientation";
			this.LabelOrientation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelOrientation.RightToLeft")));
			this.LabelOrientation.Size = ((System.Drawing.Size)(resources.GetObject("LabelOrientation.Size")));
			this.LabelOrientation.TabIndex = ((int)(resources.GetObject("LabelOrientation.TabIndex")));
			this.LabelOrientation.Text = resources.GetString("LabelOrientation.Text");
			this.LabelOrientation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelOrientation.TextAlign")));
			this.LabelOrientation.Visible = ((bool)(resources.GetObject("LabelOrientation.Visible")));
			// 
			// ComboBoxOrientation
			// 
			this.ComboBoxOrientation.AccessibleDescription = ((string)(resources.GetObject("ComboBoxOrientation.AccessibleDescription")));
			this.ComboBoxOrientation.AccessibleName = ((string)(resources.GetObject("ComboBoxOrientation.AccessibleName")));
			this.ComboBoxOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxOrientation.Anchor")));
			this.ComboBoxOrientation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxOrientation.BackgroundImage")));
			this.ComboBoxOrientation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxOrientation.Dock")));
			this.ComboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxOrientation.Enabled = ((bool)(resources.GetObject("ComboBoxOrientation.Enabled")));
			this.ComboBoxOrientation.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxOrientation.Font")));
			this.ComboBoxOrientation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxOrientation.ImeMode")));
			this.ComboBoxOrientation.IntegralHeight = ((bool)(resources.GetObject("ComboBoxOrientation.IntegralHeight")));
			this.ComboBoxOrientation.ItemHeight = ((int)(resources.GetObject("ComboBoxOrientation.ItemHeight")));
			this.ComboBoxOrientation.Items.AddRange(new object[] {
																	 resources.GetString("ComboBoxOrientation.Items.Items"),
																	 resources.GetString("ComboBoxOrientation.Items.Items1"),
																	 resources.GetString("ComboBoxOrientation.Items.Items2")});
			this.ComboBoxOrientation.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxOrientation.Location")));
			this.ComboBoxOrientation.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxOrientation.MaxDropDownItems")));
			this.ComboBoxOrientation.MaxLength = ((int)(resources.GetObject("ComboBoxOrientation.MaxLength")));
			this.ComboBoxOrientation.Name = "ComboBoxOrientation";
			this.ComboBoxOrientation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxOrientation.RightToLeft")));
			this.ComboBoxOrientation.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxOrientation.Size")));
			this.ComboBoxOrientation.TabIndex = ((int)(resources.GetObject("ComboBoxOrientation.TabIndex")));
			this.ComboBoxOrientation.Text = resources.GetString("ComboBoxOrientation.Text");
			this.ComboBoxOrientation.Visible = ((bool)(resources.GetObject("ComboBoxOrientation.Visible")));
			this.ComboBoxOrientation.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOrientation_SelectedIndexChanged);
			// 
			// LabelResolution
			// 
			this.LabelResolution.AccessibleDescription = ((string)(resources.GetObject("LabelResolution.AccessibleDescription")));
			this.LabelResolution.AccessibleName = ((string)(resources.GetObject("LabelResolution.AccessibleName")));
			this.LabelResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelResolution.Anchor")));
			this.LabelResolution.AutoSize = ((bool)(resources.GetObject("LabelResolution.AutoSize")));
			this.LabelResolution.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelResolution.Dock")));
			this.LabelResolution.Enabled = ((bool)(resources.GetObject("LabelResolution.Enabled")));
			this.LabelResolution.Font = ((System.Drawing.Font)(resources.GetObject("LabelResolution.Font")));
			this.LabelResolution.Image = ((System.Drawing.Image)(resources.GetObject("LabelResolution.Image")));
			this.LabelResolution.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelResolution.ImageAlign")));
			this.LabelResolution.ImageIndex = ((int)(resources.GetObject("LabelResolution.ImageIndex")));
			this.LabelResolution.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelResolution.ImeMode")));
			this.LabelResolution.Location = ((System.Drawing.Point)(resources.GetObject("LabelResolution.Location")));
			this.LabelResolution.Name = "LabelResolution";
			this.LabelResolution.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelResolution.RightToLeft")));
			this.LabelResolution.Size = ((System.Drawing.Size)(resources.GetObject("LabelResolution.Size")));
			this.LabelResolution.TabIndex = ((int)(resources.GetObject("LabelResolution.TabIndex")));
			this.LabelResolution.Text = resources.GetString("LabelResolution.Text");
			this.LabelResolution.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelResolution.TextAlign")));
			this.LabelResolution.Visible = ((bool)(resources.GetObject("LabelResolution.Visible")));
			// 
			// ComboBoxResolution
			// 
			this.ComboBoxResolution.AccessibleDescription = ((string)(resources.GetObject("ComboBoxResolution.AccessibleDescription")));
			this.ComboBoxResolution.AccessibleName = ((string)(resources.GetObject("ComboBoxResolution.AccessibleName")));
			this.ComboBoxResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ComboBoxResolution.Anchor")));
			this.ComboBoxResolution.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ComboBoxResolution.BackgroundImage")));
			this.ComboBoxResolution.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ComboBoxResolution.Dock")));
			this.ComboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxResolution.Enabled = ((bool)(resources.GetObject("ComboBoxResolution.Enabled")));
			this.ComboBoxResolution.Font = ((System.Drawing.Font)(resources.GetObject("ComboBoxResolution.Font")));
			this.ComboBoxResolution.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ComboBoxResolution.ImeMode")));
			this.ComboBoxResolution.IntegralHeight = ((bool)(resources.GetObject("ComboBoxResolution.IntegralHeight")));
			this.ComboBoxResolution.ItemHeight = ((int)(resources.GetObject("ComboBoxResolution.ItemHeight")));
			this.ComboBoxResolution.Items.AddRange(new object[] {
																	resources.GetString("ComboBoxResolution.Items.Items"),
																	resources.GetString("ComboBoxResolution.Items.Items1"),
																	resources.GetString("ComboBoxResolution.Items.Items2")});
			this.ComboBoxResolution.Location = ((System.Drawing.Point)(resources.GetObject("ComboBoxResolution.Location")));
			this.ComboBoxResolution.MaxDropDownItems = ((int)(resources.GetObject("ComboBoxResolution.MaxDropDownItems")));
			this.ComboBoxResolution.MaxLength = ((int)(resources.GetObject("ComboBoxResolution.MaxLength")));
			this.ComboBoxResolution.Name = "ComboBoxResolution";
			this.ComboBoxResolution.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ComboBoxResolution.RightToLeft")));
			this.ComboBoxResolution.Size = ((System.Drawing.Size)(resources.GetObject("ComboBoxResolution.Size")));
			this.ComboBoxResolution.TabIndex = ((int)(resources.GetObject("ComboBoxResolution.TabIndex")));
			this.ComboBoxResolution.Text = resources.GetString("ComboBoxResolution.Text");
			this.ComboBoxResolution.Visible = ((bool)(resources.GetObject("ComboBoxResolution.Visible")));
			this.ComboBoxResolution.SelectedIndexChanged += new System.EventHandler(this.ComboBoxResolution_SelectedIndexChanged);
			// 
			// CheckBoxFiltering
			// 
			this.CheckBoxFiltering.AccessibleDescription = ((string)(resources.GetObject("CheckBoxFiltering.AccessibleDescription")));
			this.CheckBoxFiltering.AccessibleName = ((string)(resources.GetObject("CheckBoxFiltering.AccessibleName")));
			this.CheckBoxFiltering.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckBoxFiltering.Anchor")));
			this.CheckBoxFiltering.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("CheckBoxFiltering.Appearance")));
			this.CheckBoxFiltering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckBoxFiltering.BackgroundImage")));
			this.CheckBoxFiltering.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.CheckAlign")));
			this.CheckBoxFiltering.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckBoxFiltering.Dock")));
			this.CheckBoxFiltering.Enabled = ((bool)(resources.GetObject("CheckBoxFiltering.Enabled")));
			this.CheckBoxFiltering.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CheckBoxFiltering.FlatStyle")));
			this.CheckBoxFiltering.Font = ((System.Drawing.Font)(resources.GetObject("CheckBoxFiltering.Font")));
			this.CheckBoxFiltering.Image = ((System.Drawing.Image)(resources.GetObject("CheckBoxFiltering.Image")));
			this.CheckBoxFiltering.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.ImageAlign")));
			this.CheckBoxFiltering.ImageIndex = ((int)(resources.GetObject("CheckBoxFiltering.ImageIndex")));
			this.CheckBoxFiltering.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckBoxFiltering.ImeMode")));
			this.CheckBoxFiltering.Location = ((System.Drawing.Point)(resources.GetObject("CheckBoxFiltering.Location")));
			this.CheckBoxFiltering.Name = "CheckBoxFiltering";
			this.CheckBoxFiltering.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckBoxFiltering.RightToLeft")));
			this.CheckBoxFiltering.Size = ((System.Drawing.Size)(resources.GetObject("CheckBoxFiltering.Size")));
			this.CheckBoxFiltering.TabIndex = ((int)(resources.GetObject("CheckBoxFiltering.TabIndex")));
			this.CheckBoxFiltering.Text = resources.GetString("CheckBoxFiltering.Text");
			this.CheckBoxFiltering.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CheckBoxFiltering.TextAlign")));
			this.CheckBoxFiltering.Visible = ((bool)(resources.GetObject("CheckBoxFiltering.Visible")));
			this.CheckBoxFiltering.CheckedChanged += new System.EventHandler(this.CheckBoxFiltering_CheckedChanged);
			// 
			// ImageLinkShowAll
			// 
			this.ImageLinkShowAll.AccessibleDescription = ((string)(resources.GetObject("ImageLinkShowAll.AccessibleDescription")));
			this.ImageLinkShowAll.AccessibleName = ((string)(resources.GetObject("ImageLinkShowAll.AccessibleName")));
			this.ImageLinkShowAll.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImageLinkShowAll.Anchor")));
			this.ImageLinkShowAll.AutoScroll = ((bool)(resources.GetObject("ImageLinkShowAll.AutoScroll")));
			this.ImageLinkShowAll.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowAll.AutoScrollMargin")));
			this.ImageLinkShowAll.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowAll.AutoScrollMinSize")));
			this.ImageLinkShowAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImageLinkShowAll.BackgroundImage")));
			this.ImageLinkShowAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImageLinkShowAll.Dock")));
			this.ImageLinkShowAll.Enabled = ((bool)(resources.GetObject("ImageLinkShowAll.Enabled")));
			this.ImageLinkShowAll.Font = ((System.Drawing.Font)(resources.GetObject("ImageLinkShowAll.Font")));
			this.ImageLinkShowAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.HoveringImage = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkShowAll.HoveringImage")));
			this.ImageLinkShowAll.HoverLinkColor = System.Drawing.SystemColors.HotTrack;
			this.ImageLinkShowAll.Image = ((System.Drawing.Bitmap)(resources.GetObject("ImageLinkShowAll.Image")));
			this.ImageLinkShowAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImageLinkShowAll.ImeMode")));
			this.ImageLinkShowAll.LinkColor = System.Drawing.SystemColors.ControlText;
			this.ImageLinkShowAll.Location = ((System.Drawing.Point)(resources.GetObject("ImageLinkShowAll.Location")));
			this.ImageLinkShowAll.Name = "ImageLinkShowAll";
			this.ImageLinkShowAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImageLinkShowAll.RightToLeft")));
			this.ImageLinkShowAll.Size = ((System.Drawing.Size)(resources.GetObject("ImageLinkShowAll.Size")));
			this.ImageLinkShowAll.TabIndex = ((int)(resources.GetObject("ImageLinkShowAll.TabIndex")));
			this.ImageLinkShowAll.TabStop = true;
			this.ImageLinkShowAll.Text = resources.GetString("ImageLinkShowAll.Text");
			this.ImageLinkShowAll.Visible = ((bool)(resources.GetObject("ImageLinkShowAll.Visible")));
			this.ImageLinkShowAll.Click += new System.EventHandler(this.ImageLinkShowAll_Click);
			// 
			// PanelTheatreVue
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
																			this.ImageLinkShowAll,
																			this.ImageLinkBack,
																			this.ImageLinkDisableTheatreVue,
																			this.ImageLinkHotKeys,
																			this.ImageLinkSelectRegion,
																			this.GroupBoxSettings});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PanelTheatreVue";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.VisibleChanged += new System.EventHandler(this.PanelTheatreVue_VisibleChanged);
			this.Load += new System.EventHandler(this.PanelTheatreVue_Load);
			this.GroupBoxSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
