using System.Drawing;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the source attributes of the TheatreVue feature.
	/// </summary>
	public interface ITheatreVueSourceAttributes
	{
		TheatreVueSourceAttribute[] Supported { get; }

		TheatreVueSourceAttribute[] Adjustable { get; }

		bool IsSupported(TheatreVueSourceAttribute attrib);

		bool IsAdjustable(TheatreVueSourceAttribute attrib);

		/// <summary>
		/// The only source attribute; covered by the SourceRect flag in Supported and Adjustable.
		/// </summary>
		Rectangle SourceRect { get; set; }
	}
}
