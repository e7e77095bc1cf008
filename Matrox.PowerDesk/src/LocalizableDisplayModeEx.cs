/*
 * Pairs a DisplayModeEx with a monitor type and turns it into text for the user. HDTV modes are
 * written as height, scan letter and refresh rate, with an optional localized description looked
 * up by mode ID. Other modes use localized width-height format strings. The description table is
 * shared by all instances and filled once by the static constructor from resource strings.
 * Equality requires the same monitor type and an equal DisplayModeEx.
 */
namespace Matrox.PowerDesk
{
using System;

using System.Collections;
using System.Text;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Devices;

/// <summary>
/// A localizable mode that provides formatting based on the current culture.
/// </summary>
public class LocalizableDisplayModeEx
{
    static LocalizableDisplayModeEx()
    {
        mHDTVModes = new Hashtable();
        // Runs once before first use, so the resource lookups happen then rather than per
        // instance.
        InitHDTVModesDescriptions();
    }

    public LocalizableDisplayModeEx(DisplayModeEx mode, MonitorType monitorType)
    {
        mMode = mode;
        mMonitorType = monitorType;
    }

    #region Properties

    public DisplayModeEx Mode { get { return mMode; } }

    public MonitorType MonitorType { get { return mMonitorType; } }

    public string Description
    {
        get
        {
            StringBuilder result = new StringBuilder();
            if (mMonitorType == MonitorType.HDTV)
            {
                int modeID = mMode.GetModeID();
                // Mode IDs 255 and 0 are skipped outright. Any other ID that is absent from the
                // table, or whose resource string is missing, yields an empty string, as does
                // every non-HDTV monitor. For example, ID 48 returns the text of resource
                // HDTVMode.48.Description, while ID 61 returns empty.
                if (modeID != 255 && modeID != 0)
                {
                    string description = (string)mHDTVModes[modeID];
                    if (description != null)
                        result.Append(description);
                }
            }
            return result.ToString();
        }
    }

    #endregion

    private readonly DisplayModeEx mMode;
    private readonly MonitorType mMonitorType;

    /// <summary>
    /// Keyed by boxed int mode IDs; lookups with an int key match because boxed ints compare by
    /// value.
    /// </summary>
    private static Hashtable mHDTVModes;

    private static void InitHDTVModesDescriptions()
    {
        // Clearing first keeps the table free of stale entries if initialization runs again.
        mHDTVModes.Clear();

        mHDTVModes[48] = StaticManagers.StringManager.GetString("HDTVMode.48.Description");
        mHDTVModes[49] = StaticManagers.StringManager.GetString("HDTVMode.49.Description");
        mHDTVModes[50] = StaticManagers.StringManager.GetString("HDTVMode.50.Description");
        mHDTVModes[51] = StaticManagers.StringManager.GetString("HDTVMode.51.Description");
        mHDTVModes[52] = StaticManagers.StringManager.GetString("HDTVMode.52.Description");
        mHDTVModes[53] = StaticManagers.StringManager.GetString("HDTVMode.53.Description");
        mHDTVModes[54] = StaticManagers.StringManager.GetString("HDTVMode.54.Description");
        mHDTVModes[55] = StaticManagers.StringManager.GetString("HDTVMode.55.Description");
        mHDTVModes[56] = StaticManagers.StringManager.GetString("HDTVMode.56.Description");
        mHDTVModes[57] = StaticManagers.StringManager.GetString("HDTVMode.57.Description");
        mHDTVModes[58] = StaticManagers.StringManager.GetString("HDTVMode.58.Description");
        mHDTVModes[59] = StaticManagers.StringManager.GetString("HDTVMode.59.Description");
        mHDTVModes[60] = StaticManagers.StringManager.GetString("HDTVMode.60.Description");
        mHDTVModes[63] = StaticManagers.StringManager.GetString("HDTVMode.63.Description");
        mHDTVModes[64] = StaticManagers.StringManager.GetString("HDTVMode.64.Description");
        mHDTVModes[65] = StaticManagers.StringManager.GetString("HDTVMode.65.Description");
        mHDTVModes[66] = StaticManagers.StringManager.GetString("HDTVMode.66.Description");
        mHDTVModes[99] = StaticManagers.StringManager.GetString("HDTVMode.99.Description");
        mHDTVModes[103] = StaticManagers.StringManager.GetString("HDTVMode.103.Description");
    }


    #region Provided Operators...

    public override bool Equals(object src)
    {
        if (src == null || !(src is LocalizableDisplayModeEx))
            return false;

        LocalizableDisplayModeEx mode = (LocalizableDisplayModeEx) src;
        // Mode equality is decided by DisplayModeEx.Equals, so what counts as the same mode
        // depends on that type.
        return (mode.MonitorType == mMonitorType && mode.Mode.Equals(mMode));
    }

    /// <summary>
    /// The monitor type is left out of the hash, so equal modes on different monitor types share a
    /// hash while still comparing unequal.
    /// </summary>
    public override int GetHashCode()
    {
        // Equal objects must have the same hashcode, so this is the best way to do it in this case
        return mMode.iDisplayHeight.GetHashCode() ^ mMode.iDisplayWidth.GetHashCode() ^ 
               mMode.iPixelDepth.GetHashCode() ^ mMode.iRefreshRate.GetHashCode() ^
               mMode.GetModeID().GetHashCode() ^ mMode.GetCategory().GetHashCode() ^ 
               mMode.GetCopyProtectionSupport().GetHashCode() ^ 
               mMode.GetRefreshDivider().GetHashCode() ^ 
               mMode.GetScanningMethod().GetHashCode();
    }

    public override string ToString()
    {
        string s = "";

        if (mMonitorType == MonitorType.HDTV)
        {
            s += mMode.iDisplayHeight.ToString();

            // Scanning method 2 appends i and method 1 appends p, while any other value adds no
            // letter; for example, height 720 with method 1 gives 720p.
            switch (mMode.GetScanningMethod())
            {
                case 2:
                    s += "i";
                    break;
                case 1:
                    s += "p";
                    break;
            }

            // A zero refresh rate leaves only the height and the scan letter.
            if (mMode.iRefreshRate != 0)
            {
                s += ", ";

                decimal refreshRate = mMode.iRefreshRate;
                switch (mMode.GetRefreshDivider())
                {
                    case 2:
                        // Divider 2 divides the rate by 1.001. For example, 60 becomes
                        // 59.94005994..., which is rounded to 59.94 and printed in the culture's
                        // number format. A 1080-line interlaced mode then reads 1080i, 59.94
                        // followed by the localized FPS string.
                        refreshRate = Decimal.Round(refreshRate / 1.001m, 2);
                        s += refreshRate.ToString("N");
                        break;
                    default:
                        // Other dividers print the whole rate, e.g. 60.
                        s += ((int)refreshRate).ToString();
                        break;
                }

                s += " " + StaticManagers.StringManager.GetString("HDTVMode.FPS");
            }
        }
        else
        {
            // Non-HDTV modes with no refresh rate use the two-argument width-height format.
            if (mMode.iRefreshRate == 0)
            {
                string format = StaticManagers.StringManager.GetString("ModeFormat.WidthHeight");
                s = String.Format(format, mMode.iDisplayWidth, mMode.iDisplayHeight);
            }
            else
            {
                string format = StaticManagers.StringManager.GetString("ModeFormat.WidthHeightRefresh");
                s = String.Format(format, mMode.iDisplayWidth, mMode.iDisplayHeight, mMode.iRefreshRate);
            }
        }

        return s;
    }
    #endregion
}
}
