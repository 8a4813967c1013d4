/*
 * Tool bar command that replaces the configuration with the device defaults. It is disabled while
 * defaults or factory settings are already shown.
 */
using System.Windows;
using System.Windows.Input;

using Vector.Networkinterfaces.vTSConfig.Model;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.ToolBar
{
    class LoadDefaultCommand : StatusCommand, ICommand
    {
        public LoadDefaultCommand(StatusModelProvider scp) : base(scp)
        {

        }

        public bool CanExecute(object parameter)
        {
            StatusModelProvider.ConfigurationStatus s = statusConfigurationProvider.Status;
            return s != StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT && s != StatusModelProvider.ConfigurationStatus.LOAD_FACTORY_SETTINGS;
        }

        public void Execute(object parameter)
        {
            statusConfigurationProvider.Model.LoadDefault();
            // The status is set after loading because the property grid rebuilds its data object
            // from the model's configuration on this status.
            statusConfigurationProvider.Status = StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT;
        }
    }
}
