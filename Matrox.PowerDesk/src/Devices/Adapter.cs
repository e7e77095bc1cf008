using System;
using System.Collections;
using System.Runtime.InteropServices;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Provides information about a video adapter.
	/// </summary>
	/// <remarks>
	/// Most of the members of this class mimic those found in DISPLAY_DEVICE.
	/// </remarks>
	public sealed class Adapter
	{
		private Adapter( )
		{
		}

		/// <summary>
		/// Sorts displays in a particular way.
		/// </summary>
		/// <param name="info">Must contain 'reserved' filled with all the displays to sort.</param>
		private static void SortDisplays( AdapterInfo info )
		{
			// reserved holds the ArrayList built up in EnsureCachedListIsBuilt; it is turned into
			// an array ordered by AdapterDisplayIndex.
			IDisplay[] sorted = ( IDisplay[] )( ( ArrayList )info.reserved ).ToArray( typeof( IDisplay ) );
			Array.Sort( sorted, new DisplaySorter( ) );
			info.Displays = sorted;
		}

		/// <summary>
		/// Adds information to an adapter.
		/// </summary>
		/// <param name="info">Must contain 'Displays' initialized with all the displays on this adapter.</param>
		private static void FillInformation( AdapterInfo info )
		{
			Win32Display.DISPLAY_DEVICE deviceInfo = new Win32Display.DISPLAY_DEVICE( );
			deviceInfo.cb = Marshal.SizeOf( deviceInfo );
			// Walks the top-level devices until EnumDisplayDevices returns false. The first
			// non-mirroring device whose DeviceKey matches one of this adapter's displays and has
			// a non-empty DeviceID supplies the data, and the walk stops there.
			for ( int deviceIndex = 0 ; Win32Display.EnumDisplayDevices( null, deviceIndex, ref deviceInfo, 0 ); deviceIndex++ )
			{
				if ( ( deviceInfo.StateFlags & Win32Display.DISPLAY_DEVICE_MIRRORING_DRIVER ) == 0 )
				{
					foreach ( IDisplay display in info.Displays )
					{
						if ( deviceInfo.DeviceKey == display.DeviceKey && deviceInfo.DeviceID != "" )
						{
							// We found the display in the enumeration.
							// Info is about the adapter and we want adapter level information.
							info.Description = deviceInfo.DeviceString;
							info.PlugAndPlayId = deviceInfo.DeviceID;
							info.DeviceKey = deviceInfo.DeviceKey;

							string deviceId = deviceInfo.DeviceID;
							// The ID fields start empty so that a tag missing from the hardware ID
							// leaves "" rather than null.
							info.VendorId = "";
							info.DeviceId = "";
							info.SubSysId = "";
							info.Rev = "";

							// The tags are found without regard to case, but the characters copied
							// keep their original case. For example,
							// "PCI\VEN_102B&DEV_0525&SUBSYS_..." gives VendorId "102B" and
							// DeviceId "0525". If fewer characters follow a tag than the fixed
							// width, Substring throws.
							if ( deviceId.ToUpper( ).IndexOf( "VEN_" ) != -1 )
							{
								info.VendorId = deviceId.Substring( deviceId.ToUpper( ).IndexOf( "VEN_" ) + 4, 4 );
							}
							if ( deviceId.ToUpper( ).IndexOf( "DEV_" ) != -1 )
							{
								info.DeviceId = deviceId.Substring( deviceId.ToUpper( ).IndexOf( "DEV_" ) + 4, 4 );
							}
							if ( deviceId.ToUpper( ).IndexOf( "SUBSYS_" ) != -1 )
							{
								info.SubSysId = deviceId.Substring( deviceId.ToUpper( ).IndexOf( "SUBSYS_" ) + 7, 4 );
							}
							if ( deviceId.ToUpper( ).IndexOf( "REV_" ) != -1 )
							{
								info.Rev = deviceId.Substring( deviceId.ToUpper( ).IndexOf( "REV_" ) + 4, 2 );
							}
							return;
						}
					}
				}
			}
		}

		#region Private Sorting Code

		/// <summary>
		/// Gets a list of all installed video adapters.
		/// </summary>
		public static IAdapter[] All
		{
			get
			{
				// The cache is built once, on first use, and never rebuilt, so adapters added
				// later do not appear. The build takes no lock.
				EnsureCachedListIsBuilt( );
				// Returns a fresh array each time, so callers can sort or change it without
				// touching the cache.
				return ( IAdapter[] )sAdapters.ToArray( typeof( IAdapter ) );
			}
		}

		public static void SortAdapters( IAdapter[] adapters )
		{
			Array.Sort( adapters, new AdapterSorter( ) );
		}

		private static void EnsureCachedListIsBuilt( )
		{
			if ( sAdapterInfo == null )
			{
				sAdapterInfo = new Hashtable( );

				sAdapters = new ArrayList( );

				// First build all the display lists for each adapter.
				foreach ( IDisplay display in Display.All )
				{
					IAdapter adapter = display.Adapter;
					// Adapters are keyed by UniqueId through Equals and GetHashCode, so displays
					// that report the same adapter are grouped under one entry. sAdapters keeps
					// the order in which adapters were first seen.
					if ( sAdapterInfo[ adapter ] == null )
					{
						sAdapters.Add( adapter );
						sAdapterInfo[ adapter ] = new AdapterInfo( );
					}
					AdapterInfo info = ( AdapterInfo )sAdapterInfo[ adapter ];
					( ( ArrayList )info.reserved ).Add( display );
				}

				// Now sort the displays on the adapters and fill in
				// adapter specific information.
				foreach ( IAdapter adapter in sAdapterInfo.Keys )
				{
					AdapterInfo info = ( AdapterInfo )sAdapterInfo[ adapter ];
					// The displays must be sorted first, because FillInformation reads
					// info.Displays, which only SortDisplays sets.
					SortDisplays( info );
					FillInformation( info );
				}
			}
		}

		#endregion

		#region Serializeable IAdapter implementation

		/// <summary>
		/// Holds only the unique ID. All other data is looked up in the static cache, so a
		/// deserialized instance is only usable if its ID is present in the current cache.
		/// </summary>
		[Serializable( )]
		private class IAdapterImpl : IAdapter, IDevice
		{
			#region Private Data

			private string mUniqueId;

			#endregion

			#region Constructors

			public IAdapterImpl( string id )
			{
				if ( id == null )
				{
					throw new ArgumentNullException( "id" );
				}
				mUniqueId = id;
			}

			#endregion

			#region Convenience Accessors

			private IAdapter ThisIAdapter
			{
				get
				{
					return this;
				}
			}

			private AdapterInfo Info
			{
				get
				{
					EnsureCachedListIsBuilt( );
					// The lookup relies on Equals and GetHashCode matching the instances used as
					// keys when the cache was built.
					AdapterInfo info = ( AdapterInfo )sAdapterInfo[ this ];
					if ( info == null )
					{
						throw new ApplicationException( "Invalid adapter: " + this );
					}
					return info;
				}
			}

			#endregion

			#region System.Object overrides

			public override string ToString( )
			{
				return mUniqueId;
			}

			/// <summary>
			/// Any IAdapter with the same UniqueId is equal, not only instances of this class. The
			/// comparison is ordinal and case-sensitive.
			/// </summary>
			public override bool Equals( object src )
			{
				if ( ( src == null ) || !( src is IAdapter ) )
				{
					return false;
				}
				IAdapter thatAdapter = ( IAdapter )src;
				return mUniqueId == thatAdapter.UniqueId;
			}

			public override int GetHashCode( )
			{
				return mUniqueId.GetHashCode( );
			}

			#endregion

			#region Implementation of IDevice

			/// <summary>
			/// Determines whether this is a valid adapter object.
			/// </summary>
			/// <remarks>
			/// When an object is deserialized, the deserialization constructor always declares success.  
			/// This is when  `Valid` comes into play to catch non-existant devices and also validate existing devices.
			/// </remarks>
			bool IDevice.Valid
			{
				get
				{
					return IsValid( this );
				}
			}

			#endregion

			#region Implementation of IAdapter

			/// <summary>
			/// Gets a unique identifier for this adapter.
			/// </summary>
			string IAdapter.UniqueId
			{
				get
				{
					return mUniqueId;
				}
			}

			IDisplay[] IAdapter.Displays
			{
				get
				{
					Validate( this );
					// Returns a clone so that callers cannot reorder the cached array.
					return ( IDisplay[] )Info.Displays.Clone( );
				}
			}

			string IAdapter.Description
			{
				get
				{
					Validate( this );
					return Info.Description;
				}
			}

			string IAdapter.PlugAndPlayId
			{
				get
				{
					Validate( this );
					return Info.PlugAndPlayId;
				}
			}

			// From Win API's DISPLAY_DEVICE
			string IAdapter.VendorId
			{
				get
				{
					Validate( this );
					return Info.VendorId;
				}
			}

			string IAdapter.DeviceId
			{
				get
				{
					Validate( this );
					return Info.DeviceId;
				}
			}

			string IAdapter.DeviceKey
			{
				get
				{
					Validate( this );
					return Info.DeviceKey;
				}
			}

			string IAdapter.SubSysId
			{
				get
				{
					Validate( this );
					return Info.SubSysId;
				}
			}

			string IAdapter.CompleteSubSysId
			{
				get
				{
					Validate( this );
					// This is the subsystem part followed by the vendor part. For example,
					// SubSysId "1234" with VendorId "102B" gives "1234102B".
					return Info.SubSysId + Info.VendorId;
				}
			}

			string IAdapter.Rev
			{
				get
				{
					Validate( this );
					return Info.Rev;
				}
			}

			AdapterFamily IAdapter.AdapterFamily
			{
				get
				{
					Validate( this );
					// The vendor is compared in upper case, so the hex digits match whatever case
					// the hardware ID used. For the matched vendor, the DeviceId then selects the
					// model, and an unlisted device falls back to UnknownMatrox.
					switch ( Info.VendorId.ToUpper( ) )
					{
						case "1002":	// ATI vendor Id.
							return AdapterFamily.UnknownAti;
						case "12D2":	// Nvidia STG vendor Id.
						case "10DE":	// Nvidia vendor Id.
							return AdapterFamily.UnknownNVidia;
						case "1013":	// Crystal vendor Id.
							return AdapterFamily.UnknownCirrus;
						case "100E":
							return AdapterFamily.UnknownDiamond;
						case "105D":	// Number Nine Visual Technology vendor Id.
							return AdapterFamily.UnknownNumber9;
						case "5333":	// S3 vendor Id.
							return AdapterFamily.UnknownS3;
						case "100C":	// Tseng vendor Id.
							return AdapterFamily.UnknownTseng;
						case "102B":	// Matrox vendor Id.
							switch ( Info.DeviceId.ToUpper( ) )
							{
								case "0519":	// Millennium.
									return AdapterFamily.Millennium;
								case "051A":	// Mystique.
								case "051E":
									return AdapterFamily.Mystique;
								case "051B":	// Millennium II.
								case "051F":
									return AdapterFamily.MillenniumII;
								case "1000":	// G100
								case "1001":
									return AdapterFamily.G100;
								case "0520":	// G200
								case "0521":
									return AdapterFamily.G200;
								case "0525":	// G4xx
									return AdapterFamily.G4x0;
								case "2527":	// G550
									return AdapterFamily.G550;
								case "0527":	// Parhelia
								case "0528":
								case "2537":
								case "2538":
									return AdapterFamily.Parhelia;
								default:
									return AdapterFamily.UnknownMatrox;
							}
						default:
							return AdapterFamily.Unknown;
					}
				}
			}

			#endregion
		}

		#endregion

		#region Data Members

		private class AdapterSorter : IComparer
		{
			public int Compare( object x, object y )
			{
				return ( ( IAdapter )x ).UniqueId.CompareTo( ( ( IAdapter )y ).UniqueId );
			}
		}

		private class DisplaySorter : IComparer
		{
			public int Compare( object x, object y )
			{
				// Orders the displays on an adapter by AdapterDisplayIndex, ascending.
				return ( ( IDisplay )x ).AdapterDisplayIndex.CompareTo( ( ( IDisplay )y ).AdapterDisplayIndex );
			}
		}

		private class AdapterInfo
		{
			public IDisplay[]	Displays;
			public string		Description;
			public string		PlugAndPlayId;
			public string		VendorId = "";
			public string		DeviceId = "";
			public string		SubSysId = "";
			public string		Rev = "";
			public string		DeviceKey;
			/// <summary>
			/// Temporary store for displays while the cache is being built. After SortDisplays
			/// runs, Displays holds the sorted result.
			/// </summary>
			public object		reserved = new ArrayList( );
		}

		private static Hashtable	sAdapterInfo;
		private static ArrayList	sAdapters;

		#endregion

		#region Internal Methods

		internal static IAdapter FromUniqueId( string id )
		{
			// Does not check that the ID exists; members that call Validate throw later if it is
			// not in the cache.
			return new IAdapterImpl( id );
		}

		#endregion

		#region Unsafe Bridge For Devices

		/// <summary>
		/// Constructors an instance of IAdapter from seralized data.
		/// </summary>
		/// <param name="data">The serialized form of IAdapter.</param>
		/// <returns>An instance of IAdapter or null if the object was invalid.</returns>
		/// <exception cref="System.ArgumentNullException">data is null.</exception>
		/// <exception cref="System.ApplicationException">The data passed in is valid, but is not an IAdapter representation.</exception>
		public static IAdapter FromSerializedObject( object data )
		{
			if ( data == null )
			{
				throw new ArgumentNullException( "data" );
			}
			// Only an exact IAdapterImpl type is accepted, and the result is not checked for
			// validity here.
			if ( data.GetType( ).Equals( typeof( IAdapterImpl ) ) )
			{
				return ( IAdapter )data;
			}
			else
			{
				throw new ApplicationException( "Unknown serialized type" );
			}
		}

		internal static bool IsValid( IAdapter adapter )
		{
			EnsureCachedListIsBuilt( );
			return sAdapterInfo[ adapter ] != null;
		}

		internal static void Validate( IAdapter adapter )
		{
			if ( !IsValid( adapter ) )
			{
				throw new ApplicationException( "Invalid adapter: " + adapter );
			}
		}

		#endregion
	}
}
