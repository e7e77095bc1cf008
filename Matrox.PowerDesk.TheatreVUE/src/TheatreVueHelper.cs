using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.TheatreVue
{
	/// <summary>
	/// Brings helper functionalities for Theatre Vue
	/// </summary>
	public class TheatreVueHelper
	{
        /// <summary>
        /// This function initialises some of the settings a theatre vue from of Source Attributes
        /// We want to keep their values and be used when theatre vue is enable
        /// </summary>
		internal static void InitSourceAttributesBasedOnPreferences(ITheatreVueDualHead theatreVue)
		{
            if(theatreVue.SourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
			{
					theatreVue.SourceAttributes.SourceRect = theatreVue.SourceAttributes.SourceRect;
			}
		}
        /// <summary>
        /// This function initialises some of the settings a theatre vue from of Destination Attributes
        /// We want to keep their values and be used when theatre vue is enable
        /// </summary>
        internal static void InitDestinationAttributesBasedOnPreferences(ITheatreVueDualHead theatreVue)
		{

			if(theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType))
			{
				theatreVue.DestinationAttributes.FilteringType = theatreVue.DestinationAttributes.FilteringType;
			}

			if(theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.Orientation))
			{
				theatreVue.DestinationAttributes.SelectedOrientation = theatreVue.DestinationAttributes.SelectedOrientation;
			}

			if(theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.Mode))
			{
				theatreVue.DestinationAttributes.SelectedMode = theatreVue.DestinationAttributes.SelectedMode;
			}
		}
	}
}
