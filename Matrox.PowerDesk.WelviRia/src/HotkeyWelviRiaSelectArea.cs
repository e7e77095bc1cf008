/*
 * Mirrors a user-drawn region of the output under the cursor. It runs the same checks as
 * full-screen enable, then opens a modal selection form locked to the aspect ratio of the
 * destination's selected mode. A non-empty selection becomes the source rectangle, the device is
 * turned on and applied, and the per-adapter flag is saved. When the region equals the whole
 * output, an information box is shown once per user until its checkbox is ticked.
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

	class HotkeyWelviRiaSelectArea : MarshalByRefObject, IHotkeysItem
	{

		bool mUserPrompted;
		/// <summary>
		/// Non-null only while the selection dialog is open; the check before opening uses it to
		/// ignore presses during selection.
		/// </summary>
		FormDesktopAreaSelection mSelectArea = null;

		public HotkeyWelviRiaSelectArea() { }

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.SelectArea.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.WelviRia.SelectArea.Description");
			}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "SelectArea";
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

				if (Features.WelviRia.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, new IAttachedOutput[] { output }))
				{
					welviRia = (IWelviRiaDualHead)WelviRiaDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
					if (welviRia != null && mSelectArea == null)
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

						Mode mode = welviRia.DestinationAttributes.SelectedMode;
						// Width over height of the destination mode drives the form's fixed aspect
						// ratio. Example: a 1280 by 1024 mode gives 1.25, so a selection 500
						// pixels wide is 400 high.
						float ratio = (float)mode.Size.Width / (float)mode.Size.Height;

						mSelectArea = new FormDesktopAreaSelection(output.Area, ratio, false);
						mSelectArea.ShowDialog();
						// The selection is read before Dispose, and the field is reset so that the
						// next press can open a new form.
						System.Drawing.Rectangle selected = mSelectArea.SelectedArea;
						mSelectArea.Dispose();
						mSelectArea = null;

						// An empty rectangle leaves the device, its Active state and the saved
						// flag untouched.
						if (!selected.IsEmpty)
						{
							welviRia.SourceAttributes.SourceRect = selected;
							WelviRiaHelper.InitDestinationAttributesBasedOnPreferences(welviRia);
							if (!welviRia.Active)
							{
								welviRia.Active = true;
							}

							if (Applier.PromptAndApply(welviRia))
							{
								UserSharedSettings.SettingsEditor.SetSettingEx("Feature.WelviRia.Active", welviRia.Adapter, true);
								// The notice appears only when the saved opt-out is false and the
								// selection matches the output area exactly. The checkbox result
								// comes back through the ref argument and is stored.
								if (!DontBotherMeAgain &&
									selected.Equals(output.Area))
								{
									bool dontAskAgain = false;
									MessageBoxEx.ShowInBounds(
										StaticManagers.StringManager.GetString("WelviRia.Information.RegionSameAsSource"),
										StaticManagers.StringManager.GetString("Message.Caption.Information"),
										output.WorkArea,
										MessageBoxExButtons.OK, MessageBoxIcon.Information, MessageBoxExDefaultButton.Button1, 0,
										ref dontAskAgain );
									DontBotherMeAgain = dontAskAgain;
								}
							}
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
				// Driver-state errors are only logged, with no message box.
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

		/// <summary>
		/// Stored in UserSettings under a single key, not per adapter as the Active flag in
		/// UserSharedSettings is. The default is false, so the notice shows until the user opts
		/// out.
		/// </summary>
		private bool DontBotherMeAgain
		{
			get
			{
				return (bool) UserSettings.SettingsEditor.GetSetting( "Feature.WelviRia.WarningRegionEqualsSource", false );
			}
			set
			{
				UserSettings.SettingsEditor.SetSetting( "Feature.WelviRia.WarningRegionEqualsSource", value );
			}
		}
	}
}
