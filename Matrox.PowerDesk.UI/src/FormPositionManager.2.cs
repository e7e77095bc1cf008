/*
 * Remembers a form's window state and position so it reopens there. The constructor hooks the
 * form's Load, LocationChanged, SizeChanged and Closing events. Load reads the saved state, bounds
 * and display name from a per-user registry subkey and applies them. The move and resize handlers
 * keep the last Normal-state bounds in memory, and Closing writes them back. Bounds are stored
 * relative to the top-left of their display, together with that display's name, and FormBounds
 * converts between that frame and desktop coordinates.
 */
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Utility;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Matrox.PowerDesk.UI
{
	internal class FormPositionManager
	{
		/// <summary>
		/// Holds one rectangle in two frames, desktop coordinates and coordinates relative to a
		/// display area's top-left, with the display used for the conversion.
		/// </summary>
		private class FormBounds
		{
			private IAttachedDisplay mDisplay;
			private Rectangle mDisplayBounds;
			private Rectangle mDesktopBounds;
			public IAttachedDisplay Display
			{
				get
				{
					return this.mDisplay;
				}
			}
			public Rectangle DisplayBounds
			{
				get
				{
					return this.mDisplayBounds;
				}
			}
			public Rectangle DesktopBounds
			{
				get
				{
					return this.mDesktopBounds;
				}
			}
			/// <summary>
			/// The primary display's work-area offset is applied only to pick the nearest display,
			/// and the display-relative bounds are taken from the unshifted desktop bounds. For
			/// example, if the primary work area starts 40 pixels below its area, desktop (100,100)
			/// is looked up at (100,140).
			/// </summary>
			public static FormPositionManager.FormBounds FromDesktopBounds(Rectangle desktopBounds)
			{
				IAttachedDisplay primaryDisplay = AttachedDisplay.PrimaryDisplay;
				FormPositionManager.FormBounds formBounds = new FormPositionManager.FormBounds();
				formBounds.mDesktopBounds = desktopBounds;
				Rectangle rect = desktopBounds;
				Rectangle workArea = primaryDisplay.WorkArea;
				rect.Offset(workArea.Left - primaryDisplay.Area.Left, primaryDisplay.WorkArea.Top - primaryDisplay.Area.Top);
				formBounds.mDisplay = AttachedDisplay.FromRectNearest(rect);
				formBounds.mDisplayBounds = formBounds.mDesktopBounds;
				formBounds.mDisplayBounds.Offset(-formBounds.mDisplay.Area.Left, -formBounds.mDisplay.Area.Top);
				return formBounds;
			}
			public static FormPositionManager.FormBounds FromDisplayBounds(IAttachedDisplay display, Rectangle displayBounds)
			{
				if (display == null)
				{
					throw new ArgumentNullException("display");
				}
				FormPositionManager.FormBounds formBounds = new FormPositionManager.FormBounds();
				formBounds.mDisplay = display;
				formBounds.mDisplayBounds = displayBounds;
				formBounds.mDesktopBounds = displayBounds;
				formBounds.mDesktopBounds.Offset(display.Area.Location);
				return formBounds;
			}
		}
		private const string StateRegName = "FormState";
		private const string BoundsRegName = "Bounds";
		private const string DisplayRegName = "Display";
		private string mRegSubKey;
		private Form mForm;
		private Rectangle mFormBounds;
		private FormWindowState mState;
		public FormPositionManager(Form form, string registrySubKey)
		{
			if (form == null)
			{
				throw new ArgumentNullException("form");
			}
			if (registrySubKey == null)
			{
				throw new ArgumentNullException("registrySubKey");
			}
			if (registrySubKey.Length <= 0)
			{
				throw new ArgumentOutOfRangeException("registrySubKey", registrySubKey.Length, "String must contain a meaningful registry path");
			}
			this.mForm = form;
			this.mRegSubKey = registrySubKey;
			this.mForm.Closing += new CancelEventHandler(this.ClosingHandler);
			this.mForm.LocationChanged += new EventHandler(this.LocationChangedHandler);
			this.mForm.SizeChanged += new EventHandler(this.SizeChangedHandler);
			this.mForm.Load += new EventHandler(this.LoadHandler);
		}
		private void LoadHandler(object sender, EventArgs args)
		{
			// Set only when all three values exist and are read without an exception; otherwise
			// the form keeps its own position and the fields take its current state and bounds.
			bool flag = false;
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(this.mRegSubKey);
			if (registryKey != null)
			{
				string[] valueNames = registryKey.GetValueNames();
				if (Array.IndexOf<string>(valueNames, "FormState") != -1 && Array.IndexOf<string>(valueNames, "Bounds") != -1 && Array.IndexOf<string>(valueNames, "Display") != -1)
				{
					flag = true;
					try
					{
						this.mState = (FormWindowState)((int)registryKey.GetValue("FormState"));
						byte[] buffer = (byte[])registryKey.GetValue("Bounds");
						// Exactly four Int32 values are expected: X, Y, Width and Height, in the
						// order ClosingHandler writes them.
						if (buffer.Length != 16)
						{
							throw new InvalidDataException("Stored bounds have an unexpected format");
						}
						MemoryStream serializationStream = new MemoryStream(buffer);
						BinaryReader binaryReader = new BinaryReader(serializationStream);
						Rectangle bounds = new Rectangle(binaryReader.ReadInt32(), binaryReader.ReadInt32(), binaryReader.ReadInt32(), binaryReader.ReadInt32());
						string name = (string)registryKey.GetValue("Display");
						IAttachedDisplay attachedDisplay;
						// If the saved display no longer exists or is detached from the desktop,
						// the display-relative bounds are placed on the primary display instead.
						if (Display.IsValid(name) && Display.FromName(name).AttachedToDesktop)
						{
							attachedDisplay = AttachedDisplay.FromDisplay(Display.FromName(name));
						}
						else
						{
							attachedDisplay = AttachedDisplay.PrimaryDisplay;
						}
						FormPositionManager.FormBounds formBounds = FormPositionManager.FormBounds.FromDisplayBounds(attachedDisplay, bounds);
						Rectangle desktopBounds = formBounds.DesktopBounds;
						IAttachedDisplay primaryDisplay = AttachedDisplay.PrimaryDisplay;
						Rectangle workArea = attachedDisplay.WorkArea;
						// Shifts the target work area by the primary display's area-to-work-area
						// offset, so the clip rectangle is in the same desktop frame as
						// desktopBounds.
						workArea.Offset(primaryDisplay.Area.Left - primaryDisplay.WorkArea.Left, primaryDisplay.Area.Top - primaryDisplay.WorkArea.Top);
						this.ValidateBounds(ref desktopBounds, workArea);
						this.mFormBounds = desktopBounds;
					}
					catch (Exception ex)
					{
						// A wrong value type, a bad buffer or a failed display lookup lands here,
						// and all saved values are ignored.
						Log.WriteException(ex);
						flag = false;
					}
				}
				registryKey.Close();
			}
			if (flag)
			{
				// Bounds are set before the window state, so a form saved as Maximized first
				// receives its stored Normal bounds.
				this.mForm.DesktopBounds = this.mFormBounds;
				this.mForm.WindowState = this.mState;
				return;
			}
			this.mState = this.mForm.WindowState;
			this.mFormBounds = this.mForm.DesktopBounds;
		}
		/// <summary>
		/// Bounds are recorded only in Normal state, so maximizing or minimizing keeps mFormBounds
		/// at the last restored position and size, which is what Closing saves.
		/// </summary>
		private void LocationChangedHandler(object sender, EventArgs args)
		{
			this.mState = this.mForm.WindowState;
			if (this.mState == FormWindowState.Normal)
			{
				this.mFormBounds = this.mForm.DesktopBounds;
			}
		}
		private void SizeChangedHandler(object sender, EventArgs args)
		{
			this.mState = this.mForm.WindowState;
			if (this.mState == FormWindowState.Normal)
			{
				this.mFormBounds = this.mForm.DesktopBounds;
			}
		}
		private void ClosingHandler(object sender, CancelEventArgs args)
		{
			try
			{
				// A form closed while minimized is saved as Normal, so it does not reopen
				// minimized.
				this.mState = (this.mForm.WindowState == FormWindowState.Minimized) ? FormWindowState.Normal : this.mForm.WindowState;
				if (this.mForm.WindowState == FormWindowState.Normal)
				{
					this.mFormBounds = this.mForm.DesktopBounds;
				}
				RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(this.mRegSubKey);
				if (registryKey != null)
				{
					// Splits the remembered desktop bounds into the nearest display plus bounds
					// relative to it, the form LoadHandler reads back.
					FormPositionManager.FormBounds formBounds = FormPositionManager.FormBounds.FromDesktopBounds(this.mFormBounds);
					registryKey.SetValue("FormState", (int)this.mState);
					registryKey.SetValue("Display", formBounds.Display.Name);
					MemoryStream memoryStream = new MemoryStream();
					BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
					Rectangle displayBounds = formBounds.DisplayBounds;
					binaryWriter.Write(displayBounds.X);
					binaryWriter.Write(displayBounds.Y);
					binaryWriter.Write(displayBounds.Width);
					binaryWriter.Write(displayBounds.Height);
					binaryWriter.Flush();
					registryKey.SetValue("Bounds", memoryStream.ToArray());
					registryKey.Close();
				}
			}
			catch (Exception ex)
			{
				// Registry or display errors are only logged, and the form still closes because
				// args.Cancel is never set.
				Log.WriteException(ex);
			}
		}
		/// <summary>
		/// Moves bounds inside clippingBounds, shrinking them only if they are larger. Right or
		/// bottom overflow is removed by shifting left or up, but not past the left or top edge.
		/// After that, left and top are clamped and the size is capped. With clip (0,0,1000,800),
		/// (900,100,300,200) becomes (700,100,300,200), and (-50,0,1200,200) becomes X 0, width
		/// 1000.
		/// </summary>
		private void ValidateBounds(ref Rectangle bounds, Rectangle clippingBounds)
		{
			if (clippingBounds.Contains(bounds))
			{
				return;
			}
			Point location = bounds.Location;
			if (bounds.Right > clippingBounds.Right)
			{
				location.X = Math.Max(clippingBounds.Left, bounds.Left - (bounds.Right - clippingBounds.Right));
				bounds.Location = location;
			}
			if (bounds.Bottom > clippingBounds.Bottom)
			{
				location.Y = Math.Max(clippingBounds.Top, bounds.Top - (bounds.Bottom - clippingBounds.Bottom));
				bounds.Location = location;
			}
			location.X = Math.Max(bounds.Left, clippingBounds.Left);
			location.Y = Math.Max(bounds.Top, clippingBounds.Top);
			bounds.Location = location;
			bounds.Width = Math.Min(bounds.Width, clippingBounds.Width);
			bounds.Height = Math.Min(bounds.Height, clippingBounds.Height);
		}
	}
}
