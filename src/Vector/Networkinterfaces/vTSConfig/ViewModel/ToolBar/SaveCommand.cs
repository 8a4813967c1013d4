/*
 * Tool bar command that writes the edited configuration, either partly to the device or, in export
 * mode, to a JSON file the user picks. It is disabled while the configuration is as loaded from
 * the device, was just saved, or holds factory settings. Failures are shown in a message box, and
 * the program keeps running with its status unchanged.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Input;

using Vector.Networkinterfaces.vTSConfig.Model;
using Vector.Networkinterfaces.vXXmodel;
using XlDeviceAccess.Api;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.ToolBar
{
    class SaveCommand : StatusCommand, ICommand
    {
        public SaveCommand(StatusModelProvider scp) : base(scp)
        {

        }
        public bool CanExecute(object parameter)
        {
            switch (statusConfigurationProvider.Status)
            {
                case StatusModelProvider.ConfigurationStatus.LOAD_DEVICE:
                case StatusModelProvider.ConfigurationStatus.SAVED:
                case StatusModelProvider.ConfigurationStatus.LOAD_FACTORY_SETTINGS:
                    return false;
                default:
                    return true;
            }
        }

        public void Execute(object parameter)
        {
            try
            {
                if (!statusConfigurationProvider.Export)
                {
                    statusConfigurationProvider.Model.SavePartial();
                }
                else
                {
                    // The default name follows the startup file name: spaces become underscores,
                    // then comes the index, or article and serial number when the index is
                    // UInt32.MaxValue. For example, "Dev A" at index 2 gives "Dev_A_2", and the
                    // filter adds ".json".
                    var dialog = new SaveFileDialog()
                    {
                        FileName = statusConfigurationProvider.Model.Device.Name.Replace(" ", "_") + "_"
                        + (statusConfigurationProvider.Model.Device.Index == UInt32.MaxValue ? statusConfigurationProvider.Model.Device.ArticleNumber + "_"
                        + statusConfigurationProvider.Model.Device.SerialNumber : statusConfigurationProvider.Model.Device.Index.ToString()), // Default file name
                        AddExtension = true,
                        Title = "Save configuration to file (device not found)",
                        Filter = "Json file|*.json"
                    };

                    bool? result = dialog.ShowDialog();
                    // A cancelled dialog writes nothing and leaves the status as it is.
                    if (result == true && dialog.FileName != "")
                    {
                        statusConfigurationProvider.Model.Save(dialog.FileName);
                    }
                    else
                    {
                        return;
                    }
                }

                // Reached only when a write finished without throwing.
                statusConfigurationProvider.Status = StatusModelProvider.ConfigurationStatus.SAVED;
            }
            catch (XlException e)
            {
                // Device-in-use errors map to message 10, status value 208 to message 11, and
                // every other XL error to message 9.
                if (e.Status == XlStatus.XL_ERR_DEVICE_IN_USE)
                {
                    ApplicationExit.ShowErrorMsgBox(10, e);
                }
                else if ((int)e.Status == 208)
                {
                    ApplicationExit.ShowErrorMsgBox(11, e);
                }
                else
                {
                    ApplicationExit.ShowErrorMsgBox(9, e);
                }
            }
            catch (DeviceConnectionException e)
            {
                ApplicationExit.ShowErrorMsgBox(3, e);
            }
            catch (Exception e) {
                // 99 has no table entry, so the box shows the generic missing-message text.
                ApplicationExit.ShowErrorMsgBox(99, e);
            }
        }
    }
}
