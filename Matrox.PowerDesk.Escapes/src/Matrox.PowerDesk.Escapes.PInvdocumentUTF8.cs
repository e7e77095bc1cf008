/*
 * Defines two distinct single-bit caller identifiers, DDRAW as 2 and ICD as 1.
 */
namespace Matrox.PowerDesk.Escapes
{
	internal enum EWNDTRACK_CALLERID : uint
	{
		WNDTRACK_CALLERID_DDRAW                         = 0x00000002,
		WNDTRACK_CALLERID_ICD                           = 0x00000001,
	}
}
