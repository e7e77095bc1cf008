using System;

namespace Matrox.PowerDesk
{
	/// <summary>
	/// Use this attribute to specify an order for a plug-in class. 
	/// 
	/// Usage: [Order(n)] 
	///	where 'n' is a floating point number specifying the order.
	/// 
	/// Note: it is also valid to use an order attribute on a struct.
	/// </summary>
	[AttributeUsage(
	  AttributeTargets.Class |
	  AttributeTargets.Struct,
	  Inherited = true)]
	public sealed class OrderAttribute : Attribute
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="order">Order number specified as a floating point number.</param>
		public OrderAttribute(float order)
		{
			// The value is stored as given with no range check, so negative, zero or NaN orders
			// are accepted.
			mOrder = order;
		}

		/// <summary>
		/// Order number.
		/// </summary>
		public float Order
		{
			get { return mOrder; }
		}

		/// <summary>
		/// Set only by the constructor, so the order is fixed once applied; derived types inherit
		/// it unless they declare their own.
		/// </summary>
		private float mOrder;
	}
}
