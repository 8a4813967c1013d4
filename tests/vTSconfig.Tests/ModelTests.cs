/*
 * Runs the model through the same steps as start-up and saving. Each test builds a DeviceFolder
 * inside a using block, so the variable XL_DEVICES and the device file are removed afterwards.
 * DeviceFolder.Start finds the one local VN1630 and loads its defaults. Load then reads the device
 * (null) or a file, and Save or SavePartial writes back. Values are checked either on
 * Configuration directly or through the grid's DataObject, which reads and writes that same
 * configuration.
 */
using System.IO;
using CommandLine;
using Newtonsoft.Json.Linq;
using Vector.Networkinterfaces.ConfigData.Timesynchronisation;
using Vector.Networkinterfaces.vTSConfig.Model;
using Vector.Networkinterfaces.vTSConfig.ViewModel.PropertyGrid;
using Vector.Networkinterfaces.vXXmodel;
using Xunit;

namespace Vector.Networkinterfaces.vTSConfig.Tests
{
    /// <summary>
    /// The start-up and save paths as App and the toolbar join them: options, device, defaults,
    /// then the device or a file.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Stored device configuration. Its major version 1 matches the defaults' "1.0".
        /// JumpThreshFwd 7 and HwMaster differ from the defaults (500, HwOff), so each assertion
        /// shows which source a value came from. It has no SwSyncCfg or Ieee1588 section.
        /// </summary>
        const string DeviceConfig = @"{ 'Header': { 'Version': '1.3' }, 'Ethernet': { 'Speed': 'Auto' },
            'TimeSynchronisation': { 'ClockConfiguration': [ { 'JumpThreshFwd': 7, 'HwSyncCfg': { 'ProtMode': 'HwMaster', 'CycleTimeMs': 50 } } ] } }";

        [Fact]
        public void CommandLineNeedsIdentityAndOneRemoteOption()
        {
            // The identity and the connection address are positional; the assertions below pin
            // which option each of -f, -e and -u sets.
            ParserResult<CommandLineOptions> good = Parser.Default.ParseArguments<CommandLineOptions>(new[] { "/device:VN1630/hwindex:0", "1:2", "-f", "-e", "-u" });
            CommandLineOptions o = ((Parsed<CommandLineOptions>)good).Value;
            Assert.Equal("/device:VN1630/hwindex:0", o.ObjectIdentity);
            Assert.Equal("1:2", o.ConnectionAddress);
            Assert.True(o.Flash && o.Export && o.UsbRemoteTypeAndIndex && !o.Import && !o.Ipv4RemoteAddress);

            // Without the object identity, parsing must fail.
            Assert.Equal(ParserResultType.NotParsed, Parser.Default.ParseArguments<CommandLineOptions>(new[] { "-f" }).Tag);
            // Here -u is given together with -a, and that must fail to parse as well.
            Assert.Equal(ParserResultType.NotParsed, Parser.Default.ParseArguments<CommandLineOptions>(new[] { "/device:VN1630/hwindex:0", "1:2", "-u", "-a" }).Tag);
        }

        [Fact]
        public void StartLoadsTheDeviceOverTheDefaults()
        {
            using (DeviceFolder folder = new DeviceFolder(DeviceConfig))
            {
                DeviceConfiguration configuration = DeviceFolder.Start();
                configuration.Load(null);

                ClockConfiguration clock = configuration.Configuration.TimeSynchronisation.ClockConfiguration[0];
                Assert.Equal(7u, clock.JumpThreshFwd);
                Assert.Equal(ProtocolModeHwSync.HwMaster, clock.HwSyncCfg.ProtMode);
                // Missing sections come from the defaults.
                Assert.Equal(ProtocolModeSwSync.SwLegacy, clock.SwSyncCfg.ProtMode);
                // 319 exists only in the defaults' Ieee1588 section, since DeviceConfig has none.
                Assert.Equal(319u, configuration.Configuration.Ieee1588.Ieee1588Port[0].UdpEventPort);
                // GnssSyncCfg is in neither the stored configuration nor the defaults, yet the
                // test expects it to be set after Load.
                Assert.NotNull(clock.GnssSyncCfg);

                // --import reads the file instead.
                string file = Path.Combine(folder.Path, "VN1630_0.json");
                // Version "1.0" passes the major-version check, and JumpThreshFwd 9 must replace
                // the device's 7.
                File.WriteAllText(file, @"{ 'Header': { 'Version': '1.0' }, 'TimeSynchronisation': { 'ClockConfiguration': [ { 'JumpThreshFwd': 9 } ] } }");
                configuration.Load(file);
                Assert.Equal(9u, configuration.Configuration.TimeSynchronisation.ClockConfiguration[0].JumpThreshFwd);
            }
        }

        [Fact]
        public void IncompatibleVersionFallsBackToTheDefaults()
        {
            // "2.0" has major version 2 against the defaults' 1, so the version check in Load
            // refuses it.
            using (DeviceFolder folder = new DeviceFolder(DeviceConfig.Replace("1.3", "2.0")))
            {
                DeviceConfiguration configuration = DeviceFolder.Start();
                Assert.Throws<ConfigurationVersionException>(() => configuration.Load(null));
                // Loading the defaults again is the fallback, giving JumpThreshFwd 500.
                configuration.LoadDefault();
                Assert.Equal(500u, configuration.Configuration.TimeSynchronisation.ClockConfiguration[0].JumpThreshFwd);
            }
        }

        [Fact]
        public void ExportThenImportRoundTrips()
        {
            using (DeviceFolder folder = new DeviceFolder(DeviceConfig))
            {
                // The file lies in the device folder that XLAPIDevice scans for *.json. It has no
                // Name, so the second Start does not take it for a device.
                string file = Path.Combine(folder.Path, "VN1630_1000_20001.json");
                // Matches the device file by ArticleNumber 1000 and SerialNumber 20001 instead of
                // by hardware index.
                DeviceConfiguration exported = DeviceFolder.Start("/device:VN1630/article:1000/serial:20001");
                exported.Load(null);
                // The grid object writes into exported.Configuration, which is why 250 is found
                // after the round trip.
                new DataObject(exported.Configuration, "VN1630").SwSyncCfg_CycleTimeMs = 250;
                exported.Save(file);

                DeviceConfiguration imported = DeviceFolder.Start("/device:VN1630/article:1000/serial:20001");
                imported.Load(file);
                DataObject grid = new DataObject(imported.Configuration, "VN1630");
                Assert.Equal(250u, grid.SwSyncCfg_CycleTimeMs);
                Assert.Equal(7u, grid.JumpThreshFwd);
                // Ethernet is kept as raw JSON and must survive export and import unchanged.
                Assert.Equal("Auto", (string)imported.Configuration.Ethernet["Speed"]);
            }
        }

        [Fact]
        public void FlashWritesTheTimeSyncPartsAndTheDeviceKeepsTheRest()
        {
            using (DeviceFolder folder = new DeviceFolder(DeviceConfig))
            {
                DeviceConfiguration configuration = DeviceFolder.Start();
                configuration.Load(null);
                DataObject grid = new DataObject(configuration.Configuration, "VN1630");
                grid.Ieee1588_Port_PortProtMode = Vector.Networkinterfaces.ConfigData.Ieee1588.ProtocolModeIeee1588Port.MasterOnly;
                // The device's Ethernet speed is changed behind the loaded model (which still
                // holds "Auto"). The test passes only if SavePartial leaves Ethernet out of the
                // sections it writes.
                JObject device = folder.Device;
                device["Configuration"]["Ethernet"]["Speed"] = "1000";
                folder.Device = device;
                configuration.SavePartial();

                JObject stored = (JObject)folder.Device["Configuration"];
                // The Header stays "1.3" whether or not it is written, since the loaded
                // configuration carries the same version.
                Assert.Equal("1.3", (string)stored["Header"]["Version"]);
                Assert.Equal("1000", (string)stored["Ethernet"]["Speed"]);
                Assert.Equal("MasterOnly", (string)stored["Ieee1588"]["Ieee1588Port"][0]["PortProtMode"]);
            }
        }
    }
}
