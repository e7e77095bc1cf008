/*
 * Holds one required version, built by whichever constructor is used and only readable afterward
 * through the Version property.
 */
using System;

namespace Matrox.PowerDesk {
    /// <summary>
    /// Only assemblies can carry it, and because AllowMultiple defaults to false, each assembly can
    /// carry it at most once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class PowerDeskRequiredVersionAttribute : Attribute {
        System.Version mVersion;

        public PowerDeskRequiredVersionAttribute(string version) {
            // A null or malformed string throws when the attribute is read back through
            // reflection, not when it is declared.
            mVersion = new System.Version(version);
        }

        public PowerDeskRequiredVersionAttribute(int major, int minor) {
            // The build and revision parts read as -1, so 2.1 compares lower than 2.1.0. Negative
            // numbers throw ArgumentOutOfRangeException.
            mVersion = new Version(major, minor);
        }

        public PowerDeskRequiredVersionAttribute(int major, int minor, int build) {
            mVersion = new Version(major, minor, build);

        }

        public PowerDeskRequiredVersionAttribute(int major, int minor, int build, int revision) {
            mVersion = new Version(major, minor, build, revision);
        }

        public System.Version Version {
            get { return mVersion; }
        }
    }
}
