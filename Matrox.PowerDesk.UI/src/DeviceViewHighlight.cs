/*
 * Three highlight levels for a device view; the values start at 1, so 0 matches no member.
 */
namespace Matrox.PowerDesk.UI
{
	public enum DeviceViewHighlight
	{		
		None	= 1,
		Dim		= 2,
		Bright	= 3
	}
}
