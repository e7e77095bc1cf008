using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the destination attributes of the Clone feature.
	/// </summary>
	public interface ICloneDestinationAttributes
	{
		/// <summary>
		/// Gets the destination attributes supported by the output and current settings.
		/// </summary>
		CloneDestinationAttribute[] Supported { get; }

		/// <summary>
		/// Gets the destination attributes supported and adjustable by the output and current settings.
		/// </summary>
		CloneDestinationAttribute[] Adjustable { get; }

		/// <summary>
		/// Determines if an attribute is supported by the output and current settings.
		/// </summary>
		/// <param name="attrib">An attribute to inquiry against.</param>
		/// <returns>True if the attribute is supported, false otherwise.</returns>
		bool IsSupported(CloneDestinationAttribute attrib);

		/// <summary>
		/// Determines if an attribute is adjustable by the output and current settings.
		/// </summary>
		/// <param name="attrib">An attribute to inquiry against.</param>
		/// <returns>True if the attribute is adjustable, false otherwise.</returns>
		bool IsAdjustable(CloneDestinationAttribute attrib);

		/// <summary>
		/// Gets or sets the method to be used for cloning the source to the destination
		/// </summary>
		CloneMethod Method { get; set; }

		/// <summary>
		/// Gets or sets whether a prescaled source image should
		/// be used when cloning multiple destinations with the same scale.
		/// </summary>
		/// <remarks>
		/// This attribute may have a performance impact.
		/// </remarks>
		bool AllowPrescale { get; set; }

		/// <summary>
		/// Gets or sets whether the destination uses On Top Mode.
		/// </summary>
		bool OnTop { get; set; }
	}
}
