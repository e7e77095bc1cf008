using System;
using System.Drawing;
using System.Windows.Forms;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// Small borderless window put under the mouse cursor: showing it makes the system set the
	/// cursor shape again, which is what the ResetCursorShape completion task asks for.
	/// </summary>
	internal class FormCursorShapeReset : Form
	{
		public FormCursorShapeReset()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = new Rectangle(Cursor.Position, new Size(1, 1));
			this.Cursor = Cursors.Default;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Cursor.Current = Cursors.Default;
		}
	}
}
