// Stand-in for the outside configuration data library: the precision time protocol (IEEE1588)
// port section and the per-clock IEEE1588 settings.
using System.Collections.Generic;

namespace Vector.Networkinterfaces.ConfigData.Ieee1588
{
    public enum PortProtocol { Ieee1588, Ieee8021As }
    public enum ProtocolModeIeee1588Port { Off, MasterOnly, SlaveOnly, BestMaster }
    public enum ClockModeIeee1588 { Off, IEEE1588 }
    public enum ProtocolModeIeee1588Trigger { Off, Master }

    public class PortConfig
    {
        public List<Port> Ieee1588Port { get; set; } = new List<Port>();
    }

    public class Port
    {
        public PortProtocol PortProtocol { get; set; }
        public ProtocolModeIeee1588Port PortProtMode { get; set; }
        public uint PtpVersion { get; set; }
        public uint LogSyncInterval { get; set; }
        public uint LogAnnounceInterval { get; set; }
        public uint AnnounceReceiptTimeout { get; set; }
        public uint DelayMechanism { get; set; }
        public uint LogMinPDelayReqInterval { get; set; }
        public uint TransportType { get; set; }
        public uint UdpEventPort { get; set; }
        public uint UdpGeneralPort { get; set; }
        public uint PortID { get; set; }
        public uint ClockId { get; set; }
    }

    public class Config
    {
        public ClockModeIeee1588 ClockMode { get; set; }
        public uint DomainNbr { get; set; }
        public uint ClkPriority1 { get; set; }
        public uint ClkPriority2 { get; set; }
        public uint Kp { get; set; }
        public uint Ki { get; set; }
        public uint Kd { get; set; }
    }

    public class TriggerConfig
    {
        public ProtocolModeIeee1588Trigger ProtMode { get; set; }
        public uint CycleTimeMs { get; set; }
    }
}
