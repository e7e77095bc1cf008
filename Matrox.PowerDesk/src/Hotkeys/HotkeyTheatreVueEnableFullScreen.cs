/*
 * Hotkey item that makes the whole output under the cursor the TheatreVue source. Activate checks,
 * in order, that the display is compatible, that the feature is supported, that the single-output
 * source combination is valid and that the source rectangle is adjustable. The first failed check
 * shows a warning and stops. Otherwise Activate sets the source rectangle, derives destination
 * attributes from preferences, turns the feature on, applies it through Applier.PromptAndApply
 * and, on success, stores a per-adapter active flag in shared settings. mUserPrompted blocks new
 * activations while one of its message boxes is open.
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
	/// Hotkey item that enables TheatreVue on the whole output under the cursor.
	/// </summary>
	internal class HotkeyTheatreVueEnableFullScreen : MarshalByRefObject,IHotkeysItem
	{
        /// <summary>
        /// Set to true just before each message box and back to false after it. While it is true,
        /// Activate returns at once, so pressing the hotkey again during a prompt does nothing.
        /// </summary>
        private bool mUserPrompted = false;

        #region IHotkeysItem Members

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
				// A fixed, non-localized identifier, unlike Name and Description, which come from
				// the string manager.
				return "EnableFullScreen"; 
			}
		}

		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				// This item has no children; each call returns a new empty array.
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
				    MessageBoxEx.ShowInBounds( message,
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
                if(!TheatreVue.IsSupported())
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
                    // If no feature instance comes back, Activate ends without changing anything
                    // or showing a message.
                    theatreVueFeature = TheatreVueDualHeadSingleton.GetInstance(output.PowerDeskCompatibleAdapter);
                    if (theatreVueFeature != null)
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
                        
                        // Converts the output area into coordinates relative to its display. For
                        // example, a display at (1280,0) and an output at (2560,0,1280,1024) give
                        // a source rectangle of (1280,0,1280,1024).
                        Rectangle primaryDisplayArea = output.PowerDeskCompatibleDisplay.Area;
						Rectangle deviceArea = output.Area;
						deviceArea.Offset(-primaryDisplayArea.Left, -primaryDisplayArea.Top);
                        theatreVueFeature.SourceAttributes.SourceRect = deviceArea;

                        // We update the destination rectangle to take into account the 
                        // stretching preference.
                        TheatreVueHelper.InitDestinationAttributesBasedOnPreferences(theatreVueFeature);

                        // The feature is marked active before applying, so the same apply call
                        // also switches it on.
                        if (!theatreVueFeature.Active)
                        {
                            theatreVueFeature.Active = true;
                        }

                        // Only a true result, meaning the change was applied, leads to the active
                        // flag being saved.
                        destAttributesApplied = Applier.PromptAndApply(theatreVueFeature);
                        
						// Keep that information for the next reboot
						if(destAttributesApplied)
						{
							// The setting name includes the adapter's UniqueId, so each adapter
							// keeps its own active flag.
							UserSharedSettings.SettingsEditor.SetSettingEx("Feature.TheatreVue.Active."+theatreVueFeature.Adapter.UniqueId, theatreVueFeature.Adapter, true);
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
			catch(DriverStateInvalidException ex)
			{
				// A driver-state failure is only logged; the user sees no message.
				Log.WriteException(ex);
			}
			catch(Exception e)
			{
                // Any other failure is logged and then shown with its message as details, guarded
                // by mUserPrompted like the other prompts.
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
