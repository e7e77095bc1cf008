namespace Matrox.PowerDesk.Devices
{	
}
