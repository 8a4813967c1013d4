/*
 * Builds the main window from the application's shared status provider. It merges the device view
 * resource files, reads the device style to learn which grid rows start collapsed, and hands the
 * same provider to the tool bar, status bar and property grid view models. A small property model
 * widens unsigned 32-bit values for the grid and narrows them back on write.
 */
using ActiproSoftware.Windows.Controls.Grids.PropertyData;
using System.Collections.Generic;
using System.Windows;

using Vector.Networkinterfaces.vTSConfig.Model;
using Vector.Networkinterfaces.vTSConfig.ViewModel;

namespace Vector.Networkinterfaces.vTSConfig
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public string WindowTitle
        {
            get
            {
                // Reads the device name from the provider created at startup, so the window must
                // not be built before that provider exists.
                return "[" + (Application.Current as vTSconfig.App).statusModelProvider.Model.Device.Name + "] - " + "Time sync device configuration";
            }
        }

        public MainWindow()
        {
            InitializeComponent();

            bool collapsed_default;
            Dictionary<string, bool> collapsed;

            foreach (string file in (Application.Current as vTSconfig.App).ResourceFiles)
            {
                try
                {
                    // Any read or parse failure ends the program with code 5. Merging must come
                    // before the visibility step, which looks up the device style in these
                    // resources.
                    Application.Current.Resources.MergedDictionaries.Add(System.Windows.Markup.XamlReader.Parse(System.IO.File.ReadAllText(file)) as ResourceDictionary);
                }
                catch (System.Exception e) { ApplicationExit.ErrorExit(5, e); }
            }

            CalculatePropGridVisibility(out collapsed_default, out collapsed);

            StatusModelProvider c = (Application.Current as vTSconfig.App).statusModelProvider;
            toolBar.DataContext = new vTSConfig.ViewModel.ToolBar.DataContext(c);
            statusBar.DataContext = new vTSConfig.ViewModel.StatusBar.DataContext(c);
            this.propGrid.DataContext = new vTSConfig.ViewModel.PropertyGrid.DataContext(c, collapsed_default, collapsed);
        }

        private void mainWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A value the user entered in the grid marks the configuration modified.
        /// </summary>
        private void propGrid_PropertyValueChanged(object sender, System.EventArgs e)
        {
            (propGrid.DataContext as vTSConfig.ViewModel.PropertyGrid.DataContext).Modified();
        }

        /// <summary>
        /// Derives collapse flags from the "GridDeviceStyle" style. Its plain Visibility setter
        /// gives the default, and each data trigger with a Visibility setter adds an entry keyed by
        /// the trigger value. Example: a base setter of Collapsed plus a trigger on "Offset"
        /// setting Visible yields default true and Offset false. Without the style the outputs stay
        /// false and empty, and the grid keeps its own container style.
        /// </summary>
        private void CalculatePropGridVisibility(out bool collapsed_default, out Dictionary<string, bool> collapsed)
        {
            collapsed_default = false;
            collapsed = new Dictionary<string, bool>();

            Style style = Application.Current.Resources["GridDeviceStyle"] as Style;
            if (style != null)
            {
                propGrid.DefaultPropertyItemContainerStyle = style;
                foreach (Setter setter in style.Setters)
                {
                    if (setter.Property.Name.Equals("Visibility"))
                    {
                        collapsed_default = setter.Value.ToString().Equals("Collapsed");
                    }
                }
                foreach (DataTrigger trigger in style.Triggers)
                {
                    foreach (Setter setter in trigger.Setters)
                    {
                        if (setter.Property.Name.Equals("Visibility"))
                        {
                            // A later trigger with the same value overwrites the earlier entry.
                            collapsed[trigger.Value.ToString()] = setter.Value.ToString().Equals("Collapsed");
                        }
                    }
                }
            }
        }
    }
}

namespace Vector.Networkinterfaces.vTSConfig.ViewModel
{
    class UInt32PropertyModel : PropertyDescriptorPropertyModel
    {
        private System.Type type;
        public UInt32PropertyModel(object target, System.ComponentModel.PropertyDescriptor propertyDescriptor)
            : base(target, propertyDescriptor)
        {
            type = propertyDescriptor.PropertyType;
        }

        protected override object ValueCore
        {
            // UInt32 values are shown as Int64 and converted back with Convert.ToUInt32, which
            // throws OverflowException below 0 or above 4294967295; other types pass through.
            get { return (type == typeof(System.UInt32)) ? System.Convert.ToInt64(base.ValueCore) : base.ValueCore; }
            set { base.ValueCore = (type == typeof(System.UInt32)) ? System.Convert.ToUInt32(value) : value; }
        }
    }

}
