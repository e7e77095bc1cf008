/*
 * Hotkey item that turns the WelviRia dual-head feature off. When triggered, it picks an adapter
 * from the mouse cursor's position, falling back to the only adapter that supports the feature,
 * and fetches the shared dual-head instance. If that instance is active, it deactivates it through
 * Applier.PromptAndApply and records the inactive state in the user settings. Errors show message
 * boxes in the work area under the cursor, and a flag makes the item ignore triggers while one of
 * its boxes is open.
 */
using System;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Hotkeys 
{
	/// <summary>
	/// Summary description for HotkeyWelviRiaDisable.
	/// </summary>
	internal class HotkeyWelviRiaDisable : MarshalByRefObject, IHotkeysItem
	{
		#region Implementation of IHotkeysItem
		string IHotkeysItem.Name
		{
			get{return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.Disable.Name");}
		}

		string IHotkeysItem.Description
		{
			get{return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.Disable.Description");}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get{return "Disable";}
		}

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get{return new IHotkeysItem[]{};}
		}

		/// <summary>
		/// True when at least one compatible adapter supports WelviRia; the loop stops at the
		/// first.
		/// </summary>
		bool IHotkeysItem.Supported
		{
			get
			{
				bool isSupported = false;
				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if (WelviRia.IsSupported(adapter))
					{
						isSupported = true;
						break;
					}
				}
				return isSupported;
			}
		}

		void IHotkeysItem.Activate()
		{
			IWelviRiaDualHead welviRiaInstance = null;
			try
			{
				// While a message box from this item is open, a further activation returns at
				// once.
				if (!this.mUserPrompted)
				{
					IAttachedDisplay display = AttachedDisplay.FromPoint(Cursor.Position);
					// The display under the cursor must support the escape calls; otherwise the
					// user sees an error and nothing changes.
					if (!PowerDeskCompatibleDisplay.IsCompatible(display))
					{
						this.mUserPrompted = true;
						string message = StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid");
						string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
						MessageBoxEx.ShowInBounds(message, caption, display.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
						this.mUserPrompted = false;
						return;
					}
					IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);
					if (!WelviRia.IsSupported())
					{
						this.mUserPrompted = true;
						string message = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
						string caption = StaticManagers.StringManager.GetString("HotkeysPlugin.WelviRia.Caption");
						MessageBoxEx.ShowInBounds(message, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
						this.mUserPrompted = false;
						return;
					}
					// The cursor's output is tested as a single source on its own adapter; only a
					// valid combination yields an instance from the cursor position.
					if (WelviRia.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, new IAttachedOutput[]{output}))
					{
						welviRiaInstance = WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
					}
					if (welviRiaInstance == null)
					{
						// Fallback example: if adapters A and C support the feature and B does
						// not, A is taken, B is skipped, and C resets the choice and ends the
						// loop, so no instance is chosen. If only A supports it, A is used.
						IPowerDeskCompatibleAdapter adapterFound = null;
						foreach (IPowerDeskCompatibleAdapter adapterEx in PowerDeskCompatibleAdapter.All)
						{
							if (WelviRia.IsSupported(adapterEx))
							{
								if (adapterFound == null)
								{
									adapterFound = adapterEx;
								}
								else
								{
									adapterFound = null;
									break;
								}
							}
						}
						if (adapterFound != null)
						{
							welviRiaInstance = WelviRiaDualHeadSingleton.GetInstance(adapterFound);
						}
					}
				}
				else
				{
					return;
				}
			}
			catch (Exception ex)
			{
				// Any failure during lookup is logged and leaves welviRiaInstance null, which
				// leads to the error box below.
				Log.WriteException(ex);
			}

			if (welviRiaInstance == null)
			{
				this.mUserPrompted = true;
				string message = StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid");
				string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
				IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);
				MessageBoxEx.ShowInBounds(message, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
				this.mUserPrompted = false;
				return;
			}

			try
			{
				if (welviRiaInstance != null)
				{
					// An instance that is already inactive is left alone, with no prompt and no
					// settings change.
					if(welviRiaInstance.Active)
					{
						welviRiaInstance.Active = false;
						if (Applier.PromptAndApply(welviRiaInstance))
						{
							// Saved only when the change was applied; the key carries the
							// adapter's UniqueId, so each adapter keeps its own state.
							UserSharedSettings.SettingsEditor.SetSettingEx(
								"Feature.WelviRia.Active." + welviRiaInstance.Adapter.UniqueId, 
								welviRiaInstance.Adapter, false);
						}
					}
				}
			}
			catch (DriverStateInvalidException driverStateException)
			{
				//In case the adapter which this the put dialog for, no longer exists.
				//Log it.
				Log.WriteException(driverStateException);
			}
			catch (Exception ex)
			{
				// Other failures while applying are logged and shown with the exception message as
				// details.
				Log.WriteException(ex);
				this.mUserPrompted = true;
				string message = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
				string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
				IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);
				MessageBoxEx.ShowWithDetailsInBounds(message, ex.Message, caption, output.WorkArea, 
					MessageBoxExButtons.OK, MessageBoxIcon.Error);
				this.mUserPrompted = false;
			}
		}
		#endregion

		/// <summary>
		/// True while this item has a message box open; Activate checks it first.
		/// </summary>
		private bool mUserPrompted = false;
	}
}
