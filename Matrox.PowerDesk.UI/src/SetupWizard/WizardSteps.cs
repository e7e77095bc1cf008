namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Specifies the type of steps.
	/// </summary>
	public enum WizardSteps
	{	///Specifies the steps for which we need to complete the wizard.
		/// <summary>
		/// Values start at 1, so zero is not a valid step.
		/// </summary>
		All	=	1,
		///	Specifies the starting step of the wizard.
		Start	=	2,
		///Specifies the Ending step of the wizard.
		End		=	3
	}
}
