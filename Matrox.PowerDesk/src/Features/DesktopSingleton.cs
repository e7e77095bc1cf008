/*
 * Returns one shared IDesktop per adapter and output pair through Singleton.GetInstance.
 * CreateDesktop runs only when nothing is stored under the key built from their string forms.
 */
using System;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.Features
{
	public sealed class DesktopSingleton
	{
		private DesktopSingleton ()
		{
		}

		public static IDesktop GetInstance ( IPowerDeskCompatibleAdapter adapter, IAttachedOutput output )
		{
			if ( adapter == null )
			{
				throw new ArgumentNullException ( "adapter" );
			}
			if ( output == null )
			{
				throw new ArgumentNullException ( "output" );
			}

			// Create unique identifier
			string uniqueId = typeof ( IDesktop ).ToString () + 
				adapter.ToString () + 
				output.ToString ();

			// The pair is nested in an outer array, and CreateDesktop reads adapter and output
			// from args[0] and args[1].
			return (IDesktop) Singleton.GetInstance ( uniqueId , new SingletonCreator ( CreateDesktop ) , 
				new object[] { new object[] { adapter , output } } );
		}

		#region Singleton Creator

		/// <summary>
		/// Creates a desktop object in specific cases for the singleton.
		/// </summary>
		/// <param name="args">IPowerDeskCompatibleAdapter, IAttachedOutput</param>
		/// <returns></returns>
		public static MarshalByRefObject CreateDesktop ( object [] args )
		{			
			// Unpacks in the order GetInstance packed. Desktop.FromOutput returns an IDesktopImpl,
			// which derives from MarshalByRefObject.
			return (MarshalByRefObject) Desktop.FromOutput  ( 
				(IPowerDeskCompatibleAdapter)args[0] ,
				(IAttachedOutput)args[1] );
		}

		#endregion
	}
}
