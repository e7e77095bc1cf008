#region Using directives
using System;
using System.Collections;
using Microsoft.Win32;
using Matrox.PowerDesk;
using System.Windows.Forms;
using Matrox.PowerDesk.Devices;
using Matrox.PowerDesk.Features;

#endregion

namespace Matrox.PowerDesk
{
    /// <summary>
    /// This is a lifetime plugin that turns off PixelTouch and zoom whenever the session locks.
    /// </summary>
    internal class SessionManager : MarshalByRefObject, ILifetimePlugIn
	{
        /// <summary>
        /// Initialize process.
        /// </summary>
        /// <returns>True if the process terminates successfully. 
        ///    Otherwise, Matrox.PowerDesk will be terminated by the Lifetime Management Sub-system.</returns>
        bool ILifetimePlugIn.Initialize()
        {
            return true;
        }

        /// <summary>
        /// Start process.
        /// </summary>
        /// <returns>True if the process terminates successfully. 
        ///    Otherwise, Matrox.PowerDesk will be terminated by the Lifetime Management Sub-system.</returns>
        bool ILifetimePlugIn.Start()
        {
            // Start subscribes and Stop unsubscribes. Removing a newly created delegate works
            // because delegate equality compares the target and the method.
            CustomSystemEvents.SessionLock += new EventHandler(SessionLockHandler);
            return true;
        }

        /// <summary>
        /// Stop process.
        /// </summary>
        void ILifetimePlugIn.Stop()
        {
            CustomSystemEvents.SessionLock -= new EventHandler(SessionLockHandler);
        }

        /// <summary>
        /// SessionLock handler
        /// </summary>
        private void SessionLockHandler(object sender, EventArgs args)
        {
            // Deactivate pixeltouch
            IPixelTouch[] pixelTouchInstances = PixelTouchSingleton.GetAllActiveInstances();
            // Only instances reported as active are returned, but each one is checked again before
            // it is switched off.
            foreach(IPixelTouch pixelTouch in pixelTouchInstances)
            {
                if (pixelTouch.Active)
                {
                    pixelTouch.Active = false;
                }
            }

            // Deactivate zoom
            IZoomDualHead[] zoomDualHeadInstances = ZoomDualHeadSingleton.GetAllActiveInstances();
            foreach(IZoomDualHead zoomDualHead in zoomDualHeadInstances)
            {
                if (zoomDualHead.Active)
                {
                    zoomDualHead.Active = false;
                }
            }

            // Apply
            ArrayList allInstance = new ArrayList();
            allInstance.AddRange(pixelTouchInstances);
            allInstance.AddRange(zoomDualHeadInstances);
            Applier.Apply((IApplicable[])allInstance.ToArray(typeof(IApplicable)));
        }
	}
}
