using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// The window OverlayWindowManager puts on a work area (given by its edges), below the other
	/// windows, while a video playback page is open: a borderless window painted with colour bars,
	/// on which the video adjustments can be judged. OverlayWindowManager keeps this struct in
	/// unmanaged memory, so the form is held through a GCHandle; Show(true) creates it, Show(false)
	/// closes it.
	/// </summary>
	public struct OverlayWindow
	{
		int			m_iLeft;
		int			m_iTop;
		int			m_iRight;
		int			m_iBottom;
		IntPtr		m_hForm;

		public OverlayWindow(int left, int top, int right, int bottom)
		{
			m_iLeft = left;
			m_iTop = top;
			m_iRight = right;
			m_iBottom = bottom;
			m_hForm = IntPtr.Zero;
		}

		public bool IsVisible()
		{
			if (m_hForm == IntPtr.Zero)
				return false;

			return ((Form)GCHandle.FromIntPtr(m_hForm).Target).Visible;
		}

		public bool Show(bool visible)
		{
			if (visible)
			{
				if (m_hForm == IntPtr.Zero)
				{
					Form form = new Form();
					form.FormBorderStyle = FormBorderStyle.None;
					form.ShowInTaskbar = false;
					form.StartPosition = FormStartPosition.Manual;
					form.Bounds = Rectangle.FromLTRB(m_iLeft, m_iTop, m_iRight, m_iBottom);
					form.Paint += new PaintEventHandler(PaintColourBars);
					m_hForm = GCHandle.ToIntPtr(GCHandle.Alloc(form));
				}

				Form shown = (Form)GCHandle.FromIntPtr(m_hForm).Target;
				shown.Show();
				// Below the other windows of this thread, so the page that asked for it stays
				// usable above the pattern; they are raised, as Mono does not lower a top-level
				// window.
				foreach (Form form in Application.OpenForms)
				{
					if (form != shown && form.Visible && !form.InvokeRequired)
						form.BringToFront();
				}
				return shown.Visible;
			}

			if (m_hForm != IntPtr.Zero)
			{
				GCHandle handle = GCHandle.FromIntPtr(m_hForm);
				((Form)handle.Target).Close();
				handle.Free();
				m_hForm = IntPtr.Zero;
			}
			return true;
		}

		private static void PaintColourBars(object sender, PaintEventArgs e)
		{
			Color[] colours = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue, Color.Black };
			Rectangle area = ((Form)sender).ClientRectangle;
			for (int i = 0; i < colours.Length; i++)
			{
				int left = area.Left + area.Width * i / colours.Length;
				int right = area.Left + area.Width * (i + 1) / colours.Length;
				using (Brush brush = new SolidBrush(colours[i]))
				{
					e.Graphics.FillRectangle(brush, left, area.Top, right - left, area.Height);
				}
			}
		}
	}
}
