/*
 * Describes a set of display outputs as counts of four monitor kinds and builds, for each
 * instance, matching arrays of normal and highlighted icons from shared images. All holds a fixed
 * list of 22 supported sets, created on first access. Serialize stores a set's four counts under
 * keys made from a fixed prefix plus the adapter's UniqueId, and Restore reads them back under the
 * same keys. Equality compares only the four counts, so a restored instance can be matched against
 * an entry of All.
 */
using System;
using Matrox.PowerDesk.UI.Properties;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Settings;
using System.Drawing;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    [Serializable]
    internal class MonitorCombination
    {
        /// <summary>
        /// Each name is joined with the adapter's UniqueId, so every adapter keeps its own saved
        /// counts.
        /// </summary>
        const string CrtSettingName = "Wizard.AdapterConfiguration.Monitors.CRT";
        const string DVISettingName = "Wizard.AdapterConfiguration.Monitors.DVI";
        const string TVSettingName = "Wizard.AdapterConfiguration.Monitors.TV";
        const string HDTVSettingName = "Wizard.AdapterConfiguration.Monitors.HDTV";
        

        /// <summary>
        /// The static constructor loads these once, so the icon arrays of all instances refer to
        /// the same Image objects.
        /// </summary>
        static Image mDviImage;
        static Image mDviImageHot;
        static Image mCrtImage;
        static Image mCrtImageHot;
        static Image mTvImage;
        static Image mTvImageHot;
        static Image mHDTvImage;
        static Image mHDTvImageHot;

        /// <summary>
        /// Stays null until All is first read; after that the same cached array is returned each
        /// time.
        /// </summary>
        static MonitorCombination[] mAll;

        public readonly int DviCount;
        public readonly int CrtCount;
        public readonly int TvCount;
        public readonly int HDTvCount;

        /// <summary>
        /// One slot per output, so the length is the sum of the four counts, filled in the order
        /// DVI, CRT, TV, HDTV.
        /// </summary>
        Image[] mImages;
        Image[] mImagesHot;


        static MonitorCombination()
        {
            mDviImage = Resources.dvi_monitor_small;
            mDviImageHot = Resources.dvi_monitor_small_hot;
            mCrtImage = Resources.monitor_small;
            mCrtImageHot = Resources.monitor_small_hot;
            mTvImage = Resources.television_small;
            mTvImageHot = Resources.television_small_hot;
            mHDTvImage = Resources.HDTV_small;
            mHDTvImageHot = Resources.HDTV_small_hot;
        }

        public static MonitorCombination[] All
        {
            get
            {
                if (mAll == null)
                {
                    // Entries are grouped by total outputs: two sets of one, seven of two, ten of
                    // three and three of four. The constructor takes DVI first, so (0,1,0,0) is a
                    // single CRT.
                    mAll = new MonitorCombination[]
					{
						new MonitorCombination(1,0,0,0),
						new MonitorCombination(0,1,0,0),
						new MonitorCombination(2,0,0,0),
						new MonitorCombination(0,2,0,0),
						new MonitorCombination(1,1,0,0),
						new MonitorCombination(1,0,1,0),
						new MonitorCombination(0,1,1,0),
						new MonitorCombination(1,0,0,1),
						new MonitorCombination(0,1,0,1),
						new MonitorCombination(0,3,0,0),
						new MonitorCombination(1,2,0,0),
						new MonitorCombination(2,1,0,0),
						new MonitorCombination(2,0,1,0),
						new MonitorCombination(0,2,1,0),
						new MonitorCombination(1,1,1,0),
						new MonitorCombination(1,1,0,1),
						new MonitorCombination(0,2,0,1),
						new MonitorCombination(1,0,1,1),
						new MonitorCombination(0,1,1,1),
						new MonitorCombination(1,1,1,1),
						new MonitorCombination(0,2,1,1),
						new MonitorCombination(0,4,0,0)
					};
                }
                return mAll;
            }
        }

        public static void Serialize(IMatroxAdapter adapter, MonitorCombination monitorCombination)
        {
            // Restore reads these exact keys back, so any change to a prefix or to the
            // count-to-key pairing must be made in both methods.
            UserSettings.SettingsEditor.SetSetting(CrtSettingName + adapter.UniqueId, monitorCombination.CrtCount);
            UserSettings.SettingsEditor.SetSetting(DVISettingName + adapter.UniqueId, monitorCombination.DviCount);
            UserSettings.SettingsEditor.SetSetting(TVSettingName + adapter.UniqueId, monitorCombination.TvCount);
            UserSettings.SettingsEditor.SetSetting(HDTVSettingName + adapter.UniqueId, monitorCombination.HDTvCount);
        }

        public static MonitorCombination Restore(IMatroxAdapter adapter)
        {
            object settingCrt = UserSettings.SettingsEditor.GetSetting(CrtSettingName + adapter.UniqueId);
            object settingDvi = UserSettings.SettingsEditor.GetSetting(DVISettingName + adapter.UniqueId);
            object settingTv = UserSettings.SettingsEditor.GetSetting(TVSettingName + adapter.UniqueId);
            object settingHdtv = UserSettings.SettingsEditor.GetSetting(HDTVSettingName + adapter.UniqueId);

            // If any one key is missing, for example only the CRT count was saved, the method
            // returns null instead of a partial set.
            if (settingCrt != null && settingDvi != null && settingTv != null && settingHdtv != null)
            {
                // The values were read CRT first, but the constructor takes DVI first, so the
                // arguments are passed in a different order.
                return new MonitorCombination((int)settingDvi, (int)settingCrt, (int)settingTv, (int)settingHdtv);
            }
            return null;
        }

        public MonitorCombination(int dviCount, int crtCount, int tvCount, int hdtvCount)
        {
            this.DviCount = dviCount;
            this.CrtCount = crtCount;
            this.TvCount = tvCount;
            this.HDTvCount = hdtvCount;

            // Must run after the counts are assigned, because it sizes and fills the arrays from
            // them.
            BuildImageList();
        }

        private void BuildImageList()
        {
            // Example: (1,0,1,0) gives two slots, with the DVI icon at index 0 and the TV icon at
            // index 1.
            mImages = new Image[DviCount + CrtCount + TvCount + HDTvCount];
            mImagesHot = new Image[DviCount + CrtCount + TvCount + HDTvCount];

            // Carried across all four loops so each kind's icons follow those of the previous kind
            // without gaps.
            int _count = 0;

            for (int y = 0; y < DviCount; y++)
            {
                mImages[_count] = mDviImage;
                mImagesHot[_count] = mDviImageHot;
                _count++;
            }
            for (int y = 0; y < CrtCount; y++)
            {
                mImages[_count] = mCrtImage;
                mImagesHot[_count] = mCrtImageHot;
                _count++;
            }
            for (int y = 0; y < TvCount; y++)
            {
                mImages[_count] = mTvImage;
                mImagesHot[_count] = mTvImageHot;
                _count++;
            }

            for (int y = 0; y < HDTvCount; y++)
            {
                mImages[_count] = mHDTvImage;
                mImagesHot[_count] = mHDTvImageHot;
                _count++;
            }

        }

        public Image[] Images
        {
            get
            {
                return mImages;
            }
        }

        public Image[] HighlightImages
        {
            get
            {
                return mImagesHot;
            }
        }
        /// <summary>
        /// Only the counts are compared; the icon arrays follow from the counts and are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            MonitorCombination other = obj as MonitorCombination;
            return other != null &&
                this.DviCount == other.DviCount &&
                this.CrtCount == other.CrtCount &&
                this.TvCount == other.TvCount &&
                this.HDTvCount == other.HDTvCount;
        }

        public override int GetHashCode()
        {
            // Equal sets always give equal hashes, but different sets can collide: (1,0,1,0) and
            // (0,1,1,0) in All both give 0.
            return DviCount ^ CrtCount ^ TvCount ^ HDTvCount;
        }
    }
}
