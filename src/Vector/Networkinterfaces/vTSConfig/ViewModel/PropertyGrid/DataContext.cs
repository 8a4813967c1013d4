/*
 * Binds the property grid to the current configuration. It keeps a data factory built from the
 * collapse flags and a data object wrapping the configuration and device name, and it replaces
 * that object when defaults are loaded. Edits are reported back by setting the shared status to
 * modified.
 */
using System.Collections.Generic;
using System.Windows;

using Vector.Networkinterfaces.vTSConfig.Model;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.PropertyGrid
{
    class DataContext : DependencyObject
    {
        StatusModelProvider statusModelProvider;

        public DataFactory DataFactory { get; private set; }

        public DataObject DataObject
        {
            get { return (DataObject)GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        /// <summary>
        /// As a dependency property, a replaced data object reaches the grid binding without extra
        /// notification code.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(DataObject), typeof(DataContext), new PropertyMetadata(null));

        public DataContext(StatusModelProvider s,bool collapsed_default, Dictionary<string, bool> collapsed)
        {
            statusModelProvider = s;
            statusModelProvider.StatusChangedEvent += StatusChanged;

            this.DataFactory = new DataFactory(collapsed, collapsed_default);
            this.DataObject = new DataObject(statusModelProvider.Model.Configuration, statusModelProvider.Model.Device.Name);
        }

        public void Modified()
        {
            statusModelProvider.Status = StatusModelProvider.ConfigurationStatus.MODIFIED;
        }

        private void StatusChanged(StatusModelProvider.ConfigurationStatus newStatus)
        {
            // Only a defaults load rebuilds the data object, from the model's current
            // configuration; other statuses leave it as it is.
            if (newStatus == StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT)
            {
                this.DataObject = new DataObject(statusModelProvider.Model.Configuration, statusModelProvider.Model.Device.Name);
            }    
        }
    }
}
