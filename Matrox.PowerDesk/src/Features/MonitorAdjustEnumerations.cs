namespace Matrox.PowerDesk.Features
{
	/// <summary>
	/// Single-bit values, one per IMonitorAdjust property of the same name, except Refresh, which
	/// matches RefreshRate.
	/// </summary>
	public enum MonitorAdjustAttribute
	{
		CustomizationsInUse = 0x00000001,
		Refresh = 0x00000002,	
		CurrentModeCustomized = 0x00000004,
		OutsideWindowsPruning = 0x00000008,
		/// <summary>
		/// These two name actions rather than stored values; their properties have no getter.
		/// </summary>
		CustomizationCommand = 0x00000010,
		ImageCommand = 0x00000020,
	}

	/// <summary>
	/// Specifies the action to be executed by the ImageCommand command.
	/// </summary>
	public enum ImageCommand
	{
		/// <summary>
		/// Does not apply an action.
		/// </summary>
		NOOP = 0,

		/// <summary>
		/// Moves image left one pixel.
		/// </summary>
		MoveLeft = 1,

		/// <summary>
		/// Moves image right one pixel.
		/// </summary>
		MoveRight = 2,

		/// <summary>
		/// Moves image up one pixel.
		/// </summary>
		MoveUp = 3,

		/// <summary>
		/// Moves image down one pixel.
		/// </summary>
		MoveDown = 4,

		/// <summary>
		/// Shrinks image horizontally one pixel.
		/// </summary>
		ShrinkHorizontal = 5,

		/// <summary>
		/// Expands image horizontally one pixel.
		/// </summary>
		ExpandHorizontal = 6,

		/// <summary>
		/// Shrinks image vertically one pixel.
		/// </summary>
		ShrinkVertical = 7,

		/// <summary>
		/// Expands image vertically one pixel.
		/// </summary>
		ExpandVertical = 8,
    }
}
