/*
 * Device view state: Disabled (1) or Selectable (2). Zero matches no member.
 */
namespace Matrox.PowerDesk.UI
{
	public enum DeviceViewState
	{	
		Disabled		= 1,
		Selectable	=	2
	}
}
