using System;
using System.Windows.Forms;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Represents the "Zoom Disable" hotkey.
	/// </summary>
	class HotkeyZoomDisable : MarshalByRefObject, IHotkeysItem
	{
		/// <summary>
		/// Set while a message box is shown so that repeated presses are ignored until it is
		/// dismissed.
		/// </summary>
		private bool mUserPrompted = false;
		
		/// <summary>
		/// Gets the UI friendly name.
		/// </summary>
		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString( "HotkeysItem.Zoom.Disable.Name" );
			}
		}
		
		/// <summary>
		/// Gets the UI friendly description.
		/// </summary>
		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString( "HotkeysItem.Zoom.Disable.Description" );
			}
		}
		
		/// <summary>
		/// Gets the description descriptor.
		/// </summary>
		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "Disable";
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
			// there are no adapters.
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
				// Returning here skips the later null check, because zoom is still null only when
				// the method has already returned.
				if ( mUserPrompted )
				{
					return;
				}
				
				IAttachedDisplay display;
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
				
				// are the current settings supported and active?
				if ( Zoom.IsSourceCombinationValid( output.PowerDeskCompatibleAdapter, new IAttachedOutput[] { output } ) )
				{
					// retrieve the current instance.
					zoom = ZoomDualHeadSingleton.GetInstance( output.PowerDeskCompatibleAdapter );
				}
				// was the instance retrieval successful?
				if ( zoom == null )
				{
					// we are searching for the only device we support.
					IPowerDeskCompatibleAdapter supportedMatroxAdapter = null;
					// search it.
					foreach ( IPowerDeskCompatibleAdapter curMatroxAdapter in PowerDeskCompatibleAdapter.All )
					{
						// search if this device support zoom.
						if ( Zoom.IsSupported( curMatroxAdapter ) )
						{
							// A second adapter that supports zoom clears the match: the fallback
							// is used only when exactly one adapter qualifies.
							if ( supportedMatroxAdapter == null )
							{
								// we found one, store it.
								supportedMatroxAdapter = curMatroxAdapter;
							}
							else
							{
								// since we already have a match, this means more than 1
								// devices supports zoom.  
								supportedMatroxAdapter = null;
								break;
							}
						}
					}
					// did we get only 1 adapter?
					if ( supportedMatroxAdapter != null )
					{
						// we did, retrieve the instance.
						zoom = ZoomDualHeadSingleton.GetInstance( supportedMatroxAdapter );
					}
				} // if ( zoom == null )
			} // try
			catch ( Exception e )
			{
				// A failure while looking up the instance is logged and then reported below as an
				// invalid source, not as a failed apply.
				Log.WriteException( e );
			}
			if ( zoom == null )
			{
				mUserPrompted = true;
				string text = StaticManagers.StringManager.GetString( "Message.Text.ZoomSourceInvalid" );
				string caption = StaticManagers.StringManager.GetString( "Message.Caption.Error" );
				// The output is looked up again because output may be unassigned when the try
				// block threw early.
				IAttachedOutput output0 = AttachedOutput.FromPoint(Cursor.Position);
				MessageBoxEx.ShowInBounds( text, caption, output0.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
				mUserPrompted = false;
				return;
			}
			try
			{
				// does zoom exist and is zoom active?
				if ( ( zoom != null ) && ( zoom.Active ) )
				{
					// turn zoom off.
					zoom.Active = false;
					// apply; when the change was not applied, keep zoom marked active and say so.
					if ( !Applier.PromptAndApply( zoom ) )
					{
						zoom.Active = true;
						mUserPrompted = true;
						string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureApplicationFailed" );
						string caption = StaticManagers.StringManager.GetString( "HotkeysPlugin.Zoom.Caption" );
						IAttachedOutput output0 = AttachedOutput.FromPoint(Cursor.Position);
						MessageBoxEx.ShowInBounds( text, caption, output0.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
						mUserPrompted = false;
					}
				}
			}
			catch ( DriverStateInvalidException e )
			{
				// Driver-state errors are only logged, with no message box shown.
				Log.WriteException( e );
			}
			catch ( Exception e )
			{
				Log.WriteException( e );
				
				mUserPrompted = true;
				string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureApply" );
				string caption = StaticManagers.StringManager.GetString( "Message.Caption.Error" );
				IAttachedOutput output0 = AttachedOutput.FromPoint(Cursor.Position);
				MessageBoxEx.ShowWithDetailsInBounds( text, e.Message, caption, output0.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Error );
				mUserPrompted = false;
				return;
			}
		}
	}
}
