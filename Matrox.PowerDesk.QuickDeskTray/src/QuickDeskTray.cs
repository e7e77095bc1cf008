using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

public partial class QuickDeskTray : MarshalByRefObject, IServiceLifecycle, IPowerDeskQuickDesk
{
	#region IServiceLifecycle Members

	bool IServiceLifecycle.Initialize()
	{
		ApplicationHook.e(new EventHandler(this.HandleReloadSettingsHandler));	//Register to QuickDesk Settings Update
		return true;
	}

	bool IServiceLifecycle.Start()
	{
		trayIcon.Icon = ResourceLoader.a(Assembly.GetExecutingAssembly (), "Matrox.ico");
		trayIcon.Text = ResourceCatalog.a.GetString("QuickDesk.Icon.Caption");
		trayIcon.ContextMenu = contextMenu;
		((IPowerDeskQuickDesk)this).Visible = (bool) ((SettingsStore) SettingsProvider.a()).GetSetting("QuickDesk.ShowIcon", true);

		trayIcon.MouseDown += new MouseEventHandler(this.HandleMouseDownHandler);
		trayIcon.DoubleClick += new EventHandler(this.HandleDoubleClickHandler);
		return true;
	}

	void IServiceLifecycle.Stop()
	{
		// Hiding the icon before unregistering keeps it from lingering in the tray after stopping.
		trayIcon.Visible = false;
		ApplicationHook.f(new EventHandler(this.HandleReloadSettingsHandler));	//Unregister 
	}
	#endregion

	#region IPowerDeskQuickDesk Members

	bool IPowerDeskQuickDesk.Visible
	{
		get { return trayIcon.Visible; }
		set 
		{
			SettingsProvider.a().SetSetting("QuickDesk.ShowIcon", value);
			// The saved preference keeps the requested value even when the icon stays hidden
			// because no display path exists or the interface is restricted to administrators.
			trayIcon.Visible = value && (ProgramPaths.a().Length > 0) && GetSetListAvailability();
		}
	}
	#endregion

	private bool GetSetListAvailability()
	{
		bool isAvailable = false;
		bool isAdmin = AccessPolicy.a().a();
		// Only a stored value of exactly 1 restricts the interface; a missing value reads as 0.
		bool isLimited = (int)((SettingsStore) MachineSettings.b()).GetSetting("Matrox.UIAvailableForAdminOnly" ,0) == 1; 
		isAvailable =  isAdmin || !isLimited;
		return isAvailable;
	}

	private void HandleReloadSettingsHandler(object o, EventArgs e)
	{
		((IPowerDeskQuickDesk)this).Visible = (bool)((SettingsStore) SettingsProvider.a()).GetSetting("QuickDesk.ShowIcon", true);
	}

	private void HandleMouseDownHandler(object o, MouseEventArgs e)
	{
		// Clear the previous menu and build a new one
		((Component) contextMenu).Dispose();
		// The new menu is assigned to both the field and the icon so the next click disposes the
		// menu actually shown.
		trayIcon.ContextMenu = contextMenu = new ContextMenu();
		
		menuState = PopulateMenu(MenuSource.a());
	}

	private void HandleDoubleClickHandler(object o, EventArgs e)
	{
		// Double-clicking does nothing until a main window has been assigned.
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
