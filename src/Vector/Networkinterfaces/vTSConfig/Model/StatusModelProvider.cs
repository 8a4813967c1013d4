/*
 * Tracks where the configuration was last loaded from and what has since happened to it, and
 * raises StatusChangedEvent whenever that state changes. The constructor picks the starting state
 * from the command-line options.
 */
namespace Vector.Networkinterfaces.vTSConfig.Model
{
    public class StatusModelProvider {

        public enum ConfigurationStatus {
            LOAD_FILE,
            LOAD_DEFAULT,
            LOAD_DEVICE,
            MODIFIED,
            SAVED,
            FACTORY_RESET,
            LOAD_FACTORY_SETTINGS
        }

        public delegate void StatusChanged(ConfigurationStatus newStatus);

        /// <summary>
        /// The constructor writes this field directly, so the initial state raises no
        /// StatusChangedEvent.
        /// </summary>
        private ConfigurationStatus _status;

        public ConfigurationStatus Status {
            get {
                return _status;
            }
            set {
                // Assigning the current value again does nothing and notifies no one.
                if (value != _status) {
                    _status = value;
                    if (StatusChangedEvent != null) StatusChangedEvent(value);
                }
            }
        }
        public bool Export { get; private set; }
        public DeviceConfiguration Model { get; private set; }

        public event StatusChanged StatusChangedEvent;

        public StatusModelProvider(DeviceConfiguration deviceConfig, CommandLineOptions clo) {
            Model = deviceConfig;
            Export = clo.Export;

            // Factory wins when both Factory and Import are set; reading from the device is used
            // when neither is set.
            if (clo.Factory) {
                _status = ConfigurationStatus.LOAD_DEFAULT; // load the default config
            }
            else if (clo.Import) {
                _status = ConfigurationStatus.LOAD_FILE; // load config from the file
            }
            else {
                _status = ConfigurationStatus.LOAD_DEVICE; // read from device
            }
        }
    }
}
