/*
 * Lists the desktop components a device view can show: outputs or displays.
 */
namespace Matrox.PowerDesk.UI
{
	public enum DeviceViewDesktopComponentsToShow
	{
		ShowOutputs	= 1,
		ShowDisplays	= 2
	}//enum
}//namespace
