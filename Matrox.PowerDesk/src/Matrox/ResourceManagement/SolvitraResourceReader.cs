/*
 * Opens embedded manifest resources from an assembly by name, ignoring case, and builds images or
 * icons from them. Read first tries an exact name match, then a name ending in a dot followed by
 * the requested name, and throws when neither pass finds anything. ReadImage and ReadIcon both go
 * through Read.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.IO;


namespace Matrox.ResourceManagement
{
    public sealed class SolvitraResourceReader
    {
        private SolvitraResourceReader()
        {
        }

        public static Stream Read(Assembly fromAssembly, string resourceName)
        {
            if (fromAssembly == null)
                throw new ArgumentNullException("fromAssembly");

            if (resourceName == null)
                throw new ArgumentNullException("resourceName");

            // Both passes compare lower-cased invariant-culture forms, so "Logo.PNG" and
            // "logo.png" are treated as the same name.
            string[] resourceNames = fromAssembly.GetManifestResourceNames();

            //
            // 1st: Locate a resource which matches the given resourceName
            //
            foreach (string name in resourceNames)
                if (name.ToLower(System.Globalization.CultureInfo.InvariantCulture).Equals(resourceName.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                    return fromAssembly.GetManifestResourceStream(name);
            
            //
            // 2nd: Locate a resource which ends with .{resourceName}
            //
            string toFind = "." + resourceName.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            // Suffix pass: "logo.png" matches "Res.Images.logo.png" because that name ends with
            // ".logo.png". When several names match, the first in manifest order wins.
            foreach (string name in resourceNames)
                if (name.ToLower(System.Globalization.CultureInfo.InvariantCulture).EndsWith(toFind))
                    return fromAssembly.GetManifestResourceStream(name);


            throw new ApplicationException(
                "Unable to load resource \"" + resourceName + "\" from the \"" +
                fromAssembly.FullName + "\" assembly.  Either the resource is not there or the resource " +
                "could not be loaded.");
        }

        public static Image ReadImage(Assembly fromAssembly, string resourceName)
        {
            // The stream stays open because an image built by Image.FromStream needs its stream
            // for as long as the image lives.
            return Image.FromStream(Read(fromAssembly, resourceName));
        }

        public static Icon ReadIcon(Assembly fromAssembly, string resourceName)
        {
            // The stream is disposed once the Icon has been constructed from it.
            using (Stream stream = Read(fromAssembly, resourceName))
            {
                return new Icon(stream);
            }
        }
    }
}
