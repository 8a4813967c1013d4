/*
 * Builds the property-grid data models for an edited object and decides which categories appear.
 * Properties whose type is exactly uint get a UInt32PropertyModel, and any enum-typed property
 * gets an EnumPropertyModel. All other properties use the base factory's model. After the base
 * factory groups properties into categories, a category is kept only if at least one of its
 * children resolves to false in the name-to-flag table, using the constructor's default for names
 * that are not in the table.
 */
using ActiproSoftware.Windows.Controls.Grids.PropertyData;
using System.ComponentModel;
using System.Runtime.Remoting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xaml;
using ActiproSoftware.Windows.Controls.Grids;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.PropertyGrid
{
    class DataFactory : TypeDescriptorFactory
    {
        /// <summary>
        /// Keyed by the child model's Name. A true value means that property does not keep its
        /// category visible. Keys are matched exactly, because this is an ordinary dictionary
        /// lookup.
        /// </summary>
        private Dictionary<string, bool> collapsed;
        /// <summary>
        /// Flag used for any property name missing from the table; true hides categories whose
        /// properties are all unlisted.
        /// </summary>
        private bool collapsed_default;
        public DataFactory(Dictionary<string, bool> collapsed, bool collapsed_default)
        {
            this.collapsed = collapsed;
            this.collapsed_default = collapsed_default;
        }

        /// <summary>
        /// The exact uint check runs before the enum check, and the two cannot overlap. Types such
        /// as ulong or bool fall through to the base model.
        /// </summary>
        protected override IPropertyModel CreatePropertyModel(object target, PropertyDescriptor propertyDescriptor, IDataFactoryRequest request)
        {
            if (propertyDescriptor.PropertyType == typeof(System.UInt32))
                return new UInt32PropertyModel(target, propertyDescriptor);
            else if (propertyDescriptor.PropertyType.IsEnum)
                return new EnumPropertyModel(target, propertyDescriptor);
            return base.CreatePropertyModel(target, propertyDescriptor, request);
        }

        /// <summary>
        /// Example: a category holding JumpThreshFwd mapped to true and JumpThreshBack unlisted,
        /// with a default of false, is kept because the second child resolves to false. If both
        /// resolve to true, the category is dropped. A category with no children is always dropped.
        /// </summary>
        protected override IList<IDataModel> CategorizeDataModels(IList<IDataModel> models, IDataFactoryRequest request)
        {
            IList<IDataModel> all_models = new List<IDataModel>();
            foreach (IDataModel category in base.CategorizeDataModels(models, request))
            {
                foreach (IDataModel property in category.Children)
                {
                    bool state = collapsed_default;
                    // On a miss, TryGetValue writes false into state, so the default has to be
                    // assigned again here. Without that, unlisted names would count as visible
                    // even when the default is true.
                    if (!collapsed.TryGetValue(property.Name, out state))
                    {
                        state = collapsed_default;
                    }
                    if (!state)
                    {
                        if(all_models.Contains(category) == false)
                        {
                            all_models.Add(category);
                            // One visible child is enough, so the remaining children of this
                            // category are not examined.
                            break;
                        }
                    }
                }
            }
            return all_models;
        }
    }
}
