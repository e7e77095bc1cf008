/*
 * Describes one way of cabling displays to the adapter: counts of DVI, CRT, TV and HDTV
 * connections plus a picture and a localized description. The static All property builds the fixed
 * catalogue on first use and caches it. Equality and hashing use the four counts and the
 * description, and ignore the image.
 */
#region Using directives

using System;
using System.Drawing;
using System.Reflection;
using Matrox.ResourceManagement;

#endregion

namespace Matrox.PowerDesk.SetupWizard
{
	[Serializable]
	public class ConnectionDiagram
	{

		#region Members 

		String mDescription;
		/// <summary>
		/// Stays null until All is first read, then holds the catalogue for every later read.
		/// </summary>
		static ConnectionDiagram[] mAll = null;
		#endregion

		#region Properties

		/// <summary>
		/// All the known connection diagrams.
		/// </summary>
		public static ConnectionDiagram[] All
		{
			get 
			{
				// Images and strings load only once, so the descriptions keep the text the string
				// manager returned on the first access.
				if (mAll == null)
				{
					Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

					// Arguments follow the constructor order DVI, CRT, TV, HDTV, so (1, 2, 0, 0)
					// is one DVI and two CRT connections. Every entry has an HDTV count of 0, and
					// images come from the executing assembly's resources by file name.
					mAll = new ConnectionDiagram[]
					{
						new ConnectionDiagram(0, 1, 0, 0, SolvitraResourceReader.ReadImage(assembly, "OneMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT")),
						new ConnectionDiagram(1, 0, 0, 0, SolvitraResourceReader.ReadImage(assembly, "OneFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI")),
						new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(assembly, "TwoMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_1DONGLE_1YCABLE")),
						new ConnectionDiagram(0, 1, 1, 0, SolvitraResourceReader.ReadImage(assembly, "OneMonitorPlusTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT_TV")),
						new ConnectionDiagram(1, 1, 0, 0, SolvitraResourceReader.ReadImage(assembly, "OneMonitorPlusFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_CRT")),
						new ConnectionDiagram(1, 0, 1, 0, SolvitraResourceReader.ReadImage(assembly, "OneFlatPlusTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_TV")),
						new ConnectionDiagram(2, 0, 0, 0, SolvitraResourceReader.ReadImage(assembly, "TwoFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2DVI")),
						new ConnectionDiagram(0, 2, 1, 0, SolvitraResourceReader.ReadImage(assembly, "TwoMonitorPlusTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_TV")),
						new ConnectionDiagram(0, 3, 0, 0, SolvitraResourceReader.ReadImage(assembly, "ThreeMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.3CRT")),
						new ConnectionDiagram(1, 1, 1, 0, SolvitraResourceReader.ReadImage(assembly, "MonitorFlatTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_CRT_TV")),
						new ConnectionDiagram(1, 2, 0, 0, SolvitraResourceReader.ReadImage(assembly, "TwoMonitorPlusFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_2CRT")),
					};
				}
				return mAll;
			}
		}

		/// <summary>
		/// The image.
		/// </summary>
		public readonly Image Image;

		/// <summary>
		/// The number of dvi connection.
		/// </summary>
		public readonly int DviCount;

		/// <summary>
		/// The number of crt connection.
		/// </summary>
		public readonly int CrtCount;

		/// <summary>
		/// The number of tv connection.
		/// </summary>
		public readonly int TvCount;

		/// <summary>
		/// The number of HDTv connection.
		/// </summary>
		public readonly int HDTvCount;
		#endregion

		#region Constructor

		/// <summary>
		///		Prevent from being constructed.
		/// </summary>
		internal ConnectionDiagram(int dviCount, int crtCount, int tvCount, int hdtvCount,  Image image, String description)
		{
			// Counts and image are readonly fields, so they are fixed once set here.
			mDescription = description;
			Image = image;
			DviCount = dviCount;
			CrtCount = crtCount;
			TvCount = tvCount;
			HDTvCount = hdtvCount;
		}
		#endregion

		/// <summary>
		/// Retreive the component description.
		/// </summary>
		public override string ToString()
		{
			// Controls that show items through ToString display this localized text.
			return mDescription;
		}

		#region Object overloads

		public override bool Equals(object obj)
		{
			// Any object that is not a ConnectionDiagram, including null, becomes null here and
			// makes the result false.
			ConnectionDiagram otherConnectionDiagram = obj as ConnectionDiagram;

			return
				otherConnectionDiagram != null &&
				DviCount == otherConnectionDiagram.DviCount &&
				CrtCount == otherConnectionDiagram.CrtCount &&
				TvCount == otherConnectionDiagram.TvCount &&
				HDTvCount == otherConnectionDiagram.HDTvCount &&
				mDescription == otherConnectionDiagram.mDescription;
		}

		public override int GetHashCode()
		{
			// Equal diagrams always give equal hashes. Different count sets can collide: (1, 2, 0,
			// 0) gives 1 ^ 2 = 3, as does (0, 3, 0, 0), so Equals has to tell them apart.
			return
				DviCount ^
				CrtCount ^
				TvCount ^
				HDTvCount ^
				mDescription.GetHashCode();
		}
		#endregion
	}
}
