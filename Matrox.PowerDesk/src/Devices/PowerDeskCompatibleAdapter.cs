/*
 * Wraps a general display adapter so callers can read board, driver, BIOS and memory details, all
 * queried by the name of the adapter's first compatible display. FromAdapter wraps an IAdapter in
 * the private implementation. Its IAdapter members forward to the wrapped object. Its extended
 * members read BoardInfo, DriverInfo and DriverNames objects built from the safe display's name.
 * Those objects are cached in a static table keyed by the adapter's unique id, so every wrapper of
 * the same adapter shares them. The extended getters each call Validate first, and the nested
 * BiosInfo and MemoryInfo views follow the same pattern.
 */
using System;
using System.Collections;

using Microsoft.Win32;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// The private constructor prevents instances, so callers go through FromAdapter, All or
	/// FromSerializedObject.
	/// </summary>
	public sealed class PowerDeskCompatibleAdapter
	{
#region Constructors
		private PowerDeskCompatibleAdapter()
		{ }

		/// <summary>
		/// Only the wrapped adapter is serialized: the attached-adapter view is NonSerialized and
		/// the info cache is static. After deserialization that view is rebuilt on first use.
		/// </summary>
		[Serializable]
		private class IPowerDeskCompatibleAdapterImpl : IPowerDeskCompatibleAdapter
		{
#region Constructors
			/// <summary>
			/// Holds AdapterInfo entries keyed by the wrapped adapter's UniqueId and is shared by
			/// all wrapper instances. Entries are added on first access and are never removed or
			/// refreshed in this code.
			/// </summary>
			private static Hashtable mAllAdaptersInfo = new Hashtable();
			private class AdapterInfo
			{
				public BoardInfo mBoardInfo = null;
				public DriverInfo mDriverInfo = null;
				public DriverNames mDriverNames = null;
				/// <summary>
				/// Filled by the Outputs getter on its first call and kept for the life of the
				/// cache entry.
				/// </summary>
				public IOutput[] mOutputs = null;

				public AdapterInfo(BoardInfo boardInfo, DriverInfo driverInfo, DriverNames driverNames)
				{
					mBoardInfo = boardInfo;
					mDriverInfo = driverInfo;
					mDriverNames = driverNames;
				}
			}

			/// <summary>
			/// Every IAdapter member forwards to this adapter, and its UniqueId keys the info
			/// cache.
			/// </summary>
			private IAdapter mAdapter = null;
			[NonSerialized] private IMatroxAttachedAdapter mMatroxAttachedAdapter = null;

			public IPowerDeskCompatibleAdapterImpl(IAdapter adapter)
			{
				if(adapter == null)
				{
					throw new ArgumentNullException("adapter");
				}

				mAdapter = adapter;

				// A wrapper can only be created for an adapter that is currently valid and has a
				// compatible display; otherwise ApplicationException is thrown.
				Validate(this);
			}

			public override string ToString()
			{
				return mAdapter.UniqueId + " (PowerDesk compatible)";
			}

			/// <summary>
			/// Equality and hashing are delegated to the wrapped adapter, which lets All use
			/// ArrayList.Contains to drop the same adapter reached through different displays.
			/// </summary>
			public override bool Equals(object src)
			{
				return mAdapter.Equals(src);
			}

			public override int GetHashCode()
			{
				return mAdapter.GetHashCode();
			}
#endregion

#region Properties
			/// <summary>
			/// Returns the shared cache entry, creating it on first use. Creating it goes through
			/// SafeDisplay, which validates and scans the displays, so the first call for an
			/// adapter also runs three board and driver queries by that display's name.
			/// </summary>
			private AdapterInfo ThisAdapterInfo
			{
				get
				{
					AdapterInfo adapterInfo = (AdapterInfo)mAllAdaptersInfo[mAdapter.UniqueId];

					if(adapterInfo == null)
					{
						BoardInfo boardInfo = new BoardInfo(ThisIPowerDeskCompatibleAdapter.SafeDisplay.Name);
						DriverInfo driverInfo = new DriverInfo(ThisIPowerDeskCompatibleAdapter.SafeDisplay.Name);
						DriverNames driverNames = new DriverNames(ThisIPowerDeskCompatibleAdapter.SafeDisplay.Name);
				
						adapterInfo = new AdapterInfo(boardInfo, driverInfo, driverNames);
						mAllAdaptersInfo[mAdapter.UniqueId] = adapterInfo;
					}
				
					return adapterInfo;
				}
			}

			/// <summary>
			/// Casting to the interface is what allows explicitly implemented members such as
			/// SafeDisplay and Outputs to be called from inside the class.
			/// </summary>
			private IPowerDeskCompatibleAdapter ThisIPowerDeskCompatibleAdapter
			{
				get
				{ return this; }
			}

			/// <summary>
			/// Created lazily, so a deserialized wrapper, whose field starts null, rebuilds it
			/// here.
			/// </summary>
			private IMatroxAttachedAdapter InternalMatroxAttachedAdapter
			{
				get
				{
					if(mMatroxAttachedAdapter == null)
					{
						mMatroxAttachedAdapter = MatroxAttachedAdapter.FromAdapter(mAdapter);
					}

					return mMatroxAttachedAdapter;
				}
			}
#endregion

#region IDevice interface
			/// <summary>
			/// Unlike the extended members, this does not throw; it reports whether the adapter is
			/// both a valid attached adapter and still compatible.
			/// </summary>
			bool IDevice.Valid
			{
				get { return IsValid(this); }
			}
#endregion

#region IAdapter interface
			string IAdapter.UniqueId
			{
				get { return mAdapter.UniqueId; }
			}

			IDisplay[] IAdapter.Displays
			{
				get { return mAdapter.Displays; }
			}

			string IAdapter.Description
			{
				get { return mAdapter.Description; }
			}

			string IAdapter.PlugAndPlayId
			{
				get { return mAdapter.PlugAndPlayId; }
			}

			string IAdapter.VendorId
			{
				get { return mAdapter.VendorId; }
			}

			string IAdapter.DeviceId
			{
				get { return mAdapter.DeviceId; }
			}

			string IAdapter.SubSysId
			{
				get { return mAdapter.SubSysId; }
			}

			string IAdapter.CompleteSubSysId
			{
				get { return mAdapter.CompleteSubSysId; }
			}

			string IAdapter.Rev
			{
				get { return mAdapter.Rev; }
			}

			string IAdapter.DeviceKey
			{
				get { return mAdapter.DeviceKey; }
			}

			AdapterFamily IAdapter.AdapterFamily
			{
				get { return mAdapter.AdapterFamily; }
			}
#endregion

#region IMatroxAdapter interface
			/// <summary>
			/// These display lists come from the attached-adapter view, not from the wrapped
			/// adapter directly.
			/// </summary>
			IMatroxDisplay[] IMatroxAdapter.MatroxDisplays
			{
				get { return InternalMatroxAttachedAdapter.MatroxDisplays; }
			}
#endregion

#region IAttachedAdapter
			IAttachedDisplay[] IAttachedAdapter.AttachedDisplays
			{
				get	{ return InternalMatroxAttachedAdapter.AttachedDisplays; }
			}
#endregion

#region IMatroxAttachedAdapter interface
			IMatroxAttachedDisplay[] IMatroxAttachedAdapter.MatroxAttachedDisplays
			{
				get { return InternalMatroxAttachedAdapter.MatroxAttachedDisplays; }
			}
#endregion

#region IPowerDeskCompatibleAdapter interface
			/// <summary>
			/// Builds a new array on each call by filtering the attached displays through the
			/// compatibility check and wrapping each match. Order follows the attached display
			/// list.
			/// </summary>
			IPowerDeskCompatibleDisplay[] IPowerDeskCompatibleAdapter.PowerDeskCompatibleDisplays
			{
				get
				{
					Validate(this);

					ArrayList compatibleDisplay = new ArrayList();

					foreach(IDisplay display in InternalMatroxAttachedAdapter.MatroxAttachedDisplays)
					{
						if(PowerDeskCompatibleDisplay.IsCompatible(display))
						{
							compatibleDisplay.Add(PowerDeskCompatibleDisplay.FromDisplay(display));
						}
					}

					return (IPowerDeskCompatibleDisplay[])compatibleDisplay.ToArray(typeof(IPowerDeskCompatibleDisplay));
				}
			}
		
			/// <summary>
			/// Takes the first compatible display; if there is none, the indexer throws
			/// IndexOutOfRangeException. Its Name keys every board, driver, BIOS and memory query.
			/// </summary>
			IPowerDeskCompatibleDisplay IPowerDeskCompatibleAdapter.SafeDisplay
			{
				get
				{
					Validate(this);

					return ThisIPowerDeskCompatibleAdapter.PowerDeskCompatibleDisplays[0];
				}
			}

			int IPowerDeskCompatibleAdapter.OutputCount
			{
				get
				{
					Validate(this);

					// Read from the cached board info, so this reflects the value captured when
					// the cache entry was first built.
					return this.ThisAdapterInfo.mBoardInfo.OutputCount;
				}
			}

			IOutput[] IPowerDeskCompatibleAdapter.Outputs
			{
				get
				{
					Validate(this);

					// Built once per adapter id, with one output per index from 0 to OutputCount -
					// 1; for example, OutputCount 2 gives outputs for indices 0 and 1.
					if(ThisAdapterInfo.mOutputs == null)
					{
						ArrayList outputs = new ArrayList();

						for(int i = 0; i < ThisAdapterInfo.mBoardInfo.OutputCount; i++)
						{
							outputs.Add(Output.FromAdapter(this, i));
						}

						ThisAdapterInfo.mOutputs = (IOutput[])outputs.ToArray(typeof(IOutput));
					}

					// Array.Clone makes a shallow copy, so callers can replace slots in the
					// returned array without touching the cache, but the IOutput objects
					// themselves are shared.
					return (IOutput[])ThisAdapterInfo.mOutputs.Clone();
				}
			}

			IAttachedOutput[] IPowerDeskCompatibleAdapter.AttachedOutputs
			{
				get
				{
					Validate(this);

					// Concatenates each compatible display's attached outputs in display order;
					// nothing removes repeats.
					ArrayList attachedOutputs = new ArrayList();

					foreach(IPowerDeskCompatibleDisplay display in ThisIPowerDeskCompatibleAdapter.PowerDeskCompatibleDisplays)
					{
						attachedOutputs.AddRange(display.AttachedOutputs);
					}

					return (IAttachedOutput[])attachedOutputs.ToArray(typeof(IAttachedOutput));
				}
			}

			int IPowerDeskCompatibleAdapter.DeviceIdEx
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mBoardInfo.DeviceNumber;
				}
			}

			int IPowerDeskCompatibleAdapter.SubSysIdEx
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mBoardInfo.SubsysID;
				}
			}

			int IPowerDeskCompatibleAdapter.ProductId
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mBoardInfo.ProductID;
				}
			}

			string IPowerDeskCompatibleAdapter.DescriptionEx
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mBoardInfo.DeviceName;
				}
			}

			string IPowerDeskCompatibleAdapter.DirectXDriverFileName
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mDriverNames.DirectXDriver;
				}
			}

			string IPowerDeskCompatibleAdapter.DisplayDriverFileName
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mDriverNames.DisplayDriver;
				}
			}

			string IPowerDeskCompatibleAdapter.KernelDriverFileName
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mDriverNames.DisplayKernel;
				}
			}

			string IPowerDeskCompatibleAdapter.PackageVersion
			{
				get
				{
					Validate(this);

					return this.ThisAdapterInfo.mDriverInfo.PackageVersion;
				}
			}

			int IPowerDeskCompatibleAdapter.ReenableCountPatch
			{
				get
				{
					Validate(this);

					// Creates a fresh DriverInfo instead of using the cached one, so this count is
					// reread on every call rather than frozen at first access.
					Matrox.PowerDesk.Escapes.DriverInfo driverInfo = new DriverInfo(ThisIPowerDeskCompatibleAdapter.SafeDisplay.Name);
					return driverInfo.ReenableDisplayCount;
				}
			}

			/// <summary>
			/// Maps the cached engine id and product id to an adapter type. The outer switch picks
			/// the family by engine id, and inner switches mask fields of the product id. Any
			/// combination left unmatched leaves through break and returns Unknown.
			/// </summary>
			AdapterType IPowerDeskCompatibleAdapter.AdapterType
			{
				get
				{
					Validate(this);

					int engine = this.ThisAdapterInfo.mBoardInfo.EngineID;
					int prod = this.ThisAdapterInfo.mBoardInfo.ProductID;
					switch (engine)
					{
						case 0x102B051E:
							return AdapterType.Mystique;
						case 0x102B2527:
							return AdapterType.G550;
						case 0x102B0521:
							// Only bits 0xE0 of the product id count here. For example, prod 0x48
							// gives 0x48 & 0xE0 = 0x40, which is G200_Mystique. The values 0x20
							// and 0xE0 match no case and end as Unknown.
							switch (prod & 0xE0)
							{
								case 0x00:
									return AdapterType.G200_Generic;
								
								case 0x40:
									return AdapterType.G200_Mystique;
								
								case 0x60:
									return AdapterType.G200_Millennium;
								
								case 0xA0:
									return AdapterType.G200_MMS;

								case 0x80:
									// Bit 0x2 of either feature mask, the same bit
									// BuildFeatureList reports as TVTuner, selects the tv variant.
									if (((this.ThisAdapterInfo.mBoardInfo.OnBoardFeatures | this.ThisAdapterInfo.mBoardInfo.AddOnFeatures) & 0x2) != 0)
									{
										return AdapterType.G200_Marvel_tv;
									}
									else
									{
										return AdapterType.G200_Marvel;
									}

								case 0xC0:
									// Bits 0xF00 separate these models. For example, prod 0x8C0
									// gives 0xC0 and then 0x800, which is G200_MystiqueVideo,
									// while 0xAC0 falls through to Unknown.
									switch (prod & 0xF00)
									{
										case 0x800:
											return AdapterType.G200_MystiqueVideo;
										
										case 0x900:
											return AdapterType.G250_Millennium;
									}
									break;
							}
							break;

						case 0x102B0520:
							// This engine id never yields Unknown, because product fields other
							// than 0x60 and 0x80 default to G200_Generic.
							switch (prod & 0xE0)
							{
								case 0x60:
									return AdapterType.G200_Millennium;

								case 0x80:
									if (((this.ThisAdapterInfo.mBoardInfo.OnBoardFeatures | this.ThisAdapterInfo.mBoardInfo.AddOnFeatures) & 0x2) != 0)
									{
										return AdapterType.G200_Marvel_tv;
									}
									else
									{
										return AdapterType.G200_Marvel;
									}

								default:
									return AdapterType.G200_Generic;
							}

						case 0x102B051A:
							return AdapterType.Mystique;
							
						case 0x102B051B:
						case 0x102B051F:
							return AdapterType.MillenniumII;
						
						case 0x102B0527:
						case 0x102B0528:
							return AdapterType.Parhelia;

						case 0x102B0519:
							return AdapterType.MillenniumI;

						case 0x102B0525:
							// ProductID 30 is checked before the revision, so it wins at any
							// revision. Revisions of 128 or more skip the product lookup and give
							// G450. Below that, prod 0x305 masks to 0x300, which is
							// G400_Millennium.
							if (this.ThisAdapterInfo.mBoardInfo.ProductID == 30)
							{
								return AdapterType.G400_CoronaII;
							}
							if( this.ThisAdapterInfo.mBoardInfo.ChipRevision < 128 )
							{
								switch (prod & 0xF00)
								{
									case 0x300:
										return AdapterType.G400_Millennium;
									case 0x700:
										return AdapterType.G400_MillenniumMax;
									case 0x400:
										return AdapterType.G400_Marvel;
									default:
										return AdapterType.G400_Generic;
								}
							}
							return AdapterType.G450;

						case 0x102B1000:
						case 0x102B1001:
							// Only bits 0xF0 count here, and values such as 0x30 match nothing,
							// leaving Unknown.
							switch (prod & 0xF0)
							{
								case 0x00:
									return AdapterType.G100_Generic;
								case 0x20:
									return AdapterType.G100_Productiva;
								case 0x40:
									return AdapterType.G100_Mystique;
								case 0x80:
									return AdapterType.G100_Marvel;
								case 0x10:
									return AdapterType.G100_MMS;
							}
							break;

					}
					return AdapterType.Unknown;
				}
			}

			IBiosInfo IPowerDeskCompatibleAdapter.Bios
			{
				get
				{
					Validate (this);

					// A new view is created per call, and its constructor validates again.
					return PowerDeskCompatibleAdapter.BiosInfo.FromAdapter(this);
				}
			}

			IMemoryInfo IPowerDeskCompatibleAdapter.Memory
			{
				get
				{
					Validate (this);

					return PowerDeskCompatibleAdapter.MemoryInfo.FromAdapter(this);
				}
			}

			string IPowerDeskCompatibleAdapter.SerialNumber
			{
				get
				{
					Validate (this);

					// An empty serial number is replaced by the localized "Generic.Unknown" text.
					if (this.ThisAdapterInfo.mBoardInfo.SerialNumber.Length > 0)
						return this.ThisAdapterInfo.mBoardInfo.SerialNumber;
					else
						return StaticManagers.StringManager.GetString("Generic.Unknown");
				}
			}

			/// <summary>
			/// Looks up a style under a machine-wide registry key, first by device and full
			/// subsystem id, then by device id alone. A stored 0, a missing value or a missing key
			/// all give Generic; any other integer is cast to UIStyle.
			/// </summary>
			UIStyle IPowerDeskCompatibleAdapter.UIStyle
			{
				get
				{
					Validate(this);

					int result = 0;
					RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Matrox\\PowerDesk\\Version8\\CurrentSettings\\UIStyles");
					if (key != null)
					{
						string deviceKey = string.Format("VEN_102B&DEV_{0}&SUBSYS_{1}", mAdapter.DeviceId, mAdapter.CompleteSubSysId);
						// GetValue returns the supplied default 0 when the name is missing, and
						// that 0 triggers the device-only lookup.
						result = (int)key.GetValue(deviceKey, 0);
						if (result == 0)
						{
							string deviceId = string.Format("VEN_102B&DEV_{0}", mAdapter.DeviceId);
							result = (int)key.GetValue(deviceId, 0);
						}
						key.Close();
					}
					if (result != 0)
						return (UIStyle)result;

					return UIStyle.Generic;
				}
			}

			AdapterFeature[] IPowerDeskCompatibleAdapter.OnBoardFeatures
			{
				get
				{
					Validate(this);

					return this.BuildFeatureList(this.ThisAdapterInfo.mBoardInfo.OnBoardFeatures);
				}
			}

			AdapterFeature[] IPowerDeskCompatibleAdapter.AddOnFeatures
			{
				get
				{
					Validate(this);

					return this.BuildFeatureList(this.ThisAdapterInfo.mBoardInfo.AddOnFeatures);
				}
			}

			bool IPowerDeskCompatibleAdapter.IsMonitorTypeAttached(MonitorType monitorType)
			{
				// Checks the monitor on each output and stops at the first match. Any exception,
				// including a validation failure raised by Outputs, is logged and reported as not
				// attached.
				try
				{
					foreach (IOutput output in this.ThisIPowerDeskCompatibleAdapter.Outputs)
					{
						IPowerDeskCompatibleMonitor monitor = PowerDeskCompatibleMonitor.FromOutput(output);
						if (monitor.Type == monitorType)
						{
							return true;
						}
					}
				}
				catch (Exception e)
				{
					Log.WriteException(e);
				}
		
				return false;
			}

			/// <summary>
			/// Turns a feature bit mask into a list in the fixed order DualHead (0x4), PanelLink
			/// (0x1), TVTuner (0x2). For example, 0x5 gives DualHead then PanelLink, and other bits
			/// are ignored.
			/// </summary>
			private AdapterFeature[] BuildFeatureList(int features)
			{
				ArrayList retVal = new ArrayList();

				if ((features & 0x4) == 0x4)
				{
					retVal.Add(AdapterFeature.DualHead);
				}

				if ((features & 0x1) == 0x1)
				{
					retVal.Add(AdapterFeature.PanelLink);
				}

				if ((features & 0x2) == 0x2)
				{
					retVal.Add(AdapterFeature.TVTuner);
				}

				return (AdapterFeature[])retVal.ToArray(typeof(AdapterFeature));
			}
#endregion
		}
#endregion

#region Methods
		/// <summary>
		/// Walks every compatible display and collects the distinct adapters they belong to, in
		/// order of first appearance; removing repeats relies on Equals.
		/// </summary>
		public static IPowerDeskCompatibleAdapter[] All
		{
			get
			{
				ArrayList allAdapters = new ArrayList();

				foreach(IPowerDeskCompatibleDisplay display in PowerDeskCompatibleDisplay.All)
				{
					if(!allAdapters.Contains(display.PowerDeskCompatibleAdapter))
					{
						allAdapters.Add(display.PowerDeskCompatibleAdapter);
					}
				}
			
				return (IPowerDeskCompatibleAdapter[])allAdapters.ToArray(typeof(IPowerDeskCompatibleAdapter));
			}
		}

		/// <summary>
		/// A null adapter throws. Null or empty Displays return false; otherwise the result is true
		/// as soon as one display passes the display compatibility check.
		/// </summary>
		public static bool IsCompatible(IAdapter adapter)
		{
			if(adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}
			
			bool isCompatible = false;
			IDisplay[] displays = adapter.Displays;
			
			if(displays != null && displays.Length > 0)
			{
				foreach(IDisplay display in displays)
				{
					if(PowerDeskCompatibleDisplay.IsCompatible(display))
					{
						isCompatible = true;
						break;
					}
				}
			}
			
			return isCompatible;
		}

		/// <summary>
		/// Returns the argument itself when it already implements the interface, so wrappers are
		/// not nested. A null argument fails the cast, reaches the constructor and throws
		/// ArgumentNullException there.
		/// </summary>
		public static IPowerDeskCompatibleAdapter FromAdapter(IAdapter adapter)
		{
			IPowerDeskCompatibleAdapter powerDeskCompatibleAdapter = adapter as IPowerDeskCompatibleAdapter;
			
			if(powerDeskCompatibleAdapter == null)
			{
				powerDeskCompatibleAdapter = new IPowerDeskCompatibleAdapterImpl(adapter);
			}
			
			return powerDeskCompatibleAdapter;
		}

		/// <summary>
		/// Accepts only an object whose runtime type is exactly the private implementation, and
		/// returns it as is without validating it.
		/// </summary>
		public static IPowerDeskCompatibleAdapter FromSerializedObject(object data)
		{
			if(data == null)
			{
				throw new ArgumentNullException("data");
			}
			
			if(data.GetType().Equals(typeof(IPowerDeskCompatibleAdapterImpl)))
			{
				return (IPowerDeskCompatibleAdapter)data;
			}
			else
			{
				throw new ApplicationException("Unknown serialized type");
			}
		}

		internal static bool IsValid(IPowerDeskCompatibleAdapter adapter)
		{
			// Both conditions must hold: the adapter is still a valid attached adapter, and it
			// still exposes a compatible display.
			return MatroxAttachedAdapter.IsValid(adapter) && IsCompatible(adapter);
		}

		internal static void Validate(IPowerDeskCompatibleAdapter adapter)
		{
			// The message uses the adapter's ToString, which is its unique id followed by a
			// suffix.
			if(!IsValid(adapter))
			{
				throw new ApplicationException("Invalid adapter: " + adapter);
			}
		}
#endregion

#region BiosInfo
		public sealed class BiosInfo
		{
#region Constructors
			private BiosInfo()
			{ }

			/// <summary>
			/// BIOS view bound to one adapter. Each property checks the adapter's Valid and reads a
			/// fresh BIOS record through the safe display, so nothing is cached.
			/// </summary>
			[Serializable]
			private class IBiosInfoImpl : IBiosInfo
			{
#region Constructors
				private IPowerDeskCompatibleAdapter mAdapter = null;

				public IBiosInfoImpl(IPowerDeskCompatibleAdapter adapter)
				{
					if(adapter == null)
					{
						throw new ArgumentNullException("adapter");
					}

					mAdapter = adapter;
					Validate();
				}

				public override string ToString()
				{
					return mAdapter.ToString();
				}

				/// <summary>
				/// Two views are equal when they wrap equal adapters; reading the other view's
				/// adapter runs that view's validation first.
				/// </summary>
				public override bool Equals(object src)
				{
					if(src == null || !(src is IBiosInfo))
					{
						return false;
					}
					else
					{
						IBiosInfo other = (IBiosInfo)src;

						return mAdapter.Equals(other.PowerDeskCompatibleAdapter);
					}
				}

				public override int GetHashCode()
				{
					return mAdapter.GetHashCode();
				}
#endregion

#region Properties
				private IBiosInfo ThisIBiosInfo
				{
					get	{ return this; }
				}

				private void Validate()
				{
					if(!ThisIBiosInfo.Valid)
					{
						throw new ApplicationException("Invalid BiosInfo: " + this);
					}
				}
#endregion

#region IBiosInfo interface
				bool IBiosInfo.Valid
				{
					get	{ return mAdapter.Valid; }
				}

				IPowerDeskCompatibleAdapter IBiosInfo.PowerDeskCompatibleAdapter
				{
					get
					{
						Validate();
						
						return mAdapter;
					}
				}

				string IBiosInfo.Version
				{
					get
					{
						Validate();

						Matrox.PowerDesk.Escapes.BiosInfo bios = new Matrox.PowerDesk.Escapes.BiosInfo(mAdapter.SafeDisplay.Name);

						if (bios.Version.Length > 0)
							return bios.Version;
						else
							return StaticManagers.StringManager.GetString("Generic.Unknown");
					}
				}

				bool IBiosInfo.SyncOnGreen
				{
					get
					{
						Validate();

						Matrox.PowerDesk.Escapes.BiosInfo bios = new Matrox.PowerDesk.Escapes.BiosInfo(mAdapter.SafeDisplay.Name);

						// Bit 0x1 of the feature word gives sync on green; for example, features
						// 0x09 gives true here and, with 0x08 in the TV field, PAL below.
						return (bios.Features & 0x1) == 0x1 ? true : false;
					}
				}

				BiosTVOutput IBiosInfo.BiosTVOutput
				{
					get
					{
						Validate();

						Matrox.PowerDesk.Escapes.BiosInfo bios = new Matrox.PowerDesk.Escapes.BiosInfo(mAdapter.SafeDisplay.Name);

						// Bits 0x1C form the TV output field. Only 0, 4 and 8 are mapped; any
						// other value, such as 0x0C, throws ApplicationException.
						switch (bios.Features & 0x1C)
						{
							case 0: return BiosTVOutput.NoTV;
							case 4: return BiosTVOutput.NTSC;
							case 8: return BiosTVOutput.PAL;
							default: throw new ApplicationException("Unable to figure out Bios TV Output type");
						}
					}
				}

				BiosTVCableType IBiosInfo.BiosTVCableType
				{
					get
					{
						Validate();

						Matrox.PowerDesk.Escapes.BiosInfo bios = new Matrox.PowerDesk.Escapes.BiosInfo(mAdapter.SafeDisplay.Name);

						// Bits 0x60 select the cable type; with both bits set (0x60), the result
						// is Unknown rather than an exception.
						switch (bios.Features & 0x60)
						{
							case 0x00: return BiosTVCableType.CompositeSVHS;
							case 0x40: return BiosTVCableType.ScartComposite;
							case 0x20: return BiosTVCableType.ScartRGB;
							default:   return BiosTVCableType.Unknown;
						}
					}
				}
#endregion
			}
#endregion

#region Methods
			/// <summary>
			/// Constructs and validates a new view on every call.
			/// </summary>
			public static IBiosInfo FromAdapter(IPowerDeskCompatibleAdapter adapter)
			{
				return new IBiosInfoImpl(adapter);
			}

			public static IBiosInfo FromSerializedObject(object data)
			{
				if(data == null)
				{
					throw new ArgumentNullException("data");
				}

				// Accepts only the exact private view type, returned without revalidation.
				if(data.GetType().Equals(typeof(IBiosInfoImpl)))
				{
					return (IBiosInfo)data;
				}

				throw new ApplicationException("Unknown serialized type");
			}
#endregion
		}
#endregion

#region MemoryInfo
		public sealed class MemoryInfo
		{
#region Constructors
			private MemoryInfo()
			{ }

			/// <summary>
			/// Memory view with the same validation and equality rules as the BIOS view; each
			/// property queries memory info anew through the safe display.
			/// </summary>
			[Serializable]
			private class IMemoryInfoImpl : IMemoryInfo
			{
#region Constructors
				private IPowerDeskCompatibleAdapter mAdapter = null;

				public IMemoryInfoImpl(IPowerDeskCompatibleAdapter adapter)
				{
					if(adapter == null)
					{
						throw new ArgumentNullException("adapter");
					}

					mAdapter = adapter;
					Validate();
				}

				public override string ToString()
				{
					return mAdapter.ToString();
				}

				public override bool Equals(object src)
				{
					if(src == null || !(src is IMemoryInfo))
					{
						return false;
					}
					else
					{
						IMemoryInfo other = (IMemoryInfo)src;

						return mAdapter.Equals(other.PowerDeskCompatibleAdapter);
					}
				}

				public override int GetHashCode()
				{
					return mAdapter.GetHashCode();
				}
#endregion

#region Properties
				private IMemoryInfo ThisIMemoryInfo
				{
					get	{ return this; }
				}

				private void Validate()
				{
					if(!ThisIMemoryInfo.Valid)
					{
						throw new ApplicationException("Invalid MemoryInfo: " + this);
					}
				}
#endregion

#region IMemoryInfo interface
				bool IMemoryInfo.Valid
				{
					get	{ return mAdapter.Valid; }
				}

				IPowerDeskCompatibleAdapter IMemoryInfo.PowerDeskCompatibleAdapter
				{
					get
					{
						Validate();

						return mAdapter;
					}
				}

				int IMemoryInfo.Size
				{
					get
					{
						Validate();

						Matrox.PowerDesk.Escapes.MemoryInfo mem = new Matrox.PowerDesk.Escapes.MemoryInfo(mAdapter.SafeDisplay.Name);

						return mem.Size;
					}
				}

				MemoryType IMemoryInfo.Type
				{
					get
					{
						Validate();

						Matrox.PowerDesk.Escapes.MemoryInfo mem = new Matrox.PowerDesk.Escapes.MemoryInfo(mAdapter.SafeDisplay.Name);

						// Bits are tested in a fixed priority, so the first match wins when
						// several are set. For example, type 0x0402 reports FCRAM even though
						// SDRAM's bit 0x0002 is also set, and 0 gives Unknown.
						if ((mem.Type & 0x0400) == 0x0400) return MemoryType.FCRAM;
						if ((mem.Type & 0x0800) == 0x0800) return MemoryType.FCRAM_DDR;
						if ((mem.Type & 0x0002) == 0x0002) return MemoryType.SDRAM;
						if ((mem.Type & 0x0100) == 0x0100) return MemoryType.SDRAM_DDR;
						if ((mem.Type & 0x0080) == 0x0080) return MemoryType.SGRAM;
						if ((mem.Type & 0x0040) == 0x0040) return MemoryType.SGRAM_32Mb;
						if ((mem.Type & 0x0200) == 0x0200) return MemoryType.SGRAM_DDR;
						if ((mem.Type & 0x0020) == 0x0020) return MemoryType.SGRAM_LVTTL_16Mb;
						if ((mem.Type & 0x0010) == 0x0010) return MemoryType.SGRAM_LVTTL_8Mb;
						if ((mem.Type & 0x0008) == 0x0008) return MemoryType.SGRAM_SSTL_16Mb;
						if ((mem.Type & 0x0004) == 0x0004) return MemoryType.SGRAM_SSTL_8Mb;
						if ((mem.Type & 0x0001) == 0x0001) return MemoryType.WRAM;

						return MemoryType.Unknown;
					}
				}
#endregion
			}
#endregion

#region Methods
			/// <summary>
			/// Constructs and validates a new view on every call.
			/// </summary>
			public static IMemoryInfo FromAdapter(IPowerDeskCompatibleAdapter adapter)
			{
				return new IMemoryInfoImpl(adapter);
			}

			public static IMemoryInfo FromSerializedObject(object data)
			{
				if(data == null)
				{
					throw new ArgumentNullException("data");
				}

				// Accepts only the exact private view type, returned without revalidation.
				if(data.GetType().Equals(typeof(IMemoryInfoImpl)))
				{
					return (IMemoryInfo)data;
				}
				
				throw new ApplicationException("Unknown serialized type");
			}
#endregion
		}
#endregion
	}
}
