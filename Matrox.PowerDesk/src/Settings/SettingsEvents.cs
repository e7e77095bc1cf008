using System;

namespace Matrox.PowerDesk.Settings
{

	/// <summary>
	/// Summary description for SettingsEvents.
	/// </summary>
	public class SettingsEvents : MarshalByRefObject
	{
		/// <summary>
		/// Event triggered when a setting has changed
		/// </summary>
		private static event EventHandler SettingsChangedInternal;

		/// <summary>
		/// Triggered when the settings have changed. The notification is typically done by giving the name of the
		/// settings that changed.
		/// </summary>
		public static event EventHandler SettingChanged
		{
			add
			{
				// All subscribers go into one static event, so handlers stay reachable until they
				// are removed.
				SettingsChangedInternal+=value;
			}
			remove
			{
				SettingsChangedInternal-=value;
			}
		}

		/// <summary>
		/// Notify other and this object that the settings have changed.
		/// </summary>
		/// <param name="sender">The object that raises the notification.</param>
		internal static void NotifySettingsChanged(Object sender)
		{
			// The null check keeps a raise with no subscribers from throwing.
			if(SettingsChangedInternal!=null)
			{
				SettingsChangedInternal(sender,new EventArgs());
			}
		}
	}
}
