/*
 * Exposes the three hotkey actions (full-screen enable, area selection and disable) to the hotkeys
 * manager. The items are built once in the constructor, and every read of Items returns a fresh
 * array over those same instances.
 */
using System;

using SolleNix;
using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.WelviRia {
	
	public class WelviRiaHotkeysPlugin: MarshalByRefObject, IHotkeysPlugIn {
		
		public WelviRiaHotkeysPlugin() {

			mHotkeysItems = new IHotkeysItem[3];

			mHotkeysItems[0] = new HotkeyWelviRiaEnableFullScreen();
			mHotkeysItems[1] = new HotkeyWelviRiaSelectArea();
			mHotkeysItems[2] = new HotkeyWelviRiaDisable();

		}

		bool IHotkeysPlugIn.Start(IHotkeysManager manager) {
			
			// A null manager is rejected before it is stored; Stop clears the reference again.
			if (manager==null) {
				
				throw new ArgumentNullException("manager");
			
			}

			mManager = manager;

			return true;
		}

		bool IHotkeysPlugIn.Stop() {
			
			mManager = null;

			return true;
		}

		IHotkeysItem[] IHotkeysPlugIn.Items {
			get {
				// Clone makes a shallow copy: callers cannot replace entries, but they share the
				// item objects, so per-item state such as mUserPrompted survives between calls.
				return (IHotkeysItem[])mHotkeysItems.Clone();
			}
		}

		string IHotkeysPlugIn.Caption {
			get {
				return StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");
			}
		}

		string IHotkeysPlugIn.PluginDescriptor {
			get {
				// A fixed identifier, unlike Caption, which is loaded from the localized string
				// table.
				return "WelviRia";
			}
		}

		IHotkeysItem[] mHotkeysItems;
		IHotkeysManager mManager;

	}

}
