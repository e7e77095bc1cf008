/*
 * Holds one shared ResourceManager for the SolleNix.Strings resources embedded in this assembly,
 * created when the type first loads.
 */
using System.Reflection;
using System.Resources;

namespace SolleNix
{
	/// <include file="docs.xml" path="//CodeDoc/Class[@name='StaticManagers']/*" />
    public class StaticManagers
	{
		public static ResourceManager StringManager = new ResourceManager (typeof (SolleNix.StaticManagers).Namespace + ".Strings", typeof (SolleNix.StaticManagers).Assembly);
	}
}
