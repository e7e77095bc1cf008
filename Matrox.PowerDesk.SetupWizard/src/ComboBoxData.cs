/*
 * Pairs a display with its own copy of a list of modes so they can be kept together as one combo
 * box entry; Modes returns a new typed array on each read.
 */
using System.Collections;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class ComboBoxData
	{
		IDisplay mDisplay = null;
		ArrayList mModes = new ArrayList();

		public ComboBoxData(IDisplay display, Mode[] modes)
		{
			mDisplay = display;
			mModes.AddRange(modes);
		}

		public IDisplay Display
		{
			get
			{
				return mDisplay;
			}
		}

		public Mode[] Modes
		{
			get
			{
				return (Mode[])mModes.ToArray(typeof(Mode));
			}
		}
	}
}
