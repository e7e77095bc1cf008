/*
 * Describes the fixed set of monitor mixes that one display adapter can drive, and wraps the
 * display-setup page as a wizard step. MonitorCombination holds DVI, CRT, TV and HDTV counts,
 * builds per-instance image arrays from images that are loaded once, and saves or reloads those
 * counts in user settings under keys tied to each adapter. StepDisplaySetupPage builds its page
 * from an adapter configuration and passes the apply list and the visibility question on to that
 * page. The step itself supplies the title and the ordering value.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Matrox;
using Matrox.ResourceManagement;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;

#endregion

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// Identity comes from the four counts alone, which Equals and GetHashCode compare and combine.
    /// </summary>
    [Serializable]
    internal class MonitorCombination
    {
        /// <summary>
        /// Normal and highlighted images for each connector type, shared by all instances. The
        /// static constructor fills them before the first instance exists, so BuildImageList never
        /// reads them unset.
        /// </summary>
        private static Image mDviImage;
        private static Image mDviImageHot;
        private static Image mCrtImage;
        private static Image mCrtImageHot;
        private static Image mTvImage;
        private static Image mTvImageHot;
        private static Image mHDTvImage;
        private static Image mHDTvImageHot;

        /// <summary>
        /// Key prefixes only; the adapter's UniqueId is appended so that each adapter keeps its own
        /// saved counts.
        /// </summary>
        private const String CrtSettingName = "Wizard.AdapterConfiguration.Monitors.CRT";
        private const String DVISettingName = "Wizard.AdapterConfiguration.Monitors.DVI";
        private const String TVSettingName = "Wizard.AdapterConfiguration.Monitors.TV";
        private const String HDTVSettingName = "Wizard.AdapterConfiguration.Monitors.HDTV";

        /// <summary>
        /// Left null until All is first read.
        /// </summary>
        private static MonitorCombination[] mAll;

        static MonitorCombination()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            mDviImage = SolvitraResourceReader.ReadImage(assembly, "dvi_monitor.PNG");
            mDviImageHot = SolvitraResourceReader.ReadImage(assembly, "dvi_monitor.hot.png");
            mCrtImage = SolvitraResourceReader.ReadImage(assembly, "monitor.png");
            mCrtImageHot = SolvitraResourceReader.ReadImage(assembly, "monitor.hot.png");
            mTvImage = SolvitraResourceReader.ReadImage(assembly, "television.png");
            mTvImageHot = SolvitraResourceReader.ReadImage(assembly, "television.hot.png");
            mHDTvImage = SolvitraResourceReader.ReadImage(assembly, "HDTV.png");
            mHDTvImageHot = SolvitraResourceReader.ReadImage(assembly, "HDTV.hot.png");
        }

        public static MonitorCombination[] All
        {
            get
            {
                // Built on first read and cached, so every caller gets the same array. Arguments
                // follow the constructor order (DVI, CRT, TV, HDTV): entry 0 is one DVI monitor
                // and entry 1 is one CRT. In this table the totals run from one to four monitors,
                // and no entry has more than one TV or one HDTV.
                if (mAll == null)
                {
                    mAll = new MonitorCombination[22];
                    mAll[0] = new MonitorCombination(1, 0, 0, 0);
                    mAll[1] = new MonitorCombination(0, 1, 0, 0);
                    mAll[2] = new MonitorCombination(2, 0, 0, 0);
                    mAll[3] = new MonitorCombination(0, 2, 0, 0);
                    mAll[4] = new MonitorCombination(1, 1, 0, 0);
                    mAll[5] = new MonitorCombination(1, 0, 1, 0);
                    mAll[6] = new MonitorCombination(0, 1, 1, 0);
                    mAll[7] = new MonitorCombination(1, 0, 0, 1);
                    mAll[8] = new MonitorCombination(0, 1, 0, 1);
                    mAll[9] = new MonitorCombination(0, 3, 0, 0);
                    mAll[10] = new MonitorCombination(1, 2, 0, 0);
                    mAll[11] = new MonitorCombination(2, 1, 0, 0);
                    mAll[12] = new MonitorCombination(2, 0, 1, 0);
                    mAll[13] = new MonitorCombination(0, 2, 1, 0);
                    mAll[14] = new MonitorCombination(1, 1, 1, 0);
                    mAll[15] = new MonitorCombination(1, 1, 0, 1);
                    mAll[16] = new MonitorCombination(0, 2, 0, 1);
                    mAll[17] = new MonitorCombination(1, 0, 1, 1);
                    mAll[18] = new MonitorCombination(0, 1, 1, 1);
                    mAll[19] = new MonitorCombination(1, 1, 1, 1);
                    mAll[20] = new MonitorCombination(0, 2, 1, 1);
                    mAll[21] = new MonitorCombination(0, 4, 0, 0);
                }

                return mAll;
            }
        }

        /// <summary>
        /// Writes each count under its prefix plus the adapter id, which are the same four keys
        /// that Restore reads.
        /// </summary>
        public static void Serialize(IMatroxAdapter adapter, MonitorCombination monitorCombination)
        {
            UserSettings.SettingsEditor.SetSetting(
                CrtSettingName + adapter.UniqueId, monitorCombination.CrtCount);
            UserSettings.SettingsEditor.SetSetting(
                DVISettingName + adapter.UniqueId, monitorCombination.DviCount);
            UserSettings.SettingsEditor.SetSetting(
                TVSettingName + adapter.UniqueId, monitorCombination.TvCount);
            UserSettings.SettingsEditor.SetSetting(
                HDTVSettingName + adapter.UniqueId, monitorCombination.HDTvCount);
        }

        public static MonitorCombination Restore(IMatroxAdapter adapter)
        {
            object crtCount = UserSettings.SettingsEditor.GetSetting(
                CrtSettingName + adapter.UniqueId);
            object dviCount = UserSettings.SettingsEditor.GetSetting(
                DVISettingName + adapter.UniqueId);
            object tvCount = UserSettings.SettingsEditor.GetSetting(
                TVSettingName + adapter.UniqueId);
            object hdtvCount = UserSettings.SettingsEditor.GetSetting(
                HDTVSettingName + adapter.UniqueId);

            // All four keys must be present, otherwise null is returned, so a partly saved set
            // counts as nothing saved. Each value is unboxed straight to int, so a stored value of
            // another boxed type throws InvalidCastException instead of being converted.
            if ((crtCount != null) && (dviCount != null) && (tvCount != null) && (hdtvCount != null))
                return new MonitorCombination(
                    (int)dviCount, (int)crtCount, (int)tvCount, (int)hdtvCount);
            else
                return null;
        }

        /// <summary>
        /// Set only in the constructor, so the image arrays built from them stay in step with them.
        /// </summary>
        public readonly int DviCount, CrtCount, TvCount, HDTvCount;

        private System.Drawing.Image[] mImages;
        private System.Drawing.Image[] mImagesHot;

        public MonitorCombination(int dviCount, int crtCount, int tvCount, int hdtvCount)
        {
            DviCount = dviCount;
            CrtCount = crtCount;
            TvCount  = tvCount;
            HDTvCount = hdtvCount;
            // Must come after the counts are assigned, because the array lengths are taken from
            // them.
            BuildImageList();
        }

        /// <summary>
        /// Gives each monitor one slot in both arrays, grouped in DVI, CRT, TV, HDTV order. The
        /// shared index i advances only on the highlight store, so both arrays stay aligned. For
        /// example, (1, 2, 0, 0) gives DVI, CRT, CRT, and an all-zero mix gives empty arrays.
        /// </summary>
        private void BuildImageList()
        {
            mImages = new Image[DviCount + CrtCount + TvCount + HDTvCount];
            mImagesHot = new Image[DviCount + CrtCount + TvCount + HDTvCount];
            int i = 0;

            for (int x = 0; x < DviCount; x++)
            {
                mImages[i] = mDviImage;
                mImagesHot[i++] = mDviImageHot;
            }

            for (int x = 0; x < CrtCount; x++)
            {
                mImages[i] = mCrtImage;
                mImagesHot[i++] = mCrtImageHot;
            }

            for (int x = 0; x < TvCount; x++)
            {
                mImages[i] = mTvImage;
                mImagesHot[i++] = mTvImageHot;
            }

            for (int x = 0; x < HDTvCount; x++)
            {
                mImages[i] = mHDTvImage;
                mImagesHot[i++] = mHDTvImageHot;
            }
        }

        /// <summary>
        /// Hands out the internal array itself, so changes made by a caller show up in this
        /// instance.
        /// </summary>
        public Image[] Images
        {
            get { return mImages; }
        }

        public Image[] HighlightImages
        {
            get { return mImagesHot; }
        }

        /// <summary>
        /// True only when every count matches; the image arrays are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            MonitorCombination other = obj as MonitorCombination;
            return (other != null) &&
                DviCount == other.DviCount &&
                CrtCount == other.CrtCount &&
                TvCount == other.TvCount &&
                HDTvCount == other.HDTvCount;
        }

        /// <summary>
        /// XOR gives equal counts equal hashes, but different mixes can share a hash: (1,0,0,0) and
        /// (0,1,0,0) both give 1.
        /// </summary>
        public override int GetHashCode()
        {
            return DviCount ^ CrtCount ^ TvCount ^ HDTvCount;
        }
    }

    internal class StepDisplaySetupPage : IWizardUIStep
    {
        private Control mPage;
        private float mOrder;

        /// <summary>
        /// The page is created once for each step, and every later property reads from this one
        /// instance.
        /// </summary>
        public StepDisplaySetupPage(AdapterConfiguration config, float order)
        {
            mPage = new PageDisplaySetup(config);
            mOrder = order;
        }

        #region IWizardUIStep Members

        public IApplicable[] ObjectsToApply
        {
            // The cast holds because the constructor stores only a PageDisplaySetup in mPage.
            get { return ((PageDisplaySetup)mPage).GetObjectsToApply(); }
        }

        #endregion

        #region IWizardStep Members

        public float ApplicationOrder
        {
            get
            {
                // Returns the value given at construction unchanged.
                return mOrder;
            }
        }

        #endregion

        #region IWizardUIStep Members

        public Control Page
        {
            get
            {
                return mPage;
            }
        }

        public string Title
        {
            get
            {
                // Looked up from the string manager on every read instead of being cached.
                return StaticManagers.StringManager.GetString("PageDisplaySetup.Title");
            }
        }

        public bool ShouldBeDisplayed
        {
            get
            {
                // The page decides whether it is shown; the step only forwards the answer.
                return ((PageDisplaySetup)mPage).ShouldBeDisplayed;
            }
        }
        #endregion
    }
}
