using System;

namespace Matrox.PowerDesk.Devices
{
    /// <summary>
    /// The Driver Package Type indicated during the Driver Packaging. 
    /// </summary>
    public enum DriverPackageType
    {
        /// <summary>
        /// The device driver is a Generic Instance.
        /// </summary>
        Generic = 1,

        /// <summary>
        /// The device driver is a Medical Instance.
        /// </summary>
        Medical = 2,
    }
}
