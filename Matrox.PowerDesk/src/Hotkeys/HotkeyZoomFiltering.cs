using System;
using System.Windows.Forms;

using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Represents the "Zoom Filtering" hotkey.
	/// </summary>
	class HotkeyZoomFiltering : MarshalByRefObject, IHotkeysItem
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
				return StaticManagers.StringManager.GetString( "HotkeysItem.Zoom.Filtering.Name" );
			}
		}
		
		/// <summary>
		/// Gets the UI friendly description.
		/// </summary>
		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString( "HotkeysItem.Zoom.Filtering.Description" );
			}
		}
		
		/// <summary>
		/// Gets the description descriptor.
		/// </summary>
		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "Filtering";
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
				
				if ( Zoom.IsSourceCombinationValid( output.PowerDeskCompatibleAdapter, new IAttachedOutput[] { output } ) )
				{
					// retrieve the instance.
					zoom = ZoomDualHeadSingleton.GetInstance( output.PowerDeskCompatibleAdapter );
					// A null instance ends the activation silently, with no message.
					if ( zoom != null )
					{
						// does the user have potential to change this setting?
						if ( !zoom.DestinationAttributes.IsAdjustable( ZoomDestinationAttribute.FilteringType ) )
						{
							mUserPrompted = true;
							string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureSupport" );
							string caption = StaticManagers.StringManager.GetString( "HotkeysPlugin.Zoom.Caption" );
							MessageBoxEx.ShowInBounds( text, caption, output.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation );
							mUserPrompted = false;
							return;
						}
						// otherwise change that setting.
						if ( zoom.DestinationAttributes.FilteringType == ZoomFilteringType.None )
						{
							// A toggle between two values: None becomes Bilinear, and any other
							// filtering type becomes None.
							zoom.DestinationAttributes.FilteringType = ZoomFilteringType.Bilinear;
						}
						else
						{
							zoom.DestinationAttributes.FilteringType = ZoomFilteringType.None;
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
				// Driver-state errors are only logged, with no message box shown.
				Log.WriteException( e );
			}
			catch ( Exception e )
			{
				Log.WriteException( e );
				
				mUserPrompted = true;
				string text = StaticManagers.StringManager.GetString( "Message.Text.FeatureApply" );
				string caption = StaticManagers.StringManager.GetString( "Message.Caption.Error" );
				// The output is looked up again because output may be unassigned when the
				// exception came from an early step.
				IAttachedOutput output0 = AttachedOutput.FromPoint(Cursor.Position);
				MessageBoxEx.ShowWithDetailsInBounds( text, e.Message, caption, output0.WorkArea, MessageBoxExButtons.OK, MessageBoxIcon.Error );
				mUserPrompted = false;
				return;
			}
		}
	}
}
