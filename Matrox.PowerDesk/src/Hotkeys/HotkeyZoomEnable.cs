using System;
using System.Windows.Forms;
using System.Drawing;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Represents the "Zoom Enable" hotkey.
	/// </summary>
	class HotkeyZoomEnable : MarshalByRefObject, IHotkeysItem
	{
		/// <summary>
		/// Non-null only while the selection form is open; a second activation during that time
		/// does nothing.
		/// </summary>
		private FormDesktopAreaSelection mSelectArea = null;
		/// <summary>
		/// Set while a message box is shown so that pressing the hotkey again meanwhile returns at
		/// once instead of stacking dialogs.
		/// </summary>
		private bool mUserPrompted = false;
		
		/// <summary>
		/// Gets the UI friendly name.
		/// </summary>
		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString( "HotkeysItem.Zoom.Enable.Name" );
			}
		}
		
		/// <summary>
		/// Gets the UI friendly description.
		/// </summary>
		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString( "HotkeysItem.Zoom.Enable.Description" );
			}
		}
		
		/// <summary>
		/// Gets the description descriptor.
		/// </summary>
		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "Enable";
			}
		}
		
		/// <summary>
		/// Gets the sub-items.
		/// </summary>
		IHotkeysItem[] IHotkeysItem.SubItems
		{
			get
			{
				return new IHotkeysItem[0];
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this item is supported (on at least one adapter).
		/// </summary>
		bool IHotkeysItem.Supported
		{
			// True as soon as one adapter with the generic UI style supports zoom; false when
			// there are no adapters at all.
			get
			{
				// by default we return false.
				bool retVal = false;
				// parse each adpater to see if we support zoom eventually displaying
				// another device's slider.
				foreach ( IPowerDeskCompatibleAdapter curAdapter in PowerDeskCompatibleAdapter.All )
				{
					// only enable the hotkey for generic plugins.
					if ( curAdapter.UIStyle != UIStyle.Generic )
					{
						// go to the next adapter.
						continue;
					}
					// verify that the current adapter support zoom.
					if ( !Zoom.IsSupported( curAdapter ) )
					{
						// go to the next adapter.
						continue;
					}
					// we found an adapter that supports zoom, exit the loop.
					retVal = true;
					break;
				}
				return retVal;
			}
		}
		
		/// <summary>
		/// Activate this item.
		/// </summary>
		void IHotkeysItem.Activate()
		{
			IZoomDualHead zoom = null;
			IAttachedOutput output;
			
			try
			{
				if ( mUserPrompted )
				{
					return;
				}
				
				IAttachedDisplay display;
				// The display under the cursor is checked before the output is looked up, so the
				// error box can still be placed on that screen.
				display = AttachedDisplay.FromPoint( Cursor.Position );
				if ( !PowerDeskCompatibleDisplay.IsCompatible( display ) )
				{
					mUserPrompted = true;
					string text = StaticManagers.StringManager.GetString( "Message.Text.ZoomSourceInvalid" );
					string caption = StaticManagers.StringManager.GetString( "Message.Caption.Error" );
					MessageBoxEx.ShowInBounds( text, caption, display.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
					mUserPrompted = false;
					return;
				}
				
				output = AttachedOutput.FromPoint( Cursor.Position );
				
				if ( !Zoom.IsSupported() )
				{
					mUserPrompted = true;
					string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureSupport" );
					string caption = StaticManagers.StringManager.GetString( "HotkeysPlugin.Zoom.Caption" );
					MessageBoxEx.ShowInBounds( text, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
					mUserPrompted = false;
					return;
				}
				
				// Only a source made of the single output under the cursor is accepted; anything
				// else falls through to the invalid-source message.
				if ( Zoom.IsSourceCombinationValid( output.PowerDeskCompatibleAdapter, new IAttachedOutput[] { output } ) )
				{
					// retrieve the instance.
					zoom = ZoomDualHeadSingleton.GetInstance( output.PowerDeskCompatibleAdapter );
					// A null instance or an open selection form skips everything silently, with no
					// message.
					if ( ( zoom != null ) && ( mSelectArea == null ) )
					{
						// does the user have potential to change this setting?
						if ( !zoom.SourceAttributes.IsAdjustable( ZoomSourceAttribute.SourceRect ) )
						{
							mUserPrompted = true;
							string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureSupport" );
							string caption = StaticManagers.StringManager.GetString( "HotkeysPlugin.Zoom.Caption" );
							MessageBoxEx.ShowInBounds( text, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
							mUserPrompted = false;
							return;
						}
						
						// configure the area.
						mSelectArea = new FormDesktopAreaSelection( output.Area, zoom.DestinationAspectRatio, false );
						// show the form.
						mSelectArea.ShowDialog();
						// retrieve the area.
						Rectangle selectedArea = mSelectArea.SelectedArea;
						// dip it.
						mSelectArea.Dispose();
						// Cleared before the area is applied so that a failure below never leaves
						// a disposed form blocking later activations.
						mSelectArea = null;
                        
						// is there an area?
						if ( !selectedArea.IsEmpty )
						{
							// assign the area to zoom.
							zoom.SourceAttributes.SourceRect = selectedArea;
							// activate zoom.
							if ( !zoom.Active )
							{
								// Only a non-empty selection turns zoom on; cancelling the form
								// leaves the current zoom state untouched.
								zoom.Active = true;
							}
							// apply.
							if ( !Applier.PromptAndApply( zoom ) )
							{
								mUserPrompted = true;
								string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureApplicationFailed" );
								string caption = StaticManagers.StringManager.GetString( "HotkeysPlugin.Zoom.Caption" );
								MessageBoxEx.ShowInBounds( text, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
								mUserPrompted = false;
								return;
							}
						}
					}
				}
				else
				{
					mUserPrompted = true;
					string text = StaticManagers.StringManager.GetString( "Message.Text.ZoomSourceInvalid" );
					string caption = StaticManagers.StringManager.GetString( "Message.Caption.Error" );
					MessageBoxEx.ShowInBounds( text, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
					mUserPrompted = false;
				}
			}
			catch ( DriverStateInvalidException e )
			{
				// Driver-state errors are only logged, with no message box, unlike every other
				// exception.
				Log.WriteException( e );
			}
			catch ( Exception e )
			{
				Log.WriteException( e );
				
				// The flag is reset after the dialog closes, so the hotkey works again afterwards.
				mUserPrompted = true;
				string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureApply" );
				string caption = StaticManagers.StringManager.GetString( "Message.Caption.Error" );
				MessageBoxEx.ShowWithDetails( text, e.Message, caption, MessageBoxExButtons.OK, MessageBoxIcon.Error );
				mUserPrompted = false;
				return;
			}
		}
	}
}
