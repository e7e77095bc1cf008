/*
 * Reads named settings as object. The overloads add a defaultValue argument, an instance argument,
 * or both.
 */
namespace Matrox.PowerDesk.Settings
{
	public interface ISettingsReader
	{
		object GetSetting(string name);
		object GetSetting(string name, object defaultValue);
		object GetSettingEx(string name, object instance);
		object GetSettingEx(string name, object instance, object defaultValue);
	}
}
