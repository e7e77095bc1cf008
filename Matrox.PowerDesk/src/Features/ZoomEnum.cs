/*
 * Zoom attribute identifiers and setting values. The setting enumerations start at 1.
 */
namespace Matrox.PowerDesk.Features
{
	public enum ZoomDestinationAttribute
	{
		FilteringType = 0x00000001,
	}

	public enum ZoomFilteringType
	{
		None = 1,
		Bilinear = 2,
	}

	public enum ZoomPanningStyle
	{
		None = 1,
		Edge = 2,
		Center = 3,
	}

	public enum ZoomSourceAttribute
	{
		/// <summary>
		/// PanningStyle is 2 and SourceRect is 1, so the declaration order differs from the numeric
		/// order.
		/// </summary>
		PanningStyle = 0x00000002,
		SourceRect = 0x00000001,
	}
}
