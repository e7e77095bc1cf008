/*
 * Identifies display adapters from one vendor and exposes them through IMatroxAdapter, either by
 * reusing an adapter that already implements it or by wrapping one in a private delegating class.
 * All narrows Adapter.All to adapters with at least one display that MatroxDisplay.IsMatrox
 * accepts and keeps the result in a static list. IsMatrox decides by the Plug and Play ID or,
 * failing that, by the description; IsValid and Validate combine it with Adapter.IsValid. The
 * wrapper runs Validate in its constructor, so wrapping an unsuitable adapter throws.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Devices {
	/// <summary>
	/// This class represent an adapter which is made by Matrox.
	/// </summary>
	public sealed class MatroxAdapter 
	{
		#region Private members
		private const string mMatroxVendorId = "102B";
		/// <summary>
		/// Filled on the first read of All and reused by every later read; nothing here clears or
		/// rebuilds it.
		/// </summary>
		private static ArrayList sAdapterList;
		#endregion

		#region Constructors
		private MatroxAdapter()
		{
		}
		#endregion

		#region Properties
		public static IMatroxAdapter[] All
		{
			get
			{
				// Only the first call enumerates, so adapters added or removed afterwards are not
				// picked up.
				if (sAdapterList == null)
				{
					sAdapterList = new ArrayList();

					bool hasMatroxDisplay;
					// An adapter qualifies as soon as one of its displays passes
					// MatroxDisplay.IsMatrox; the inner loop stops at the first hit.
					foreach (IAdapter adapter in Adapter.All)
					{
						hasMatroxDisplay = false;
						foreach (IDisplay display in adapter.Displays)
						{
							if (MatroxDisplay.IsMatrox(display))
							{
								hasMatroxDisplay = true;
								break;
							}
						}

						if (hasMatroxDisplay)
						{
							// FromAdapter validates the wrapper with IsMatrox, so an adapter
							// accepted through its displays but rejected by IsMatrox throws here.
							sAdapterList.Add(FromAdapter(adapter));
						}
					}
				}
				// ToArray builds a new array on each call, so callers may change it without
				// touching the cached list.
				return (IMatroxAdapter[])sAdapterList.ToArray(typeof(IMatroxAdapter));
			}
		}
		#endregion

		#region Public Methods & Functions
		public static bool IsMatrox(IAdapter adapter)
		{
			if (adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}
			// An adapter that Adapter.IsValid rejects is reported as not matching rather than
			// throwing.
			if (!Adapter.IsValid(adapter))
			{
				return false;
			}
			bool isMatrox = false;
			try
			{
				//Comparing DeviceId doesn't work on NT because the adapter don't necessary follow
				//the Matrox adapter numbering rule (ex: 0401, 0501, 0521), anyway we can be pretty
				//sure the card is Matrox is any "VEN_102B" string is located within its Plug and Play ID.
				string vendorId = "VEN_" + MatroxAdapter.mMatroxVendorId;
				// Upper-casing makes the match case-insensitive: "pci\ven_102b&..." becomes
				// "PCI\VEN_102B&..." and contains the search string.
				string Id = adapter.PlugAndPlayId.ToUpper();
				if (Id.IndexOf(vendorId) != -1) //Returns true if a "VEN_102B" is located
				{
					isMatrox = true;					
				}
				else if (adapter.Description.ToUpper().IndexOf("MATROX") != -1)
				{
					// Used only when the ID lacks the vendor string: a description containing
					// MATROX in any case also counts.
					isMatrox = true;
				}
			}
			catch (Exception e){Log.WriteException(e);}
			// Any exception while reading the ID or description is logged, and the result stays
			// false.
			return isMatrox;
		}

		/// <summary>
		/// Returns the argument unchanged when it already implements IMatroxAdapter. A null
		/// argument reaches the wrapper constructor, which raises ArgumentNullException.
		/// </summary>
		public static IMatroxAdapter FromAdapter(IAdapter adapter)
		{
			IMatroxAdapter matroxAdapter = adapter as IMatroxAdapter;
			if (matroxAdapter == null)
			{
				matroxAdapter = new IMatroxAdapterImpl(adapter);
			}
			return matroxAdapter;
		}

		public static IMatroxAdapter FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			// Only the exact runtime type of the private wrapper is accepted; any other object,
			// even one implementing IMatroxAdapter, is rejected.
			if (data.GetType().Equals(typeof(IMatroxAdapterImpl)))
			{
				return (IMatroxAdapter)data;
			}
			throw new ApplicationException("Unknown serialized type");
		}

		internal static bool IsValid(IMatroxAdapter adapter)
		{
			return Adapter.IsValid(adapter) && IsMatrox(adapter);
		}
		internal static void Validate(IMatroxAdapter adapter)
		{
			if (!IsValid(adapter))
			{
				throw new ApplicationException("Invalid adapter: " + adapter);
			}
		}
		#endregion
		
		[Serializable]
		private class IMatroxAdapterImpl : IMatroxAdapter
		{
			#region Private member
			private IAdapter mAdapter;
			#endregion

			#region Constructor
			public IMatroxAdapterImpl(IAdapter adapter)
			{
				if (adapter == null)
				{
					throw new ArgumentNullException("adapter");
				}
				this.mAdapter = adapter;

				// Runs after the field is set, because the checks read the adapter through this
				// wrapper's interface members.
				MatroxAdapter.Validate(this);
			}
			#endregion
            
			#region Overriden methods from Object
			public override string ToString()
			{
				return this.mAdapter.UniqueId + " (Matrox)";
			}

			/// <summary>
			/// Equality and hashing defer to the wrapped adapter, so a wrapper hashes the same as
			/// the adapter it wraps.
			/// </summary>
			public override bool Equals(object src)
			{
				return this.mAdapter.Equals(src);
			}

			public override int GetHashCode()
			{
				return this.mAdapter.GetHashCode();
			}
			#endregion 

			#region IDevice implementation
			bool IDevice.Valid
			{
				get{return MatroxAdapter.IsValid(this);}
			}		
			#endregion

			#region IAdapter implementation
			string IAdapter.UniqueId
			{
				get{return this.mAdapter.UniqueId;}
			}

			IDisplay[] IAdapter.Displays
			{
				get{return this.mAdapter.Displays;}
			}

			string IAdapter.Description
			{
				get{return this.mAdapter.Description;}
			}

			string IAdapter.PlugAndPlayId
			{
				get{return this.mAdapter.PlugAndPlayId;}
			}

			string IAdapter.VendorId
			{
				get{return this.mAdapter.VendorId;}
			}

			string IAdapter.DeviceId
			{
				get{return this.mAdapter.DeviceId;}
			}

			string IAdapter.SubSysId
			{
				get{return this.mAdapter.SubSysId;}
			}

			string IAdapter.CompleteSubSysId
			{
				get{return this.mAdapter.CompleteSubSysId;}
			}

			string IAdapter.Rev
			{
				get{return this.mAdapter.Rev;}
			}

			string IAdapter.DeviceKey
			{
				get{return this.mAdapter.DeviceKey;}
			}

			AdapterFamily IAdapter.AdapterFamily
			{
				get{return this.mAdapter.AdapterFamily;}
			}		
			#endregion

			#region IMatroxAdapter implementation
			IMatroxDisplay[] IMatroxAdapter.MatroxDisplays
			{
				get
				{
					// Throws ApplicationException if the adapter has become invalid since
					// construction.
					MatroxAdapter.Validate(this);
					ArrayList displays = new ArrayList();
					// Every display of the adapter is converted, with no filtering.
					foreach(IDisplay display in this.mAdapter.Displays)
					{
						displays.Add(MatroxDisplay.FromDisplay(display));
					}
					return (IMatroxDisplay[])displays.ToArray(typeof(IMatroxDisplay));
				}
			}
			#endregion

			#region Private Helpers
			private IMatroxAdapter ThisIMatroxAdapter
			{
				get{return this;}
			}
			#endregion
		}
	}
}
