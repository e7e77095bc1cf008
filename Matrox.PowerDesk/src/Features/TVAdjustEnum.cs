namespace Matrox.PowerDesk.Features
{
	public enum TVAdjustAttribute
	{
		BoundingRect = 0x00000001,
		DisplayRect = 0x00000002,
		Overscan = 0x00000004,
	}

	/// <summary>
	/// Values 0 to 8 follow a 3x3 grid read row by row: value = row*3 + column, so Center = 1*3 + 1
	/// = 4.
	/// </summary>
	public enum TVAdjustCommand
	{
		/// <summary>
		/// Shift display upper left.
		/// </summary>
		UpLeft = 0,

		/// <summary>
		/// Shift display up.
		/// </summary>
		Up = 1,

		/// <summary>
		/// Shift display upper right.
		/// </summary>
		UpRight = 2,

		/// <summary>
		/// Shift display left.
		/// </summary>
		Left = 3,

		/// <summary>
		/// Reset display to default position.
		/// </summary>
		Center = 4,

		/// <summary>
		/// Shift display right.
		/// </summary>
		Right = 5,

		/// <summary>
		/// Shift display down left.
		/// </summary>
		DownLeft = 6,

		/// <summary>
		/// Shift display down.
		/// </summary>
		Down = 7,

		/// <summary>
		/// Shift display down right.
		/// </summary>
		DownRight = 8,
	}

}
