/*
 * Extends a display mode with five extra properties stored in an int array, plus named constants
 * for their slots and values. Equals and GetHashCode use all nine values, while CompareTo sorts by
 * the four base fields only.
 */
using System;

namespace Matrox.PowerDesk.Escapes
{
	[Serializable]
	public partial class DisplayModeEx : DisplayMode, IComparable
	{
		/// <summary>
		/// Slot positions in modeProperties; the getters below read the same slots by literal
		/// index.
		/// </summary>
		public const int PROPERTY_INDEX_MODEID = 0;

		public const int PROPERTY_INDEX_SCANNING_METHOD = 1;

		public const int PROPERTY_INDEX_REFRESH_DIVIDER = 2;

		public const int PROPERTY_INDEX_COPY_PROTECTION = 3;

		public const int PROPERTY_INDEX_CATEGORY = 4;

		/// <summary>
		/// 255 marks a property that does not apply, for each of the five kinds.
		/// </summary>
		public const int MODEID_NOT_APPLICABLE = 255;

		public const int SCANNING_METHOD_PROGRESSIVE = 1;

		public const int SCANNING_METHOD_INTERLACED = 2;

		public const int SCANNING_METHOD_NOT_APPLICABLE = 255;

		public const int REFRESH_NO_DIVIDER = 1;

		public const int REFRESH_DIVIDER_1_001 = 2;

		public const int REFRESH_DIVIDER_NOT_APPLICABLE = 255;

		public const int COPY_PROTECTION_NOTSUPPORTED = 1;

		public const int COPY_PROTECTION_SUPPORTED = 2;

		public const int COPY_PROTECTION_NOT_APPLICABLE = 255;

		public const int CATEGORY_STANDARD = 1;

		public const int CATEGORY_ADVANCED = 2;

		public const int CATEGORY_NOT_APPLICABLE = 255;

		/// <summary>
		/// Must hold at least five entries before any getter, Equals or GetHashCode runs; it is
		/// never created here, so a null or short array throws.
		/// </summary>
		public int[] modeProperties;

		public int GetScanningMethod()
		{
			return modeProperties[1];
		}

		public int GetModeID()
		{
			return modeProperties[0];
		}

		public int GetRefreshDivider()
		{
			return modeProperties[2];
		}

		public int GetCopyProtectionSupport()
		{
			return modeProperties[3];
		}

		public int GetCategory()
		{
			return modeProperties[4];
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			// The exact type check means a DisplayModeEx never equals an instance of a derived
			// type, even with the same values.
			if (obj != null && GetType() == obj.GetType())
			{
				DisplayModeEx other = obj as DisplayModeEx;
				if (iDisplayWidth == other.iDisplayWidth && iDisplayHeight == other.iDisplayHeight && iPixelDepth == other.iPixelDepth && iRefreshRate == other.iRefreshRate && modeProperties[1] == other.modeProperties[1] && modeProperties[0] == other.modeProperties[0] && modeProperties[2] == other.modeProperties[2] && modeProperties[3] == other.modeProperties[3] && modeProperties[4] == other.modeProperties[4])
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Orders modes by width, height, pixel depth and refresh rate, smallest first.
		/// </summary>
		public int CompareTo(object obj)
		{
			// Any other type throws InvalidCastException; modes differing only in modeProperties
			// compare as 0 though Equals returns false.
			DisplayModeEx other = (DisplayModeEx)obj;
			if (iDisplayWidth != other.iDisplayWidth)
			{
				return iDisplayWidth.CompareTo(other.iDisplayWidth);
			}
			if (iDisplayHeight != other.iDisplayHeight)
			{
				return iDisplayHeight.CompareTo(other.iDisplayHeight);
			}
			if (iPixelDepth != other.iPixelDepth)
			{
				return iPixelDepth.CompareTo(other.iPixelDepth);
			}
			return iRefreshRate.CompareTo(other.iRefreshRate);
		}

		public override int GetHashCode()
		{
			// XOR lets swapped values collide: 1920x1080 and 1080x1920 with the same other values
			// hash alike.
			return modeProperties[4] ^ modeProperties[3] ^ modeProperties[2] ^ modeProperties[1] ^ modeProperties[0] ^ iRefreshRate ^ iPixelDepth ^ iDisplayHeight ^ iDisplayWidth;
		}
	}
}
