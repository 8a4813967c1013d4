// Stand-in for the commercial property grid library (not served by any package registry): the
// data models that the grid shows, one per browsable property of its data object, grouped by
// category.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ActiproSoftware.Windows
{
    public class ObservableObjectBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace ActiproSoftware.Windows.Controls.Grids.PropertyData
{
    public interface IDataFactoryRequest
    {
    }

    public interface IDataModel
    {
        string Name { get; }
        IList<IDataModel> Children { get; }
    }

    public interface IPropertyModel : IDataModel
    {
        string DisplayName { get; }
        string Category { get; }
        bool IsReadOnly { get; }
        object Value { get; set; }
        TypeConverter Converter { get; }
    }

    class CategoryModel : IDataModel
    {
        public string Name { get; set; }
        public IList<IDataModel> Children { get; } = new List<IDataModel>();
    }

    public class TypeDescriptorFactory
    {
        /// <summary>
        /// Returns the categories of the browsable properties of the data object.
        /// </summary>
        public IList<IDataModel> GetDataModels(object dataObject, IDataFactoryRequest request = null)
        {
            IList<IDataModel> models = new List<IDataModel>();
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(dataObject))
            {
                if (descriptor.IsBrowsable)
                {
                    models.Add(CreatePropertyModel(dataObject, descriptor, request));
                }
            }
            return CategorizeDataModels(models, request);
        }

        protected virtual IPropertyModel CreatePropertyModel(object target, PropertyDescriptor propertyDescriptor, IDataFactoryRequest request)
        {
            return new PropertyDescriptorPropertyModel(target, propertyDescriptor);
        }

        /// <summary>
        /// One category model per category, in the order of their first property.
        /// </summary>
        protected virtual IList<IDataModel> CategorizeDataModels(IList<IDataModel> models, IDataFactoryRequest request)
        {
            List<IDataModel> categories = new List<IDataModel>();
            foreach (IPropertyModel model in models)
            {
                IDataModel category = categories.Find(c => c.Name == model.Category);
                if (category == null)
                {
                    category = new CategoryModel { Name = model.Category };
                    categories.Add(category);
                }
                category.Children.Add(model);
            }
            return categories;
        }
    }

    /// <summary>
    /// A property of the target read and written through its descriptor; it is also the context
    /// that its converter gets.
    /// </summary>
    public class PropertyDescriptorPropertyModel : IPropertyModel, ITypeDescriptorContext
    {
        private readonly object target;
        private readonly PropertyDescriptor descriptor;

        public PropertyDescriptorPropertyModel(object target, PropertyDescriptor propertyDescriptor)
        {
            this.target = target;
            descriptor = propertyDescriptor;
        }

        public string Name { get { return descriptor.Name; } }
        public string DisplayName { get { return descriptor.DisplayName; } }
        public string Category { get { return descriptor.Category; } }
        public IList<IDataModel> Children { get { return null; } }
        public bool IsReadOnly { get { return descriptor.IsReadOnly; } }
        public TypeConverter Converter { get { return ConverterCore; } }

        public object Value
        {
            get { return ValueCore; }
            set { ValueCore = value; }
        }

        protected virtual object ValueCore
        {
            get { return descriptor.GetValue(target); }
            set { descriptor.SetValue(target, value); }
        }

        protected virtual TypeConverter ConverterCore
        {
            get { return descriptor.Converter; }
        }

        public IContainer Container { get { return null; } }
        public object Instance { get { return target; } }
        public PropertyDescriptor PropertyDescriptor { get { return descriptor; } }
        public void OnComponentChanged() { }
        public bool OnComponentChanging() { return true; }
        public object GetService(Type serviceType) { return null; }
    }
}
