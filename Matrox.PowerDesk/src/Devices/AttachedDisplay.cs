using System;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using Matrox.PowerDesk.Win32Wrapper;


namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// AttachedDisplay provides services for accessing information about all the attached displays
	/// in the computer without having to manage the display's lifetime.  This class retrieves a snapshot
	/// of what attached displays were available when it was called.  No lifetimes are guaranteed and 
	/// actions performed on these instances may or may not succeed.  For example, depending on
	/// the actions performed, a display may be detached during the execution of an action leaving
	/// any further operation in an unknown state.  This class also provides detaching/reenabling 
	/// functionality which the Display does not allow.
	/// </summary>
	public sealed class AttachedDisplay
	{	
		/// <summary>
		/// Only static members are used, so no instance is ever created.
		/// </summary>
		private AttachedDisplay()
		{}

		#region "Public interface"

		/// <summary>
		/// Returns all attached displays contained in a snapshot taken when this property is called.
		/// A display is considered attached when it's associated with the desktop.
		/// </summary>
		public static IAttachedDisplay[] All
		{
			// Each read enumerates the displays again. Every lookup below reads All anew, so two
			// reads can see different sets if a display is attached or detached in between.
			get
			{
				ArrayList attachedDisplays = new ArrayList();

				foreach (IDisplay display in Display.All)
				{
					if (display.AttachedToDesktop == true)
					{
						// FromDisplay returns the display itself when it already implements
						// IAttachedDisplay, and otherwise wraps it.
						attachedDisplays.Add(FromDisplay(display));
					}
				}

				// Produces a typed array, which is empty rather than null when no display is
				// attached.
				return (IAttachedDisplay [])attachedDisplays.ToArray(typeof(IAttachedDisplay));
			}
		}

		/// <summary>
		/// Returns the attached display by the given a point.
		/// Throws an ArgumentException when no attached display contains the point.
		/// </summary>
		/// <param name="point">Point on the desktop to query a display from.</param>
		/// <returns></returns>
		public static IAttachedDisplay FromPoint(Point point)
		{
			// An exact containment test, so a point in a gap between displays or off the desktop
			// throws here.
			IAttachedDisplay ret = FromPointInternal(point);

			if (ret != null)
			{
				return ret; 
			}

			throw new ArgumentException("Coordinate not inside an attached display: " + point); 
		}
		
		/// <summary>
		/// Returns the closest display from a given point as it belongs to the desktop. 
		/// </summary>
		/// <param name="point">Point on the desktop to query a display from.</param>
		/// <returns></returns>
		public static IAttachedDisplay FromPointNearest(Point point)
		{
			IAttachedDisplay ret = FromPointInternal(point);

			if (ret != null)
			{
				return ret;
			}

			// Try to return the closest one by trying to match rectangles areas.
			IAttachedDisplay closest = null;

			// If no display is attached the loop never runs and null is returned. On a tie the
			// strict comparison keeps the display enumerated first.
			int closestDistance = int.MaxValue;
			foreach (IAttachedDisplay display in AttachedDisplay.All)
			{
				int distance = DistanceAlgos.RectToPointDistance(display.Area, point);
				if (distance < closestDistance)
				{
					closestDistance = distance;
					closest = display;
				}
			}
			return closest;
		}

		/// <summary>
		/// Returns the attached display that contains the given point.  Null otherwise.
		/// </summary>
		/// <param name="point">Point on the desktop to query a display from.</param>
		/// <returns></returns>
		private static IAttachedDisplay FromPointInternal(Point point)
		{
			foreach (IAttachedDisplay display in AttachedDisplay.All)
			{
				// Rectangle.Contains treats the right and bottom edges as outside. For an area of
				// (0,0) 1920x1080, the point (1920,0) is not contained; it falls to the next
				// display or to the nearest search.
				if(display.Area.Contains(point))
				{
					return display; 
				}
			}

			return null; 
		}

		/// <summary>
		/// Returns the attached display from a given rectangle.
		/// Throws an ArgumentException when no attached display entirely contains the rectangle.
		/// </summary>
		/// <param name="rect">Rectangle on the desktop to query a display from.</param>
		/// <returns></returns>
		public static IAttachedDisplay FromRect(Rectangle rect)
		{
			IAttachedDisplay ret = FromRectInternal(rect);

			if (ret != null)
			{
				return ret;
			}

			throw new ArgumentException("Rectangle not entirely contained in an attached display: " + rect); 
		}

		/// <summary>
		/// Returns the attached display that contains the entire given rectangle.  Null otherwise.
		/// </summary>
		/// <param name="rect">Rectangle on the desktop to query a display from.</param>
		/// <returns></returns>
		private static IAttachedDisplay FromRectInternal(Rectangle rect)
		{
			foreach (IAttachedDisplay display in AttachedDisplay.All)
			{
				// The whole rectangle must lie inside one display; a rectangle spanning two
				// displays returns null here.
				if(display.Area.Contains(rect))
				{
					return display; 
				}
			}

			return null; 
		}

		/// <summary>
		/// Returns the attached display that intersects the most with a given rectangle.
		/// </summary>
		/// <param name="rect">Rectangle on the desktop to query a display from.</param>
		/// <returns></returns>
		public static IAttachedDisplay FromRectNearest(Rectangle rect)
		{
			// trying to find the one that mapps the activewindow the best
			IAttachedDisplay largestIntersectionDisplay = FromRectInternal (rect);

			// An exact containment wins before any approximation is tried.
			if (largestIntersectionDisplay != null)
			{
				return largestIntersectionDisplay;
			}

			// There is no display directly containing the rect, we need to an approximation

			// first pass, find the one with the biggest intersection area
			Rectangle largestIntersectionArea = Rectangle.Empty;

			foreach (IAttachedDisplay display in AttachedDisplay.All)
			{

				// With no overlap, Intersect yields Rectangle.Empty, whose area is 0, so it never
				// beats the current best.
				Rectangle intersectionArea = Rectangle.Intersect(display.Area, rect);

				// Ranked by overlap area, for example 100x50 = 5000 pixels. The strict comparison
				// keeps the earlier display on a tie.
				if (intersectionArea.Width * intersectionArea.Height > largestIntersectionArea.Width * largestIntersectionArea.Height)
				{
					largestIntersectionArea =  intersectionArea;
					largestIntersectionDisplay = display;
				}
			}

			// Still Empty here only if the rectangle overlaps no attached display at all.
			if (largestIntersectionArea != Rectangle.Empty)
			{
				return largestIntersectionDisplay;
			}

			// second pass, find the one that is closest 
			{
				// Returns null when no display is attached.
				int shortestDistance = int.MaxValue;
				IAttachedDisplay returnedDisplay = null;
				foreach (IAttachedDisplay display in All)
				{
					int distance = DistanceAlgos.RectToRectDistance(display.Area, rect);
					if (distance < shortestDistance)
					{
						shortestDistance = distance;
						returnedDisplay = display;
					}
				}
				return returnedDisplay;
			}
		}
		
		/// <summary>
		/// Returns the primary attached display.
		/// </summary>
		public static IAttachedDisplay PrimaryDisplay
		{
			get
			{
				foreach (IAttachedDisplay display in All)
				{
					if(display.Primary == true)
					{
						return display; 
					}
				}

				// Reached when no enumerated display carries the primary flag.
				throw new ApplicationException("No primary display found.");
			}
		}
		#endregion

		#region "Internal interface"
		/// <summary>
		/// Public constructor allowing to create an IAttachedDisplay object from an IDisplay object.
		/// </summary>
		/// <param name="display">The display to extract the IAttachedDisplay interface from</param>
		/// <returns></returns>
		public static IAttachedDisplay FromDisplay(IDisplay display)
		{
			/// In the case that display already implements IAttachedDisplay, use this instance, it's faster
			IAttachedDisplay attachedDisplay = display as IAttachedDisplay;
			// Wrap only when needed, so a display that already implements the interface keeps its
			// identity.
			if(attachedDisplay == null)
			{
				attachedDisplay = new IAttachedDisplayImpl(display);
			}
			return attachedDisplay;
		}

		/// <summary>
		/// Accepts only the exact private wrapper type; any other type, subclasses included, is
		/// rejected.
		/// </summary>
		public static IAttachedDisplay FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data"); 
			}

			// Because we just serialized an object, deserialization should 
			// return the same kind of object.
			if(data.GetType().Equals(typeof(IAttachedDisplayImpl)))
			{
				return (IAttachedDisplay)data;
			}

			throw new ApplicationException("Unknown serialized type");
		}

		/// <summary>
		/// IAttachedDisplay instances might be invalid elements and cause to throw exceptions.
		/// Use this method to verify validity.
		/// </summary>
		/// <param name="display">Display interface</param>
		/// <returns></returns>
		internal static bool IsValid(IAttachedDisplay display)
		{
			// Short-circuit: AttachedToDesktop is read only after Display.IsValid succeeds.
			return (Display.IsValid(display) && display.AttachedToDesktop == true);
		}

		/// <summary>
		/// Validate will throw with the invalid element in the error message.
		/// </summary>
		/// <param name="display"></param>
		internal static void Validate(IAttachedDisplay display)
		{
			if (!IsValid(display))
			{
				throw new ApplicationException("Invalid display: " + display); 
			}
		}

		/// <summary>
		/// The main implementation class the IAttachedDisplay interface is a wrapper around.
		/// </summary>
		[Serializable]
		private class IAttachedDisplayImpl: IAttachedDisplay
		{
			#region "Constructor"
			/// <summary>
			/// mDisplay must be assigned before Validate, because Validate reads through it. A
			/// display that is not attached throws here, so every wrapper starts out attached.
			/// </summary>
			public IAttachedDisplayImpl(IDisplay display)
			{
				if (display == null)
				{
					throw new ArgumentNullException("display"); 
				}

				this.mDisplay = display;
				AttachedDisplay.Validate(this);
			}
			#endregion

			#region "ToString / Equals / GetHashCode"
			public override string ToString()
			{
				return mDisplay.ToString() + " (Attached)";
			}

			/// <summary>
			/// Equality and hashing are both decided by the wrapped display, with src passed
			/// through unchanged, so the two stay consistent.
			/// </summary>
			public override bool Equals(object src)
			{
				return mDisplay.Equals(src);
			}

			public override int GetHashCode()
			{
				return mDisplay.GetHashCode();
			}
			#endregion

			#region "IDisplay implementation"
			/// <summary>
			/// Rechecked on every read, since the display can be detached at any time after the
			/// snapshot.
			/// </summary>
			bool IDevice.Valid
			{
				get
				{
					return AttachedDisplay.IsValid(this); 
				}
			}
						
			string IDisplay.Name
			{
				get
				{
					return mDisplay.Name; 
				}
			}

			string IDisplay.DeviceKey
			{
				get
				{
					return mDisplay.DeviceKey; 
				}
			}

			IAdapter IDisplay.Adapter
			{
				get
				{
					return mDisplay.Adapter; 
				}
			}

			///
			/// Not sure archi-wise if this is really part of this interface.
			/// It's more a hidden identification info in the registry.
			///
			Int32 IDisplay.AdapterDisplayIndex
			{
				get
				{
					return mDisplay.AdapterDisplayIndex; 
				}
			}

			///
			/// Not sure archi-wise if this is really part of this interface.
			/// It's more a hidden identification info in the registry.
			///
			Int32 IDisplay.DesktopIndex
			{
				get
				{
					return mDisplay.DesktopIndex; 
				}
			}

			bool IDisplay.AttachedToDesktop
			{
				get
				{
					return mDisplay.AttachedToDesktop;
				}
			}

			bool IDisplay.AttachToDesktop()
			{
				return mDisplay.AttachToDesktop();
			}

			bool IDisplay.AttachToDesktop( bool test )
			{
				return mDisplay.AttachToDesktop( test );
			}

			bool IDisplay.AttachToDesktop( ModeChange mode )
			{
				return mDisplay.AttachToDesktop( mode );
			}
		
			bool IDisplay.AttachToDesktop( ModeChange mode, bool test )
			{
				return mDisplay.AttachToDesktop( mode, test );
			}

			bool IDisplay.AttachToDesktop( ModeChange mode, Point point )
			{
				return mDisplay.AttachToDesktop( mode, point );
			}
		
			bool IDisplay.AttachToDesktop( ModeChange mode, Point point, bool test )
			{
				return mDisplay.AttachToDesktop( mode, point, test );
			}

			Mode[] IDisplay.AvailableModes 
			{ 
				get 
				{
					return mDisplay.AvailableModes; 
				}
			}

			Mode[] IDisplay.AvailableRawModes 
			{ 
				get 
				{
					return mDisplay.AvailableRawModes; 
				}
			}
			#endregion

			#region "IAttachedDisplay implementation"
			IAttachedAdapter IAttachedDisplay.AttachedAdapter
			{
				get
				{ 
					AttachedDisplay.Validate(this);
					return AttachedAdapter.FromAdapter(mDisplay.Adapter);
				}
			}

			IAttachedMonitor IAttachedDisplay.AttachedMonitor
			{
				get
				{ 
					AttachedDisplay.Validate(this);
					return AttachedMonitor.FromDisplay(this); 
				}
			}

			bool IAttachedDisplay.Primary
			{
				get
				{
					AttachedDisplay.Validate(this);
					// Reads the flags from a fresh device enumeration, not from the snapshot.
					return (InternalWin32Data.StateFlags & Win32Display.DISPLAY_DEVICE_PRIMARY_DEVICE) == Win32Display.DISPLAY_DEVICE_PRIMARY_DEVICE;
				}

				set
				{
					// Only true is accepted; the primary moves by promoting another display, never
					// by demoting this one.
					AttachedDisplay.Validate(this);

					// Because the input value must only be set to true, 
					// raise an exception if it's not the case.
					if(value == false)
					{
						throw new ApplicationException("Setting Primary to false is not allowed.  Set the new Primary display to true on the intended display instead.");
					}

					Win32Display.DEVMODE devMode = InternalWin32DevMode;

					// Reuses the current mode so that only the primary flag changes.
					if(Win32Display.ChangeDisplaySettingsEx(mDisplay.Name, 
						ref devMode, 
						(IntPtr)0, 
						Win32Display.CDS_SET_PRIMARY, 
						0) != Win32Display.DISP_CHANGE_SUCCESSFUL)
					{
						throw new ApplicationException("Unable to set display as primary");
					}
				}
			}

			Rectangle IAttachedDisplay.Area
			{
				get
				{
					AttachedDisplay.Validate(this);
					Win32Display.DEVMODE devMode = InternalWin32DevMode;
					// The position and pixel size of the current settings form the desktop
					// rectangle. For example, position (1920,0) with 1280x1024 gives LTRB
					// 1920,0,3200,1024.
					return Rectangle.FromLTRB(devMode.u.dmPosition.x, devMode.u.dmPosition.y, devMode.u.dmPosition.x + devMode.dmPelsWidth, devMode.u.dmPosition.y + devMode.dmPelsHeight);
				}
			}

			Rectangle IAttachedDisplay.WorkArea 
			{
				get
				{ 
					AttachedDisplay.Validate(this);
					Win32.RECT aRect = new Win32.RECT();
					Rectangle r = this.ThisIAttachedDisplay.Area;
					aRect.left = r.Left;
					aRect.top = r.Top;
					aRect.right = r.Right;
					aRect.bottom = r.Bottom;
					Win32Monitor.MONITORINFO info = new Win32Monitor.MONITORINFO();
					// GetMonitorInfo requires cbSize to be set before the call.
					info.cbSize = Marshal.SizeOf(info);
					// Flag 0 asks for no default monitor, so a rectangle that touches no monitor
					// yields a zero handle and the exception below.
					IntPtr handle = Win32Monitor.MonitorFromRect(ref aRect, 0);
					if (handle == IntPtr.Zero || Win32Monitor.GetMonitorInfo(handle, ref info) == false)
					{
						throw new ApplicationException("Unable to retrieve work area");
					}
					return Rectangle.FromLTRB(info.rcWork.left, info.rcWork.top, info.rcWork.right, info.rcWork.bottom);
				}
			}

			Mode IAttachedDisplay.Mode
			{
				get
				{ 
					AttachedDisplay.Validate(this);
					Mode mode = new Mode();
					Win32Display.DEVMODE devMode = InternalWin32DevMode;
					// The size comes from Area, which itself is built from the current settings.
					mode.Size = this.ThisIAttachedDisplay.Area.Size;
					mode.PixelDepth = devMode.dmBitsPerPel;
					mode.Frequency = devMode.dmDisplayFrequency;
					return mode;
				}
			}

			bool IAttachedDisplay.TestMode(ModeChange mode)
			{
				// Validate the arguments
				if(mode == null)
				{
					throw new ArgumentNullException("mode");
				}

				// Validate state
				AttachedDisplay.Validate(this);

				// Init the mode change structure
				Win32Display.DEVMODE devMode = new Win32Display.DEVMODE();
				// dmSize must be set for the API. dmFields lists only the members filled in below,
				// so fields left unspecified are left to the driver.
				devMode.dmSize = (short)Marshal.SizeOf(devMode);
				devMode.dmFields = 0;

				if(mode.SizeSpecified == true)
				{
					Size mySize = mode.Size;
					devMode.dmPelsHeight = mySize.Height;
					devMode.dmPelsWidth = mode.Size.Width;
					devMode.dmFields |= Win32Display.DM_PELSWIDTH | Win32Display.DM_PELSHEIGHT;
				}

				if(mode.PixelDepthSpecified == true)
				{
					devMode.dmBitsPerPel = mode.PixelDepth;
					devMode.dmFields |= Win32Display.DM_BITSPERPEL;
				}

				if(mode.FrequencySpecified == true)
				{
					devMode.dmDisplayFrequency = mode.Frequency;
					devMode.dmFields |= Win32Display.DM_DISPLAYFREQUENCY;
				}

				// Kick the driver
				return (Win32Display.ChangeDisplaySettingsEx(
					mDisplay.Name, 
					ref devMode, 
					(IntPtr)0, 
					Win32Display.CDS_TEST, 
					0) == Win32Display.DISP_CHANGE_SUCCESSFUL);
			}

			bool IAttachedDisplay.ChangeMode(ModeChange mode)
			{
				// We noticed that the ChangeDisplaySettingsEx was sempre detached completly on Windows XP
				// so in the case this is Windows XP we need to change settings in the registry.
				Version osVersion = new Version(5, 1); // 0x00000501 = Windows XP 
				// A Version comparison, so 5.1 and every later version take the registry path;
				// only older versions take the other branch.
				if(System.Environment.OSVersion.Version >= osVersion)
				{
					WindowsXPChangeMode(mode);
				}
				else
				{
					Windows2000ChangeMode(mode);
				}
				return true;

			}

			private void WindowsXPChangeMode(ModeChange mode)
			{
				// Settings are reset only when the registry was actually changed.
				if(DisplayHelper.ChangeModeInRegistry(this, mode, ThisIAttachedDisplay.Area.Location))
				{
					Win32Display.ResetAllDisplaySettings();
				}

				// Update the DisplayPosition field after the changes (bug XPPD-243)
				// After NT4, the display positions are taken from this registry key
				// instead of using the registry under which the device key is located.
				DisplayHelper.UpdateDisplayPositionInRegistry();
			}

			private void Windows2000ChangeMode(ModeChange mode)
			{
				// mode.Size builds the new rectangle below, so a size is required.
				if(!mode.SizeSpecified)
				{
					throw new ArgumentException("Trying to change display mode without specifying a mode", "mode");
				}

				// To support multimonitor alignement, the needed information is a collection of
				// Rectangle where the change occured.
				Rectangle[] collection = new Rectangle[AttachedDisplay.All.Length];
				int primary = 0;

				int counter = 0;
				int theOneIndex = 0;

				// In this case the display might either grow or shrink or change position.
				// Either way, the only things we can modify are the locations.
				// the sizes remain constructed from the existing ones.
				// There's only special cases for the current display that's be changing.
				foreach (IAttachedDisplay display in AttachedDisplay.All)
				{
					// Only this display takes the new size; the others keep their current areas.
					if (display.Equals(this) == true)
					{
						collection[counter] = new Rectangle(display.Area.Location, mode.Size);
						theOneIndex = counter;
					}
					else
					{
						collection[counter] = display.Area;
					}

					// Keep track of the primary displayt as enumerated in AttachedDisplays.
					// This information will be needed at the end to change the primary display.
					if(display.Primary == true)
					{
						primary = counter;
					}

					counter++;
				}

				// Align the display in regards to the change we need to make
				Win32Display.AlignRects(ref collection, primary);

				// Modify the registry (update positions) accordingly.
				counter = 0;
				foreach (IAttachedDisplay display in AttachedDisplay.All)
				{
					// Pairs the aligned rectangles with displays by enumeration order.
					DisplayHelper.MoveInRegistry(display, collection[counter].Location);
					counter++;
				}

				// Within the registry, attach the display now.
				// NOTE: This creates all the registry entries with proper values and also 
				// correctly sets the primary.
				DisplayHelper.ChangeModeInRegistry(ThisIAttachedDisplay, mode, collection[theOneIndex].Location);
				
				// The registry edits above take effect only through this reset.
				Win32Display.ResetAllDisplaySettings();
			}		

			bool IAttachedDisplay.ChangeModeInRegistry(ModeChange mode)
			{
				if(mode == null)
				{
					throw new ArgumentNullException("mode");
				}
				AttachedDisplay.Validate(this);

				// Keeps the current position and writes only the mode.
				DisplayHelper.ChangeModeInRegistry(ThisIAttachedDisplay, mode, new Point(ThisIAttachedDisplay.Area.X, ThisIAttachedDisplay.Area.Y)); 

				return true;
			}

			bool IAttachedDisplay.ReEnable()
			{
				// Validate state
				AttachedDisplay.Validate(this);

				// Init the mode change structure
				Win32Display.DEVMODE devMode = new Win32Display.DEVMODE();
				devMode.dmSize = (short)Marshal.SizeOf(devMode);
				devMode.dmFields = 0;

				// setup ModeChange object
				ModeChange mode = new ModeChange(this.ThisIAttachedDisplay.Mode);

				if(mode.SizeSpecified == true)
				{
					Size mySize = mode.Size;
					devMode.dmPelsHeight =  mySize.Height;
					devMode.dmPelsWidth =  mode.Size.Width;
					devMode.dmFields |= Win32Display.DM_PELSWIDTH | Win32Display.DM_PELSHEIGHT;
				}

				if(mode.PixelDepthSpecified == true)
				{
					devMode.dmBitsPerPel = mode.PixelDepth;
					devMode.dmFields |= Win32Display.DM_BITSPERPEL;
				}

				if(mode.FrequencySpecified == true)
				{
					devMode.dmDisplayFrequency = mode.Frequency;
					devMode.dmFields |= Win32Display.DM_DISPLAYFREQUENCY;
				}

				// see if we are dealing with a compatible device
				IPowerDeskCompatibleDisplay compatibleDisplay = null; 

				if (PowerDeskCompatibleDisplay.IsCompatible(this))
				{
					compatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(this);
				}

				// Kick the driver
				bool changed = false; 

				int count = 0;

				if (compatibleDisplay != null)
				{
					// The adapter counter is read before and after the call to see whether the
					// reset was observed.
					count = compatibleDisplay.PowerDeskCompatibleAdapter.ReenableCountPatch; 
				}

				changed = Win32Display.ChangeDisplaySettingsEx(
					mDisplay.Name, 
					ref devMode, 
					IntPtr.Zero, 
					Win32Display.CDS_RESET, 
					0) == Win32Display.DISP_CHANGE_SUCCESSFUL;

				int count2 = 0;

				if (compatibleDisplay != null)
				{
					count2 = compatibleDisplay.PowerDeskCompatibleAdapter.ReenableCountPatch; 
				}

				// somebody else ran reenable in the middle
				if (compatibleDisplay != null && count == count2)
				{
					changed = false; 
				}

				// the display didn't change, try to work around the thing ...
				if (!changed)
				{
					// gest the display worked around ...
					changed = Win32Display.ChangeDisplaySettingsEx(
						mDisplay.Name, 
						ref devMode, 
						IntPtr.Zero, 
						Win32Display.CDS_RESET, 
						0) == Win32Display.DISP_CHANGE_SUCCESSFUL;
				}

				if (changed)
				{
					// Listeners are notified only when the change succeeded.
					CustomSystemEvents.OnDisplayChange();
				}

				return changed; 
			}

			void IAttachedDisplay.Detach()
			{
				// The primary cannot be detached; another display must be made primary first.
				if (ThisIAttachedDisplay.Primary == true)
				{
					throw new InvalidOperationException("Cannot detach primary display");
				}


				// We noticed that the ChangeDisplaySettingsEx was sempre detached completly on Windows XP
				// so in the case this is Windows XP we need to change settings in the registry.
				Version osVersion = new Version(5, 1); // 0x00000501 = Windows XP 
				if(System.Environment.OSVersion.Version >= osVersion)
				{
					WindowsXPDetach();
				}
				else
				{
					Windows2000Detach();
				}
			}

			private void Windows2000Detach()
			{
				// A 0x0 mode written to the registry is the detach request; position (0,0) goes
				// with it.
				ModeChange mode = new ModeChange(new Size(0,0));
				DisplayHelper.ChangeModeInRegistry(this, mode, new Point(0,0));

				// To support multimonitor alignement, the needed information is a collection of
				// Rectangle where the change occured.
				Rectangle [] collection = new Rectangle[AttachedDisplay.All.Length - 1];
				int primary = 0;

				int counter = 0;
				foreach (IAttachedDisplay display in AttachedDisplay.All)
				{
					// In this case the display might either grow or shrink or change position.
					// Either way, the only things we can modify are the locations.
					// the sizes remain constructed from the existing ones.
					// There's no special cases for the current display that's be changing.
					if (ThisIAttachedDisplay.Equals(display) == false)
					{
						collection[counter] = display.Area;

						// Keep track of the primary displayt as enumerated in AttachedDisplays.
						// This information will be needed at the end to change the primary display.
						if(display.Primary == true)
						{
							primary = counter;
						}

						counter++;
					}
				}

				// Align the display in regards to the change we need to make
				Win32Display.AlignRects(ref collection, primary);

				// Modify the registry (update positions) accordingly.
				counter = 0;
				foreach (IAttachedDisplay display in AttachedDisplay.All)
				{
					if (ThisIAttachedDisplay.Equals(display) == false)
					{
						DisplayHelper.MoveInRegistry(display, collection[counter].Location);
						counter++;
					}
				}
			
				// Nothing takes effect until this reset applies the registry edits.
				Win32Display.ResetAllDisplaySettings();
			}

			private void WindowsXPDetach()
			{
				ModeChange mode = new ModeChange(new Size(0,0));
				if(DisplayHelper.ChangeModeInRegistry(this, mode, new Point(0,0)))
				{
					Win32Display.ResetAllDisplaySettings();
				}

				// Update the DisplayPosition field after the changes (bug XPPD-243)
				// After NT4, the display positions are taken from this registry key
				// instead of using the registry under which the device key is located.
				DisplayHelper.UpdateDisplayPositionInRegistry();
			}

			#endregion

			#region "Private functions and properties"
			private IAttachedDisplay ThisIAttachedDisplay
			{
				get
				{
					// 'this' is not accessible, we need to obtain a another reference
					// to this instance, so we can access the AttachedDisplay interface
					// which is private in this class.
					return this;
				}
			}

			/// <summary>
			/// Mirroring drivers are skipped; the match is on DeviceKey. An exception is thrown if
			/// no device matches.
			/// </summary>
			private Win32Display.DISPLAY_DEVICE InternalWin32Data
			{
				get
				{
					int index = 0; 
					Win32Display.DISPLAY_DEVICE device = new Win32Display.DISPLAY_DEVICE();
					device.cb = Marshal.SizeOf(device);

					while(Win32Display.EnumDisplayDevices(null, index, ref device, 0) == true)
					{
						if ((device.StateFlags & Win32Display.DISPLAY_DEVICE_MIRRORING_DRIVER) == 0
							&& device.DeviceKey == mDisplay.DeviceKey)
						{
							return device;
						}

						index++;
					}
					throw new ApplicationException("Invalid display" + this); 
				}
			}

			private Win32Display.DEVMODE InternalWin32DevMode 
			{ 
				get
				{
					Win32Display.DEVMODE devMode = new Win32Display.DEVMODE();
					devMode.dmSize = (short)Marshal.SizeOf(devMode);

					// Reads the settings in use now, not the ones stored in the registry.
					if(Win32Display.EnumDisplaySettings(
						mDisplay.Name, 
						Win32Display.ENUM_CURRENT_SETTINGS, 
						ref devMode) == false)
					{
						throw new ApplicationException("Unable to retrieve Win32DevMode");
					}

					return devMode;
				}
			}
			#endregion

			#region "Member variables"
			private IDisplay mDisplay = null;
			#endregion

		}
		#endregion
	}
}
