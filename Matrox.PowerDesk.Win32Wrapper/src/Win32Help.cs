using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper
{
    /// <summary>
    /// Summary description for Win32Help.
    /// </summary>
    public class Win32Help
    {
        //
        // Win32Help general constants.
        //
        public class Constants
        {
            //
            // Win32Help Constants
            //

            /// <summary>
            /// Display topic
            /// </summary>
            public const int HH_DISPLAY_TOPIC = 0x0000;

            /// <summary>
            /// Help Finder
            /// </summary>
            public const int HH_HELP_FINDER = 0x0000;

            /// <summary>
            /// Display table of contents
            /// </summary>
            public const int HH_DISPLAY_TOC = 0x0001;

            /// <summary>
            /// Display index
            /// </summary>
            public const int HH_DISPLAY_INDEX = 0x0002;

            /// <summary>
            /// Display search
            /// </summary>
            public const int HH_DISPLAY_SEARCH = 0x0003;

            /// <summary>
            /// Set window type
            /// </summary>
            public const int HH_SET_WIN_TYPE = 0x0004;

            /// <summary>
            /// Get window type
            /// </summary>
            public const int HH_GET_WIN_TYPE = 0x0005;

            /// <summary>
            /// Get window HWND
            /// </summary>
            public const int HH_GET_WIN_HANDLE = 0x0006;

            /// <summary>
            /// Enumerate information types
            /// </summary>
            public const int HH_ENUM_INFO_TYPE = 0x0007;

            /// <summary>
            /// Set information types
            /// </summary>
            public const int HH_SET_INFO_TYPE = 0x0008;

            /// <summary>
            /// Sync to current topic on TOC
            /// </summary>
            public const int HH_SYNC = 0x0009;

            /// <summary>
            /// These reserved codes carry no documented behaviour here and are kept only to hold
            /// their numbers in the sequence. Codes 0x001A and 0x001B have no constant below.
            /// </summary>
            public const int HH_RESERVED1 = 0x000A;

            public const int HH_RESERVED2 = 0x000B;

            public const int HH_RESERVED3 = 0x000C;

            /// <summary>
            /// Display keyword search
            /// </summary>
            public const int HH_KEYWORD_LOOKUP = 0x000D;

            /// <summary>
            /// Display context-sensitive help
            /// </summary>
            public const int HH_DISPLAY_TEXT_POPUP = 0x000E;

            /// <summary>
            /// Display context help
            /// </summary>
            public const int HH_HELP_CONTEXT = 0x000F;

            /// <summary>
            /// Text popup help, same as HH_DISPLAY_TEXT_POPUP
            /// </summary>
            public const int HH_TP_HELP_CONTEXTMENU = 0x0010;

            /// <summary>
            /// Text popup help, same as HH_DISPLAY_TEXT_POPUP
            /// </summary>
            public const int HH_TP_HELP_WM_HELP = 0x0011;

            /// <summary>
            /// Close all windows opened directly or indirectly by the caller
            /// </summary>
            public const int HH_CLOSE_ALL = 0x0012;

            /// <summary>
            /// Display keyword ALink
            /// </summary>
            public const int HH_ALINK_LOOKUP = 0x0013;

            /// <summary>
            /// Get last error
            /// </summary>
            public const int HH_GET_LAST_ERROR = 0x0014;

            /// <summary>
            /// Enumerate category names
            /// </summary>
            public const int HH_ENUM_CATEGORY = 0x0015;

            /// <summary>
            /// Enumerate category names for the current filter
            /// </summary>
            public const int HH_ENUM_CATEGORY_IT = 0x0016;

            /// <summary>
            /// Reset info type filter
            /// </summary>
            public const int HH_RESET_IT_FILTER = 0x0017;

            /// <summary>
            /// Set inclusive filter on info types
            /// </summary>
            public const int HH_SET_INCLUSIVE_FILTER = 0x0018;

            /// <summary>
            /// Set ecclusive filter on info types
            /// </summary>
            public const int HH_SET_EXCLUSIVE_FILTER = 0x0019;

            ///<summary>
            /// InitHelp
            ///</summary>
            public const int HH_INITIALIZE = 0x001C;

            /// <summary>
            /// UnInitHelp
            /// </summary>
            public const int HH_UNINITIALIZE = 0x001D;

            /// <summary>
            /// Pre-translate window message
            /// </summary>
            public const int HH_PRETRANSLATEMESSAGE = 0x00fd;

            /// <summary>
            /// Set global property
            /// </summary>
            public const int HH_SET_GLOBAL_PROPERTY  = 0x00fc;

            //
            // Win32Help window property constants.
            //

            public const int HHWIN_PROP_TAB_AUTOHIDESHOW    = 0x00000001;
            /// <summary>
            /// The window property values are single bits and are meant to be combined with bitwise
            /// OR into one properties field. Any new value must take an unused bit, or it will
            /// overlap an existing flag.
            /// </summary>
            public const int HHWIN_PROP_ONTOP               = 0x00000002;
            public const int HHWIN_PROP_NOTITLEBAR          = 0x00000004;
            public const int HHWIN_PROP_NODEF_STYLES        = 0x00000008;
            public const int HHWIN_PROP_NODEF_EXSTYLES      = 0x00000010;
            public const int HHWIN_PROP_TRI_PANE            = 0x00000020;
            public const int HHWIN_PROP_NOTB_TEXT           = 0x00000040;
            public const int HHWIN_PROP_POST_QUIT           = 0x00000080;
            public const int HHWIN_PROP_AUTO_SYNC           = 0x00000100;
            public const int HHWIN_PROP_TRACKING            = 0x00000200;
            public const int HHWIN_PROP_TAB_SEARCH          = 0x00000400;
            public const int HHWIN_PROP_TAB_HISTORY         = 0x00000800;
            public const int HHWIN_PROP_TAB_FAVORITES       = 0x00001000;
            public const int HHWIN_PROP_CHANGE_TITLE        = 0x00002000;
            public const int HHWIN_PROP_NAV_ONLY_WIN        = 0x00004000;
            public const int HHWIN_PROP_NO_TOOLBAR          = 0x00008000;
            public const int HHWIN_PROP_MENU                = 0x00010000;
            public const int HHWIN_PROP_TAB_ADVSEARCH       = 0x00020000;
            public const int HHWIN_PROP_USER_POS            = 0x00040000;
            public const int HHWIN_PROP_TAB_CUSTOM1         = 0x00080000;
            public const int HHWIN_PROP_TAB_CUSTOM2         = 0x00100000;
            public const int HHWIN_PROP_TAB_CUSTOM3         = 0x00200000;
            public const int HHWIN_PROP_TAB_CUSTOM4         = 0x00400000;
            public const int	HHWIN_PROP_TAB_CUSTOM5      = 0x00800000;
            public const int	HHWIN_PROP_TAB_CUSTOM6      = 0x01000000;
            public const int	HHWIN_PROP_TAB_CUSTOM7      = 0x02000000;
            public const int	HHWIN_PROP_TAB_CUSTOM8      = 0x04000000;
            public const int	HHWIN_PROP_TAB_CUSTOM9      = 0x08000000;
            /// <summary>
            /// This is the highest bit in the set, above the nine custom tab bits. Going further
            /// would reach the sign bit of int.
            /// </summary>
            public const int	HHWIN_TB_MARGIN             = 0x10000000;

            //
            // Win32Help parameters constants for the HH_WINTYPE data structure.
            //
            public const int HHWIN_PARAM_PROPERTIES     = 0x00000002;
            /// <summary>
            /// Each parameter bit marks one HH_WINTYPE field as valid, so the engine reads only the
            /// fields whose bits are set. The values start at 0x00000002, and bit 0x00000001 has no
            /// constant here.
            /// </summary>
            public const int HHWIN_PARAM_STYLES         = 0x00000004;
            public const int HHWIN_PARAM_EXSTYLES       = 0x00000008;
            public const int HHWIN_PARAM_RECT           = 0x00000010;
            public const int HHWIN_PARAM_NAV_WIDTH      = 0x00000020;
            public const int HHWIN_PARAM_SHOWSTATE      = 0x00000040;
            public const int HHWIN_PARAM_INFOTYPES      = 0x00000080;
            public const int HHWIN_PARAM_TB_FLAGS       = 0x00000100;
            public const int HHWIN_PARAM_EXPANSION      = 0x00000200;
            public const int HHWIN_PARAM_TABPOS         = 0x00000400;
            public const int HHWIN_PARAM_TABORDER       = 0x00000800;
            public const int HHWIN_PARAM_HISTORY_COUNT  = 0x00001000;
            public const int HHWIN_PARAM_CUR_TAB        = 0x00002000;

            //
            // Win32Help button id constants.
            //
            public const int HHWIN_BUTTON_EXPAND        = 0x00000002;
            /// <summary>
            /// The button ids are bit flags ORed together to choose which toolbar buttons appear.
            /// Like the parameter bits, they start at 0x00000002.
            /// </summary>
            public const int HHWIN_BUTTON_BACK          = 0x00000004;
            public const int HHWIN_BUTTON_FORWARD       = 0x00000008;
            public const int HHWIN_BUTTON_STOP          = 0x00000010;
            public const int HHWIN_BUTTON_REFRESH       = 0x00000020;
            public const int HHWIN_BUTTON_HOME          = 0x00000040;
            public const int HHWIN_BUTTON_BROWSE_FWD    = 0x00000080;
            public const int HHWIN_BUTTON_BROWSE_BCK    = 0x00000100;
            public const int HHWIN_BUTTON_NOTES         = 0x00000200;
            public const int HHWIN_BUTTON_CONTENTS      = 0x00000400;
            public const int HHWIN_BUTTON_SYNC          = 0x00000800;
            public const int HHWIN_BUTTON_OPTIONS       = 0x00001000;
            public const int HHWIN_BUTTON_PRINT         = 0x00002000;
            public const int HHWIN_BUTTON_INDEX         = 0x00004000;
            public const int HHWIN_BUTTON_SEARCH        = 0x00008000;
            public const int HHWIN_BUTTON_HISTORY       = 0x00010000;
            public const int HHWIN_BUTTON_FAVORITES     = 0x00020000;
            public const int HHWIN_BUTTON_JUMP1         = 0x00040000;
            public const int HHWIN_BUTTON_JUMP2         = 0x00080000;
            public const int HHWIN_BUTTON_ZOOM          = 0x00100000;
            public const int HHWIN_BUTTON_TOC_NEXT      = 0x00200000;
            /// <summary>
            /// This is the last button bit defined. Bits above 0x00400000 have no button assigned
            /// in this list.
            /// </summary>
            public const int HHWIN_BUTTON_TOC_PREV      = 0x00400000;
        }

        //
        // Win32Help API functions.
        //
        [DllImport("HHCtrl.ocx", EntryPoint = "HtmlHelp")]
        public static extern int HtmlHelp(
            IntPtr hWnd,
            String helpFile,
            int command,
            int data
            );

        /// <summary>
        /// Show a Win32 HTML Help topic
        /// </summary>
        /// <param name="parentWindow">window that the help dialog should be a child of</param>
        /// <param name="helpFile">compiled Win32 HTML Help (.chm) file</param>
        /// <param name="topicFile">initial topic to display in Win32 HTML Help</param>
        public static void ShowTopic(IWin32Window parentWindow, string helpFile, string topicFile)
        {
            // A zero handle leaves the help window without an owner, so it is not tied to any
            // application window.
            IntPtr hwnd = IntPtr.Zero;
            if (parentWindow != null)
            {
                // Handle is read at call time. The parent must already have a created window for
                // the help viewer to attach to it.
                hwnd = parentWindow.Handle;
            }

            // The "::/" separator tells the help engine that the rest names a file inside the
            // compiled .chm, and ">mainwin" selects the window type named mainwin in that file.
            // For example, helpFile "app.chm" and topicFile "intro.htm" give
            // "app.chm::/intro.htm>mainwin". A null topicFile concatenates as an empty string,
            // which leaves "::/>mainwin" with no topic path.
            string chmParam = "::/" + topicFile + ">mainwin";
            // The engine's return value is discarded, so a missing file or topic goes unreported
            // to the caller. The data argument is 0 because HH_DISPLAY_TOPIC takes its target from
            // the path string. The import declares no CharSet, so the path is marshalled as ANSI,
            // and characters outside the current code page do not survive the call.
            HtmlHelp(hwnd, helpFile + chmParam, Constants.HH_DISPLAY_TOPIC, 0);
        }

    }
}
