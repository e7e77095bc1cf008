/*
 * Defines a two-state on/off setting whose values start at one.
 */
namespace Matrox.PowerDesk.Devices
{
	public enum SetPitchToWidth
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches neither member.
		/// </summary>
		On = 1,
		Off = 2
	}
}
