using System;
using System.Drawing;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	/// <summary>
	/// Read-only box that shows a file or folder path on one line, shortening the middle of the
	/// path with an ellipsis when it does not fit, so the drive and the file name stay visible.
	/// </summary>
	public class PathTextBox : System.Windows.Forms.UserControl
	{
		public PathTextBox()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor = SystemColors.Window;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Height = 20;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor,
				TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
		}
	}
}
