/*
 * Answers capability questions for one display adapter by matching its device ID and subsystem ID
 * strings against fixed tables. The monitor-count, TV, DVI and HDTV properties each start from a
 * default and change it only for listed ID pairs. IsSupported combines all four with extra mode-
 * and board-specific rules to accept or reject a monitor combination.
 * GetSpecialCaseConnectionDiagrams builds a board-specific diagram list from bitmaps embedded in
 * the executing assembly and localized strings. No state is kept beyond the adapter given to the
 * constructor, so every answer is recomputed on each call.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

using Matrox.ResourceManagement;
using Matrox.CollectionsEx;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
    internal class MoreAdapterInfo
    {
        /// <summary>
        /// The only state: every property and method reads its DeviceId and SubSysId afresh, so
        /// answers follow whatever those return at call time.
        /// </summary>
        private IMatroxAdapter mAdapter = null;

        public MoreAdapterInfo(IMatroxAdapter adapter)
        {
            // Stored without a null check; with a null adapter the ID switches throw
            // NullReferenceException when they read its properties.
            mAdapter = adapter;
        }

        /// <summary>
        /// gets a value whether its a medical board
        /// </summary>
        public bool IsMedicalBoard
        {
            get
            {
                bool isMedical = false;
                // Adapters that fail the compatibility check are reported as non-medical without
                // FromAdapter ever being called.
                if (PowerDeskCompatibleAdapter.IsCompatible(mAdapter))
                {
                    IPowerDeskCompatibleAdapter pdAdapter = PowerDeskCompatibleAdapter.FromAdapter(mAdapter);
                    // Both the Medical and PS_Medical styles count; any other UIStyle leaves the
                    // result false.
                    if (pdAdapter.UIStyle == UIStyle.Medical || pdAdapter.UIStyle == UIStyle.PS_Medical)
                    {
                        isMedical = true;
                    }
                }
                return isMedical;
            }
        }
        /// <summary>
        /// gets an indicator of the maximum number of monitors allowed
        /// </summary>
        public int MaximumMonitorsAllowed
        {
            get
            {
                // Three is the default for every device or subsystem not listed below. Example:
                // device 0528 with subsystem 1070 returns 4, while device 0527 with subsystem 0880
                // matches no rule and returns 3.
                int monitorCount = 3;
                // String switches and == compare ordinally and case-sensitively, so an ID reported
                // as 14a1 would not match the 14A1 case.
                switch (mAdapter.DeviceId)
                {                    
                    case "0527":
                        if(mAdapter.SubSysId == "0860" || mAdapter.SubSysId == "0870")
                            monitorCount = 2;
                        break;
                    case "0528":
                        // A subsystem ID missing from both groups keeps the default of 3.
                        switch (mAdapter.SubSysId)
                        {
                            case "1421":
                            case "1461":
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
                            case "1571":
                                monitorCount = 2;
                                break;
                            case "1070":
                                monitorCount = 4;
                                break;
                        }
                        break;
                    case "2537":
                        if(mAdapter.SubSysId == "1830" || mAdapter.SubSysId == "1840" || mAdapter.SubSysId == "1850" || mAdapter.SubSysId == "2811")
                            monitorCount = 2;
                        break;
                    case "2538":
                        // 0947 is the only 2538 subsystem raised to 4, and it is also the only
                        // board for which HDTVAllowed is true.
                        if (mAdapter.SubSysId == "08C7" || mAdapter.SubSysId == "0907" || mAdapter.SubSysId == "1047" || mAdapter.SubSysId == "1087" || mAdapter.SubSysId == "1801" || mAdapter.SubSysId == "2001")
                            monitorCount = 2;
                        else if (mAdapter.SubSysId == "0947")
                            monitorCount = 4;
                        break;
                }
                
                
                return monitorCount;

            }
        }

        /// <summary>
        /// gets an indicator whether TV is allowed on the board
        /// </summary>
        public bool TVAllowed
        {
            get
            {
                // TV is allowed unless the ID pair is listed. These lists differ from those in
                // MaximumMonitorsAllowed: for example 0528/1571 is limited to two monitors yet
                // keeps TV, while 0528/14F1 keeps the three-monitor default but loses TV.
                bool ableToDoTV = true;
                switch (mAdapter.DeviceId)
                {
                    case "0527":
                        if (mAdapter.SubSysId == "0860" || mAdapter.SubSysId == "0870" || mAdapter.SubSysId == "0880")
                            ableToDoTV = false;
                        break;
                    case "0528":
                        switch (mAdapter.SubSysId)
                        {
                            case "1421":
                            case "1461":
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
                            case "14F1":
                            case "1521":
                            case "1531":
                            case "1060":
                            case "1070":
                                ableToDoTV = false;
                                break;                           
                        }
                        break;
                    case "2537":
                        // Subsystem 1840 is absent here although it is limited to two monitors, so
                        // it still reports TV as allowed.
                        if (mAdapter.SubSysId == "1830" || mAdapter.SubSysId == "1850" || mAdapter.SubSysId == "2811")
                            ableToDoTV = false;
                        break;
                    case "2538":
                        if (mAdapter.SubSysId == "08C7" || mAdapter.SubSysId == "0907" || mAdapter.SubSysId == "1047" || mAdapter.SubSysId == "1087" || mAdapter.SubSysId == "1801" || mAdapter.SubSysId == "2001")
                            ableToDoTV = false;
                        break;
                }

                return ableToDoTV;
            }
        }

        public bool DVIAllowed
        {
            get
            {
                // Only devices 0527 and 0528 have rows; every other device always reports DVI as
                // allowed.
                bool ableToDoDVI = true;

                switch (mAdapter.DeviceId)
                {
                    case "0527":
                        if (mAdapter.SubSysId == "0880")
                            ableToDoDVI = false;
                        break;
                    case "0528":                        
                        if (mAdapter.SubSysId == "1421" || mAdapter.SubSysId == "1461" || mAdapter.SubSysId == "1060" || mAdapter.SubSysId == "1070")
                            ableToDoDVI = false;
                        break;
                }

                return ableToDoDVI;
            }
        }

        public bool HDTVAllowed
        {
            get
            {
                // Default false; the single exception is device 2538 with subsystem 0947.
                bool ableToDoHDTV = false;

                switch (mAdapter.DeviceId)
                {
                    case "2538":
                        if (mAdapter.SubSysId == "0947")
                        {
                            ableToDoHDTV = true;
                        }
                        break;

                }

                return ableToDoHDTV;
            }
        }
        /// <summary>
        /// Returns the diagrams for boards that need special ones, or an empty array for any device
        /// and subsystem not listed. Each entry pairs four counts with a bitmap from this
        /// assembly's resources and a localized description looked up by key; in every entry the
        /// counts match the outputs the bitmap name spells, in the order DVI, CRT, TV, HDTV.
        /// Bitmaps are read again on every call.
        /// </summary>
        public ConnectionDiagram[] GetSpecialCaseConnectionDiagrams()
        {
            // Images are looked up in the assembly running this code, so the bitmaps must be
            // embedded there.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            ArrayList connectionDiagrams = new ArrayList();

    	    switch( mAdapter.DeviceId ) // Hardware boards only.
    	    {
                case "0527":
                    if (mAdapter.SubSysId == "0860" || mAdapter.SubSysId == "0870")
                        connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
                    break;
                case "0528":
        		    switch( mAdapter.SubSysId )
			        {
    		    	    case "1421":
			            case "1461":
    				        // These two subsystems get both a one-monitor and a two-monitor
    				        // diagram; the other two-monitor 0528 boards below get only the
    				        // two-monitor one.
    				        connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "OneMonitor3W3.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT_3W3")));
			    	        connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "TwoMonitor3W3.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_3W3")));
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
    				        connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
 					        break;
 				        case "1070":
					        // Subsystem 1070 is the only 0528 board with a four-monitor diagram,
					        // matching its limit of 4 in MaximumMonitorsAllowed.
					        connectionDiagrams.Add(new ConnectionDiagram(0, 4, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "FourMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.4CRT")));
					        break;			
			        }
    			    break;
                case "2537":
			        switch (mAdapter.SubSysId)
			        {
                        case "1830":
                        case "1840":
                        case "1850":
                            connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
				            break;
				        case "2811":	//P650LP with DVI/VGA splitter - only supports DHD (maxmonitors = 2)
					        connectionDiagrams.Add(new ConnectionDiagram(1, 0, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.DVI")));
    					    connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPOneCRT.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT")));
					        connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPOneCRTPlusOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT_DVI")));
					        connectionDiagrams.Add(new ConnectionDiagram(2, 0, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPTwoDVIs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2DVI")));
					        connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPTwoCRTs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2CRT")));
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
    				        connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
        					break;
			    	    // Subsystems 1047 and 1087 reuse the same five images and strings as
			    	    // device 2537 subsystem 2811.
			    	    case "1047":
			        	case "1087":
						    connectionDiagrams.Add(new ConnectionDiagram(1, 0, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.DVI")));
    					    connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPOneCRT.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT")));
					        connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPOneCRTPlusOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT_DVI")));
					        connectionDiagrams.Add(new ConnectionDiagram(2, 0, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPTwoDVIs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2DVI")));
					        connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "P650LPTwoCRTs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2CRT")));
					    break;
						case "0947":
							// Board 0947 gets ten combinations, each with two to four outputs so
							// they stay within its limit of 4; all include an HDTV output except
							// the first two, which use TV or a CRT instead.
							connectionDiagrams.Add(new ConnectionDiagram(2, 0, 1, 0, SolvitraResourceReader.ReadImage(myAssembly, "APVe-DVI-DVI-TV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_DVI_TV")));
							connectionDiagrams.Add(new ConnectionDiagram(2, 1, 0, 0, SolvitraResourceReader.ReadImage(myAssembly, "APVe-DVI-CRT-DVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_CRT_DVI")));
							connectionDiagrams.Add(new ConnectionDiagram(1, 0, 0, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-DVI-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(0, 1, 0, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-CRT-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(1, 0, 1, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-DVI-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_TV_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(0, 1, 1, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-CRT-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_TV_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(1, 1, 0, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-CRT-DVI-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_DVI_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(0, 2, 0, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-CRT-CRT-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_CRT_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(1, 1, 1, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-CRT-DVI-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_DVI_TV_HDTV")));
							connectionDiagrams.Add(new ConnectionDiagram(0, 2, 1, 1, SolvitraResourceReader.ReadImage(myAssembly, "APVe-CRT-CRT-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_CRT_TV_HDTV")));
							break;
					}
				    break;
	        }
            
	        // ToArray with the element type yields a typed ConnectionDiagram array; when no case
	        // matched it is empty, not null.
	        return (ConnectionDiagram[])connectionDiagrams.ToArray(typeof(ConnectionDiagram));
        }
    
	    // This method checks if the compatibility of the 2nd resolution combo associated to the adapter
	    // should be adjusted when we enter independent desktop mode.
	    // For now, we only exclude Parhelia-512 with HDTV
        public bool IsSecondResShouldBeAdjustedInIndependent( AdapterConfiguration adapterConfig )
        {
	        // Excluding Parhelia-512 with HDTV : the 2nd desktop can be allowed to be strict same resolution as the primary desktop.
	        if( (adapterConfig.DesktopUsageMode == DesktopUsageMode.Mixed) || (adapterConfig.DesktopUsageMode == DesktopUsageMode.Patrol) )
	        {
		        // Tested first, so 2538/0947 in Mixed or Patrol returns false without reaching the
		        // DVI rule below. In Surround it falls through and, being neither 0527 nor 0528,
		        // ends with true.
		        if( adapterConfig.Adapter.DeviceId.Equals("2538") && adapterConfig.Adapter.SubSysId.Equals("0947") )
		        {
			        return false;
		        }
	        }

            // In Mixed, Surround and Patrol mode with Parhelia boards (masquerading as Parhelia or Parhelia-LX)
	        // the 2nd desktop can be allowed to be strict same resolution as the primary desktop if there are also 2 DVIs monitors
	        // physically connected to the adapter Else the 2nd desktop corresponds to the remaining CRT monitor.
	        if( (adapterConfig.DesktopUsageMode == DesktopUsageMode.Surround) || (adapterConfig.DesktopUsageMode == DesktopUsageMode.Mixed) || (adapterConfig.DesktopUsageMode == DesktopUsageMode.Patrol) )
	        {
		        if( adapterConfig.Adapter.DeviceId.Equals("0527") || adapterConfig.Adapter.DeviceId.Equals("0528") )
		        {
			        // Only exactly two DVI monitors return false; one or three DVI monitors on
			        // these devices fall through to true.
			        if( (adapterConfig.Monitors.DviCount) == 2 )
				        return false;
		        }
	        }

	        return true ; // returning default value
        }

        /// <summary>
        /// gets an indicator whether the combination is supported or not
        /// </summary>
        /// <param name="monitorCombination"></param>
        /// <returns></returns>
        public bool IsSupported(MonitorCombination monitorCombination)
        {
            // Capacity and output-type failures return false at once; after that the mode and
            // board rules update isSupported, and the final two-DVI rule can override whatever
            // they set.
            bool isSupported = true;

            // All four output kinds count toward one limit. Example: 0528/1421 allows 2, so 1 CRT
            // plus 1 DVI plus 1 TV totals 3 and is rejected here before the output checks run.
            int total = monitorCombination.CrtCount + monitorCombination.DviCount + monitorCombination.TvCount + monitorCombination.HDTvCount;
            if (total > MaximumMonitorsAllowed)
            {
                return false;
            }

            if (monitorCombination.DviCount > 0 && !DVIAllowed)
            {
                return false;
            }

            if (monitorCombination.TvCount > 0 && !TVAllowed)
            {
                return false;
            }

            if (monitorCombination.HDTvCount > 0 && !HDTVAllowed)
            {
                return false;
            }
            // The desktop usage mode comes from the adapter's current setting through the
            // converter, not from the combination being tested.
            IPowerDeskCompatibleAdapter adapter = PowerDeskCompatibleAdapter.FromAdapter(mAdapter);
            DesktopUsageModeConverter converter = new DesktopUsageModeConverter(adapter, true);
            DesktopUsageMode dtm = converter.CurrentDesktopUsageMode;
            // Set true only in Mixed, Patrol or Surround; in any other mode the one-DVI, one-CRT,
            // one-TV rule below is skipped.
            bool m_ConsiderTV = false; 
            if (dtm == DesktopUsageMode.Mixed || dtm == DesktopUsageMode.Patrol || dtm == DesktopUsageMode.Surround)
            {
                m_ConsiderTV = true;
            }

            switch (mAdapter.DeviceId)
            {
                case "0527":
                case "0528":
                    // HDTV count is not part of this test, though any HDTV on these devices has
                    // already been rejected by HDTVAllowed.
                    if ((monitorCombination.DviCount == 1 && monitorCombination.CrtCount == 1 && monitorCombination.TvCount == 1) && m_ConsiderTV == true)
			       {
				       isSupported = false;
			       }
			        switch (mAdapter.SubSysId)
                    {
				        case "1571":
					        // Subsystem 1571, under either device, rejects two DVI monitors even
					        // though a total of 2 is within its limit.
					        if(monitorCombination.DviCount == 2)
					        {
						        isSupported = false;
					        }
					        break;
                    }
				    break;
                case "2538":
    				switch (mAdapter.SubSysId) 
    				{
			        case "0947":
					        // Four CRTs on 0947 pass the total check, since its limit is 4, so
					        // they are rejected here.
					        if(monitorCombination.CrtCount == 4)
					        {
						        isSupported = false;
					        }
					        break;
					}
					break;
            }

            //should not surpport 2DVI+1CRT and 2DVI+1TV
            if ((monitorCombination.DviCount == 2 && monitorCombination.CrtCount == 1 && monitorCombination.TvCount == 0 && monitorCombination.HDTvCount == 0)
                || (monitorCombination.DviCount == 2 && monitorCombination.CrtCount == 0 && monitorCombination.TvCount == 1 && monitorCombination.HDTvCount == 0))
            {
                // This result replaces any earlier value: for these two exact mixes 2538/0947 is
                // forced to true and every other board to false. Example: 2 DVI plus 1 TV on
                // device 0527 subsystem 0860 fails the total check earlier, while on a 0527 board
                // with the default limit of 3 it passes every check above and is turned false
                // here.
                if (mAdapter.DeviceId == "2538" && mAdapter.SubSysId == "0947")
                {
                    isSupported = true;
                }
                else
                {
                    isSupported = false;
                }
            }

            // When no rule triggered, the initial true is returned.
            return isSupported;
        }
    }
}
