/*
 * Exposes the tool bar's save caption and its save and load-default commands, all built on the one
 * shared status provider.
 */
using System.Windows;
using System.Windows.Input;

using Vector.Networkinterfaces.vTSConfig.Model;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.ToolBar
{
    class DataContext : DependencyObject
    {
        StatusModelProvider statusConfigurationProvider;

        public string SaveText
        {
            get { return (statusConfigurationProvider.Export) ? "Export" : "Flash"; }
        }
        /// <summary>
        /// Each read builds a new command object, and each one subscribes to the provider's status
        /// event through its base class.
        /// </summary>
        public ICommand Save { get { return new SaveCommand(statusConfigurationProvider); } }

        public ICommand LoadDefault { get { return new LoadDefaultCommand(statusConfigurationProvider); } }

        public DataContext(StatusModelProvider s)
        {
            statusConfigurationProvider = s;
        }
    }
}
