/*
 * Answers capability questions about one display adapter by looking up its DeviceId and SubSysId
 * strings in hard-coded switch tables: how many monitors it may drive, whether DVI, TV and HDTV
 * outputs may be used, which ready-made connection diagrams to list, and whether a given monitor
 * combination fits. IsSupported builds on the other properties. It checks the total count against
 * MaximumMonitorsAllowed and each output kind against its allowed flag, then applies per-board
 * exceptions. Every member except IsSecondResShouldBeAdjustedInIndependent reads the adapter
 * passed to the constructor; that method reads the adapter on its AdapterConfiguration argument
 * instead. IDs found in no table fall through to the defaults: three monitors, TV and DVI allowed,
 * HDTV not allowed, and no special diagrams.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using System.Reflection;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI.SetupWizard
{
    /// <summary>
    /// When adding a board, the same DeviceId/SubSysId pair often needs entries in several switches
    /// below, since IsSupported consults MaximumMonitorsAllowed, DVIAllowed, TVAllowed and
    /// HDTVAllowed together.
    /// </summary>
    internal class MoreAdapterInfo
    {
        /// <summary>
        /// Set once in the constructor and never reassigned in this class; every lookup except
        /// IsSecondResShouldBeAdjustedInIndependent is keyed on it.
        /// </summary>
        private IMatroxAdapter mAdapter;
        public MoreAdapterInfo(IMatroxAdapter adapter)
        {
            // No null check is made; with a null adapter, the first member that reads
            // mAdapter.DeviceId or SubSysId throws NullReferenceException at that point rather
            // than here.
            mAdapter = adapter;
        }

        /// <summary>
        /// False whenever the adapter is not PowerDesk-compatible. Otherwise it is true only for
        /// the Medical UI style.
        /// </summary>
        public bool IsMedicalBoard
        {
            get
            {
                bool b = false;
                // FromAdapter is only reached after IsCompatible succeeds, so an incompatible
                // adapter yields false without ever being converted.
                if (PowerDeskCompatibleAdapter.IsCompatible(mAdapter))
                {
                    IPowerDeskCompatibleAdapter pAdapter = PowerDeskCompatibleAdapter.FromAdapter(mAdapter);
                    if (pAdapter.UIStyle == UIStyle.Medical)
                    {
                        b = true;
                    }

                }

                return b;

            }
        }



        /// <summary>
        /// Starts at 3 and is lowered to 2 or raised to 4 only for listed pairs. String switch
        /// matching is exact and case-sensitive ("14a1" would not match "14A1"), and a null ID
        /// matches no case, keeping the default. Example: DeviceId "0528" returns 4 with SubSysId
        /// "1070", 2 with "1411", and 3 with an unlisted value such as "9999".
        /// </summary>
        public int MaximumMonitorsAllowed
        {
            get
            {
                int maxMonitorsAllowed = 3;

                switch (mAdapter.DeviceId)
                {
                    case "0527":
                        switch (mAdapter.SubSysId)
                        {
                            case "0860":
                            case "0870":
                                maxMonitorsAllowed = 2;
                                break;
                        }

                        break;
                    case "0528":
                        switch (mAdapter.SubSysId)
                        {
                            case "1040":
                            case "1411":
                            case "1421":
                            case "1431":
                            case "1441":
                            case "1451":
                            case "1461":
                            case "1471":
                            case "1481":
                            case "1491":
                            case "14A1":
                            case "14B1":
                            case "14C1":
                            case "1521":
                            case "1531":
                            case "1571":
                                maxMonitorsAllowed = 2;
                                break;
                            // Only two pairs raise the limit above the default: 0528/1070 here and
                            // 2538/0947 further down.
                            case "1070":
                                maxMonitorsAllowed = 4;
                                break;
                                
                        }
                        break;
                    case "2537":
                        switch (mAdapter.SubSysId)
                        {
                            case "1830":
                            case "1840":
                            case "1850":
                            case "2811":
                            case "2821":
                                maxMonitorsAllowed = 2;
                                break;
                        }

                        break;
                    case "2538":
                        switch (mAdapter.SubSysId)
                        {
                            case "08C7":
                            case "0907":
                            case "1047":
                            case "1087":
                            case "1801":
                            case "2001":
                                maxMonitorsAllowed = 2;
                                break;
                            case "0947":
                                maxMonitorsAllowed = 4;
                                break;
                        }

                        break;

                }

                return maxMonitorsAllowed;

            }
        }

        /// <summary>
        /// Defaults to true, so any pair not listed permits TV output; each listed pair turns it
        /// off. The list differs from the one in MaximumMonitorsAllowed: 0527/0880 and 0528/1060
        /// keep the limit of three yet lose TV, while 2537/1840 is limited to two monitors but
        /// keeps TV.
        /// </summary>
        public bool TVAllowed
        {
            get
            {
                bool useTV = true;

                switch (mAdapter.DeviceId)
                {
                    case "0527":
                        switch (mAdapter.SubSysId)
                        {
                            case "0860":
                            case "0870":
                            case "0880":
                                useTV = false;
                                break;
                        }

                        break;
                    case "0528":
                        switch (mAdapter.SubSysId)
                        {
                            case "1040":
                            case "1411":
                            case "1421":
                            case "1431":
                            case "1441":
                            case "1451":
                            case "1461":
                            case "1471":
                            case "1481":
                            case "1491":
                            case "14A1":
                            case "14B1":
                            case "14C1":
                            case "14F1":
                            case "1521":
                            case "1531":
                            case "1060":
                            case "1070":
                                useTV = false;
                                break;
                        }

                        break;
                    case "2537":
                        switch (mAdapter.SubSysId)
                        {
                            case "1830":
                            case "1850":
                            case "2811":
                            case "2821":
                                useTV = false;
                                break;
                        }
                        break;

                    case "2538":
                        switch (mAdapter.SubSysId)
                        {
                            case "08C7":
                            case "0907":
                            case "1047":
                            case "1087":
                            case "1801":
                            case "2001":
                                useTV = false;
                                break;
                        }

                        break;

                }
                return useTV;
            }
        }

        /// <summary>
        /// Same default-true shape as TVAllowed, but only DeviceIds 0527 and 0528 have exceptions,
        /// so every 2537 and 2538 board permits DVI.
        /// </summary>
        public bool DVIAllowed
        {
            get
            {
                bool useDVI = true;

                switch ( mAdapter.DeviceId )
                {
                    case "0527":
                        switch ( mAdapter.SubSysId )
                        {
                            case "0880":
                                useDVI = false;
                                break;
                        }

                        break;
                    case "0528":
                        switch ( mAdapter.SubSysId )
                        {
                            case "1421":
                            case "1461":
                            case "1060":
                            // The braces around this case body only form a block; the break inside
                            // it still leaves the inner switch.
                            case "1070":
                            {
                                useDVI = false;
                                break;
                            }

                        }

                        break;

                }
                return useDVI;

            }
        }

        /// <summary>
        /// The default here is the opposite: false for everything except the single pair 2538/0947.
        /// That makes it the only adapter for which IsSupported can accept a combination with
        /// HDTvCount above zero.
        /// </summary>
        public bool HDTVAllowed
        {
            get
            {
                bool result = false;

                // String == compares by value and is simply false for a null ID, whereas the
                // Equals calls in IsSecondResShouldBeAdjustedInIndependent need a non-null
                // receiver.
                if ( mAdapter.DeviceId == "2538" && mAdapter.SubSysId == "0947" )
                    result = true;

                return result;

            }
        }


        /// <summary>
        /// Each entry pairs four counts with a bitmap from the project resources and a caption
        /// fetched by key through StaticManagers.StringManager. An adapter not listed gets an empty
        /// array, not null, so callers can iterate the result directly. Within a board, entries
        /// appear in the array in the order they are added here.
        /// </summary>
        public ConnectionDiagram[] GetSpecialCaseConnectionDiagrams()
        {
            // ArrayList collects a varying number of entries, from one to ten per listed board,
            // before the conversion to a typed array at the end.
            ArrayList connectionDiagrams = new ArrayList();

            Assembly assembly = Assembly.GetExecutingAssembly(); // currently the below job is done in the resource class

            switch (mAdapter.DeviceId)
            {
                case "0527":
                    switch (mAdapter.SubSysId)
                    {
                        case "0860":
                        case "0870":
                            // In every call the four leading numbers agree with the connectors
                            // spelled out in the caption key, read as DVI, CRT, TV and HDTV counts
                            // in that order. For example, (0, 2, 0, 0) goes with 2CRT and (2, 0,
                            // 1, 0) with DVI_DVI_TV, so new entries need to keep that order to
                            // stay consistent.
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitor2D,
                                    StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
                            break;
                    }
                    break;
                case "0528":
                    switch (mAdapter.SubSysId)
                    {
                        // SubSysIds 1421 and 1461 get both a one-monitor and a two-monitor diagram
                        // using the 3W3 images, instead of the shared two-dongle diagram used by
                        // the other two-monitor boards.
                        case "1421":
                        case "1461":
                            connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.OneMonitor3W3,
                                    StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT_3W3")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitor3W3,
                                    StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_3W3")));
                            break;
                        case "1040":
                        case "1411":
                        case "1431":
                        case "1441":
                        case "1451":
                        case "1471":
                        case "1481":
                        case "1491":
                        case "14A1":
                        case "14B1":
                        case "14C1":
                        case "1521":
                        case "1531":
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitor2D,
                                    StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
                            break;
                        // One DVI plus one CRT is the only diagram for 1571, which matches
                        // IsSupported refusing exactly two DVI on this SubSysId.
                        case "1571" :
                            connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.OneMonitorPlusFlat_DL,
                                    StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DL.CRT_DVI")));
                            break;
                        // The four-CRT diagram lines up with MaximumMonitorsAllowed returning 4
                        // for 0528/1070.
                        case "1070":
                            connectionDiagrams.Add(new ConnectionDiagram(0, 4, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.FourMonitor,
                                    StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.4CRT")));
                            break;
                    }
                    break;
                case "2537":          
                    switch (mAdapter.SubSysId)
                    {                        
                        case "1830":
                        case "1840":
                        case "1850":
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitor2D,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
                            break;
                        // 2811 and 2821 list five one- and two-output diagrams: DVI alone, CRT
                        // alone, CRT plus DVI, two DVI and two CRT. The same five entries are
                        // repeated for 2538/1087 and 1047 below, so a change to one block has to
                        // be copied to the other if both are to stay identical.
                        case "2811":
                        case "2821":
                            connectionDiagrams.Add(new ConnectionDiagram(1, 0, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPOneDVI,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPOneCRT,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT")));
                            connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPOneCRTPlusOneDVI,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT_DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(2, 0, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPTwoDVIs,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPTwoCRTs,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2CRT")));
                            break;                        
                    }
                    break;
                case "2538":
                    switch (mAdapter.SubSysId)
                    {
                        case "08C7":
                        case "0907":
                        case "1801":
                        case "2001":
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.TwoMonitor2D,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
                            break;
                        case "1087":
                        case "1047":
                            connectionDiagrams.Add(new ConnectionDiagram(1, 0, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPOneDVI,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPOneCRT,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT")));
                            connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPOneCRTPlusOneDVI,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT_DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(2, 0, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPTwoDVIs,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.P650LPTwoCRTs,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2CRT")));                            
                            break;
                        // 0947 gets ten diagrams, the only ones here with non-zero TV or HDTV
                        // counts. They go up to the four-output (1, 1, 1, 1) case, which fits its
                        // MaximumMonitorsAllowed of 4 and HDTVAllowed of true. No entry uses four
                        // CRTs, in line with IsSupported rejecting CrtCount == 4 on this board.
                        case "0947":
                            connectionDiagrams.Add(new ConnectionDiagram(2, 0, 1, 0, Matrox.PowerDesk.UI.Properties.Resources.APVe_DVI_DVI_TV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_DVI_TV")));
                            connectionDiagrams.Add(new ConnectionDiagram(2, 1, 0, 0, Matrox.PowerDesk.UI.Properties.Resources.APVe_DVI_CRT_DVI,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_CRT_DVI")));
                            connectionDiagrams.Add(new ConnectionDiagram(1, 0, 0, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_DVI_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_CRT_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(1, 0, 1, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_DVI_TV_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_TV_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 1, 1, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_CRT_TV_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_TV_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_CRT_DVI_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_DVI_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_CRT_CRT_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_CRT_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(1, 1, 1, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_CRT_DVI_TV_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_DVI_TV_HDTV")));
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 1, 1, Matrox.PowerDesk.UI.Properties.Resources.APVe_CRT_CRT_TV_HDTV,
                                StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_CRT_TV_HDTV")));
                            
                            break;
                    }
                    break;
            }
            // ToArray(Type) returns an array whose element type is ConnectionDiagram, so the cast
            // succeeds; an empty list yields a zero-length array.
            return (ConnectionDiagram[]) connectionDiagrams.ToArray( typeof( ConnectionDiagram ) );
        }

        /// <summary>
        /// Returns false in two cases and true otherwise, and it checks adapterConfig.Adapter
        /// rather than the adapter given to the constructor. adapterConfig, its Adapter and that
        /// adapter's DeviceId must be non-null, since Equals is called on them. Example: DeviceId
        /// 0528 in SingleFeatureOnSecond with DviCount 2 gives false; the same adapter with
        /// DviCount 1, or in a mode not named here, gives true.
        /// </summary>
        public bool IsSecondResShouldBeAdjustedInIndependent(AdapterConfiguration adapterConfig)
        {
            // First case: the 2538/0947 pair in MultiDisplayFeatureOnThird or
            // MultiDisplayFeatureOnFourth returns false whatever monitors are attached. SubSysId
            // is only read once DeviceId equals 2538, because && short-circuits.
            if ((adapterConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplayFeatureOnThird
                || adapterConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplayFeatureOnFourth))
            {
                if (adapterConfig.Adapter.DeviceId.Equals("2538") && adapterConfig.Adapter.SubSysId.Equals("0947"))
                    return false;
            }

            // Second case: any SubSysId of DeviceId 0527 or 0528 returns false in these three
            // modes, but only with exactly two DVI monitors. A DviCount of 0, 1 or 3 falls through
            // to true, and Monitors.DviCount is only read for those two devices.
            if ((adapterConfig.DesktopUsageMode == DesktopUsageMode.SingleFeatureOnSecond
                || adapterConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplayFeatureOnThird
                || adapterConfig.DesktopUsageMode == DesktopUsageMode.MultiDisplayFeatureOnFourth))
            {
                if (adapterConfig.Adapter.DeviceId.Equals("0527") || adapterConfig.Adapter.DeviceId.Equals("0528"))
                {
                    if (adapterConfig.Monitors.DviCount == 2)
                        return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Works in two stages: early returns for hard limits, then a result flag. Per-board rules
        /// may clear that flag, and the last two rules may set it either way. Because those last
        /// blocks assign supportMonitor directly, their outcome replaces anything the switch above
        /// them decided.
        /// </summary>
        public bool IsSupported(MonitorCombination monitorCombination)
        {
            bool supportMonitor = true;

            // Sums all four kinds; for example, 2 DVI + 1 CRT + 0 TV + 0 HDTV gives 3. The
            // properties read below are getters that rerun their switches on every read.
            int totalMonitors = monitorCombination.CrtCount +
                                monitorCombination.DviCount +
                                monitorCombination.TvCount +
                                monitorCombination.HDTvCount;

            // An empty combination, with all counts zero, passes every check and matches no later
            // rule, so it returns true.
            if (totalMonitors > MaximumMonitorsAllowed)
                return false;

            // Each allowed-flag check only runs when its count is non-zero, so a board that
            // forbids DVI still accepts combinations without DVI. With DviCount of zero,
            // DVIAllowed is not evaluated at all.
            if (monitorCombination.DviCount > 0 && !(DVIAllowed))
                return false;

            if (monitorCombination.TvCount > 0 && !(TVAllowed))
                return false;

            if (monitorCombination.HDTvCount > 0 && !(HDTVAllowed))
                return false;

            // Per-board exceptions the tables cannot express. SubSysId 1571 under either 0527 or
            // 0528 rejects exactly two DVI. 2538/0947 rejects exactly four CRT, even though its
            // limit of four monitors allows that count.
            switch ( mAdapter.DeviceId )
            {
                case "0527":
                case "0528":
                    switch ( mAdapter.SubSysId )
                    {
                        case "1571":
                            if (monitorCombination.DviCount == 2)
                                supportMonitor = false;
                            break;
                    }

                    break;
                case "2538":
                    switch ( mAdapter.SubSysId )
                    {
                        case "0947":
                            if (monitorCombination.CrtCount == 4)
                            {
                                supportMonitor = false;
                            }

                            break;
                    }

                    break;

            }


            // Two DVI plus one CRT and nothing else is accepted only on 2538/0947. Every other
            // adapter is rejected here, even one whose limit and DVI flag passed above. Example:
            // an unlisted adapter (limit 3, DVI allowed) reaches this point with a total of 3 and
            // is turned down, while 2538/0947 is set to true whatever the switch decided.
            if (monitorCombination.DviCount == 2 && monitorCombination.CrtCount == 1 && monitorCombination.TvCount == 0 && monitorCombination.HDTvCount == 0)
            {
                if (mAdapter.DeviceId == "2538" && mAdapter.SubSysId == "0947")
                    supportMonitor = true;
                else
                    supportMonitor = false;
            }

            // The same rule applies to two DVI plus one TV: only 2538/0947 accepts it. Any other
            // adapter that got this far is rejected, for example 2537 with an unlisted SubSysId,
            // which has a limit of 3 and allows both DVI and TV.
            if (monitorCombination.DviCount == 2 && monitorCombination.CrtCount == 0 && monitorCombination.TvCount == 1 && monitorCombination.HDTvCount == 0)
            {
                if (mAdapter.DeviceId == "2538" && mAdapter.SubSysId == "0947")
                    supportMonitor = true;
                else
                    supportMonitor = false;
            }

            // Still true here unless a per-board rule or one of the two-DVI rules cleared it.
            return supportMonitor;

        }

    }
}
