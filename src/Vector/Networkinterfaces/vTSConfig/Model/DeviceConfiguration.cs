/*
 * Exposes a device's configuration with missing time-synchronisation and IEEE 1588 sections filled
 * in, and strips sections out before a partial save. Reading Configuration runs BuildModel, which
 * takes any absent section from a clone of the default configuration, or else creates a new empty
 * object. BuildModel writes straight into base.Configuration, so the getter and SavePartial both
 * change the same model that the base class holds.
 */
using Vector.Networkinterfaces.ConfigData;
using Vector.Networkinterfaces.vXXmodel;
using Device = Vector.Networkinterfaces.ConfigData.Device;

namespace Vector.Networkinterfaces.vTSConfig.Model
{
    public class DeviceConfiguration : ModelProvider
    {
        /// <summary>
        /// Instantiates a new instance.
        /// </summary>
        public DeviceConfiguration(IDevice dev, string DefaultFile = null) : base(dev, DefaultFile) { }


        /// <summary>
        /// Gets the configuration model.
        /// </summary>
        public new Device.Config Configuration
        {
            get
            {
                // Every read runs BuildModel again, so reading this property has side effects on
                // base.Configuration rather than returning a separate copy.
                return BuildModel();
            }
        }

        /// <summary>
        /// Hides the base method to save a partial config on the device.
        /// Removes parts from the model that should not be partially saved on the device.
        /// </summary>
        public new void SavePartial()
        {
            // These sections are set to null on the shared model and are not restored after the
            // save, and BuildModel never refills them, so later reads will not have them.
            base.Configuration.Header = null;
            base.Configuration.Ethernet = null;
            base.Configuration.Network = null;
            base.Configuration.Host = null;
            base.Configuration.Vlan = null;
            base.Configuration.Filter = null;
            base.Configuration.Monitor = null;
            base.SavePartial();
        }

        /// <summary>
        /// Builds the configuration model.
        /// </summary>
        /// <returns>
        /// Returns the configration model. Including default config.
        /// </returns>
        Device.Config BuildModel()
        {
            Device.Config defConfig = base.DefaultConfiguration.Clone();
            // Each missing piece comes from the default configuration when it has one; ?? falls
            // back to a new empty object when the default is null or lacks that piece too.
            if (base.Configuration.TimeSynchronisation == null)
            {
                base.Configuration.TimeSynchronisation = defConfig?.TimeSynchronisation ?? new ConfigData.Timesynchronisation.Config();
            }

            // This guarantees ClockConfiguration has at least one entry, because every step below
            // reads ClockConfiguration[0]; only the default's first clock is copied in.
            if (base.Configuration.TimeSynchronisation.ClockConfiguration.Count == 0)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration.Add(defConfig?.TimeSynchronisation?.ClockConfiguration[0] ?? new ConfigData.Timesynchronisation.ClockConfiguration());
            }
            if (base.Configuration.Ieee1588 == null)
            {
                base.Configuration.Ieee1588 = defConfig?.Ieee1588 ?? new ConfigData.Ieee1588.PortConfig();
            }
            // This gives Ieee1588Port at least one entry, in the same way as for the clocks.
            if (base.Configuration.Ieee1588.Ieee1588Port.Count == 0)
            {
                base.Configuration.Ieee1588.Ieee1588Port.Add(defConfig?.Ieee1588?.Ieee1588Port[0] ?? new ConfigData.Ieee1588.Port());
            }
            // Each sub-configuration of clock 0 is checked on its own, so the clock keeps whatever
            // it already has. For example, a clock with HwSyncCfg set and SwSyncCfg null receives
            // only SwSyncCfg from the defaults.
            if (base.Configuration.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg == null)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg = defConfig?.TimeSynchronisation?.ClockConfiguration[0]?.HwSyncCfg ?? new ConfigData.Timesynchronisation.HwSyncCfg();
            }
            if (base.Configuration.TimeSynchronisation.ClockConfiguration[0].SwSyncCfg == null)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration[0].SwSyncCfg = defConfig?.TimeSynchronisation?.ClockConfiguration[0]?.SwSyncCfg ?? new ConfigData.Timesynchronisation.SwSyncCfg();
            }
            if (base.Configuration.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg == null)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg = defConfig?.TimeSynchronisation?.ClockConfiguration[0]?.Ieee1588Cfg ?? new ConfigData.Ieee1588.Config();
            }
            if (base.Configuration.TimeSynchronisation.ClockConfiguration[0].Ieee1588TriggerCfg == null)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration[0].Ieee1588TriggerCfg = defConfig?.TimeSynchronisation?.ClockConfiguration[0]?.Ieee1588TriggerCfg ?? new ConfigData.Ieee1588.TriggerConfig();
            }
            if (base.Configuration.TimeSynchronisation.ClockConfiguration[0].GnssSyncCfg == null)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration[0].GnssSyncCfg = defConfig?.TimeSynchronisation?.ClockConfiguration[0]?.GnssSyncCfg ?? new ConfigData.Timesynchronisation.GnssSyncCfg();
            }
            if (base.Configuration.TimeSynchronisation.ClockConfiguration[0].W11PSyncCfg == null)
            {
                base.Configuration.TimeSynchronisation.ClockConfiguration[0].W11PSyncCfg = defConfig?.TimeSynchronisation?.ClockConfiguration[0]?.W11PSyncCfg ?? new ConfigData.Timesynchronisation.W11pSyncCfg();
            }

            // This is the same base.Configuration object, now filled in, and not a new model.
            return base.Configuration;
        }
    }
}
