using System;

namespace  Matrox.PowerDesk.QuickDesk
{
	/// <summary>
	/// This class is an attribute utilized with GetCustomAttributes
	/// on a DesktopItem to obtain its default status.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class DefaultItemAttribute: Attribute 
	{
		/// <summary>
		/// Gets the item's default flag.
		/// </summary>
		public bool GetDefaultItem()
		{
			// Read through GetCustomAttributes on a desktop item type to learn whether it is a
			// default item.
			return mDefaultItem;
		}

		/// <summary>
		/// Sets the item's flag
		/// </summary>
		public DefaultItemAttribute(bool isDefault)
		{
			mDefaultItem = isDefault;
		}
		bool mDefaultItem;
	}
}
