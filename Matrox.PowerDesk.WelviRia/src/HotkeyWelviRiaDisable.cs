/*
 * Turns mirroring off and saves the adapter's flag as false. Activate first looks for the device
 * behind the output under the cursor, with the same compatibility and support checks as the enable
 * hotkeys. If that finds none, it falls back to the single adapter that supports the feature. If
 * no device is found, a warning is shown. Otherwise an active device is switched off through
 * PromptAndApply.
 */
using System;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.WelviRia
{
	class HotkeyWelviRiaDisable : MarshalByRefObject, IHotkeysItem
	{

		/// <summary>
		/// Set true around each modal message and cleared after it, so repeated presses while a box
		/// is open return at once.
		/// </summary>
		bool mUserPrompted;

		public HotkeyWelviRiaDisable() { }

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

		bool IHotkeysItem.Supported
		{
			get
			{
				bool result = false;
				foreach (IPowerDeskCompatibleAdapter a in PowerDeskCompatibleAdapter.All)
				{
					if (WelviRia.IsSupported(a))
					{
						result = true;
						break;
					}
				}
				return result;
			}
		}

		void IHotkeysItem.Activate()
		{
			IWelviRiaDualHead welviRia = null;
			try
			{
				// Do not show the user prompted message multiple times
				// if the user spam the screen with the hotkeys
				if (mUserPrompted)
				{
					// This return, and the ones after the warnings below, leave the whole method,
					// so the disable step is skipped.
					return;
				}

				IAttachedDisplay display = AttachedDisplay.FromPoint(Cursor.Position);
				// Check if this is a Matrox card
				// only apply the WelviRia feature on Matrox cards
				if (!PowerDeskCompatibleDisplay.IsCompatible(display))
				{
					mUserPrompted = true;
					MessageBoxEx.ShowInBounds(
						StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid"),
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						display.WorkArea,
						MessageBoxExButtons.Ok,
						MessageBoxIcon.Warning);
					mUserPrompted = false;
					return;
				}

				IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);

				if (!WelviRia.IsSupported())
				{
					mUserPrompted = true;
					MessageBoxEx.ShowInBounds(
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
						output.WorkArea,
						MessageBoxExButtons.Ok,
						MessageBoxIcon.Warning);
					mUserPrompted = false;
					return;
				}

				// An invalid pair here is not an error: welviRia stays null and the fallback below
				// runs.
				if (WelviRia.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, output))
				{
					welviRia = (IWelviRiaDualHead)WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
				}
				// Work around to circumvent a pnp device limitation
				if (welviRia == null)
				{
					// Find the one and only adapter that supports WelviRia
					IPowerDeskCompatibleAdapter adapterSupporting = null;
					// The fallback needs exactly one supporting adapter. Example: adapters A and B
					// both support it, so A is kept first, then B resets the choice to null and
					// the loop stops, leaving welviRia null.
					foreach (IPowerDeskCompatibleAdapter a in PowerDeskCompatibleAdapter.All)
					{
						if (WelviRia.IsSupported(a))
						{
							if (adapterSupporting == null)
							{
								adapterSupporting = a;
							}
							else
							{
								// There are more than one adapter supporting the feature.
								adapterSupporting = null;
								break;
							}
						}
					}
					if (adapterSupporting != null)
					{
						welviRia = (IWelviRiaDualHead)WelviRiaDualHeadSingleton.GetInstance(adapterSupporting);
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure in the lookup is only logged; execution continues, and a null
				// device leads to the warning below.
				Log.WriteException(ex);
			}

			if (welviRia == null)
			{
				mUserPrompted = true;
				// The cursor's output is looked up again, because the variable from the try block
				// is out of scope here.
				MessageBoxEx.ShowInBounds(
					StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid"),
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					AttachedOutput.FromPoint(Cursor.Position).WorkArea,
					MessageBoxExButtons.Ok,
					MessageBoxIcon.Warning);
				mUserPrompted = false;
				return;
			}

			{
				{
					try
					{
						// Pressing disable while the device is already inactive does nothing: no
						// apply and no change to the saved flag.
						if (welviRia != null && welviRia.Active)
						{
							welviRia.Active = false;
							if (Applier.PromptAndApply(welviRia))
							{
								// The false flag is saved only after PromptAndApply succeeds, so
								// the startup restore no longer turns the device back on.
								UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", welviRia.Adapter, false);
							}
						}
					}
					catch (DriverStateInvalidException ex)
					{
						// Driver-state errors are only logged, as in the enable hotkeys.
						Log.WriteException(ex);
					}
					catch (Exception ex)
					{
						Log.WriteException(ex);
						mUserPrompted = true;
						MessageBoxEx.ShowWithDetailsInBounds(
							StaticManagers.StringManager.GetString( "Message.Text.FeatureApply" ),
							ex.Message,
							StaticManagers.StringManager.GetString( "Message.Caption.Error" ),
							AttachedOutput.FromPoint(Cursor.Position).WorkArea,
							MessageBoxExButtons.Ok,
							MessageBoxIcon.Error );
						mUserPrompted = false;
					}
				}

			}
		}
	}
}
