/*
 * Wizard step that, for a compatible adapter, copies the adapter's current desktop usage mode into
 * the configuration; it adds nothing to ObjectsToApply.
 */
using Matrox.PowerDesk.Devices;
namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class StepInitializeAdapterConfiguration : IWizardTask, IWizardStep
	{
		private AdapterConfiguration mConfig;
		private float mOrder;
		/// <summary>
		/// Set after the first successful read, so later Execute calls leave the configuration
		/// alone; an incompatible adapter leaves it false and each call retries.
		/// </summary>
		private bool mInitDone;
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
				return this.mOrder;
			}
		}
		public StepInitializeAdapterConfiguration(AdapterConfiguration config, float order)
		{
			this.mConfig = config;
			this.mOrder = order;
		}
		public void Execute()
		{
			if (!this.mInitDone && PowerDeskCompatibleAdapter.IsCompatible(this.mConfig.Adapter))
			{
				IPowerDeskCompatibleAdapter pdCompatibleAdapter = PowerDeskCompatibleAdapter.FromAdapter(this.mConfig.Adapter);
				DesktopUsageModeConverter desktopUsageModeConverter = new DesktopUsageModeConverter(pdCompatibleAdapter, false);
				this.mConfig.DesktopUsageMode = desktopUsageModeConverter.CurrentDesktopUsageMode;
				this.mInitDone = true;
			}
		}
		public void Undo()
		{
		}
	}
}
