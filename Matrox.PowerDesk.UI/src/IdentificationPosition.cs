/*
 * Where an identification is placed: UpperLeft is 0 and Center is implicitly 1.
 */
namespace Matrox.PowerDesk.UI
{
	public enum IdentificationPosition
	{	
		UpperLeft = 0,
		Center
	}
}
