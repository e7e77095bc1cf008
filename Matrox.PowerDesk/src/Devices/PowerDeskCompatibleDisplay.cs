/*
 * Determines which displays on Matrox-attached hardware answer the vendor escape calls and exposes
 * them through IPowerDeskCompatibleDisplay. IsCompatible first checks that escapes are supported
 * for the display name, then runs a QueryVersion call and remembers the answer per display in a
 * static table. FromDisplay reuses a display that already implements the interface or wraps it;
 * the wrapper validates itself on construction. It forwards most members either to the raw display
 * or to a lazily created Matrox attached view. Two static tables, compatibility results and each
 * display's attached outputs, are emptied on every display or device change event, so answers are
 * recomputed for the new configuration.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Devices {
	/// <summary>
	/// This class represent a display compatble with the Matrox SDK, which means
	/// the display concerned must be attached to a Matrox adapter supporting
	/// Matrox SDK calls (PowerDesk Escapes).
	/// </summary>
	public sealed class PowerDeskCompatibleDisplay
	{
		#region Cache
		/// <summary>
		/// Maps a display to its boxed QueryVersion result; keys compare through the display's own
		/// Equals and GetHashCode.
		/// </summary>
		private static Hashtable mAllPowerDeskCompatibleDisplay;
		static PowerDeskCompatibleDisplay()
		{
			mAllPowerDeskCompatibleDisplay = new Hashtable();
			// Subscribing in the static constructor means that any display or device change
			// empties the table before stale answers can be reused.
			CustomSystemEvents.FirstChanceDisplayChanged += new EventHandler(DisplayChangedInternal);
			CustomSystemEvents.DeviceChanged += new CustomSystemEvents.DeviceChangedEventHandler(DeviceChangedInternal);
		}

		public static void DisplayChangedInternal(object sender, EventArgs e)
		{
			ClearCache();
		}

		public static void DeviceChangedInternal(Object sender, CustomSystemEvents.DeviceChangedEventArgs e)
		{
			ClearCache();
		}

		private static void ClearCache()
		{
			if (mAllPowerDeskCompatibleDisplay != null)
			{
				mAllPowerDeskCompatibleDisplay.Clear();
			}
		}
		#endregion

		private PowerDeskCompatibleDisplay(){}

		public static IPowerDeskCompatibleDisplay[] All
		{
			get
			{
				ArrayList displays = new ArrayList();
				// Only displays already accepted as Matrox attached displays are considered; the
				// compatibility check narrows them further.
				foreach (IMatroxAttachedDisplay display in MatroxAttachedDisplay.All)
				{
					if (IsCompatible(display))
					{
						displays.Add(FromDisplay(display));
					}
				}
				return (IPowerDeskCompatibleDisplay[])displays.ToArray(typeof(IPowerDeskCompatibleDisplay));
			}
		}

		public static bool IsCompatible(IDisplay display)
		{
			// A null display makes the Hashtable indexer throw ArgumentNullException.
			object isCompatible = mAllPowerDeskCompatibleDisplay[display];
			if (isCompatible == null)
			{
				// The QueryVersion call is attempted only when the escape interface is available
				// for this display name.
				if(Escape.IsSupported(display.Name))
				{
					QueryVersion queryVersion = new QueryVersion(display.Name);
					// Only this branch stores a result; a display without escape support is not
					// cached and is checked again on every call.
					mAllPowerDeskCompatibleDisplay[display] = queryVersion.Supported;
					isCompatible = queryVersion.Supported;
				}
				else
				{
					isCompatible = false;
				}
			}
			// Example: the first call for a display with escapes and a supported version stores
			// true, and later calls return true from the table until the next change event clears
			// it.
			return (bool)isCompatible;
		}	

		public static IPowerDeskCompatibleDisplay FromDisplay(IDisplay display)
		{
			// The wrapper constructor throws ApplicationException through Validate when the
			// display is not compatible.
			IPowerDeskCompatibleDisplay powerDeskCompatibleDisplay = display as IPowerDeskCompatibleDisplay;
			if (powerDeskCompatibleDisplay == null)
			{
				powerDeskCompatibleDisplay = new IPowerDeskCompatibleDisplayImpl(display);
			}
			return powerDeskCompatibleDisplay;
		}

		public static IPowerDeskCompatibleDisplay FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (data.GetType().Equals(typeof(IPowerDeskCompatibleDisplayImpl)))
			{
				return (IPowerDeskCompatibleDisplay)data;
			}
			throw new ApplicationException("Unknown serialized type");
		}

		internal static bool IsValid(IPowerDeskCompatibleDisplay display)
		{
			// A display must pass the Matrox attached display checks before the escape-based test
			// is consulted.
			return MatroxAttachedDisplay.IsValid(display) && IsCompatible(display);
		}
		
		internal static void Validate(IPowerDeskCompatibleDisplay display)
		{
			if (!IsValid(display))
			{
				throw new ApplicationException("Invalid display: " + display);
			}
		}
		
		[Serializable]
		private class IPowerDeskCompatibleDisplayImpl : IPowerDeskCompatibleDisplay
		{
			/// <summary>
			/// Bit mask tested against DriverInfo.Properties in DirectXFullScreenInProgress.
			/// </summary>
			private const int DRIVER_INFO_PROPERTY_DIRECTXFULLSCREEN = 1;

			private IDisplay mDisplay;
			/// <summary>
			/// Not serialized, so after deserialization this is null, and
			/// InternalMatroxAttachedDisplay rebuilds it from mDisplay on first use.
			/// </summary>
			[NonSerialized]
			private IMatroxAttachedDisplay mMatroxAttachedDisplay;

			#region Cache
			/// <summary>
			/// Per-display cache of enumerated outputs, keyed by the raw display and shared by
			/// every wrapper of it; the same change events clear it.
			/// </summary>
			private static Hashtable mAllPDDisplayOutputs;
			static IPowerDeskCompatibleDisplayImpl()
			{
				mAllPDDisplayOutputs = new Hashtable();
				CustomSystemEvents.FirstChanceDisplayChanged += new EventHandler(DisplayChangedInternal);
				CustomSystemEvents.DeviceChanged += new CustomSystemEvents.DeviceChangedEventHandler(DeviceChangedInternal);
			}

			public static void DisplayChangedInternal(object sender, EventArgs e)
			{
				ClearCache();
			}

			public static void DeviceChangedInternal(Object sender, CustomSystemEvents.DeviceChangedEventArgs e)
			{
				ClearCache();
			}

			private static void ClearCache()
			{
				if (mAllPDDisplayOutputs != null)
				{
					mAllPDDisplayOutputs.Clear();
				}
			}
			#endregion

			public IPowerDeskCompatibleDisplayImpl(IDisplay display)
			{
				if (display == null)
				{
					throw new ArgumentNullException("display");
				}
				this.mDisplay = display;

				// Runs after mDisplay is set, because the checks read the display through this
				// wrapper.
				PowerDeskCompatibleDisplay.Validate(this);
			}

			#region Overriden methods from Object
			public override string ToString()
			{
				return this.mDisplay + " (PowerDesk compatible)";
			}
			public override bool Equals(object src)
			{
				// Equality and hashing follow the wrapped display, so wrappers and raw displays
				// hit the same cache entries.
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
				get{return PowerDeskCompatibleDisplay.IsValid(this);}
			}
			#endregion

			#region IDisplay implementation
			/// <summary>
			/// Identity and desktop-attachment members go straight to the raw display, while mode
			/// and attached-display members below go through the Matrox attached view.
			/// </summary>
			string IDisplay.Name
			{
				get{return mDisplay.Name;}
			}

			string IDisplay.DeviceKey
			{
				get{return this.mDisplay.DeviceKey;}
			}

			IAdapter IDisplay.Adapter
			{
				get{return this.mDisplay.Adapter;}
			}

			int IDisplay.AdapterDisplayIndex
			{
				get{return this.mDisplay.AdapterDisplayIndex;}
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

			bool IDisplay.AttachToDesktop(ModeChange mode, Point point)
			{
				return this.mDisplay.AttachToDesktop(mode, point);
			}

			bool IDisplay.AttachToDesktop(ModeChange mode, Point point, bool test)
			{
				return this.mDisplay.AttachToDesktop(mode, point, test);
			}

			Mode[] IDisplay.AvailableModes
			{
				get{return this.InternalMatroxAttachedDisplay.AvailableModes;}
			}

			Mode[] IDisplay.AvailableRawModes
			{
				get{return this.InternalMatroxAttachedDisplay.AvailableRawModes;}
			}
			#endregion

			#region IAttachedDisplay implementation
			IAttachedMonitor IAttachedDisplay.AttachedMonitor
			{
				get{return this.InternalMatroxAttachedDisplay.AttachedMonitor;}
			}

			IAttachedAdapter IAttachedDisplay.AttachedAdapter
			{
				get{return this.InternalMatroxAttachedDisplay.AttachedAdapter;}
			}

			bool IAttachedDisplay.Primary
			{
				get{return this.InternalMatroxAttachedDisplay.Primary;}
				set{this.InternalMatroxAttachedDisplay.Primary = value;}
			}

			Rectangle IAttachedDisplay.Area
			{
				get{return this.InternalMatroxAttachedDisplay.Area;}
			}

			Rectangle IAttachedDisplay.WorkArea
			{
				get{return this.InternalMatroxAttachedDisplay.WorkArea;}
			}

			Mode IAttachedDisplay.Mode
			{
				get{return this.InternalMatroxAttachedDisplay.Mode;}
			}

			bool IAttachedDisplay.TestMode(ModeChange mode)
			{
				return this.InternalMatroxAttachedDisplay.TestMode(mode);
			}

			bool IAttachedDisplay.ChangeMode(ModeChange mode)
			{
				return this.InternalMatroxAttachedDisplay.ChangeMode(mode);
			}

			bool IAttachedDisplay.ChangeModeInRegistry(ModeChange mode)
			{
				return this.InternalMatroxAttachedDisplay.ChangeModeInRegistry(mode);
			}

			bool IAttachedDisplay.ReEnable()
			{
				return this.InternalMatroxAttachedDisplay.ReEnable();
			}

			void IAttachedDisplay.Detach()
			{
				this.InternalMatroxAttachedDisplay.Detach();
			}
			#endregion

			#region IMatroxDisplay implementation
			IMatroxAdapter IMatroxDisplay.MatroxAdapter
			{
				get{return this.InternalMatroxAttachedDisplay.MatroxAdapter;}
			}
			#endregion

			#region IMatroxAttachedDisplay implementation
			IMatroxAttachedAdapter IMatroxAttachedDisplay.MatroxAttachedAdapter
			{
				get{return this.InternalMatroxAttachedDisplay.MatroxAttachedAdapter;}
			}
			#endregion

			#region IPowerDeskCompatibleDisplay implementation
			IPowerDeskCompatibleAdapter IPowerDeskCompatibleDisplay.PowerDeskCompatibleAdapter
			{
				get
				{
					// Validation runs on every read, so a display that has stopped being
					// compatible throws ApplicationException here.
					PowerDeskCompatibleDisplay.Validate(this);	
					return PowerDeskCompatibleAdapter.FromAdapter(this.mDisplay.Adapter);
				}
			}

			IAttachedOutput[] IPowerDeskCompatibleDisplay.AttachedOutputs
			{
				get
				{
					PowerDeskCompatibleDisplay.Validate(this);

					object attachedOutputs = mAllPDDisplayOutputs[mDisplay];
					if (attachedOutputs == null)
					{
						ArrayList displayOutputsArray = new ArrayList();

						//Enumerate
						EnumDisplayOutputs enumDisplayOutputs = new	EnumDisplayOutputs(this.mDisplay.Name);
						// Walks EnumIndex upward until the escape reports an invalid index; each
						// step maps the reported output index to an output of this display's
						// adapter.
						while (enumDisplayOutputs.IndexValid)
						{
							// Reading PowerDeskCompatibleAdapter through the interface validates
							// this display again on each iteration.
							IOutput output = Output.FromAdapter(this.ThisIPowerDeskCompatibleDisplay.PowerDeskCompatibleAdapter, enumDisplayOutputs.OutputIndex);
							displayOutputsArray.Add(AttachedOutput.FromOutput(output));
							enumDisplayOutputs.EnumIndex++;
						}
					
						// The same array instance goes to every caller until a change event clears
						// the cache, so callers share it.
						mAllPDDisplayOutputs[this.mDisplay] = (IAttachedOutput[])displayOutputsArray.ToArray(typeof(IAttachedOutput));
						return (IAttachedOutput[])mAllPDDisplayOutputs[this.mDisplay];
					}
					return (IAttachedOutput[])attachedOutputs;
				}
			}

			bool IPowerDeskCompatibleDisplay.DirectXFullScreenInProgress
			{
				get
				{
					PowerDeskCompatibleDisplay.Validate(this);	
					DriverInfo driverInfo = new DriverInfo(this.mDisplay.Name);
					// Example: Properties 3 gives 3 & 1 = 1, so true; Properties 2 gives 0, so
					// false. A fresh DriverInfo query runs on every read.
					return (driverInfo.Properties & DRIVER_INFO_PROPERTY_DIRECTXFULLSCREEN) != 0;
				} 
			}
			#endregion

			#region Private helpers
			private IPowerDeskCompatibleDisplay ThisIPowerDeskCompatibleDisplay
			{
				get{return this;}
			}

			private IMatroxAttachedDisplay InternalMatroxAttachedDisplay
			{
				get
				{
					// Created on first use and kept for the wrapper's lifetime, or until
					// deserialization resets it.
					if (mMatroxAttachedDisplay == null)
					{
						mMatroxAttachedDisplay = MatroxAttachedDisplay.FromDisplay(this.mDisplay);
					}
					return mMatroxAttachedDisplay;
				}
			}
			#endregion
		}
	}
}
