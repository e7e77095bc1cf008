/*
 * Contract for commands matched against a string, then run on adapters.
 */
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
    interface ISetupCommand
    {
        bool IsMatch(string command);
        bool Execute(string command, IAdapter[] adapters);
    }
}
