using System;

namespace Matrox.PowerDesk.UI.SetupWizard
{
	/// <summary>
	/// Class that encapsulate apply-now attribute.
	/// </summary>
	[Serializable, AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplyNowAttribute : Attribute
	{
		#region Data member
		private bool mApplyNow;
		#endregion

		#region Public Methods 
		/// <summary>
		/// CTor
		/// </summary>
		/// <param name="applyNow">True if you want to apply now any changes, false otherwise.</param>
		public ApplyNowAttribute(bool applyNow)
		{
			mApplyNow = applyNow;
		}

		/// <summary>
		/// Return true if any associated change should be applied directly, false otherwise.
		/// </summary>
		public bool GetApplyNow()
		{
			return mApplyNow;
		}
		#endregion
	}
}
