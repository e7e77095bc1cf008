/*
 * Translates between the DesktopMode enumeration and the DisplaySetup structure used with the
 * escape layer, in both directions. FromDesktopMode fills a new DisplaySetup with a layout count,
 * a value for fOutputsReservedForFeatures, and each layout's width and height in outputs. It also
 * sets every output sequence slot it writes to 255. FromDisplaySetup reads the count, feature
 * value and layout sizes back through an ordered chain of tests and returns the first mode that
 * matches. A setup built by FromDesktopMode for any mode in its switch therefore maps back to that
 * same mode. Both methods are static and share no state.
 */
using System;
using Matrox.PowerDesk.Escapes;


namespace Matrox.PowerDesk.Devices
{
    public class DesktopModeConverter
    {
        /// <summary>
        /// Tests run top to bottom and the first match wins. Every test checks iNumLayouts before
        /// it indexes oLayouts, so with zero, three or more layouts no entry is read and the method
        /// reaches the final fallback. Example: one layout with fOutputsReservedForFeatures 4, 2
        /// wide by 1 high, fails the single-display tests on width, the multi-display tests on
        /// layout count and Merge2 on the feature value, so it returns Merge2FeatureOnThird.
        /// </summary>
        public static DesktopMode FromDisplaySetup(DisplaySetup displaySetup)
        {
            // Single-display modes have one 1x1 layout and differ only in
            // fOutputsReservedForFeatures: 2, 4 and 0 give SingleFeatureOnSecond,
            // SingleFeatureOnThird and SingleNoFeature. Any other value, such as 8 or 6, matches
            // none of these and drops to the fallback.
            if (displaySetup.iNumLayouts == 1 && displaySetup.fOutputsReservedForFeatures == 2 && displaySetup.oLayouts[0].iWidth == 1 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.SingleFeatureOnSecond;
            }
            if (displaySetup.iNumLayouts == 1 && displaySetup.fOutputsReservedForFeatures == 4 && displaySetup.oLayouts[0].iWidth == 1 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.SingleFeatureOnThird;
            }
            if (displaySetup.iNumLayouts == 1 && displaySetup.fOutputsReservedForFeatures == 0 && displaySetup.oLayouts[0].iWidth == 1 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.SingleNoFeature;
            }
                        // Two-layout modes need both layouts to be 1x1, and the feature value 0, 4
                        // or 8 picks the variant. A value of 2 is not tested here, so two 1x1
                        // layouts with 2 reach the fallback and come back as
                        // SingleFeatureOnSecond.
                        if (displaySetup.iNumLayouts == 2 && displaySetup.fOutputsReservedForFeatures == 0 && displaySetup.oLayouts[0].iWidth == 1 && displaySetup.oLayouts[0].iHeight == 1 && displaySetup.oLayouts[1].iWidth == 1 && displaySetup.oLayouts[1].iHeight == 1)
            {
                return DesktopMode.MultiDisplay;
            }
            if (displaySetup.iNumLayouts == 2 && displaySetup.fOutputsReservedForFeatures == 4 && displaySetup.oLayouts[0].iWidth == 1 && displaySetup.oLayouts[0].iHeight == 1 && displaySetup.oLayouts[1].iWidth == 1 && displaySetup.oLayouts[1].iHeight == 1)
            {
                return DesktopMode.MultiDisplayFeatureOnThird;
            }
            if (displaySetup.iNumLayouts == 2 && displaySetup.fOutputsReservedForFeatures == 8 && displaySetup.oLayouts[0].iWidth == 1 && displaySetup.oLayouts[0].iHeight == 1 && displaySetup.oLayouts[1].iWidth == 1 && displaySetup.oLayouts[1].iHeight == 1)
            {
                return DesktopMode.MultiDisplayFeatureOnFourth;
            }
            // One layout that is two outputs wide and one high is Merge2; as with the two-layout
            // modes, the feature value 0, 4 or 8 decides the variant.
            if (displaySetup.iNumLayouts == 1 && displaySetup.fOutputsReservedForFeatures == 0 && displaySetup.oLayouts[0].iWidth == 2 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.Merge2;
            }
            if (displaySetup.iNumLayouts == 1 && displaySetup.fOutputsReservedForFeatures == 4 && displaySetup.oLayouts[0].iWidth == 2 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.Merge2FeatureOnThird;
            }
            if (displaySetup.iNumLayouts == 1 && displaySetup.fOutputsReservedForFeatures == 8 && displaySetup.oLayouts[0].iWidth == 2 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.Merge2FeatureOnFourth;
            }
            // Merge3, Merge4x1 and Merge2x2 ignore fOutputsReservedForFeatures, so a 3x1 layout
            // reports Merge3 whatever feature value it carries.
            if (displaySetup.iNumLayouts == 1 && displaySetup.oLayouts[0].iWidth == 3 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.Merge3;
            }
            if (displaySetup.iNumLayouts == 1 && displaySetup.oLayouts[0].iWidth == 4 && displaySetup.oLayouts[0].iHeight == 1)
            {
                return DesktopMode.Merge4x1;
            }
            // The Merge2 tests above cannot shadow this one, because they all require a height of
            // 1.
            if (displaySetup.iNumLayouts == 1 && displaySetup.oLayouts[0].iWidth == 2 && displaySetup.oLayouts[0].iHeight == 2)
            {
                return DesktopMode.Merge2x2;
            }
            // Anything not matched above lands here, including a layout count other than 1 or 2.
            // It yields SingleFeatureOnSecond, the same value the first test returns for a real
            // match.
            return DesktopMode.SingleFeatureOnSecond;
        }

        /// <summary>
        /// Builds the setup for a mode from scratch. Single and merged modes fill only oLayouts[0]
        /// and set iNumLayouts to 1; the three multi-display modes fill oLayouts[0] and oLayouts[1]
        /// and set it to 2. The assignments index two layouts and four output sequence slots, so
        /// they rely on a new DisplaySetup already holding arrays at least that large.
        /// </summary>
        public static DisplaySetup FromDesktopMode(DesktopMode mode)
        {
            DisplaySetup displaySetup = new DisplaySetup();
            // Only the width, height, layout count and feature value differ between cases; every
            // layout written gets the same four-slot 255 fill.
            switch (mode)
            {
            case DesktopMode.SingleNoFeature:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 0;
                displaySetup.oLayouts[0].iWidth = 1;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.SingleFeatureOnSecond:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 2;
                displaySetup.oLayouts[0].iWidth = 1;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.SingleFeatureOnThird:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 4;
                displaySetup.oLayouts[0].iWidth = 1;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.Merge2:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 0;
                displaySetup.oLayouts[0].iWidth = 2;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.Merge2FeatureOnThird:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 4;
                displaySetup.oLayouts[0].iWidth = 2;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.Merge2FeatureOnFourth:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 8;
                displaySetup.oLayouts[0].iWidth = 2;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            // Merge3 writes 0 for the feature value, which FromDisplaySetup does not read for this
            // mode, so the round trip still returns Merge3.
            case DesktopMode.Merge3:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 0;
                displaySetup.oLayouts[0].iWidth = 3;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.Merge4x1:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 0;
                displaySetup.oLayouts[0].iWidth = 4;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.Merge2x2:
                displaySetup.iNumLayouts = 1;
                displaySetup.fOutputsReservedForFeatures = 0;
                displaySetup.oLayouts[0].iWidth = 2;
                displaySetup.oLayouts[0].iHeight = 2;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                break;
            // Only the multi-display cases write the second layout; in the other cases oLayouts[1]
            // keeps whatever the DisplaySetup constructor put there.
            case DesktopMode.MultiDisplay:
                displaySetup.iNumLayouts = 2;
                displaySetup.fOutputsReservedForFeatures = 0;
                displaySetup.oLayouts[0].iWidth = 1;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                displaySetup.oLayouts[1].iWidth = 1;
                displaySetup.oLayouts[1].iHeight = 1;
                displaySetup.oLayouts[1].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.MultiDisplayFeatureOnThird:
                displaySetup.iNumLayouts = 2;
                displaySetup.fOutputsReservedForFeatures = 4;
                displaySetup.oLayouts[0].iWidth = 1;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                displaySetup.oLayouts[1].iWidth = 1;
                displaySetup.oLayouts[1].iHeight = 1;
                displaySetup.oLayouts[1].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[3] = 255;
                break;
            case DesktopMode.MultiDisplayFeatureOnFourth:
                displaySetup.iNumLayouts = 2;
                displaySetup.fOutputsReservedForFeatures = 8;
                displaySetup.oLayouts[0].iWidth = 1;
                displaySetup.oLayouts[0].iHeight = 1;
                displaySetup.oLayouts[0].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[0].aiOutputSequence[3] = 255;
                displaySetup.oLayouts[1].iWidth = 1;
                displaySetup.oLayouts[1].iHeight = 1;
                displaySetup.oLayouts[1].aiOutputSequence[0] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[1] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[2] = 255;
                displaySetup.oLayouts[1].aiOutputSequence[3] = 255;
                break;
            // Any mode value no case handles, such as an integer cast to DesktopMode, throws
            // ArgumentOutOfRangeException naming the mode parameter rather than returning a partly
            // filled setup.
            default:
                throw new ArgumentOutOfRangeException("mode", "Invalid desktop mode");
            }
            return displaySetup;
        }

    }
}
