// Stand-in for the outside configuration data library: the time synchronisation section.
using System.Collections.Generic;

namespace Vector.Networkinterfaces.ConfigData.Timesynchronisation
{
    public enum TimestampCorrection { Driver, Fpga }
    public enum ProtocolModeHwSync { HwOff, HwMaster, HwSlave }
    public enum ProtocolModeSwSync { SwLegacy, SwOff, SwMaster, SwSlave }
    public enum ProtocolModeGnss { GnssOff, GnssSlave }
    public enum ProtocolModeW11p { W11POff, W11PMaster }

    public class Config
    {
        public List<ClockConfiguration> ClockConfiguration { get; set; } = new List<ClockConfiguration>();
    }

    public class ClockConfiguration
    {
        public TimestampCorrection TimestampDriftCorrection { get; set; }
        public uint JumpThreshFwd { get; set; }
        public uint JumpThreshBack { get; set; }
        public uint MaxPositiveDriftCorr { get; set; }
        public uint MaxNegativeDriftCorr { get; set; }
        public ulong Eui64Uuid { get; set; }
        public bool DisableSteadyStateDetection { get; set; }
        public HwSyncCfg HwSyncCfg { get; set; }
        public SwSyncCfg SwSyncCfg { get; set; }
        public Ieee1588.Config Ieee1588Cfg { get; set; }
        public Ieee1588.TriggerConfig Ieee1588TriggerCfg { get; set; }
        public GnssSyncCfg GnssSyncCfg { get; set; }
        public W11pSyncCfg W11PSyncCfg { get; set; }
    }

    public class HwSyncCfg
    {
        public ProtocolModeHwSync ProtMode { get; set; }
        public bool IsPulseGenerator { get; set; }
        public uint CycleTimeMs { get; set; }
        public uint SubClusterId { get; set; }
        public uint PropDelayCompensationNs { get; set; }
    }

    public class SwSyncCfg
    {
        public ProtocolModeSwSync ProtMode { get; set; }
        public uint CycleTimeMs { get; set; }
    }

    public class GnssSyncCfg
    {
        public ProtocolModeGnss ProtMode { get; set; }
    }

    public class W11pSyncCfg
    {
        public ProtocolModeW11p ProtMode { get; set; }
    }
}
