namespace Matrox.PowerDesk
{
using System;

using System.Drawing;
using Matrox.PowerDesk.Escapes;

/// <summary>
/// A localizable mode that provides formatting based on the current culture.
/// </summary>
public class LocalizableDisplayMode
{
	public LocalizableDisplayMode(Mode mode)
	{
		mMode = mode;
	}

	#region Properties
	public Mode Mode { get { return mMode; } }

	private readonly Mode mMode;

	#endregion

    #region Provided Operators...

    public override bool Equals(object src)
    {
        if (src == null || !(src is LocalizableDisplayMode))
            return false;

        LocalizableDisplayMode mode = (LocalizableDisplayMode) src;
        if (mode.Mode.Size != mMode.Size)
            return false;

        if (mode.Mode.PixelDepth != mMode.PixelDepth)
            return false;

        if (mode.Mode.Frequency != mMode.Frequency)
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Equal objects must have the same hashcode, so this is the best way to do it in this case
        return mMode.Size.GetHashCode() ^ mMode.Frequency.GetHashCode() ^ mMode.PixelDepth.GetHashCode();
    }

	public override string ToString()
	{
		string s = "";
		if (mMode.Frequency == 0)
		{
			string format = StaticManagers.StringManager.GetString("ModeFormat.WidthHeight");
			s = String.Format(format, mMode.Size.Width, mMode.Size.Height);
		}
		else
		{
			string format = StaticManagers.StringManager.GetString("ModeFormat.WidthHeightRefresh");
			s = String.Format(format, mMode.Size.Width, mMode.Size.Height, mMode.Frequency);
		}

		return s;
	}
	#endregion
}
}
