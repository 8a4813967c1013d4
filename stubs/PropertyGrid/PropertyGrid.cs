// Stand-in for the commercial property grid control (not served by any package registry): a
// plain list of the data factory's categories and properties of the data object, each value
// shown and edited as text through its model's converter.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ActiproSoftware.Windows.Controls.Grids.PropertyData;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/propgrid", "ActiproSoftware.Windows.Controls.Grids")]

namespace ActiproSoftware.Windows.Controls.Grids
{
    public class PropertyGrid : ContentControl
    {
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(PropertyGrid), new PropertyMetadata(null, Rebuild));
        public static readonly DependencyProperty DataFactoryProperty = DependencyProperty.Register("DataFactory", typeof(TypeDescriptorFactory), typeof(PropertyGrid), new PropertyMetadata(null, Rebuild));

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        public TypeDescriptorFactory DataFactory
        {
            get { return (TypeDescriptorFactory)GetValue(DataFactoryProperty); }
            set { SetValue(DataFactoryProperty, value); }
        }

        /// <summary>
        /// The style of each property item; its DataContext is the property model.
        /// </summary>
        public Style DefaultPropertyItemContainerStyle { get; set; }

        /// <summary>
        /// Raised after a value that the user entered has been written to the data object.
        /// </summary>
        public event EventHandler PropertyValueChanged;

        private static void Rebuild(DependencyObject grid, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGrid)grid).Rebuild();
        }

        private void Rebuild()
        {
            StackPanel items = new StackPanel();
            if (DataObject != null && DataFactory != null)
            {
                foreach (IDataModel category in DataFactory.GetDataModels(DataObject))
                {
                    items.Children.Add(new TextBlock { Text = category.Name, FontWeight = FontWeights.Bold });
                    foreach (IPropertyModel property in category.Children)
                    {
                        items.Children.Add(CreateItem(property));
                    }
                }
            }
            Content = new ScrollViewer { Content = items };
        }

        private FrameworkElement CreateItem(IPropertyModel property)
        {
            string text = property.Converter.ConvertToString((System.ComponentModel.ITypeDescriptorContext)property, CultureInfo.CurrentCulture, property.Value);
            TextBox editor = new TextBox { Text = text, IsReadOnly = property.IsReadOnly };
            // Keyboard focus, not logical focus, so that a click on a toolbar button writes the edit first.
            editor.LostKeyboardFocus += (sender, e) =>
            {
                if (editor.Text != text)
                {
                    Write(property, editor.Text);
                }
            };
            TextBlock label = new TextBlock { Text = property.DisplayName, Width = 260 };
            DockPanel.SetDock(label, Dock.Left);
            DockPanel item = new DockPanel { DataContext = property, Style = DefaultPropertyItemContainerStyle };
            item.Children.Add(label);
            item.Children.Add(editor);
            return item;
        }

        /// <summary>
        /// A text that the converter rejects leaves the value as it was; an enum converter may
        /// return the member name, which is parsed here.
        /// </summary>
        private void Write(IPropertyModel property, string text)
        {
            try
            {
                object value = property.Converter.ConvertFrom((System.ComponentModel.ITypeDescriptorContext)property, CultureInfo.CurrentCulture, text);
                if (value is string && property.Value is Enum)
                {
                    value = Enum.Parse(property.Value.GetType(), (string)value);
                }
                property.Value = value;
                PropertyValueChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
            }
            // The protocol-mode rules may have changed other properties too.
            Rebuild();
        }
    }
}
