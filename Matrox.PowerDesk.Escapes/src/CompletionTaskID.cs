/// <summary>
/// Holds sixteen integer constants numbered 0 through 15 with no gaps, each value used once, and
/// COMPTASKID_NONE is 0. The class sits in the global namespace, outside the Escapes namespace, and
/// has no other members, so its values are read directly as constants.
/// </summary>
public class CompletionTaskID
{
	public const int COMPTASKID_NONE = 0;
	public const int COMPTASKID_RESETDISPLAY = 1;
	public const int COMPTASKID_CHANGEMODE = 2;
	public const int COMPTASKID_REBUILDMODELIST = 3;
	public const int COMPTASKID_RESETCURSOR = 4;
	public const int COMPTASKID_REBOOT = 5;
	public const int COMPTASKID_SETCURSORPOS = 6;
	public const int COMPTASKID_PANLOCK = 7;
	public const int COMPTASKID_ATTACHSECONDARY = 8;
	public const int COMPTASKID_WINDOW_TRACK_START = 9;
	public const int COMPTASKID_WINDOW_TRACK_STOP = 10;
	public const int COMPTASKID_APPLYNEARESTVALIDMODE = 11;
	public const int COMPTASKID_FIXPIXELDEPTH_MSSETTINGS = 12;
	public const int COMPTASKID_RESET_SHELLICONCACHE = 13;
	public const int COMPTASKID_CHANGEMODE_REGISTRY = 14;
	public const int COMPTASKID_SHUTDOWN = 15;
}
