/*
 * Setup command contract: IsMatch tests a command string, and Execute runs it against the given
 * adapters and returns a bool.
 */
namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal interface ISetupCommand
	{
		bool IsMatch(string command);
		bool Execute(string command, Matrox.PowerDesk.Devices.IAdapter[] adapters);
	}
}
