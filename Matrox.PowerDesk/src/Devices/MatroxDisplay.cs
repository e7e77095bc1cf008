/*
 * Decides whether a display belongs to a Matrox adapter, and wraps a plain IDisplay in an
 * IMatroxDisplay that forwards its IDisplay members to the wrapped display. A display counts as
 * Matrox when Display.IsValid accepts it and MatroxAdapter.IsMatrox accepts its adapter. The
 * wrapper is checked once when it is built, rechecked on each Valid read, and checked again before
 * it hands out its Matrox adapter. Equality and hashing go to the wrapped display.
 */
using System;
using System.Drawing;

namespace Matrox.PowerDesk.Devices {
	/// <summary>
	/// This class represent a display which belongs to an adapter made by Matrox.
	/// </summary>
	public sealed class MatroxDisplay
	{
		#region Constructors
		/// <summary>
		/// Only static members are used, so no instance is ever made.
		/// </summary>
		private MatroxDisplay()
		{
		}
		#endregion

		#region Public Methods & Functions
		/// <summary>
		/// Throws on null; a display is Matrox when it is valid and its adapter is Matrox.
		/// </summary>
		public static bool IsMatrox(IDisplay display)
		{
			if (display == null)
			{
				throw new ArgumentNullException("display");
			}
			if (!Display.IsValid(display))
			{
				return false;
			}
			return MatroxAdapter.IsMatrox(display.Adapter);
		}

		/// <summary>
		/// Returns the argument itself when it is already an IMatroxDisplay; otherwise wraps it,
		/// which throws if the display is invalid or not Matrox.
		/// </summary>
		public static IMatroxDisplay FromDisplay(IDisplay display)
		{
			// An object that already implements IMatroxDisplay is returned as is, so wrappers
			// never nest. A null display gives null here, and the constructor then throws
			// ArgumentNullException.
			IMatroxDisplay matroxDisplay = display as IMatroxDisplay;
			if (matroxDisplay == null)
			{
				matroxDisplay = new IMatroxDisplayImpl(display);
			}
			return matroxDisplay;
		}

		internal static bool IsValid(IMatroxDisplay display)
		{
			// The && means IsMatrox runs only after Display.IsValid has passed. IsMatrox then runs
			// that same check again before it looks at the adapter.
			return Display.IsValid(display) && IsMatrox(display);
		}
		internal static void Validate(IMatroxDisplay display)
		{
			if (!IsValid(display))
			{
				// The message adds the display's ToString; for a wrapper that is the inner display
				// followed by " (Matrox)".
				throw new ApplicationException("Invalid display: " + display);
			}
		}
		#endregion

		[Serializable]
		private class IMatroxDisplayImpl : IMatroxDisplay
		{
			#region Private member
			/// <summary>
			/// The wrapped display; every forwarded member reads it, and it is set only in the
			/// constructor.
			/// </summary>
			private IDisplay mDisplay;
			#endregion

			#region Constructor
			public IMatroxDisplayImpl(IDisplay display)
			{
				if (display == null)
				{
					throw new ArgumentNullException("display");
				}
				this.mDisplay = display;

				// This runs after mDisplay is set, because validation reads Adapter through this
				// wrapper's IDisplay members, which read mDisplay.
				MatroxDisplay.Validate(this);
			}
			#endregion

			#region Overriden methods from Object
			public override string ToString()
			{
				return this.mDisplay + " (Matrox)";
			}

			public override bool Equals(object src)
			{
				// Compares src with the wrapped display, so the result depends on that display's
				// own Equals and on what src is.
				return this.mDisplay.Equals(src);
			}

			public override int GetHashCode()
			{
				return this.mDisplay.GetHashCode();
			}
			#endregion

			#region IDevice implementation
			bool IDevice.Valid
			{
				// This is worked out again on each read, so a wrapper that was valid when built
				// reads false once its display is no longer valid or no longer Matrox.
				get{return MatroxDisplay.IsValid(this);}
			}
			#endregion

			#region IDisplay implementation
			IAdapter IDisplay.Adapter
			{
				get{return this.mDisplay.Adapter;}
			}

			int IDisplay.AdapterDisplayIndex
			{
				get{return this.mDisplay.AdapterDisplayIndex;}
			}

			string IDisplay.Name
			{
				get{return this.mDisplay.Name;}
			}

			string IDisplay.DeviceKey
			{
				get{return this.mDisplay.DeviceKey;}
			}

			int IDisplay.DesktopIndex
			{
				get{return this.mDisplay.DesktopIndex;}
			}

			bool IDisplay.AttachedToDesktop
			{
				get{return this.mDisplay.AttachedToDesktop;}
			}

			bool IDisplay.AttachToDesktop()
			{
				return this.mDisplay.AttachToDesktop();
			}

			bool IDisplay.AttachToDesktop(bool test)
			{
				return this.mDisplay.AttachToDesktop(test);
			}

			bool IDisplay.AttachToDesktop(ModeChange mode)
			{
				return this.mDisplay.AttachToDesktop(mode);
			}

			bool IDisplay.AttachToDesktop(ModeChange mode, bool test)
			{
				return this.mDisplay.AttachToDesktop(mode, test);
			}

			bool IDisplay.AttachToDesktop(ModeChange mode, Point position)
			{
				return this.mDisplay.AttachToDesktop(mode, position);
			}

			bool IDisplay.AttachToDesktop(ModeChange mode, Point position, bool test)
			{
				return this.mDisplay.AttachToDesktop(mode, position, test);
			}

			Mode[] IDisplay.AvailableModes
			{
				get{return this.mDisplay.AvailableModes;}
			}

			Mode[] IDisplay.AvailableRawModes
			{
				get{return this.mDisplay.AvailableRawModes;}
			}
			#endregion

			#region IMatroxDisplay implementation
			IMatroxAdapter IMatroxDisplay.MatroxAdapter
			{
				get
				{
					// A wrapper whose display has stopped being valid or Matrox throws here before
					// FromAdapter is called.
					MatroxDisplay.Validate(this);
					return Devices.MatroxAdapter.FromAdapter(this.mDisplay.Adapter);
				}
			}
			#endregion
		}
	}
}
