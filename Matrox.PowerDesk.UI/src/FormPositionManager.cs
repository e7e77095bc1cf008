/*
 * Remembers where a form was on screen between sessions. The constructor hooks Load,
 * LocationChanged, SizeChanged and Closing, so it must run before the form loads. Load reads from
 * an HKCU subkey the window state, the name of the display the form was on, and its bounds
 * relative to that display. It rebuilds desktop bounds on that display, or on the primary one when
 * the display is gone, clamps them into the work area and applies them. The move and size handlers
 * keep the last normal-state bounds, and Closing writes all three values back, with FormBounds
 * converting between desktop and display-relative rectangles.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.UI
{
    /// ------------------------------------------------------------------------
    /// <summary>
    /// Save a Form's position for the next time it is opened in an HKCU registry key.
    /// </summary>
    /// ------------------------------------------------------------------------
    internal class FormPositionManager
    {
        #region private data members
        /// <summary>
        /// Three value names under the subkey; Load restores the form only when all three exist.
        /// </summary>
        private const string StateRegName = "FormState";
        private const string BoundsRegName = "Bounds";
        private const string DisplayRegName = "Display";

        private string                  mRegSubKey;
        private Form                    mForm;
        /// <summary>
        /// Last bounds seen in the Normal state, in DesktopBounds coordinates; they are kept while
        /// the form is maximized or minimized, so the restore size is what gets saved.
        /// </summary>
        private Rectangle               mFormBounds;
        private FormWindowState         mState;
        #endregion

        #region constructors
        /// --------------------------------------------------------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="form">The form to manage.</param>
        /// <param name="registrySubKey">The subkey of HKCU under which to save the form's position.</param>
        /// --------------------------------------------------------------------
        public FormPositionManager(Form form, string registrySubKey)
        {
            if (form == null)
            {
                throw new System.ArgumentNullException("form");
            }
            if (registrySubKey == null)
            {
                throw new System.ArgumentNullException("registrySubKey");
            }
            if (registrySubKey.Length <= 0)
            {
                throw new System.ArgumentOutOfRangeException("registrySubKey", registrySubKey.Length, "String must contain a meaningful registry path");
            }

            mForm = form;
            mRegSubKey = registrySubKey;
            // The form's events now reference this manager, which keeps it alive as long as the
            // form is, without a separate field.
            mForm.Closing += new CancelEventHandler(ClosingHandler);
            mForm.LocationChanged += new EventHandler(LocationChangedHandler);
            mForm.SizeChanged += new EventHandler(SizeChangedHandler);
            mForm.Load += new EventHandler(LoadHandler);
        }
        #endregion

        #region private methods
        private void LoadHandler(object sender, EventArgs args)
        {
            bool bRegValuesSet = false;
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(mRegSubKey);
            if (registryKey != null)
            {
                string[] registryValueNames = registryKey.GetValueNames();
                if (Array.IndexOf(registryValueNames, StateRegName) != -1 &&
                    Array.IndexOf(registryValueNames, BoundsRegName) != -1 &&
                    Array.IndexOf(registryValueNames, DisplayRegName) != -1)
                {
                    // Set our values
                    bRegValuesSet = true;
                    try
                    {
                        // The state was written as an int, so it unboxes into FormWindowState; a
                        // value of another registry type throws and is handled below.
                        mState = (FormWindowState)registryKey.GetValue(StateRegName);
                        // Blob layout: four 32-bit integers X, Y, Width and Height, relative to
                        // the saved display's origin, in the order ClosingHandler writes them; a
                        // shorter blob throws EndOfStreamException.
                        byte[] boundsBlob = (byte[])registryKey.GetValue(BoundsRegName);
                        Rectangle displayBounds;
                        using (BinaryReader boundsReader = new BinaryReader(new MemoryStream(boundsBlob)))
                        {
                            displayBounds = new Rectangle(boundsReader.ReadInt32(), boundsReader.ReadInt32(),
                                                          boundsReader.ReadInt32(), boundsReader.ReadInt32());
                        }
                        string displayName = (string) registryKey.GetValue(DisplayRegName);
                        IAttachedDisplay display;
                        // A display that no longer exists or is not attached to the desktop sends
                        // the form to the primary display, at the same offset from its corner.
                        if (Display.IsValid(displayName) && Display.FromName(displayName).AttachedToDesktop)
                        {
                            display = AttachedDisplay.FromDisplay(Display.FromName(displayName));
                        }
                        else
                        {
                            display = AttachedDisplay.PrimaryDisplay;
                        }
                        // Adds the chosen display's origin back: bounds (100,50,800,600) saved for
                        // a display now at (-1920,0) are restored at (-1820,50).
                        FormBounds bounds = FormBounds.FromDisplayBounds(display, displayBounds);
                        Rectangle rBounds = bounds.DesktopBounds;
                        IAttachedDisplay primaryDisplay = AttachedDisplay.PrimaryDisplay;
                        Rectangle rWorkArea = display.WorkArea;
                        // DesktopBounds are relative to the primary display's work area, so the
                        // target work area is shifted by the primary's Area-minus-WorkArea offset;
                        // with a 40-pixel taskbar at the top, a work area starting at y=40 moves
                        // to y=0.
                        rWorkArea.Offset( primaryDisplay.Area.Left - primaryDisplay.WorkArea.Left,
                                          primaryDisplay.Area.Top - primaryDisplay.WorkArea.Top );
                        ValidateBounds( ref rBounds, rWorkArea );
                        mFormBounds = rBounds;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(ex);
                        // Any failure, such as a bad blob, falls back below to the form's own
                        // bounds.
                        bRegValuesSet = false;
                    }
                }
                registryKey.Close();
            }

            if (bRegValuesSet)
            {
                // Bounds are set first and state second, so a maximized form still gets the saved
                // normal bounds as its restore size.
                mForm.DesktopBounds = mFormBounds;
                mForm.WindowState = mState;
            }
            else
            {
                // Nothing was restored: the startup bounds become the values written at close if
                // the form is never moved.
                mState = mForm.WindowState;
                mFormBounds = mForm.DesktopBounds;
            }
        }

        private void LocationChangedHandler(object sender, EventArgs args)
        {
            mState = mForm.WindowState;
            // Bounds are recorded only in the Normal state, so maximized or minimized geometry is
            // never saved.
            if (mState == FormWindowState.Normal)
            {
                mFormBounds = mForm.DesktopBounds;
            }
        }

        private void SizeChangedHandler(object sender, EventArgs args)
        {
            mState = mForm.WindowState;
            if (mState == FormWindowState.Normal)
            {
                mFormBounds = mForm.DesktopBounds;
            }
        }

        private void ClosingHandler(object sender, CancelEventArgs args)
        {
            try
            {
                mState = (mForm.WindowState == FormWindowState.Minimized) ? FormWindowState.Normal : mForm.WindowState;
                if (mForm.WindowState == FormWindowState.Normal)
                {
                    mFormBounds = mForm.DesktopBounds;
                }

                // CreateSubKey opens the key or creates it, including missing parent keys.
                RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(mRegSubKey);
                if (registryKey != null)
                {
                    // Picks the display nearest the form and keeps the bounds relative to it, so
                    // Load can put the form back on the same display by name even if displays are
                    // rearranged.
                    FormBounds bounds = FormBounds.FromDesktopBounds(mFormBounds);

                    // Stored as an int, which the registry keeps as a DWORD value.
                    registryKey.SetValue(StateRegName, (int)mState);
                    registryKey.SetValue(DisplayRegName, bounds.Display.Name);

                    MemoryStream boundsBlob = new MemoryStream();
                    BinaryWriter boundsWriter = new BinaryWriter(boundsBlob);
                    Rectangle displayBounds = bounds.DisplayBounds;
                    boundsWriter.Write(displayBounds.X);
                    boundsWriter.Write(displayBounds.Y);
                    boundsWriter.Write(displayBounds.Width);
                    boundsWriter.Write(displayBounds.Height);
                    boundsWriter.Flush();
                    // 16 bytes: X, Y, Width and Height as little-endian Int32 values, read back in
                    // the same order by LoadHandler.
                    registryKey.SetValue(BoundsRegName, boundsBlob.ToArray());

                    registryKey.Close();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }
        // check if the calculated needs some modifications to not overlap outside the window deck
        private void ValidateBounds(ref Rectangle bounds, Rectangle clippingBounds)
        {
	        // A rectangle already inside the clip is returned unchanged. Otherwise the rectangle
	        // is first shifted left or up by its overflow past the right or bottom edge, never
	        // past the left or top edge. Its corner is then pulled to at least the left and top
	        // edge, and its size is capped. Example: clip (0,0,1920,1040) turns bounds
	        // (1500,900,800,600) into (1120,440,800,600), and a width of 2000 at x=1500 gives x=0
	        // and width 1920.
	        if (clippingBounds.Contains(bounds))
		        return;
	
	        Point location = bounds.Location;
	
	        if (bounds.Right > clippingBounds.Right)
	        {
		        location.X = System.Math.Max(clippingBounds.Left, bounds.Left - (bounds.Right - clippingBounds.Right));
		        bounds.Location = location;
	        }
	
	        if (bounds.Bottom > clippingBounds.Bottom)
	        {
		        location.Y = System.Math.Max(clippingBounds.Top, bounds.Top - (bounds.Bottom - clippingBounds.Bottom));
		        bounds.Location = location;
	        }

            location.X = System.Math.Max(bounds.Left, clippingBounds.Left);
            location.Y = System.Math.Max(bounds.Top, clippingBounds.Top);
            bounds.Location = location;

            bounds.Width = System.Math.Min(bounds.Width, clippingBounds.Width);
            bounds.Height = System.Math.Min(bounds.Height, clippingBounds.Height);
        }
        #endregion

        #region private member classes
        /// <summary>
        /// Holds one rectangle in two coordinate spaces together with the display it belongs to:
        /// desktop bounds as Form.DesktopBounds uses them, and display bounds relative to the
        /// display's Area origin. The two factory methods are the only way to fill it.
        /// </summary>
        private class FormBounds
        {
            private IAttachedDisplay mDisplay;
            private Rectangle mDisplayBounds;
            private Rectangle mDesktopBounds;

            public static FormBounds FromDesktopBounds(Rectangle desktopBounds)
            {
                IAttachedDisplay primaryDisplay = AttachedDisplay.PrimaryDisplay;
                FormBounds result = new FormBounds();

                result.mDesktopBounds = desktopBounds;

                Rectangle testBounds = desktopBounds;
                // Shifts from desktop coordinates, which start at the primary work area, to screen
                // coordinates before asking for the nearest display; with a 40-pixel top taskbar,
                // y=100 becomes y=140.
                testBounds.Offset(primaryDisplay.WorkArea.Left - primaryDisplay.Area.Left, primaryDisplay.WorkArea.Top - primaryDisplay.Area.Top);
                result.mDisplay = AttachedDisplay.FromRectNearest(testBounds);

                result.mDisplayBounds = result.mDesktopBounds;
                // Subtracts the display's Area origin from the desktop bounds, the exact reverse
                // of FromDisplayBounds, so a save and a load on unchanged displays give back the
                // same rectangle.
                result.mDisplayBounds.Offset(-result.mDisplay.Area.Left, -result.mDisplay.Area.Top);
                
                return result;
            }

            public static FormBounds FromDisplayBounds(IAttachedDisplay display, Rectangle displayBounds)
            {
                if (display == null)
                {
                    throw new System.ArgumentNullException("display");
                }

                FormBounds result = new FormBounds();
                result.mDisplay = display;
                result.mDisplayBounds = displayBounds;
                result.mDesktopBounds = displayBounds;
                result.mDesktopBounds.Offset(display.Area.Location);
                return result;
            }

            public IAttachedDisplay Display
            {
                get
                {
                    return mDisplay;
                }
            }

            public Rectangle DisplayBounds
            {
                get
                {
                    return mDisplayBounds;
                }
            }

            public Rectangle DesktopBounds
            {
                get
                {
                    return mDesktopBounds;
                }
            }
        }
        #endregion
    }
}
