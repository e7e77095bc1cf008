/*
 * Catalog of output connection diagrams, each pairing counts of DVI, CRT, TV and HDTV outputs with
 * an image and a localized description. All builds the eleven entries on its first read and caches
 * them in the static mAll. Equality and hashing use the counts and the description, not the image.
 */
using System;
using System.Drawing;
using System.Reflection;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Describes a connection diagram.
	/// </summary>
	/// <remarks>Serialization is needed for .NET remoting between wizard and wizard panel</remarks>
	[Serializable]
	public class ConnectionDiagram
	{
		/// <summary>
		/// A list of diagrams.
		/// </summary>
		public static ConnectionDiagram[] All
		{
			get
			{
				// The descriptions are read from StaticManagers.StringManager when the list is
				// built, so they keep the language in effect at that first read. mAll is static
				// and is not part of the serialized state, so each side builds its own list.
				if (mAll == null)
				{
					Assembly oAssembly = Assembly.GetExecutingAssembly();

					mAll = new ConnectionDiagram[] {
							new ConnectionDiagram (0, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.OneMonitor,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT")),
							new ConnectionDiagram (1, 0, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.OneFlat,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI")),
							new ConnectionDiagram (0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitor,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_1DONGLE_1YCABLE")),
							new ConnectionDiagram (0, 1, 1, 0, Matrox.PowerDesk.UI.Properties.Resources.OneMonitorPlusTV,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT_TV")),
							new ConnectionDiagram (1, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.OneMonitorPlusFlat,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_CRT")),
							new ConnectionDiagram (1, 0, 1, 0, Matrox.PowerDesk.UI.Properties.Resources.OneFlatPlusTV,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_TV")),
							new ConnectionDiagram (2, 0, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoFlat,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2DVI")),
							new ConnectionDiagram (0, 2, 1, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitorPlusTV,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_TV")),
							new ConnectionDiagram (0, 3, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.ThreeMonitor,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.3CRT")),
							new ConnectionDiagram (1, 1, 1, 0, Matrox.PowerDesk.UI.Properties.Resources.MonitorFlatTV,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_CRT_TV")),
							new ConnectionDiagram (1, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitorPlusFlat,
								StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_2CRT")),
							};
				}

				return mAll;
			}
		}

		/// <summary>
		/// Internal, so diagrams are created only inside this assembly.
		/// </summary>
		internal ConnectionDiagram (int dviCount, int crtCount, int tvCount, int hdtvCount, Image image, string description)
		{
			mDescription = description;
			Image = image;
			DviCount = dviCount;
			CrtCount = crtCount;
			TvCount = tvCount;
			HDTvCount = hdtvCount;
		}

        #region Members
        private static ConnectionDiagram[] mAll;
        private string mDescription;

        public readonly Image Image;
		public readonly int DviCount;
		public readonly int CrtCount;
		public readonly int TvCount;
		public readonly int HDTvCount;
        #endregion
        #region Overrides

        public override string ToString()
		{
			return mDescription;
		}

        public override bool Equals(object obj)
		{
			ConnectionDiagram otherDiagram = obj as ConnectionDiagram;
            // The image is not compared, so two diagrams with equal counts and text are equal even
            // if their images differ.
            return (otherDiagram != null
                && (DviCount == otherDiagram.DviCount)
                && (CrtCount == otherDiagram.CrtCount)
                && (TvCount == otherDiagram.TvCount)
                && (HDTvCount == otherDiagram.HDTvCount)
                && (mDescription == otherDiagram.mDescription));
		}

        public override int GetHashCode()
        {
            // Example: counts 1, 1, 0, 0 XOR to 0, leaving only the description's hash. A null
            // description would throw here.
            return DviCount ^ CrtCount ^ TvCount ^ HDTvCount ^ mDescription.GetHashCode();
        }
        #endregion
    }
}
