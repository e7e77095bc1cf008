namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// All commands have to implement this interface
	/// </summary>
	internal interface IWizardTask : IWizardStep
	{
		/// <summary>
		/// Executes the desired command
		/// </summary>
		void Execute();

		/// <summary>
		/// Undo the last command
		/// </summary>
		void Undo();
	}
}
