/*
 * WelviRia values mirror TheatreVue's without orientation. Attribute identifiers are bits 1 and 2,
 * and settings start at 1.
 */
namespace Matrox.PowerDesk.Features
{
	public enum WelviRiaDestinationAttribute
	{
		FilteringType = 0x00000001,
		DisplayMode = 0x00000002,
	}

	public enum WelviRiaFilteringType
	{
		None = 1,
		Bilinear = 2,
	}

	public enum WelviRiaSourceAttribute
	{
		SourceRect = 0x00000001,
	}
}
