/*
 * Writes each adjustable source and destination attribute of a TheatreVue object back through its
 * own setter, using the value just read from it. Attributes not reported as adjustable are left
 * untouched, and no separate preference store is read here.
 */
namespace Matrox.PowerDesk.Features
{
  using Settings = Matrox.PowerDesk.Settings;
  using StaticManagers = Matrox.PowerDesk.StaticManagers;

  using Devices = Matrox.PowerDesk.Devices;

  /// <summary>
  /// Helper class for TheatreVue
  /// </summary>
  public class TheatreVueHelper
  {
    /// <summary>
    /// Initialize a TheatreVue object SourceAttributes 
    /// based on preferences
    /// </summary>
    public static void InitSourceAttributesBasedOnPreferences(ITheatreVueDualHead theatreVue)
    {
      // The source rectangle is assigned its own current value so its setter runs with the
      // existing rectangle.
      if (theatreVue.SourceAttributes.IsAdjustable(TheatreVueSourceAttribute.SourceRect))
      {
        theatreVue.SourceAttributes.SourceRect = theatreVue.SourceAttributes.SourceRect;
      }
    }

    /// <summary>
    /// Initialize a TheatreVue object DestinationAttributes 
    /// based on preferences
    /// </summary>
    public static void InitDestinationAttributesBasedOnPreferences(ITheatreVueDualHead theatreVue)
    {
      // Filtering type, orientation and display mode follow the same pattern, each checked on its
      // own, so any subset may be rewritten.
      if (theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.FilteringType))
      {
        theatreVue.DestinationAttributes.FilteringType = theatreVue.DestinationAttributes.FilteringType;
      }
      if (theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.Orientation))
      {
        theatreVue.DestinationAttributes.SelectedOrientation = theatreVue.DestinationAttributes.SelectedOrientation;
      }
      if (theatreVue.DestinationAttributes.IsAdjustable(TheatreVueDestinationAttribute.DisplayMode))
      {
        theatreVue.DestinationAttributes.SelectedMode = theatreVue.DestinationAttributes.SelectedMode;
      }
    }
  }
}
