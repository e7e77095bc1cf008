/*
 * Converts Margins values for designers. It parses comma-separated text into a Margins and formats
 * one back through its ToString. It exposes Left, Top, Right and Bottom as expandable
 * sub-properties, and it describes the four-int constructor so generated code can rebuild the
 * value. The property grid calls CanConvertFrom and ConvertFrom on typed text, GetProperties to
 * expand the value, and CreateInstance to rebuild it from the edited sub-properties.
 */
namespace SolleNix
{
    using System.ComponentModel;
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Collections;

    /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/*" />
    public class MarginsConverter : ExpandableObjectConverter
    {
        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/FromType/*" />
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepting strings is what lets a user type the whole value as text in the property
            // grid.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/ToType/*" />
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // An InstanceDescriptor lets the designer serializer write the value into generated
            // code as a constructor call.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/ConvertFromType/*" />
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Any failure inside, such as fewer than four parts, a part that is not a number
                // or an int overflow, is swallowed and reported as the ArgumentException below.
                try
                {
                    // Parts map in the order Left, Top, Right, Bottom, so "1, 2, 3, 4" gives Left
                    // 1 and Bottom 4. Parts after the fourth are ignored, and Convert.ToInt32
                    // reads each part with the current culture; the culture argument is not used.
                    string[] v = ((string)value).Split(new char[] { ',' });
                    Margins r = new Margins(
                        Convert.ToInt32(v[0].Trim()),
                        Convert.ToInt32(v[1].Trim()),
                        Convert.ToInt32(v[2].Trim()),
                        Convert.ToInt32(v[3].Trim()));
                    return r;
                }
                catch
                {
                }
                throw new ArgumentException("Invalid arguments");
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/ConvertToType/*" />
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only Margins values going to string or to InstanceDescriptor are handled here; every
            // other value or destination goes to the base converter.
            if (value is Margins)
            {
                Margins r = (Margins) value;
                
                if (destinationType == typeof(string))
                {
                    return r.ToString();
                }
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    // The arguments must follow the constructor's parameter order, Left, Top,
                    // Right, Bottom, and GetConstructor finds that constructor by its four int
                    // parameter types.
                    object[] p = new object[] { r.Left, r.Top, r.Right, r.Bottom };
                    Type[] t = new Type[]{typeof(int), typeof(int), typeof(int), typeof(int)};
                    ConstructorInfo c = typeof(Margins).GetConstructor(t);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(c, p);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        // Implementation of these methods is enough for the PropertyGrid to expand 
        // the structure and display the property values through type converter.

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/IsProperty/*" />
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid show an expand box for the Margins value.
            return true;
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/ConvertToProperties/*" />
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection c = TypeDescriptor.GetProperties(value);
            string[] names = { "Left", "Top", "Right", "Bottom"};
            // Sorting by this list shows the sub-properties in edge order instead of
            // alphabetically.
            return c.Sort(names);
        }

        // Sample implementation of "CreateInstance". This is not strictly necessary for 
        // the property grid since it never attempts to change the "whole" size, but
        // is helpful for other clients like DataGrid.

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/CreateInst_IDict/*" />
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <include file="docs.xml" path="//CodeDoc/Class[@name='MarginsConverter']/CreateInst_IDict/*" />
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // The dictionary must hold boxed ints under exactly these four names; a missing key or
            // a value of another type makes the cast throw.
            return new Margins((int)propertyValues["Left"], (int)propertyValues["Top"], (int)propertyValues["Right"], (int)propertyValues["Bottom"]);
        }

    }
}
