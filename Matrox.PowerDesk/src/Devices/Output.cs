using System;
using System.Collections;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Factory for IOutput objects: the outputs of a PowerDesk compatible adapter, numbered by
	/// the driver from 0 to OutputCount - 1.
	/// </summary>
	public sealed class Output
	{
		private Output()
		{
		}

		/// <summary>
		/// The outputs of every PowerDesk compatible adapter, built anew on each call.
		/// </summary>
		public static IOutput[] All
		{
			get
			{
				ArrayList allOutputs = new ArrayList();

				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					allOutputs.AddRange(adapter.Outputs);
				}

				return (IOutput[])allOutputs.ToArray(typeof(IOutput));
			}
		}

		/// <summary>
		/// The output at the given driver index of an adapter; throws if there is no such output.
		/// </summary>
		public static IOutput FromAdapter(IPowerDeskCompatibleAdapter adapter, int index)
		{
			return new IOutputImpl(adapter, index);
		}

		public static IOutput FromSerializedObject(object data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			if (data.GetType().Equals(typeof(IOutputImpl)))
			{
				return (IOutput)data;
			}

			throw new ApplicationException("Unknown serialized type");
		}

		internal static bool IsValid(IOutput output)
		{
			IOutputImpl impl = output as IOutputImpl;
			if (impl == null)
			{
				return output.Valid;
			}
			return impl.AdapterValid && impl.mIndex >= 0 && impl.mIndex < impl.mAdapter.OutputCount;
		}

		internal static void Validate(IOutput output)
		{
			if (!IsValid(output))
			{
				throw new ApplicationException("Invalid output: " + output);
			}
		}

		[Serializable]
		private class IOutputImpl : IOutput
		{
			internal IPowerDeskCompatibleAdapter mAdapter;
			internal int mIndex;

			public IOutputImpl(IPowerDeskCompatibleAdapter adapter, int index)
			{
				if (adapter == null)
				{
					throw new ArgumentNullException("adapter");
				}

				mAdapter = adapter;
				mIndex = index;

				Output.Validate(this);
			}

			public override string ToString()
			{
				return mAdapter.UniqueId + ", output " + mIndex;
			}

			/// <summary>
			/// Any IOutput of the same adapter with the same index is equal.
			/// </summary>
			public override bool Equals(object src)
			{
				if (src == null || !(src is IOutput))
				{
					return false;
				}

				IOutput other = (IOutput)src;
				return mIndex == other.Index && mAdapter.Equals(other.PowerDeskCompatibleAdapter);
			}

			public override int GetHashCode()
			{
				return mAdapter.GetHashCode() + mIndex.GetHashCode();
			}

			internal bool AdapterValid
			{
				get { return mAdapter.Valid; }
			}

			/// <summary>
			/// The driver's information on this output, queried anew on each call.
			/// </summary>
			private OutputInfo Info
			{
				get
				{
					Output.Validate(this);
					return new OutputInfo(mAdapter.SafeDisplay.Name, mIndex);
				}
			}

			#region IDevice implementation
			bool IDevice.Valid
			{
				get { return Output.IsValid(this); }
			}
			#endregion

			#region IOutput implementation
			bool IOutput.Supported
			{
				get { return Info.Supported; }
			}

			IPowerDeskCompatibleAdapter IOutput.PowerDeskCompatibleAdapter
			{
				get
				{
					Output.Validate(this);
					return mAdapter;
				}
			}

			IPowerDeskCompatibleMonitor IOutput.PowerDeskCompatibleMonitor
			{
				get
				{
					Output.Validate(this);
					return PowerDeskCompatibleMonitor.FromOutput(this);
				}
			}

			bool IOutput.GammaRampPresent
			{
				get { return (Info.Capabilities & OutputInfo.OUTPUTCAP_GAMMARAMP) != 0; }
			}

			bool IOutput.OverlayPresent
			{
				get { return (Info.Capabilities & OutputInfo.OUTPUTCAP_OVERLAY) != 0; }
			}

			bool IOutput.VideoRunning
			{
				get { return (Info.Properties & OutputInfo.OUTPUTPROP_VIDEO_RUNNING) != 0; }
			}

			int IOutput.Index
			{
				get { return mIndex; }
			}

			/// <summary>
			/// An output is attached when one of the adapter's displays drives it.
			/// </summary>
			bool IOutput.AttachedToDesktop
			{
				get
				{
					Output.Validate(this);

					foreach (IPowerDeskCompatibleDisplay display in mAdapter.PowerDeskCompatibleDisplays)
					{
						EnumDisplayOutputs enumDisplayOutputs = new EnumDisplayOutputs(display.Name);
						while (enumDisplayOutputs.IndexValid)
						{
							if (enumDisplayOutputs.OutputIndex == mIndex)
							{
								return true;
							}
							enumDisplayOutputs.EnumIndex++;
						}
					}
					return false;
				}
			}

			bool IOutput.UsableForDesktop
			{
				get { return (Info.Capabilities & OutputInfo.OUTPUTCAP_USABLE_FOR_DESKTOP) != 0; }
			}

			bool IOutput.UsableForFeatures
			{
				get { return (Info.Capabilities & OutputInfo.OUTPUTCAP_USABLE_FOR_FEATURES) != 0; }
			}

			bool IOutput.UsedForFeature
			{
				get { return (Info.Properties & OutputInfo.OUTPUTPROP_USED_FOR_FEATURE) != 0; }
			}

			IRamDacInfo IOutput.RamDac
			{
				get
				{
					Output.Validate(this);
					return new IRamDacInfoImpl(this);
				}
			}
			#endregion
		}

		/// <summary>
		/// The RAMDAC of an output; its frequencies are read from the driver on each access.
		/// </summary>
		[Serializable]
		private class IRamDacInfoImpl : IRamDacInfo
		{
			private IOutput mOutput;

			public IRamDacInfoImpl(IOutput output)
			{
				mOutput = output;
			}

			public override string ToString()
			{
				return mOutput.ToString();
			}

			bool IRamDacInfo.Valid
			{
				get { return mOutput.Valid; }
			}

			IOutput IRamDacInfo.Output
			{
				get { return mOutput; }
			}

			int IRamDacInfo.MaxAnalogFrequency
			{
				get { return Info.SpeedAnalog; }
			}

			int IRamDacInfo.MaxDigitalFrequency
			{
				get { return Info.SpeedDigital; }
			}

			private Matrox.PowerDesk.Escapes.RamDacInfo Info
			{
				get
				{
					Output.Validate(mOutput);
					return new Matrox.PowerDesk.Escapes.RamDacInfo(mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index);
				}
			}
		}
	}
}
