/*
 * Provides a hotkey action that toggles PixelTOUCH zoom on the output under the mouse cursor,
 * cycling from off to x2, then x4, then off again. Supported reports whether any output of a
 * Generic-style adapter has an adjustable zoom with at least one supported zoom. Activate locks
 * the item and ignores presses while mUserPrompted is set. It checks global support, finds the
 * instance at the cursor and checks that its zoom is adjustable, showing a box and returning if
 * any check fails. It then recentres the cursor if needed, changes the zoom state and applies it
 * through Applier.PromptAndApply.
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
	/// Hotkey item that toggles the PixelTOUCH zoom factor on the output under the cursor.
	/// </summary>
	internal class PixelTouchZoomFactor : MarshalByRefObject, IHotkeysItem
	{
		#region Properties.

		string IHotkeysItem.Name
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.PixelTouch.ZoomFactor.Name");
			}
		}

		string IHotkeysItem.Description
		{
			get
			{
				return StaticManagers.StringManager.GetString("HotkeysItem.PixelTouch.ZoomFactor.Description");
			}
		}

		/// <summary>
		/// A fixed identifier, unlike Name and Description, which come from resources.
		/// </summary>
		string IHotkeysItem.ItemDescriptor
		{
			get
			{
				return "ZoomFactor";
			}
		}

		/// <summary>
		/// No children: each call returns a new empty array.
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
				// The scan stops at the first qualifying output. Adapters whose UIStyle is not
				// Generic are skipped entirely.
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
					// Stops the adapter loop as well once the output loop has found a match.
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
                // Presses that arrive while a box from this item is still open are discarded.
                if (mUserPrompted)
                {
                    return;
                }


                // When PixelTOUCH is not supported at all, the press shows a warning and changes
                // nothing.
                if(!PixelTouch.IsSupported())
                {
                    mUserPrompted = true;
                    string message = StaticManagers.StringManager.GetString("Message.Text.FeatureSupport");
                    string title = StaticManagers.StringManager.GetString("HotkeysPlugin.PixelTOUCH.Caption");
                    MessageBoxEx.Show(message, title, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
                    mUserPrompted = false;
                    return;
                }
				// Read once, so that the lookup and the later containment test use the same point.
				Point cursorPosition = Cursor.Position;
				IPixelTouch pixelTouch = PixelTouchFinder.Find(cursorPosition);
				// Like the other warnings, this box sets the flag while it is open, so another press
				// does not open a second one.
				if(pixelTouch == null)
				{
					mUserPrompted = true;
					string message = StaticManagers.StringManager.GetString("Message.Text.PixelTouchSourceInvalid");
					string title = StaticManagers.StringManager.GetString("Message.Caption.Error");
					MessageBoxEx.Show(message, title, MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
					mUserPrompted = false;
					return;
				}
				else
				{
					// The instance was found, but its zoom cannot be changed.
					if(!pixelTouch.IsAdjustable(PixelTouchAttribute.Zoom))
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
						// Integer division rounds down: an area of (0, 0, 1025, 768) moves the
						// cursor to (512, 384).
						Cursor.Position = new Point(outputArea.X + outputArea.Width/2, outputArea.Y + outputArea.Height/2);
					}

					// Toggle zoom
					try
					{
						// While active, any zoom other than x2 (x4 included) falls through to the
						// last branch and turns PixelTOUCH off.
						if(pixelTouch.Active == false) // activating starts at the x2 zoom factor
						{
							pixelTouch.CurrentZoom = Matrox.PowerDesk.Features.PixelTouchZoomFactor.ZoomX2;
							pixelTouch.Active = true;
						}
						else if(pixelTouch.CurrentZoom == Matrox.PowerDesk.Features.PixelTouchZoomFactor.ZoomX2)
						{
							pixelTouch.CurrentZoom = Matrox.PowerDesk.Features.PixelTouchZoomFactor.ZoomX4;
						}
						else
						{
							// CurrentZoom is left unchanged. The next press resets it to x2 before
							// activating.
							pixelTouch.Active = false;
						}

						// Reached on every branch, so turning the zoom off is applied the same way
						// as turning it on.
						Applier.PromptAndApply(pixelTouch);
					}
					catch(DriverStateInvalidException ex)
					{
						// A driver-state failure is logged without a box.
						Log.WriteException(ex);
					}
					catch(Exception ex)
					{
						// Other failures are logged and reported, with the exception message shown
						// as details.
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
		/// Set only for the time a box from Activate is open.
		/// </summary>
		private	bool mUserPrompted;
		#endregion Private members.
	}
}
