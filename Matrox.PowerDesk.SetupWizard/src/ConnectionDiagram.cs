/*
 * Holds the fixed table of supported display connection setups, each a count of DVI, CRT, TV and
 * HDTV outputs paired with a picture and a localized description. The table is built once on first
 * read of All and shared by every caller afterwards. Images come from this assembly's embedded
 * resources, and descriptions come from string keys. Two diagrams are equal when their counts and
 * description match, and the picture is ignored.
 */
using System.Reflection;
using System.Drawing;

namespace Matrox.PowerDesk.SetupWizard
{
	public class ConnectionDiagram
	{
		static ConnectionDiagram[] mAll;
		/// <summary>
		/// The array is created on the first get and stored in mAll, so every later call returns
		/// the same instances. Callers that modify an element of the returned array change it for
		/// everyone.
		/// </summary>
		public static ConnectionDiagram[] All
		{
			get
			{
				if (mAll == null)
				{
					Assembly current = Assembly.GetExecutingAssembly();
					// Constructor arguments are in the order DVI, CRT, TV, HDTV. For example, the
					// OneMonitorPlusFlat entry is (1, 1, 0, 0): one flat panel and one monitor.
					// Every entry here passes 0 for HDTV.
					mAll = new ConnectionDiagram[] {
						new ConnectionDiagram(0, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "OneMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT")),
						new ConnectionDiagram(1, 0, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "OneFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI")),
						new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "TwoMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_1DONGLE_1YCABLE")),
						new ConnectionDiagram(0, 1, 1, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "OneMonitorPlusTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT_TV")),
						new ConnectionDiagram(1, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "OneMonitorPlusFlat.bmp"),StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_CRT")),
						new ConnectionDiagram(1, 0, 1, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "OneFlatPlusTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_TV")),
						new ConnectionDiagram(2, 0, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "TwoFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2DVI")),
						new ConnectionDiagram(0, 2, 1, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "TwoMonitorPlusTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_TV")),
						new ConnectionDiagram(0, 3, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "ThreeMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.3CRT")),
						new ConnectionDiagram(1, 1, 1, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "MonitorFlatTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_CRT_TV")),
						new ConnectionDiagram(1, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(current, "TwoMonitorPlusFlat.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DVI_2CRT")),
					};
				}
				return mAll;
			}
		}

		
		/// <summary>
		/// Shown only through ToString and used in Equals and GetHashCode.
		/// </summary>
		string mDescription;
		public readonly Image Image;
		public readonly int DviCount;
		public readonly int CrtCount;
		public readonly int TvCount;
		public readonly int HDTvCount;
		/// <summary>
		/// Internal, so code outside this assembly can only use the instances listed in All.
		/// </summary>
		internal ConnectionDiagram(int dviCount, int crtCount, int tvCount, int hdtvCount, Image image, string description)
		{
			mDescription = description;
			this.Image = image;
			DviCount = dviCount;
			CrtCount = crtCount;
			TvCount = tvCount;
			HDTvCount = hdtvCount;
		}
	
		/// <summary>
		/// Returns the localized description, so a control that displays items through ToString
		/// shows this text.
		/// </summary>
		public override string ToString()
		{
			return mDescription;
		}
		/// <summary>
		/// Image is left out, so two diagrams with the same counts and description are equal even
		/// if their pictures differ.
		/// </summary>
		public override bool Equals(object obj)
		{
			ConnectionDiagram other = obj as ConnectionDiagram;
			return other != null && 
					this.DviCount == other.DviCount &&
					this.CrtCount == other.CrtCount &&
					this.TvCount == other.TvCount &&
					this.HDTvCount == other.HDTvCount &&
					this.mDescription == other.mDescription;
		}
		/// <summary>
		/// The counts alone collide under XOR. For example, (1, 2, 0, 0) gives 1^2 = 3, and (0, 3,
		/// 0, 0) gives 3 as well. The description hash is what separates those entries.
		/// </summary>
		public override int GetHashCode()
		{
			return this.DviCount ^ this.CrtCount ^ this.TvCount ^ this.HDTvCount ^ this.mDescription.GetHashCode();
		}
	}
}
