/*
 * An Escape subclass that adds no members. Its constructor only forwards the display name.
 */
using System.Security;

namespace Matrox.PowerDesk.Escapes
{
	internal class VersionnedEscape:Escape
	{
		public VersionnedEscape ( string psAttachedDisplayName ):base( psAttachedDisplayName )
		{

		}
	}
}
