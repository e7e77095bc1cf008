/*
 * Hands out one shared monitor-adjust object per adapter and output pair. Each pair is keyed by a
 * string joined from the interface name and the ToString results of both arguments, and the object
 * is built on first request by CreateMonitorAdjust through Singleton.
 */
namespace Matrox.PowerDesk.Features
{
    using System;
    using Matrox.PowerDesk.Devices;

    public sealed class MonitorAdjustSingleton
    {
        private MonitorAdjustSingleton() { }

        public static IMonitorAdjust GetInstance(IPowerDeskCompatibleAdapter adapter, IOutput output)
        {
            if (adapter == null)
                throw new ArgumentNullException("adapter");
            if (output == null)
                throw new ArgumentNullException("output");

            string id = typeof(IMonitorAdjust).ToString() + adapter.ToString() + output.ToString();

            return (IMonitorAdjust)Singleton.GetInstance(id, new SingletonCreator(CreateMonitorAdjust), new object[]{new object[]{adapter, output}});
        }

        /// <summary>
        /// Expects the adapter at index 0 and the output at index 1.
        /// </summary>
        public static MarshalByRefObject CreateMonitorAdjust(object[] args)
        {
            return (MarshalByRefObject)MonitorAdjust.FromOutput((IPowerDeskCompatibleAdapter)args[0], (IOutput)args[1]);
        }
    }
}
