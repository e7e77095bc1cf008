/*
 * Adds writing and deletion of named settings to ISettingsReader. The Ex forms take an extra
 * instance argument.
 */
namespace Matrox.PowerDesk.Settings
{
	public interface ISettingsEditor: ISettingsReader
	{
		void SetSetting(string name, object value);
		void SetSettingEx(string name, object instance, object value);

		void DeleteSetting(string name);
		void DeleteSettings(string startsWith);

		void DeleteAll();
	}
}
