/*
 * Runs a tray icon as a lifetime plug-in. Initialize subscribes to settings changes, Start sets up
 * the icon and its mouse handlers, and Stop hides the icon and unsubscribes. The stored show-icon
 * preference is re-applied on each settings change. The icon appears only when a compatible
 * adapter exists and the current user may use the UI.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

public partial class QuickDeskTray : MarshalByRefObject, ILifetimePlugIn, IQuickDeskIcon
{
	#region ILifetimePlugIn Members

	bool ILifetimePlugIn.Initialize()
	{
		SettingsEvents.SettingChanged += new EventHandler(this.HandleReloadSettingsHandler);	//Register to QuickDesk Settings Update
		return true;
	}

	bool ILifetimePlugIn.Start()
	{
		trayIcon.Icon = SolvitraResourceReader.ReadIcon(Assembly.GetExecutingAssembly (), "Matrox.ico");
		trayIcon.Text = StaticManagers.StringManager.GetString("QuickDesk.Icon.Caption");
		trayIcon.ContextMenu = contextMenu;
		((IQuickDeskIcon)this).Visible = (bool) UserSettings.SettingsEditor.GetSetting("QuickDesk.ShowIcon", true);

		trayIcon.MouseDown += new MouseEventHandler(this.HandleMouseDownHandler);
		trayIcon.DoubleClick += new EventHandler(this.HandleDoubleClickHandler);
		return true;
	}

	void ILifetimePlugIn.Stop()
	{
		trayIcon.Visible = false;
		// A fresh delegate for the same method on this instance compares equal, so this removes
		// the one added in Initialize.
		SettingsEvents.SettingChanged -= new EventHandler(this.HandleReloadSettingsHandler);	//Unregister 
	}
	#endregion

	#region IQuickDeskIcon Members

	bool IQuickDeskIcon.Visible
	{
		get { return trayIcon.Visible; }
		set 
		{
			// The preference is saved before the adapter and access checks, so it is kept even
			// when the icon is forced hidden.
			UserSettings.SettingsEditor.SetSetting("QuickDesk.ShowIcon", value);
			trayIcon.Visible = value && (PowerDeskCompatibleAdapter.All.Length > 0) && GetSetListAvailability();
		}
	}
	#endregion

	private bool GetSetListAvailability()
	{
		bool isAvailable = false;
		bool isAdmin = EnvironmentEx.CurrentUser.IsAdministrator;
		bool isLimited = (int)UserSharedSettings.AdminDefaultSettingsEditor.GetSetting("Matrox.UIAvailableForAdminOnly" ,0) == 1; 
		// For example, a non-administrator with the flag set to 1 gets false.
		isAvailable =  isAdmin || !isLimited;
		return isAvailable;
	}

	/// <summary>
	/// Rewrites the same stored value so that the adapter and access checks run again.
	/// </summary>
	private void HandleReloadSettingsHandler(object o, EventArgs e)
	{
		((IQuickDeskIcon)this).Visible = (bool)UserSettings.SettingsEditor.GetSetting("QuickDesk.ShowIcon", true);
	}

	private void HandleMouseDownHandler(object o, MouseEventArgs e)
	{
		// Clear the previous menu and build a new one
		contextMenu.Dispose();
		// Assigning to both the field and the icon lets the next press dispose the menu that is
		// currently shown.
		trayIcon.ContextMenu = contextMenu = new ContextMenu();
		
		menuState = PopulateMenu(PowerDeskPlugins.Plugins);
	}

	private void HandleDoubleClickHandler(object o, EventArgs e)
	{
		if (mainWindow != null)
			mainWindow.Activate();
	}

	public QuickDeskTray() 
	{
		contextMenu = new ContextMenu();
		trayIcon = new NotifyIcon();
		mainWindow = null;
	}
}
