/*
 * Hotkey item that lets the user drag out a rectangle on the output under the cursor and makes it
 * the TheatreVue source. Activate runs the same compatibility, support, combination and
 * adjustability checks as the full-screen item, each stopping with a warning. It then opens a
 * modal area-selection form whose aspect ratio matches the destination mode and orientation. A
 * non-empty selection is set as the source rectangle, the feature is turned on and applied, and
 * the per-adapter active flag is saved. If the selection covers the whole output, a one-time
 * information message may follow, which the user can turn off through a setting.
 */
using System;
using System.Drawing;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using Matrox.Win32;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using SolleNix;
using Matrox.Win32Wrapper.Windows;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Hotkey item that lets the user select the area used as TheatreVue source.
	/// </summary>
	internal class HotkeyTheatreVueSelectArea : MarshalByRefObject,IHotkeysItem
	{
		/// <summary>
		/// Not null only while the selection dialog is open. Activate skips the selection step
		/// whenever it is set.
		/// </summary>
		FormDesktopAreaSelection mSelectArea = null;
        
        /// <summary>
        /// Set to true around each message box; while it is true, Activate returns at once, so
        /// repeated hotkey presses during a prompt are ignored.
        /// </summary>
        private bool mUserPrompted = false;

		#region IHotkeysItem Members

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
                // We consider that theatrevue is supported if one of our adapter supports it
				bool supported = false;

				// Stops at the first adapter that supports TheatreVue. With no adapters the result
				// is false.
				foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					if (TheatreVue.IsSupported(adapter))
					{
						supported = true;
						break;
					}
				}
				
				return supported;
			}
		}

        /// <summary>
        /// A per-user flag, false when absent. Once true, the "region equals source" information
        /// message is no longer shown.
        /// </summary>
        bool DontBotherMeAgain
        {
            get
            {
                return (bool)UserSettings.SettingsEditor.GetSetting("Feature.TheatreVue.WarningRegionEqualsSource", false);
            }
            set
            {
                UserSettings.SettingsEditor.SetSetting("Feature.TheatreVue.WarningRegionEqualsSource", value);
            }
        }

		void IHotkeysItem.Activate()
		{
            ITheatreVueDualHead theatreVueFeature = null;
            bool destAttributesApplied = false;
            
            try
            {
                if (mUserPrompted)
                {
                    return;
                }

				// The display under the cursor is checked first, and a failure message is placed
				// in that display's work area.
				IAttachedDisplay display = AttachedDisplay.FromPoint(Cursor.Position);
				
                if (!PowerDeskCompatibleDisplay.IsCompatible(display))
                {
					mUserPrompted = true;
                    string message = StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid"); 
					string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
                    MessageBoxEx.ShowInBounds(  message, 
												caption,  
                                                display.WorkArea,
                                                MessageBoxExButtons.OK,
                                                MessageBoxIcon.Warning);
                    mUserPrompted = false;
					return;
				}

                // Does the target adapter support this feature?
                IAttachedOutput output = AttachedOutput.FromPoint(Cursor.Position);
                // This support check takes no adapter, unlike Supported, which asks each adapter
                // in turn.
                if (!TheatreVue.IsSupported())
				{
                    mUserPrompted = true;
					string message = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport"); 
                    string caption = StaticManagers.StringManager.GetString("HotkeysPlugin.TheatreVue.Caption");
					MessageBoxEx.ShowInBounds(  message, 
												caption,  
                                                output.WorkArea,
                                                MessageBoxExButtons.OK,
                                                MessageBoxIcon.Warning);
                    mUserPrompted = false;
                    return;
				}

                // Is the output combination valid for theatrevue?
                IPowerDeskCompatibleAdapter adapter = output.PowerDeskCompatibleAdapter;
				// Validates a combination made of just the output under the cursor.
				IAttachedOutput[] outputs = new IAttachedOutput[]{output};
				if(TheatreVue.IsSourceCombinationValid(adapter, outputs))
				{
                    theatreVueFeature = TheatreVueDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
                    
                    // A null feature or an already-open selection form makes Activate end without
                    // a message.
                    if (theatreVueFeature != null && mSelectArea == null)
                    {
                        if (!theatreVueFeature.SourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
                        {
                            mUserPrompted = true;
                            string message = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                            string caption = StaticManagers.StringManager.GetString("HotkeysPlugin.TheatreVue.Caption");
                            MessageBoxEx.ShowInBounds(  message, 
                                                        caption, 
                                                        output.WorkArea,
                                                        MessageBoxExButtons.OK,
                                                        MessageBoxIcon.Warning);
                            mUserPrompted = false;
                            return;
                        }

                        // We calculate the correct SelectableArea.
                        Mode selectedMode = theatreVueFeature.DestinationAttributes.SelectedMode;
                        // Holds the width-to-height ratio the selection must keep. A 1920x1080
                        // mode gives 1.777 when not rotated or rotated 180, and 1080/1920 = 0.5625
                        // when rotated 90 or 270. Any other orientation value leaves it at 0.
                        float scalingFactor = 0;
                        switch (theatreVueFeature.DestinationAttributes.SelectedOrientation)
                        {
                            case TheatreVueOrientation.NotRotated:
                            case TheatreVueOrientation.Rotate180:
                                scalingFactor = (float) selectedMode.Size.Width / (float) selectedMode.Size.Height;
                                break;
                            case TheatreVueOrientation.Rotate90:
                            case TheatreVueOrientation.Rotate270:
                                scalingFactor = (float) selectedMode.Size.Height / (float) selectedMode.Size.Width;
                                break;
                        }

                        // We call the selection area form.
                        mSelectArea = new FormDesktopAreaSelection(output.Area, scalingFactor, false);
                        // ShowDialog blocks until the form closes, so SelectedArea is read only
                        // after the user has finished.
                        mSelectArea.ShowDialog();

                        Rectangle selectedArea = mSelectArea.SelectedArea;

                        // Disposing the form and clearing the field lets the next activation open
                        // a new one.
                        mSelectArea.Dispose();
                        mSelectArea = null;

                        // An empty selection leaves the feature unchanged, and nothing is applied
                        // or saved.
                        if (!selectedArea.IsEmpty)
                        {
                            theatreVueFeature.SourceAttributes.SourceRect = selectedArea;

                            // We update the destination rectangle to take into account the 
                            // stretching preference.
                            TheatreVueHelper.InitDestinationAttributesBasedOnPreferences(theatreVueFeature);

							if (!theatreVueFeature.Active)
							{
								theatreVueFeature.Active = true;
							}

                            // Only a true result, meaning the change was applied, leads to the
                            // flag being saved and the information message.
                            destAttributesApplied = Applier.PromptAndApply(theatreVueFeature);
                            
							// We remember that theatreVue will become active
							// Even though for now it is not instantly active, we want to remember it for the next reboot if
							// the user user does not have the right user rights
							if(destAttributesApplied)
							{
								// The setting name includes the adapter's UniqueId, so each
								// adapter keeps its own active flag.
								UserSharedSettings.SettingsEditor.SetSettingEx("Feature.TheatreVue.Active."+theatreVueFeature.Adapter.UniqueId, theatreVueFeature.Adapter, true);
								// Shown only when the user has not turned it off and the selection
								// matches the output area exactly in position and size.
								if (!DontBotherMeAgain && selectedArea.Equals(output.Area))
								{
									bool doNotAskAgain = false;
									MessageBoxEx.ShowInBounds(   
                                        StaticManagers.StringManager.GetString("TheatreVue.Information.RegionSameAsSource"),
										StaticManagers.StringManager.GetString("Message.Caption.Information"),
										output.WorkArea,
										MessageBoxExButtons.OK,
										MessageBoxIcon.Information,
										MessageBoxExDefaultButton.Button1, 
										0,
										ref doNotAskAgain);
									// Stores whatever the box returned through the ref flag, so
									// leaving the check box cleared keeps the message enabled.
									DontBotherMeAgain = doNotAskAgain;
								}
							}
						}
                    }
                }
                else
                {
                    mUserPrompted = true;
                    string message = StaticManagers.StringManager.GetString("Message.Text.TheatreVueSourceInvalid"); 
					string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.ShowInBounds(  message, 
								                caption, 
								                output.WorkArea,
								                MessageBoxExButtons.OK,
								                MessageBoxIcon.Warning);
                    mUserPrompted = false;
				}
			}
            catch (DriverStateInvalidException ex)
            {
                // A driver-state failure is only logged; the user sees no message.
                Log.WriteException(ex);
            }
            catch (Exception e)
            {
                // Any other failure is logged and then shown with its message as details, guarded
                // by mUserPrompted.
                Log.WriteException(e);
                mUserPrompted = true;
				string message = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
				string caption = StaticManagers.StringManager.GetString("Message.Caption.Error");
				MessageBoxEx.ShowWithDetails(message, e.Message, caption, MessageBoxExButtons.OK, MessageBoxIcon.Error);
                mUserPrompted = false;
			}
		}
		#endregion

	}
}
