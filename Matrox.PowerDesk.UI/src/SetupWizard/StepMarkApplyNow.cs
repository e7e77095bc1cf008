namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Wizard step that marks the changes to be applied now.
	/// </summary>
	[ApplyNowAttribute(true)]
	internal class StepMarkApplyNow : IWizardTask
	{
		#region Data member 
		float mOrder;
		#endregion 

		#region Public Methods 
		public StepMarkApplyNow(float order)
		{
			mOrder = order;
		}
		#endregion 

		#region IWizardTask Implementation 
		public IApplicable[] ObjectsToApply
		{
			get { return new IApplicable[0]; }
		}

		public float ApplicationOrder
		{
			get {  return mOrder; }
		}

		public void Execute()
		{
			// Do nothing, nothing to do.
		}
		
		public void	Undo() 
		{
			// Do nothing, nothing to do 
		}
		#endregion 
	}
}
