using System;

namespace  Matrox.PowerDesk.QuickDesk
{
	/// <summary>
	/// This class is an attribute utilized with GetCustomAttributes
	/// on a DesktopItem to obtain its family.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class FamilyAttribute: Attribute 
	{
		/// <summary>
		/// Gets the item's family.
		/// </summary>
		public string GetFamily()
		{
			// Read through GetCustomAttributes on a desktop item type; the value is returned
			// exactly as given, and may be null.
			return mFamily;
		}

		/// <summary>
		/// Sets the item's family
		/// </summary>
		/// <param name="family">The family of the item.</param>
		public FamilyAttribute(string family)
		{
			mFamily = family;
		}
		string	mFamily;
	}
}
