/*
 * Opens an embedded manifest resource of an assembly by name, ignoring case, and builds an Image
 * or Icon from it. Read first tries an exact name, then any resource ending with a dot plus the
 * given name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SolleNix
{
    public class SolvitraNonLocalizedResourceReader
    {
        public static Stream Read(Assembly assembly, string resourceName)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }

            string[] resList = assembly.GetManifestResourceNames();
            foreach (string resName in resList)
            {
                if (resName.ToLower().Equals(resourceName.ToLower()))

                {
                    return assembly.GetManifestResourceStream(resName);
                }
            }
            // Example: "logo.ico" matches "Some.Namespace.logo.ico", while the leading dot keeps
            // "biglogo.ico" from matching; the first match in manifest order wins.
            string ending = "." + resourceName.ToLower();
            foreach (string resName in resList)
            {
                if (resName.ToLower().EndsWith(ending))
                {
                    return assembly.GetManifestResourceStream(resName);
                }
            }
            // Neither pass matched, so the lookup fails with an exception rather than returning
            // null.
            throw new ApplicationException("Unable to load resource \"" + resourceName + "\" from the \"" +
                                           assembly.FullName + "\" assembly.  Either the resource is not there or the resource could not be loaded.");
        }

        public static Image ReadImage(Assembly assembly, string imageName)
        {
            return Image.FromStream(Read(assembly, imageName));
        }

        public static Icon ReadIcon(Assembly assembly, string imageName)
        {
            using (Stream stream = Read(assembly, imageName))
            {
                return new Icon(stream);
            }
        }
    }
}
