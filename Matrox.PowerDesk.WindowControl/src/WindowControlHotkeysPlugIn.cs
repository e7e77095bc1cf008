/*
 * Hotkeys plug-in that exposes the swap and center window items under the descriptor
 * WindowControl; both items are created once in the constructor. Start rejects a null manager and
 * keeps the manager it is given until Stop clears it.
 */
using System;
using System.Resources;

using Matrox.PowerDesk.Hotkeys;

namespace Matrox.PowerDesk.WindowControl
{
  public class WindowControlHotkeysplugIn : MarshalByRefObject, IHotkeysPlugIn
	{
    private IHotkeysItem[] mHotkeysItems;
    private IHotkeysManager mManager;

    #region Constructors

		public WindowControlHotkeysplugIn()
		{
      mHotkeysItems = new IHotkeysItem[2];
      mHotkeysItems[0] = new HotkeySwapActiveWindow();
      mHotkeysItems[1] = new HotkeyCenterActiveWindow();
    }

    #endregion
    
    #region IHotkeysPlugIn Members

    bool IHotkeysPlugIn.Start(IHotkeysManager manager)
    {
      if (manager == null)
      {
        throw new ArgumentNullException("manager");
      }
      this.mManager = manager;
      return true;
    }

    bool IHotkeysPlugIn.Stop()
    {
      this.mManager = null;
      return true;
    }

    IHotkeysItem[] IHotkeysPlugIn.Items
    {
      get
      {
        // Clone makes a shallow copy, so callers receive the same item objects but cannot replace
        // entries in the plug-in's own array.
        return (IHotkeysItem[])this.mHotkeysItems.Clone();
      }
    }

    string IHotkeysPlugIn.Caption
    {
      get
      {
        return StaticManagers.StringManager.GetString("HotkeysPlugin.Caption");
      }
    }

    string IHotkeysPlugIn.PluginDescriptor
    {
      get
      {
        return "WindowControl";
      }
    }

    #endregion
	}
}
