namespace Matrox.PowerDesk.SetupWizard {
  /// <summary>
  /// Global configuration of the Wizard.
  /// </summary>
  internal class WizardConfiguration {
    /// <summary>
    /// Reboot is required to apply the new configuration.
    /// </summary>
    public bool RebootRequired = false;

    /// <summary>
    /// Indicates if the application can proceed and finish the Wizard.
    /// </summary>
    public bool WizardCanProceed = true;
  }
}
