/*
 * Ruler orientation: Vertical is 0 and Horizontal is implicitly 1.
 */
namespace Matrox.PowerDesk.UI
{
	public enum RulerOrientation
	{	
		Vertical = 0,
		Horizontal
	};// enum
}//namespace
