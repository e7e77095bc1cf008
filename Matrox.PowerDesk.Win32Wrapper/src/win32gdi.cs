using System;
using System.Runtime.InteropServices;

namespace Matrox.PowerDesk.Win32Wrapper 
{
	/// <summary>
	/// Wrapper for the Win32Gdi classes we need access to.
	/// </summary>
	public class Win32Gdi
	{
		/// <summary>
		/// Values to use for the dwRop parameter of the PatBlt function
		/// </summary>
		public class ROP_FLAGS
		{
			/// <summary>
			/// Codes that read a source need BitBlt with a source DC. PatBlt accepts only codes
			/// that combine the brush with the destination: PATCOPY, PATINVERT, DSTINVERT,
			/// BLACKNESS and WHITENESS.
			/// </summary>
			public const int SRCCOPY      = 0x00CC0020; /* dest = source                   */
			public const int SRCPAINT     = 0x00EE0086; /* dest = source OR dest           */
			public const int SRCAND       = 0x008800C6; /* dest = source AND dest          */
			/// <summary>
			/// XOR twice with the same source restores the destination, so drawing again erases the
			/// first drawing.
			/// </summary>
			public const int SRCINVERT    = 0x00660046; /* dest = source XOR dest          */
			public const int SRCERASE     = 0x00440328; /* dest = source AND (NOT dest )   */
			public const int NOTSRCCOPY   = 0x00330008; /* dest = (NOT source)             */
			public const int NOTSRCERASE  = 0x001100A6; /* dest = (NOT src) AND (NOT dest) */
			/// <summary>
			/// MERGECOPY and PATPAINT also use the brush selected into the destination DC, so
			/// select it before BitBlt.
			/// </summary>
			public const int MERGECOPY    = 0x00C000CA; /* dest = (source AND pattern)     */
			public const int MERGEPAINT   = 0x00BB0226; /* dest = (NOT source) OR dest     */
			/// <summary>
			/// The pattern is the brush currently selected into the DC. Select it with
			/// SelectObject, and select the previous object back before calling DeleteObject on the
			/// brush.
			/// </summary>
			public const int PATCOPY      = 0x00F00021; /* dest = pattern                  */
			public const int PATPAINT     = 0x00FB0A09; /* dest = DPSnoo                   */
			/// <summary>
			/// Like SRCINVERT, applying this twice with the same brush restores the original
			/// pixels.
			/// </summary>
			public const int PATINVERT    = 0x005A0049; /* dest = pattern XOR dest         */
			/// <summary>
			/// Uses neither source nor brush, and applying it twice in a row restores the
			/// destination.
			/// </summary>
			public const int DSTINVERT    = 0x00550009; /* dest = (NOT dest)               */
			public const int BLACKNESS    = 0x00000042; /* dest = BLACK                    */
			public const int WHITENESS    = 0x00FF0062; /* dest = WHITE                    */
		}

		/// <summary>
		/// Format flags to use when calling DrawText()
		/// </summary>
		public class DT_FLAGS
		{
			/// <summary>
			/// TOP and LEFT are 0, the defaults, so they can't be tested with a bitwise AND.
			/// </summary>
			public const Int32 TOP                  = 0x00000000;
			public const Int32 LEFT                 = 0x00000000;
			/// <summary>
			/// Pick one of LEFT, CENTER and RIGHT.
			/// </summary>
			public const Int32 CENTER               = 0x00000001;
			public const Int32 RIGHT                = 0x00000002;
			/// <summary>
			/// VCENTER and BOTTOM take effect only together with SINGLELINE.
			/// </summary>
			public const Int32 VCENTER              = 0x00000004;
			public const Int32 BOTTOM               = 0x00000008;
			public const Int32 WORDBREAK            = 0x00000010;
			public const Int32 SINGLELINE           = 0x00000020;
			public const Int32 EXPANDTABS           = 0x00000040;
			/// <summary>
			/// The tab width in characters goes in bits 8–15 of the format. For 4 characters: (4
			/// &lt;&lt; 8) | TABSTOP | EXPANDTABS = 0x04C0. It can't be combined with NOCLIP,
			/// EXTERNALLEADING, CALCRECT, NOPREFIX or INTERNAL, whose bits lie in that range.
			/// </summary>
			public const Int32 TABSTOP              = 0x00000080;
			public const Int32 NOCLIP               = 0x00000100;
			public const Int32 EXTERNALLEADING      = 0x00000200;
			/// <summary>
			/// Only measures: DrawText adjusts rcBounds to fit the text and draws nothing.
			/// </summary>
			public const Int32 CALCRECT             = 0x00000400;
			/// <summary>
			/// Without this flag, &amp; underlines the next character and &amp;&amp; draws a single
			/// &amp;.
			/// </summary>
			public const Int32 NOPREFIX             = 0x00000800;
			public const Int32 INTERNAL             = 0x00001000;
			public const Int32 EDITCONTROL          = 0x00002000;
			/// <summary>
			/// The ellipsis flags shorten the text with "..." to fit the rectangle. Without
			/// MODIFYSTRING the string passed in is left as is.
			/// </summary>
			public const Int32 PATH_ELLIPSIS        = 0x00004000;
			public const Int32 END_ELLIPSIS         = 0x00008000;
			public const Int32 MODIFYSTRING         = 0x00010000;
			public const Int32 RTLREADING           = 0x00020000;
			public const Int32 WORD_ELLIPSIS        = 0x00040000;
			public const Int32 NOFULLWIDTHCHARBREAK = 0x00080000;
			/// <summary>
			/// HIDEPREFIX processes &amp; but draws no underline, while PREFIXONLY draws only the
			/// underline.
			/// </summary>
			public const Int32 HIDEPREFIX           = 0x00100000;
			public const Int32 PREFIXONLY           = 0x00200000;
		}

		/// <summary>
		/// Performs a render operation to blit bitmap to a surface
		/// </summary>
		/// <param name="destHdc">Target surface, device context</param>
		/// <param name="destX">Left position of the destination rect</param>
		/// <param name="destY">Top position of the destination rect</param>
		/// <param name="destWidth">Width of the destination rect</param>
		/// <param name="destHeight">Height of the destination rect</param>
		/// <param name="srcHdc">Source surface, device context</param>
		/// <param name="srcX">Transform X coord from destination pixel to source pixel</param>
		/// <param name="srcY">Transform Y coord from destination pixel to source pixel</param>
		/// <param name="rop">Flags indicating what to do with destination pixel in light of render operation, use constants in ROP_FLAGS</param>
		/// <returns>TRUE if the operation succeeded, FALSE otherwise</returns>
		[DllImport("Gdi32.dll")]
		public static extern bool BitBlt(
			IntPtr         destHdc,
			int            destX,
			int            destY,
			int            destWidth,
			int            destHeight,
			IntPtr         srcHdc,
			int            srcX, 
			int            srcY,
			int            rop
			);

		/// <summary>
		/// Performs a render operation to fill the surface with current brush
		/// </summary>
		/// <param name="hdc">Target surface, device context</param>
		/// <param name="xLeft">Left position of the destination rect</param>
		/// <param name="yTop">Top position of the destination rect</param>
		/// <param name="width">Width of the destination rect</param>
		/// <param name="height">Height of the destination rect</param>
		/// <param name="rop">Flags indicating what to do with destination pixel in light of render operation, use constants in ROP_FLAGS</param>
		/// <returns>TRUE if the operation succeeded, FALSE otherwise</returns>
		[DllImport("Gdi32.dll")]
		public static extern bool PatBlt(
			IntPtr         hdc,
			int            xLeft,
			int            yTop,
			int            width,
			int            height,
			int            rop
			);

		/// <summary>
		/// Deletes most gdi32 objects (for handling deletion of objects returned by conversion from MilDisplayObject 
		/// for saving)
		/// </summary>
		/// <param name="obj">Object to delete</param>
		/// <returns>True if object was deleted, false if it failed</returns>
		[DllImport ("Gdi32.dll")]
		public static extern bool DeleteObject( IntPtr obj );

		/// <summary>
		/// Creates a brush for the given solid colour
		/// </summary>
		/// <param name="color">Solid colour to create</param>
		/// <returns>Handle to the brush, TRUE if it succeeded, FALSE otherwise</returns>
		[DllImport ("Gdi32.dll")]
		public static extern IntPtr CreateSolidBrush( int color );

		/// <summary>
		/// Restores a saved device context in reverse order to when it was saved
		/// </summary>
		/// <param name="hdc">Handle to the device context</param>
		/// <param name="iRestoreState">Restoration state, 0 to restore to reverse order of how it was saved, -n to restore to nth previou state</param>
		/// <returns>TRUE if the device context was restored, FALSE otherwise</returns>
		[DllImport ("Gdi32.dll")]
		public static extern bool RestoreDC( IntPtr hdc, int iRestoreState );

		/// <summary>
		/// Saves the device context for a render context handle, including the bitmap, brush bahaviour, etc
		/// </summary>
		/// <param name="hdc">Render context, device context</param>
		/// <returns>Next free lowest index in stack of saved device contexts for hdc</returns>
		[DllImport ("Gdi32.dll")]
		public static extern int SaveDC( IntPtr hdc );

		/// <summary>
		/// Sets the current brush for hdc from a solid pattern bitmap
		/// </summary>
		/// <param name="hBitmap">Bitmap to use as brush</param>
		/// <returns>Handle to the brush, TRUE if it succeeded, FALSE otherwise</returns>
		[DllImport ("Gdi32.dll")]
		public static extern IntPtr CreatePatternBrush( IntPtr hBitmap );

		/// <summary>
		/// Sets the current brush or replaces the current pixel, colour, etc of a target device context
		/// </summary>
		/// <param name="hdc">Target device context</param>
		/// <param name="obj">Iteem to select, IE brush handle, etc  </param>
		/// <returns>Handle to the item that as already selected into the device context</returns>
		[DllImport ("Gdi32.dll")]
		public static extern IntPtr SelectObject( IntPtr hdc, IntPtr obj );

		/// <summary>
		/// Draws text into a rectangle in a target surface
		/// </summary>
		/// <param name="hdc">Device context, target surface</param>
		/// <param name="sText">String to write</param>
		/// <param name="iTextLength">Length of the string in characters</param>
		/// <param name="rcBounds">Coordinates of region to draw text into</param>
		/// <param name="iFormat">Format flags for the text, use constants in DT_FLAGS</param>
		/// <returns>Height of the text that was written on success, 0 on failure</returns>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern int DrawText( 
			IntPtr hdc, 
			string sText, 
			int iTextLength,
			ref Win32.RECT rcBounds,
			int iFormat
			);

		/// <summary>
		/// Gets the display context for a window/screen
		/// </summary>
		/// <param name="hwnd">Handle to a window, or desktop</param>
		/// <returns></returns>
		[DllImport("User32.dll")]
		public static extern IntPtr GetDC( IntPtr hwnd );

        /// <summary>
        /// Releases a display context
        /// </summary>
        /// <param name="hwnd">Handle to a window</param>
        /// <param name="hdc">Display context</param>
        /// <returns></returns>
        [DllImport("User32.dll")]
        public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
	}
}
