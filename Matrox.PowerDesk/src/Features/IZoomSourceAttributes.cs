using System.Drawing;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the source attributes of the Zoom feature.
	/// </summary>
	public interface IZoomSourceAttributes
	{
		ZoomSourceAttribute[] Supported { get; }

		ZoomSourceAttribute[] Adjustable { get; }

		bool IsSupported(ZoomSourceAttribute attrib);

		bool IsAdjustable(ZoomSourceAttribute attrib);

		/// <summary>
		/// ZoomPanningStyle is a separate enum from PixelTouchPanningStyle despite matching values
		/// 1 to 3.
		/// </summary>
		ZoomPanningStyle PanningStyle { get; set; }

		Rectangle SourceRect { get; set; }
	}
}
