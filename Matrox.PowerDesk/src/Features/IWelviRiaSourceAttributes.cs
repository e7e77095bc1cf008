using System.Drawing;
using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the source attributes of the WelviRia feature.
	/// </summary>
	public interface IWelviRiaSourceAttributes
	{
		WelviRiaSourceAttribute[] Supported { get; }

		WelviRiaSourceAttribute[] Adjustable { get; }

		bool IsSupported(WelviRiaSourceAttribute attrib);

		bool IsAdjustable(WelviRiaSourceAttribute attrib);

		/// <summary>
		/// The only source attribute; covered by the SourceRect flag in Supported and Adjustable.
		/// </summary>
		Rectangle SourceRect { get; set; }
	}
}
