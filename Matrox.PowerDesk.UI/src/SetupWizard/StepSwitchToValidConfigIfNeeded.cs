/*
 * Moves the adapter to a usable desktop usage mode during the wizard and can add a shutdown to
 * what gets applied. Execute reads the adapter's display setup. If the first layout's width or
 * height is above 1, it picks a supported mode on the converter and flags the switch in the shared
 * WizardConfiguration. ObjectsToApply then gathers the converter's pending objects, plus a
 * ShutDownApplicable when the configuration asks for a shutdown. Execute should therefore run
 * before ObjectsToApply is read.
 */
using System.Collections;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Wizard step that switches to a valid desktop configuration when needed.
	/// </summary>
	internal class StepSwitchToValidConfigIfNeeded : IWizardTask
	{
		#region Data Member

		private DesktopUsageModeConverter mDesktopUsageModeConverter = null;

		private IPowerDeskCompatibleAdapter mAdapter = null;

		private WizardConfiguration mWizardConfiguration = null;

		private float mOrder = 0.0f;

		#endregion

		#region Public Methods

		/// <summary>
		/// Both fields are still null at this point, so both null checks always pass and each step
		/// builds its own adapter wrapper and converter.
		/// </summary>
		public StepSwitchToValidConfigIfNeeded(IMatroxAdapter adapter, float order, WizardConfiguration wizardConfiguration)
		{
			mOrder = order;
			mWizardConfiguration = wizardConfiguration;

			if (mAdapter == null)
			{
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter as IAdapter);
			}

			if (mDesktopUsageModeConverter == null)
			{
				mDesktopUsageModeConverter = new DesktopUsageModeConverter(mAdapter, false);
			}

		}

		#endregion 

		#region IWizardTask Implementation

		public IApplicable[] ObjectsToApply
		{
			get
			{
				// A new list is built on every read, so the array reflects the converter and the
				// ShutdownRequired flag as they are at the time of the call.
				ArrayList alObjects = new ArrayList();
				if (mDesktopUsageModeConverter != null)
				{
					alObjects.AddRange(mDesktopUsageModeConverter.GetObjectsToApply());
				}
				// Execute sets this flag at the Start step, so reading the property before Execute
				// can leave out the shutdown.
				if (mWizardConfiguration.ShutdownRequired)
				{
					alObjects.Add(new ShutDownApplicable());
				}

				return (IApplicable[])alObjects.ToArray(typeof(IApplicable));
			}
		}

		public float ApplicationOrder
		{
			get { return mOrder; }
		}

		public void Execute()
		{
			IPowerDeskCompatibleAdapterSettings settings = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);

			//check if desktop settings are different from the one to required...
			if(settings.DisplaySetup.oLayouts[0].iWidth > 1 || settings.DisplaySetup.oLayouts[0].iHeight > 1)
			{	
				// Reached only when the first layout is wider or taller than 1, for example 2 by
				// 1; a 1 by 1 layout skips the mode change entirely.
				ArrayList supportedDesktopUsageMode = 
					new ArrayList(mDesktopUsageModeConverter.SupportedDesktopUsageMode); 

				// Modes are tried in a fixed preference order: two-display stretch, two-display
				// stretch with features on the third output, then independent displays. If none
				// match, the mode is left unchanged but the switch is still flagged.
				if(supportedDesktopUsageMode.Contains(DesktopUsageMode.Merge2))
				{
					mDesktopUsageModeConverter.CurrentDesktopUsageMode =
						DesktopUsageMode.Merge2;
				}
				else if(supportedDesktopUsageMode.Contains(DesktopUsageMode.Merge2FeatureOnThird))
				{
					mDesktopUsageModeConverter.CurrentDesktopUsageMode =
						DesktopUsageMode.Merge2FeatureOnThird;
				}
				else if(supportedDesktopUsageMode.Contains(DesktopUsageMode.MultiDisplay))
				{
					mDesktopUsageModeConverter.CurrentDesktopUsageMode = 
						DesktopUsageMode.MultiDisplay;
				}

				mWizardConfiguration.SwitchToValidConfigRequired = true;

			}

			// Separate from the layout check: at the Start step a shutdown is requested even when
			// the mode was left alone.
			if(mWizardConfiguration.WizardSteps == WizardSteps.Start)
			{	
				mWizardConfiguration.ShutdownRequired = true; 
			}
		}

		/// <summary>
		/// Nothing is reverted, so the mode set on the converter and the flags written to the
		/// configuration stay as Execute left them.
		/// </summary>
		public void	Undo() 
		{
			
		}

		#endregion
	}

	internal class ShutDownApplicable : IApplicable
	{
		#region Data member

		ShutDownStateApplier mStateApplier= null;
		#endregion 

		#region Public Methods 
		public ShutDownApplicable()
		{
			mStateApplier = new ShutDownStateApplier();
		}

		#endregion
 
		#region IApplicable Implementation 
		IStateApplier IApplicable.StateApplier
		{
			get { return mStateApplier; }
		}

		IAttributesApplier[]  IApplicable.AttributesAppliers
		{
			get {return new IAttributesApplier[0]; } 
		}

		void IApplicable.OnCompletion(object sender, bool stateApplier, bool attributesApplied)
		{
		}
		#endregion 

		#region ShutDownStateApplier class 
		private  class ShutDownStateApplier : IStateApplier
		{
			public bool State
			{
				get { return true; }
			}

			/// <summary>
			/// State and IsDirty are constant, so this applier always reports pending work and
			/// Reset has nothing to clear.
			/// </summary>
			public bool IsDirty
			{
				get { return true; }
			}
 
			/// <summary>
			/// Test and Apply both queue the same ShutDown completion task against the first display
			/// and always report success.
			/// </summary>
			public bool Test(out ICompletionTask[] tasks)
			{
				gcDrvCompletionTask mDrvCompletionTask = new gcDrvCompletionTask();
				mDrvCompletionTask.lTaskID = (int)eEscDrvCompletionType.ShutDown;

				tasks = new ICompletionTask[1];
				tasks[0] = CompletionTask.FromDriverData(Display.All[0], mDrvCompletionTask);

				return true;
			}
			
			public bool Apply(out ICompletionTask[] tasks)
			{
				gcDrvCompletionTask mDrvCompletionTask = new gcDrvCompletionTask();
				mDrvCompletionTask.lTaskID = (int)eEscDrvCompletionType.ShutDown;

				tasks = new ICompletionTask[1];
				tasks[0] = CompletionTask.FromDriverData(Display.All[0], mDrvCompletionTask);

				return true;
			}

			public void Reset()
			{
			}
		}
		#endregion 
	}

}
