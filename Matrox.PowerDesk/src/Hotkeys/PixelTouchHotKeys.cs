/*
 * Hotkeys plug-in offering two items, a zoom-factor item and a pan-style item, built once in the
 * constructor. Items returns a shallow copy of that array, so callers cannot replace the plug-in's
 * own entries. Start only records the manager, throwing on null, and Stop clears it.
 */
using System;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Utility;
using Matrox.PowerDesk.Localization;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Chooses which pixel touch plugin to use for the globable hotkeys.
	/// </summary>
	public class PixelTouchHotKeys : MarshalByRefObject, IHotkeysPlugIn
	{
		#region IHotkeyPlugIn Members

		public PixelTouchHotKeys()
		{
			mHotkeysItems = new IHotkeysItem[2];
			mHotkeysItems[0] = new PixelTouchZoomFactor();
			mHotkeysItems[1] = new PixelTouchPanStyle();
		}

		bool IHotkeysPlugIn.Start(IHotkeysManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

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
			get
			{
				return (IHotkeysItem[])mHotkeysItems.Clone();
			}
		}

		string IHotkeysPlugIn.Caption
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysPlugin.PixelTOUCH.Caption");
			}
		}

		string IHotkeysPlugIn.Descriptor
		{
			get
			{
				// Fixed descriptor string, not localized like Caption.
				return "HotkeyItem.Matrox.PowerDesk.PixelTouch.PixelTouch.";
			}
		}
		#endregion

		#region Private members.

		private IHotkeysManager mManager;
		private IHotkeysItem[] mHotkeysItems;

		#endregion
	}
}
