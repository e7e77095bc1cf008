/*
 * Describes a fixed set of monitor mixes, each counting DVI, CRT, TV and HDTV monitors, and pairs
 * every monitor with a normal and a highlighted picture. The eight pictures are loaded once by the
 * static constructor and shared by all instances, so each instance's image lists only hold
 * references to them. All builds the table of combinations on first access. Two combinations are
 * equal when all four counts match.
 */
using System;
using System.Drawing;

namespace Matrox.PowerDesk.SetupWizard {
  //This class implements the Flyweight pattern in case of a great number of
  //monitor combinations
  internal class MonitorCombination {
    #region Monitor images
    private static Image mDviImage;
    private static Image mDviImageHot;

    private static Image mCrtImage;
    private static Image mCrtImageHot;

    private static Image mTvImage;
    private static Image mTvImageHot;

    private static Image mHDTvImage;
    private static Image mHDTvImageHot;

    /// <summary>
    /// Runs before any instance is created, so BuildImageList always finds the shared images
    /// already loaded.
    /// </summary>
    static MonitorCombination() {
      System.Reflection.Assembly thisAssem = System.Reflection.Assembly.GetExecutingAssembly();

      mDviImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "dvi_monitor.PNG");
      mDviImageHot = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "dvi_monitor.hot.png");

      mCrtImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "monitor.png");
      mCrtImageHot = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "monitor.hot.png");

      mTvImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "television.png");
      mTvImageHot = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "television.hot.png");

      mHDTvImage = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "HDTV.png");
      mHDTvImageHot = Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(thisAssem, "HDTV.hot.png");
    }
    #endregion


    private static MonitorCombination[] mAll = null;

    /// <summary>
    /// The table is created once and then reused. Because the constructor is private, these entries
    /// are the only instances, although Equals still compares by counts rather than by identity.
    /// </summary>
    public static MonitorCombination[] All {
      get {
        if (mAll == null) {
          mAll = new MonitorCombination[]
						{
							new MonitorCombination(1, 0, 0, 0), //0
							new MonitorCombination(0, 1, 0, 0), //1
							new MonitorCombination(2, 0, 0, 0), //2
							new MonitorCombination(0, 2, 0, 0), //3
							new MonitorCombination(1, 1, 0, 0), //4
							new MonitorCombination(1, 0, 1, 0), //5
							new MonitorCombination(0, 1, 1, 0), //6
							new MonitorCombination(1, 0, 0, 1), //7
							new MonitorCombination(0, 1, 0, 1), //8
							new MonitorCombination(0, 3, 0, 0), //9
							new MonitorCombination(1, 2, 0, 0), //10
							new MonitorCombination(2, 1, 0, 0), //11
							new MonitorCombination(2, 0, 1, 0), //12
							new MonitorCombination(0, 2, 1, 0), //13
							new MonitorCombination(1, 1, 1, 0), //14
							new MonitorCombination(1, 1, 0, 1), //15
							new MonitorCombination(0, 2, 0, 1), //16
							new MonitorCombination(1, 0, 1, 1), //17
							new MonitorCombination(0, 1, 1, 1), //18
							new MonitorCombination(1, 1, 1, 1), //19
							new MonitorCombination(0, 2, 1, 1), //20
						  new MonitorCombination(0, 4, 0, 0) //21
						};
        }
        return mAll;
      }
    }

    public readonly int DviCount;
    public readonly int CrtCount;
    public readonly int TvCount;
    public readonly int HDTvCount;

    /// <summary>
    /// Arguments are counts in the order DVI, CRT, TV, HDTV; for example, (1, 0, 1, 1) means one
    /// DVI monitor, one TV and one HDTV.
    /// </summary>
    private MonitorCombination(int dviCount, int crtCount, int tvCount, int hdtvCount) {
      DviCount = dviCount;
      CrtCount = crtCount;
      TvCount = tvCount;
      HDTvCount = hdtvCount;

      BuildImageList();
    }

    /// <summary>
    /// Both arrays get one slot per monitor and are filled in the fixed order DVI, CRT, TV, HDTV,
    /// so slot i of Images and slot i of HighlightImages describe the same monitor; for (1, 1, 1,
    /// 0) the pictures are DVI, CRT, TV.
    /// </summary>
    private void BuildImageList() {
      mImages = new Image[DviCount + CrtCount + TvCount + HDTvCount];
      mImagesHot = new Image[DviCount + CrtCount + TvCount + HDTvCount];

      int index = 0;
      for (int i = 0; i < DviCount; i++) {
        mImages[index] = mDviImage;
        mImagesHot[index] = mDviImageHot;
        index++;
      }
      for (int i = 0; i < CrtCount; i++) {
        mImages[index] = mCrtImage;
        mImagesHot[index] = mCrtImageHot;
        index++;
      }
      for (int i = 0; i < TvCount; i++) {
        mImages[index] = mTvImage;
        mImagesHot[index] = mTvImageHot;
        index++;
      }
      for (int i = 0; i < HDTvCount; i++) {
        mImages[index] = mHDTvImage;
        mImagesHot[index] = mHDTvImageHot;
        index++;
      }
    }


    private Image[] mImages;
    private Image[] mImagesHot;

    /// <summary>
    /// Returns the same array on every call, not a copy.
    /// </summary>
    public Image[] Images {
      get {
        return mImages;
      }
    }

    public Image[] HighlightImages {
      get {
        return mImagesHot;
      }
    }

    #region Object overrides
    public override bool Equals(object obj) {
      MonitorCombination monitors = obj as MonitorCombination;
      return monitors != null
              && DviCount == monitors.DviCount
              && CrtCount == monitors.CrtCount
              && TvCount == monitors.TvCount
              && HDTvCount == monitors.HDTvCount;
    }

    /// <summary>
    /// XOR of the counts, so matching counts always hash alike, but different mixes can collide:
    /// (1, 0, 0, 0) and (0, 1, 0, 0) both give 1, and (1, 1, 0, 0) gives 0.
    /// </summary>
    public override int GetHashCode() {
      return DviCount ^ CrtCount ^ TvCount ^ HDTvCount;
    }
    #endregion
  }


}
