/*
 * Presents display adapters with at least one display attached to the desktop as IAttachedAdapter.
 * All walks Adapter.All, keeps adapters with an attached display and converts each through
 * FromAdapter. FromAdapter returns an adapter that already implements the interface unchanged and
 * wraps any other adapter in a private serializable wrapper. The wrapper's constructor calls
 * Validate and throws ApplicationException when the adapter fails Adapter.IsValid or has no
 * attached display. Wrapper members forward to the wrapped adapter, and AttachedDisplays validates
 * again on every read.
 */
using System;

namespace Matrox.PowerDesk.Devices
{
	public sealed class AttachedAdapter
	{
		/// <summary>
		/// The private constructor prevents instances, because the class exposes only static
		/// members.
		/// </summary>
		private AttachedAdapter()
		{
		}

		public static IAttachedAdapter[] All
		{
			get
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				foreach (IAdapter adapter in Adapter.All)
				{
					// An adapter is kept when any of its displays is attached and skipped when
					// none is; a kept adapter that fails Adapter.IsValid makes FromAdapter throw.
					bool addAdapter = false;
					foreach (IDisplay display in adapter.Displays)
					{
						if (display.AttachedToDesktop)
						{
							addAdapter = true;
							break;
						}
					}
					if (addAdapter)
					{
						list.Add(FromAdapter(adapter));
					}
				}
				return (IAttachedAdapter[])list.ToArray(typeof(IAttachedAdapter));
			}
		}
		
		public static IAttachedAdapter FromAdapter(IAdapter adapter)
		{
			// An adapter that already implements the interface is returned without validation, and
			// only the wrapper path checks it.
			IAttachedAdapter attachedAdapter = adapter as IAttachedAdapter;
			if (attachedAdapter == null)
			{
				attachedAdapter = new IAttachedAdapterImpl(adapter);
			}
			return attachedAdapter;
		}

		public static IAttachedAdapter FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			// The exact type comparison rejects every other IAttachedAdapter implementation, so
			// only wrappers created in this class are accepted.
			if (data.GetType().Equals(typeof (IAttachedAdapterImpl)))
			{
				return (IAttachedAdapter)data;
			}
			else
			{
				throw new ApplicationException("Unknown serialized type");
			}
		}

		public static bool IsAttachedToDesktop(IAdapter adapter)
		{
			if (adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}
			foreach(IDisplay display in adapter.Displays)
			{
				if (display.AttachedToDesktop)
				{
					return true;
				}
			}
			return false;
		}

		internal static bool IsValid(IAttachedAdapter adapter)
		{
			// Because of short-circuiting, the displays are not examined when Adapter.IsValid
			// already fails.
			return Adapter.IsValid(adapter) && IsAttachedToDesktop(adapter);
		}

		internal static void Validate(IAttachedAdapter adapter)
		{
			if (!IsValid(adapter))
			{
				// The message uses the adapter's ToString, which for the wrapper is its UniqueId
				// followed by " (Attached)".
				throw new System.ApplicationException("Invalid adapter: " + adapter);
			}
		}

		[Serializable]
		private class IAttachedAdapterImpl: IAttachedAdapter
		{
			public IAttachedAdapterImpl(IAdapter adapter)
			{
				if (adapter == null)
				{
					throw new ArgumentNullException("adapter");
				}
				mAdapter = adapter;
				// Validation runs after mAdapter is assigned, because IsValid reads UniqueId and
				// the displays through this wrapper's forwarding members.
				Validate(this);
			}
			
			public override string ToString()
			{
				return (mAdapter.UniqueId + " (Attached)");
			}

			/// <summary>
			/// Equality and the hash code defer to the wrapped adapter, so a wrapper compares equal
			/// to whatever its adapter compares equal to.
			/// </summary>
			public override bool Equals(object src)
			{
				return mAdapter.Equals(src);
			}            
			public override int GetHashCode()
			{
				return mAdapter.GetHashCode();
			}
			#region IDevice Members
			bool IDevice.Valid
			{
				get
				{
					// Validity is recomputed on each read, so it turns false once every display is
					// detached.
					return IsValid(this);
				}
			}
			#endregion

#region IAdapter Members
			string IAdapter.UniqueId
			{
				get
				{
					return mAdapter.UniqueId;
				}
			}

			IDisplay [] IAdapter.Displays
			{
				get
				{
					return mAdapter.Displays;
				}
			}

			string IAdapter.Description
			{
				get
				{
					return mAdapter.Description;
				}
			}

			string IAdapter.PlugAndPlayId
			{
				get
				{
					return mAdapter.PlugAndPlayId;
				}
			}

			string IAdapter.VendorId
			{
				get
				{
					return mAdapter.VendorId;
				}
			}

			string IAdapter.DeviceId
			{
				get
				{
					return mAdapter.DeviceId;
				}
			}

			string IAdapter.SubSysId
			{
				get
				{
					return mAdapter.SubSysId;
				}
			}

			string IAdapter.CompleteSubSysId
			{
				get
				{
					return mAdapter.CompleteSubSysId;
				}
			}

			string IAdapter.Rev
			{
				get
				{
					return mAdapter.Rev;
				}
			}

			string IAdapter.DeviceKey
			{
				get
				{
					return mAdapter.DeviceKey;
				}
			}

			AdapterFamily IAdapter.AdapterFamily
			{
				get
				{
					return mAdapter.AdapterFamily;
				}
			}
#endregion
			#region IAttachedAdapter Members

			IAttachedDisplay [] IAttachedAdapter.AttachedDisplays
			{
				get
				{
					// Reading the attached displays throws if the adapter is no longer valid or no
					// longer attached.
					Validate(this);
					System.Collections.ArrayList list = new System.Collections.ArrayList();
					foreach (IDisplay display in mAdapter.Displays)
					{
						if (display.AttachedToDesktop)
						{
							list.Add(AttachedDisplay.FromDisplay(display));
						}
					}
					return (IAttachedDisplay[])list.ToArray(typeof(IAttachedDisplay));
				}
			}

			private IAttachedAdapter ThisAttachedAdapter
			{
				get
				{
					return this;
				}
			}
			#endregion
			/// <summary>
			/// The wrapped adapter is set once in the constructor, and every forwarding member
			/// reads it.
			/// </summary>
			private IAdapter mAdapter;
		}
	}
}
