/*
 * Declares User32, Kernel32, Wtsapi32 and cfgmgr32 entry points with their constant tables, and
 * adds a few managed helpers that combine them. ExitWindows enables the shutdown privilege on the
 * current process token through Win32Kernel and then calls ExitWindowsEx, and RebootWindows and
 * ShutDownWindows call it with ForceIfHung. RegisterHotKey converts Windows Forms modifier bits
 * into the system's modifier flags before calling the private RegisterHotKey import.
 * ScanForHardwareChanges finds the root device node and asks Configuration Manager to reenumerate
 * the tree from it. The other members are plain declarations for system metrics, system parameters
 * and session notifications.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Matrox.PowerDesk.Win32Wrapper 
{
    /// <summary>
    /// Wrapper for the Win32System classes we need access to.
    /// </summary>
    public class Win32System
    {
        /// <summary>
        /// GetLastError will retrieve the last system error that occurred
        /// on the calling thread 
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kernel32.dll", SetLastError=true)]
        public static extern int GetLastError();

        /// <summary>
        /// Index values for the GetSystemMetrics call below, named like the Win32 SM_ constants
        /// without their prefix and passed unchanged as its index argument.
        /// </summary>
        public class SM_INDEX
        {
            /// <summary>
            /// CXSCREEN and CYSCREEN give the primary monitor's size in pixels only; the
            /// VIRTUALSCREEN indices further down give the extent across all monitors.
            /// </summary>
            public const int CXSCREEN            = 0;
            public const int CYSCREEN            = 1;
            public const int CXVSCROLL           = 2;
            public const int CYHSCROLL           = 3;
            public const int CYCAPTION           = 4;
            public const int CXBORDER            = 5;
            public const int CYBORDER            = 6;
            public const int CXDLGFRAME          = 7;
            public const int CYDLGFRAME          = 8;
            public const int CYVTHUMB            = 9;
            public const int CXHTHUMB           = 10;
            public const int CXICON             = 11;
            public const int CYICON             = 12;
            public const int CXCURSOR           = 13;
            public const int CYCURSOR           = 14;
            public const int CYMENU             = 15;
            /// <summary>
            /// These give the client area of a full-screen window, which is smaller than
            /// CXSCREEN/CYSCREEN by the caption and borders.
            /// </summary>
            public const int CXFULLSCREEN       = 16;
            public const int CYFULLSCREEN       = 17;
            public const int CYKANJIWINDOW      = 18;
            public const int MOUSEPRESENT       = 19;
            public const int CYVSCROLL          = 20;
            public const int CXHSCROLL          = 21;
            public const int DEBUG              = 22;
            public const int SWAPBUTTON         = 23;
            public const int RESERVED1          = 24;
            public const int RESERVED2          = 25;
            public const int RESERVED3          = 26;
            public const int RESERVED4          = 27;
            public const int CXMIN              = 28;
            public const int CYMIN              = 29;
            public const int CXSIZE             = 30;
            public const int CYSIZE             = 31;
            public const int CXFRAME            = 32;
            public const int CYFRAME            = 33;
            public const int CXMINTRACK         = 34;
            public const int CYMINTRACK         = 35;
            public const int CXDOUBLECLK        = 36;
            public const int CYDOUBLECLK        = 37;
            public const int CXICONSPACING      = 38;
            public const int CYICONSPACING      = 39;
            public const int MENUDROPALIGNMENT  = 40;
            public const int PENWINDOWS         = 41;
            public const int DBCSENABLED        = 42;
            public const int CMOUSEBUTTONS      = 43;
            /// <summary>
            /// Aliases take the value of the older name, so CXFIXEDFRAME and CXDLGFRAME both
            /// request index 7, and CXSIZEFRAME and CXFRAME both request index 32.
            /// </summary>
            public const int CXFIXEDFRAME       = CXDLGFRAME;
            public const int CYFIXEDFRAME       = CYDLGFRAME;
            public const int CXSIZEFRAME        = CXFRAME;
            public const int CYSIZEFRAME        = CYFRAME;
            public const int SECURE             = 44;
            public const int CXEDGE             = 45;
            public const int CYEDGE             = 46;
            public const int CXMINSPACING       = 47;
            public const int CYMINSPACING       = 48;
            public const int CXSMICON           = 49;
            public const int CYSMICON           = 50;
            public const int CYSMCAPTION        = 51;
            public const int CXSMSIZE           = 52;
            public const int CYSMSIZE           = 53;
            public const int CXMENUSIZE         = 54;
            public const int CYMENUSIZE         = 55;
            public const int ARRANGE            = 56;
            public const int CXMINIMIZED        = 57;
            public const int CYMINIMIZED        = 58;
            public const int CXMAXTRACK         = 59;
            public const int CYMAXTRACK         = 60;
            public const int CXMAXIMIZED        = 61;
            public const int CYMAXIMIZED        = 62;
            public const int NETWORK            = 63;
            /// <summary>
            /// Values 64 to 66 are not declared, so the numbering jumps from NETWORK at 63 to
            /// CLEANBOOT at 67.
            /// </summary>
            public const int CLEANBOOT          = 67;
            public const int CXDRAG             = 68;
            public const int CYDRAG             = 69;
            public const int SHOWSOUNDS         = 70;
            public const int CXMENUCHECK        = 71;   /* Use instead of GetMenuCheckMarkDimensions()! */
            public const int CYMENUCHECK        = 72;
            public const int SLOWMACHINE        = 73;
            public const int MIDEASTENABLED     = 74;
            public const int MOUSEWHEELPRESENT  = 75;
            /// <summary>
            /// The virtual screen's left and top can be negative when a monitor is placed left of
            /// or above the primary one; the width and height that follow are measured from that
            /// origin.
            /// </summary>
            public const int XVIRTUALSCREEN     = 76;
            public const int YVIRTUALSCREEN     = 77;
            public const int CXVIRTUALSCREEN    = 78;
            public const int CYVIRTUALSCREEN    = 79;
            /// <summary>
            /// Counts only visible display monitors, so it can be smaller than the number of
            /// attached display devices.
            /// </summary>
            public const int CMONITORS          = 80;
            public const int SAMEDISPLAYFORMAT  = 81;
            public const int IMMENABLED         = 82;
            public const int CXFOCUSBORDER      = 83;
            public const int CYFOCUSBORDER      = 84;
            /// <summary>
            /// These two lie far outside the contiguous range 0 to 84, so the indices cannot be
            /// treated as positions in a zero-based table.
            /// </summary>
            public const int REMOTESESSION      = 0x1000;
            public const int SHUTTINGDOWN       = 0x2000;
        }

        /// <summary>
        /// Returns the metric selected by an SM_INDEX value; for an unknown index it returns 0, so
        /// a 0 result alone cannot tell a bad index apart from a metric that really is zero.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int GetSystemMetrics( int index );

        /// <summary>
        /// Action codes for the first argument of SystemParametersInfo; in most GET/SET pairs the
        /// GET code is one less than the SET code, but some pairs such as SETDRAGFULLWINDOWS (37)
        /// and GETDRAGFULLWINDOWS (38), or SETWORKAREA and GETWORKAREA, are reversed.
        /// </summary>
        public class SPI_INDEX
        {

            public const int GETBEEP                = 1;
            public const int SETBEEP                = 2;
            public const int GETMOUSE               = 3;
            public const int SETMOUSE               = 4;
            public const int GETBORDER              = 5;
            public const int SETBORDER              = 6;

            public const int GETKEYBOARDSPEED       = 10;
            public const int SETKEYBOARDSPEED       = 11;
            public const int LANGDRIVER             = 12;

            public const int ICONHORIZONTALSPACING  = 13;

            /// <summary>
            /// For these two actions the timeout is counted in seconds; the GET form writes it
            /// through a pointer, which matches the ref int overload below.
            /// </summary>
            public const int GETSCREENSAVETIMEOUT   = 14;
            public const int SETSCREENSAVETIMEOUT   = 15;
            public const int GETSCREENSAVEACTIVE    = 16;
            public const int SETSCREENSAVEACTIVE    = 17;

            public const int GETGRIDGRANULARITY     = 18;
            public const int SETGRIDGRANULARITY     = 19;
            public const int SETDESKWALLPAPER       = 20;
            public const int SETDESKPATTERN         = 21;

            public const int GETKEYBOARDDELAY       = 22;
            public const int SETKEYBOARDDELAY       = 23;
            public const int ICONVERTICALSPACING    = 24;
            public const int GETICONTITLEWRAP       = 25;
            public const int SETICONTITLEWRAP       = 26;
            public const int GETMENUDROPALIGNMENT   = 27;
            public const int SETMENUDROPALIGNMENT   = 28;

            public const int SETDOUBLECLKWIDTH      = 29;
            public const int SETDOUBLECLKHEIGHT     = 30;
            public const int GETICONTITLELOGFONT    = 31;
            public const int SETDOUBLECLICKTIME     = 32;
            public const int SETMOUSEBUTTONSWAP     = 33;
            public const int SETICONTITLELOGFONT    = 34;
            public const int GETFASTTASKSWITCH      = 35;
            public const int SETFASTTASKSWITCH      = 36;

            /// <summary>
            /// The SET and GET codes are swapped here compared with the neighbouring pairs, so each
            /// one must be picked by name and never worked out as "SET minus one".
            /// </summary>
            public const int SETDRAGFULLWINDOWS     = 37;
            public const int GETDRAGFULLWINDOWS     = 38;
            /// <summary>
            /// Codes 39 and 40 are not declared here, and the accessibility block from 50 to 65
            /// comes later, after 97, so this table is not in numeric order.
            /// </summary>
            public const int GETNONCLIENTMETRICS    = 41;
            public const int SETNONCLIENTMETRICS    = 42;
            public const int GETMINIMIZEDMETRICS    = 43;
            public const int SETMINIMIZEDMETRICS    = 44;
            public const int GETICONMETRICS         = 45;
            public const int SETICONMETRICS         = 46;
            public const int SETWORKAREA            = 47;
            public const int GETWORKAREA            = 48;
            public const int SETPENWINDOWS          = 49;

            public const int GETHIGHCONTRAST        = 66;
            public const int SETHIGHCONTRAST        = 67;
            public const int GETKEYBOARDPREF        = 68;
            public const int SETKEYBOARDPREF        = 69;
            public const int GETSCREENREADER        = 70;
            public const int SETSCREENREADER        = 71;
            public const int GETANIMATION           = 72;
            public const int SETANIMATION           = 73;
            public const int GETFONTSMOOTHING       = 74;
            public const int SETFONTSMOOTHING       = 75;
            public const int SETDRAGWIDTH           = 76;
            public const int SETDRAGHEIGHT          = 77;
            public const int SETHANDHELD            = 78;

            public const int GETLOWPOWERTIMEOUT     = 79;
            public const int GETPOWEROFFTIMEOUT     = 80;
            public const int SETLOWPOWERTIMEOUT     = 81;
            public const int SETPOWEROFFTIMEOUT     = 82;
            public const int GETLOWPOWERACTIVE      = 83;
            public const int GETPOWEROFFACTIVE      = 84;
            public const int SETLOWPOWERACTIVE      = 85;
            public const int SETPOWEROFFACTIVE      = 86;

            public const int SETCURSORS             = 87;
            public const int SETICONS               = 88;
            public const int GETDEFAULTINPUTLANG    = 89;
            public const int SETDEFAULTINPUTLANG    = 90;
            public const int SETLANGTOGGLE          = 91;
            public const int GETWINDOWSEXTENSION    = 92;
            public const int SETMOUSETRAILS         = 93;
            public const int GETMOUSETRAILS         = 94;
            /// <summary>
            /// SETSCREENSAVERRUNNING and SCREENSAVERRUNNING share the value 97, while the separate
            /// query GETSCREENSAVERRUNNING uses 114.
            /// </summary>
            public const int SETSCREENSAVERRUNNING  = 97;
            public const int SCREENSAVERRUNNING     = 97;
            public const int GETFILTERKEYS          = 50;
            public const int SETFILTERKEYS          = 51;
            public const int GETTOGGLEKEYS          = 52;
            public const int SETTOGGLEKEYS          = 53;
            public const int GETMOUSEKEYS           = 54;
            public const int SETMOUSEKEYS           = 55;
            public const int GETSHOWSOUNDS          = 56;
            public const int SETSHOWSOUNDS          = 57;
            public const int GETSTICKYKEYS          = 58;
            public const int SETSTICKYKEYS          = 59;
            public const int GETACCESSTIMEOUT       = 60;
            public const int SETACCESSTIMEOUT       = 61;
            public const int GETSERIALKEYS          = 62;
            public const int SETSERIALKEYS          = 63;
            public const int GETSOUNDSENTRY         = 64;
            public const int SETSOUNDSENTRY         = 65;
            public const int GETSNAPTODEFBUTTON     = 95;
            public const int SETSNAPTODEFBUTTON     = 96;
            public const int GETMOUSEHOVERWIDTH     = 98;
            public const int SETMOUSEHOVERWIDTH     = 99;
            public const int GETMOUSEHOVERHEIGHT    = 100;
            public const int SETMOUSEHOVERHEIGHT    = 101;
            public const int GETMOUSEHOVERTIME      = 102;
            public const int SETMOUSEHOVERTIME      = 103;
            public const int GETWHEELSCROLLLINES    = 104;
            public const int SETWHEELSCROLLLINES    = 105;
            public const int GETMENUSHOWDELAY       = 106;
            public const int SETMENUSHOWDELAY       = 107;
            public const int GETSHOWIMEUI       = 110;
            public const int SETSHOWIMEUI       = 111;
            public const int GETMOUSESPEED      = 112;
            public const int SETMOUSESPEED      = 113;
            public const int GETSCREENSAVERRUNNING = 114;
            public const int GETDESKWALLPAPER           = 115;
            /// <summary>
            /// From this point the codes are grouped by their high bits: in the 0x1000 block each
            /// even code reads a boolean user interface effect and the next odd code sets it, and
            /// in the 0x2000 block the same even/odd pairing reads and sets numeric values.
            /// </summary>
            public const int GETACTIVEWINDOWTRACKING    = 0x1000;
            public const int SETACTIVEWINDOWTRACKING    = 0x1001;
            public const int GETMENUANIMATION           = 0x1002;
            public const int SETMENUANIMATION           = 0x1003;
            public const int GETCOMBOBOXANIMATION       = 0x1004;
            public const int SETCOMBOBOXANIMATION       = 0x1005;
            public const int GETLISTBOXSMOOTHSCROLLING  = 0x1006;
            public const int SETLISTBOXSMOOTHSCROLLING  = 0x1007;
            public const int GETGRADIENTCAPTIONS        = 0x1008;
            public const int SETGRADIENTCAPTIONS        = 0x1009;
            public const int GETKEYBOARDCUES            = 0x100A;
            public const int SETKEYBOARDCUES            = 0x100B;
            /// <summary>
            /// Aliases of the keyboard-cue pair, so either name sends 0x100A or 0x100B.
            /// </summary>
            public const int GETMENUUNDERLINES          = GETKEYBOARDCUES;
            public const int SETMENUUNDERLINES          = SETKEYBOARDCUES;
            public const int GETACTIVEWNDTRKZORDER      = 0x100C;
            public const int SETACTIVEWNDTRKZORDER      = 0x100D;
            public const int GETHOTTRACKING             = 0x100E;
            public const int SETHOTTRACKING             = 0x100F;
            /// <summary>
            /// 0x1010 and 0x1011 are not declared, so the pairing carries on from 0x1012.
            /// </summary>
            public const int GETMENUFADE                = 0x1012;
            public const int SETMENUFADE                = 0x1013;
            public const int GETSELECTIONFADE           = 0x1014;
            public const int SETSELECTIONFADE           = 0x1015;
            public const int GETTOOLTIPANIMATION        = 0x1016;
            public const int SETTOOLTIPANIMATION        = 0x1017;
            public const int GETTOOLTIPFADE             = 0x1018;
            public const int SETTOOLTIPFADE             = 0x1019;
            public const int GETCURSORSHADOW            = 0x101A;
            public const int SETCURSORSHADOW            = 0x101B;
            public const int GETMOUSESONAR              = 0x101C;
            public const int SETMOUSESONAR              = 0x101D;
            public const int GETMOUSECLICKLOCK          = 0x101E;
            public const int SETMOUSECLICKLOCK          = 0x101F;
            public const int GETMOUSEVANISH             = 0x1020;
            public const int SETMOUSEVANISH             = 0x1021;
            public const int GETFLATMENU                = 0x1022;
            public const int SETFLATMENU                = 0x1023;
            public const int GETDROPSHADOW              = 0x1024;
            public const int SETDROPSHADOW              = 0x1025;

            /// <summary>
            /// This pair turns all the 0x1000-block effects on or off together, in addition to each
            /// effect's own setting.
            /// </summary>
            public const int GETUIEFFECTS                = 0x103E;
            public const int SETUIEFFECTS                = 0x103F;

            public const int GETFOREGROUNDLOCKTIMEOUT   = 0x2000;
            public const int SETFOREGROUNDLOCKTIMEOUT   = 0x2001;
            public const int GETACTIVEWNDTRKTIMEOUT     = 0x2002;
            public const int SETACTIVEWNDTRKTIMEOUT     = 0x2003;
            public const int GETFOREGROUNDFLASHCOUNT    = 0x2004;
            public const int SETFOREGROUNDFLASHCOUNT    = 0x2005;
            public const int GETCARETWIDTH              = 0x2006;
            public const int SETCARETWIDTH              = 0x2007;
            public const int GETMOUSECLICKLOCKTIME      = 0x2008;
            public const int SETMOUSECLICKLOCKTIME      = 0x2009;
            /// <summary>
            /// The values read or written through this pair are the FE_INDEX constants below.
            /// </summary>
            public const int GETFONTSMOOTHINGTYPE       = 0x200A;
            public const int SETFONTSMOOTHINGTYPE       = 0x200B;

            public const int GETFONTSMOOTHINGCONTRAST   = 0x200C;
            public const int SETFONTSMOOTHINGCONTRAST   = 0x200D;
            public const int GETFOCUSBORDERWIDTH        = 0x200E;
            public const int SETFOCUSBORDERWIDTH        = 0x200F;
            public const int GETFOCUSBORDERHEIGHT       = 0x2010;
            public const int SETFOCUSBORDERHEIGHT       = 0x2011;
        }

        // constants for SPI_{GET,SET}FONTSMOOTHINGTYPE:
        public class FE_INDEX
        {
            /// <summary>
            /// STANDARD and CLEARTYPE are the two smoothing types exchanged through
            /// GETFONTSMOOTHINGTYPE/SETFONTSMOOTHINGTYPE.
            /// </summary>
            public const int FONTSMOOTHINGSTANDARD  = 0x0001;
            public const int FONTSMOOTHINGCLEARTYPE = 0x0002;
            public const int FONTSMOOTHINGDOCKING   = 0x8000;
        }

        /*
         * Flags
         */
        public class SPIF_FLAGS
        {
            /// <summary>
            /// Passed as iWinIni and can be ORed together: UPDATEINIFILE | SENDCHANGE gives 3,
            /// which writes the change to the user profile and then broadcasts the settings change
            /// to top-level windows; 0 changes the setting for the current session only.
            /// </summary>
            public const int UPDATEINIFILE    =   0x0001;
            public const int SENDWININICHANGE =   0x0002;
            /// <summary>
            /// Alias with the same value 0x0002, so SENDCHANGE and SENDWININICHANGE send the same
            /// broadcast.
            /// </summary>
            public const int SENDCHANGE       = SENDWININICHANGE;
        }

        /// <summary>
        /// The four overloads bind the same User32 export and differ only in how the second and
        /// third arguments are marshalled; this one passes pvParam as a raw pointer, for actions
        /// whose buffer the caller allocates and frees.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool SystemParametersInfo(
            int     iAction,  // System parameter to query or set
            int     iParam,   // Depends on action to be taken
            IntPtr  pvParam,  // Depends on action to be taken
            int     iWinIni   // user profile update flag
        );

        /// <summary>
        /// ref bool is marshalled as a pointer to a 4-byte Win32 BOOL, which suits GET actions that
        /// write a boolean into pvParam, for example GETSCREENSAVEACTIVE.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool SystemParametersInfo(
            int iAction,      // System parameter to query or set
            int iParam,       // Depends on action to be taken
            ref bool bState,  // Depends on action to be taken
            int iWinIni       // user profile update flag
        );

        /// <summary>
        /// Here the boolean travels by value in the second argument as a 4-byte BOOL, so true
        /// arrives as 1, which is the form SET actions such as SETSCREENSAVEACTIVE read.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool SystemParametersInfo(
            int iAction,      // System parameter to query or set
            bool bState,      // Depends on action to be taken
            IntPtr pvParam,   // Depends on action to be taken
            int iWinIni       // user profile update flag
        );

        /// <summary>
        /// ref int passes a pointer to an int, which suits GET actions that return a number, for
        /// example GETSCREENSAVETIMEOUT, which writes the timeout into riParam.
        /// </summary>
        [DllImport("User32.dll")] 
        public static extern bool SystemParametersInfo(
            int iAction,      // System parameter to query or set
            int iParam,       // Depends on action to be taken
            ref int riParam,  // Depends on action to be taken
            int iWinIni       // user profile update flag
        );

        /// <summary>
        /// Reboots the window login process
        /// </summary>
        /// <returns>true if successful</returns>
        public static bool RebootWindows()
        { return ExitWindows(ExitWindowsType.Reboot, ExitWindowsOverride.ForceIfHung); }

        /// <summary>
        /// Shutsdown the window login process
        /// </summary>
        /// <returns>true if successful</returns>
        public static bool ShutDownWindows()
        { return ExitWindows(ExitWindowsType.ShutDown, ExitWindowsOverride.ForceIfHung); }

        /// <summary>
        /// Shuts down the windows login process
        /// </summary>
        /// <param name="exitType">Whether to shutdown, reboot, whatever</param>
        /// <param name="exitOverride">Override applications that have requested cancellation</param>
        /// <returns>true if successful</returns>
        public static bool ExitWindows(ExitWindowsType exitType, ExitWindowsOverride exitOverride)
        {
            // Combines the action and override bits into one flags word; Reboot (0x02) with
            // ForceIfHung (0x10) gives 0x12.
            int intExitType = (int)exitType | (int)exitOverride;
            // OpenProcessToken fills this with the token handle, which is closed again before
            // ExitWindowsEx runs.
            IntPtr hToken = new IntPtr();

            // The pseudo-handle of the current process is enough here, because the privilege has
            // to be enabled on this process's own token.
            IntPtr hProcHandle = System.Diagnostics.Process.GetCurrentProcess().Handle;
            // Open our process token so the shutdown privilege can be enabled
            if (!Win32Kernel.OpenProcessToken(hProcHandle, Win32Kernel.TOKEN_ADJUST_PRIVILEGES | Win32Kernel.TOKEN_QUERY, ref hToken))
            {
                // Without a token the shutdown privilege cannot be enabled, so the method returns
                // before ExitWindowsEx is requested.
                return false;
            }

            Win32Kernel.TOKEN_PRIVILEGES TP;

            // The structure holds exactly one LUID and attributes pair, which is why
            // PrivilegeCount is set to 1 below.
            TP = new Win32Kernel.TOKEN_PRIVILEGES();
            // The LUID is written by reference straight into TP.Privilege.Luid, so the structure
            // is ready to pass on without a copy step.
            Win32Kernel.LookupPrivilegeValue("", "SeShutdownPrivilege", ref TP.Privilege.Luid);
            TP.PrivilegeCount = 1;
            // Marks the privilege as enabled; AdjustTokenPrivileges can only switch on privileges
            // that the token already holds and does not grant new ones.
            TP.Privilege.Attributes = Win32Kernel.SE_PRIVILEGE_ENABLED;

            // A second argument of 0 applies the listed privilege instead of disabling all
            // privileges, and the two null pointers mean the previous state is not returned.
            Win32Kernel.AdjustTokenPrivileges(hToken, 0, ref TP, 0, new IntPtr(), new IntPtr());
            // Closing the handle does not undo the adjustment; the privilege stays enabled on the
            // process token.
            Win32Kernel.CloseHandle(hToken);

            // Reason code 0 is passed. A true result means the request was accepted, because the
            // shutdown itself continues after this call returns.
            return Win32System.ExitWindowsEx(intExitType, 0);
        }
        
        /// <summary>
        /// Reboots, logs off, halts, or powersoff the system
        /// </summary>
        /// <param name="dwFlags"></param>
        /// <param name="dwReason"></param>
        [DllImport("User32.dll")]
        protected static extern bool ExitWindowsEx(int dwFlags, int dwReason);

        /// <summary>
        /// Exit Windows type
        /// </summary>
        public enum ExitWindowsType
        {
            /// <summary>
            /// LogOff is 0, so with an override the flags word holds only the override bit: LogOff
            /// with ForceExit gives 0x04.
            /// </summary>
            LogOff     =  0x00,
            ShutDown   =  0x01,
            Reboot     =  0x02,
            PowerOff   =  0x08
        }

        /// <summary>
        /// ORed onto the action in ExitWindows: ForceExit ends applications without waiting for
        /// them, and ForceIfHung forces only applications that do not respond.
        /// </summary>
        public enum ExitWindowsOverride
        {
            NoOverride    = 0x00,
            ForceExit     = 0x04,
            ForceIfHung   = 0x10
        }

        /// <summary>
        /// Registers a hot key on the current desktop per thread
        /// (Win98 and Win2k only)
        /// </summary>
        /// <param name="hWnd">Window handle</param>
        /// <param name="id">ID for the hotkey</param>
        /// <param name="fsModifiers">key modifiers, as Windows Forms modifier keys</param>
        /// <param name="vk">VK key</param>
        /// <returns></returns>
        public static bool RegisterHotKey( IntPtr hWnd, int id, uint fsModifiers, uint vk )
        {
            // Starts with no modifiers, so a key value with none of Shift, Control or Alt set
            // registers the bare key.
            uint unModifiers = 0;

            // Translate the Windows Forms modifier keys into the
            // modifier flags expected by the system
            if ((fsModifiers & (uint)Keys.Shift) != 0)
                unModifiers |= 0x0004;   // MOD_SHIFT

            // Windows Forms keeps modifiers in the high word (Shift 0x10000, Control 0x20000, Alt
            // 0x40000), unlike the system's low flags, so each one is tested and mapped on its
            // own; Control | Shift (0x30000) becomes 0x0006.
            if ((fsModifiers & (uint)Keys.Control) != 0)
                unModifiers |= 0x0002;   // MOD_CONTROL

            // Alt 0x40000 maps to 0x0001, so Control | Alt gives 0x0003.
            if ((fsModifiers & (uint)Keys.Alt) != 0)
                unModifiers |= 0x0001;   // MOD_ALT

            // vk is passed unchanged, so callers must give a virtual-key code without modifier
            // bits; the same hWnd and id must later be passed to UnregisterHotKey.
            return Win32System.ActualRegisterHotKey( hWnd, id, unModifiers, vk );
        }

        /// <summary>
        /// Unregisters the hotkey on the current desktop per thread
        /// (Win98 and Win2k only)
        /// </summary>
        /// <param name="hWnd">Window handle, NULL</param>
        /// <param name="id">ID for the hotkey</param>
        /// <returns></returns>
        [DllImport("User32.dll", SetLastError=true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Registers a hot key on the current desktop per thread
        /// (Win2k only, will fail on 98)
        /// </summary>
        /// <param name="hWnd">Window handle</param>
        /// <param name="id">ID for the hotkey</param>
        /// <param name="fsModifiers">key modifiers</param>
        /// <param name="vk">VK key</param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint="RegisterHotKey", SetLastError=true)]
        private static extern bool ActualRegisterHotKey( IntPtr hWnd, int id, uint fsModifiers, uint vk );

        /// <summary>
        /// Register current session for Terminal Services notifications
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        [DllImport("Wtsapi32.dll")]
        public static extern bool WTSRegisterSessionNotification(
            IntPtr hWnd, 
            int flags
        );

        /// <summary>
        /// Flag argument for WTSRegisterSessionNotification: FOR_THIS_SESSION reports changes to
        /// the caller's own session only, and FOR_ALL_SESSIONS reports changes to every session.
        /// </summary>
        public class WTS_NOTIFY
        {
            public const int FOR_ALL_SESSIONS  = 1; 
            public const int FOR_THIS_SESSION  = 0;
        }

        public class WTS_NOTIFY_ID
        {
            /// <summary>
            /// These codes arrive as the wParam of WM_WTSSESSION_CHANGE messages sent to the window
            /// that was registered for notifications.
            /// </summary>
            public const int CONSOLE_CONNECT    = 1;
            public const int CONSOLE_DISCONNECT = 2;
            public const int REMOTE_CONNECT     = 3;
            public const int REMOTE_DISCONNECT  = 4;
            public const int SESSION_LOGON      = 5;
            public const int SESSION_LOGOFF     = 6;
            public const int SESSION_LOCK       = 7;
            public const int SESSION_UNLOCK     = 8;
        }

        /// <summary>
        /// Unregister current session for Terminal Services notifications
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("Wtsapi32.dll")]
        public static extern bool WTSUnRegisterSessionNotification(
            IntPtr hWnd
        );

        /// <summary>
        /// Flags for CM_Locate_DevNode; ScanForHardwareChanges passes 0, which is NORMAL, and BITS
        /// is the OR of the other four, 0x0 | 0x1 | 0x2 | 0x4 = 0x7.
        /// </summary>
        public enum CM_LOCATE_DEVNODE_FLAGS
        {
            NORMAL         = 0x00000000,
            PHANTOM        = 0x00000001,
            CANCELREMOVE   = 0x00000002,
            NOVALIDATION   = 0x00000004,

            /*
            * Deprecated flags.  These exist for
            * backwards compatibility.
            */
            BITS           = 0x00000007    // CM_LOCATE_NORMAL 
                                            //     | CM_LOCATE_PHANTOM 
                                            //     | CM_LOCATE_NOVALIDATION 
                                            //     | CM_LOCATE_CANCELREMOVE
        }

        /// <summary>
        /// Returns a configuration manager result code, which ScanForHardwareChanges compares
        /// against CM_RETURN_CODE.SUCCESS.
        /// </summary>
        [DllImport("cfgmgr32.dll")]
        public static extern int CM_Locate_DevNode(
            out int devInst,    // Pointer to the device instance.
            IntPtr deviceID,    // Pointer to a NULL-terminated string that if not we specify
                                // NULL - which we do. - contains the locator string of the 
                                // instance to locate.
            int flags           // Flags.
        );

        public class CM_RETURN_CODE
        {
            /// <summary>
            /// Only the success value is declared, so every other result code counts as failure in
            /// ScanForHardwareChanges.
            /// </summary>
            public const int SUCCESS = 0x00000000;
        }

        [DllImport("cfgmgr32.dll")]
        public static extern int CM_Reenumerate_DevNode(
            int devInst,    // Handle to the root device instance. [If 0 then whole tree is renumerated]
            int flags       // If CM_REENUMERATE_SYNCHRONOUS, will process and return for any nodes that worked.
                            // If 0 - which it is we specify 0 -  the reenumeration will be asynchronous and
                            // the function will return immediately. This means that subsequent tree inspection
                            // through the Configuration Manager User APIs may still show the old tree state. 
        );

        /// <summary>
        /// Scan the devices for changes
        /// </summary>
        /// <returns>true if the device tree was reenumerated</returns>
        public static bool ScanForHardwareChanges()
        {
            // Filled by CM_Locate_DevNode and read only after that call has succeeded.
            int devInst;
            bool returnValue = false;
            
            // && stops at the first failure, so reenumeration is attempted only once the root node
            // has been found, and both calls must return SUCCESS for true. Because flags 0 asks
            // for asynchronous reenumeration, true means the rescan was started, not that new
            // devices are already visible.
            if( CM_Locate_DevNode(out devInst, new IntPtr(0), 0 ) == CM_RETURN_CODE.SUCCESS &&
                CM_Reenumerate_DevNode(devInst, 0 ) == CM_RETURN_CODE.SUCCESS )
                returnValue = true;
                
            // Stays false if either call fails, so a failing CM_Locate_DevNode and a failing
            // reenumeration give the same result.
            return returnValue;
        }
    }
}
