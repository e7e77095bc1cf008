/*
 * Attribute for classes or structs that keeps the boolean given to its constructor and returns it
 * from GetDefaultItem.
 */
using System;

namespace Matrox.PowerDesk.QuickDesk
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class DefaultItemAttribute : Attribute
	{
		private bool mDefaultItem;

		public DefaultItemAttribute(bool isDefault)
		{
			mDefaultItem = isDefault;
		}

		public bool GetDefaultItem()
		{
			return mDefaultItem;
		}
	}
}
