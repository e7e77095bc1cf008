/*
 * Exposes one control-panel entry through the quick menu, the hotkey system and the command line,
 * and all three end in ShowPanel. The administrator restriction in UIShouldBeDisplayed hides the
 * menu item, drops the hotkey and stops ShowPanel from opening anything. ShowPanel keeps at most
 * one FormControlPanel: it creates one or brings the existing one to the front. The Closed handler
 * disposes and forgets the panel, so the next request builds a new one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.QuickDesk;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.UI
{
    /// <summary>
    /// Singleton entry point for the panel.
    /// </summary>
	[Serializable]
	[QuickDesk.Family("Panel")]
	[Order(1f)]
	[QuickDesk.DefaultItem(true)]
	public class PanelEntryPoint: MarshalByRefObject, IQuickDeskPlugIn, IQuickDeskItem, ICommandLine, IHotkeysPlugIn, IHotkeysItem
	{
		public PanelEntryPoint()
		{
			// The hotkey list is fixed here once per instance, while the quick-menu list in Items
			// is recomputed on every read.
			if (UIShouldBeDisplayed)
			{
				mHotkeysItems = new IHotkeysItem[] {this};
			}
			else
			{
				mHotkeysItems = new IHotkeysItem[0];
			}
		}

		/// <summary>
		/// Returning null gives this remoted object an unlimited lease, so its lifetime is not
		/// ended by lease expiry.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region IQuickDeskPlugIn Members

		IQuickDeskItem[] IQuickDeskPlugIn.Items
		{
			get
			{
				IQuickDeskItem[] items = null;

				if (UIShouldBeDisplayed)
				{
					items					= new IQuickDeskItem[1];
					items[0]				= this;
				}
				else
				{
					items					= new IQuickDeskItem[0];
				}

				return items;
			}
		}
		#endregion

		#region IQuickDeskItem Members
		string IQuickDeskPlugIn.Caption
		{
			get { return ""; }
		}
		string IQuickDeskItem.Name
		{
			get { return StaticManagers.StringManager.GetString("PanelManager.Name"); }
		}

		string IQuickDeskItem.Description
		{
			get { return StaticManagers.StringManager.GetString("PanelManager.Description"); }
		}

		bool IQuickDeskItem.Enabled
		{
			get { return true; }
		}

		bool IQuickDeskItem.Checked
		{
			get { return false; }
			set {}
		}

        Icon IQuickDeskItem.Icon
        {
            get
            {
                return null;
            }
        }

		IQuickDeskItem[] IQuickDeskItem.SubItems
		{
			get {return new IQuickDeskItem[0];}
		}

		/// <summary>
		/// Quick-menu activation, the hotkey in IHotkeysItem.Activate and the command line all hand
		/// ShowPanel to SingletonThread.Invoke with no arguments.
		/// </summary>
		void IQuickDeskItem.Activate()
		{
			SingletonThread.Invoke(new SingletonInvoke(ShowPanel), (object[]) null);
		}

		#endregion
		#region ICommandLine Members

		void ICommandLine.ParseCommandLine(string[] args)
		{
			foreach (string arg in args)
			{
				// Matching ignores case, so /PANEL and -Panel both match. Each matching argument
				// triggers an activation, and a repeat only brings the open panel forward.
				string lowerCase = arg.ToLower();

				if (lowerCase.CompareTo("/panel") == 0 ||
					lowerCase.CompareTo("-panel") == 0)
				{
					((IQuickDeskItem)this).Activate();
				}
			}
		}

		#endregion
		#region IHotkeysPlugIn Members

		bool IHotkeysPlugIn.Start(IHotkeysManager manager)
		{
			// Null is rejected here, and Stop clears the stored manager again.
			if (manager == null) { throw new ArgumentNullException("manager"); }

			mManager = manager;
			return true;
		}

		bool IHotkeysPlugIn.Stop()
		{
			mManager = null;
			return true;
		}

		IHotkeysItem[] IHotkeysPlugIn.Items
		{
			// A copy is returned so callers cannot change the array built in the constructor.
			get { return (IHotkeysItem[]) mHotkeysItems.Clone(); }
		}

		string IHotkeysPlugIn.Caption
		{
			get { return StaticManagers.StringManager.GetString("HotkeysPlugin.Panel.Caption"); }
		}

		string IHotkeysPlugIn.PluginDescriptor
		{
			get { return "Panel"; }
		}

		#endregion
		#region IHotkeysItem Members

		string IHotkeysItem.Name
		{
			get { return StaticManagers.StringManager.GetString("HotkeysItem.Panel.Show.Name"); }
		}

		string IHotkeysItem.Description
		{
			get { return StaticManagers.StringManager.GetString("HotkeysItem.Panel.Show.Description"); }
		}

		string IHotkeysItem.ItemDescriptor
		{
			get { return "ShowPanel"; }
		}

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get { return new IHotkeysItem[0]; }
		}

		bool IHotkeysItem.Supported
		{
			get { return true; }
		}

		void IHotkeysItem.Activate()
		{
			SingletonThread.Invoke(new SingletonInvoke(ShowPanel), (object[]) null);
		}

		#endregion

		private delegate void SingletonInvoke();

		IHotkeysItem[] mHotkeysItems;

		FormControlPanel mControlPanel = null;
		IHotkeysManager mManager = null;

		private void FormControlPanel_Closed(object sender, EventArgs e)
		{
			// Disposing the panel and clearing the field lets ShowPanel create a fresh panel next
			// time, and GC.Collect then reclaims the closed form right away.
			mControlPanel.Dispose();
			mControlPanel = null;
			GC.Collect();
		}

        public void ShowPanel()
        {
			// The lock makes concurrent requests wait for each other, so only one FormControlPanel
			// can be created.
			lock (this)
			{
				// Nothing opens when the user is not permitted or no compatible adapter exists.
				if ( UIShouldBeDisplayed && PowerDeskCompatibleAdapter.All.Length > 0 )
				{
					if (mControlPanel == null)
					{
						mControlPanel = new FormControlPanel();
						mControlPanel.Closed += new EventHandler(FormControlPanel_Closed);
						mControlPanel.Show();
					}
					else
					{
						// A repeated request creates no second panel and instead brings the
						// existing window to the foreground.
						Win32Windows.SetForegroundWindow(mControlPanel.Handle);
					}
				}
			}
         }

		/// <summary>
		/// Check whether the PowerDesk Control Panel User Interface for the end user should be displayed or not
		/// </summary>
		/// <returns>
		/// - false if current user is not an Administrator,
		/// although the registry key UIAvailableForAdminOnly is set to 1
		/// - true otherwise
		/// </returns>
		private bool UIShouldBeDisplayed
		{
			get
			{
				// A non-administrator gets false when the admin-only setting is 1, and true when
				// it is 0 or absent, which reads as 0. An administrator always gets true.
				bool shouldDisplayUI = false;

				bool isAdmin = EnvironmentEx.CurrentUser.IsAdministrator;
				bool isAllowedToDisplayUIOnlyForAdmin = (
					(int)UserSharedSettings.AdminDefaultSettingsEditor.GetSetting("Matrox.UIAvailableForAdminOnly", 0) == 1);

				shouldDisplayUI = (isAdmin || !isAllowedToDisplayUIOnlyForAdmin);
				return shouldDisplayUI;
			}
		}
	}
}
