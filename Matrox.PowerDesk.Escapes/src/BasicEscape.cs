// The driver escape protocol.
//
// Every escape class talks to the display driver through Escape.Call, which opens a DC on the
// display (gdi32 CreateDC with the display name, "\\.\DISPLAY1" ...) and sends one ExtEscape
// with the escape number Escape.DRIVERESCAPE:
//
//     ExtEscape(hdc, DRIVERESCAPE, In.ulSizeIn, In, In.ulSizeOut, Out)
//
// In buffer:  bytes 0..11 are the BasicEscapeIn header, three 32-bit ints:
//                 0  ulSizeIn     size of the whole In buffer, header included
//                 4  ulFunction   one EscapeFunction code, below
//                 8  ulSizeOut    size of the Out buffer the driver may fill
//             the request's own fields start at byte 12 (int 3).
// Out buffer: filled by the driver; no header. For most functions int 0 is the result
//             (1 = success, supported, valid ...); the other fields are those of the function's
//             Out structure (EscapeBuffers.cs). Buffers are allocated zeroed by each escape class.
// ExtEscape returns > 0 when the driver handled the function; 0 or less (no DC, display not
// driven by the board, unknown function, wrong sizes) makes Call raise
// DriverStateInvalidException. Escape.IsSupported asks the driver with QUERYESCSUPPORT whether it
// answers DRIVERESCAPE at all.
//
// Completion tasks are 40-byte DrvCompletionTask records (task id, then the task info); the Set
// functions return a table of DrvCompletionTask.MAXTASKS records starting at Out byte 4, empty
// records having task id 0.
//
// Feature attribute functions (Get/SetFeatureSource/DestinationAttributes) share one layout: the
// Set In carries the feature handle (int 3), the source or destination mask (int 4), the test flag
// (int 5), the mask of attributes sent (int 6) and the attribute fields from byte 28; the Get Out
// carries the result at int 0 and the same attribute fields from byte 4 (Get Out offset = Set In
// offset - 24), followed by what the driver only reports (supported modes, orientations ...).

namespace Matrox.PowerDesk.Escapes
{
	/// <summary>
	/// The 12-byte header that starts every In buffer.
	/// </summary>
	public struct BasicEscapeIn
	{
		public int ulSizeIn;
		public int ulFunction;
		public int ulSizeOut;
	}

	/// <summary>
	/// The start of every Out buffer; int 0 is the result for most functions.
	/// </summary>
	public struct BasicEscapeOut
	{
		public int lReturn;
	}

	/// <summary>
	/// One code per distinct escape, written in BasicEscapeIn.ulFunction.
	/// </summary>
	public class EscapeFunction
	{
		public const int QUERYVERSION								= 1;
		public const int GETBOARDINFO								= 2;
		public const int GETDRIVERINFO								= 3;
		public const int GETDRIVERNAMES								= 4;
		public const int GETBIOSINFO								= 5;
		public const int GETMEMORYINFO								= 6;
		public const int GETRAMDACINFO								= 7;
		public const int ENUMDISPLAYOUTPUTS							= 8;
		public const int GETOUTPUTINFO								= 9;
		public const int GETMONITORINFO								= 10;
		public const int ENUMSTDVIDPARMS							= 11;
		public const int ISADAPTERATTRIBUTESUPPORTED				= 12;
		public const int ISADAPTERATTRIBUTEADJUSTABLE				= 13;
		public const int GETADAPTERATTRIBUTES						= 14;
		public const int SETADAPTERATTRIBUTES						= 15;
		public const int ISDISPLAYATTRIBUTESUPPORTED				= 16;
		public const int ISDISPLAYATTRIBUTEADJUSTABLE				= 17;
		public const int GETDISPLAYATTRIBUTES						= 18;
		public const int SETDISPLAYATTRIBUTES						= 19;
		public const int ISOUTPUTATTRIBUTESUPPORTED					= 20;
		public const int ISOUTPUTATTRIBUTEADJUSTABLE				= 21;
		public const int GETOUTPUTATTRIBUTES						= 22;
		public const int SETOUTPUTATTRIBUTES						= 23;
		public const int GETPROCAMP									= 24;
		public const int SETPROCAMP									= 25;
		public const int SETMONITORRANGE							= 26;
		public const int TRANSACTION								= 27;
		public const int GETNOTIFICATIONLIST						= 28;
		public const int GETEVENTSCOMPLETIONTASKS					= 29;
		public const int MAPUSEREVENT								= 30;
		public const int GETAPPHINTS								= 31;
		public const int GETAPPHINTSCAPS							= 32;
		public const int SETAPPHINTS								= 33;
		public const int DELETEAPPHINTS								= 34;
		public const int ISFEATURESUPPORTED							= 35;
		public const int CREATEFEATUREHANDLE						= 36;
		public const int DESTROYFEATUREHANDLE						= 37;
		public const int GETFEATUREINSTANCEHANDLES					= 38;
		public const int GETFEATUREINFO								= 39;
		public const int GETFEATURESUPPORTEDSOURCES					= 40;
		public const int GETFEATURESUPPORTEDDESTINATIONS			= 41;
		public const int FINDFEATURESOURCESUPPORTEDATTRIBUTES		= 42;
		public const int FINDFEATURESOURCESADJUSTABLEATTRIBUTES		= 43;
		public const int FINDFEATUREDESTINATIONSUPPORTEDATTRIBUTES	= 44;
		public const int FINDFEATUREDESTINATIONSADJUSTABLEATTRIBUTES	= 45;
		public const int GETFEATURESOURCEATTRIBUTES					= 46;
		public const int GETFEATUREDESTINATIONATTRIBUTES			= 47;
		public const int SETFEATURESOURCESATTRIBUTES				= 48;
		public const int SETFEATUREDESTINATIONSATTRIBUTES			= 49;
		public const int SETFEATUREACTIVATEDSTATE					= 50;
		public const int UPDATEFEATUREOUTPUTS						= 51;
		public const int BRINGFEATURETOTOP							= 52;
		public const int GETFEATUREDESTINATIONSTACK					= 53;
		public const int GETFEATURESCHANGES							= 54;
		public const int WINDOWTRACK								= 55;
		public const int WNDOBJECTSETUP								= 56;
	}

	/// <summary>
	/// Actions and return codes shared by several escapes.
	/// </summary>
	public class DrvGeneric
	{
		public enum ACTIONS
		{
			TEST	= 1,
			DESTROY	= 2,
			MAP		= 3,
			UNMAP	= 4
		}

		public enum RETURNCODE
		{
			FAILURE	= 0,
			SUCCESS	= 1
		}
	}
}
