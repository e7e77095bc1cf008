/*
 * Wizard step that runs a hardware rescan on a worker thread while a modal please-wait form is
 * shown, and closes that form once the scan returns. It applies no objects, its Undo does nothing,
 * and its ApplicationOrder is the value given to the constructor.
 */
using Matrox.PowerDesk;
using System;
using System.Windows.Forms;
using System.Threading;
using Matrox.PowerDesk.Devices;
using Matrox.Win32Wrapper;

namespace Matrox.PowerDesk.SetupWizard
{
    class StepScanForHardwareChanges : IWizardTask, IWizardStep
    {
        private AdapterConfiguration mConfig;
        private float mOrder;
        private FormScanHWPleaseWait mFormScanHWPleaseWait = new FormScanHWPleaseWait();

        public StepScanForHardwareChanges(AdapterConfiguration config, float order)
        {
            mConfig = config;
            mOrder = order; 
       }
        public Matrox.PowerDesk.IApplicable [] ObjectsToApply
        {
            get
            {
                return new Matrox.PowerDesk.IApplicable[]
                {
                };
            }
        }

        public float ApplicationOrder
        {
            get
            {
                return mOrder;
            }
        }

        public void Execute()
        {
           // The thread starts before ShowDialog, so the form's handle is created first;
           // Invoke needs a created handle.
           IntPtr formHandle = mFormScanHWPleaseWait.Handle;
           Thread thread = new Thread(new ThreadStart(StepScanForHardwareChangesThread));

           thread.Start();

           mFormScanHWPleaseWait.ShowDialog();
           
        }



        /// <summary>
        /// Runs on the worker thread. Invoke marshals Close onto the form's thread, which ends the
        /// blocking ShowDialog call in Execute.
        /// </summary>
        public void StepScanForHardwareChangesThread()
        {
            Matrox.PowerDesk.Win32Wrapper.Win32System.ScanForHardwareChanges();

            mFormScanHWPleaseWait.Invoke(new CloseHandler(mFormScanHWPleaseWait.Close));
        }

        public void Undo()
        {
        }

           private delegate void CloseHandler();

    }
}
