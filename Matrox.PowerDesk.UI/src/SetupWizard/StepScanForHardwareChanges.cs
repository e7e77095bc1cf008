/*
 * Wizard step that runs a hardware rescan on a worker thread while the calling thread shows a
 * modal please-wait form, which the worker closes once the scan returns.
 */
using Matrox.PowerDesk.Win32Wrapper;
using System.Threading;
namespace Matrox.PowerDesk.UI.SetupWizard
{
	internal class StepScanForHardwareChanges : IWizardTask, IWizardStep
	{
		private delegate void CloseHandler();
		private AdapterConfiguration mConfig;
		private float mOrder;
		private FormScanHWPleaseWait mFormScanHWPleaseWait = new FormScanHWPleaseWait();
		public IApplicable[] ObjectsToApply
		{
			get
			{
				return new IApplicable[0];
			}
		}
		public float ApplicationOrder
		{
			get
			{
				return this.mOrder;
			}
		}
		public StepScanForHardwareChanges(AdapterConfiguration config, float order)
		{
			this.mConfig = config;
			this.mOrder = order;
		}
		public void Execute()
		{
			Thread thread = new Thread(new ThreadStart(this.StepScanForHardwareChangesThread));
			thread.Start();
			this.mFormScanHWPleaseWait.ShowDialog();
		}
		public void StepScanForHardwareChangesThread()
		{
			Win32System.ScanForHardwareChanges();
			// Invoke needs the form's window handle, and ShowDialog may not have created it yet
			// when the scan returns, so the worker polls every 100 ms.
			while (!this.mFormScanHWPleaseWait.IsHandleCreated)
			{
				Thread.Sleep(100);
			}
			// Close runs on the form's own thread, which ends ShowDialog and lets Execute return.
			this.mFormScanHWPleaseWait.Invoke(new StepScanForHardwareChanges.CloseHandler(this.mFormScanHWPleaseWait.Close));
		}
		public void Undo()
		{
		}
	}
}
