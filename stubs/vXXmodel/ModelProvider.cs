// Stand-in for the outside model library: loads and saves a device's configuration from and to
// the device (see XLAPIDevice) or a JSON file.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Vector.Networkinterfaces.vXXmodel
{
    public class ModelProvider
    {
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(ConfigData.Device.Config.Json);
        private readonly string defaultFile;

        public ModelProvider(IDevice dev, string DefaultFile = null)
        {
            Device = dev;
            defaultFile = DefaultFile;
        }

        public IDevice Device { get; private set; }
        public ConfigData.Device.Config Configuration { get; private set; }
        public ConfigData.Device.Config DefaultConfiguration { get; private set; }

        private XLAPIDevice XlDevice
        {
            get { return (XLAPIDevice)Device; }
        }

        /// <summary>
        /// Reads the defaults, from the default file when one was given, else from the device, and
        /// makes a copy of them the configuration.
        /// </summary>
        public void LoadDefault()
        {
            JToken defaults = defaultFile == null ? XlDevice.Read()["Default"]
                : File.Exists(defaultFile) ? JToken.Parse(File.ReadAllText(defaultFile)) : null;
            DefaultConfiguration = defaults?.ToObject<ConfigData.Device.Config>(Serializer);
            if (DefaultConfiguration == null)
            {
                throw new DeviceDefaultNotFoundException("No default configuration for " + Device.Name);
            }
            Configuration = DefaultConfiguration.Clone();
        }

        /// <summary>
        /// Reads the configuration from the file, or from the device for null. A configuration
        /// whose major version differs from the defaults' is refused.
        /// </summary>
        public void Load(string file)
        {
            ConfigData.Device.Config config;
            try
            {
                JToken stored = file == null ? XlDevice.Read()["Configuration"] : JToken.Parse(File.ReadAllText(file));
                config = stored?.ToObject<ConfigData.Device.Config>(Serializer);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                throw new ReadWriteConfigurationException("Could not read " + file, e);
            }
            if (config == null)
            {
                throw new ReadWriteConfigurationException("No configuration in " + (file ?? Device.Name));
            }
            string version = MajorVersion(config), expected = MajorVersion(DefaultConfiguration);
            if (version != null && expected != null && version != expected)
            {
                throw new ConfigurationVersionException("Configuration version " + config.Header["Version"] + " is not compatible.");
            }
            Configuration = config;
        }

        /// <summary>
        /// Writes the whole configuration to the file, or to the device for null.
        /// </summary>
        public void Save(string file)
        {
            if (file == null)
            {
                JObject device = XlDevice.Read();
                device["Configuration"] = JObject.FromObject(Configuration, Serializer);
                XlDevice.Write(device);
                return;
            }
            try
            {
                File.WriteAllText(file, JsonConvert.SerializeObject(Configuration, ConfigData.Device.Config.Json));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new ReadWriteConfigurationException("Could not write " + file, e);
            }
        }

        /// <summary>
        /// Writes the sections of the configuration that are not null to the device; the device
        /// keeps its other sections.
        /// </summary>
        public void SavePartial()
        {
            JObject device = XlDevice.Read();
            JObject stored = device["Configuration"] as JObject ?? new JObject();
            foreach (JProperty section in JObject.FromObject(Configuration, Serializer).Properties())
            {
                stored[section.Name] = section.Value;
            }
            device["Configuration"] = stored;
            XlDevice.Write(device);
        }

        private static string MajorVersion(ConfigData.Device.Config config)
        {
            return ((string)config?.Header?["Version"])?.Split('.')[0];
        }
    }
}
