/*
 * Re-applies the current WelviRia source and destination attribute values through their own
 * setters, touching only attributes the feature reports as adjustable.
 */
namespace Matrox.PowerDesk.Features
{
    public class WelviRiaHelper
    {

        public static void InitSourceAttributesBasedOnPreferences(IWelviRiaDualHead welviRia)
        {
            // Init source rectangle
            if (welviRia.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect))
            {
                // Assigning the property to itself passes the value the getter reports through the
                // setter. The IsAdjustable check skips this for an attribute that cannot be
                // changed.
                welviRia.SourceAttributes.SourceRect = welviRia.SourceAttributes.SourceRect;
            }
        }

        public static void InitDestinationAttributesBasedOnPreferences(IWelviRiaDualHead welviRia)
        {
            // Init filtering type
            if (welviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.FilteringType))
            {
                welviRia.DestinationAttributes.FilteringType = welviRia.DestinationAttributes.FilteringType;
            }

            // Init destination mode
            if (welviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.DisplayMode))
            {
                welviRia.DestinationAttributes.SelectedMode = welviRia.DestinationAttributes.SelectedMode;
            }
        }

    }
}
