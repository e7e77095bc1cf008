using System;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Values are distinct bits but not contiguous: 0x2, 0x4, 0x20000, 0x40000.
	/// </summary>
	public enum PixelTouchAttribute
	{
		Zoom = 0x00000002,
		Origin = 0x00000004,
		Type = 0x00020000,
		PanningStyle = 0x00040000,
	}
	
	public enum PixelTouchPanningStyle
	{
		/// <summary>
		/// No panning.
		/// </summary>
		None = 1,

		/// <summary>
		/// Stops panning when the source image edge is touching 
		/// the destination edge.
		/// </summary>
		Edge = 2,

		/// <summary>
		/// Stops panning when the source image center is on the
		/// destination edge.
		/// </summary>
		Center = 3
	}
	
	/// <summary>
	/// Each value equals its magnification factor.
	/// </summary>
	public enum PixelTouchZoomFactor
	{
		ZoomX2 = 2,
		ZoomX4 = 4,
	}

	public enum PixelTouchZoomType
	{
		Hardware = 1,
	}
}
