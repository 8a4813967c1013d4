using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Vector.Networkinterfaces.vTSConfig.Model;
using Vector.Networkinterfaces.vXXmodel;
using Xunit;

// XL_DEVICES is one setting for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vector.Networkinterfaces.vTSConfig.Tests
{
    /// <summary>
    /// A folder of connected devices for the device stand-in, named by XL_DEVICES while the test
    /// runs; it holds one local VN1630 with hardware index 0.
    /// </summary>
    sealed class DeviceFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vTSconfig-" + Guid.NewGuid());

        public DeviceFolder(string configuration)
        {
            Directory.CreateDirectory(Path);
            Environment.SetEnvironmentVariable("XL_DEVICES", Path);
            Device = new JObject
            {
                ["Name"] = "VN1630", ["HwIndex"] = 0, ["ArticleNumber"] = "1000", ["SerialNumber"] = "20001",
                ["Configuration"] = JObject.Parse(configuration),
                ["Default"] = JObject.Parse(@"{ 'Header': { 'Version': '1.0' }, 'TimeSynchronisation': { 'ClockConfiguration': [ {
                    'JumpThreshFwd': 500, 'HwSyncCfg': { 'ProtMode': 'HwOff', 'CycleTimeMs': 100 }, 'SwSyncCfg': { 'ProtMode': 'SwLegacy' } } ] },
                    'Ieee1588': { 'Ieee1588Port': [ { 'PortProtocol': 'Ieee8021As', 'UdpEventPort': 319 } ] } }")
            };
        }

        public JObject Device
        {
            get { return JObject.Parse(File.ReadAllText(System.IO.Path.Combine(Path, "VN1630.json"))); }
            set { File.WriteAllText(System.IO.Path.Combine(Path, "VN1630.json"), value.ToString()); }
        }

        /// <summary>
        /// The start as App joins it: the device, then its defaults.
        /// </summary>
        public static DeviceConfiguration Start(string identity = "/device:VN1630/hwindex:0")
        {
            DeviceConfiguration configuration = new DeviceConfiguration(new XLAPIDevice(identity, false, false, null), null);
            configuration.LoadDefault();
            return configuration;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XL_DEVICES", null);
            Directory.Delete(Path, true);
        }
    }
}
