using System;
using System.Collections;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Static entry point that wraps adapters made by Matrox which drive at least one display
	/// attached to the desktop. The private constructor keeps it from being instantiated.
	/// </summary>
	public sealed class MatroxAttachedAdapter
	{
		private MatroxAttachedAdapter()
		{
		}

		/// <summary>
		/// Builds a new array on every get; it is empty, never null, when no adapter qualifies.
		/// </summary>
		public static IMatroxAttachedAdapter[] All
		{
			get
			{
				ArrayList adapters = new ArrayList();

				foreach (IAttachedAdapter adapter in AttachedAdapter.All)
				{
					if (MatroxAdapter.IsMatrox(adapter))
					{
						adapters.Add(FromAdapter(adapter));
					}
				}

				return (IMatroxAttachedAdapter[])adapters.ToArray(typeof(IMatroxAttachedAdapter));
			}
		}

		/// <summary>
		/// An adapter that already implements IMatroxAttachedAdapter is returned as is; any other
		/// adapter is wrapped, which throws if it is not Matrox or not attached.
		/// </summary>
		public static IMatroxAttachedAdapter FromAdapter(IAdapter adapter)
		{
			IMatroxAttachedAdapter matroxAdapter = adapter as IMatroxAttachedAdapter;

			if (matroxAdapter == null)
			{
				matroxAdapter = new IMatroxAttachedAdapterImpl(adapter);
			}

			return matroxAdapter;
		}

		public static IMatroxAttachedAdapter FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			if (data.GetType().Equals(typeof(IMatroxAttachedAdapterImpl)))
			{
				return (IMatroxAttachedAdapter)data;
			}

			throw new ApplicationException("Unknown serialized type");
		}

		/// <summary>
		/// Valid when the adapter is a valid Matrox adapter and drives a display attached to the
		/// desktop.
		/// </summary>
		internal static bool IsValid(IMatroxAdapter adapter)
		{
			return MatroxAdapter.IsValid(adapter) && AttachedAdapter.IsAttachedToDesktop(adapter);
		}

		internal static void Validate(IMatroxAdapter adapter)
		{
			if (!IsValid(adapter))
			{
				throw new ApplicationException("Invalid adapter: " + adapter);
			}
		}

		[Serializable]
		private class IMatroxAttachedAdapterImpl : IMatroxAttachedAdapter
		{
			private IAdapter mAdapter;

			public IMatroxAttachedAdapterImpl(IAdapter adapter)
			{
				if (adapter == null)
				{
					throw new ArgumentNullException("adapter");
				}

				mAdapter = adapter;

				MatroxAttachedAdapter.Validate(this);
			}

			public override string ToString()
			{
				return mAdapter.UniqueId + " (Matrox & Attached)";
			}

			public override bool Equals(object src)
			{
				return mAdapter.Equals(src);
			}

			public override int GetHashCode()
			{
				return mAdapter.GetHashCode();
			}

			#region IDevice implementation
			bool IDevice.Valid
			{
				get { return MatroxAttachedAdapter.IsValid(this); }
			}
			#endregion

			#region IAdapter implementation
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

			#region IMatroxAdapter implementation
			IMatroxDisplay[] IMatroxAdapter.MatroxDisplays
			{
				get
				{
					MatroxAttachedAdapter.Validate(this);
					return MatroxAdapter.FromAdapter(mAdapter).MatroxDisplays;
				}
			}
			#endregion

			#region IAttachedAdapter implementation
			IAttachedDisplay[] IAttachedAdapter.AttachedDisplays
			{
				get
				{
					MatroxAttachedAdapter.Validate(this);
					return AttachedAdapter.FromAdapter(mAdapter).AttachedDisplays;
				}
			}
			#endregion

			#region IMatroxAttachedAdapter implementation
			IMatroxAttachedDisplay[] IMatroxAttachedAdapter.MatroxAttachedDisplays
			{
				get
				{
					MatroxAttachedAdapter.Validate(this);

					ArrayList displays = new ArrayList();
					foreach (IDisplay display in mAdapter.Displays)
					{
						if (display.AttachedToDesktop)
						{
							displays.Add(MatroxAttachedDisplay.FromDisplay(display));
						}
					}
					return (IMatroxAttachedDisplay[])displays.ToArray(typeof(IMatroxAttachedDisplay));
				}
			}
			#endregion
		}
	}
}
