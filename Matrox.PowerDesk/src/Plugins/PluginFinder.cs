using System;
using System.IO;
using System.Reflection;
using System.Collections;
namespace Matrox.PowerDesk.Plugins
{
	/// <summary>
	/// This class scans a set of directories for assemblies.  If required, it will filter the resulting assemblies by a class attribute.
	/// </summary>
	public class PluginFinder
	{

		/// <summary>
		/// This function loads a set of assemblies from a set of directories and an optional subset of file spec.  If no file sec is given, all .dll files will be loaded.
		/// </summary>
		/// <param name="directories">List of folders, from which the function will load assemblies</param>
		/// <param name="scanSubDirs">Sets whether the directories are only the ones passed or if it includes all subdirectories as well</param>
		/// <param name="fileNameFilter">A filter on the files to be found.</param>
		/// <returns>Assemblies found in the specified directories.</returns>
		/// <remarks> 
		/// This function takes in the DirectoryInfo of the directories to scan and returns an array of the assemblies 
		/// </remarks>
		public static Assembly[] Find(DirectoryInfo[] directories, bool scanSubDirs, string fileNameFilter)
		{
			// The name checks below skip satellite resource assemblies and a fixed set of
			// libraries, so none of these is ever loaded.
			FileInfo[] files = FindFiles.Find(directories, scanSubDirs,fileNameFilter);
			ArrayList assemblies = new ArrayList();
			foreach (FileInfo file in files)
			{
				// A file that fails to load, for example a native DLL or a corrupt image, is
				// skipped with nothing logged.
				try
				{
                    if (!file.Name.EndsWith(".resources.dll")
                    && !file.Name.Contains("3DAppHook.dll")
                    && !file.Name.Contains("Hooks.dll")
                    && !file.Name.Contains("PDeskPage.dll")
                    && !file.Name.Contains("EscEmulator.dll"))
					{
						assemblies.Add(Assembly.LoadFrom(file.FullName));
                    }
				}
				catch
				{}
			}
			return (Assembly[])assemblies.ToArray(typeof(Assembly));
		}

		/// <summary>
		/// The purpose of this function is to return an array of assemblies that match a certain custom attribute.
		/// </summary>
		/// <param name="assemblies">Typically, a result from the Find(DirectoryInfo[] directories, bool scanSubDirs, string fileNameFilter) method.</param>
		/// <param name="attribute">A Class's CustomAttribute.</param>
		/// <returns>Array of assemblies containing classes with CustomAttribute attribute.</returns>
		public static Assembly[] FilterByAttribute(Assembly[] assemblies, Type attribute)
		{
			ArrayList returnAssemblies = new ArrayList();
			foreach(Assembly assembly in assemblies)
			{
				try
				{
					// Passing false for inherit means only attributes declared directly on the
					// assembly count.
					if(assembly.IsDefined(attribute, false))
					{
						returnAssemblies.Add(assembly);
					}
				}
				catch(Exception e)
				{
					Log.WriteException(e);
				}
			}
			return (Assembly[])returnAssemblies.ToArray(typeof(Assembly));
		}

		/// <summary>
		/// This function takes an array of types and an atribute as input and returns an array of types that are defined with the specified attribute.
		/// </summary>
		/// <param name="types">An array of type to verify if they are defined with the given attributes.</param>
		/// <param name="attribute">The attribute used as a search criterion.</param>
		/// <returns>An array of types extracted from the types passed in argument only if they are defined with the specified attribute type.</returns>
		public static Type[] GetTypesByAttribute(Type[] types, Type attribute)
		{
			if (types == null)
			{
				throw new ArgumentNullException("types");
			}
			// Duplicates are removed first so a type passed twice appears only once in the result.
			types = (Type[])ListAlgos.Unique(types).ToArray( typeof(Type) );
			ArrayList returnTypes = new ArrayList();
			foreach (Type type in types)
			{
				try
				{
					// inherit is false, so a type whose base class carries the attribute but which
					// does not declare it itself is left out.
					if (type.IsDefined(attribute, false))
					{
						returnTypes.Add(type);
					}
				}
				catch (Exception e)
				{
					Log.WriteException(e); 
				}
			}
			return (Type[])returnTypes.ToArray(typeof(Type));
		}

		/// <summary>
		/// This function takes an array of assemblies and an atribute as input and returns an array of types that are defined with the specified attribute.
		/// </summary>
		/// <param name="assemblies">An array of assembly to verify if they as types are defined with the given attributes.</param>
		/// <param name="attribute">The attribute used as a search criterion.</param>
		/// <returns>An array of types extracted from the assemblies passed in argument only if they are defined with the specified attribute type.</returns>
		public static Type[] GetTypesByAttribute(Assembly[] assemblies, Type attribute)
		{
			if(assemblies == null)
			{
				throw new ArgumentNullException("assemblies");
			}
			ArrayList returnTypes = new ArrayList();
			assemblies = (Assembly[])ListAlgos.Unique(assemblies).ToArray( typeof(Assembly) );
			foreach(Assembly assembly in assemblies)
			{
				try
				{
					// GetTypes can throw, for example ReflectionTypeLoadException when a
					// dependency is missing. That assembly then contributes nothing, is logged,
					// and scanning continues.
					returnTypes.AddRange(GetTypesByAttribute(assembly.GetTypes(), attribute));					
				}
				catch(Exception e)
				{
					Log.WriteException(e);
				}
			}
			return (Type[])returnTypes.ToArray(typeof(Type));
		}

		/// <summary>
		/// This function takes an array of types and an interface as input and returns an array of types that implements the specified interface.
		/// </summary>
		/// <param name="types">An array of type to verify if they implements the given interface.</param>
		/// <param name="requiredInterface">The interface that should be implemented by the types.</param>
		/// <returns>An array of types extracted from the types passed in argument only if they implement the specified interface.</returns>
		public static Type[] GetTypesByInterface(Type[] types, Type requiredInterface)
		{
			if(types == null)
			{
				throw new ArgumentNullException("types");
			}
			types = (Type[])ListAlgos.Unique(types).ToArray( typeof(Type) );
			ArrayList returnTypes = new ArrayList();
			foreach(Type type in types)
			{
			    Type[] allTypes = type.GetInterfaces();
			    foreach(Type anInterface in allTypes)
			    {
			        // GetInterfaces includes interfaces that are inherited, so a type whose base
			        // class implements the interface is also included.
			        if(anInterface.Equals(requiredInterface))
			        {
			            returnTypes.Add(type);
			            break;
			        }
			    }
			}
			return (Type[])returnTypes.ToArray(typeof(Type));
		}

		/// <summary>
		/// This function takes an array of assemblies and an interface as input and returns an array of types that implements the specified interface.
		/// </summary>
		/// <param name="assemblies">An array of assembly to verify the types they contain  if they implement the given interface.</param>
		/// <param name="requiredInterface">The interface that should be implemented by the types defined the assemblies.</param>
		/// <returns>An array of types extracted from the assemblies passed in argument only if they implement the specified interface.</returns>
		public static Type[] GetTypesByInterface(Assembly[] assemblies, Type requiredInterface)
		{
			if(assemblies == null)
			{
				throw new ArgumentNullException("assemblies");
			}
			ArrayList returnTypes = new ArrayList();
			assemblies = (Assembly[])ListAlgos.Unique(assemblies).ToArray( typeof(Assembly) );
			foreach(Assembly assembly in assemblies)
			{
				try
				{
					// Same rule as above: when GetTypes fails, the assembly is logged and skipped.
					returnTypes.AddRange(GetTypesByInterface(assembly.GetTypes(), requiredInterface));					
				}
				catch(Exception e)
				{
					Log.WriteException(e);
				}
			}
			return (Type[])returnTypes.ToArray(typeof(Type));
		}
	}
}
