/*
 * Seeds the adapter configuration with the adapter's current desktop usage mode, read through a
 * DesktopUsageModeConverter, the first time Execute runs on a PowerDesk-compatible adapter.
 */
#region using directives ////////////////////////////////////////////////////////////////////////
using System.Windows.Forms;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
#endregion

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepInitializeAdapterConfiguration : IWizardTask
	{
		private AdapterConfiguration mConfig;
		private float mOrder;
		private bool mInitDone;

		public StepInitializeAdapterConfiguration(AdapterConfiguration config, float order)
		{
			mConfig = config;
			mOrder = order;
		}

		#region IWizardTask Members

		public IApplicable[] ObjectsToApply
		{
			get 
			{
				return new IApplicable[0];
			}

		}

		public float ApplicationOrder
		{
			get 
			{
				return mOrder;
			}
		}

		public void Execute()
		{
			// After one successful read mInitDone stays true, so later Execute calls leave
			// DesktopUsageMode as it is; while the adapter is not compatible nothing is set, and
			// the next call tries again.
			if (!mInitDone && PowerDeskCompatibleAdapter.IsCompatible(mConfig.Adapter))
			{
				IPowerDeskCompatibleAdapter adapater = PowerDeskCompatibleAdapter.FromAdapter(mConfig.Adapter);
				DesktopUsageModeConverter converter = new DesktopUsageModeConverter(adapater, false);
				mConfig.DesktopUsageMode = converter.CurrentDesktopUsageMode;
				mInitDone = true;
			}
		}

		public void Undo()
		{
			//Nothing to do
		}
		#endregion
	}
}
