/*
 * Runs the wizard's apply phase. The given steps are sorted by ApplicationOrder through
 * StepComparerByOrder, and their IApplicable objects are gathered in that order. A batch goes to
 * Applier.Apply whenever a step is marked ApplyNow, and one last call sends the rest.
 * AdapterConfiguration is a cloneable per-adapter settings record, and WizardConfiguration holds
 * wizard flags and the WizardSteps selection.
 */
using System;
using System.Collections;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class StepApplyChanges : IWizardTask
	{
		float mOrder;
		IWizardStep[] mWizardSteps;
		public StepApplyChanges( IWizardStep[] wizardSteps, float order )
		{
			// The array is cloned so the in-place sort in Execute reorders this copy, not the
			// caller's array; the step objects themselves are shared.
			mWizardSteps = (IWizardStep[])wizardSteps.Clone();
			mOrder = order;
		}

		#region IWizardTask Members

		public IApplicable[] ObjectsToApply
		{
			get
			{
				// Contributes no objects of its own; its work happens in Execute.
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
			ArrayList objectsToApply = new ArrayList();

			Array.Sort(mWizardSteps, new StepComparerByOrder());

			foreach (IWizardStep curWizardStep in mWizardSteps)
			{
				Attribute[] attributes = Attribute.GetCustomAttributes( curWizardStep.GetType() );
				bool applyNow = false;
				// Only the first ApplyNowAttribute found is read; a step without one is batched
				// with later steps.
				foreach ( Attribute att in attributes )
				{
					ApplyNowAttribute applyNowAtt = att as ApplyNowAttribute;
					if ( applyNowAtt != null )
					{
						applyNow = applyNowAtt.GetApplyNow();
						break;
					}
				}

				IApplicable[] applicables = curWizardStep.ObjectsToApply;
				if ( applicables != null)
				{
					// A null list is skipped, and the step's objects join the batch before the
					// ApplyNow check, so a flagged step's own objects go out with everything
					// pending from earlier steps.
					objectsToApply.AddRange( applicables );
				}
				if ( applyNow )
				{
					// For steps A, B (ApplyNow), C in sorted order, this call gets A's and B's
					// objects and the final call gets C's.
					Applier.Apply( this, (IApplicable[])objectsToApply.ToArray( typeof(IApplicable)) );
					applyNow = false;				
					objectsToApply.Clear();
				}
			}

			// Sends whatever remains after the last flush; this runs even when the batch is empty.
			Applier.Apply( this, (IApplicable[])objectsToApply.ToArray( typeof(IApplicable)) );
		}

		public void Undo()
		{
		}
		#endregion
	}

	internal class StepComparerByOrder : IComparer
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
            IWizardStep xStep = x as IWizardStep;
            IWizardStep yStep = y as IWizardStep;

            // Null or non-step entries sort before real steps and compare equal to each other.
            if (xStep == null)
            {
                if ( yStep == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if( yStep == null  )
                {
                    return 1;
                }
            }

            // Multiplying by 1000 before the cast keeps differences down to 0.001; smaller ones
            // truncate to 0. Example: orders 2.5 and 2.25 give 250, while 1.0005 and 1.0 give 0
            // and count as equal.
            return (int)((xStep.ApplicationOrder-yStep.ApplicationOrder)*1000);
		}

		#endregion
	}
	#region AdapterConfiguration class
	[Serializable]
	internal class AdapterConfiguration : ICloneable
	{
		public readonly Matrox.PowerDesk.Devices.IMatroxAdapter          Adapter;
		public          MonitorCombination                     Monitors;
		public          ConnectionDiagram                      Diagram;
		public          Mode[]                                         Modes            = new Mode[0];
		public          Matrox.PowerDesk.Devices.TVStandard[]            TvStandards      = new Matrox.PowerDesk.Devices.TVStandard[0];
		public          Matrox.PowerDesk.Devices.DesktopUsageMode        DesktopUsageMode;

		public AdapterConfiguration(Matrox.PowerDesk.Devices.IMatroxAdapter adapter)
		{
			if (adapter == null)
				throw new ArgumentNullException("adapter");

			// Adapter is set only here, after the null check, and Clone passes the same adapter
			// on.
			this.Adapter = adapter;
		}

		#region ICloneable Members

		/// <summary>
		/// Modes and TvStandards get new arrays while the other fields are assigned as they are, so
		/// replacing entries in the copy's arrays leaves the original's arrays unchanged.
		/// </summary>
		public object Clone()
		{
			AdapterConfiguration adapterCopy = new AdapterConfiguration(this.Adapter);
			adapterCopy.Monitors = this.Monitors;
			adapterCopy.Diagram = this.Diagram;
			adapterCopy.DesktopUsageMode = this.DesktopUsageMode;
			adapterCopy.Modes = (Mode[])this.Modes.Clone();
			adapterCopy.TvStandards = (Matrox.PowerDesk.Devices.TVStandard[])this.TvStandards.Clone();

			return adapterCopy;
		}

		#endregion
	}
	#endregion AdapterConfiguration class
	#region WizardConfiguration class
	internal class WizardConfiguration
	{
		public bool          RebootRequired;
		public bool          ShutdownRequired;
		public bool          SwitchToValidConfigRequired;
		/// <summary>
		/// Defaults are all steps selected and proceeding allowed; the three required flags start
		/// false.
		/// </summary>
		public WizardSteps      WizardSteps = Matrox.PowerDesk.UI.SetupWizard.WizardSteps.All;
		public bool             WizardCanProceed = true;
	}	
	#endregion WizardConfiguration class
}
