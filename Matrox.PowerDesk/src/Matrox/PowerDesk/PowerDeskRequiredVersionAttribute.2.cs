/*
 * Assembly-level attribute that stores a required version, built from a string or from two to four
 * integer parts, and exposes it read-only.
 */
using System;

namespace Matrox.PowerDesk
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class PowerDeskRequiredVersionAttribute : Attribute
    {
        private Version mVersion;

        public PowerDeskRequiredVersionAttribute(string version)
        {
            // System.Version throws on a null, malformed or negative-component string such as
            // "8.x".
            mVersion = new Version(version);
        }

        public PowerDeskRequiredVersionAttribute(Int32 major, Int32 minor)
        {
            // Build and Revision stay -1 here, so (8, 0) gives 8.0.
            mVersion = new Version(major, minor);
        }

        public PowerDeskRequiredVersionAttribute(Int32 major, Int32 minor, Int32 build)
        {
            mVersion = new Version(major, minor, build);
        }

        public PowerDeskRequiredVersionAttribute(Int32 major, Int32 minor, Int32 build, Int32 revision)
        {
            mVersion = new Version(major, minor, build, revision);
        }

        public Version Version
        {
            get
            {
                return mVersion;
            }
        }
    }
}
