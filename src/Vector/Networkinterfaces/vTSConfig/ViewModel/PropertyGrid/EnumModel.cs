/*
 * Gives enum properties in the grid a converter that swaps enum member names for the labels in
 * DataObject.Enums, keyed by the property's descriptor name. Display goes through ConvertTo and
 * user input through ConvertFrom. Any failed lookup, such as a property absent from the table, a
 * value without a label or a null context, is caught, and the standard EnumConverter behaviour is
 * used.
 */
using ActiproSoftware.Windows.Controls.Grids.PropertyData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.PropertyGrid
{
    class EnumPropertyModel : PropertyDescriptorPropertyModel
    {
        private Type type;
        public EnumPropertyModel(object target, PropertyDescriptor propertyDescriptor)
            : base(target, propertyDescriptor)
        {
            // The enum type is captured once. Each read of ConverterCore then builds a fresh
            // converter for it.
            type = propertyDescriptor.PropertyType;
        }

        protected override TypeConverter ConverterCore
        {
            get
            {
                return new EnumTypeConverter(type);
            }
        }
    }

    public class EnumTypeConverter : EnumConverter
    {
        public EnumTypeConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Maps a label back to the enum member name; the grid's converter is expected to parse
        /// that name. A text that is no label in the table falls back to the standard enum parsing.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            try
            {
                string memberName = null;
                // Linear search of the labels. A null value throws on ToString, and the catch then
                // hands the value to the base parser.
                foreach (KeyValuePair<string, string> pair in DataObject.Enums[context.PropertyDescriptor.Name])
                {
                    if (pair.Value == value.ToString())
                    {
                        memberName = pair.Key;
                        break;
                    }
                }

                return memberName ?? base.ConvertFrom(context, culture, value);
            }
            catch
            {
                return base.ConvertFrom(context, culture, value);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            try
            {
                // Example: for Ieee1588_Port_PortProtMode with value BestMaster this returns
                // "Auto". On success the label string is returned whatever destinationType was
                // requested.
                return DataObject.Enums[context.PropertyDescriptor.Name][value.ToString()];
            }
            catch
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
