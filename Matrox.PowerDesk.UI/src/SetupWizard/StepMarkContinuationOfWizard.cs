/*
 * For each given adapter, writes whether the setup wizard should continue to the shared user
 * settings, under "Wizard.ContinueWizard" followed by the adapter's UniqueId; it applies no
 * objects and Undo does nothing.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class StepMarkContinuationOfWizard : IWizardTask
	{
		private IMatroxAdapter[] mAdapters;
		private float mOrder;
		private bool mContinueWizard;

		public StepMarkContinuationOfWizard( IMatroxAdapter[] adapters, float order, bool continueWizard )
		{
			// Copying the array keeps later changes to the caller's array from altering which
			// adapters Execute marks.
			mAdapters = (IMatroxAdapter[])adapters.Clone();
			mOrder = order;
			mContinueWizard = continueWizard;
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
			foreach ( IMatroxAdapter adapter in mAdapters )
			{
				UserSharedSettings.SettingsEditor.SetSetting( "Wizard.ContinueWizard"+ adapter.UniqueId, mContinueWizard ); 
			}
		}

		public void Undo()
		{
		}
		#endregion
	}
}
