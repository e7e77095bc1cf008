using System;
using Matrox.PowerDesk.Win32Wrapper;

// Text AntiAliasing (A.K.A. ClearType) mode
// General informations available here:
// http://www.microsoft.com/typography/cleartype/whatis.aspx#control

namespace Matrox.PowerDesk
{
    // this class manage the ClearType feature in XP USER32 only, not in PowerDesk
    // Disabling the feature in PowerDesk is saying don't enable the feature for PowerDesk app
    internal class TextAntiAliasing
    {
        public static bool Enabled 
		{ 
			get 
			{ 
                bool gdiAaEnabled = false;
                Matrox.PowerDesk.Win32Wrapper.Win32System.SystemParametersInfo(Constants.SPI_GETFONTSMOOTHING, 0, ref gdiAaEnabled, 0);
                // From version 5.1 on, smoothing counts as enabled only when its type is at most
                // FE_FONTSMOOTHINGSTANDARD.
                if (gdiAaEnabled) {
                    Version XP = new Version(5, 1);
                    if (Environment.OSVersion.Version >= XP)
                    {
                        int gdiAntialiasing = 0;
                        Matrox.PowerDesk.Win32Wrapper.Win32System.SystemParametersInfo(Constants.SPI_GETFONTSMOOTHINGTYPE, 0, ref gdiAntialiasing, 0);
                        gdiAaEnabled = gdiAntialiasing <= Constants.FE_FONTSMOOTHINGSTANDARD;
                    }
                }
                return gdiAaEnabled;
			} 
			set 
			{ 
                // Setting the current value does nothing, so no settings change is written or
                // broadcast.
                if (value == Enabled)
                    return;

                //XP User32 support SPI_SETFONTSMOOTHINGTYPE but 2K don't
                Win32System.SystemParametersInfo(Constants.SPI_SETFONTSMOOTHING, value, IntPtr.Zero, (int)(Constants.SPIF_UPDATEINIFILE | Constants.SPIF_SENDCHANGE));
                // The smoothing type is reset only when enabling and only on version 5.1 or later;
                // both calls persist the setting and notify other windows.
                if (value)
                {
                    Version XP = new Version(5, 1);
                    if (Environment.OSVersion.Version.CompareTo(XP) >= 0)
                    {
                        Matrox.PowerDesk.Win32Wrapper.Win32System.SystemParametersInfo(Constants.SPI_SETFONTSMOOTHINGTYPE, 0, IntPtr.Zero, (int)(Constants.SPIF_UPDATEINIFILE | Constants.SPIF_SENDCHANGE));
                    }
                }
            } 
		} 
    }
}
