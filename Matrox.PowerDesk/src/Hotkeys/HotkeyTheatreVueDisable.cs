/*
 * Turns off TheatreVue dual-head from a hotkey, picking the adapter from the mouse cursor's
 * position. Activate first looks for an ITheatreVueDualHead: it uses the cursor output's adapter
 * when that single output is a valid source, and otherwise the only adapter that supports
 * TheatreVue. If none is found, or a check fails, it shows a warning inside the work area under
 * the cursor. If the found instance is active, it sets Active to false, applies the change through
 * Applier.PromptAndApply and saves false for that adapter. mUserPrompted is true while a message
 * box is open, and Activate does nothing during that time.
 */
using System;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Settings;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
	#region HotkeyTheatreVueDisable
	
	internal class HotkeyTheatreVueDisable : MarshalByRefObject, IHotkeysItem
	{
	#region Fields
		/// <summary>
		/// Set to true just before each message box and back to false after it, so a hotkey press
		/// while a warning is on screen is ignored.
		/// </summary>
		private bool mUserPrompted;
	#endregion
		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.Disable.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.TheatreVue.Disable.Description");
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
				// True as soon as any one adapter supports TheatreVue, because the loop stops at
				// the first match.
				bool bisSupported = false;

				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if (TheatreVue.IsSupported(adapter))
					{
						bisSupported = true;
						break;
					}
				}

				return bisSupported;
			}
		}

		void IHotkeysItem.Activate()
		{
			ITheatreVueDualHead lTheatreVueDualHead = null;

			try
			{
				if (!mUserPrompted)
				{
					IAttachedDisplay lDestinationDisp = AttachedDisplay.FromPoint(Cursor.Position);
					// The display under the cursor must be PowerDesk-compatible before anything
					// else is checked.
					if (!PowerDeskCompatibleDisplay.IsCompatible(lDestinationDisp))
					{
						mUserPrompted = true;
						//source area invalid.  notify user.
						string lString = StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid");
						string lCaption = StaticManagers.StringManager.GetString("Message.Caption.Error");

						MessageBoxEx.ShowInBounds(lString, lCaption, lDestinationDisp.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
						mUserPrompted = false;

						return;
					}

					IAttachedOutput sourceOutput = AttachedOutput.FromPoint(Cursor.Position);
					if (!TheatreVue.IsSupported())
					{
						mUserPrompted = true;
						string lString = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
						string lCaption = StaticManagers.StringManager.GetString("HotkeysPlugin.TheatreVue.Caption");

						MessageBoxEx.ShowInBounds(lString, lCaption, sourceOutput.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
						mUserPrompted = false;

						return;
					}

					// This is the first choice: the cursor output's own adapter, tested with a
					// one-element source list holding only that output.
					if (TheatreVue.IsSourceCombinationValid(sourceOutput.PowerDeskCompatibleAdapter, new IAttachedOutput[]{sourceOutput}))
					{
						lTheatreVueDualHead = TheatreVueDualHeadSingleton.GetInstance(sourceOutput.PowerDeskCompatibleAdapter);
					}

					//if was not valid source, fall back to another adapter
					if (lTheatreVueDualHead == null)
					{
						//see if there is only one theatrevue supported adapter
						IPowerDeskCompatibleAdapter lTheatreVueAdapter = null;

						// The loop keeps lTheatreVueAdapter only when exactly one adapter supports
						// TheatreVue. With zero matches it stays null; a second match resets it to
						// null and ends the loop, so two capable adapters also lead to the
						// invalid-source warning.
						foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
						{
							if (TheatreVue.IsSupported(adapter))
							{
								if (lTheatreVueAdapter == null)
								{
									lTheatreVueAdapter = adapter;
								}
								else
								{
									lTheatreVueAdapter = null;
									break;
								}
							}
						}
	
						//if there is only one theatrevue supported adapter, use singleton of that adapter
						if (lTheatreVueAdapter != null)
						{
							lTheatreVueDualHead = TheatreVueDualHeadSingleton.GetInstance(lTheatreVueAdapter);
						}
					}
				}
				else
				{
					// A message box is already open, so this press is dropped.
					return;
				}
			}
			catch (Exception ex)
			{
				// Failed lookups are only logged, and control continues with lTheatreVueDualHead
				// possibly still null, which leads to the warning below.
				Log.WriteException(ex);
			}

			if (lTheatreVueDualHead == null)
			{
				mUserPrompted = true;
				//source area invalid.  notify user.
				string lString = StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid");
				string lCaption = StaticManagers.StringManager.GetString("Message.Caption.Error");

				IAttachedOutput sourceOutput = AttachedOutput.FromPoint(Cursor.Position);
				MessageBoxEx.ShowInBounds(lString, lCaption, sourceOutput.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Warning);
				mUserPrompted = false;

				return;
			}

			if (lTheatreVueDualHead != null)
			{
				try
				{
					// An instance that is already inactive is left alone and no message is shown.
					if(lTheatreVueDualHead.Active)
					{
						lTheatreVueDualHead.Active = false;
						// The per-adapter setting, keyed by the adapter's UniqueId, is written
						// only when PromptAndApply returns true.
						if (Applier.PromptAndApply(lTheatreVueDualHead))
						{
							//save the settings for this adapter
							UserSharedSettings.SettingsEditor.SetSettingEx("Feature.TheatreVue.Active." + lTheatreVueDualHead.Adapter.UniqueId, lTheatreVueDualHead.Adapter, (bool)false);
						}
					}
				}
				catch (DriverStateInvalidException ex)
				{
					// A DriverStateInvalidException is logged without telling the user.
					Log.WriteException(ex);
				}
				catch (Exception ex)
				{
					Log.WriteException(ex);

					mUserPrompted = true;
					string lString = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
					string lCaption = StaticManagers.StringManager.GetString("Message.Caption.Error");

					IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);
					// Any other failure is shown with its exception message as details, inside the
					// work area of the output under the cursor.
					MessageBoxEx.ShowWithDetailsInBounds(lString, ex.Message, lCaption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Error);
					mUserPrompted = false;
					return;
				}
			}
		}
	}
	#endregion HotkeyTheatreVueDisable
}
