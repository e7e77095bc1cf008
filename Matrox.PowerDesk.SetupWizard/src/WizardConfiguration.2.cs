namespace Matrox.PowerDesk.SetupWizard
{
    /// <summary>
    /// An object containing all the configuration information related to the entire wizard.  It is read from and written to 
    /// by the wizard.
    /// </summary>
    internal class WizardConfiguration
    {
        public bool RebootRequired;
        public bool ShutdownRequired;
        public bool SwitchToValidConfigRequired;
        
        /// <summary>
        /// By default every step runs and the wizard may move forward.
        /// </summary>
        public WizardSteps WizardSteps = WizardSteps.All;
        public bool WizardCanProceed = true;
        public WizardConfiguration () { }
    }
}
