using Matrox.PowerDesk.Features;

namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Defines the source attributes of the DVDMax feature when multiple sources are used.
	/// </summary>
	public interface IDVDMaxMultipleSourcesAttributes
	{
		DVDMaxSourceAttribute[] Supported { get; }

		DVDMaxSourceAttribute[] Adjustable { get; }

		bool IsSupported(DVDMaxSourceAttribute attrib);

		bool IsAdjustable(DVDMaxSourceAttribute attrib);

		/// <summary>
		/// All four values here are set-only; read them through the single-source attributes, one
		/// source at a time.
		/// </summary>
		bool PreserveCropping { set; }

		DVDMaxPreserveAspectRatioMethod PreserveAspectRatio { set; }

		DVDMaxSyncMethod SyncMethod { set; }

		bool ChangeFieldOrder { set; }
	}
}
