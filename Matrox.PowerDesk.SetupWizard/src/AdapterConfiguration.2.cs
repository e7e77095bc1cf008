using System;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// An object containing all the configuration information related to a particular adapter.  It is read from and written to 
    /// by the wizard.
    /// </summary>
    [Serializable()]
    internal class AdapterConfiguration : ICloneable
    {
        /// <summary>
        /// Set once in the constructor, which rejects null, so it is never null.
        /// </summary>
        public readonly IMatroxAdapter Adapter;
        public MonitorCombination Monitors;
        /// <summary>
        /// Starts as an empty array rather than null, so Clone can copy it without a check.
        /// </summary>
        public Mode[] Modes = new Mode[0];
        public TVStandard[] TvStandards = new TVStandard[0];
        public ConnectionDiagram Diagram;
        public DesktopUsageMode DesktopUsageMode;
        public AdapterConfiguration (IMatroxAdapter adapter) { if (adapter == null) { throw new ArgumentNullException ("adapter"); } this.Adapter = adapter; }

        #region ICloneable Members

        public object Clone()
        {
            AdapterConfiguration clone = new AdapterConfiguration (this.Adapter);
            // The combination and the diagram are shared by reference between the original and the
            // clone.
            clone.Monitors = this.Monitors;
            clone.Diagram = this.Diagram;
            clone.DesktopUsageMode = this.DesktopUsageMode;
            // The arrays are copied, so changing an element slot in the clone does not affect the
            // original.
            clone.Modes = (Mode[])this.Modes.Clone ();
            clone.TvStandards = (TVStandard[])this.TvStandards.Clone ();
            return clone;
        }

        #endregion

    }
}
