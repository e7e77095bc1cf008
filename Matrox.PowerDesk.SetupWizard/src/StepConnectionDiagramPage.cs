/*
 * Wraps the connection diagram page as a wizard step, built from the shared adapter configuration
 * and an order given by the caller. The step is always shown and takes its title from string
 * resources.
 */
using System.Windows.Forms;

namespace Matrox.PowerDesk.SetupWizard
{
  internal class StepConnectionDiagramPage : IWizardUIStep, IWizardStep
  {
    public StepConnectionDiagramPage( AdapterConfiguration config, float order )
    {
      mPage = new PageConnectionDiagram( config );
      mOrder = order;
    }

    public IApplicable[] ObjectsToApply
    {
      get
      {
        // An empty array: the diagram choice lives in the configuration, so this step has nothing
        // of its own to apply.
        return new IApplicable[0];
      }
    }

    public float ApplicationOrder
    {
      get
      {
        return mOrder;
      }
    }

    public Control Page
    {
      get
      {
        return mPage;
      }
    }

    public string Title
    {
      get
      {
        return StaticManagers.StringManager.GetString( "PageConnectionDiagram.Title" );
      }
    }

    public bool ShouldBeDisplayed
    {
      get
      {
        return true;
      }
    }

    private float mOrder;
    private System.Windows.Forms.Control mPage;
  } // internal class StepConnectionDiagramPage : IWizardUIStep
} // namespace Matrox.PowerDesk.SetupWizard
