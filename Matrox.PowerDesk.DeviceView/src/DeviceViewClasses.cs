using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Matrox.PowerDesk.DeviceView
{
    // Resource manager containing all string resources used in the device view classes.
    internal class StaticManagers
    {
        public static ResourceManager StringManager;

        /// <summary>
        /// Runs once, before the first use of StringManager. The base name must match the embedded
        /// resource name, or string lookups throw MissingManifestResourceException.
        /// </summary>
        static StaticManagers()
        {
            // Initialize the resource manager.
            StringManager = new ResourceManager("Matrox.PowerDesk.DeviceView.Strings", Assembly.GetExecutingAssembly());
        }
    }

    /// <summary>
    /// Members start at 1, so a default value of 0 matches no named member.
    /// </summary>
    public enum DeviceViewHighlight
    {
        None = 1,
        Dim = 2,
        Bright = 3
    }

    /// <summary>
    /// Enumerates the states in which a <c>DeviceView</c> can be. 
    /// </summary>
    public enum DeviceViewState
    {
        /// <summary>
        /// The <c>DeviceView</c> cannot receive any user input, but can still gain and relinquish focus by mouse click.
        /// </summary>
        Disabled = 1,
        /// <summary>
        /// The <c>DeviceView</c> accepts mouse clicks as well as keyboard actions, and it allows the user to select or deselect elements.
        /// </summary>
        Selectable = 2
    }

    /// <summary>
    /// Enumerates the types of images which the <c>DeviceView</c> classes can use.
    /// </summary>
    public enum DeviceViewImageStyle
    {
        /// <summary>
        /// The images have a form similar to generic 3D modeler images.
        /// </summary>
        Generic = 1,
        /// <summary>
        /// The images have a form similar to medical graphic cards images.
        /// </summary>
        Medical = 2
    }

    /// <summary>
    /// Enables you select the Desktop components to show in the <c>DeviceView</c> Control.
    /// </summary>
    public enum DeviceViewDesktopComponentsToShow
    {
        /// <summary>
        /// Values are separate bits, so ShowOutputs | ShowDisplays (3) asks for both; no named
        /// member holds that combination.
        /// </summary>
        ShowOutputs = 0x1,
        ShowDisplays = 0x2,
    }
}
