/*
 * Declares the option enums for per-application hints: OpenGL version, stereo, overlay and back
 * buffer switches, plus antialiasing, texture filtering and flip choices. Most of them give 0 to a
 * Default member, so an unset field or default(T) already reads as Default.
 */
namespace Matrox.PowerDesk.AppHints
{
    public enum OGLVersion
    {
        Default   = 0,
        Version1_1  = 1,
        Version1_2  = 2,
        Version1_3  = 3
    }

    public enum OGLStereo
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    public enum OGLStereoDepth
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    public enum OGLOverlay
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    public enum OGLIndependentBackBuffers
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    public enum AltOGLManufacturerName
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    public enum GigacolorMode
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    public enum HUDMode
    {
        Default = 0,
        Off = 1,
        On = 2
    }

    /// <summary>
    /// There is no Default member here. Cad is 0, so an ApplicationType field that is never
    /// assigned reads as Cad rather than Game.
    /// </summary>
    public enum ApplicationType
    {
        Cad  = 0,
        Game = 1,
    }

    public enum AntialiasingMode
    {
        Default             = 0,
        FAA16App            = 1,
        FAA16Forced         = 2,
        SuperSampling4xApp  = 3,
        SuperSampling4xForced = 4,
        AntialiasingOff     = 5,
    }

    public enum TextureFilteringMode
    {
        Default             = 0,
        AppDecide           = 1,
        Trilinear           = 2,
        Anisotropic         = 3,
    }

    public enum FlipMode
    {
        Default     = 0,
        AppDecide   = 1,
        OnVBlank    = 2,
        NoWait      = 3,
    }

}
