/*
 * Enumerates the system's non-removable display devices once, in a static constructor, and keeps
 * an IDisplay identity object and a cached info record for each one. A display's identity is its
 * adapter plus its index on that adapter. The adapter is resolved from a unique id derived from
 * the device's registry key, so a deserialized copy compares equal to a cached entry and can find
 * its info again. Attaching a display to the desktop picks a mode and position when none are
 * given. It writes them to the registry through DisplayHelper and then applies the settings, by a
 * path that depends on the OS version. Display-change and device-change events refresh the cached
 * attached-to-desktop flags.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Matrox.PowerDesk.Escapes;
using Matrox.PowerDesk.Win32Wrapper;

using MY = Matrox.PowerDesk.Win32Wrapper;

namespace Matrox.PowerDesk.Devices
{
    /// <summary>
    /// Static registry of displays; all state lives in the static fields that the static
    /// constructor fills.
    /// </summary>
    public sealed class Display
    {
        /// <summary>
        /// Per-device record kept in sDisplayInfo, keyed by the IDisplay identity object. After the
        /// static constructor fills it, only AttachedToDesktop changes, and only through
        /// ClearCache.
        /// </summary>
        private class DisplayInfo
        {
          /// <summary>
          /// Registry path reported by display enumeration. ClearCache matches records by this
          /// string, and the adapter id helpers cut it at "System" to open it under
          /// HKEY_LOCAL_MACHINE.
          /// </summary>
          public string DeviceKey;
          /// <summary>
          /// Device name passed to the mode enumeration calls and matched by FromName and
          /// IsValid(string).
          /// </summary>
          public string DeviceName;
          /// <summary>
          /// Raw enumeration index, which also counts the skipped removable devices; e.g., devices
          /// 0 normal, 1 removable, 2 normal give EnumIndex 0 and 2.
          /// </summary>
          public int EnumIndex;
          /// <summary>
          /// One-based position among the kept devices only; the same example gives DesktopIndex 1
          /// and 2.
          /// </summary>
          public int DesktopIndex;
          /// <summary>
          /// Snapshot of the attached-to-desktop state flag; it stays as read until a display or
          /// device change event runs ClearCache.
          /// </summary>
          public bool AttachedToDesktop;
        }

        /// <summary>
        /// Serializable implementation of IDisplay
        /// </summary>
        [Serializable]
        private class IDisplayImpl : IDisplay, IDevice
        {
            /// <summary>
            /// Together with mAdapterDisplayIndex this is the whole identity used by Equals and
            /// GetHashCode, and these two fields are the state that gets serialized.
            /// </summary>
            private IAdapter mAdapter;
            private int mAdapterDisplayIndex;
            /// <summary>
            /// Excluded from serialization, so it is null after deserialization and the Info
            /// property looks the record up again by equality.
            /// </summary>
            [NonSerialized]
            private Display.DisplayInfo mInfo;

            /// <summary>
            /// Resolves the adapter from the unique id derived from the registry key, then the
            /// display's index on that adapter; both helpers read the registry. When the
            /// AdapterIndex registry value is absent, GetAdapterDisplayIndex advances a shared
            /// counter, so constructing twice for one key yields different indexes.
            /// </summary>
            public IDisplayImpl(string deviceKey)
            {
                if (deviceKey == null)
                    throw new ArgumentNullException("deviceKey");

                mAdapter = Adapter.FromUniqueId(
                    GetAdapterUniqueId(deviceKey));
                mAdapterDisplayIndex = GetAdapterDisplayIndex(deviceKey);
            }

            /// <summary>
            /// Gives the adapter's own text followed by the index, e.g. "&lt;adapter&gt;, 1"; it
            /// appears in the "Invalid display" exception messages.
            /// </summary>
            public override string ToString()
            {
                return mAdapter + ", " + mAdapterDisplayIndex;
            }

            /// <summary>
            /// Any IDisplay implementation matches when it reports an equal adapter and the same
            /// adapter display index; name, device key and cached info are ignored. This lets
            /// sDisplayList.Contains and the Info lookup accept a deserialized copy.
            /// </summary>
            public override bool Equals(object src)
            {
                if (null == src || 
                    false == (src is Matrox.PowerDesk.Devices.IDisplay))
                    return false;

                Matrox.PowerDesk.Devices.IDisplay src_display = 
                    (Matrox.PowerDesk.Devices.IDisplay)src;

                return mAdapter.Equals(src_display.Adapter) &&
                    mAdapterDisplayIndex == src_display.AdapterDisplayIndex;
            }

            /// <summary>
            /// Sum of the two hash codes, so objects equal under Equals hash alike, as Hashtable
            /// keys require.
            /// </summary>
            public override int GetHashCode()
            {
                return mAdapter.GetHashCode() + 
                    mAdapterDisplayIndex.GetHashCode();
            }

            #region IDevice Implementation
            /// <summary>
            /// True while an equal object is in the static display list; it does not re-enumerate
            /// hardware.
            /// </summary>
            bool IDevice.Valid 
            {
                get {
                    return Display.IsValid(this); 
                }
            }
            #endregion
            #region IDisplay Implementation
            /// <summary>
            /// Getters that read the info record first call Validate, which throws
            /// ApplicationException for an object not in the list. The Adapter and
            /// AdapterDisplayIndex getters skip it because they read only the object's own fields.
            /// </summary>
            string IDisplay.Name
            {
               get 
               {
                   Display.Validate(this);
                   return Info.DeviceName;
               }
            }
            string IDisplay.DeviceKey
            {
               get 
               {
                   Display.Validate(this);
                   return Info.DeviceKey;
               }
            }
            IAdapter IDisplay.Adapter
            {
               get {
                   return mAdapter; }
            }
            int IDisplay.AdapterDisplayIndex
            {
               get {
                   return mAdapterDisplayIndex; }
            }
            int IDisplay.DesktopIndex
            {
               get
               {
                   Display.Validate(this);
                   return Info.DesktopIndex;
               }
            }
            bool IDisplay.AttachedToDesktop
            {
                get
                {
                    Display.Validate(this);
                    return Info.AttachedToDesktop;
                }
            }
            /// <summary>
            /// Every AttachToDesktop overload catches all exceptions and returns false, so the
            /// caller gets no reason for a failure. The shorter overloads forward through
            /// ThisIDisplay with test set to false.
            /// </summary>
            bool IDisplay.AttachToDesktop()
            {
                try
                {
                    return ThisIDisplay.AttachToDesktop(false);
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>
            /// Without a mode, FindValidMode and FindValidPosition choose the mode and position.
            /// With test true, the result of DisplayHelper.ChangeModeInRegistry in test form is
            /// returned and no settings are applied.
            /// </summary>
            bool IDisplay.AttachToDesktop(bool test)
            {
                try
                {
                    Display.Validate(this);
                    return Attach(test);
                }
                catch
                {
                    return false;
                }
            }
            bool IDisplay.AttachToDesktop(ModeChange mode)
            {
                try
                {
                    return ThisIDisplay.AttachToDesktop(mode, false);
                }
                catch
                {
                    return false;
                }
            }
            bool IDisplay.AttachToDesktop(ModeChange mode, bool test)
            {
                try
                {
                    Display.Validate(this);
                    // An empty size is rejected up front, returning false before any registry
                    // access.
                    if (mode.Size == Size.Empty)
                        return false;
                    return Attach(mode, test);
                }
                catch
                {
                    return false;
                }
            }
            bool IDisplay.AttachToDesktop(ModeChange mode, Point point)
            {
                try
                {
                    return ThisIDisplay.AttachToDesktop(mode, point, false);
                }
                catch
                {
                    return false;
                }
            }
            bool IDisplay.AttachToDesktop(
                ModeChange mode, Point point, bool test)
            {
                try
                {
                    Display.Validate(this);
                    if (mode.Size == Size.Empty)
                        return false;
                    return Attach(mode, point, test);
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>
            /// Walks mode indexes 0, 1, 2, … until the enumeration call returns false, copying the
            /// size, depth and refresh rate of each; modes are not deduplicated.
            /// </summary>
            Mode[] IDisplay.AvailableModes
            {
                get
                {
                    Display.Validate(this);

                    ArrayList list = new ArrayList();

                    MY.Win32Display.DEVMODE devmode = 
                        new MY.Win32Display.DEVMODE();
                    int mode_number = 0;
                    // The Win32 call requires dmSize to hold the structure size; it is set once
                    // because the same structure is refilled for every index.
                    devmode.dmSize = 
                        (short)Marshal.SizeOf(devmode);
                    while (MY.Win32Display.EnumDisplaySettings(
                        Info.DeviceName, mode_number, ref devmode))
                    {
                        PowerDesk.Mode mode 
                            = new PowerDesk.Mode();

                        mode.Size = new System.Drawing.Size(
                            devmode.dmPelsWidth, devmode.dmPelsHeight);
                        mode.PixelDepth = devmode.dmBitsPerPel;
                        mode.Frequency = devmode.dmDisplayFrequency;
                        list.Add(mode);
                        mode_number++;
                    }

                    return (PowerDesk.Mode[])list.ToArray(
                        typeof(PowerDesk.Mode));
                }
            }
            Mode[] IDisplay.AvailableRawModes
            {
                get
                {
                    Display.Validate(this);

                    ArrayList list = new ArrayList();

                    MY.Win32Display.DEVMODE devmode = 
                        new MY.Win32Display.DEVMODE();
                    int mode_number = 0;
                    devmode.dmSize = (short)Marshal.SizeOf(devmode);
                    // Flag 0x02 is EDS_RAWMODE, which asks for every mode the driver supports,
                    // including ones the monitor may not report as usable; otherwise the loop
                    // matches AvailableModes.
                    while (MY.Win32Display.EnumDisplaySettingsEx(Info.DeviceName, 
                                                          mode_number, ref devmode, 0x02))
                    {
                        PowerDesk.Mode mode = new PowerDesk.Mode();
                        mode.Size = new System.Drawing.Size(devmode.dmPelsWidth, 
                                                          devmode.dmPelsHeight);
                        mode.PixelDepth = devmode.dmBitsPerPel;
                        mode.Frequency = devmode.dmDisplayFrequency;
                        list.Add(mode);
                        mode_number++;
                    }

                    return (PowerDesk.Mode[])list.ToArray(
                        typeof(PowerDesk.Mode));
                }
            }
            #endregion
            #region Private
            /// <summary>
            /// Lazy lookup that scans the static list for an entry equal to this object and takes
            /// the record stored under that entry, so a deserialized copy reaches the same record.
            /// If nothing matches, it throws ApplicationException, and mInfo stays null so the next
            /// access scans again.
            /// </summary>
            private Display.DisplayInfo Info
            {
                get
                {
                    if (null == mInfo)
                    {
                        bool found = false;
                        foreach (Matrox.PowerDesk.Devices.IDisplay key in
                            sDisplayList)
                        {
                            if (key.Equals(this))
                            {
                                mInfo = (Display.DisplayInfo)
                                    sDisplayInfo[key];
                                found = true;
                                break;
                            }
                        }

                        if (false == found)
                            throw new ApplicationException(
                                "Invalid display: " + this);
                    }
                    return mInfo;
                }
            }
            /// <summary>
            /// Picks a mode for an attach that was given none; any exception from mode selection
            /// becomes false.
            /// </summary>
            private bool Attach(bool test)
            {
                try
                {
                    Matrox.PowerDesk.ModeChange mode = FindValidMode();
                    return Attach(mode, test);
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>
            /// Adds the default position computed by FindValidPosition, just right of the current
            /// virtual screen.
            /// </summary>
            private bool Attach(
                ModeChange mode, bool test)
            {
                try
                {
                    // We need to take into account the fact that the initial 
                    // position may be (0, 0) and may collide with another 
                    // monitor in the list. In this case, we need to change it.
                    return Attach(mode, FindValidPosition(), test);
                }
                catch
                {
                    return false;
                }
            }
            private bool Attach(
                PowerDesk.ModeChange mode, Point position, bool test)
            {
                try
                {
                    // Operating system differs here. Windows 2000 applies all 
                    // changes found in the registry at once, while XP does it for 
                    // a single display. Handle both here.
                    Version xp = new Version(5, 1);
                    // Version 5.1 and later take the single-display path; earlier versions realign
                    // and rewrite every attached display.
                    if (Environment.OSVersion.Version >= xp)
                        return WindowsXPAttach(mode, position, test);
                    else
                        return Windows2000Attach(mode, position, test);
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>
            /// In the non-test path the result is true whenever no exception occurs. Settings are
            /// reset only when ChangeModeInRegistry returns true, while the registry position
            /// update runs either way.
            /// </summary>
            private bool WindowsXPAttach(
                Matrox.PowerDesk.ModeChange mode, Point position, bool test)
            {
                // First attach in registry, then...

                if (test)
                {
                    return DisplayHelper.ChangeModeInRegistry(
                        (Matrox.PowerDesk.Devices.IDisplay)this, 
                        mode, position, true);
                }
                else
                {
                    if (DisplayHelper.ChangeModeInRegistry(
                        (Matrox.PowerDesk.Devices.IDisplay)this, 
                        mode, position, false))
                    {
                        // ...if nonzero, apply settings

                        Win32Display.ResetAllDisplaySettings();
                    }

                    // Mirroring is not supported, but preserving the registry 
                    // value is required for D3D applications
                    DisplayHelper.UpdateDisplayPositionInRegistry();

                    return true;
                }
            }
            /// <summary>
            /// Lays out all attached displays plus the new one and lets AlignRects adjust the
            /// rectangles around the primary. It then writes every position back to the registry
            /// and applies all settings at once.
            /// </summary>
            private bool Windows2000Attach(
                Matrox.PowerDesk.ModeChange mode, Point position, bool test)
            {
                if (test)
                {
                    return DisplayHelper.ChangeModeInRegistry(
                        (Matrox.PowerDesk.Devices.IDisplay)this, 
                        mode, position, true);
                }
                else
                {
                    // Simplify the code below by creating a new rectangle with 
                    // the intended position and size
                    Rectangle[] areas = new Rectangle[AttachedDisplay.All.Length + 1];
                    // Index of the primary display in areas; it stays 0 if no display reports
                    // Primary.
                    int primary = 0;
                    int i = 0;
                    foreach (Matrox.PowerDesk.Devices.IAttachedDisplay display in
                        Matrox.PowerDesk.Devices.AttachedDisplay.All)
                    {
                        areas[i] = display.Area;
                        if (display.Primary)
                            primary = i;
                        i++;
                    }
                    // A mode without a size throws here, after the layout but before any registry
                    // write; the caller turns the exception into false.
                    if (mode.SizeSpecified == false)
                    {
                        throw new ArgumentException(
                            "Trying to change display mode without specifying "
                            + "a mode", "mode");
                    }
                    // After the loop i equals the attached count, so the new display takes the
                    // last slot; e.g., two attached displays fill slots 0 and 1 and this one takes
                    // slot 2.
                    areas[i] = new Rectangle(position, mode.Size);

                    // Align next
                    Win32Display.AlignRects(ref areas, primary);

                    // Move all displays in registry
                    i = 0;
                    // Pairs areas[i] with displays by position, so it depends on
                    // AttachedDisplay.All yielding the same displays in the same order as in the
                    // first loop.
                    foreach (Matrox.PowerDesk.Devices.IAttachedDisplay
                        display in Matrox.PowerDesk.Devices.AttachedDisplay.All)
                    {
                        DisplayHelper.MoveInRegistry(display, areas[i].Location);
                        i++;
                    }

                    // Move this display in registry
                    DisplayHelper.ChangeModeInRegistry(
                        (Matrox.PowerDesk.Devices.IDisplay)this,
                        mode, areas[i].Location);

                    // Changes made, update all displays
                    Win32Display.ResetAllDisplaySettings();

                    return true;
                }
            }
            /// <summary>
            /// Tries three sources in turn: the mode saved in the registry for this device, the
            /// driver's default settings in the registry, then a scan of the enumerated modes.
            /// Whatever results is passed through FindNearestValidModeChange before it is returned.
            /// </summary>
            private Matrox.PowerDesk.ModeChange FindValidMode()
            {
                MY.Win32Display.DEVMODE devmode = 
                    new MY.Win32Display.DEVMODE();
                devmode.dmSize = 
                    (short)Marshal.SizeOf(devmode);
                // First, try the mode stored in the registry
                bool valid = 
                    MY.Win32Display.EnumDisplaySettingsEx(
                        Info.DeviceName, 
                        -2, 
                        ref devmode, 
                        0);
                // Index -2 is ENUM_REGISTRY_SETTINGS, the stored rather than the current mode.
                // That result counts only if it declares both the width and the height fields.
                if (valid)
                {
                    valid =
                        (devmode.dmFields & 
                        MY.Win32Display.DM_PELSWIDTH) 
                        ==
                        MY.Win32Display.DM_PELSWIDTH
                        &&
                        (devmode.dmFields & 
                        MY.Win32Display.DM_PELSHEIGHT)
                        ==
                        MY.Win32Display.DM_PELSHEIGHT;
                }
                if (valid)
                {
                    // With both fields already known to be set, this reduces to width and height
                    // both being positive; e.g., 1024x0 is rejected and falls through to the
                    // driver defaults.
                    valid = false ==
                        ((devmode.dmFields & 
                        MY.Win32Display.DM_PELSWIDTH) 
                        == 
                        MY.Win32Display.DM_PELSWIDTH
                        &&
                        devmode.dmPelsWidth <= 0 
                        ||
                        (devmode.dmFields & 
                        MY.Win32Display.DM_PELSHEIGHT) 
                        == 
                        MY.Win32Display.DM_PELSHEIGHT
                        && 
                        devmode.dmPelsHeight <= 0);
                }

                if (false == valid)
                {
                    // We don't want a forced resolution, or the 
                    // previous settings are not possible on this system.
                    // Next, reading the registry

                    valid = false;

                    // A missing key or any missing default value leaves valid false and moves on
                    // to the enumeration scan. The values are cast to int, so a value of another
                    // registry type throws, which the Attach callers turn into false.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(
                        "SYSTEM\\CurrentControlSet\\Services\\MTXPARH\\Device0");
                    if (null != key)
                    {
                        int bpp  = (int)key.GetValue(
                            "DefaultSettings.BitsPerPel", -1);
                        int x = (int)key.GetValue(
                            "DefaultSettings.XResolution", -1);
                        int y = (int)key.GetValue(
                            "DefaultSettings.YResolution", -1);
                        if (-1 != bpp && -1 != x && -1 != y)
                        {
                            // Store the registry settings
                            devmode.dmBitsPerPel = bpp;
                            devmode.dmPelsHeight = y;
                            devmode.dmPelsWidth = x;

                            // Check if possible mode change at all
                            try
                            {
                                PowerDesk.ModeChange mode =
                                    new PowerDesk.ModeChange(
                                    new System.Drawing.Size(
                                    devmode.dmPelsWidth,
                                    devmode.dmPelsHeight),
                                    (int)devmode.dmBitsPerPel);
                                // Checks that the defaults map to a supported mode; if the lookup
                                // throws, the defaults are abandoned and the scan below runs.
                                PowerDesk.ModeChange.FindNearestValidModeChange(
                                    this, ref mode);

                                devmode.dmBitsPerPel = mode.PixelDepth;
                                devmode.dmPelsHeight = mode.Size.Height;
                                devmode.dmPelsWidth = mode.Size.Width;

                                valid = true;
                            }
                            catch
                            {
                                // Best effort mode change
                                valid = false;
                            }
                        }
                        key.Close();
                    }

                    if (false == valid)
                    {
                        // Force at least 800x600 x {32, 24, 16, 8}, colors.
                        bool found = false;
                        // Depths are tried in the order 32, 24, 16, 8, and within a depth the
                        // first enumerated mode at least 800 wide and 600 high wins. If nothing
                        // matches at any depth, devmode keeps whatever the earlier steps left in
                        // it.
                        for (int pixeldepth = 32;
                            pixeldepth >= 8 && false==found;
                            pixeldepth -= 8)
                        {
                            int devmodenum = 0;
                            Win32Display.DEVMODE newvals = 
                                new Win32Display.DEVMODE();
                            newvals.dmSize = 
                                (short)Marshal.SizeOf(devmode);
                            while (MY.Win32Display.EnumDisplaySettings(
                                Info.DeviceName, devmodenum, ref newvals))
                            {
                                if (newvals.dmPelsWidth >= 800 && 
                                    newvals.dmPelsHeight >= 600 &&
                                    newvals.dmBitsPerPel == pixeldepth)
                                {
                                    devmode = newvals;
                                    found = true;
                                    break;
                                }
                                devmodenum++;
                            }
                        }
                    }
                }

                // Final normalization applied on every path, including a mode taken straight from
                // enumeration.
                PowerDesk.ModeChange desired = 
                    new PowerDesk.ModeChange(
                    new System.Drawing.Size(
                    devmode.dmPelsWidth, 
                    devmode.dmPelsHeight), 
                    (int)devmode.dmBitsPerPel);

                Matrox.PowerDesk.ModeChange.FindNearestValidModeChange(
                    this, ref desired);

                return desired;
            }
            // Initial position is at the right
            private Point FindValidPosition()
            {
                // The value read into right is the virtual screen's width, so left plus width is
                // its right edge and the display lands just past the desktop, at its top; e.g.,
                // left -1280 and width 2560 give (1280, top).
                int left = MY.Win32System.GetSystemMetrics((int)
                    MY.Win32System.SM_INDEX.XVIRTUALSCREEN); 
                int right = MY.Win32System.GetSystemMetrics((int)
                    MY.Win32System.SM_INDEX.CXVIRTUALSCREEN); 
                int top = MY.Win32System.GetSystemMetrics((int)
                    MY.Win32System.SM_INDEX.YVIRTUALSCREEN); 

                return new Point(left + right, top);
            }

    /// <summary>
    /// Casts to the interface so the explicitly implemented AttachToDesktop overloads can be called
    /// on this object.
    /// </summary>
    private Matrox.PowerDesk.Devices.IDisplay ThisIDisplay
    {
        get { return this; }
    }

    //
    // Private Functions
    //
    private static string GetAdapterUniqueId(
        string deviceKey)
    {
        // The device key itself is the fallback id. The && short-circuits, so the serial number is
        // preferred, then a brace-delimited id in the key, then the slot id. An exception is
        // logged and id keeps whatever was last assigned.
        string id = string.Copy(deviceKey);
        try 
        {
            if (!GetAdapterSerialNumber(deviceKey, ref id) &&
                !GetAdapterGuid(deviceKey, ref id))
            {
                GetAdapterSlotId(deviceKey, ref id);
            }
        }
        catch (Exception e)
        {
            Log.WriteException(e);
        }
        return id;
    }

    private static bool GetAdapterSerialNumber(string deviceKey, ref string serial)
    {
        bool found = false;
        // Keeps the key from "System" onward so it can be opened under HKEY_LOCAL_MACHINE. The
        // search is case-sensitive, and a key without "System" makes Substring throw, which
        // GetAdapterUniqueId logs.
        string driverRegPath = deviceKey.Substring(
            deviceKey.IndexOf("System"));
        RegistryKey key = Registry.LocalMachine.OpenSubKey(driverRegPath);
        if (null != key)
        {
            try
            {
                byte[] serialNumber = (byte[])
                    key.GetValue(
                    "HardwareInformation.SerialNumber");
                if (null != serialNumber)
                {
                    // Copies the bytes into a buffer two bytes longer, so two zero bytes follow
                    // the data before conversion.
                    byte[] zero_terminated = new byte[serialNumber.Length + 2];
                    Array.Copy(
                        serialNumber, 0, 
                        zero_terminated, 0, serialNumber.Length);
                    zero_terminated[zero_terminated.Length - 2] = 0;
                    zero_terminated[zero_terminated.Length - 1] = 0;

                    serial = Conversions.BytesToString(zero_terminated);
                    found = true;
                }
            }
            finally
            {
                key.Close();
            }
        }
        return found;
    }

    private static bool GetAdapterGuid(string deviceKey, ref string guid)
    {
        bool found = false;
        // Takes the first '{' through the first '}', inclusive; e.g., a key ending in
        // "\{ABC}\0000" yields "{ABC}". A missing brace, or a '}' before the first '{', gives no
        // result.
        int slot0 = deviceKey.IndexOf('{');
        int slot1 = deviceKey.IndexOf('}');
        if (-1 != slot0 &&
            -1 != slot1 &&
            slot0 < slot1)
        {
            guid = deviceKey.Substring(slot0, slot1 - slot0 + 1);
            found = true;
        }
        return found;
    }

    private static bool GetAdapterSlotId(string deviceKey, ref string slotId)
    {
        bool found = false;
        RegistryKey key = null;
        try
        {
            string deviceRegPath = deviceKey.Substring(deviceKey.IndexOf("System"))
                + "\\VolatileSettings";
            key = Registry.LocalMachine.OpenSubKey(deviceRegPath);
            if (null != key)
            {
                // Reads whichever value is listed first under VolatileSettings, which must be
                // binary or the cast throws. GetAdapterUniqueId logs such exceptions.
                byte[] deviceInfo = (byte[])key.GetValue(key.GetValueNames()[0]);
                if (null != deviceInfo)
                {
                    // probably not needed now, but zero terminate
                    byte[] zeroTerminated = new byte[deviceInfo.Length + 2];
                    Array.Copy(deviceInfo, 0, zeroTerminated, 0, deviceInfo.Length);
                    zeroTerminated[zeroTerminated.Length - 1] = 0;
                    zeroTerminated[zeroTerminated.Length - 2] = 0;
                    string info = Conversions.BytesToString(zeroTerminated);

                    // firstPound holds the second '#' and secondPound the third, and the slot id
                    // is the text between them, including both marks. E.g., "a#b#c#d" gives 3 and
                    // 5 and the result "#c#"; fewer than three '#' leaves slotId unchanged.
                    int firstPound = info.IndexOf('#', info.IndexOf('#') + 1);
                    int secondPound = info.IndexOf('#', firstPound + 1);
                    if (-1 != firstPound &&
                        -1 != secondPound &&
                        firstPound < secondPound)
                    {
                        slotId = info.Substring(firstPound, secondPound - firstPound + 1);
                        found = true;
                    }
                }
            }
        }
        finally
        {
            if (null != key)
                key.Close();
        }
        return found;
    }

    private static int GetAdapterDisplayIndex(string deviceKey)
    {
        // A registry AdapterIndex value wins. Without it, displays sharing a unique id are
        // numbered in call order from a static counter: the first gets 0, the next 1, and so on.
        // An exception before an index is chosen is logged and leaves 0.
        int adapterIndex = 0;
        RegistryKey keyToRead = null;
        try
        {
            string driverRegPath = deviceKey.Substring(deviceKey.IndexOf("System"));
            keyToRead = Registry.LocalMachine.OpenSubKey(driverRegPath);
            if (null != keyToRead)
            {
                byte[] indexBytes = (byte[])keyToRead.GetValue("HardwareInformation.AdapterIndex");
                if (null != indexBytes)
                {
                    adapterIndex = Conversions.BytesToInt32(indexBytes);
                    keyToRead.Close();
                    return adapterIndex;
                }

                // If the "HardwareInformation.AdapterIndex" value is current not
                // there we will assume this is an index of zero (0). But we need
                // to track the "0" and return an indexes of (1), (2), ..., (n)
                // for any additional matching adapters.
                string uniqueId = GetAdapterUniqueId(deviceKey);
                // The Hashtable indexer returns null for an id not seen yet, so the first display
                // of an adapter keeps 0; once 0 is stored, the next call for that id stores 1.
                if (null != sAdapterDisplayIndexes[uniqueId])
                    adapterIndex = (int)sAdapterDisplayIndexes[uniqueId] + 1;

                sAdapterDisplayIndexes[uniqueId] = adapterIndex;

                keyToRead.Close();
            }
        }
        catch (Exception exception)
        {
            Log.WriteException(exception);
        }
        finally
        {
            if (null != keyToRead)
                keyToRead.Close();
        }

        return adapterIndex;
    }

    /// <summary>
    /// Last index handed out per adapter unique id; it lasts for the process and ClearCache does
    /// not reset it.
    /// </summary>
    private static Hashtable sAdapterDisplayIndexes = new Hashtable();
            #endregion
        }
        /// <summary>
        /// Private, so no instance is ever created; every member is static.
        /// </summary>
        private Display()
        {
        }

        /// <summary>
        /// Runs once, on first use of Display. It enumerates display devices by index until the
        /// call fails, skips removable ones and stores an identity object and an info record for
        /// each. The same identity object is both the key in sDisplayInfo and the entry in
        /// sDisplayList.
        /// </summary>
        static Display()
        {
          sDisplayInfo = new Hashtable();
          sDisplayList = new ArrayList();

          Win32Display.DISPLAY_DEVICE displayDevice = new Win32Display.DISPLAY_DEVICE();
          // The size field is set once and the same structure is refilled for each index.
          displayDevice.cb = Marshal.SizeOf(displayDevice);

          int deviceIndex = 0;
          // Starts at 1 and advances only for kept devices, while deviceIndex also counts the
          // skipped ones.
          int desktopIndex = 1;
          while (MY.Win32Display.EnumDisplayDevices(null, deviceIndex,
              ref displayDevice, 0))
          {
            if ((displayDevice.StateFlags & MY.Win32Display.DISPLAY_DEVICE_REMOVABLE) != 0)
            {
                deviceIndex++;
                continue;
            }

            IDisplay display;
            // Constructing the identity reads the registry and may advance the per-adapter index
            // counter.
            display = new Display.IDisplayImpl(displayDevice.DeviceKey);

            DisplayInfo info = new DisplayInfo();
            info.DeviceKey = displayDevice.DeviceKey;
            info.DeviceName = displayDevice.DeviceName;
            info.EnumIndex = deviceIndex;
            info.DesktopIndex = desktopIndex;
            info.AttachedToDesktop = 
              (MY.Win32Display.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP & 
              displayDevice.StateFlags) ==
              MY.Win32Display.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP;
            sDisplayInfo[display] = info;
            sDisplayList.Add(display);

            desktopIndex++;
            deviceIndex++;
          }

          // If a display setting is changed outside this contex, refresh cache
          CustomSystemEvents.FirstChanceDisplayChanged += new System.EventHandler(
            DisplayChangedInternal);
          // Both handlers only call ClearCache, so a change refreshes the attached flags of
          // already known devices while the set of displays stays as first enumerated.
          CustomSystemEvents.DeviceChanged += 
            new CustomSystemEvents.DeviceChangedEventHandler(DeviceChangedInternal);
        }

        /// <summary>
        /// This event handler is supposed to be called by CustomSystemEvents.
        /// It should not be called by user code.
        /// </summary>
        public static void DisplayChangedInternal(object sender,
            System.EventArgs e)
        {
            // We don't know what was changed, so we flush all cache to be 
            // safe
            ClearCache();
        }

        /// <summary>
        /// This event handler is supposed to be called by CustomSystemEvents.
        /// It should not be called by user code.
        /// </summary>
        public static void DeviceChangedInternal(object sender,
            CustomSystemEvents.DeviceChangedEventArgs e)
        {
            // We don't know what was changed, so we flush all cache to be safe
            ClearCache();
        }

        /// <summary>
        /// Re-enumerates devices and copies the current attached-to-desktop flag onto every cached
        /// record with the same device key. Devices not in the cache are ignored, and no record is
        /// added or removed. Only DriverStateInvalidException is caught and logged; other
        /// exceptions are not caught here.
        /// </summary>
        private static void ClearCache()
        {
            try
            {
                Win32Display.DISPLAY_DEVICE displayDevice =
                    new Win32Display.DISPLAY_DEVICE();
                displayDevice.cb = Marshal.SizeOf(displayDevice);

                int deviceIndex = 0;
                while (MY.Win32Display.EnumDisplayDevices(null, deviceIndex,
                    ref displayDevice, 0))
                {
                    if ((displayDevice.StateFlags & MY.Win32Display.DISPLAY_DEVICE_REMOVABLE) != 0)
                    {
                        deviceIndex++;
                        continue;
                    }

                    // A display is removable if the system's mouse cannot be
                    // moved from one to the other without disconnecting the
                    // display device.
                    // If the display is removable, the
                    // DISPLAY_DEVICE_REMOVABLE flag is set in the StateFlags member.

                    foreach (DisplayInfo info in sDisplayInfo.Values)
                    {
                        if (info.DeviceKey == displayDevice.DeviceKey)
                        {
                            info.AttachedToDesktop =
                                (MY.Win32Display.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP &
                                displayDevice.StateFlags) ==
                                MY.Win32Display.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP;
                        }
                    }

                    deviceIndex++;
                }
            }
            catch (DriverStateInvalidException exception)
            {
                Log.WriteException(exception);
            }
        }

        /// <summary>
        /// Maps each identity object to its DisplayInfo.
        /// </summary>
        private static Hashtable sDisplayInfo;
        /// <summary>
        /// The same identity objects in enumeration order; All, IsValid and Info read this list.
        /// </summary>
        private static ArrayList sDisplayList;

        /// <summary>
        /// An array of all displays.
        /// </summary>
        public static IDisplay[] All
        {
            get
            {
                // Returns a new array on each call, so changing it leaves the cached list
                // untouched.
                return sDisplayList.ToArray(typeof(IDisplay)) as IDisplay[];
            }
        }

        /// <summary>
        /// Creates an IDisplay object given a device name.
        /// </summary>
        /// <param name="name">Device name</param>
        /// <returns>An IDisplay object from the specified name</returns>
        public static IDisplay FromName(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            // Linear scan comparing names with ordinal, case-sensitive equality. The first match
            // returns the stored identity object, and no match throws ArgumentException.
            foreach (IDisplay key in sDisplayInfo.Keys)
            {
                if (((DisplayInfo)sDisplayInfo[key]).DeviceName == name)
                    return key;
            }
            throw new ArgumentException("Invalid display name");
        }

        /// <summary>
        /// Checks if the device is still valid.
        /// </summary>
        /// <param name="name">Device name</param>
        /// <returns>A boolean stating if the specified name is valid</returns>
        public static bool IsValid(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            // Checks only the names cached at startup, so a device that appears later reports
            // false.
            foreach (IDisplay key in sDisplayInfo.Keys)
            {
                if (((DisplayInfo)sDisplayInfo[key]).DeviceName == name)
                    return true;
            }
            return false;
        }

        internal static bool IsValid(IDisplay display)
        {
            // Relies on Equals, so any IDisplay with the same adapter and adapter display index
            // counts, including a deserialized copy.
            return sDisplayList.Contains(display);
        }

        internal static void Validate(IDisplay display)
        {
            // The AttachToDesktop overloads turn this exception into false, while the property
            // getters let it through to the caller.
            if (!IsValid(display))
                throw new ApplicationException("Invalid display: " + display);
        }

        /// <summary>
        /// Deserializes an IDisplay object, for use in remote object.
        /// </summary>
        /// <param name="data">Serialized data</param>
        /// <returns>A deserialize IDisplay object</returns>
        public static Matrox.PowerDesk.Devices.IDisplay
          FromSerializedObject(object data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            // Only the exact private implementation type is accepted. The object is returned as it
            // is, and its info record is found later through Info.
            if (data.GetType().Equals(typeof(IDisplayImpl)))
                return (IDisplay)data;
            throw new System.ApplicationException("Unknown serialized type");
        }
    }
}
