/*
 * Mirrors the whole output under the mouse cursor onto the second head. Activate checks in turn:
 * the display is compatible, the feature is supported, the adapter and output form a valid source,
 * and the source rectangle is adjustable. Each failure shows a warning and stops. On success it
 * sets the source to the output's area, refreshes destination attributes, turns the device on and
 * saves the per-adapter flag once PromptAndApply succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.WelviRia
{

	class HotkeyWelviRiaEnableFullScreen : MarshalByRefObject, IHotkeysItem
	{

		/// <summary>
		/// Set true just before each modal message and cleared after it, so a repeated hotkey press
		/// while a box is open returns at once instead of stacking boxes.
		/// </summary>
		bool mUserPrompted;

		public HotkeyWelviRiaEnableFullScreen() { }

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.EnableFullScreen.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.EnableFullScreen.Description");
			}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "EnableFullScreen";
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
				// True as soon as any adapter supports the feature; the loop stops at the first
				// match.
				foreach (IPowerDeskCompatibleAdapter a in PowerDeskCompatibleAdapter.All)
				{
					if (Features.WelviRia.IsSupported(a))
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
					return;
				}

				// The cursor position selects the target: the display here, and the output below.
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
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					mUserPrompted = false;
					return;
				}

				IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);

				if (!Features.WelviRia.IsSupported())
				{
					mUserPrompted = true;
					MessageBoxEx.ShowInBounds(
						StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
						output.WorkArea,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					mUserPrompted = false;
					return;
				}

				// An invalid adapter and output pair falls to the else branch; a null device from
				// GetInstance does nothing and shows no message.
				if (Features.WelviRia.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, new IAttachedOutput[] { output }))
				{
					welviRia = (IWelviRiaDualHead)WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
					if (welviRia != null)
					{
						if (!welviRia.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect))
						{
							mUserPrompted = true;
							MessageBoxEx.ShowInBounds(
								StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
								StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
								output.WorkArea,
								MessageBoxExButtons.OK,
								MessageBoxIcon.Warning);
							mUserPrompted = false;
							return;
						}

						// The output area is in desktop coordinates, and the offset makes it
						// relative to its display. Example: display Left -1920, Top 0, and output
						// area (0, 0, 1920, 1080) give a source rectangle of (1920, 0, 1920,
						// 1080).
						Rectangle displayArea = output.PowerDeskCompatibleDisplay.Area;
						Rectangle sourceRect = output.Area;
						sourceRect.Offset(-displayArea.Left, -displayArea.Top);
						welviRia.SourceAttributes.SourceRect = sourceRect;
						WelviRiaHelper.InitDestinationAttributesBasedOnPreferences(welviRia);
						if (!welviRia.Active)
						{
							welviRia.Active = true;
						}

						// The flag is saved only when PromptAndApply returns true, so a declined
						// or failed apply leaves the startup restore as it was.
						if (Applier.PromptAndApply(welviRia))
						{
							UserSharedSettings.SettingsEditor.SetSettingEx( "Feature.WelviRia.Active", welviRia.Adapter, true );
						}
					}
				}
				else
				{
					mUserPrompted = true;
					MessageBoxEx.ShowInBounds(
						StaticManagers.StringManager.GetString("Message.Text.WelviRiaSourceInvalid"),
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						output.WorkArea,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);
					mUserPrompted = false;
				}
			}
			catch (DriverStateInvalidException ex)
			{
				// Driver-state errors are only logged, with no message box, unlike the general
				// catch below.
				Log.WriteException(ex);
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				// The guard is raised during the error box too, so repeated presses do not open
				// more error boxes.
				mUserPrompted = true;
				MessageBoxEx.ShowWithDetails(
					StaticManagers.StringManager.GetString("Message.Text.FeatureApply"),
					ex.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);
				mUserPrompted = false;
			}
		}
	}
}
