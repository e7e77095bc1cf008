/*
 * Provides a hotkey action that finds the PixelTOUCH instance for the output under the mouse
 * cursor and moves its panning style one step along Center, Edge and None. Supported decides
 * whether the item is offered by scanning adapters for a usable output. Activate runs under a lock
 * on the item and uses mUserPrompted to drop presses while one of its message boxes is open. Each
 * check that fails shows a box and changes nothing. A successful change is handed to
 * Applier.PromptAndApply.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Attributes;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Hotkeys;
using SolleNix;

namespace Matrox.PowerDesk.Hotkeys
{
	/// <summary>
	/// Hotkey item that cycles the PixelTOUCH panning style on the output under the cursor.
	/// </summary>
	internal class PixelTouchPanStyle : MarshalByRefObject, IHotkeysItem
	{
		#region Properties.

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.PixelTouch.PanningStyle.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.PixelTouch.PanningStyle.Description");
			}
		}

		/// <summary>
		/// A fixed identifier, unlike Name and Description, which are looked up by resource key.
		/// </summary>
		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "PanningStyle";
			}
		}

		/// <summary>
		/// A leaf item: each call returns a new empty array, so there are no children.
		/// </summary>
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
				// Only Generic-style adapters are examined. An output counts only if it passes
				// IsOutputValid and its instance reports Zoom as adjustable with a non-empty
				// SupportedZooms. With no adapters, or no such output, the result stays false.
				bool isSupported = false;

				foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
				{
					// Look for an output of a generic adapter that supports PixelTOUCH zoom.
					if (adapter.UIStyle == UIStyle.Generic)
					{
						foreach (IAttachedOutput output in adapter.AttachedOutputs)
						{
							IPixelTouch pt = null;
							if(PixelTouch.IsOutputValid(output))
							{
								pt = PixelTouchSingleton.GetInstance(output);
							}
							if ((pt != null) && (pt.IsAdjustable(PixelTouchAttribute.Zoom)) && (pt.SupportedZooms.Length > 0))
							{
								pt = PixelTouchSingleton.GetInstance(output);
								isSupported = true;
								break;
							}
						}
					}
					// The inner break only leaves the output loop, so the adapter loop is stopped
					// here once a match is found.
					if (isSupported)
					{
						break;
					}
				}

				return isSupported;
			}
		}
		#endregion Properties.

		#region Methods.

		void IHotkeysItem.Activate()
		{
		    lock(this)
			{
                // A box from an earlier press is still open, so this press is dropped rather than
                // queued.
                if (mUserPrompted)
                {
                    return;
                }
                    
				// Global support is checked before the cursor is looked at.
				if(!PixelTouch.IsSupported())
				{
					mUserPrompted = true;
					string message = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
					string title = StaticManagers.StringManager.GetString("HotkeysPlugin.PixelTOUCH.Caption");
					MessageBoxEx.Show(message, title, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
					mUserPrompted = false;
					return;
				}
				
				// The position is read once and used both to find the instance and to test whether
				// the cursor lies on that instance's output.
				Point cursorPosition = Cursor.Position;
				IPixelTouch pixelTouch = PixelTouchFinder.Find(cursorPosition);
				
				if(pixelTouch == null)
				{
					mUserPrompted = true;
					string message = StaticManagers.StringManager.GetString("Message.Text.PixelTouchSourceInvalid");
					string title = StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.Show(message, title, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
					mUserPrompted = false;
				}
				else
				{
					// The instance exists, but its panning style cannot be changed.
					if(pixelTouch.IsAdjustable(PixelTouchAttribute.PanningStyle) == false)
					{
						mUserPrompted = true;
						string message = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
						string title = StaticManagers.StringManager.GetString("HotkeysPlugin.PixelTOUCH.Caption");
						MessageBoxEx.Show(message, title, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
						mUserPrompted = false;
						return;
					}

					// move the cursor to the center of the output if it is outside
					Rectangle outputArea = pixelTouch.Output.Area;
					if(!outputArea.Contains(cursorPosition))
					{
						// Integer division picks the centre: an area of (1920, 0, 1280, 1024)
						// moves the cursor to (2560, 512).
						Cursor.Position = new Point(outputArea.X + outputArea.Width/2, outputArea.Y + outputArea.Height/2);
					}
				
					// Toggle pan style
					try
					{
						if(pixelTouch != null)
						{
							// The style is changed and applied only while PixelTOUCH is active;
							// when it is inactive the press does nothing more.
							if(pixelTouch.Active == true)
							{
								// Center goes to Edge, Edge to None, and None back to Center. Any
								// other value is kept but still passed to the applier.
								switch(pixelTouch.PanningStyle)
								{
									case PixelTouchPanningStyle.Center :
										pixelTouch.PanningStyle = PixelTouchPanningStyle.Edge;
										break;
									case PixelTouchPanningStyle.Edge :
										pixelTouch.PanningStyle = PixelTouchPanningStyle.None;
										break;
									case PixelTouchPanningStyle.None :
										pixelTouch.PanningStyle = PixelTouchPanningStyle.Center;
										break;
									default :
										break;
								}
								Applier.PromptAndApply(pixelTouch);
							}
						}
					}
					catch(DriverStateInvalidException ex)
					{
						// A driver-state failure is only logged, with no box shown.
						Log.WriteException(ex);
					}
					catch(Exception ex)
					{
						// Any other failure is logged and shown, with the exception message as
						// details.
						Log.WriteException(ex);
						mUserPrompted = true;
						String message = StaticManagers.StringManager.GetString("Message.Text.FeatureApply");
						String title = StaticManagers.StringManager.GetString("Message.Caption.Error");
						MessageBoxEx.ShowWithDetails(message, title, ex.Message, MessageBoxExButtons.OK, MessageBoxIcon.Hand);
						mUserPrompted = false;
						return;
					}
				}
			}
		}

		#endregion Methods.

		#region Private members.

		/// <summary>
		/// True only while one of Activate's message boxes is on screen.
		/// </summary>
		private bool mUserPrompted;

		#endregion Private members.
	}
}
