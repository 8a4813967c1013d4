// Stand-in for the outside model library's device access. No device can be reached here: the
// folder named by the environment variable XL_DEVICES holds one JSON file per connected device,
// with its Name, HwIndex, ArticleNumber, SerialNumber, Connection (null for a local device,
// "type:index" or an IPv4 address for a remote one), InUse, its stored Configuration and its
// factory Default. Reads and writes of the device go to that file.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using XlDeviceAccess.Api;

namespace Vector.Networkinterfaces.vXXmodel
{
    public interface IDevice
    {
        string Name { get; }
        uint Index { get; }
        string ArticleNumber { get; }
        string SerialNumber { get; }
    }

    public class XLAPIDevice : IDevice
    {
        private readonly string file;

        public string Name { get; private set; }
        public uint Index { get; private set; }
        public string ArticleNumber { get; private set; }
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Finds the device named by "/device:NAME/hwindex:N" or "/device:NAME/article:A/serial:S";
        /// a remote device is found by its connection address alone.
        /// </summary>
        public XLAPIDevice(string objectIdentity, bool remote, bool usb, string connectionAddress)
        {
            Match id = Regex.Match(objectIdentity ?? "", "^/device:([^/]+)/(?:hwindex:([0-9]+)|article:([^/]+)/serial:([^/]+))$");
            if (!id.Success)
            {
                throw new ObjectIdDeterminationException("Invalid object identity: " + objectIdentity);
            }
            Name = id.Groups[1].Value;
            Index = id.Groups[2].Success ? uint.Parse(id.Groups[2].Value) : uint.MaxValue;

            Func<JObject, bool> matches;
            if (remote && usb)
            {
                if (!Regex.IsMatch(connectionAddress ?? "", "^[0-9]+:[0-9]+$"))
                {
                    throw new VtpTypeIndexDeterminationException("Invalid type and index: " + connectionAddress);
                }
                matches = d => (string)d["Connection"] == connectionAddress;
            }
            else if (remote)
            {
                IPAddress address = IPAddress.Parse(connectionAddress);
                IPAddress other;
                matches = d => IPAddress.TryParse((string)d["Connection"], out other) && other.Equals(address);
            }
            else
            {
                matches = d => (string)d["Connection"] == null && (string)d["Name"] == Name && (id.Groups[2].Success
                    ? (uint?)d["HwIndex"] == Index
                    : (string)d["ArticleNumber"] == id.Groups[3].Value && (string)d["SerialNumber"] == id.Groups[4].Value);
            }

            string folder = Environment.GetEnvironmentVariable("XL_DEVICES");
            foreach (string f in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json") : new string[0])
            {
                JObject device = JObject.Parse(File.ReadAllText(f));
                if (matches(device))
                {
                    file = f;
                    ArticleNumber = (string)device["ArticleNumber"];
                    SerialNumber = (string)device["SerialNumber"];
                    return;
                }
            }
            if (remote)
            {
                throw new TimeoutException("No device answers at " + connectionAddress);
            }
            throw new DeviceConnectionException("Device not connected: " + objectIdentity);
        }

        /// <summary>
        /// Reads the device; a device that another application uses refuses.
        /// </summary>
        internal JObject Read()
        {
            if (!File.Exists(file))
            {
                throw new DeviceConnectionException("Device not connected: " + Name);
            }
            JObject device = JObject.Parse(File.ReadAllText(file));
            if ((bool?)device["InUse"] == true)
            {
                throw new XlException(XlStatus.XL_ERR_DEVICE_IN_USE, "The device is in use by another application.");
            }
            return device;
        }

        internal void Write(JObject device)
        {
            File.WriteAllText(file, device.ToString());
        }
    }
}
