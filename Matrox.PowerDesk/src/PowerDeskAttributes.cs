/*
 * Two attributes that each attach a float order value to a class or struct, fixed at construction
 * and read back through Order. They are identical apart from their names.
 */
using System;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// AttributeUsage limits this to classes and structs and leaves AllowMultiple at false, so a
	/// type carries at most one such order.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]  
	public sealed class QuickDeskOrderAttribute : Attribute
	{
		#region mandatory constructors
		public QuickDeskOrderAttribute(float order)
		{
			mOrder = order;
		}
		#endregion
		public float Order
		{
			get
			{
				return mOrder;
			}
		}
		private float mOrder;
	}

	/// <summary>
	/// Built the same way as QuickDeskOrderAttribute, it holds an order that is separate from that
	/// one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]  
	public sealed class CommandLineOrderAttribute : Attribute
	{
		#region mandatory constructors
		public CommandLineOrderAttribute(float order)
		{
			mOrder = order;
		}
		#endregion
		public float Order
		{
			get
			{
				return mOrder;
			}
		}
		private float mOrder;
	}
}
