/*
 * Registry settings editor bound to the default-settings subkey under the local machine hive.
 */
namespace Matrox.PowerDesk.Settings
{
using Microsoft.Win32;

internal class AdminDefaultSettingsImpl : RegistrySettingsEditor
{
        public AdminDefaultSettingsImpl() : 
			base(Registry.LocalMachine, SettingsRegLocations.Default)
        {
        }
}
}
