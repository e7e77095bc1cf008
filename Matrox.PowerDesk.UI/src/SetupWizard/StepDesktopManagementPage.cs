using System.Windows.Forms;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Wizard step showing the desktop management page.
	/// </summary>
	internal class StepDesktopManagementPage : IWizardUIStep
	{
		private Control mPage;
		private float mOrder;

		public StepDesktopManagementPage(float order) 
		{
			mPage = new PageDesktopManagement();
			mOrder = order;
		}

		/// <summary>The objects to apply</summary>
		public IApplicable[] ObjectsToApply
		{
			// The cast always holds, since the constructor only ever assigns a
			// PageDesktopManagement to mPage.
			get { return ((PageDesktopManagement)mPage).GetObjectsToApply(); }
		}

		/// <summary>Order of application</summary>
		public float ApplicationOrder
		{
			get { return mOrder; }
		}

		/// <summary>The page used by the step</summary>
		public Control Page
		{
			get { return mPage; }
		}

		/// <summary>The title associated with the step.</summary>
		public string Title
		{
			get { return StaticManagers.StringManager.GetString("PageDesktopManagement.Title"); }
		}

		/// <summary>
		/// True when the page should be appeared to the user (for this user), otherwise return false.
		/// </summary>
		public bool ShouldBeDisplayed
		{
			// This step is shown for every user; nothing is checked.
			get { return true; }
		}
	}
} //namespace
