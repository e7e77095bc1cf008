/*
 * Lists plugin assemblies: DLLs found in the executable's folder that carry
 * PowerDeskRequiredVersionAttribute with a required version no higher than the running version.
 */
namespace Matrox.PowerDesk
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Collections;
    using Matrox.PowerDesk.Plugins;

    public class PowerDeskPlugins
    {
        public static DirectoryInfo[] PluginsDirectories
        {
            get
            {
                // The executable's own folder is the only directory searched.
                FileInfo info = new FileInfo(Application.ExecutablePath);
                return new DirectoryInfo[] {info.Directory};
            }
        }

        public static Assembly[] Plugins
        {
            get
            {
                return GetPowerDeskPlugins(PluginsDirectories);
            }            
        }

        /// <summary>
        /// Both empty cases return a new empty array rather than null.
        /// </summary>
        private static Assembly[] GetPowerDeskPlugins(DirectoryInfo[] directories)
        {
            Assembly[] pluginAssemblies = PluginFinder.Find(directories, true, "*.dll");
            if (pluginAssemblies.Length == 0)
                return new Assembly[] {};

            ArrayList temp = new ArrayList();
            Assembly[] attributed = PluginFinder.FilterByAttribute(pluginAssemblies, typeof(PowerDeskRequiredVersionAttribute));
            if (attributed.Length == 0)
                return new Assembly[] {};

            // The version compared is that of the assembly Assembly.GetCallingAssembly reports.
            // For example, with version 2.1, a plugin requiring 2.0 is kept and one requiring 3.0
            // is dropped.
            Version powerDeskVersion = Assembly.GetCallingAssembly().GetName().Version;
            foreach (Assembly assembly in attributed)
                foreach (PowerDeskRequiredVersionAttribute version in assembly.GetCustomAttributes(typeof(PowerDeskRequiredVersionAttribute), false))
                    if (powerDeskVersion >= version.Version)
                        temp.Add(assembly);

            return (Assembly[])temp.ToArray(typeof(Assembly));
        }
    }
}
