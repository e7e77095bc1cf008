/*
 * Does the same lookup as UserDirectories, but under the machine-wide common application data
 * folder. Here that folder is used as found, without creating it first. PowerDeskRoot and
 * CurrentPowerDesk create PowerDesk and 8.0x below the Matrox folder on each read.
 */
using System;
using System.IO;

namespace Matrox.PowerDesk
{
	public class UserSharedDirectories
	{
		public static DirectoryInfo Root
		{
			get
			{
				DirectoryInfo	vRoot = new DirectoryInfo( Environment.GetFolderPath( System.Environment.SpecialFolder.CommonApplicationData ) );
				DirectoryInfo	vMatroxDirectory = null;

				foreach( DirectoryInfo vCurrentDirectory in vRoot.GetDirectories( "Matrox" ) )
				{
					if( vCurrentDirectory.Name == "Matrox" )
					{
						vMatroxDirectory = vCurrentDirectory;
						break;
					}
				}

				if ( vMatroxDirectory == null )
				{
					vMatroxDirectory = vRoot.CreateSubdirectory( "Matrox" );
				}

				return vMatroxDirectory;
			}
		}

		public static DirectoryInfo PowerDeskRoot
		{
			get
			{
				return Root.CreateSubdirectory( "PowerDesk" );
			}
		}

		public static DirectoryInfo CurrentPowerDesk
		{
			get
			{
				return PowerDeskRoot.CreateSubdirectory( "8.0x" );
			}
		}
	}
}
