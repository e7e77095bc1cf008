/*
 * Moves a PowerDesk-compatible adapter whose layout is wider or taller than 1 into a supported
 * desktop usage mode and flags the wizard. The constructor wraps the adapter and creates a
 * converter. Execute then picks the new mode and sets flags on the shared WizardConfiguration.
 * ObjectsToApply returns the converter's pending objects, plus a shutdown item when
 * ShutdownRequired is set.
 */
#region using directives ////////////////////////////////////////////////////////////////////////
using System;
using System.Collections;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
#endregion

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepSwitchToValidConfigIfNeeded : IWizardTask
	{
		private DesktopUsageModeConverter mDesktopUsageModeConverter;
		private IPowerDeskCompatibleAdapter mAdapter;
		private WizardConfiguration mWizardConfiguration;
		private float mOrder;

		public StepSwitchToValidConfigIfNeeded(IMatroxAdapter adapter, float order, WizardConfiguration wizardConfiguration)
		{
			mOrder = order;
			mWizardConfiguration = wizardConfiguration;

			if (mAdapter == null)
			{
				mAdapter = PowerDeskCompatibleAdapter.FromAdapter(adapter);
			}

			if (mDesktopUsageModeConverter == null)
			{
				mDesktopUsageModeConverter = new DesktopUsageModeConverter(mAdapter, false);
			}
		}
		#region IWizardTask Members

		public IApplicable[] ObjectsToApply
		{
			get 
			{
				ArrayList objectsToApply = new ArrayList();

				if (mDesktopUsageModeConverter != null)
				{
					objectsToApply.AddRange(mDesktopUsageModeConverter.GetObjectsToApply());
				}

				if (mWizardConfiguration.ShutdownRequired)
				{
					objectsToApply.Add(new ShutDownApplicable());
				}

				// Converter objects come first and the shutdown item last. ShutdownRequired is
				// read on each access, so the result depends on whether it was set before the
				// call.
				return (IApplicable[])objectsToApply.ToArray(typeof(IApplicable));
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
			IPowerDeskCompatibleAdapterSettings configuration = PowerDeskCompatibleAdapterSettings.FromAdapter(mAdapter);
			// Only the first layout is examined. Preference is SmartDual, then MultiBox, then
			// Extended; a supported list holding Extended but neither of the other two selects
			// Extended.
			if(configuration.DisplaySetup.oLayouts[0].iWidth > 1 || configuration.DisplaySetup.oLayouts[0].iHeight > 1)
        	{
				ArrayList configurationSupport = new ArrayList(mDesktopUsageModeConverter.SupportedDesktopUsageMode);
        		if(configurationSupport.Contains(DesktopUsageMode.SmartDual)) { 
        			// Spanned support is available
					mDesktopUsageModeConverter.CurrentDesktopUsageMode = DesktopUsageMode.SmartDual; 
            	} 
            	else if(configurationSupport.Contains(DesktopUsageMode.MultiBox)) { 
            		mDesktopUsageModeConverter.CurrentDesktopUsageMode = DesktopUsageMode.MultiBox; 
            	} 
            	else if(configurationSupport.Contains(DesktopUsageMode.Extended)) {
            		// Only Clone and Extended are available, fallback to extended  
            		mDesktopUsageModeConverter.CurrentDesktopUsageMode = DesktopUsageMode.Extended; 
            	} 

                // Set even when none of the three modes is supported, in which case the current
                // mode is left unchanged.
                mWizardConfiguration.SwitchToValidConfigRequired = true;
            }	

			if(mWizardConfiguration.WizardSteps == WizardSteps.Start)
			{
				mWizardConfiguration.ShutdownRequired = true;
			}
		}

		public void Undo()
		{
			//Nothing to do.	
		}

		#endregion

	}
}
