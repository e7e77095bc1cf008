/// <summary>
/// Holds two groups of integer constants in the global namespace: PROCAMPID values 1 through 7, and
/// PROCAMPSETID values 2 through 4. The groups share the values 2, 3 and 4, so a bare number cannot
/// tell which group it came from.
/// </summary>
public class ProcAmpIDs
{
	public const int PROCAMPID_ANTIFLICKER = 1;
	public const int PROCAMPID_BRIGHTNESS = 2;
	public const int PROCAMPID_COLORENABLE = 3;
	public const int PROCAMPID_CONTRAST = 4;
	public const int PROCAMPID_GAMMA = 5;
	public const int PROCAMPID_HUE = 6;
	public const int PROCAMPID_SATURATION = 7;
	public const int PROCAMPSETID_DESKTOPONTV = 2;
	public const int PROCAMPSETID_VIDEOONMONITOR = 3;
	public const int PROCAMPSETID_VIDEOONTV = 4;
}
