using System;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Window messages and their parameters that the program handles in its window procedures.
	/// </summary>
	public class Win32Constants
	{
		public const int WM_DESTROY           = 0x0002;
		public const int WM_ENDSESSION        = 0x0016;
		/// <summary>
		/// Sent to all top-level windows after the display resolution changed.
		/// </summary>
		public const int WM_DISPLAYCHANGE     = 0x007E;
		/// <summary>
		/// WParam holds one of the PBT_ values below.
		/// </summary>
		public const int WM_POWERBROADCAST    = 0x0218;
		public const int WM_DEVICECHANGE      = 0x0219;
		/// <summary>
		/// Sent to windows registered with WTSRegisterSessionNotification; WParam holds one of
		/// Win32System.WTS_NOTIFY_ID.
		/// </summary>
		public const int WM_WTSSESSION_CHANGE = 0x02B1;
		/// <summary>
		/// Posted to the window that registered the hotkey; WParam holds the hotkey id.
		/// </summary>
		public const int WM_HOTKEY            = 0x0312;

		public const int PBT_APMRESUMECRITICAL  = 0x0006;
		public const int PBT_APMRESUMESUSPEND   = 0x0007;
		public const int PBT_APMRESUMEAUTOMATIC = 0x0012;

		/// <summary>
		/// Index of the extended window style for GetWindowLong and SetWindowLong
		/// </summary>
		public const int GWL_EXSTYLE          = -20;
	}
}
