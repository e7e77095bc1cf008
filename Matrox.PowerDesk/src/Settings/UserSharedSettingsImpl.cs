using System;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Settings
{

	/// <summary>
	/// Provide the implementation of the access to the settings specific to the current user and shared among other.
	/// </summary>
	internal class UserSharedSettingsImpl:FileSettingsEditor
	{
		/// <summary>
		/// Must match the machine default path used by UserSettingsImpl so both kinds of settings
		/// fall back to the same defaults.
		/// </summary>
		private const string DefaultSettingRegLocation = @"Software\Matrox\PowerDesk\Version8\DefaultSettings";

		/// <summary>
		/// Provides access to the settings that are defaults to this user.
		/// If the settings is not present in the userShared key, the value is taken in the defaults.
		/// </summary>
		ISettingsReader mDefaultSettings;


		/// <summary>
		/// Constructor for the settings manager.
		/// </summary>
		public UserSharedSettingsImpl():
			base (
			// Data is in the user space
			UserSharedDirectories.CurrentPowerDesk.FullName + @"\UserSharedSettings.dat")
		{
			//Default settings are in the machine space.
			mDefaultSettings = new RegistrySettingsReader(
				Registry.LocalMachine,
				DefaultSettingRegLocation);
		}

		/// <summary>
		/// Get a specified setting.  If it is not found in the user key, we check in the machine key.
		/// </summary>
		/// <param name="name">The unique name of the setting.</param>
		/// <returns>The value of the requested setting if found, otherwise <tt>null</tt>.</returns>
		/// <exception cref="ArgumentNullException"><tt>name</tt> is <tt>null</tt>.</exception>
		[RegistryPermission(SecurityAction.Assert, Read="HKEY_LOCAL_MACHINE" )]
		public override object GetSetting(string name)
		{
			// Only a null from the file store falls back to the machine registry; no exceptions
			// are caught here, unlike UserSettingsImpl.GetSetting.
			object value= base.GetSetting(name);
			if(value==null)
			{
				// Only this single-argument read falls back to the machine defaults; other
				// overloads behave as the file store defines them.
				value = mDefaultSettings.GetSetting(name);
			}
			return value;
		}
	}
}
