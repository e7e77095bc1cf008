/*
 * Answers per-adapter capability questions for the setup wizard by matching the stored adapter's
 * DeviceId and SubSysId strings against hard-coded tables. The constructor stores one adapter, and
 * every member reads it except IsSecondResShouldBeAdjustedInIndependent, which reads the adapter
 * inside the configuration it is given. MaximumMonitorsAllowed, DVIAllowed, TVAllowed and
 * HDTVAllowed each fall back to a default for unlisted ids. IsSupported combines all four with
 * rules that depend on the desktop usage mode to accept or reject a MonitorCombination.
 * GetSpecialCaseConnectionDiagrams builds extra wiring diagrams for listed ids, with images and
 * captions taken from resources. Nothing changes after construction, so the members may be called
 * in any order.
 */
using System;
using SolleNix.Tree;

namespace Matrox.PowerDesk.SetupWizard
{
	/// <summary>
	/// This class provides additional information about adapters that isn't already provided by 
	/// the Matrox.PowerDesk.Devices.* objects.
	/// </summary>
	internal class MoreAdapterInfo
	{
		/// <summary>
		/// The adapter every query inspects; set once in the constructor and never replaced. Its
		/// DeviceId and SubSysId are compared as exact, case-sensitive strings, so an id written in
		/// a different case or width matches no table entry and gets the defaults.
		/// </summary>
		private Matrox.PowerDesk.Devices.IMatroxAdapter mAdapter;

		/// <summary>
		/// The adapter is stored as given; a null value is not rejected here and would surface as a
		/// NullReferenceException on the first property or method that reads it.
		/// </summary>
		public MoreAdapterInfo(Matrox.PowerDesk.Devices.IMatroxAdapter adapter)
		{
			mAdapter = adapter;
		}

		public bool IsMedicalBoard
		{
			get
			{
				bool retVal = false;

				// IsCompatible is checked first so FromAdapter is only called on adapters it
				// accepts; an incompatible adapter reports false without reading UIStyle.
				if (Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.IsCompatible(mAdapter))
				{
					Matrox.PowerDesk.Devices.IPowerDeskCompatibleAdapter pdAdapter = Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.FromAdapter(mAdapter);
					// Either of the two medical UI styles counts; any other style leaves the
					// result false.
					if (pdAdapter.UIStyle == Matrox.PowerDesk.Devices.UIStyle.Medical_Single || pdAdapter.UIStyle == Matrox.PowerDesk.Devices.UIStyle.Medical_Dual)
						retVal = true;
				}

				return retVal;
			}
		}

		public int MaximumMonitorsAllowed
		{
			get
			{
				// Three is the limit for every DeviceId/SubSysId pair not listed below. Example:
				// 0528 with 1070 raises it to 4, 0528 with 1411 lowers it to 2, and 0528 with 1060
				// is not listed here, so it stays at 3.
				int retVal = 3;
				// An unlisted SubSysId under a listed DeviceId falls through its inner switch and
				// keeps the default.
				switch (mAdapter.DeviceId)
				{
					// P690
					case "0527":
						switch (mAdapter.SubSysId)
						{
							case "0860":
							case "0870":
								retVal = 2;
								break;
						}
						break;
					// APVe/APV
					case "0528":
						switch (mAdapter.SubSysId)
						{
							// APVe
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
								retVal = 2;
								break;
							// APVe - Medical
							case "1070":
								retVal = 4;
								break;
						}
						break;
					// Parhelia
					case "2537":
						switch (mAdapter.SubSysId)
						{
							// P650
							case "1830":
							// P650LP
							case "1840":
							case "1850":
							case "2811":
							case "2821":
								retVal = 2;
								break;
						}
						break;
					case "2538":
						switch (mAdapter.SubSysId)
						{
							// P550
							case "08C7":
							case "0907":
							case "1047":
							case "1087":
							case "1801":
							// P650 20th Anniversary
							case "2001":
								retVal = 2;
								break;
							// P650LP
							case "0947":
								retVal = 4;
								break;
						}
						break;
				}

				return retVal;
			}
		}

		public bool TVAllowed
		{
			get
			{
				// TV output is allowed by default, and the tables list only the pairs that forbid
				// it. IsSupported uses this to reject any combination whose TV count is above
				// zero.
				bool retVal = true;
				switch (mAdapter.DeviceId)
				{
					// P690
					case "0527":
						switch (mAdapter.SubSysId)
						{
							case "0860":
							case "0870":
							// P770 Plus
							case "0880":
								retVal = false;
								break;
						}
						break;
					// APVe/APV
					case "0528":
						switch (mAdapter.SubSysId)
						{
							// APVe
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
							// APVe - Medical
							case "1060":
							case "1070":
								retVal = false;
								break;
						}
						break;
					// Parhelia
					case "2537":
						switch (mAdapter.SubSysId)
						{
							// P650
							case "1830":
							// P650LP
							case "1850":
							case "2811":
							case "2821":
								retVal = false;
								break;
						}
						break;
					case "2538":
						switch (mAdapter.SubSysId)
						{
							// P550
							case "08C7":
							case "0907":
							case "1047":
							case "1087":
							case "1801":
							// P650LP
							case "2001":
								retVal = false;
								break;
						}
						break;

				}

				return retVal;
			}
		}

		public bool DVIAllowed
		{
			get
			{
				// DVI is allowed by default and forbidden only for the listed pairs under 0527 and
				// 0528; no 2537 or 2538 board is restricted here.
				bool retVal = true;
				switch (mAdapter.DeviceId)
				{
					// P690
					case "0527":
						switch (mAdapter.SubSysId)
						{
							// P770 Plus
							case "0880":
								retVal = false;
								break;
						}
						break;
					// APVe/APV
					case "0528":
						switch (mAdapter.SubSysId)
						{
							// APVe
							case "1421":
							case "1461":
							// APVe - Medical
							case "1060":
							case "1070":
								retVal = false;
								break;
						}
						break;
				}
				return retVal;
			}
		}

		public bool HDTVAllowed
		{
			get
			{
				// This check has the opposite default to the other capability checks: HDTV is
				// refused unless the adapter is exactly DeviceId 2538 with SubSysId 0947.
				bool retVal = false;
				if (mAdapter.DeviceId == "2538")
				{
					// This board requires HDTV configuration
					if(mAdapter.SubSysId == "0947")
						retVal = true;
				}

				return retVal;
			}
		}

		public ConnectionDiagram[] GetSpecialCaseConnectionDiagrams()
		{
			// Diagrams are collected in an untyped ArrayList and converted to a typed array at the
			// end; an unlisted adapter yields an empty array rather than null.
			System.Collections.ArrayList retVal = new System.Collections.ArrayList();

			// The diagram bitmaps are embedded resources, read by file name from this same
			// assembly.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();

			switch (mAdapter.DeviceId)
			{
				// P690
				case "0527":
					switch (mAdapter.SubSysId)
					{
						case "0860":
						case "0870":
							// The four integers in each ConnectionDiagram line up with the DVI,
							// CRT, TV and HDTV counts named in its image file. For example,
							// P650LPOneCRTPlusOneDVI.bmp is (1, 1, 0, 0). Each caption comes from
							// the StringManager under a PageConnectionDiagram.ConnectionDetails
							// key.
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
							break;
					}
					break;
				// APVe/APV
				case "0528":
					switch (mAdapter.SubSysId)
					{
						// APVe
						case "1421":
						case "1461":
							// These two SubSysIds get both a one-monitor and a two-monitor
							// diagram, in that order; the rest of the 0528 list gets only a single
							// diagram.
							retVal.Add(new ConnectionDiagram(0, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "OneMonitor3W3.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.CRT_3W3")));
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "TwoMonitor3W3.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_3W3")));
							break;
						// APVe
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
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
							break;
						// APVe
						case "1571":
							retVal.Add(new ConnectionDiagram(1, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "OneMonitorPlusFlat.DL.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.DL.CRT_DVI")));
							break;
						// APVe - Medical
						case "1070":
							retVal.Add(new ConnectionDiagram(0, 4, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "FourMonitor.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.4CRT")));
							break;
					}
					break;
				// Parhelia
				case "2537":
					switch (mAdapter.SubSysId)
					{
						// P650
						case "1830":
						// P650LP
						case "1840":
						case "1850":
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
							break;
						// P650LP
						case "2811":
						case "2821":
							// Five single-head and dual-head layouts are added in a fixed order.
							// The same five are repeated for 2538 with 1047 and 1087.
							retVal.Add(new ConnectionDiagram(1, 0, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.DVI")));
							retVal.Add(new ConnectionDiagram(0, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPOneCRT.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT")));
							retVal.Add(new ConnectionDiagram(1, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPOneCRTPlusOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT_DVI")));
							retVal.Add(new ConnectionDiagram(2, 0, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPTwoDVIs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2DVI")));
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPTwoCRTs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2CRT")));
							break;
					}
					break;

				case "2538":
					switch (mAdapter.SubSysId)
					{
						// P550
						case "08C7":
						case "0907":
						case "1801":
						// P650LP
						case "2001":
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "TwoMonitor2D.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.2CRT_2DONGLE")));
							break;
						// P650/LP
						case "1047":
						case "1087":
							retVal.Add(new ConnectionDiagram(1, 0, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.DVI")));
							retVal.Add(new ConnectionDiagram(0, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPOneCRT.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT")));
							retVal.Add(new ConnectionDiagram(1, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPOneCRTPlusOneDVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.CRT_DVI")));
							retVal.Add(new ConnectionDiagram(2, 0, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPTwoDVIs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2DVI")));
							retVal.Add(new ConnectionDiagram(0, 2, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "P650LPTwoCRTs.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.P650LP.2CRT")));
							break;
						// P650LP
						case "0947":
							// The first two layouts for this pair have no HDTV. The other eight
							// each include one HDTV, which matches HDTVAllowed being true only for
							// this pair.
							retVal.Add(new ConnectionDiagram(2, 0, 1, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-DVI-DVI-TV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_DVI_TV")));
							retVal.Add(new ConnectionDiagram(2, 1, 0, 0, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-DVI-CRT-DVI.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_CRT_DVI")));
							retVal.Add(new ConnectionDiagram(1, 0, 0, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-DVI-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_HDTV")));
							retVal.Add(new ConnectionDiagram(0, 1, 0, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-CRT-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_HDTV")));
							retVal.Add(new ConnectionDiagram(1, 0, 1, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-DVI-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.DVI_TV_HDTV")));
							retVal.Add(new ConnectionDiagram(0, 1, 1, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-CRT-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_TV_HDTV")));
							retVal.Add(new ConnectionDiagram(1, 1, 0, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-CRT-DVI-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_DVI_HDTV")));
							retVal.Add(new ConnectionDiagram(0, 2, 0, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-CRT-CRT-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_CRT_HDTV")));
							retVal.Add(new ConnectionDiagram(1, 1, 1, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-CRT-DVI-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_DVI_TV_HDTV")));
							retVal.Add(new ConnectionDiagram(0, 2, 1, 1, Matrox.ResourceManagement.SolvitraResourceReader.ReadImage(assembly, "APVe-CRT-CRT-TV-HDTV.bmp"), StaticManagers.StringManager.GetString("PageConnectionDiagram.ConnectionDetails.APVe.CRT_CRT_TV_HDTV")));
							break;
					}
					break;
			}


			// Passing the element type to ToArray is what produces a ConnectionDiagram[]; a plain
			// ToArray returns object[], and this cast would then throw InvalidCastException.
			return (ConnectionDiagram[])retVal.ToArray(typeof(ConnectionDiagram));
		}

		/// <summary>
		/// Uses the configuration's own adapter and DesktopUsageMode rather than mAdapter, so the
		/// result does not depend on which adapter this instance wraps. Example: DeviceId 0528 in
		/// SplendaSpan mode with DviCount 2 returns false, while the same board with one DVI
		/// returns true.
		/// </summary>
		public bool IsSecondResShouldBeAdjustedInIndependent(AdapterConfiguration adapterConfig)
		{
			// The 2538/0947 exception applies only in the Other and QuadCRT modes. In SplendaSpan
			// mode that board falls to the next test, which does not list 2538, so it gets true.
			if (adapterConfig.DesktopUsageMode == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_OtherMethod ||
				adapterConfig.DesktopUsageMode == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_QuadCRTMethod)
			{
				// for APVE 2-dvi setup, hard coded.
				if ((adapterConfig.Adapter.DeviceId.Equals(@"2538"))	// APVE 2-dvi
					&& (adapterConfig.Adapter.SubSysId.Equals(@"0947")))
				{
					return false;
				}
			}
			if( adapterConfig.DesktopUsageMode == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_SplendaSpanMethod ||
				adapterConfig.DesktopUsageMode == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_OtherMethod ||
				adapterConfig.DesktopUsageMode == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_QuadCRTMethod)
			{
				// Both 0527 and 0528 are covered whatever their SubSysId.
				if( adapterConfig.Adapter.DeviceId.Equals( @"0527" ) ||
					adapterConfig.Adapter.DeviceId.Equals( @"0528" ) )
				{
					// Only exactly two DVI monitors give false; one or three DVI monitors keep the
					// true result.
					if( adapterConfig.Monitors.DviCount == 2 )
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The early returns refuse over-limit counts and forbidden output types before the desktop
		/// usage mode is queried. After that, retVal may be flipped more than once, and the final
		/// two-DVI rule overrides anything the switch set.
		/// </summary>
		public bool IsSupported( MonitorCombination monitorCombination )
		{
			bool retVal = true;
			
			// All four output kinds count toward the limit. Example: 1 DVI + 1 CRT + 1 TV = 3
			// passes the default limit of 3 but fails on a board limited to 2.
			int count = monitorCombination.CrtCount + monitorCombination.DviCount + monitorCombination.TvCount + monitorCombination.HDTvCount;
			if( count > MaximumMonitorsAllowed ) // No more than this number of monitors is allowed for this adapter
				return false;

			if( monitorCombination.DviCount > 0 && !DVIAllowed ) // This adapter doesn't allow DVI monitors
				return false;

			if( monitorCombination.TvCount > 0 && !TVAllowed ) // This adapter doesn't allow TV monitors
				return false;

			if (monitorCombination.HDTvCount > 0 && !HDTVAllowed) // This adapter doesn't allow HDTV monitors
				return false;

			// A converter is built on every call to read the current desktop usage mode. Only the
			// three ExtendedNeeds modes below count as extended.
			Matrox.PowerDesk.Devices.DesktopUsageModeConverter du = new Matrox.PowerDesk.Devices.DesktopUsageModeConverter(Matrox.PowerDesk.Devices.PowerDeskCompatibleAdapter.FromAdapter(mAdapter), true);
			Matrox.PowerDesk.Devices.DesktopUsageMode currentDeskUsage = du.CurrentDesktopUsageMode;
			bool bIsExtended=false;
			if(currentDeskUsage == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_SplendaSpanMethod
				||currentDeskUsage == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_OtherMethod
				||currentDeskUsage == Matrox.PowerDesk.Devices.DesktopUsageMode.ExtendedNeeds_QuadCRTMethod)
				bIsExtended = true;

			// Can't have 3 monitors on P690 and APVe boards in extended mode
			switch (mAdapter.DeviceId)
			{
				// P690
				case "0527":
				// APVe
				case "0528":
					// One DVI, one CRT and one TV together are refused on 0527 and 0528 only while
					// the mode is extended; outside extended modes the combination stays
					// supported.
					if (monitorCombination.DviCount == 1 && monitorCombination.CrtCount == 1 && monitorCombination.TvCount == 1)
					{
						if(bIsExtended)
							retVal = false;
					}
					// Any combination with two DVI monitors is refused for SubSysId 1571, whatever
					// the mode.
					if (mAdapter.SubSysId == "1571" && monitorCombination.DviCount == 2)
					{
						retVal = false;
					}
					break;
				// APVe Medical
				case "2538":
					// Four CRTs are refused on 2538/0947 even though its MaximumMonitorsAllowed is
					// 4, so four monitors on that board must mix output types.
					if (mAdapter.SubSysId == "0947" && monitorCombination.CrtCount == 4)
					{
						retVal = false;
					}
					break;

			}

			// Two DVI plus exactly one CRT, or two DVI plus exactly one TV, with no HDTV, is
			// decided here alone. Example: 2537 with an unlisted SubSysId passes every earlier
			// check (limit 3, DVI and TV allowed), yet it is refused here.
			if ((monitorCombination.DviCount == 2 && monitorCombination.CrtCount == 1 && monitorCombination.TvCount == 0 && monitorCombination.HDTvCount == 0)
				|| (monitorCombination.DviCount == 2 && monitorCombination.CrtCount == 0 && monitorCombination.TvCount == 1 && monitorCombination.HDTvCount == 0)
				)
			{
				// Only this pair is accepted for these two three-output mixes. For it the result
				// is forced to true, whatever the switch above set.
				if (mAdapter.DeviceId == "2538" && mAdapter.SubSysId == "0947")
				{
					retVal = true;
				}
				else
					retVal = false;
			}

			return retVal;
		}


	}
}
