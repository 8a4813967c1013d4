// Stand-in for the outside configuration data library: the device configuration with the
// sections that this program reads. The other sections are kept as the JSON they were read as.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Vector.Networkinterfaces.ConfigData.Device
{
    public class Config
    {
        /// <summary>
        /// How configurations are written and read: enums by name, null sections left out.
        /// </summary>
        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented
        };

        /// <summary>
        /// Carries the configuration's "Version".
        /// </summary>
        public JObject Header { get; set; }
        public JObject Ethernet { get; set; }
        public JObject Network { get; set; }
        public JObject Host { get; set; }
        public JObject Vlan { get; set; }
        public JObject Filter { get; set; }
        public JObject Monitor { get; set; }
        public Timesynchronisation.Config TimeSynchronisation { get; set; }
        public Ieee1588.PortConfig Ieee1588 { get; set; }

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        public Config Clone()
        {
            return JsonConvert.DeserializeObject<Config>(JsonConvert.SerializeObject(this, Json), Json);
        }
    }
}
