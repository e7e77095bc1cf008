/*
 * Lets the Windows Forms designer and property grid edit Margins. Text in the form "left, top,
 * right, bottom" converts to an instance and back. The four sides appear as ordered, expandable
 * sub-properties, and editing one of them rebuilds the object through CreateInstance. Conversion
 * to InstanceDescriptor points the designer at the four-int constructor so it can generate code.
 * The file also holds a comparer that orders Windows Forms controls by TabIndex.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace SolleNix
{
	public class MarginsConverter : ExpandableObjectConverter
	{
		#region required overrides
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Adds InstanceDescriptor as a target; conversion to string is already reported by the
			// base converter.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string strVal;
			string[] values;
			Margins spacing;
			
			strVal = value as string;
			if(null != strVal)
			{
				try
				{
					// "5, 0,10 , 2" splits into four parts that trim and parse to Margins(5, 0,
					// 10, 2); any parts after the fourth are ignored.
					values = strVal.Split(',');
					spacing = new Margins(Convert.ToInt32(values[0].Trim()),
						Convert.ToInt32(values[1].Trim()),
						Convert.ToInt32(values[2].Trim()),
						Convert.ToInt32(values[3].Trim()));
					return spacing;
				}
				catch
				{
				}
				// Every failure above ends here as one ArgumentException: fewer than four parts, a
				// non-numeric part, or a negative side rejected by the constructor.
				throw new ArgumentException("Invalid arguments");
			}
			else
			{
				// Values that are not strings go to the base converter.
				return base.ConvertFrom(context, culture, value);
			}
		}
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			Margins margins;

			margins = value as Margins;
			if(null != margins)
			{
				if(typeof(string) == destinationType)
				{
					return margins.ToString();
				}

				if (typeof(InstanceDescriptor) == destinationType)
				{
					// The argument values and the Types array must match the Margins(int, int,
					// int, int) constructor in order, so the designer can emit a call to it.
					object[] args ={margins.Left,
								   margins.Top,
								   margins.Right,
								   margins.Bottom };
					Type[] Types = {typeof(int),
                                    typeof(int),
									typeof(int),
								    typeof(int) };
					ConstructorInfo ctor;

					ctor = typeof(Margins).GetConstructor(Types);

					return new InstanceDescriptor(ctor, args);
				}
			}
			// Values that are not Margins, and other destination types, fall back to the base
			// converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion
		#region propery related functions
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
		{
			PropertyDescriptorCollection props;
			// Fixes the grid order of the sub-properties in place of alphabetical order (Bottom,
			// Left, Right, Top).
			string[] sortOrder = { 
									 "Left",
									 "Top",
									 "Right",
									 "Bottom",
								 };

			props = TypeDescriptor.GetProperties(value); 
			return props.Sort(sortOrder);
		}
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		/// <summary>
		/// The dictionary holds the current sub-property values keyed by name. Each one is unboxed
		/// as int, and the constructor checks again that none is negative.
		/// </summary>
		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) 
		{
			return new Margins((int)propertyValues["Left"],
								(int)propertyValues["Top"],
								(int)propertyValues["Right"],
								(int)propertyValues["Bottom"]);
		}
		#endregion
	}

	internal class ControlTabIndexComparer : System.Collections.IComparer
	{
		public ControlTabIndexComparer()
		{
		}
		
		public int Compare(object x, object y)
		{
			Control xControl;
			Control yControl;

			xControl = x as Control;
			if(null == xControl)
			{
				throw new System.ArgumentException("First object in comparison is not a Control.", "x");
			}
			yControl = y as Control;
			if(null == yControl)
			{
				throw new System.ArgumentException("Second object in comparison is not a Control.", "y");
			}

			// The result is negative when x has the lower TabIndex: 3 and 5 give -2, so a sort
			// puts lower tab indexes first. A non-Control argument throws an ArgumentException
			// that names it.
			return xControl.TabIndex - yControl.TabIndex;
		}
	}
}
