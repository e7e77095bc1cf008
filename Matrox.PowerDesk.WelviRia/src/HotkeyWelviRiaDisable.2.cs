/*
 * Implements a hotkey that switches off WelviRia dual-head mode. Activate picks a target in two
 * ways. It first tries the adapter of the output under the cursor, if that output alone is a valid
 * source combination. Otherwise it uses the one adapter in the system that supports the feature,
 * and gives up if two or more do. If a chosen dual head is active, it is deactivated and applied
 * through Applier.PromptAndApply. On success, the shared setting is stored as false. mUserPrompted
 * is held true while a message box is up, so activations during that time return at once.
 */
using System;
using System.Windows.Forms;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Escapes;
using SolleNix;

namespace Matrox.PowerDesk.WelviRia
{
	/// <summary>
	/// Hotkey that turns off the WelviRia dual-head mode on the adapter under the cursor, or on the
	/// only supporting adapter.
	/// </summary>
	internal class HotkeyWelviRiaDisable : MarshalByRefObject, IHotkeysItem 
	{
		#region IHotkeysItem Members
		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.Disable.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.Disable.Description");
			}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "Disable";
			}
		}


		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				return new IHotkeysItem[0];
			}
		}

		/// <summary>
		/// Returns true on the first adapter that supports the feature. It returns false when no
		/// adapter does, or when there are no adapters.
		/// </summary>
		bool IHotkeysItem.Supported
		{
			get
			{
				bool supported = false;
				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if (Features.WelviRia.IsSupported(adapter))
					{
						supported = true;
						break;
					}
				}
				return supported;
			}
		}

		void IHotkeysItem.Activate()
		{
			IWelviRiaDualHead welviRiaDualHead = null;
			try
			{
				// A second activation while this item's message box is showing does nothing.
				if (!mUserPrompted)
				{
					IAttachedDisplay source = AttachedDisplay.FromPoint(Cursor.Position);

					if (!PowerDeskCompatibleDisplay.IsCompatible(source))
					{
						// User might not be aware that we need a specific source so we prompt here.
						mUserPrompted = true;
						MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid"),
							StaticManagers.StringManager.GetString("Message.Caption.Error"),
							source.WorkArea,
							MessageBoxExButtons.OK, MessageBoxIcon.Warning);
						// The flag is cleared once the message box call returns, so later
						// activations work again.
						mUserPrompted = false;
						return;
					}

					IAttachedOutput target = AttachedOutput.FromPoint(Cursor.Position);

					if (!Features.WelviRia.IsSupported())
					{
						mUserPrompted = true;
						MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
							StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
							target.WorkArea,
							MessageBoxExButtons.OK, MessageBoxIcon.Warning);
						mUserPrompted = false;
						return;
					}

					// Is the current active head is enabled?
					IPowerDeskCompatibleAdapter adapter = target.PowerDeskCompatibleAdapter;
					// Only the single output under the cursor is tested as the source combination.
					if (Features.WelviRia.IsSourceCombinationValid(adapter, new IAttachedOutput[] { target }))
					{
						welviRiaDualHead = WelviRiaDualHeadSingleton.GetInstance(target.PowerDeskCompatibleAdapter);
					}

					// Is the WelviRia enabled for another device?
					if (welviRiaDualHead == null)
					{
						// Falls back to the one supporting adapter. With A supported and B not, A
						// is chosen. With both supported, the loop stops at B and leaves null, so
						// no adapter is guessed.
						IPowerDeskCompatibleAdapter supportedAdapter = null;
						foreach (IPowerDeskCompatibleAdapter device in PowerDeskCompatibleAdapter.All)
						{
							if (Features.WelviRia.IsSupported(device))
							{
								if (supportedAdapter == null)
								{
									supportedAdapter = device;
								}
								else
								{
									supportedAdapter = null;
									break;
								}
							}
						}

						if (supportedAdapter != null)
						{
							welviRiaDualHead = WelviRiaDualHeadSingleton.GetInstance(supportedAdapter);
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
				// After logging, control falls through to the null check. A failure while
				// resolving the target ends in the warning below.
				Log.WriteException(ex);
			}

			if (welviRiaDualHead == null)
			{
				mUserPrompted = true;
				MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid"),
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					AttachedOutput.FromPoint(Cursor.Position).WorkArea,
					MessageBoxExButtons.OK, MessageBoxIcon.Warning);
				mUserPrompted = false;
				return;
			}

			// Applying the feature / standard display mode
			try
			{
				// An inactive dual head is left as it is, and no message is shown.
				if (welviRiaDualHead != null && welviRiaDualHead.Active)
				{
					welviRiaDualHead.Active = false;
					// The setting is saved only when PromptAndApply reports success.
					if (Applier.PromptAndApply(welviRiaDualHead))
					{
						UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", welviRiaDualHead.Adapter, false);
					}
				}
			}
			catch (DriverStateInvalidException ex)
			{
				// This catch must stay before the general one. A driver-state failure is logged
				// without showing the user an error box.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);

				mUserPrompted = true;
				MessageBoxEx.ShowWithDetailsInBounds(StaticManagers.StringManager.GetString("Message.Text.FeatureApply"),
					ex.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					AttachedOutput.FromPoint(Cursor.Position).WorkArea,
					MessageBoxExButtons.OK, MessageBoxIcon.Hand);
				mUserPrompted = false;
			}
		}
		#endregion

		/// <summary>
		/// Set only while one of this item's message boxes is open.
		/// </summary>
		private bool mUserPrompted;
	}
}
