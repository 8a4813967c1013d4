/*
 * Base for the tool bar commands. It links their CanExecuteChanged to WPF's CommandManager and, on
 * every status change, asks WPF to query CanExecute of all commands again.
 */
using System;
using System.Windows.Input;

using Vector.Networkinterfaces.vTSConfig.Model;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.ToolBar
{
    class StatusCommand
    {
        protected StatusModelProvider statusConfigurationProvider;

        public StatusCommand(StatusModelProvider s)
        {
            statusConfigurationProvider = s;
            statusConfigurationProvider.StatusChangedEvent += StatusChanged;
        }

        /// <summary>
        /// Provides the ICommand event for the derived commands.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void StatusChanged(StatusModelProvider.ConfigurationStatus s)
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
