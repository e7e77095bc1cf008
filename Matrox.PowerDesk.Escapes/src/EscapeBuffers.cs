/*
 * Byte-exact layouts of the In and Out buffers for each escape function, declared as sequential
 * structs so that field order and natural alignment fix every offset. Each In struct starts with
 * the 12-byte BasicEscapeIn header, which puts the request fields at byte 12. Out structs have no
 * header and start at byte 0. Repeated driver records are flattened into fixed-size buffers, such
 * as the completion task table of 1024 ten-int records, so each struct spans the whole region the
 * driver reads or fills. The shared records at the top are embedded in the per-function In and Out
 * pairs further down.
 */
using System.Runtime.InteropServices;

// In and Out buffers of every escape (protocol: BasicEscape.cs). Every In starts with the
// BasicEscapeIn header; the offsets in the comments are byte offsets.
namespace Matrox.PowerDesk.Escapes
{
	#region Shared records

	/// <summary>
	/// A fixed buffer is stored inline, so each string field takes exactly 32 bytes of its
	/// enclosing struct; GetDriverNamesOut, for instance, places its three names at bytes 0, 32 and
	/// 64.
	/// </summary>
	internal unsafe struct ANSISTRING32
	{
		public fixed sbyte ach[32];
	}

	/// <summary>
	/// 16 bytes. It is embedded in DrvChangeMode, GetMonitorInfoOut and GetDisplayAttributesOut,
	/// and the 12 supported monitor modes are stored as four ints each in this same field order.
	/// </summary>
	internal struct DrvDisplayMode
	{
		public int iDisplayWidth;
		public int iDisplayHeight;
		public int iPixelDepth;
		public int iRefreshRate;
	}

	/// <summary>
	/// 20 bytes: the output index at 0 and the mode at 4 to 19, so it fills the first 20 of
	/// DrvTaskInfo's 36 bytes.
	/// </summary>
	internal struct DrvChangeMode
	{
		public int ulOutputIndex;
		public DrvDisplayMode poMode;
	}

	/// <summary>
	/// 12 bytes overlaying the first three ints of DrvChangeMode, so the X position shares bytes
	/// with poMode.iDisplayWidth and Y shares bytes with iDisplayHeight.
	/// </summary>
	internal struct DrvSetCursorPosInfo
	{
		public int ulOutputIndex;
		public int ulXPos;
		public int ulYPos;
	}

	/// <summary>
	/// The change and cursor views overlay the same bytes; the task's output index is at byte 32.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 36)]
	internal struct DrvTaskInfo
	{
		/// <summary>
		/// Which view is meaningful depends on the record's lTaskID; reading the other view
		/// reinterprets the same bytes. Bytes 20 to 31 belong to neither view.
		/// </summary>
		[FieldOffset(0)] public DrvChangeMode poChange;
		[FieldOffset(0)] public DrvSetCursorPosInfo poCursorPos;
		/// <summary>
		/// Lies past both views, so writes through poChange or poCursorPos never reach it; the
		/// explicit Size of 36 ends the struct right after it.
		/// </summary>
		[FieldOffset(32)] public int ulOutputIndex;
	}

	/// <summary>
	/// One 40-byte completion task record; a task id of 0 marks an empty record.
	/// </summary>
	internal struct DrvCompletionTask
	{
		/// <summary>
		/// A full table is 1024 records of 40 bytes, 40960 bytes in all, so every Out that carries
		/// one is over 40 KB.
		/// </summary>
		public const int MAXTASKS = 1024;

		/// <summary>
		/// Each name aliases a CompletionTaskID constant, so lTaskID values compare directly
		/// against that type's codes.
		/// </summary>
		public enum TASKID
		{
			DISPLAYCHANGED				= CompletionTaskID.COMPTASKID_CHANGEMODE,
			CURSORVISIBILITYCHANGED		= CompletionTaskID.COMPTASKID_RESETCURSOR,
			CURSORMOVED					= CompletionTaskID.COMPTASKID_SETCURSORPOS
		}

		/// <summary>
		/// The 4-byte id followed by the 36-byte info makes the 40-byte record.
		/// </summary>
		public int lTaskID;
		public DrvTaskInfo poTaskInfo;
	}

	internal unsafe struct DrvCompletionTaskTable
	{
		/// <summary>
		/// Ten ints per record: record n's task id is int 10n and its DrvTaskInfo is ints 10n+1 to
		/// 10n+9, so record 3 starts at table byte 120.
		/// </summary>
		public fixed int alTasks[DrvCompletionTask.MAXTASKS * 10];
	}

	/// <summary>
	/// 12 bytes; DisplayAttributeValues holds four of these back to back.
	/// </summary>
	internal struct DrvEdgeOverlap
	{
		public int iOverlap;
		public int iMaxOverlap;
		public int iGranularity;
	}

	/// <summary>
	/// 12 bytes: width, height, then four one-byte entries that end on a 4-byte boundary, so no
	/// padding follows.
	/// </summary>
	internal unsafe struct DrvMergeLayout
	{
		public int iWidth;
		public int iHeight;
		public fixed sbyte aiOutputSequence[4];
	}

	/// <summary>
	/// 14 ints: layout count, four layouts, outputs reserved for features.
	/// </summary>
	internal struct DrvDisplaySetup
	{
		/// <summary>
		/// The count plus four 12-byte layouts and the final int make the record 56 bytes (14
		/// ints), the stride used by GetAdapterAttributesOut.aoSupportedDisplaySetups.
		/// </summary>
		public int iNumLayouts;
		public DrvMergeLayout oLayout0;
		public DrvMergeLayout oLayout1;
		public DrvMergeLayout oLayout2;
		public DrvMergeLayout oLayout3;
		public int fOutputsReservedForFeatures;
	}

	/// <summary>
	/// 24 bytes (six ints), the stride of SetMonitorRangeIn.aoRanges; iWidth is the fifth int, at
	/// byte 16 of the record.
	/// </summary>
	internal struct DrvMonitorRange
	{
		public int iMinHoriFreq;
		public int iMaxHoriFreq;
		public int iMinVertiFreq;
		public int iMaxVertiFreq;
		public int iWidth;
		public int iHeight;
	}

	/// <summary>
	/// A header-only In buffer.
	/// </summary>
	internal struct BasicEscapeHeaderIn
	{
		/// <summary>
		/// Gives a total In size of 12 for functions with no request fields.
		/// </summary>
		public BasicEscapeIn oHeader;
	}

	#endregion

	#region Version, board and driver

	/// <summary>
	/// Header-only request; the 8-byte Out holds the version at 0 and the signature at 4.
	/// </summary>
	internal struct QueryVersionIn { public BasicEscapeIn oHeader; }
	internal struct QueryVersionOut { public int lVersion; public int lSignature; }

	internal struct GetBoardInfoIn { public BasicEscapeIn oHeader; }
	/// <summary>
	/// 104 bytes: the 32-byte name pushes lEngineID to 32, the serial number spans 40 to 71, and
	/// lOutputs at 100 ends the buffer.
	/// </summary>
	internal struct GetBoardInfoOut
	{
		public ANSISTRING32 achDeviceName;		// 0
		public int lEngineID;
		public int lHostIface;
		public ANSISTRING32 achSerialNumber;
		public int lBusNumber;
		public int lChipRevision;
		public int lDeviceNumber;
		public int lProductID;
		public int lSubsysID;
		public int lOnBoardFeatures;
		public int lAddOnFeatures;
		public int lOutputs;
	}

	internal struct GetDriverInfoIn { public BasicEscapeIn oHeader; }
	/// <summary>
	/// 48 bytes: the version string at 8 to 39, the reenable count at 40 and the package type at
	/// 44.
	/// </summary>
	internal struct GetDriverInfoOut
	{
		public int lCaps;
		public int Properties;
		public ANSISTRING32 achVersion;
		public int lReenableDisplayCount;
		public int lPackageTypeID;
	}

	internal struct GetDriverNamesIn { public BasicEscapeIn oHeader; }
	internal struct GetDriverNamesOut
	{
		public ANSISTRING32 achDisplayDriver;		// 0
		public ANSISTRING32 achDisplayKernel;		// 32
		public ANSISTRING32 achDirectXDriver;		// 64
	}

	internal struct GetBiosInfoIn { public BasicEscapeIn oHeader; }
	internal struct GetBiosInfoOut
	{
		/// <summary>
		/// lBiosFeature follows the 32-byte version at byte 32, making a 36-byte Out.
		/// </summary>
		public ANSISTRING32 achBiosVersion;
		public int lBiosFeature;
	}

	internal struct GetMemoryInfoIn { public BasicEscapeIn oHeader; }
	internal struct GetMemoryInfoOut
	{
		/// <summary>
		/// A signed 32-bit byte count, so it holds at most 2147483647.
		/// </summary>
		public int lMemorySize;					// 0, bytes
		public int lMemoryType;
	}

	/// <summary>
	/// Header plus one output index makes a 16-byte In; the Out holds the analog and digital speeds
	/// at 0 and 4.
	/// </summary>
	internal struct GetRamDacInfoIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
	}
	internal struct GetRamDacInfoOut
	{
		public int lSpeedAnalog;
		public int lSpeedDigital;
	}

	#endregion

	#region Outputs and monitors

	internal struct EnumDisplayOutputsIn
	{
		public BasicEscapeIn oHeader;
		public int lEnumIndex;					// 12
	}
	/// <summary>
	/// bIndexValid at 0 tells whether lEnumIndex named an output; lOutputIndex at 4 is that
	/// output's index.
	/// </summary>
	internal struct EnumDisplayOutputsOut
	{
		public int bIndexValid;
		public int lOutputIndex;
	}

	internal struct GetOutputInfoIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
	}
	/// <summary>
	/// 48 bytes; each rectangle is four ints, the area at 8 to 23 and the visible part at 24 to 39.
	/// </summary>
	internal struct GetOutputInfoOut
	{
		public int lOutputIndex;
		public int bSupported;					// 4
		public int lAreaLeft, lAreaTop, lAreaRight, lAreaBottom;						// 8
		public int lVisibleLeft, lVisibleTop, lVisibleRight, lVisibleBottom;			// 24
		public int lCapabilities;				// 40
		public int lProperties;					// 44
	}

	internal struct GetMonitorInfoIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
	}
	/// <summary>
	/// 488 bytes: 256 EDID bytes (room for two 128-byte EDID blocks) at 16, the preferred mode at
	/// 280, and 12 supported modes of 16 bytes each from 296. Mode k starts at byte 296 + 16k, so
	/// mode 11 starts at 472.
	/// </summary>
	internal unsafe struct GetMonitorInfoOut
	{
		public int lOutputIndex;
		public int lMonitorType;				// 4
		public int lMonitorFlags;				// 8
		public int lEDIDSize;					// 12
		public fixed byte abEDID[256];			// 16
		public int lMonitorID;					// 272
		public int lInputIndex;					// 276
		public DrvDisplayMode oPreferredMode;	// 280
		public fixed int aoSupportedModes[12 * 4];	// 296, 12 modes
	}

	/// <summary>
	/// 32-byte In with five request ints at bytes 12 to 28.
	/// </summary>
	internal struct EnumStdVidParmsIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
		public int lWidth;						// 16
		public int lHeight;						// 20
		public int lRefresh;					// 24
		public int lIndex;						// 28
	}
	internal unsafe struct EnumStdVidParmsOut
	{
		public int bIndexValid;
		/// <summary>
		/// Twelve ints at 4 to 51 make a 52-byte Out.
		/// </summary>
		public fixed int alTimings[12];			// 4, VRefresh_Hz ... SignalMode
	}

	/// <summary>
	/// Range k sits at byte 12 + 24k, and a zero width ends the list. The fifth range (k = 4)
	/// starts at 108 with its width at 124. With all 16 slots used, no terminator fits. The In
	/// totals 396 bytes.
	/// </summary>
	internal unsafe struct SetMonitorRangeIn
	{
		public const int MAXRANGES = 16;

		public BasicEscapeIn oHeader;
		public fixed int aoRanges[6 * MAXRANGES];	// 12, DrvMonitorRange records, width 0 ends the list
	}
	internal struct SetMonitorRangeOut { public int lReturn; }

	#endregion

	#region Attributes

	/// <summary>
	/// 128 bytes, room for 32 attribute ids.
	/// </summary>
	internal unsafe struct AttributeIDList
	{
		public fixed int alAttributeIDs[32];
	}

	/// <summary>
	/// Adapter attribute values, SetAdapterAttributesIn ints 37 to 69.
	/// </summary>
	internal struct AdapterAttributeValues
	{
		/// <summary>
		/// 33 ints (132 bytes). Field order, not the id in each comment, sets the offset:
		/// lAllowPortraitModes, id 18, is value int 27. That puts it at SetAdapterAttributesIn int
		/// 64 (byte 256) and at GetAdapterAttributesOut byte 112.
		/// </summary>
		public int lBusMastering;				// id 1
		public int lAGPSpeed;					// id 2
		public DrvDisplaySetup oDisplaySetup;	// id 3
		public int bRegister;					// id 4
		public int lDX10BitsFrameBuffer;		// id 5
		public int lDXFullScreenAntiAliasing;	// id 6
		public int lDXTextureFiltering;			// id 7
		public int lDXFlipOnVBlank;				// id 8
		public int lDXPolygonOffsetMethod;		// id 9
		public int lDesktop10bits;				// id 10
		public int lDesktopLineAntiAliasing;	// id 11
		public int lDesktopTextAntiAliasingGamma;	// id 12
		public int lMotionComp;					// id 13
		public int lOverlaySupport;				// id 14
		public int lAllowPortraitModes;			// id 18
		public int lSetPitchToWidthYV12;		// id 15
		public int lSetPitchToWidthYUY2;		// id 20
		public int lFlipOverlayOnVSync;			// id 16
		public int lOGLStereoEnabled;			// id 17
		public int lDoubleBufferedDesktop;		// id 19
	}

	/// <summary>
	/// The attribute id at byte 12 gives a 16-byte In; Out int 0 is the answer.
	/// </summary>
	internal struct IsAdapterAttributeSupportedIn { public BasicEscapeIn oHeader; public int lAttributeID; }
	internal struct IsAdapterAttributeSupportedOut { public int lResult; }
	internal struct IsAdapterAttributeAdjustableIn { public BasicEscapeIn oHeader; public int lAttributeID; }
	internal struct IsAdapterAttributeAdjustableOut { public int lResult; }

	/// <summary>
	/// 144-byte In: the count at 12 and the id list at 16 to 143.
	/// </summary>
	internal struct GetAdapterAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int lCount;						// 12
		public AttributeIDList oIDs;			// 16
	}
	/// <summary>
	/// 1204 bytes: values at 4 to 135, defaults at 136 to 267, the AGP speed count at 268 with its
	/// list at 272, the setup count at 304, and 16 setups of 56 bytes from 308, so setup k starts
	/// at 308 + 56k.
	/// </summary>
	internal unsafe struct GetAdapterAttributesOut
	{
		public int lReturn;
		public AdapterAttributeValues oValues;	// 4
		public AdapterAttributeValues oDefaults;
		public int lSupportedAGPSpeeds;
		public fixed int alSupportedAGPSpeeds[8];
		public int lSupportedDisplaySetups;
		public fixed int aoSupportedDisplaySetups[16 * 14];
	}

	/// <summary>
	/// 280-byte In. Unlike the Get request, the test flag at 12 pushes the count to 16 and the ids
	/// to 20.
	/// </summary>
	internal struct SetAdapterAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int bTest;						// 12
		public int lCount;						// 16
		public AttributeIDList oIDs;			// 20
		public AdapterAttributeValues oValues;	// 148
	}
	/// <summary>
	/// 41092 bytes: the result at 0, a 32-int list at 4 to 131, then the task table from 132, so
	/// task record n begins at 132 + 40n.
	/// </summary>
	internal struct SetAdapterAttributesOut
	{
		public int lReturn;
		public AttributeIDList oResults;		// 4
		public DrvCompletionTaskTable oTasks;	// 132
	}

	/// <summary>
	/// Display attribute values, SetDisplayAttributesIn bytes 148 to 243.
	/// </summary>
	internal struct DisplayAttributeValues
	{
		/// <summary>
		/// 24 ints (96 bytes): eleven single ints, the overlap switch at int 11, then four 12-byte
		/// overlap records at ints 12, 15, 18 and 21. lUseColors, id 18, is value int 10, which is
		/// SetDisplayAttributesIn byte 188.
		/// </summary>
		public int bLargeCursors;				// id 1
		public int bColorCursors;				// id 2
		public int bAlphaCursors;				// id 3
		public int bDeviceBitmapCaching;		// id 4
		public int bAlternateFillPolygons;		// id 5
		public int lPivotOrientation;			// id 6
		public int lPivotStyle;					// id 7
		public int lUseGrayPalette;				// id 8
		public int lGrayPaletteMode;			// id 9
		public int lUseKiloGray;				// id 10
		public int lUseColors;					// id 18
		public int bUseEdgeOverlapAdjustments;	// id 11
		public DrvEdgeOverlap oOverlapA;		// id 12
		public DrvEdgeOverlap oOverlapB;		// id 13
		public DrvEdgeOverlap oOverlapC;		// id 14
		public DrvEdgeOverlap oOverlapM;		// id 15
	}

	internal struct IsDisplayAttributeSupportedIn { public BasicEscapeIn oHeader; public int lAttributeID; }
	internal struct IsDisplayAttributeSupportedOut { public int lResult; }
	internal struct IsDisplayAttributeAdjustableIn { public BasicEscapeIn oHeader; public int lAttributeID; }
	internal struct IsDisplayAttributeAdjustableOut { public int lResult; }

	internal struct GetDisplayAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int lCount;						// 12
		public AttributeIDList oIDs;			// 16
	}
	/// <summary>
	/// 228 bytes: values at 4 to 99, the reference mode at 100, the reordering flag at 116, then
	/// three count-plus-8-int lists at 120, 156 and 192. Ids 16 and 17 appear only here; the Set
	/// values block has no slot for them.
	/// </summary>
	internal unsafe struct GetDisplayAttributesOut
	{
		public int lReturn;
		public DisplayAttributeValues oValues;	// 4
		public DrvDisplayMode oEdgeOverlapReferenceMode;	// id 16
		public int bReorderingSupport;			// id 17
		public int lSupportedPivotOrientations;
		public fixed int alSupportedPivotOrientations[8];
		public int lSupportedPivotStyles;
		public fixed int alSupportedPivotStyles[8];
		public int lSupportedGrayPaletteModes;
		public fixed int alSupportedGrayPaletteModes[8];
	}

	/// <summary>
	/// 244-byte In, with the values at 148 to 243.
	/// </summary>
	internal struct SetDisplayAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int bTest;						// 12
		public int lCount;						// 16
		public AttributeIDList oIDs;			// 20
		public DisplayAttributeValues oValues;	// 148
	}
	internal struct SetDisplayAttributesOut
	{
		public int lReturn;
		public AttributeIDList oResults;		// 4
		public DrvCompletionTaskTable oTasks;	// 132
	}

	/// <summary>
	/// The attribute id comes before the output index: id at 12, output at 16.
	/// </summary>
	internal struct IsOutputAttributeSupportedIn { public BasicEscapeIn oHeader; public int lAttributeID; public int lOutputIndex; }
	internal struct IsOutputAttributeSupportedOut { public int lResult; }
	internal struct IsOutputAttributeAdjustableIn { public BasicEscapeIn oHeader; public int lAttributeID; public int lOutputIndex; }
	internal struct IsOutputAttributeAdjustableOut { public int lResult; }

	internal struct GetOutputAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
		public int lCount;						// 16
		public AttributeIDList oIDs;			// 20
	}
	/// <summary>
	/// 44 bytes: the standard at 4, the count at 8 and the list at 12 to 43.
	/// </summary>
	internal unsafe struct GetOutputAttributesOut
	{
		public int lReturn;
		public int lTVStandard;					// id 1
		public int lSupportedTVStandards;
		public fixed int alSupportedTVStandards[8];
	}

	/// <summary>
	/// 156 bytes. The output index sits at 16 here but at 12 in GetOutputAttributesIn, because
	/// bTest comes first; lTVStandard follows the id list at 152.
	/// </summary>
	internal struct SetOutputAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int bTest;						// 12
		public int lOutputIndex;				// 16
		public int lCount;						// 20
		public AttributeIDList oIDs;			// 24
		public int lTVStandard;					// 152
	}
	internal struct SetOutputAttributesOut
	{
		public int lReturn;
		public AttributeIDList oResults;		// 4
		public DrvCompletionTaskTable oTasks;	// 132
	}

	/// <summary>
	/// 24-byte In and 24-byte Out. The Out holds the support flag at 0, then current, default,
	/// minimum, maximum and increment at 4 to 20.
	/// </summary>
	internal struct GetProcAmpIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
		public int lCategory;					// 16
		public int lProcAmpID;					// 20
	}
	internal struct GetProcAmpOut
	{
		public int lSupported;
		public int lCurrent;					// 4
		public int lDefault;
		public int lMinimum;
		public int lMaximum;
		public int lIncrement;
	}

	/// <summary>
	/// The same three selectors as GetProcAmpIn plus the value at 24, making a 28-byte In.
	/// </summary>
	internal struct SetProcAmpIn
	{
		public BasicEscapeIn oHeader;
		public int lOutputIndex;				// 12
		public int lCategory;					// 16
		public int lProcAmpID;					// 20
		public int lValue;						// 24
	}
	internal struct SetProcAmpOut { public int lReturn; }

	#endregion

	#region Transactions, notifications and events

	internal struct TransactionIn
	{
		public BasicEscapeIn oHeader;
		public int lTransactionID;				// 12
	}
	internal struct TransactionOut { public int lReturn; }

	internal struct GetNotificationListIn { public BasicEscapeIn oHeader; }
	/// <summary>
	/// 128 bytes with no count or result field, so int 0 is the first entry rather than a status.
	/// </summary>
	internal unsafe struct GetNotificationListOut
	{
		public fixed int alNotifications[32];
	}

	internal struct GetEventsCompletionTasksIn { public BasicEscapeIn oHeader; }
	/// <summary>
	/// The table starts at byte 0 with no result int, so int 0 is record 0's task id and reads 0
	/// when that record is empty.
	/// </summary>
	internal struct GetEventsCompletionTasksOut
	{
		public DrvCompletionTaskTable oTasks;	// 0
	}

	internal struct MapUserEventIn
	{
		public BasicEscapeIn oHeader;
		public int lAction;						// 12
		public int hUserEvent;					// 16
		public int hKernelEvent;				// 20
	}
	/// <summary>
	/// 76 bytes: the result at 0, the event at 4, the count at 8, then 8 handle-and-type pairs,
	/// with pair k at byte 12 + 8k.
	/// </summary>
	internal unsafe struct MapUserEventOut
	{
		public int lReturn;
		public int hKernelEvent;				// 4
		public int lKernelHandles;				// 8
		public fixed int alKernelHandles[2 * 8];	// 12, handle and type pairs
	}

	#endregion

	#region Application hints

	/// <summary>
	/// 1024 bytes inline, so every name-keyed In is at least 1036 bytes.
	/// </summary>
	internal unsafe struct AppHintsName
	{
		public fixed sbyte achAppName[1024];
	}

	internal struct GetAppHintsIn
	{
		public BasicEscapeIn oHeader;
		public AppHintsName oName;				// 12
	}
	/// <summary>
	/// 48 bytes: the result at 0 and 11 mode ints at 4 to 47.
	/// </summary>
	internal unsafe struct GetAppHintsOut
	{
		public int lReturn;
		public fixed int alModes[11];			// 4
	}

	internal struct GetAppHintsCapsIn { public BasicEscapeIn oHeader; }
	/// <summary>
	/// 80 bytes: the structure size at 0, then 19 capability ints.
	/// </summary>
	internal unsafe struct GetAppHintsCapsOut
	{
		public int lDriverStructureSize;
		public fixed int alCaps[19];			// 4 to 76
	}

	/// <summary>
	/// 1080 bytes: the name at 12 to 1035 and the modes at 1036 to 1079.
	/// </summary>
	internal unsafe struct SetAppHintsIn
	{
		public BasicEscapeIn oHeader;
		public AppHintsName oName;				// 12
		public fixed int alModes[11];			// 1036
	}
	internal struct SetAppHintsOut { public int lReturn; }

	internal struct DeleteAppHintsIn
	{
		public BasicEscapeIn oHeader;
		public AppHintsName oName;				// 12
	}
	internal struct DeleteAppHintsOut { public int lReturn; }

	#endregion

	#region Features

	/// <summary>
	/// 132 bytes: an unsigned count at 0 and 32 items at 4 to 131, the same shape as the
	/// count-plus-32 Outs below.
	/// </summary>
	internal unsafe struct DrvHandleList
	{
		public uint uiCount;
		public fixed int alItems[32];
	}

	internal struct IsFeatureSupportedIn { public BasicEscapeIn oHeader; public int lFeatureID; }
	internal struct IsFeatureSupportedOut { public int lResult; }

	internal struct CreateFeatureHandleIn { public BasicEscapeIn oHeader; public int lFeatureID; }
	internal struct CreateFeatureHandleOut { public int bHandleValid; public int hFeature; }

	/// <summary>
	/// Feature handle at 12 and action at 16; the Out places its task table at 4, 40964 bytes in
	/// all.
	/// </summary>
	internal struct DestroyFeatureHandleIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int lAction;						// 16
	}
	internal struct DestroyFeatureHandleOut
	{
		public int lReturn;
		public DrvCompletionTaskTable oTasks;	// 4
	}

	internal struct GetFeatureInstanceHandlesIn { public BasicEscapeIn oHeader; public int lFeatureID; }
	internal unsafe struct GetFeatureInstanceHandlesOut
	{
		public uint uiCount;
		public fixed int ahFeatures[32];
	}

	internal struct GetFeatureInfoIn { public BasicEscapeIn oHeader; public int hFeature; }
	/// <summary>
	/// 20 bytes, with the sources at 12 and the destinations at 16.
	/// </summary>
	internal struct GetFeatureInfoOut
	{
		public int bHandleValid;
		public int bFeatureEnabled;
		public int lFeatureType;
		public int fSources;
		public int fDestinations;
	}

	internal struct GetFeatureSupportedSourcesIn { public BasicEscapeIn oHeader; public int hFeature; }
	internal unsafe struct GetFeatureSupportedSourcesOut
	{
		public uint uiCount;
		public fixed int afCombinations[32];
	}

	internal struct GetFeatureSupportedDestinationsIn { public BasicEscapeIn oHeader; public int hFeature; }
	internal unsafe struct GetFeatureSupportedDestinationsOut
	{
		public uint uiCount;
		public fixed int afCombinations[32];
	}

	/// <summary>
	/// 20-byte request that is the sole field of the four Find requests and BringFeatureToTopIn, so
	/// all five share this layout; fOutputs at 16 holds the source or destination mask for each
	/// function.
	/// </summary>
	internal struct FeatureMaskIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int fOutputs;					// 16
	}

	internal struct FindFeatureSourceSupportedAttributesIn { public FeatureMaskIn oRequest; }
	internal struct FindFeatureSourceSupportedAttributesOut { public int fAttributes; }
	internal struct FindFeatureSourcesAdjustableAttributesIn { public FeatureMaskIn oRequest; }
	internal struct FindFeatureSourcesAdjustableAttributesOut { public int fAttributes; }
	internal struct FindFeatureDestinationSupportedAttributesIn { public FeatureMaskIn oRequest; }
	internal struct FindFeatureDestinationSupportedAttributesOut { public int fAttributes; }
	internal struct FindFeatureDestinationsAdjustableAttributesIn { public FeatureMaskIn oRequest; }
	internal struct FindFeatureDestinationsAdjustableAttributesOut { public int fAttributes; }

	internal struct BringFeatureToTopIn { public FeatureMaskIn oRequest; }
	internal struct BringFeatureToTopOut { public int fDestinationsBroughtToTop; }

	/// <summary>
	/// Attribute fields of one source or destination, as the driver reports them from Out byte 4
	/// and takes them from In byte 28 (feature adjust: the selected mode ends at byte 2116).
	/// </summary>
	internal unsafe struct FeatureAttributeFields
	{
		/// <summary>
		/// The Set In totals 28 + 2116 = 2144 bytes and the Get Out 4 + 2116 = 2120. A field at Set
		/// In byte b is at Get Out byte b - 24, so an aspect ratio written at In int 7 (byte 28)
		/// reads back at Out byte 4.
		/// </summary>
		public const int SIZE = 2116;

		public fixed byte abFields[SIZE];
	}

	internal struct GetFeatureSourceAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int lSource;						// 16
	}
	internal struct GetFeatureSourceAttributesOut
	{
		public int lReturn;
		public FeatureAttributeFields oFields;	// 4
	}

	internal struct GetFeatureDestinationAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int lDestination;				// 16
	}
	internal struct GetFeatureDestinationAttributesOut
	{
		public int lReturn;
		public FeatureAttributeFields oFields;	// 4
	}

	/// <summary>
	/// fActions at int 6 is the mask of attributes sent, which SetDVDMaxDestinationsAttributes
	/// fills bit by bit; the Out's int 0 is fApplied.
	/// </summary>
	internal struct SetFeatureSourcesAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int fSources;					// 16
		public int bTest;						// 20
		public int fActions;					// 24
		public FeatureAttributeFields oFields;	// 28
	}
	/// <summary>
	/// The task table at 4 makes this Out 40964 bytes.
	/// </summary>
	internal struct SetFeatureSourcesAttributesOut
	{
		public int fApplied;
		public DrvCompletionTaskTable oTasks;	// 4
	}

	internal struct SetFeatureDestinationsAttributesIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int fDestinations;				// 16
		public int bTest;						// 20
		public int fActions;					// 24
		public FeatureAttributeFields oFields;	// 28
	}
	internal struct SetFeatureDestinationsAttributesOut
	{
		public int fApplied;
		public DrvCompletionTaskTable oTasks;	// 4
	}

	/// <summary>
	/// 24-byte In. Here bTest is at 16 and the requested state at 20, whereas in the attribute Sets
	/// bTest is at 20.
	/// </summary>
	internal struct SetFeatureActivatedStateIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int bTest;						// 16
		public int eRequestedState;				// 20
	}
	internal struct SetFeatureActivatedStateOut
	{
		public int lReturn;
		public DrvCompletionTaskTable oTasks;	// 4
	}

	/// <summary>
	/// 28-byte In: the source mask at 20 and the destination flags at 24.
	/// </summary>
	internal struct UpdateFeatureOutputsIn
	{
		public BasicEscapeIn oHeader;
		public int hFeature;					// 12
		public int bTest;						// 16
		public int uiMask;						// 20, sources
		public int eUpdateoutputFlags;			// 24, destinations
	}
	internal struct UpdateFeatureOutputsOut
	{
		public int lReturn;
		public DrvCompletionTaskTable oTasks;	// 4
	}

	/// <summary>
	/// No feature handle: the query is keyed by the destination alone, at byte 12.
	/// </summary>
	internal struct GetFeatureDestinationStackIn
	{
		public BasicEscapeIn oHeader;
		public int lDestination;				// 12
	}
	internal unsafe struct GetFeatureDestinationStackOut
	{
		public uint uiCount;
		public fixed int ahFeatures[32];
	}

	internal struct GetFeaturesChangesIn { public BasicEscapeIn oHeader; }
	/// <summary>
	/// 260 bytes: the count at 0 and up to 32 handle-and-flags pairs, with pair k at byte 4 + 8k.
	/// </summary>
	internal unsafe struct GetFeaturesChangesOut
	{
		public int lCount;
		public fixed int alChanges[2 * 32];		// 4, handle and flags pairs
	}

	#endregion

	#region Window tracking

	/// <summary>
	/// Same field order as a Win32 RECT: 16 bytes.
	/// </summary>
	internal struct WNDRECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// hWindow is pointer-sized, so the record is 24 bytes in a 64-bit process and 20 in a 32-bit
	/// one.
	/// </summary>
	internal struct WNDDATA
	{
		public nint hWindow;
		public WNDRECT pRectWindow;
	}

	/// <summary>
	/// Only the first window record is declared, so the struct's size covers one of up to 64
	/// records; type at 12 selects between a process id and a window list.
	/// </summary>
	internal unsafe struct WndTrackIn
	{
		public const int MAXWINDOWS = 64;

		public BasicEscapeIn oHeader;
		public int type;						// 12: 1 process id, 2 window list
		public fixed sbyte ProcessName[12];		// 16
		public WNDDATA data;					// 32, first of MAXWINDOWS records, hWindow 0 ends the list
	}
	internal struct WndTrackOut
	{
		public int lReturn;
		public int dwProcessId;
	}

	/// <summary>
	/// 20-byte In: the caller id at 12 as an unsigned int and the enable flag at 16; the Out is the
	/// 4-byte result.
	/// </summary>
	internal struct IN_WINDOWTRACK
	{
		public BasicEscapeIn oHeader;
		public uint ulCallerID;					// 12, EWNDTRACK_CALLERID
		public int fEnable;						// 16
	}
	internal struct OUT_WINDOWTRACK
	{
		public int lReturn;
	}

	#endregion
}
