/*
 * Runs a hardware rescan as a wizard task on a worker thread while a modal wait form holds the
 * user; the form is created once with the step and reused, Undo does nothing and no objects are
 * contributed to apply.
 */
using Matrox.PowerDesk.Win32Wrapper;
using System.Threading;

namespace Matrox.PowerDesk.SetupWizard
{
	internal class StepScanForHardwareChanges: IWizardTask
	{
		AdapterConfiguration mConfig;
		float mOrder;
		private FormScanHWPleaseWait mFormScanHWPleaseWait = new FormScanHWPleaseWait();

		public StepScanForHardwareChanges(AdapterConfiguration config, float order)
		{
			mConfig = config;
			mOrder  = order;
		}

		#region IWizardTask Members
	
		public IApplicable[] ObjectsToApply
		{
			get{return new IApplicable[0];}
		}

		public float ApplicationOrder
		{
			get{return mOrder;}
		}

		public void Execute()
		{
			// The thread is started before ShowDialog because ShowDialog blocks this thread until
			// the worker closes the form.
			// Reading Handle creates the window now, so the worker can always Invoke on it.
			System.IntPtr formHandle = mFormScanHWPleaseWait.Handle;
			Thread scanHWThread = new Thread(new ThreadStart(StepScanForHardwareChangesThread));
			scanHWThread.Start();
			mFormScanHWPleaseWait.ShowDialog();
		}
		public void StepScanForHardwareChangesThread()
		{
			Win32System.ScanForHardwareChanges();
			// Invoke runs Close on the thread that created the form, since Windows Forms controls
			// may only be touched from that thread.
			mFormScanHWPleaseWait.Invoke(new CloseHandler(mFormScanHWPleaseWait.Close));
		}

		public void Undo()
		{
		}

		private delegate void CloseHandler();

		#endregion
	}
}
