/*
 * Attribute for classes or structs that keeps the family string given to its constructor and
 * returns it unchanged from GetFamily, null included.
 */
using System;

namespace Matrox.PowerDesk.QuickDesk
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class FamilyAttribute : Attribute
	{
		private string mFamily;

		public FamilyAttribute(string family)
		{
			mFamily = family;
		}

		public string GetFamily()
		{
			return mFamily;
		}
	}
}
