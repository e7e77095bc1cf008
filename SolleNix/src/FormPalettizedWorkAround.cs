using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;

namespace SolleNix
{
	/// <summary>
	/// This class helps working around Windows native palletized
	/// display mode in 8 bpp. In this mode, only the 20 standard
	/// colors are guaranteed to be rendered correctly (because they
	/// are mapped to a real color). Any other requested color will
	/// be remapped to one of the 20 standard color. See this url for
	/// the complete list of standard colors.
	/// http://support.microsoft.com/default.aspx?scid=http://support.microsoft.com:80/support/kb/articles/q170/5/98.asp&NoWebContent=1
	/// </summary>
	public class FormPalettizedWorkAround
	{
		/// <summary>
		/// Layouts mirror the native Win32 DEVMODE structures for EnumDisplaySettings; field order
		/// and offsets must not change.
		/// </summary>
		public struct POINTL
		{
			public int x;
			public int y;
		}
		/// <summary>
		/// Printer fields and the display position share one memory block, as in the native union.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct DEVMODE_union {
			[FieldOffset(0)]  public short dmOrientation;
			[FieldOffset(2)]  public short dmPaperSize;
			[FieldOffset(4)]  public short dmPaperLength;
			[FieldOffset(6)]  public short dmPaperWidth;
			[FieldOffset(0)]  public POINTL dmPosition;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct DEVMODE
		{
			private const int CCHDEVICENAME = 32;
			private const int CCHFORMNAME = 32;

			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=CCHDEVICENAME)]
			public String dmDeviceName;
			public Int16 dmSpecVersion;
			public Int16 dmDriverVersion;
			/// <summary>
			/// Must hold the managed struct size before the call, as RunningIn8Bpp sets it.
			/// </summary>
			public Int16 dmSize;
			public Int16 dmDriverExtra;
			public Int32 dmFields;
			public DEVMODE_union u;
			public Int16 dmScale;
			public Int16 dmCopies;
			public Int16 dmDefaultSource;
			public Int16 dmPrintQuality;
			public Int16 dmColor;
			public Int16 dmDuplex;
			public Int16 dmYResolution;
			public Int16 dmTTOption;
			public Int16 dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=CCHFORMNAME)]
			public String dmFormName;
			public Int16 dmLogPixels;
			public Int32 dmBitsPerPel;
			public Int32 dmPelsWidth;
			public Int32 dmPelsHeight;
			public Int32 dmDisplayFlags_Or_Nup;
			public Int32 dmDisplayFrequency;
			public Int32 dmICMMethod;
			public Int32 dmICMIntent;
			public Int32 dmMediaType;
			public Int32 dmDitherType;
			public Int32 dmReserved1;
			public Int32 dmReserved2;
			public Int32 dmPanningWidth;
			public Int32 dmPanningHeight;
		}

		public class ENUM_FLAGS
		{
			/// <summary>
			/// Passed as iModeNum: -1 asks for the current mode, -2 for the mode stored in the
			/// registry.
			/// </summary>
			public const int CURRENT_SETTINGS = -1;
			public const int REGISTRY_SETTINGS = -2;
		}

		/// <summary>
		/// Maps each control to its first seen BackColor so a later restore can bring it back.
		/// </summary>
		private System.Collections.Hashtable mHashControlColor = new Hashtable();

		/// <summary>
		/// Query the driver to know if properties in the first argument
		/// were set or not.
		/// </summary>
		/// <param name="lpszDeviceName">Equivalent to Screen.DeviceName, you can query empty string, ref to "Platform SDK 2002 Aug: Functions [D-K] -> EnumDisplaySettings"</param>
		/// <param name="iModeNum">Equivalent to ENUM_FLAGS, you can query ref to "Platform SDK 2002 Aug: Functions [D-K] -> EnumDisplaySettings"</param>
		/// <param name="lpDevMode">Output Information</param>
		/// <returns>Return true is the call succeeded</returns>
		[DllImport("User32.dll",CharSet = CharSet.Auto)]
		public static extern bool EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

		//Gets a value indicating if we are running in 8 Bpp
		public static bool RunningIn8Bpp
		{
			get
			{
				bool ret = false;

				// Check all attached displays
				Screen[] screens = Screen.AllScreens;
				// True if any attached screen runs at 8 bits per pixel; screens whose query fails
				// are skipped.
				foreach(Screen sc in screens)
				{
					DEVMODE dm = new DEVMODE();
					dm.dmSize = (short)Marshal.SizeOf(dm);

					// Get current settings
					if(FormPalettizedWorkAround.EnumDisplaySettings(sc.DeviceName, -1, ref dm))
					{
						ret = ret || (dm.dmBitsPerPel == 8);
					}
				}

				// Return result
				return ret;
			}
		}

		/// <summary>
		/// Overrides the BackColor property with the color that best matches
		/// this control System.Drawing.SystemColors.Control. By default,
		/// it is System.Drawing.Color.FromKnownColor(KnownColor.Control).
		/// </summary>
		/// <param name="control">The control to affect</param>
		/// <param name="overrideColor">If true, the BackColor property will
		/// be overridden, otherwise the original BackColor will be restored.
		/// You can always revert back to the original color by calling this
		/// method with overrideColor set to false.</param>
		/// <param name="updateSubControls">If true, child containers controls
		/// will also be affected. If false, only the top level control will
		/// be affected.</param>
		public void UpdateControlColor(Control control, bool overrideColor, bool updateSubControls)
		{
			// Variables
			Color overridenColor = SystemColors.Control;

			if(overrideColor == true)
			{
				// Search for the color in Windows standard colors
				ArrayList al = new ArrayList();
				// The candidate list has a single entry, so the best match is always
				// SystemColors.Control.
				al.InsertRange(0, new Color[1]{SystemColors.Control});

				// Compare colors
				int lowestScore = 255 * 255 * 255;
				Color source = control.BackColor;
				foreach(Color dest in al)
				{
					// Compute a score
					int currScore = (source.R - dest.R) * (source.R - dest.R) + 
						(source.G - dest.G) * (source.G - dest.G) +
						(source.B - dest.B) * (source.B - dest.B);

					// Better match
					if(lowestScore > currScore)
					{
						lowestScore = currScore;
						overridenColor = dest;
					}
				}
			}

			// Assign color
			UpdateControlColor(control, overrideColor, overridenColor, updateSubControls);
		}

		/// <summary>
		/// Overrides the BackColor property with the color that best matches
		/// this control System.Drawing.SystemColors.Control. By default,
		/// it is System.Drawing.Color.FromKnownColor(KnownColor.Control).
		/// </summary>
		/// <param name="control">The control to affect</param>
		/// <param name="overrideColor">If true, the BackColor property will
		/// be overridden, otherwise the original BackColor will be restored.
		/// You can always revert back to the original color by calling this
		/// method with overrideColor set to false.</param>
		/// <param name="updateSubControls">If true, child containers controls
		/// will also be affected. If false, only the top level control will
		/// be affected.</param>
		/// <param name="color">Specifies the color to use, if overrideColor
		/// is set to true.</param>
		public void UpdateControlColor(Control control, bool overrideColor, Color color, bool updateSubControls)
		{
			// Subcontrols first, so children that inherit this control's color record it before
			// it is overridden.
			if(updateSubControls == true)
			{
				// Recursion goes through the three-argument overload, so each child gets its own
				// closest match, not the parent's chosen color.
				foreach(Control subCtrl in control.Controls)
				{
					UpdateControlColor(subCtrl, overrideColor, updateSubControls);
				}
			}

			// Check if this control already has a value for its initial color.
			if(control.BackColor != Color.Transparent)
			{
				// Only the first color is recorded, so repeated overrides never lose the original.
				if(this.mHashControlColor.ContainsKey(control) == false)
				{
					this.mHashControlColor[control] = control.BackColor;
				}

				// Update color
				if(overrideColor == true)
				{
					control.BackColor = color;
				}
				else
				{
					control.BackColor = (Color)mHashControlColor[control];
				}
			}
		}
	}
}
