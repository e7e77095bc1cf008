namespace Matrox.PowerDesk.Escapes;

/// <summary>
/// The FEATUREID definitions are used in several escape functions that return some information about a feature (and possibly a setting within that feature).
/// </summary>
public class FeatureID {
    /// <summary>
    /// Informs the escape that the given feature is Desktop.
    /// </summary>
    public const int FEATUREID_DESKTOP = 1;
    /// <summary>
    /// Informs the escape that the given feature is Clone Desktop.
    /// </summary>
    public const int FEATUREID_CLONE = 2;
    /// <summary>
    /// Informs the escape that the given feature is DVDMax.
    /// </summary>
    public const int FEATUREID_DVDMAX = 3;
    /// <summary>
    /// Informs the escape that the given feature is Zoom.
    /// </summary>
    public const int FEATUREID_ZOOM = 4;
    /// <summary>
    /// Informs the escape that the given feature is PixelTouch.
    /// </summary>
    public const int FEATUREID_PIXELTOUCH = 5;
    /// <summary>
    /// Informs the escape that the given feature is TV.
    /// </summary>
    public const int FEATUREID_ADJUST_TV = 6;
    /// <summary>
    /// Informs the escape that the given feature is Monitor.
    /// </summary>
    public const int FEATUREID_ADJUST_MONITOR = 7;
    /// <summary>
    /// Informs the escape that the given feature is TheatreVue.
    /// </summary>
    public const int FEATUREID_THEATREVUE = 8;
    /// <summary>
    /// Informs the escape that the given feature is WelviRia.
    /// </summary>
    public const int FEATUREID_WELVIRIA = 9;
    /// <summary>
    /// Informs the escape that the given feature is Adjust.
    /// </summary>
    public const int FEATUREID_ADJUST_FEATURES = 10;
}
