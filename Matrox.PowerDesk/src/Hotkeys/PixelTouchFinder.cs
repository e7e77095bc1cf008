using System;
using System.Drawing;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Hotkeys
{
	internal class PixelTouchFinder
	{
		/// <summary>
		/// Finds a pixeltouch instance to use for the given cursor position.
		/// </summary>
		/// <param name="cursorPosition">The current position of the cursor.</param>
		/// <returns>The pixeltouch instance, or null if none is found.</returns>
		public static IPixelTouch Find(Point cursorPosition)
		{
			// Any exception is logged and swallowed, so callers get null both on failure and when
			// no output qualifies.
			IPixelTouch pixelTouch = null;

			IAttachedOutput output = null;
			try
			{
				//
				// Maybe it is the one with the cursor.
				//
				output = AttachedOutput.FromPoint(cursorPosition);

				if (PowerDesk.Features.PixelTouch.IsOutputValid(output))
				{
					pixelTouch = Features.PixelTouchSingleton.GetInstance(output);
				}
				//
				// Otherwise, we need to hunt for a compatible output.
				//
				else
				{
					// The first valid output found becomes the candidate. A second valid output
					// clears it and stops scanning that adapter. A later adapter can still set a
					// new candidate.
					IAttachedOutput firstOutputFound = null;

					//
					// We only consider the case where there is only one pixeltouch
					// capable output shown on an adapter.
					//
					foreach (IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All)
					{
						foreach (IAttachedOutput attachedOutput in adapter.AttachedOutputs)
						{
							if (Features.PixelTouch.IsOutputValid(attachedOutput))
							{
								if (firstOutputFound == null)
								{
									firstOutputFound = attachedOutput;
                    				continue;
								}
								//
								// If too many, stop looking at this adapter.
								//
								else
								{
									firstOutputFound = null;
									break;
								}
							}
						}
					}

					if (firstOutputFound != null)
					{
						pixelTouch = Features.PixelTouchSingleton.GetInstance(firstOutputFound);
					}
				}	
			}
			catch (Exception e)
			{
				Log.WriteException(e);
			}

			return pixelTouch;
		}
	}
}
