namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Implement this interface to get the objectsToApply and Order of the step
	/// </summary>
	internal interface IWizardStep
	{
		IApplicable[] ObjectsToApply {get;}
		
		/// <summary>
		/// A float order lets a step be placed between existing steps.
		/// </summary>
		float ApplicationOrder {get;}

	}
}
