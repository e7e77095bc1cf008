/*
 * PixelTouch contract for one attached output. It covers the zoom factor, zoom type, pan origin
 * and panning style, and reports support through PixelTouchAttribute values.
 */
using System.Drawing;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	public interface IPixelTouch : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IAttachedOutput Output { get; }

		PixelTouchAttribute[] Supported { get; }

		PixelTouchAttribute[] Adjustable { get; }

		bool IsSupported(PixelTouchAttribute attrib);

		bool IsAdjustable(PixelTouchAttribute attrib);

		bool OnTop { get; set; }

		PixelTouchZoomFactor[] SupportedZooms { get; }

		/// <summary>
		/// CurrentZoom takes a PixelTouchZoomFactor whose numeric value is the magnification; for
		/// example, ZoomX4 equals 4 and ZoomX2 equals 2.
		/// </summary>
		PixelTouchZoomFactor CurrentZoom { get; set; }

		System.Drawing.Point Origin { get; set; }

		PixelTouchPanningStyle PanningStyle { get; set; }

		PixelTouchZoomType[] SupportedZoomTypes { get; }

		PixelTouchZoomType ZoomType { get; set; }

		event FeatureChangeHandler PixelTouchChanged;
	}
}
