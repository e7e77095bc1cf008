/*
 * Exposes the monitor attached to a display adapter through IAttachedMonitor, with the only
 * implementation kept as a private serializable class. Instances come from FromDisplay or are
 * recovered from an object that was serialized earlier, and both paths yield the private
 * implementation. Each property first checks that the underlying display is still valid. It then
 * enumerates the adapter's monitors through Win32 and reads the first one attached to the desktop,
 * so nothing is cached between calls.
 */
namespace Matrox.PowerDesk.Devices
{
using System;

using Matrox.PowerDesk.Win32Wrapper;

/// <summary>
/// Class reprersenting a Windows monitor.
/// </summary>
public sealed class AttachedMonitor
{
    private AttachedMonitor()
    {}

    /// <summary>
    /// Instantiates a new <see cref="IAttachedMonitor"/> corresponding to the display passed in
    /// </summary>
    /// <param name="display"></param>
    public static IAttachedMonitor FromDisplay(IAttachedDisplay display)
    {
        return new IAttachedMonitorImpl(display);
    }

    /// <summary>
    /// Instantiates a new <see cref="IAttachedMonitor"/> corresponding to the serialized object passed in
    /// </summary>
    /// <param name="data"></param>
    public static IAttachedMonitor FromSerializedObject(object data)
    {
        if (data == null)
            throw new ArgumentNullException("data");

        // An exact type match is required, so subclasses and other IAttachedMonitor
        // implementations are rejected.
        if (!(data.GetType().Equals(typeof(IAttachedMonitorImpl))))
            throw new ApplicationException("Unknown serialized type");

        return (IAttachedMonitor) data;
    }
    
    
    /// <summary>
    /// Class representing a Windows monitor.
    /// </summary>
    [Serializable]
    private class IAttachedMonitorImpl : IAttachedMonitor
    {
        public IAttachedMonitorImpl(IAttachedDisplay display)
        {
            if (display == null)
                throw new ArgumentNullException("display");

            this.mDisplay = display;

            // Validating at construction makes FromDisplay throw ApplicationException for a
            // display that is already invalid.
            Validate();
        }

        public override string ToString()
        {
            return mDisplay.ToString();
        }
        
        public override bool Equals(object src)
        {
            // Any IAttachedMonitor may compare equal. Another instance of this class is compared
            // by display directly, while a foreign implementation must be valid and its
            // AttachedDisplay must equal ours.
            if (src == null || !(src is IAttachedMonitor))
                return false;

            IAttachedMonitorImpl otherImpl = src as IAttachedMonitorImpl;
            if (otherImpl != null)
                return mDisplay.Equals(otherImpl.mDisplay);

            IAttachedMonitor other = (IAttachedMonitor) src;
            if (!other.Valid)
                return false;
            return mDisplay.Equals(other.AttachedDisplay);
        }

        public override int GetHashCode()
        {
            // Hashing the display keeps hashes consistent with the display-based Equals.
            return mDisplay.GetHashCode();
        }


        #region IMonitor Members

        bool IDevice.Valid
        {
            get
            {
                return mDisplay.Valid;
            }
        }

        IAttachedDisplay IAttachedMonitor.AttachedDisplay
        {
            get
            {
                Validate();

                return mDisplay;
            }
        }


        string IAttachedMonitor.Name
        {
            get 
            {
                Validate();

                // Name, Description, DeviceId and DeviceKey each come from a fresh enumeration, so
                // two reads can differ if the monitor's attachment changes in between.
                return InternalDisplayDevice.DeviceName;
            }
        }

        string IAttachedMonitor.Description
        {
            get 
            {
                Validate();

                return InternalDisplayDevice.DeviceString;
            }
        }

        string IAttachedMonitor.DeviceId
        {
            get 
            {
                Validate();

                return InternalDisplayDevice.DeviceID;
            }
        }

        string IAttachedMonitor.DeviceKey
        {
            get 
            {
                Validate();

                return InternalDisplayDevice.DeviceKey; 
            }
        }

        #endregion

        // Use this to cast to the interface IAttachedMonitor, to access the "IAttachedMonitor." prefix
        // by hiding IDevice's Validate method.
        private IAttachedMonitor ThisIAttachedMonitor { get { return this; } }

        private void Validate()
        {
            // Throws, with the display's text in the message, once the display has become invalid.
            if (!ThisIAttachedMonitor.Valid)
                throw new ApplicationException("Invalid monitor: " + this);
        }

        /// <summary>
        /// Computes a DISPLAY_DEVICE for this Monitor containing interesting information about it.
        /// </summary>
        private Win32Display.DISPLAY_DEVICE InternalDisplayDevice
        {
            get
            {
                Validate();

                Win32Display.DISPLAY_DEVICE device = new Win32Display.DISPLAY_DEVICE();
                // Win32 requires cb to hold the structure size before EnumDisplayDevices fills it
                // in.
                device.cb = System.Runtime.InteropServices.Marshal.SizeOf(device);

                // Passing the adapter name enumerates its monitors by index. The loop ends when
                // the call returns false, and the first monitor flagged as attached to the desktop
                // wins.
                for (int i = 0; Win32Display.EnumDisplayDevices(mDisplay.Name, i, ref device, 0); i++)
                {
                    if ((device.StateFlags & Win32Display.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) == Win32Display.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP)
                        return device;
                }

                // Reached when no monitor of this adapter is attached to the desktop, including
                // when the adapter has no monitors.
                throw new ApplicationException("Unable to find Win32.DISPLAY_DEVICE structure for this AttachedMonitor");
            }
        }

        private IAttachedDisplay mDisplay;
    }
}
}
