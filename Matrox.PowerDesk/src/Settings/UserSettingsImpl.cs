using System;
using System.Security.Permissions;
using Matrox.PowerDesk.Features;
using Microsoft.Win32;

namespace Matrox.PowerDesk.Settings
{
	/// <summary>
	/// Provide the implementation of the access to the settings specific to the current user.
	/// </summary>
	internal class UserSettingsImpl:RegistrySettingsEditor
	{

		/// <summary>
		/// Provides access to the settings that are defaults to this user.
		/// If the settings is not present in the user key, the value is taken in the defaults.
		/// </summary>
		ISettingsReader mDefaultSettings;

		/// <summary>
		/// Constructor for the settings manager.
		/// </summary>
		public UserSettingsImpl():
			base (
			// Data is in the user space
			Registry.CurrentUser,
			@"Software\Matrox\"+ "PowerDesk" +@"\Version8\CurrentSettings")
		{
			//Default settings are in the machine space.
			mDefaultSettings = new RegistrySettingsReader(
				Registry.LocalMachine,
				@"Software\Matrox\" +"PowerDesk"+@"\Version8\DefaultSettings");
		}

		/// <summary>
		/// Get a specified setting.  If it is not found in the user key, we check in the machine key.
		/// </summary>
		/// <param name="name">The unique name of the setting.</param>
		/// <returns>The value of the requested setting if found, otherwise <tt>null</tt>.</returns>
		/// <exception cref="ArgumentNullException"><tt>name</tt> is <tt>null</tt>.</exception>
		[RegistryPermission(SecurityAction.Assert, Read="HKEY_LOCAL_MACHINE,HKEY_CURRENT_USER" )]
		public override object GetSetting(string name)
		{
			// Stays null when both lookups miss or when either one throws, so callers see a failed
			// read the same as a missing setting.
			object value=null;

			try
			{
				//first check user settings
				value = base.GetSetting(name);
				// Only a missing value falls through to the machine defaults; a stored value of
				// any kind, even false or zero, hides the default.
				if(value==null)
				{
					//if null try local machine settings
					value = mDefaultSettings.GetSetting(name);
				}
			}
			catch (Exception ex)
			{
				// Read errors are logged and swallowed instead of propagated, so a bad registry
				// key never reaches the caller.
				Log.WriteException(ex);
			}
			return value;
		}

		/// <summary>
		/// Get a specified setting.  If it is not found in the user key, we check in the LM key else return the specified default value.
		/// </summary>
		/// <param name="name">The unique name of the setting.</param>
		/// <param name="defaultValue">The default value to be returned if the setting is not found.</param>
		/// <returns>The value of the requested setting if found, otherwise <tt>defaultValue</tt>.</returns>
		/// <exception cref="ArgumentNullException"><tt>name</tt> is <tt>null</tt>.</exception>
		public override object GetSetting(string name, object defaultValue)
		{
			// Goes through the override above, so the user key, then the machine defaults, are
			// both tried before defaultValue is used.
			object value =	GetSetting(name);
			if (value==null)
			{
				value = defaultValue;
			}
			return value;

		}

		/// <summary>
		/// Get a attached to a specific device setting.  The key is first search in the User Software
		/// then the LM and finnaly return null if not found.
		/// </summary>
		/// <param name="name">Name of the settings</param>
		/// <param name="instance">The opaque pointer uniquely identifying the device</param>
		/// <returns>The value of the settings or <tt>null</tt> if the setting is not found.</returns>
		public override object GetSettingEx(string name,object instance)
		{
			// The per-device lookup is not wrapped in a try block, unlike GetSetting, so
			// exceptions from it reach the caller.
			object value  = base.GetSettingEx( name, instance);
			if (value==null)
			{
				// The machine fallback uses the plain name without the instance, so every device
				// shares one machine default.
				value = mDefaultSettings.GetSetting( name);
			}
			return value;
		}

		/// <summary>
		/// Get a specified setting attached to a specific object. The key is first search in the User Software
		/// then the LM and finnaly return the specified default value if not found.
		/// </summary>
		/// <param name="name">Name of the settings</param>
		/// <param name="instance">The object instance to which the setting is attached.</param>
		/// <param name="defaultValue">The default value to be returned if the setting is not found.</param>
		/// <returns>The value of the requested setting if found, otherwise <tt>defaultValue</tt>.</returns>
		public override object GetSettingEx(string name, object instance, object defaultValue)
		{
			// Calls the two-argument override, so the user, then machine, order holds before
			// defaultValue applies.
			object value =	GetSettingEx(name,instance);
			if (value==null)
			{
				value = defaultValue;
			}
			return value;
		}
	}
}
