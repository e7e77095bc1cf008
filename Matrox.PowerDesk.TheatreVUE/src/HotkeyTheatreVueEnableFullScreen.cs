/*
 * Turns Theatre View on for the output under the mouse cursor when the hotkey fires. Activate
 * checks the display and output under the cursor and takes the adapter's Theatre View instance. It
 * sets the source to that whole output, keeps the current destination choices, activates the view
 * and applies after prompting the user. A successful apply is saved as a per-adapter setting, and
 * each failed check shows a warning on the cursor's screen and stops.
 */
using System;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Settings;
using SolleNix;

namespace Matrox.PowerDesk.TheatreVue
{
	/// <summary>
	/// Hotkey for toggling the Theatre View feature in full-screen mode on and off
	/// </summary>
	internal class HotkeyTheatreVueEnableFullScreen : MarshalByRefObject, IHotkeysItem
	{
		/// <summary>
		/// True only while a message box from Activate is open. Activate returns at once while it
		/// is set, so a second hotkey press during the prompt starts no new activation.
		/// </summary>
		private bool mUserPrompted;

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.EnableFullScreen.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.EnableFullScreen.Description");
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
				bool Supported = false;

				// The item counts as supported when at least one adapter supports Theatre View,
				// and the loop stops at the first one.
				foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if(Features.TheatreVue.IsSupported(adapter))
					{
						Supported = true;
						break;
					}
				}

				return Supported;
			}
		}

		void IHotkeysItem.Activate()
		{
			ITheatreVueDualHead theatreVue = null;
			IAttachedDisplay display;
			IAttachedOutput output;
			System.Drawing.Rectangle area, selectedArea;

			const string constRegistryKeyTheatreVueActive = "Feature.TheatreVue.Active";

			try
			{
				if(mUserPrompted)
					return;

				// Both the display here and the output below are found from the current cursor
				// position, so the hotkey acts on whichever screen the mouse is over.
				display = AttachedDisplay.FromPoint(Cursor.Position);
				if(!PowerDeskCompatibleDisplay.IsCompatible(display))
				{
					mUserPrompted = true;

					MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid"),
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						display.WorkArea,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);

					mUserPrompted = false;

					return;
				}

				output  = AttachedOutput.FromPoint(Cursor.Position);
				if(!Features.TheatreVue.IsSupported())
				{
					mUserPrompted = true;

					MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
						StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
						output.WorkArea,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);

					mUserPrompted = false;

					return;
				}

				// Only this one output is offered as the source combination, and it is rejected
				// when the adapter does not accept it alone.
				IAttachedOutput[] attachedOutputsArray = new IAttachedOutput[1] { output };
                if (Features.TheatreVue.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, attachedOutputsArray))
				{
					theatreVue = TheatreVueDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
					if(theatreVue != null)
					{
						if(!theatreVue.SourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
						{
							mUserPrompted = true;

							MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"),
								StaticManagers.StringManager.GetString("HotkeysPlugin.Caption"),
								output.WorkArea,
								MessageBoxExButtons.OK,
								MessageBoxIcon.Warning);

							mUserPrompted = false;

							return;
						}

						area = ((IAttachedDisplay)output.PowerDeskCompatibleDisplay).Area;
						selectedArea = output.Area;
						// Moves the output's rectangle into coordinates relative to its display.
						// For example, a display area at (1920,0) and an output at
						// (3840,0,1920,1200) give a source rect of (1920,0,1920,1200).
						selectedArea.Offset(-area.Left, -area.Top);
						theatreVue.SourceAttributes.SourceRect = selectedArea;

						TheatreVueHelper.InitDestinationAttributesBasedOnPreferences(theatreVue);

						if(!theatreVue.Active)
						{
							theatreVue.Active = true;
						}

						// The setting is saved only when the prompted apply returns true, so a
						// cancelled or failed apply leaves the stored state unchanged.
						bool result = Applier.PromptAndApply(theatreVue);

						if(result)
						{
							Settings.UserSharedSettings.SettingsEditor.SetSettingEx(constRegistryKeyTheatreVueActive, theatreVue.Adapter, true);
						}
						
					}
				}
				else
				{
					mUserPrompted = true;

					MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid"),
						StaticManagers.StringManager.GetString("Message.Caption.Error"),
						output.WorkArea,
						MessageBoxExButtons.OK,
						MessageBoxIcon.Warning);

					mUserPrompted = false;
				}
			}
			catch(DriverStateInvalidException exc)
			{
				Log.WriteException(exc);
			}
			catch(Exception exc)
			{
				Log.WriteException(exc);
				mUserPrompted = true;

				MessageBoxEx.ShowWithDetails(StaticManagers.StringManager.GetString("Message.Text.FeatureApply"),
					exc.Message,
					StaticManagers.StringManager.GetString("Message.Caption.Error"),
					MessageBoxExButtons.OK,
					MessageBoxIcon.Error);

				mUserPrompted = false;
			}
		}
	}
}
