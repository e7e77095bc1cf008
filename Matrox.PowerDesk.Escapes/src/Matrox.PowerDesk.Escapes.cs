/*
 * Wraps three display-driver escapes for per-application 3D settings. Each class owns one escape
 * object plus an input and an output buffer, which its constructor allocates and its finalizer
 * frees. GetAppHints copies an application name into its input buffer, sends the escape in
 * GetHints and then exposes the returned modes as int properties read from fixed output offsets.
 * GetAppHintsCapabilities sends its escape once during construction, so its boolean properties
 * report what the driver returned at that moment. SetAppHints works the other way round: callers
 * set AppName and the mode properties, which write into the input buffer, and Apply sends that
 * buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Escapes
{
    /// <summary>
    /// Call GetHints before reading the mode properties; until then they read whatever the output
    /// buffer held after allocation.
    /// </summary>
    public class GetAppHints 
    {
        /// <summary>
        /// Every setting uses 0 as its DEFAULT value, and the values match those in SetAppHints, so
        /// a mode read here can be passed back unchanged; OGLStereo and OGLStereoDepth have no
        /// named values.
        /// </summary>
        public const int GIGACOLOR_DEFAULT = 0;
        public const int GIGACOLOR_OFF = 1;
        public const int GIGACOLOR_ON = 2;
        public const int ANTIALIASING_DEFAULT = 0;
        public const int ANTIALIASING_FAA16X_APP = 1;
        public const int ANTIALIASING_FAA16X_FORCED = 2;
        public const int ANTIALIASING_4X_APP = 3;
        public const int ANTIALIASING_4X_FORCED = 4;
        public const int ANTIALIASING_OFF = 5;
        public const int TEXTURE_FILTER_DEFAULT = 0;
        public const int TEXTURE_FILTER_APP = 1;
        public const int TEXTURE_FILTER_TRILINEAR = 2;
        public const int TEXTURE_FILTER_ANISOTROPIC = 3;
        public const int FLIP_DEFAULT = 0;
        public const int FLIP_APP = 1;
        public const int FLIP_ON_VBLANK = 2;
        public const int FLIP_NOW = 3;
        public const int HUD_DEFAULT = 0;
        public const int HUD_OFF = 1;
        public const int HUD_ON = 2;
        public const int OGLOverlay_DEFAULT = 0;
        public const int OGLOverlay_OFF = 1;
        public const int OGLOverlay_ON = 2;
        public const int AltOGLManufacturerName_DEFAULT = 0;
        public const int AltOGLManufacturerName_OFF = 1;
        public const int AltOGLManufacturerName_ON = 2;
        public const int OGLVersion_DEFAULT = 0;
        public const int OGLVersion_1_1 = 1;
        public const int OGLVersion_1_2 = 2;
        public const int OGLVersion_1_3 = 3;
        public const int OGLIndependentBackBuffers_DEFAULT = 0;
        public const int OGLIndependentBackBuffers_OFF = 1;
        public const int OGLIndependentBackBuffers_ON = 2;

        /// <summary>
        /// Bound to the display name given to the constructor and reused for every GetHints call.
        /// </summary>
        private Escape mpoEscape;
        /// <summary>
        /// Holds the header followed by the ANSI application name, which starts at byte 12.
        /// </summary>
        private unsafe GetAppHintsIn* mpoIn;
        /// <summary>
        /// Holds an int result flag at byte 0 and one int per mode at bytes 4 through 44.
        /// </summary>
        private unsafe GetAppHintsOut* mpoOut;

        /// <summary>
        /// Returns true when the driver leaves any nonzero value in the int at output offset 0; the
        /// U1 attribute marshals the bool as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetHints(string p_szAppName)
        {
            // The managed string becomes a null-terminated ANSI copy in unmanaged memory so that
            // its bytes can be copied into the request; the copy is freed right after because the
            // request keeps its own bytes.
            IntPtr ptrToAppName = Marshal.StringToHGlobalAnsi(p_szAppName);
            // Offset 12 skips the header, and 1024 is the room given for the name, so the name
            // field covers bytes 12 to 1035, which is why SetAppHints places its first mode at
            // 1036.
            CRuntime.strcpy_s((sbyte*)((byte*)mpoIn + 12), 1024u, (sbyte*)ptrToAppName.ToPointer());
            Marshal.FreeHGlobal(ptrToAppName);
            // Call takes the generic header pointer types, so the specific buffers are cast; the
            // driver's reply lands in mpoOut.
            mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
            return *(int*)mpoOut != 0;

        }

        /// <summary>
        /// Each mode is a 4-byte int after the flag: Gigacolor at 4, Antialiasing at 8, and so on
        /// up to OGLStereoDepth at 44.
        /// </summary>
        public unsafe int GigacolorMode
        {
            get
            {
                return *(int*)((byte*)mpoOut + 4);
            }
        }
        public unsafe int AntialiasingMode
        {
            get
            {
                return *(int*)((byte*)mpoOut + 8);
            }
        }
        public unsafe int TextureFilteringMode
        {
            get
            {
                return *(int*)((byte*)mpoOut + 12);
            }
        }
        public unsafe int FlipMode
        {
            get
            {
                return *(int*)((byte*)mpoOut + 16);
            }
        }
        public unsafe int HUDMode
        {
            get
            {
                return *(int*)((byte*)mpoOut + 20);
            }
        }
        public unsafe int OGLOverlay
        {
            get
            {
                return *(int*)((byte*)mpoOut + 24);
            }
        }
        public unsafe int AltOGLManufacturerName
        {
            get
            {
                return *(int*)((byte*)mpoOut + 28);
            }
        }
        public unsafe int OGLVersion
        {
            get
            {
                return *(int*)((byte*)mpoOut + 32);
            }
        }
        public unsafe int OGLIndependentBackBuffers
        {
            get
            {
                return *(int*)((byte*)mpoOut + 36);
            }
        }
        public unsafe int OGLStereo
        {
            get
            {
                return *(int*)((byte*)mpoOut + 40);
            }
        }
        public unsafe int OGLStereoDepth
        {
            get
            {
                return *(int*)((byte*)mpoOut + 44);
            }
        }

	/// <summary>
	/// Allocates both buffers at their struct sizes and writes the header with the GETAPPHINTS code
	/// and both sizes; no escape is sent until GetHints.
	/// </summary>
	unsafe public GetAppHints(string psAttachedDisplayName)
	{
		mpoEscape = new Escape(psAttachedDisplayName);
		mpoIn = (GetAppHintsIn*)Escape.AllocBuffer(sizeof(GetAppHintsIn));
		mpoOut = (GetAppHintsOut*)Escape.AllocBuffer(sizeof(GetAppHintsOut));
		Escape.InitHeader(mpoIn, EscapeFunction.GETAPPHINTS, sizeof(GetAppHintsIn), sizeof(GetAppHintsOut));
	}

	/// <summary>
	/// Release is private and is called only here, so the unmanaged buffers stay allocated until
	/// the garbage collector finalizes the object.
	/// </summary>
	~GetAppHints()
	{
		Release();
	}

	unsafe private void Release()
	{
		Escape.FreeBuffer(mpoIn);
		Escape.FreeBuffer(mpoOut);
		mpoIn = null;
		mpoOut = null;
	}
}

/// <summary>
/// Each boolean property is true when the driver wrote a nonzero int at that property's offset.
/// </summary>
public class GetAppHintsCapabilities 
{
    private Escape mpoEscape;
    private unsafe GetAppHintsCapsIn* mpoIn;
    private unsafe GetAppHintsCapsOut* mpoOut;

    /// <summary>
    /// Offset 0 is returned unchanged as an unsigned value rather than being treated as a success
    /// flag, as the other two classes treat it.
    /// </summary>
    public unsafe uint DriverStructureSize
    {
        get
        {
            return *(uint*)mpoOut;
        }
    }
    public unsafe bool Gigacolor
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 4) != 0;
        }
    }
    public unsafe bool FAA16xByApplication
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 8) != 0;
        }
    }
    public unsafe bool FAA16xForced
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 12) != 0;
        }
    }
    public unsafe bool SuperSampling4xByApplication
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 16) != 0;
        }
    }
    public unsafe bool SuperSampling4xForced
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 20) != 0;
        }
    }
    /// <summary>
    /// Offsets do not follow declaration order: AntialiasingOff sits at 44, after SurroundHUD at
    /// 40, and the OpenGL flags continue from 48 to 76.
    /// </summary>
    public unsafe bool AntialiasingOff
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 44) != 0;
        }
    }
    public unsafe bool TrilinearForced
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 24) != 0;
        }
    }
    public unsafe bool AnisotropicForced
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 28) != 0;
        }
    }
    public unsafe bool FlipOnVBlankForced
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 32) != 0;
        }
    }
    public unsafe bool FlipNowForced
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 36) != 0;
        }
    }
    public unsafe bool SurroundHUD
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 40) != 0;
        }
    }
    public unsafe bool OGLOverlay
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 48) != 0;
        }
    }
    public unsafe bool AtlOGLManufacturerName
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 52) != 0;
        }
    }
    public unsafe bool OGLVersion_1_1
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 56) != 0;
        }
    }
    public unsafe bool OGLVersion_1_2
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 60) != 0;
        }
    }
    public unsafe bool OGLVersion_1_3
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 64) != 0;
        }
    }
    public unsafe bool OGLIndependentBackBuffers
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 68) != 0;
        }
    }
    public unsafe bool OGLStereo
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 72) != 0;
        }
    }
    public unsafe bool OGLStereoDepth
    {
        [return : MarshalAs(UnmanagedType.U1)]
        get
        {
            return *(int*)((byte*)mpoOut + 76) != 0;
        }
    }

	/// <summary>
	/// Unlike GetAppHints, this constructor sends the escape itself, so creating a new instance is
	/// the way to get fresh capabilities; nothing beyond the header is written to the input, and
	/// the result of the call is not checked.
	/// </summary>
	unsafe public GetAppHintsCapabilities(string psAttachedDisplayName)
	{
		mpoEscape = new Escape(psAttachedDisplayName);
		mpoIn = (GetAppHintsCapsIn*)Escape.AllocBuffer(sizeof(GetAppHintsCapsIn));
		mpoOut = (GetAppHintsCapsOut*)Escape.AllocBuffer(sizeof(GetAppHintsCapsOut));
		Escape.InitHeader(mpoIn, EscapeFunction.GETAPPHINTSCAPS, sizeof(GetAppHintsCapsIn), sizeof(GetAppHintsCapsOut));
		mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
	}

	/// <summary>
	/// As in GetAppHints, the buffers are released only by finalization.
	/// </summary>
	~GetAppHintsCapabilities()
	{
		Release();
	}

	unsafe private void Release()
	{
		Escape.FreeBuffer(mpoIn);
		Escape.FreeBuffer(mpoOut);
		mpoIn = null;
		mpoOut = null;
	}
}

/// <summary>
/// Setters write straight into the input buffer and nothing reaches the driver until Apply. The
/// buffer is not cleared between Apply calls, so any value set earlier is sent again unless it is
/// overwritten.
/// </summary>
public class SetAppHints 
{
    /// <summary>
    /// These are the same values as in GetAppHints, and 0 selects the default for each setting.
    /// </summary>
    public const int GIGACOLOR_DEFAULT = 0;
    public const int GIGACOLOR_OFF = 1;
    public const int GIGACOLOR_ON = 2;
    public const int ANTIALIASING_DEFAULT = 0;
    public const int ANTIALIASING_FAA16X_APP = 1;
    public const int ANTIALIASING_FAA16X_FORCED = 2;
    public const int ANTIALIASING_4X_APP = 3;
    public const int ANTIALIASING_4X_FORCED = 4;
    public const int ANTIALIASING_OFF = 5;
    public const int TEXTURE_FILTER_DEFAULT = 0;
    public const int TEXTURE_FILTER_APP = 1;
    public const int TEXTURE_FILTER_TRILINEAR = 2;
    public const int TEXTURE_FILTER_ANISOTROPIC = 3;
    public const int FLIP_DEFAULT = 0;
    public const int FLIP_APP = 1;
    public const int FLIP_ON_VBLANK = 2;
    public const int FLIP_NOW = 3;
    public const int HUD_DEFAULT = 0;
    public const int HUD_OFF = 1;
    public const int HUD_ON = 2;
    public const int OGLOverlay_DEFAULT = 0;
    public const int OGLOverlay_OFF = 1;
    public const int OGLOverlay_ON = 2;
    public const int AltOGLManufacturerName_DEFAULT = 0;
    public const int AltOGLManufacturerName_OFF = 1;
    public const int AltOGLManufacturerName_ON = 2;
    public const int OGLVersion_DEFAULT = 0;
    public const int OGLVersion_1_1 = 1;
    public const int OGLVersion_1_2 = 2;
    public const int OGLVersion_1_3 = 3;
    public const int OGLIndependentBackBuffers_DEFAULT = 0;
    public const int OGLIndependentBackBuffers_OFF = 1;
    public const int OGLIndependentBackBuffers_ON = 2;

    /// <summary>
    /// Bound to the display name given to the constructor and reused by every Apply.
    /// </summary>
    private Escape mpoEscape;
    private unsafe SetAppHintsIn* mpoIn;
    private unsafe SetAppHintsOut* mpoOut;

    /// <summary>
    /// Succeeds only when the output int at offset 0 is exactly 1, while GetHints accepts any
    /// nonzero value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Apply()
    {
        mpoEscape.Call((BasicEscapeIn*)mpoIn, (BasicEscapeOut*)mpoOut);
        return *(int*)mpoOut == 1 ? true : false;
    }

    /// <summary>
    /// Write-only; copies the name into bytes 12 to 1035 just as GetHints does, so set it before
    /// calling Apply.
    /// </summary>
    public unsafe string AppName
    {
        set
        {
            IntPtr ptrToAppName = Marshal.StringToHGlobalAnsi(value);
            CRuntime.strcpy_s((sbyte*)((byte*)mpoIn + 12), 1024u, (sbyte*)ptrToAppName.ToPointer());
            Marshal.FreeHGlobal(ptrToAppName);
        }
    }

    /// <summary>
    /// Mode fields follow the 1024-byte name: 12 + 1024 = 1036 for GigacolorMode, then 4 bytes per
    /// setting up to OGLStereoDepth at 1076. Values are stored as given, with no check against the
    /// constants.
    /// </summary>
    public unsafe int GigacolorMode
    {
        set
        {
            *(int*)((byte*)mpoIn + 1036) = value;
        }
    }
    public unsafe int AntialiasingMode
    {
        set
        {
            *(int*)((byte*)mpoIn + 1040) = value;
        }
    }
    public unsafe int TextureFilteringMode
    {
        set
        {
            *(int*)((byte*)mpoIn + 1044) = value;
        }
    }
    public unsafe int FlipMode
    {
        set
        {
            *(int*)((byte*)mpoIn + 1048) = value;
        }
    }
    public unsafe int HUDMode
    {
        set
        {
            *(int*)((byte*)mpoIn + 1052) = value;
        }
    }
    public unsafe int OGLOverlay
    {
        set
        {
            *(int*)((byte*)mpoIn + 1056) = value;
        }
    }
    public unsafe int AltOGLManufacturerName
    {
        set
        {
            *(int*)((byte*)mpoIn + 1060) = value;
        }
    }
    public unsafe int OGLVersion
    {
        set
        {
            *(int*)((byte*)mpoIn + 1064) = value;
        }
    }
    public unsafe int OGLIndependentBackBuffers
    {
        set
        {
            *(int*)((byte*)mpoIn + 1068) = value;
        }
    }
    public unsafe int OGLStereo
    {
        set
        {
            *(int*)((byte*)mpoIn + 1072) = value;
        }
    }
    public unsafe int OGLStereoDepth
    {
        set
        {
            *(int*)((byte*)mpoIn + 1076) = value;
        }
    }

	/// <summary>
	/// Writes the header with the SETAPPHINTS code and both buffer sizes; the name and the modes
	/// are left for the property setters to fill in.
	/// </summary>
	unsafe public SetAppHints(string psAttachedDisplayName)
	{
		mpoEscape = new Escape(psAttachedDisplayName);
		mpoIn = (SetAppHintsIn*)Escape.AllocBuffer(sizeof(SetAppHintsIn));
		mpoOut = (SetAppHintsOut*)Escape.AllocBuffer(sizeof(SetAppHintsOut));
		Escape.InitHeader(mpoIn, EscapeFunction.SETAPPHINTS, sizeof(SetAppHintsIn), sizeof(SetAppHintsOut));
	}

	/// <summary>
	/// The buffers are freed only when the object is finalized, so an instance can be reused for
	/// many Apply calls until then.
	/// </summary>
	~SetAppHints()
	{
		Release();
	}

	unsafe private void Release()
	{
		Escape.FreeBuffer(mpoIn);
		Escape.FreeBuffer(mpoOut);
		mpoIn = null;
		mpoOut = null;
	}
}
}
