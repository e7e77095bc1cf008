/*
 * Writes a dual-head device's source rectangle, filtering type and selected mode back to
 * themselves, each only when the device reports it adjustable. The starter calls both methods
 * before setting Active and applying, and the hotkeys call the destination one before applying.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.WelviRia
{
	public class WelviRiaHelper
	{
		static internal void InitSourceAttributesBasedOnPreferences(IWelviRiaDualHead welviRia)
		{
			// IsAdjustable guards every write, so an attribute the device cannot change is never
			// assigned and the method then does nothing.
			if (welviRia.SourceAttributes.IsAdjustable(WelviRiaSourceAttribute.SourceRect))
			{
				welviRia.SourceAttributes.SourceRect = welviRia.SourceAttributes.SourceRect;
			}
		}

		static internal void InitDestinationAttributesBasedOnPreferences(IWelviRiaDualHead welviRia)
		{
			if (welviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.FilteringType))
			{
				welviRia.DestinationAttributes.FilteringType = welviRia.DestinationAttributes.FilteringType;                
			}

			if (welviRia.DestinationAttributes.IsAdjustable(WelviRiaDestinationAttribute.SelectedMode))
			{
				welviRia.DestinationAttributes.SelectedMode = welviRia.DestinationAttributes.SelectedMode;
			}
		}
	}
}
