using System;
using System.Windows.Forms;

namespace Matrox.PowerDesk.UI
{
	public class PanelAppHintsApplication : System.Windows.Forms.Panel
	{
		#region Constructor
		public PanelAppHintsApplication()
		{

		}
		#endregion
		
		#region Member overrides
	
		protected override void OnResize(EventArgs eventargs)
		{
			// Layout is suspended so the width changes below cause one layout pass rather than one
			// per row.
			this.SuspendLayout();
			AdjustApplicationWidth();
			base.OnResize(eventargs);
			this.ResumeLayout();
		}
		#endregion

		#region Local applications helper methods

		/// <summary>
		/// Resizes width of all application to have the same
		/// width than the widest one.
		/// </summary>
		private void AdjustApplicationWidth()
		{
			// The panel's own client width is the floor, so rows never shrink below it.
			int maxWidth = this.ClientRectangle.Width;

			for (int compIndex=0; compIndex < Controls.Count; compIndex++)
			{
				//For all panels that have the application control
				if ((string)((Panel)(Controls[compIndex])).Tag == "")
				{
					//Calculate the width of application if not already added to container
					if (((Panel)(Controls[compIndex])).Controls[0].Width + ((Panel)(Controls[compIndex])).Controls[0].Location.X > maxWidth)
					{
						// Right edge of the child, for example X 12 plus width 200 gives 212.
						maxWidth = ((Panel)(Controls[compIndex])).Controls[0].Width + ((Panel)(Controls[compIndex])).Controls[0].Location.X;
					}
				}
				else
				{
					//Calculate the width of application if not already added to container
					if (((Panel)(Controls[compIndex])).Controls[1].Width + ((Panel)(Controls[compIndex])).Controls[1].Location.X > maxWidth)
					{
						maxWidth = ((Panel)(Controls[compIndex])).Controls[1].Width + ((Panel)(Controls[compIndex])).Controls[1].Location.X;
					}
				}
			}

			// The second pass gives every row the widest right edge, so all rows end up equally
			// wide.
			for (int compIndex=0; compIndex < Controls.Count; compIndex++)
			{
				((Panel)(Controls[compIndex])).Width = maxWidth;
			}
		}
		#endregion
	}
}
