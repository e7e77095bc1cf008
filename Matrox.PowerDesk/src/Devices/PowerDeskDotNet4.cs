/*
 * Defines the value and identifier enums for adapter, display, output and monitor settings, and
 * the interface hierarchy that describes display hardware. Adapters, displays, monitors and
 * outputs all root in IDevice and its Valid flag. Each level adds a narrower view, going from
 * IAdapter/IDisplay to attached, then Matrox, and finally PowerDesk-compatible adapters and
 * displays, which inherit every earlier view. The three settings interfaces derive IApplicable, so
 * each settings object both carries values and exposes appliers. Each one pairs
 * IsSupported/IsAdjustable queries, keyed by an id enum, with typed properties and a change event
 * whose handler receives only the sender.
 */
using System;
using System.Drawing;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
    /// <summary>
    /// Starts at 1 with no 0 member, so default(GrayPaletteMode) is 0 and matches no name. The same
    /// holds for every enum below that has no member equal to 0.
    /// </summary>
    public enum GrayPaletteMode
    {
        FixedLinear = 1,
        FixedNonLinear = 2,
        Programmable = 3
    }

    /// <summary>
    /// On is 1 and Off is 2, so a 0/1 integer flag cast to this type gives either 0, which has no
    /// name, or On. Every other On/Off enum in this file uses the same two numbers.
    /// </summary>
    public enum DX10BitsFrameBuffer
    {
        On = 1,
        Off = 2
    }

    public enum AGPSpeed
    {
        /// <summary>
        /// Each value equals its multiplier (1, 2, 4). There is no member for 3, so (AGPSpeed)3 has
        /// no name.
        /// </summary>
        AGP_1x = 1,
        AGP_2x = 2,
        AGP_4x = 4
    }

    /// <summary>
    /// Unknown is 0 and therefore the default. Values 1 to 8 name only a vendor and 9 to 16 a
    /// specific family, so the two ranges never overlap.
    /// </summary>
    public enum AdapterFamily
    {
        Unknown     = 0,

        UnknownAti      = 1,
        UnknownNVidia   = 2,
        UnknownCirrus   = 3,
        UnknownDiamond  = 4,
        UnknownNumber9  = 5,
        UnknownS3       = 6, 
        UnknownTseng    = 7,
        UnknownMatrox   = 8,

        Millennium  = 9,
        Mystique    = 10,
        MillenniumII= 11,
        G100        = 12,
        G200        = 13,
        G4x0        = 14,
        G550        = 15,
        Parhelia    = 16
    }

    public enum AdapterFeature
    {
        Maven       = 1,
        MediaXL     = 2,
        RainbowRunner1  = 3,
        RainbowRunner2  = 4,
        MotionJPEG  = 5,
        DVD         = 6,
        PanelLink   = 7,
        TVTuner     = 8,
        DualHead    = 9,
    }

    /// <summary>
    /// Values run from 0 to 24 without gaps, with Unknown as 0 and therefore the default.
    /// </summary>
    public enum AdapterType
    {
        Unknown                 = 0,
        MillenniumI             = 1,
        Mystique                = 2,
        MillenniumII            = 3,
        G100_Generic            = 4,
        G100_Productiva         = 5,
        G100_Mystique           = 6,
        G100_Marvel             = 7,
        G100_MMS                = 8,
        G200_Marvel_tv          = 9, 
        G200_Marvel             = 10, 
        G200_Millennium         = 11, 
        G200_Generic            = 12, 
        G200_Mystique           = 13, 
        G200_MMS                = 14,
        G200_MystiqueVideo      = 15,
        G250_Millennium         = 16,
        G400_CoronaII           = 17,
        G400_Millennium         = 18,
        G400_MillenniumMax      = 19,
        G400_Marvel             = 20,
        G400_Generic            = 21,
        G450                    = 22,
        G550                    = 23,
        Parhelia                = 24
    }

    public enum AllowPortraitModes
    {
        On  = 1,
        Off = 2
    }

    public enum BiosTVCableType
    {
        Unknown = 1,
        CompositeSVHS = 2,
        ScartRGB = 3,
        ScartComposite = 4
    }

    public enum BiosTVOutput
    {
        NoTV = 1,
        NTSC = 2,
        PAL = 3
    }
    
    public enum DXFlipOnVBlank
    {
        AlwaysOn  = 1,
        AlwaysOff = 2,
        OnByDefault = 3
    }

    /// <summary>
    /// Members are declared out of numeric order but carry explicit values 80 to 84, each used
    /// once. Enum.GetValues returns them sorted by value (Use4X, Force4X, Use16X, Force16X, Never),
    /// and none of them is 0.
    /// </summary>
    public enum DXFullScreenAntiAliasing
    {
        Force16X    = 83,
        Force4X     = 81,
        Use16X      = 82,
        Use4X       = 80,
        Never       = 84
    }

    public enum DXPolygonOffsetMethod
    {
        Quality     = 1,
        Performance = 2
    }

    public enum DXTextureFiltering
    {
        /// <summary>
        /// Default is computed as -1 &amp; 0xffffff, which evaluates to 16777215 (0x00FFFFFF).
        /// Every other member is negative, so Default is the only positive value, and there is no 0
        /// member.
        /// </summary>
        Default = -1 & 0xffffff,
        ForceBilinear       = -65022,
        ForceAnisotropic    = -64765,
        ForceMipMapLinear   = -16580609,
        ForceMipMapLinearAndBilinear      = -16645630,
        ForceMinMapLinearAndAnisotropic   = -16645373
    }

    public enum Desktop10bits
    {
        On = 1,
        Off = 2
    }

    public enum DesktopLineAntiAliasing
    {
        On = 1,
        Off = 2
    }

    public enum MonitorType
    {
        Unknown = 1,
        CRT = 2,
        FlatPanel = 3,
        TV = 4,
        HDTV = 5
    }

    public enum DoubleBufferedDesktop
    {
        On = 1,
        Off = 2
    }

    public enum FlipOverlayOnVSync
    {
        On = 1,
        Off = 2
    }

    public enum MotionCompensation
    {
        On  = 1,
        Off = 2
    }

    public enum OpenGLStereo
    {
        On  = 1,
        Off = 2
    }

    public enum OverlaySupport
    {
        On  = 1,
        Off = 2
    }

    public enum SetPitchToWidthYV12
    {
        On  = 1,
        Off = 2
    }

    public enum SetPitchToWidthYUY2
    {
        On  = 1,
        Off = 2
    }

    public enum DesktopMode
    {
        SingleNoFeature = 1,
		SingleFeatureOnSecond = 2,
		SingleFeatureOnThird = 3,
		MultiDisplay = 4,
		MultiDisplayFeatureOnThird = 5,
		MultiDisplayFeatureOnFourth = 6,
		Merge2 = 7,
		Merge2FeatureOnThird = 8,
		Merge2FeatureOnFourth = 9,
		Merge3 = 10,
		Merge4x1 = 11,
		Merge2x2 = 12,
    }

    /// <summary>
    /// Repeats the twelve DesktopMode names with the same values 1 to 12 and adds Clone as 13.
    /// Casting a DesktopMode to this type keeps its name, while casting Clone back to DesktopMode
    /// gives 13, which has no name there.
    /// </summary>
    public enum DesktopUsageMode
    {
        SingleNoFeature = 1,
		SingleFeatureOnSecond = 2,
		SingleFeatureOnThird = 3,
		MultiDisplay = 4,
		MultiDisplayFeatureOnThird = 5,
		MultiDisplayFeatureOnFourth = 6,
		Merge2 = 7,
		Merge2FeatureOnThird = 8,
		Merge2FeatureOnFourth = 9,
		Merge3 = 10,
		Merge4x1 = 11,
		Merge2x2 = 12,
        Clone = 13,
    }

    /// <summary>
    /// The value is the position in the list, not the angle: Pivot_180 is 3, so an angle in degrees
    /// cannot be cast directly.
    /// </summary>
    public enum PivotOrientation
    {
        Pivot_0     = 1,
        Pivot_90    = 2,
        Pivot_180   = 3,
        Pivot_270   = 4,
    }

    public enum PivotStyle
    {
        MonitorsLinked      = 1,
        MonitorsNotLinked   = 2,
    }

    /// <summary>
    /// ColorEnable (3) is declared before Brightness (2). The explicit values, not the order,
    /// define the members, and 1 to 7 are each used once.
    /// </summary>
    public enum ProcAmpType
    {
        AntiFlicker = 1,
        ColorEnable = 3,
        Brightness  = 2, 
        Contrast    = 4,
        Gamma       = 5,
        Hue         = 6,
        Saturation  = 7
    }

    /// <summary>
    /// Values start at 2; neither 0 nor 1 has a name.
    /// </summary>
    public enum ProcAmpCategory
    {
        DesktopOnTV     = 2,
        VideoOnMonitor  = 3,
        VideoOnTV       = 4
    }

    public enum MemoryType
    {
        Unknown = 1,
        WRAM      = 2,
        SDRAM     = 3,
        SGRAM_SSTL_8Mb  = 4,
        SGRAM_SSTL_16Mb = 5,
        SGRAM_LVTTL_8Mb = 6,
        SGRAM_LVTTL_16Mb= 7,
        SGRAM_32Mb      = 8,
        SGRAM     = 9,
        SDRAM_DDR = 10,
        SGRAM_DDR = 11,
        FCRAM     = 12,
        FCRAM_DDR = 13
    }

    public enum UIStyle
    {
        Generic = 1,
        Medical = 2,
        Aurora = 3
    }

    public enum TVStandard
    {
        NTSC = 1,
        PAL = 2,
        PAL60 = 3
    }

    /// <summary>
    /// The only named id that IOutputSettings.IsSupported and IsAdjustable accept; it matches the
    /// TVStandard property.
    /// </summary>
    public enum OutputSettingsId
    {
        TVStandard = 1
    }

    /// <summary>
    /// Declaration order is not numeric (AllowPortraitModes is 18, between 14 and 15), but 1 to 20
    /// are each used exactly once. These ids are the keys for
    /// IPowerDeskCompatibleAdapterSettings.IsSupported and IsAdjustable.
    /// </summary>
    public enum PowerDeskCompatibleAdapterSettingsId
    {
        BusMastering = 1,
        AGPSpeed = 2,
        DisplaySetup = 3,
        Registration = 4,
        DX10BitsFrameBuffer = 5,
        DXFullScreenAntiAliasing = 6,
        DXTextureFiltering = 7,
        DXFlipOnVBlank = 8,
        DXPolygonOffsetMethod = 9,
        Desktop10bits = 10,
        DesktopLineAntiAliasing = 11,
        DesktopTextAntiAliasingGamma = 12,
        MotionCompensation = 13,
        OverlaySupport = 14,
        AllowPortraitModes = 18,
        SetPitchToWidthYV12 = 15,
        SetPitchToWidthYUY2 = 20,
        FlipOverlayOnVSync = 16,
        OpenGLStereo = 17,
        DoubleBufferedDesktop = 19
    }

    /// <summary>
    /// Likewise, 1 to 18 each appear once. EdgeOverlapReferenceMode (16) is declared before
    /// EdgeOverlapA to EdgeOverlapM (12 to 15).
    /// </summary>
    public enum PowerDeskCompatibleDisplaySettingsId
    {
        LargeCursors = 1,
        ColorCursors = 2,
        AlphaCursors = 3,
        DeviceBitmapCaching = 4,
        AlternateFillPolygons = 5,
        PivotOrientation = 6,
        PivotStyle = 7,
        UseGrayPalette = 8,
        GrayPaletteMode = 9,
        UseKiloGray = 10,
        UseEdgeOverlapAdjustments = 11,
        EdgeOverlapReferenceMode = 16,
        EdgeOverlapA = 12,
        EdgeOverlapB = 13,
        EdgeOverlapC = 14,
        EdgeOverlapM = 15,
        ReorderSupport = 17,
        UseColors = 18
    }

    /// <summary> Main interface for all adapters. </summary>
    public interface IAdapter : IDevice
    {   
        string UniqueId { get; }
        IDisplay[] Displays { get; }
        string Description { get; }
        string PlugAndPlayId { get; }
        string VendorId { get; }
        string DeviceId { get; }
        string SubSysId { get; }
        String CompleteSubSysId { get; }
        string Rev { get; }
        string DeviceKey { get; }
        AdapterFamily AdapterFamily { get; }
    };

    /// <summary>
    /// This and the other change delegates carry no event data, so a handler learns only which
    /// object raised the event.
    /// </summary>
    public delegate void AdapterSettingsChangeHandler(Object sender);

    /// <summary> Main interface for all attached adapters. </summary>
    public interface IAttachedAdapter : IAdapter, IDevice
    {
        /// <summary>
        /// Listing IDevice again beside IAdapter adds no members, since IAdapter already derives
        /// from it. The longer base lists below repeat ancestors in the same way.
        /// </summary>
        IAttachedDisplay[] AttachedDisplays { get; } 
    }

    /// <summary> Main interface for all attached displays. </summary>
    public interface IAttachedDisplay : IDisplay, IDevice
    {
        IAttachedAdapter AttachedAdapter {get;}
        IAttachedMonitor AttachedMonitor {get; }
        /// <summary>
        /// Primary is the only settable property here. Other state changes go through the mode and
        /// Detach methods, each of which reports success as a bool except Detach.
        /// </summary>
        bool Primary {get; set;}
        Rectangle Area {get;}
        Rectangle WorkArea { get;}
        Mode Mode {get;}

        bool TestMode(ModeChange mode);
        bool ChangeMode(ModeChange mode);
        bool ChangeModeInRegistry(ModeChange mode);
        bool ReEnable();
        void Detach();
    } 

    /// <summary> Main interface for all attached monitors. </summary>
    public interface IAttachedMonitor : IDevice
    {   
        IAttachedDisplay AttachedDisplay {get; }
        string Name { get; }
        string Description { get; }
        string DeviceId { get; }
        string DeviceKey { get; }
    }

    /// <summary> Main interface for all attached outputs. </summary>
    public interface IAttachedOutput : IOutput, IDevice
    {
        IPowerDeskCompatibleDisplay PowerDeskCompatibleDisplay { get; }
	    System.Drawing.Rectangle Area { get;}
	    System.Drawing.Rectangle VisibleArea { get;}
	    System.Drawing.Rectangle WorkArea { get;}
    }
    /// <summary> Main interface for all BIOS info. </summary>
    public interface IBiosInfo
    {
        /// <summary>
        /// IBiosInfo, IMemoryInfo and IRamDacInfo do not derive from IDevice but declare a Valid of
        /// their own, so they cannot be passed where an IDevice is expected.
        /// </summary>
        bool Valid { get; }
	    IPowerDeskCompatibleAdapter PowerDeskCompatibleAdapter { get; }
	    string Version { get; }
	    bool SyncOnGreen { get; }
	    BiosTVOutput BiosTVOutput { get; }
	    BiosTVCableType BiosTVCableType { get; }
    }

    /// <summary> Main interface for all devices. </summary>
    public interface IDevice
    {
		/// <summary>
		/// The one member every device interface inherits. The wrapper in MatroxAttachedDisplay
		/// computes it on each read rather than storing it.
		/// </summary>
		bool Valid { get; }
	}

    /// <summary> Main interface for all displays. </summary>
    public interface IDisplay : IDevice
    {   
        IAdapter Adapter {get; }
        int AdapterDisplayIndex {get; }
        string Name {get; }
        string DeviceKey {get; }
        int DesktopIndex {get; }
        bool AttachedToDesktop { get; }

        /// <summary>
        /// Six overloads combine an optional ModeChange, an optional desktop position and a test
        /// flag. MatroxAttachedDisplay's wrapper forwards each one unchanged.
        /// </summary>
        bool AttachToDesktop();
        bool AttachToDesktop(bool test);
        bool AttachToDesktop(ModeChange mode);
        bool AttachToDesktop(ModeChange mode, bool test);
        bool AttachToDesktop(ModeChange mode, Point position);
        bool AttachToDesktop(ModeChange mode, Point position, bool test);
        /// <summary>
        /// Both mode lists are arrays of the Mode struct, which holds a size, a pixel depth and a
        /// frequency.
        /// </summary>
        Mode[] AvailableModes {get;}
        Mode[] AvailableRawModes {get; }
    }

    /// <summary> Main interface for all Matrox adapters. </summary>
    public interface IMatroxAdapter : IAdapter, IDevice
    {   
        IMatroxDisplay[] MatroxDisplays {get;}
    }

    /// <summary> Main interface for all Matrox attached adapters. </summary>
    public interface IMatroxAttachedAdapter : IMatroxAdapter, IAttachedAdapter, IAdapter, IDevice
    {
        IMatroxAttachedDisplay[] MatroxAttachedDisplays {get;}
    }

    /// <summary> Main interface for all Matrox attached displays. </summary>
    public interface IMatroxAttachedDisplay : IMatroxDisplay, IAttachedDisplay, IDisplay, IDevice
    {   
        /// <summary>
        /// Implemented by the private wrapper in MatroxAttachedDisplay, which validates the display
        /// before resolving this adapter.
        /// </summary>
        IMatroxAttachedAdapter MatroxAttachedAdapter {get;}
    }

    /// <summary> Main interface for all Matrox displays. </summary>
    public interface IMatroxDisplay : IDisplay, IDevice
    {   
        IMatroxAdapter MatroxAdapter {get;}
    }

    /// <summary> Main interface for all memory info. </summary>
    public interface IMemoryInfo
    {
        bool Valid { get; }
	    IPowerDeskCompatibleAdapter PowerDeskCompatibleAdapter { get; }
	    int Size { get; }
	    MemoryType Type { get; }
    }
    
    /// <summary> Main interface for all Matrox output. </summary>
    public interface IOutput : IDevice
    { 
        bool Supported { get; }
	    IPowerDeskCompatibleAdapter PowerDeskCompatibleAdapter { get; }
	    IPowerDeskCompatibleMonitor PowerDeskCompatibleMonitor { get; }
        
        bool GammaRampPresent { get;}
        bool OverlayPresent { get; }
        bool VideoRunning { get; }
        
        int Index { get; }

        bool AttachedToDesktop { get; }
	    bool UsableForDesktop { get; }
	    bool UsableForFeatures { get; }
	    bool UsedForFeature { get; }
        IRamDacInfo RamDac { get; }
    }
    
    public delegate void OutputSettingsChangeHandler(Object sender);

    /// <summary> Main interface for all output settings. </summary>
    public interface IOutputSettings : IApplicable
    {
        /// <summary>
        /// Like the other settings interfaces, it inherits StateApplier, AttributesAppliers and
        /// OnCompletion from IApplicable alongside its own properties.
        /// </summary>
        IOutput Output { get; }

        bool IsSupported(OutputSettingsId id);
        bool IsAdjustable(OutputSettingsId id);

        /// <summary>
        /// Lists the choices offered for the settable TVStandard property below.
        /// </summary>
        TVStandard[] SupportedTVStandards { get; }
        TVStandard TVStandard { get; set; }
        event OutputSettingsChangeHandler OutputSettingsChanged;
    }

    /// <summary> Main interface for all Adapters that are powerdesk compatible. </summary>
    public interface IPowerDeskCompatibleAdapter : IMatroxAttachedAdapter, IMatroxAdapter, IAttachedAdapter, IAdapter, IDevice
    {
        /// <summary>
        /// Inherits the full chain, so one object serves as IMatroxAttachedAdapter, IMatroxAdapter,
        /// IAttachedAdapter, IAdapter and IDevice.
        /// </summary>
        IPowerDeskCompatibleDisplay[] PowerDeskCompatibleDisplays { get; }		
        IPowerDeskCompatibleDisplay SafeDisplay { get;	}
	    int OutputCount { get; }
	    IOutput[] Outputs { get; }
	    IAttachedOutput[] AttachedOutputs { get; }
	    /// <summary>
	    /// DeviceIdEx and SubSysIdEx are int, while the inherited DeviceId and SubSysId are
	    /// strings.
	    /// </summary>
	    int DeviceIdEx { get; }
	    int SubSysIdEx { get; }
	    int ProductId { get; }
	    string DescriptionEx { get; }
	    string DirectXDriverFileName { get; }
	    string DisplayDriverFileName { get; }
	    string KernelDriverFileName { get;}
        string PackageVersion { get; }
        int ReenableCountPatch { get; }
	    AdapterType AdapterType { get; }
	    UIStyle UIStyle { get; }
	    bool IsMonitorTypeAttached(MonitorType monitorType);
	    IBiosInfo Bios { get;}
	    IMemoryInfo Memory { get; }
	    string SerialNumber { get; }
        AdapterFeature[] OnBoardFeatures { get; }
        AdapterFeature[] AddOnFeatures { get; }
    }

    /// <summary> Main interface for all adapter settings. </summary>
    public interface IPowerDeskCompatibleAdapterSettings : IApplicable
    {
        IPowerDeskCompatibleAdapter Adapter { get; }
		
        /// <summary>
        /// Each setting below has an id in PowerDeskCompatibleAdapterSettingsId for these two
        /// queries, except DesktopMode, which has none.
        /// </summary>
        bool IsSupported(PowerDeskCompatibleAdapterSettingsId id);
        bool IsAdjustable(PowerDeskCompatibleAdapterSettingsId id);

        bool BusMastering { get; set; }
        /// <summary>
        /// SupportAGPSpeeds, SupportedDesktopModes and SupportedDisplaySetups list the values
        /// offered for the matching settable property.
        /// </summary>
        AGPSpeed[] SupportAGPSpeeds { get; }
        AGPSpeed AGPSpeed { get; set; }

        DesktopMode[] SupportedDesktopModes { get;  }  
        DesktopMode DesktopMode { get; set; }  

        Escapes.DisplaySetup[] SupportedDisplaySetups { get; }  
        Escapes.DisplaySetup DisplaySetup { get; set; }
    
        bool Registration { get; set; }

        DX10BitsFrameBuffer DX10BitsFrameBuffer { get; set; }        
        /// <summary>
        /// Read-only Default counterparts exist for most settings from here on, but not for
        /// DesktopTextAntiAliasingGamma or AllowPortraitModes.
        /// </summary>
        DX10BitsFrameBuffer DefaultDX10BitsFrameBuffer { get; }

        DXFullScreenAntiAliasing DXFullScreenAntiAliasing { get; set; }        
        DXFullScreenAntiAliasing DefaultDXFullScreenAntiAliasing { get; }

        DXTextureFiltering DXTextureFiltering { get; set; }        
        DXTextureFiltering DefaultDXTextureFiltering { get; }

        DXFlipOnVBlank DXFlipOnVBlank { get; set; }        
        DXFlipOnVBlank DefaultDXFlipOnVBlank { get; }

        DXPolygonOffsetMethod DXPolygonOffsetMethod { get; set; }        
        DXPolygonOffsetMethod DefaultDXPolygonOffsetMethod { get; }

        Desktop10bits Desktop10bits { get; set; }        
        Desktop10bits DefaultDesktop10bits { get; }

        DesktopLineAntiAliasing DesktopLineAntiAliasing { get; set; }        
        DesktopLineAntiAliasing DefaultDesktopLineAntiAliasing { get; }

        /// <summary>
        /// A plain int rather than an enum, and without a Default counterpart.
        /// </summary>
        int DesktopTextAntiAliasingGamma { get; set; }        

        MotionCompensation MotionCompensation { get; set; }        
        MotionCompensation DefaultMotionCompensation { get; }

        OverlaySupport OverlaySupport { get; set; }        
        OverlaySupport DefaultOverlaySupport { get; }

        AllowPortraitModes AllowPortraitModes { get; set; }
        
        SetPitchToWidthYV12 SetPitchToWidthYV12 { get; set; }        
        SetPitchToWidthYV12 DefaultSetPitchToWidthYV12 { get; }

        SetPitchToWidthYUY2 SetPitchToWidthYUY2 { get; set; }        
        SetPitchToWidthYUY2 DefaultSetPitchToWidthYUY2 { get; }

        FlipOverlayOnVSync FlipOverlayOnVSync { get; set; }        
        FlipOverlayOnVSync DefaultFlipOverlayOnVSync { get; }

        OpenGLStereo OpenGLStereo { get; set; }        
        OpenGLStereo DefaultOpenGLStereo { get; }

        DoubleBufferedDesktop DoubleBufferedDesktop { get; set; }        
        DoubleBufferedDesktop DefaultDoubleBufferedDesktop { get; }

        event AdapterSettingsChangeHandler AdapterSettingsChanged;
    }

    /// <summary> Main interface for all Matrox attached displays. </summary>
    public interface IPowerDeskCompatibleDisplay : IMatroxAttachedDisplay, IMatroxDisplay, IAttachedDisplay, IDisplay, IDevice
    {
        IPowerDeskCompatibleAdapter PowerDeskCompatibleAdapter { get; } 
        IAttachedOutput[] AttachedOutputs { get; } 
        bool DirectXFullScreenInProgress { get; } 
    }

    public delegate void DisplaySettingsChangeHandler(Object sender);

    /// <summary> Main interface for all attached Matrox display. </summary>
    public interface IPowerDeskCompatibleDisplaySettings : IApplicable
    {
        IPowerDeskCompatibleDisplay Display { get; }
        bool IsSupported(PowerDeskCompatibleDisplaySettingsId id);
        /// <summary>
        /// Keys come from PowerDeskCompatibleDisplaySettingsId. EdgeOverlapReferenceMode and
        /// ReorderingSupport have ids (16 and 17) but no setter.
        /// </summary>
        bool IsAdjustable(PowerDeskCompatibleDisplaySettingsId id);

        bool LargeCursor { get; set; }
        bool ColorCursor { get; set; }
        bool AlphaCursor { get; set; }
        bool DeviceBitmapCaching { get; set; }
        bool AlternateFillPolygons { get; set; }

        PivotOrientation PivotOrientation { get; set; }
        /// <summary>
        /// Each choice property (pivot orientation, pivot style, gray palette mode) has a Supported
        /// array listing its allowed values.
        /// </summary>
        PivotOrientation[] SupportedPivotOrientations { get; }
        PivotStyle PivotStyle { get; set;}
        PivotStyle[] SupportedPivotStyles { get; }

        UseGrayPalette UseGrayPalette { get; set; }
        GrayPaletteMode GrayPaletteMode { get; set; }
        GrayPaletteMode[] SupportedGrayPaletteModes { get; }
        UseKiloGray UseKiloGray { get; set; }
    
        UseColors UseColors { get; set; }

        bool UseEdgeOverlapAdjustments { get; set; }
        Matrox.PowerDesk.Escapes.DisplayMode EdgeOverlapReferenceMode { get; }
        Matrox.PowerDesk.Escapes.EdgeOverlap EdgeOverlapA { get; set; }
        Matrox.PowerDesk.Escapes.EdgeOverlap EdgeOverlapB { get; set; }
        Matrox.PowerDesk.Escapes.EdgeOverlap EdgeOverlapC { get; set; }
        Matrox.PowerDesk.Escapes.EdgeOverlap EdgeOverlapM { get; set; }

        bool ReorderingSupport { get; }
    
        event DisplaySettingsChangeHandler DisplaySettingsChanged;
    }

    /// <summary> Main interface for all monitors that are powerdesk compatible. </summary>
    public interface IPowerDeskCompatibleMonitor : IDevice
    {
        IOutput Output { get; }

        string Model { get;}
        string SerialNumber { get;}
        string Manufacturer { get;}
        MonitorType Type { get;}
        bool Adjustable { get; }
        bool FeaturesAdjustable { get; }
        bool DDCCompliant { get;}
        bool GTFCompliant { get;}
        int MonitorID { get;}
        int InputIndex { get;}
        Mode PreferredMode { get; }
        Mode[] SupportedModes { get;}
        void SetMonitorRange();
    }

    /// <summary> Main interface for all output proc amps. </summary>
    public interface IProcAmp
    {
        ProcAmpType Type { get; }
        ProcAmpCategory Category { get; }
        /// <summary>
        /// Only Current is settable; Default, Minimum, Maximum and Increment are read-only.
        /// </summary>
        int Current { get; set; }
        int Default { get; }
        int Minimum { get; }
        int Maximum { get; }
        int Increment { get; }
    }

    /// <summary> Main interface for all RAMDAC info. </summary>
    public interface IRamDacInfo
    {
        bool Valid { get; }
	    IOutput Output { get; }
	    int MaxAnalogFrequency { get; }
	    int MaxDigitalFrequency { get; }
	}
}
