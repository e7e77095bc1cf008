/*
 * TheatreVue values. Attribute identifiers are distinct bits (1, 2 and 4), while the setting
 * enumerations start at 1.
 */
namespace Matrox.PowerDesk.Features
{
	public enum TheatreVueDestinationAttribute
	{
		FilteringType = 0x00000001,
		DisplayMode = 0x00000002,
		Orientation = 0x00000004,
	}

	public enum TheatreVueFilteringType
	{
		None = 1,
		Bilinear = 2,
	}

	public enum TheatreVueOrientation
	{
		NotRotated = 1,
		Rotate90 = 2,
		Rotate180 = 3,
		Rotate270 = 4,
	}

	public enum TheatreVueSourceAttribute
	{
		SourceRect = 0x00000001,
	}
}
