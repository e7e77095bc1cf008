/*
 * Holds one shared ResourceManager over this assembly's Strings resources, which supplies the
 * hotkey item names, descriptions and plug-in caption.
 */
using System.Resources;
using System.Reflection;

namespace Matrox.PowerDesk.WindowControl
{
	internal class StaticManagers
	{
    #region Static Fields

    public static ResourceManager StringManager = new ResourceManager("Matrox.PowerDesk.WindowControl.Strings", Assembly.GetExecutingAssembly());

    #endregion

    #region Constructors

		public StaticManagers()
		{
		}

    #endregion
	}
}
