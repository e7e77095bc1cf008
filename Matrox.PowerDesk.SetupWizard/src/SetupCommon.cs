/*
 * Defines the contracts shared by setup processing. One type recognises and executes a command
 * line against adapters. The wizard steps carry objects to apply plus an order, either as tasks
 * that can be undone or as displayable pages.
 */
namespace Matrox.PowerDesk.SetupWizard
{
	using System.Windows.Forms;
	using Matrox.PowerDesk.Devices;

	internal interface ISetupCommand
	{
		bool IsMatch(string command);
		bool Execute(string command, IAdapter[] adapters);
	}

	internal interface IWizardStep
	{
		IApplicable[] ObjectsToApply
		{
			get;
		}

		float ApplicationOrder
		{
			get;
		}
	}

	internal interface IWizardTask : IWizardStep
	{
		void Execute();
		void Undo();
	}

	internal interface IWizardUIStep : IWizardStep
	{
		Control Page
		{
			get;
		}

		string Title
		{
			get;
		}

		bool ShouldBeDisplayed
		{
			get;
		}
	}
}
