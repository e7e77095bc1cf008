/*
 * Activating the hotkey takes the output under the mouse cursor, checks that its display, adapter
 * and source rectangle can take Theatre Vue, then opens a modal area selection whose aspect ratio
 * follows the destination mode. A selected area becomes the source rectangle; destination settings
 * come from preferences, the feature is switched on and applied with a prompt, and success stores
 * the active flag for that adapter. The mUserPrompted flag is raised around every message box so
 * activations arriving meanwhile return at once. Failures are logged, and any exception other than
 * a driver-state one is also reported in an error box.
 */
using System;
using System.Windows.Forms;
using SolleNix;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.TheatreVue
{
    /// <summary>
    /// Hotkey for selecting an area within a display to be Theatre Viewed.
    /// </summary>
	internal class HotkeyTheatreVueSelectArea : MarshalByRefObject, IHotkeysItem
	{
		/// <summary>
		/// Not null while the selection form is open, so a second press cannot open another one.
		/// </summary>
		private FormDesktopAreaSelection mSelectArea;
		/// <summary>
		/// Set just before each message box this class shows and cleared right after it, so
		/// Activate ignores presses while a box is open.
		/// </summary>
		private bool mUserPrompted;
        /// <summary>
        /// Persists the "don't show again" choice for the notice that the region equals the whole
        /// output.
        /// </summary>
        private bool DontBotherMeAgain 
        {
            // False is passed as the fallback value, so the notice keeps appearing until the user
            // ticks its checkbox.
            get { return (bool)UserSettings.SettingsEditor.GetSetting("Feature.TheatreVue.WarningRegionEqualsSource" , false); }
            set { UserSettings.SettingsEditor.SetSetting("Feature.TheatreVue.WarningRegionEqualsSource" , value); }
        }

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.SelectArea.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.SelectArea.Description");
			}
		}

		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				// A fixed key, unlike Name and Description, which are localized through the string
				// manager.
				return "SelectArea";
			}
		}

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				// An empty array marks this item as a leaf with no child hotkeys.
				return new IHotkeysItem[0];
			}
		}
		
		bool IHotkeysItem.Supported
		{
			get
			{
				bool Supported = false;

				// The loop stops at the first supporting adapter; with no compatible adapters the
				// item reports unsupported.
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

			const string constRegistryKeyTheatreVueActive = "Feature.TheatreVue.Active";

			try
			{
				if(mUserPrompted)
					return;

				// The display is resolved from the cursor at the moment of the press, and its work
				// area bounds the warning.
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
				
				// The output is also taken from the cursor; the support check that follows takes
				// no adapter, unlike the per-adapter check in Supported.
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

				// Only the single output under the cursor is offered as the source combination.
				IAttachedOutput[] attachedOutputsArray = new IAttachedOutput[1] { output };
                if (Features.TheatreVue.IsSourceCombinationValid(output.PowerDeskCompatibleAdapter, attachedOutputsArray))
				{
					theatreVue = TheatreVueDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);

					// A null instance or an already open selection form makes the press do
					// nothing, with no message.
					if(theatreVue != null && mSelectArea == null)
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

						// The destination mode gives the ratio the selection form keeps, so the
						// chosen area matches the enlarged output's shape.
						Mode outputMode = theatreVue.DestinationAttributes.SelectedMode;
						float outputRatio = 0.0f;
						// Rotated orientations invert the ratio, e.g. 1920x1080 gives 1.78 in
						// landscape and 0.56 in portrait. Other orientations leave it at 0.
						switch(theatreVue.DestinationAttributes.SelectedOrientation)
						{
							case TheatreVueOrientation.NotRotated:
							case TheatreVueOrientation.Rotate180:
								outputRatio = (float)outputMode.Size.Width / (float)outputMode.Size.Height;
								break;
							case TheatreVueOrientation.Rotate90:
							case TheatreVueOrientation.Rotate270:
								outputRatio = (float)outputMode.Size.Height / (float)outputMode.Size.Width;
								break;
						}
						mSelectArea = new FormDesktopAreaSelection(output.Area, outputRatio, false);
						mSelectArea.ShowDialog();
						// The area is read before Dispose; an empty area means the selection was
						// cancelled and nothing is applied.
						System.Drawing.Rectangle selectedArea = mSelectArea.SelectedArea;
						mSelectArea.Dispose();
						mSelectArea = null;
						if(!selectedArea.IsEmpty)
						{
							// Unlike the full-screen hotkey, the rectangle is passed in the
							// coordinates the selection form returns, without an offset.
							theatreVue.SourceAttributes.SourceRect = selectedArea;

							// Destination attributes are set after the source rectangle and before
							// activation so PromptAndApply sends them together.
							TheatreVueHelper.InitDestinationAttributesBasedOnPreferences(theatreVue);

							if(!theatreVue.Active)
							{
								theatreVue.Active = true;
							}

							// When the prompt or apply fails, nothing is persisted and the notice
							// is skipped.
							bool result = Applier.PromptAndApply(theatreVue);

							if(result)
							{
								// The flag is stored per adapter, so another adapter's stored
								// state stays as it is.
								Settings.UserSharedSettings.SettingsEditor.SetSettingEx(constRegistryKeyTheatreVueActive, theatreVue.Adapter, true);

                                // The notice only follows a successful apply, and its checkbox
                                // result replaces the stored preference.
                                if (!DontBotherMeAgain && selectedArea.Equals(output.Area))
                                {
                                    // Passed by reference, and the checkbox state is read back
                                    // from it after the box closes.
                                    bool cbResponse=false;

                                    MessageBoxEx.ShowInBounds(StaticManagers.StringManager.GetString("TheatreVue.Information.RegionSameAsSource"),
                                                                                StaticManagers.StringManager.GetString("Message.Caption.Information"),
                                                                                output.WorkArea,
                                                                                MessageBoxExButtons.OK,
                                                                                MessageBoxIcon.Information,
                                                                                MessageBoxExDefaultButton.Button1,
                                                                                0,
                                                                                ref cbResponse);
                                    DontBotherMeAgain = cbResponse;                                    
                                }
							}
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
				// Every other failure is logged and then shown with the exception message as
				// details.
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
