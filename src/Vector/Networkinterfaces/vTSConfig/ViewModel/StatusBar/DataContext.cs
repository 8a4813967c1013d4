/*
 * Shows the assembly version and a text for the current configuration status, updating the text
 * whenever the shared status provider raises its change event.
 */
using Microsoft.Win32;
using System.Windows;

using Vector.Networkinterfaces.vTSConfig.Model;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.StatusBar
{
    class DataContext : DependencyObject
    {
        private StatusModelProvider statusConfigurationProvider;

        public string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        public DataContext(StatusModelProvider s)
        {
            statusConfigurationProvider = s;
            statusConfigurationProvider.StatusChangedEvent += StatusChanged;
            // Applies the present status right away, so a window opened after the status was set,
            // such as after the version fallback at startup, shows the right text at once.
            StatusChanged(statusConfigurationProvider.Status);
        }

        private void StatusChanged(StatusModelProvider.ConfigurationStatus newStatus)
        {
            // A status not listed here leaves the previous text unchanged.
            switch(newStatus)
            {
                case StatusModelProvider.ConfigurationStatus.MODIFIED:
                    StatusText = "Modified";
                    return;
                case StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT:
                    StatusText = "Load from default";
                    return;
                case StatusModelProvider.ConfigurationStatus.LOAD_DEVICE:
                    StatusText = "Load from device";
                    return;
                case StatusModelProvider.ConfigurationStatus.LOAD_FILE:
                    StatusText = "Load from file";
                    return;
                case StatusModelProvider.ConfigurationStatus.SAVED:
                    StatusText = "Saved";
                    return;
                case StatusModelProvider.ConfigurationStatus.FACTORY_RESET:
                    StatusText = "Factory settings restored on device";
                    return;
                case StatusModelProvider.ConfigurationStatus.LOAD_FACTORY_SETTINGS:
                    StatusText = "Factory settings loaded";
                    return;
            }
        }


        /// <summary>
        /// Starts at "0" until a listed status replaces it. The field is static, so it is
        /// registered before any constructor runs even though it appears last.
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty = DependencyProperty.Register("StatusText", typeof(string),
            typeof(DataContext), new PropertyMetadata("0"));
    }
}
