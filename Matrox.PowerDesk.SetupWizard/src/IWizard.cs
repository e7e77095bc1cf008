/*
 * Wizard step contracts: each step gives objects to apply and an order; tasks add execute and
 * undo, and UI steps add a page, title and display flag.
 */
using System.Windows.Forms;

using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk.SetupWizard
{
    interface IWizardStep
    {
        IApplicable[] ObjectsToApply
        {
            get;
        }

        float ApplicationOrder
        {
            get;
        }
    }

    interface IWizardTask : IWizardStep
    {
        void Execute();
        void Undo();
    }

    interface IWizardUIStep : IWizardStep
    {
        Control Page
        {
            get;
        }

        string Title
        {
            get;
        }

        bool ShouldBeDisplayed
        {
            get;
        }
    }

    /// <summary>
    /// Values start at one, so a default zero value matches no member.
    /// </summary>
    public enum WizardSteps
    {
        All = 1,
        Start = 2,
        End = 3
    }
}
