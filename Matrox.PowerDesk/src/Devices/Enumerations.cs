namespace Matrox.PowerDesk.Devices
{
	/// <summary>
	/// Specifies whether the graphics adapter should be forced in specific modes.
	/// </summary>
	public enum UseColors
	{
		/// <summary>
		/// The graphics adapter is running in color mode.
		/// </summary>
		On = 1,

		/// <summary>
		/// The graphics adapter is running in grayscaled mode.
		/// </summary>
		Off = 2,
	}

	/// <summary>
	/// Specifies whether the device should display with a grayscale palette.
	/// </summary>
	public enum UseGrayPalette
	{
		/// <summary>
		/// The output is running with a grayscale palette.
		/// </summary>
		On = 1,

		/// <summary>
		/// The output is using a palette that was loaded.
		/// </summary>
		Off = 2,
	}

	/// <summary>
    /// Specifies whether the graphics adapter should be forced in specific gray levels.
	/// </summary>
	public enum UseKiloGray
	{
		/// <summary>
		/// The graphics adapter is running in millions of colors or 10 bits per pixel.
		/// </summary>
		On = 1,

		/// <summary>
		/// The graphics adapter is running in 256 grays or 8 bits per pixel.
		/// </summary>
		Off = 2,
	}
}
