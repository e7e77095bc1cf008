/*
 * Picks the display output a PixelTouch hotkey should act on and returns the PixelTouch instance
 * for it, or null. The output under the cursor is used when it passes the validity test. Otherwise
 * every output of every compatible adapter is scanned, and an instance is returned only when
 * exactly one of them is valid. Any exception along the way is logged and becomes a null result,
 * so callers only need to check for null.
 */
using System;
using System.Drawing;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.PixelTouch
{
    internal class PixelTouchFinder
    {
        public static IPixelTouch Find(Point cursorPosition)
        {
            IPixelTouch pixelTouch = null;

            try
            {
                // create from cursor position
                IAttachedOutput attachedOutput = 
                    AttachedOutput.FromPoint(cursorPosition);

                if (Features.PixelTouch.IsOutputValid(attachedOutput))
                {
                    pixelTouch = PixelTouchSingleton.GetInstance(attachedOutput);
                }
                else
                {
                    // iterate through the devices 
                    IAttachedOutput possibleAttachedOutput = null;
                    // Set when a second valid output turns up, so the fallback gives up instead of
                    // picking one. With outputs A and B both valid, the candidate becomes A, then
                    // is reset to null when B is seen.
                    bool severalOutputs = false;
                    foreach (IPowerDeskCompatibleAdapter powerDeskAdapter in 
                        PowerDeskCompatibleAdapter.All)
                    {
                        foreach (IAttachedOutput output in 
                            powerDeskAdapter.AttachedOutputs)
                        {
                            if (Features.PixelTouch.IsOutputValid(output))
                            {
                                if (possibleAttachedOutput == null)
                                {
                                    possibleAttachedOutput = output;
                                }
                                else
                                {
                                    possibleAttachedOutput = null;
                                    // This leaves the inner loop, and the flag makes the outer loop
                                    // stop too, so no later valid output can become the candidate.
                                    severalOutputs = true;
                                    break;
                                }
                            }
                        }

                        if (severalOutputs)
                        {
                            break;
                        }
                    }

                    // Still null here when no output was valid or when several were.
                    if (possibleAttachedOutput != null)
                    {
                        pixelTouch = 
                            PixelTouchSingleton.GetInstance(
                                possibleAttachedOutput);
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
