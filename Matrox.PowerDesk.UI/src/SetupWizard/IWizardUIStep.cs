using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Implement this interface to get the task step (i.e. The user controls for the Wizard)
	/// </summary>
	internal interface IWizardUIStep: IWizardStep
	{
		Control Page {get;}

		string Title {get;}

		/// <summary>
		/// When false, the wizard can skip this step.
		/// </summary>
		bool ShouldBeDisplayed {get;}
	}
}
