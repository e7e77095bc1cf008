using System.Drawing;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the source attributes of the Zoom feature when multiple sources are used.
	/// </summary>
	public interface IZoomMultipleSourcesAttributes
	{
		ZoomSourceAttribute[] Supported { get; }

		ZoomSourceAttribute[] Adjustable { get; }

		bool IsSupported(ZoomSourceAttribute attrib);

		bool IsAdjustable(ZoomSourceAttribute attrib);

		/// <summary>
		/// Both properties are set-only; read them back through the per-source
		/// IZoomSourceAttributes.
		/// </summary>
		ZoomPanningStyle PanningStyle { set; }

		Rectangle SourceRect { set; }
	}
}
