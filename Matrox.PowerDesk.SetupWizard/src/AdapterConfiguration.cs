/*
 * Holds one adapter's chosen monitor combination, connection diagram, desktop usage mode, display
 * modes and TV standards, and can produce an independent copy of them.
 */
using System;

using Matrox.Graphics;
using Matrox.PowerDesk.Core.Utility;
using Matrox.PowerDesk.Devices;
using Matrox.Win32Wrapper;


namespace Matrox.PowerDesk.SetupWizard {
  /// <summary>
  /// Represents the complete configuration associated with one adapter.
  /// </summary>
  internal class AdapterConfiguration : ICloneable {
    public readonly IMatroxAdapter Adapter;

    public MonitorCombination Monitors = null;
    public ConnectionDiagram Diagram = null;

    public DesktopUsageMode DesktopUsageMode = DesktopUsageMode.DualMonitor;

    public Mode[] Modes = new Mode[0];
    public TVStandard[] TvStandards = new TVStandard[0];

    public AdapterConfiguration(IMatroxAdapter adapter) {
      if (adapter == null) {
        throw new ArgumentNullException("adapter");
      }
      Adapter = adapter;
    }

    #region ICloneable Members

    /// <summary>
    /// Monitors and Diagram are shared by reference with the copy, while the Modes and TvStandards
    /// arrays are shallow-copied, so replacing an entry in the copy's array leaves the original's
    /// array unchanged.
    /// </summary>
    public object Clone() {
      AdapterConfiguration copy = new AdapterConfiguration(Adapter);

      copy.Monitors = Monitors;
      copy.Diagram = Diagram;
      copy.DesktopUsageMode = DesktopUsageMode;

      copy.Modes = (Mode[])Modes.Clone();
      copy.TvStandards = (TVStandard[])TvStandards.Clone();

      return copy;
    }

    #endregion
  }
}
