/*
 * Captures a chosen part of the screen and sends it to a file or to the clipboard. SaveToFile and
 * SaveToClipBoard each get the image from a modal FormDesktopAreaSelection, guarded by the shared
 * mCaptureInProgress flag. The file path asks for a name and remembers the chosen filter and
 * folder in user settings. It then maps the filter index to an ImageFormat for SaveImageToFile.
 * The clipboard path runs a ToClipBoard helper through STA.Invoke.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Win32Wrapper;
using Matrox.PowerDesk.Settings;

namespace Matrox.PowerDesk.Features
{
    public class Capture
    {
        /// <summary>
        /// Shared by both capture entry points, so a request made while either is running returns
        /// at once; it is set before each try block and cleared in finally, so an exception from a
        /// dialog or a save does not block later captures.
        /// </summary>
        private static bool mCaptureInProgress = false;

        // The method that returns a captured image given the rectangle specified.
        public static Image GetImage(Rectangle rect)
        {
            Image image = null;

            // A zero width or height skips the copy and returns null, so callers must handle a
            // null image.
            if (rect.Width != 0 && rect.Height != 0)
            {
                Graphics desktopGraphics = Graphics.FromHwnd(Win32Windows.GetDesktopWindow());
                // Created from the desktop Graphics so the bitmap takes that surface's resolution;
                // BitBlt then copies from (rect.X, rect.Y) to (0, 0), e.g. a 200x100 rectangle at
                // (50, 40) takes desktop pixels 50..249 by 40..139.
                image = new Bitmap(rect.Width, rect.Height, desktopGraphics);

                Graphics tmpGraphics = Graphics.FromImage(image);

                IntPtr handleDesktop = desktopGraphics.GetHdc();
                IntPtr handleBitmap = tmpGraphics.GetHdc();

                Win32Gdi.BitBlt(
                                            handleBitmap,
                                            0, 0,
                                            rect.Width, rect.Height,
                                            handleDesktop,
                                            rect.X, rect.Y,
                                            Win32Gdi.ROP_FLAGS.SRCCOPY);

                // Both device contexts are released before their Graphics objects are disposed,
                // since a Graphics cannot be used while its HDC is held.
                desktopGraphics.ReleaseHdc(handleDesktop);
                tmpGraphics.ReleaseHdc(handleBitmap);
                tmpGraphics.Dispose();
                desktopGraphics.Dispose();
            }

            return image;
        }

        // The method that saves an image into a file specific to a format.
        public static void SaveImageToFile(String fileName, Image image, ImageFormat format)
        {
            // A null image is ignored, matching the null GetImage returns for an empty rectangle.
            if (image != null)
            {
                image.Save(fileName, format);
            }
        }

        /// <summary>
        /// Take screen shot and save to file.
        /// </summary>
        public static void SaveToFile()
        {
            if (mCaptureInProgress)
            {
                return;
            }
            mCaptureInProgress = true;
            try
            {
            // File name/extension filter string.
            string filter = "Windows Bitmap (*.bmp)|*.bmp|"
                        + "JPEG (*.jpg)|*.jpg|"
                        + "Gif (*.gif)|*.gif|"
                        + "Tiff (*.tiff)|*.tiff|"
                        + "PNG (*.png)|*.png";

            ISettingsEditor settings = UserSettings.SettingsEditor;

            FormDesktopAreaSelection selection = new FormDesktopAreaSelection(Matrox.PowerDesk.Desktop.Area, 1.0f, true);
            selection.ShowDialog();

            // A null SelectedImage means no save dialog is shown and nothing is written.
            Image image = selection.SelectedImage;
            if (image != null)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();

                saveDialog.AddExtension = true;
                saveDialog.Filter = filter;

                    // Stored values are cast directly, so a setting saved with another type would
                    // throw InvalidCastException; a missing setting leaves the dialog's default.
                    object setting = settings.GetSetting("ScreenCapture.SaveDialog.FilterIndex");
                    if (setting != null)
                    {
                        saveDialog.FilterIndex = (int)setting;
                    }
                    setting = settings.GetSetting("ScreenCapture.InitialDirectory");
                    if (setting != null)
                    {
                        saveDialog.InitialDirectory = (string)setting;
                    }

                    if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                        // Settings are written before the file, so they are kept even if the save
                        // throws.
                        settings.SetSetting("ScreenCapture.SaveDialog.FilterIndex", saveDialog.FilterIndex);
                        settings.SetSetting("ScreenCapture.InitialDirectory", Path.GetDirectoryName(saveDialog.FileName));

                        ImageFormat format = ImageFormat.Bmp;
                        // FilterIndex is 1-based and follows the order of the filter string, e.g.
                        // the third entry gives 3 and ImageFormat.Gif; any other index keeps Bmp.
                        switch (saveDialog.FilterIndex)
                    {
                        case 1: format = ImageFormat.Bmp; break;
                        case 2: format = ImageFormat.Jpeg; break;
                        case 3: format = ImageFormat.Gif; break;
                        case 4: format = ImageFormat.Tiff; break;
                        case 5: format = ImageFormat.Png; break;
                        default:
                            break;
                    }
                    SaveImageToFile(saveDialog.FileName, image, format);
                }
            }
            }
            finally
            {
                mCaptureInProgress = false;
            }
        }


        /// <summary>
        /// To copy the specified image to the clipboard.
        /// </summary>
        /// <param name="image"></param>
        public static void SaveImageToClipBoard(Image image)
        {
            // ThreadStart takes no arguments, so the image travels inside a ToClipBoard instance
            // whose ToClip method becomes the delegate.
            STA.Invoke(new ThreadStart(new ToClipBoard(image).ToClip));
        }


        /// <summary>
        /// Capture the screen and copy to clip board.
        /// </summary>
        public static void SaveToClipBoard()
        {
            if (mCaptureInProgress)
            {
                return;
            }
            mCaptureInProgress = true;
            try
            {
            FormDesktopAreaSelection selection = new FormDesktopAreaSelection(Matrox.PowerDesk.Desktop.Area, 1.0F, true);
            selection.ShowDialog();

            Image image = selection.SelectedImage;
            if (image != null)
            {
                SaveImageToClipBoard(image);
            }
        }
            finally
            {
                mCaptureInProgress = false;
            }
        }


        #region Private Inner Classes

        // Inner helper class to be able to paste a bitmap to clipboard from a non-STA thread.

        private class ToClipBoard
        {
            public ToClipBoard(Image image)
            {
                mImage = image;
            }

            // Image to paste into the clip board.
            private Image mImage;

            public void ToClip()
            {
                // Passing true asks the clipboard to keep the data after the application exits.
                Clipboard.SetDataObject(mImage, true);
            }
        }
        #endregion
    }
}
