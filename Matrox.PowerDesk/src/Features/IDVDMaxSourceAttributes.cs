using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the source attributes of the DualHeadComponentSource for the DVDMax feature.
	/// </summary>
	public interface IDVDMaxSourceAttributes
	{
		DVDMaxSourceAttribute[] Supported { get; }

		DVDMaxSourceAttribute[] Adjustable { get; }

		bool IsSupported(DVDMaxSourceAttribute attrib);

		bool IsAdjustable(DVDMaxSourceAttribute attrib);

		/// <summary>
		/// Each property matches the DVDMaxSourceAttribute member of the same name, which
		/// IsSupported and IsAdjustable take.
		/// </summary>
		bool PreserveCropping { get; set; }

		DVDMaxPreserveAspectRatioMethod PreserveAspectRatio { get; set; }

		DVDMaxSyncMethod SyncMethod { get; set; }

		bool ChangeFieldOrder { get; set; }
	}
}
