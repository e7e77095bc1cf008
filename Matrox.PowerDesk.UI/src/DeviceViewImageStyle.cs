/*
 * Image style for a device view, Generic or Medical, numbered from 1.
 */
namespace Matrox.PowerDesk.UI
{
	public enum DeviceViewImageStyle
	{		
		Generic			= 1,
		Medical			= 2
	}

}//namespace
