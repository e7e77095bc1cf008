namespace Matrox.PowerDesk
{
using System;

using Matrox.PowerDesk.Devices;

using System.Drawing;

[Serializable]
public class ModeChange
{
	public static void FindNearestValidModeChange(Matrox.PowerDesk.Devices.IDisplay display, ref ModeChange modeChange)
	{
		if (!modeChange.mSizeSpecified)
			throw new ArgumentException(
				"Specified mode parameter does not specify a size.",
				"modeChange"
            );

		try {
			ModeChange.FindNearestValidModeChange(display, ref modeChange, false);
		}
		catch (Exception)
		{
			ModeChange.FindNearestValidModeChange(display, ref modeChange, true);
		}
	}

	private static void FindNearestValidModeChange(Matrox.PowerDesk.Devices.IDisplay display, 
												   ref ModeChange modeChange, bool useRawModes)
	{
		// Find the supported mode that's closest to the requested one, based on
		// the following rules, ranked from most to least important:
		//
		// 1) Pick the one closest to the requested size without exceeding it,
		//	  always preferring a closer width to a closer height.
		// 2) If no pixel depth is specified, then pick the highest one up to 32 bpp.
		// 3) If a frequency is specified, pick the closest one not above it.

		ModeChange userMode = null;
		if (modeChange.FrequencySpecified)
			userMode = new ModeChange(modeChange.Size,
                                      modeChange.PixelDepthSpecified ? modeChange.PixelDepth : 32,
                                      modeChange.Frequency);
		else
			userMode = new ModeChange(modeChange.Size,
                                      modeChange.PixelDepthSpecified ? modeChange.PixelDepth : 32);

		Mode[] modes = null;
		if (useRawModes)
			modes = display.AvailableRawModes;
		else
			modes = display.AvailableModes;

		Mode closestMode = default(Mode);

		foreach (Mode testedMode in modes)
		{
			bool ignoreMode = false;

			// We don't want any mode that is too large for our needs.
			if (testedMode.Size.Width > userMode.Size.Width ||
				testedMode.Size.Height > userMode.Size.Height ||
				testedMode.PixelDepth > userMode.PixelDepth ||
				(modeChange.FrequencySpecified && testedMode.Frequency > userMode.Frequency))
				ignoreMode = true;

			// I'll sort all the modes in the ballpark of the mode, so that I have a good idea of which one
			// is the one that has both a width and height as close as possible to the mode, without having
			// either larger.

			if (!ignoreMode)
			{
				if (testedMode.Size.Width > closestMode.Size.Width)
				{
					closestMode = testedMode;
					ignoreMode = true;
				}
				else if (testedMode.Size.Width < closestMode.Size.Width)
				{
					ignoreMode = true;
				}
			}

			if (!ignoreMode)
			{
				if (testedMode.Size.Height > userMode.Size.Height)
				{
					ignoreMode = true;
				}
				else
				{
					if (testedMode.Size.Height > closestMode.Size.Height)
					{
						closestMode = testedMode;
						ignoreMode = true;
					}
					else if (testedMode.Size.Height < closestMode.Size.Height)
					{
						ignoreMode = true;
					}
				}
			}

			// Now, from what I have left, I'll extract the closest pixel depth.
			if (!ignoreMode)
			{
				if (testedMode.PixelDepth > userMode.PixelDepth)
				{
					ignoreMode = true;
				}
				else
				{
					if (testedMode.PixelDepth > closestMode.PixelDepth)
					{
						closestMode = testedMode;
						ignoreMode = true;
					}
					else if (testedMode.PixelDepth < closestMode.PixelDepth)
					{
						ignoreMode = true;
					}
				}
			}
			else
			{
				ignoreMode = true;
			}

			if (modeChange.FrequencySpecified)
			{
				if (!ignoreMode)
				{
					if (testedMode.Frequency > userMode.Frequency)
					{
						ignoreMode = true;
					}
					else
					{
						if (testedMode.Frequency > closestMode.Frequency)
						{
							closestMode = testedMode;
							ignoreMode = true;
						}
						else if (testedMode.Frequency < closestMode.Frequency)
						{
							ignoreMode = true;
						}
					}
				}
				else
				{
					ignoreMode = true;
				}
			}
		} // foreach (testedMode in modes)

		if (closestMode.Size.IsEmpty ||
			closestMode.PixelDepth == 0 ||
			closestMode.Frequency == 0)
		{
			throw new ApplicationException(
				"Unable to find a valid mode close to the passed-in mode: " + userMode.ToString()
            );
		}

		if (modeChange.FrequencySpecified)
			modeChange = new ModeChange(closestMode);
		else
		{
			modeChange.Size = closestMode.Size;
			modeChange.PixelDepth = closestMode.PixelDepth;
		}
	}

	//
	// CLASS MEMBERS - CONSTRUCTION
	//
	public ModeChange(Size size)
	{
		mSize = size;
		mSizeSpecified = true;
	}

	public ModeChange(Size size, int pixelDepth)
	{
		mSize = size;
		mSizeSpecified = true;

		mPixelDepth = pixelDepth;
		mPixelDepthSpecified = (pixelDepth > 0);
	}

	public ModeChange(Size size, int pixelDepth, int frequency)
	{
		mSize = size;
		mSizeSpecified = true;

		mPixelDepth = pixelDepth;
		mPixelDepthSpecified = (pixelDepth > 0);

		mFrequency = frequency;
		mFrequencySpecified = (frequency > 0);
	}

	public ModeChange(Mode mode)
	{
		if (mode.Size != Size.Empty)
		{
			mSize = mode.Size;
			mSizeSpecified = true;
		}

		if (mode.PixelDepth > 0)
		{
			mPixelDepth = mode.PixelDepth;
			mPixelDepthSpecified = true;
		}

		if (mode.Frequency > 0)
		{
			mFrequency = mode.Frequency;
			mFrequencySpecified = true;
		}
	}
	#region Properties

	// Size
	public Size Size
	{
		get { return mSize; }
		set { mSize = value; mSizeSpecified = true; }
	}

	public bool SizeSpecified { get { return mSizeSpecified; } }
	private Size mSize = Size.Empty;
	private bool mSizeSpecified;

	// Pixel Depth
	public int PixelDepth
	{
		get { return mPixelDepth; }
		set { mPixelDepth = value; mPixelDepthSpecified = true; }
	}

	public bool PixelDepthSpecified { get { return mPixelDepthSpecified; } }
	private int mPixelDepth;
	private bool mPixelDepthSpecified;

	// Frequency
	public int Frequency
	{
		get { return mFrequency; }
		set { mFrequency = value; mFrequencySpecified = true; }
	}

	public bool FrequencySpecified { get { return mFrequencySpecified; } }
	private int mFrequency;
	private bool mFrequencySpecified;
	#endregion
	#region Provided Operators...
	public override bool Equals(object src)
	{
		if (src == null || !(src is ModeChange))
			return false;

		ModeChange other = (ModeChange) src;
		if (other.SizeSpecified && mSizeSpecified && other.Size != mSize)
			return false;

		if (other.SizeSpecified != mSizeSpecified)
			return false;

		if (other.PixelDepthSpecified && mPixelDepthSpecified && other.PixelDepth != mPixelDepth)
			return false;

		if (other.PixelDepthSpecified != mPixelDepthSpecified)
			return false;

		if (other.FrequencySpecified && mFrequencySpecified && other.Frequency != mFrequency)
			return false;

		if (other.FrequencySpecified != mFrequencySpecified)
			return false;

		return true;
	}

	public override int GetHashCode()
	{
		// Equal objects must have the same hashcode, so this is the best way to do it
		// in this case.
		return mSize.GetHashCode() +
				mFrequency.GetHashCode() +
				mPixelDepth.GetHashCode();
	}

	public override string ToString()
	{
		string s = "";

		if (mSizeSpecified)
			s += mSize.ToString() + " ";

		if (mPixelDepthSpecified)
			s = s + mPixelDepth + " bpp ";

		if (mFrequencySpecified)
			s = s + mFrequency + " Hz";

		return s;
	}
	#endregion
}
}
