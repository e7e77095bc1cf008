/*
 * Returns the per-user folder named Matrox under the local application data path, creating the
 * data folder and the Matrox folder when they are missing. PowerDeskRoot and CurrentPowerDesk
 * chain PowerDesk and 8.0x below it. Every property read touches the file system again, and
 * CreateSubdirectory returns an existing folder rather than failing.
 */
using System;
using System.IO;

namespace Matrox.PowerDesk
{
	public class UserDirectories
	{
		public static DirectoryInfo Root
		{
			get
			{
				DirectoryInfo	vRoot = new DirectoryInfo( Environment.GetFolderPath( System.Environment.SpecialFolder.LocalApplicationData ) );
				DirectoryInfo	vMatroxDirectory = null;

				// Outside Windows the local application data folder of a new user may not exist yet.
				vRoot.Create();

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
