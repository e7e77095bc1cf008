/*
 * TV output adjustment that exposes a read-only BoundingRect beside a settable DisplayRect and
 * Overscan flag. Support is reported per TVAdjustAttribute.
 */
using System.Drawing;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Handles the TVAdjust feature.
	/// Inherits from the IApplicable interface.
	/// </summary>
	public interface ITVAdjust : IApplicable
	{
		bool Active { get; set; }

		IPowerDeskCompatibleAdapter Adapter { get; }

		IOutput Output { get; }

		/// <summary>
		/// Supported and Adjustable hold TVAdjustAttribute values, which are the single bits 1, 2
		/// and 4.
		/// </summary>
		TVAdjustAttribute[] Supported { get; }

		TVAdjustAttribute[] Adjustable { get; }

		bool IsSupported(TVAdjustAttribute attrib);

		bool IsAdjustable(TVAdjustAttribute attrib);

		bool OnTop { get; set; }

		Rectangle BoundingRect { get; }

		Rectangle DisplayRect { get; set; }

		bool Overscan { get; set; }

		// Events

		event FeatureChangeHandler TVAdjustChanged;
	}
}
