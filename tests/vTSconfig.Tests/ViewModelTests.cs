/*
 * These xUnit tests each open a DeviceFolder in a using block and load configurations through
 * DeviceFolder.Start(). They check three things: how the grid's DataObject makes protocol modes
 * give way to one another, how DataFactory groups properties and converts their values, and how
 * StatusModelProvider drives the status bar, property grid and toolbar commands built over it.
 * Tests share no state beyond the folder each one sets up and disposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ActiproSoftware.Windows.Controls.Grids.PropertyData;
using Vector.Networkinterfaces.ConfigData.Ieee1588;
using Vector.Networkinterfaces.ConfigData.Timesynchronisation;
using Vector.Networkinterfaces.vTSConfig.Model;
using Vector.Networkinterfaces.vTSConfig.ViewModel.PropertyGrid;
using Xunit;

namespace Vector.Networkinterfaces.vTSConfig.Tests
{
    /// <summary>
    /// The grid's data object and factory, the status and the view models over a configuration
    /// loaded as App loads it.
    /// </summary>
    public class ViewModelTests
    {
        [Fact]
        public void ProtocolModesKeepOneSlaveSource()
        {
            using (new DeviceFolder("{}"))
            {
                ConfigData.Device.Config config = DeviceFolder.Start().Configuration;
                DataObject grid = new DataObject(config, "VN1630");
                List<string> notified = new List<string>();
                grid.PropertyChanged += (s, e) => notified.Add(e.PropertyName);

                // Making HW sync the master sets the pulse-generator flag and switches SW sync
                // off, and the grid raises that second change through PropertyChanged too.
                grid.HwSyncCfg_ProtMode = ProtocolModeHwSync.HwMaster;
                Assert.True(grid.HwSyncCfg_IsPulseGenerator);
                // The defaults' SW-sync legacy mode is a slave mode and gives way.
                Assert.Equal(ProtocolModeSwSync.SwOff, grid.SwSyncCfg_ProtMode);
                Assert.Contains("SwSyncCfg_ProtMode", notified);

                // The port is set to MasterOnly first so that the next step shows a HW-sync slave
                // forcing the PTP port Off and clearing the pulse-generator flag.
                grid.Ieee1588_Port_PortProtMode = ProtocolModeIeee1588Port.MasterOnly;
                grid.HwSyncCfg_ProtMode = ProtocolModeHwSync.HwSlave;
                Assert.False(grid.HwSyncCfg_IsPulseGenerator);
                Assert.Equal(ProtocolModeIeee1588Port.Off, grid.Ieee1588_Port_PortProtMode);

                // A GNSS slave leaves no room for HW sync, which drops to HwOff.
                grid.GnssSyncCfg_ProtMode = ProtocolModeGnss.GnssSlave;
                Assert.Equal(ProtocolModeHwSync.HwOff, grid.HwSyncCfg_ProtMode);

                // BestMaster switches GNSS off and also writes through to the underlying config,
                // setting the first clock configuration's clock mode to IEEE1588.
                grid.Ieee1588_Port_PortProtMode = ProtocolModeIeee1588Port.BestMaster;
                Assert.Equal(ProtocolModeGnss.GnssOff, grid.GnssSyncCfg_ProtMode);
                Assert.Equal(ClockModeIeee1588.IEEE1588, config.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.ClockMode);

                // A SW-sync slave in turn switches the PTP port Off.
                grid.SwSyncCfg_ProtMode = ProtocolModeSwSync.SwSlave;
                Assert.Equal(ProtocolModeIeee1588Port.Off, grid.Ieee1588_Port_PortProtMode);

                // On "vxlapinic" a PTP master stays beside a pulse-generating HW-sync slave.
                DataObject nic = new DataObject(DeviceFolder.Start().Configuration, "VxlApiNic");
                // The same order of steps as for VN1630 ends the other way here: the master port
                // is kept and the HW-sync slave still generates pulses.
                nic.Ieee1588_Port_PortProtMode = ProtocolModeIeee1588Port.MasterOnly;
                nic.HwSyncCfg_ProtMode = ProtocolModeHwSync.HwSlave;
                Assert.True(nic.HwSyncCfg_IsPulseGenerator);
                Assert.Equal(ProtocolModeIeee1588Port.MasterOnly, nic.Ieee1588_Port_PortProtMode);
            }
        }

        [Fact]
        public void ConnectorIdIsOneBased()
        {
            using (new DeviceFolder("{}"))
            {
                DataObject grid = new DataObject(DeviceFolder.Start().Configuration, "VN1630");
                // The port's connector id starts at 1 in the defaults.
                Assert.Equal(1u, grid.Ieee1588_Port_ConnectorId);
                grid.Ieee1588_Port_ConnectorId = 3;
                Assert.Equal(3u, grid.Ieee1588_Port_ConnectorId);
                // Zero is not kept, and reading back gives 1.
                grid.Ieee1588_Port_ConnectorId = 0;
                Assert.Equal(1u, grid.Ieee1588_Port_ConnectorId);
            }
        }

        [Fact]
        public void FactoryShowsTheDeviceViewWithLabelsAndInt64()
        {
            using (new DeviceFolder("{}"))
            {
                // The names that the views' GridDeviceStyle triggers show are properties of the grid.
                DataObject grid = new DataObject(DeviceFolder.Start().Configuration, "VN1630");
                // The view files are read from the DeviceView folder next to the test binaries.
                string views = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceView");
                // Each DataTrigger's Value attribute becomes a key mapped to false. ToDictionary
                // throws if one file repeats a Value.
                Func<string, Dictionary<string, bool>> shown = file => XDocument.Load(file)
                    .Descendants().Where(e => e.Name.LocalName == "DataTrigger").ToDictionary(e => (string)e.Attribute("Value"), e => false);
                // Exactly eleven view files are expected.
                Assert.Equal(11, Directory.GetFiles(views, "*.xaml").Length);
                foreach (string file in Directory.GetFiles(views, "*.xaml"))
                {
                    // Each trigger name must resolve through TypeDescriptor to a property of the
                    // grid.
                    Assert.All(shown(file).Keys, name => Assert.NotNull(TypeDescriptor.GetProperties(grid)[name]));
                }

                Dictionary<string, bool> collapsed = shown(Path.Combine(views, "SwSync.xaml"));
                // The flags read from SwSync.xaml go to the factory, and the categories must come
                // back in exactly this order.
                IList<IDataModel> categories = new DataFactory(collapsed, true).GetDataModels(grid);
                Assert.Equal(new[] { "Device Type", "Clock Configuration", "Protocol Mode", "Host Synchronization" }, categories.Select(c => c.Name));

                // Keying by name requires property names to be unique across all categories. The
                // Cast fails if any child is not an IPropertyModel.
                Dictionary<string, IPropertyModel> properties = categories.SelectMany(c => c.Children).Cast<IPropertyModel>().ToDictionary(p => p.Name);
                IPropertyModel jump = properties["JumpThreshFwd"];
                // JumpThreshFwd is shown as an Int64 (500L) while the grid holds it as a uint.
                Assert.Equal(500L, jump.Value);
                // 4294967295 is 2^32 − 1, the top of the uint range, so it reaches the grid as
                // uint.MaxValue.
                jump.Value = 4294967295L;
                Assert.Equal(uint.MaxValue, grid.JumpThreshFwd);

                IPropertyModel mode = properties["HwSyncCfg_ProtMode"];
                // The property model doubles as the type descriptor context that its own converter
                // needs.
                ITypeDescriptorContext context = (ITypeDescriptorContext)mode;
                // HwOff is shown with its label "Off".
                Assert.Equal("Off", mode.Converter.ConvertToString(context, mode.Value));
                // The label "Slave" converts back to the member name text "HwSlave".
                Assert.Equal("HwSlave", mode.Converter.ConvertFrom(context, null, "Slave"));
                // A text that is no label, such as a member name, is parsed as the enum.
                Assert.Equal(ProtocolModeHwSync.HwMaster, mode.Converter.ConvertFrom(context, null, "HwMaster"));
            }
        }

        [Fact]
        public void StatusDrivesTheViewModels()
        {
            using (new DeviceFolder("{}"))
            {
                // With no options the status is LOAD_DEVICE, Import alone gives LOAD_FILE, and
                // Import with Factory gives LOAD_DEFAULT.
                StatusModelProvider status = new StatusModelProvider(DeviceFolder.Start(), new CommandLineOptions());
                Assert.Equal(StatusModelProvider.ConfigurationStatus.LOAD_DEVICE, status.Status);
                Assert.Equal(StatusModelProvider.ConfigurationStatus.LOAD_FILE, new StatusModelProvider(DeviceFolder.Start(), new CommandLineOptions { Import = true }).Status);
                Assert.Equal(StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT, new StatusModelProvider(DeviceFolder.Start(), new CommandLineOptions { Import = true, Factory = true }).Status);

                ViewModel.StatusBar.DataContext bar = new ViewModel.StatusBar.DataContext(status);
                ViewModel.PropertyGrid.DataContext grid = new ViewModel.PropertyGrid.DataContext(status, false, new Dictionary<string, bool>());
                // The status bar's text follows the status it was built over.
                Assert.Equal("Load from device", bar.StatusText);
                // A command subscribes to the status, whose changes then reach WPF's CommandManager:
                // each command here is made after the last change of its status.
                Assert.False(new ViewModel.ToolBar.SaveCommand(new StatusModelProvider(DeviceFolder.Start(), new CommandLineOptions())).CanExecute(null));

                DataObject shown = grid.DataObject;
                // Modified changes the shared status, so the status bar shows "Modified". The grid
                // keeps the same DataObject, and both save and load-default become possible.
                grid.Modified();
                Assert.Equal("Modified", bar.StatusText);
                Assert.Same(shown, grid.DataObject);
                Assert.True(new ViewModel.ToolBar.SaveCommand(status).CanExecute(null));
                Assert.True(new ViewModel.ToolBar.LoadDefaultCommand(status).CanExecute(null));
            }
        }

        [Fact]
        public void LoadDefaultRebuildsTheGrid()
        {
            using (new DeviceFolder("{}"))
            {
                StatusModelProvider status = new StatusModelProvider(DeviceFolder.Start(), new CommandLineOptions());
                ViewModel.PropertyGrid.DataContext grid = new ViewModel.PropertyGrid.DataContext(status, false, new Dictionary<string, bool>());
                DataObject shown = grid.DataObject;
                // The model is reset first, and the status is then set to LOAD_DEFAULT. That
                // status change makes the grid build a new DataObject.
                status.Model.LoadDefault();
                status.Status = StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT;
                Assert.NotSame(shown, grid.DataObject);
                // Load-default cannot execute while the status is already LOAD_DEFAULT.
                Assert.False(new ViewModel.ToolBar.LoadDefaultCommand(status).CanExecute(null));
            }
        }
    }
}
