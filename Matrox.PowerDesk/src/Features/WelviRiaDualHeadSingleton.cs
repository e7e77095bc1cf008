/*
 * Hands out one shared IWelviRiaDualHead per adapter, always with the adapter's output 1 as
 * destination. GetInstance builds a text key from the interface type, the adapter and that output.
 * Singleton.GetInstance either returns the instance stored under that key or calls CreateWelviRia
 * to build one. The GetAllActiveInstances overloads map each active WelviRia instance back to the
 * shared dual-head instance of its adapter.
 */
using System;
using System.Collections;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Features 
{
	/// <summary>
	/// Utility class containing singletons for the WelviRia feature
	/// </summary>
	public sealed class WelviRiaDualHeadSingleton
	{
		#region Constructor
		private WelviRiaDualHeadSingleton()
		{
		}
		#endregion

		#region Public methods
		public static IWelviRiaDualHead GetInstance(IPowerDeskCompatibleAdapter adapter)
		{
			if (adapter == null)
			{
				throw new ArgumentNullException("adapter");
			}

			IOutput destOutput = Output.FromAdapter(adapter, 1);//This feature only works with Second output index
			// An adapter without an output at index 1 is rejected here.
			if (destOutput == null)
			{
				throw new ArgumentNullException("destOutput");
			}

			// The key relies on the ToString text of the adapter and the output, so objects with
			// the same text share one instance.
			string key = typeof(IWelviRiaDualHead).ToString() + adapter.ToString() + destOutput.ToString();
			string tag = key;

			SingletonCreator creator = new SingletonCreator(CreateWelviRia);
			// The outer array is the argument list; CreateWelviRia receives the inner array, with
			// the adapter at [0] and the output at [1].
			return (IWelviRiaDualHead)Singleton.GetInstance(
				tag, 
				creator, 
				new object[]{new object[]{adapter, destOutput}});
		}

		public static IWelviRiaDualHead[] GetAllActiveInstances()
		{
			ArrayList welviRiaInstances = new ArrayList();
			foreach (IWelviRia welviRiaInstance in WelviRia.GetAllActiveInstances())
			{
				// The shared instance is found by adapter alone, so it always has output 1 as
				// destination.
				welviRiaInstances.Add(GetInstance(welviRiaInstance.Adapter));
			}
			return (IWelviRiaDualHead[])welviRiaInstances.ToArray(typeof (IWelviRiaDualHead));
		}

		public static IWelviRiaDualHead[] GetAllActiveInstances(IPowerDeskCompatibleAdapter adapter)
		{
			ArrayList welviRiaInstances = new ArrayList();
			foreach (IWelviRia welviRiaInstance in WelviRia.GetAllActiveInstances(adapter))
			{
				welviRiaInstances.Add(GetInstance(welviRiaInstance.Adapter));
			}
			return (IWelviRiaDualHead[])welviRiaInstances.ToArray(typeof (IWelviRiaDualHead));
		}
		#endregion

		#region Creators
		/// <summary>
		/// The casts must match the order packed by GetInstance: adapter at index 0, output at
		/// index 1.
		/// </summary>
		public static MarshalByRefObject CreateWelviRia(object[] args)
		{
			return (MarshalByRefObject)WelviRiaDualHead.FromAdapterAndDestOutput(
				(IPowerDeskCompatibleAdapter)args[0],
				(IOutput)args[1]);
		}
		#endregion
	}
}
