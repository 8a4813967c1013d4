/*
 * Presents one device Config to a property grid as flat properties. Each property reads and writes
 * either the first clock configuration (ClockConfiguration[0]) or the first IEEE1588 port
 * (Ieee1588Port[0]), and its attributes give the grid's category, label and help text. The static
 * Enums table supplies the display labels that EnumTypeConverter uses for enum values, keyed by
 * these property names. The protocol-mode setters keep the clock sources consistent: choosing a
 * slave role for one source turns off competing slave or master roles through small Check helpers.
 * Those helpers assign through the public setters and raise change notifications so the grid
 * refreshes. The device-type string "vxlapinic", compared after lower-casing, relaxes some of
 * these rules.
 */
using System;
using System.Collections.Generic;
using ActiproSoftware.Windows;
using System.ComponentModel;
using Vector.Networkinterfaces.ConfigData.Timesynchronisation;
using Vector.Networkinterfaces.ConfigData.Device;
using Vector.Networkinterfaces.ConfigData.Ieee1588;
using Config = Vector.Networkinterfaces.ConfigData.Device.Config;

namespace Vector.Networkinterfaces.vTSConfig.ViewModel.PropertyGrid
{
    /// <summary>
    /// Only the protocol-mode setters and the Check helpers raise change notifications. The plain
    /// pass-through setters raise none, so the grid sees those values change only through its own
    /// edits.
    /// </summary>
    public class DataObject : ObservableObjectBase
    {
        /// <summary>
        /// Must be non-null and hold at least one clock configuration and one IEEE1588 port,
        /// because every accessor indexes element 0 with no check.
        /// </summary>
        private Config Model;

        /// <summary>
        /// Outer key is a property name of this class as reported by its PropertyDescriptor. Inner
        /// key is an enum member name as produced by ToString, and the inner value is the label
        /// shown in the grid.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> Enums { get; private set; }

        static DataObject()
        {
            // Outer keys must match the property names below exactly, or the converter falls back
            // to raw member names. Example: HwSyncCfg_ProtMode with value HwMaster displays
            // "Master", and Ieee1588_Port_PortProtMode with BestMaster displays "Auto". Labels are
            // unique within each inner table, which lets the reverse lookup stop at the first
            // match.
            Enums = new Dictionary<string, Dictionary<string, string>>()
            {
                ["HwSyncCfg_ProtMode"] = new Dictionary<string, string>()
                {
                    ["HwOff"] = "Off",
                    ["HwMaster"] = "Master",
                    ["HwSlave"] = "Slave"
                },
                ["SwSyncCfg_ProtMode"] = new Dictionary<string, string>()
                {
                    ["SwLegacy"] = "Legacy",
                    ["SwOff"] = "Off",
                    ["SwMaster"] = "Master",
                    ["SwSlave"] = "Slave"
                },
                ["Ieee1588_Port_PortProtocol"] = new Dictionary<string, string>()
                {
                    ["Ieee1588"] = "IEEE1588",
                    ["Ieee8021As"] = "IEEE802.1AS"
                },
                ["Ieee1588_Port_PortProtMode"] = new Dictionary<string, string>()
                {
                    ["Off"] = "Off",
                    ["MasterOnly"] = "Master",
                    ["SlaveOnly"] = "Slave",
                    ["BestMaster"] = "Auto"
                },
                ["GnssSyncCfg_ProtMode"] = new Dictionary<string, string>()
                {
                    ["GnssOff"] = "Off",
                    ["GnssSlave"] = "Slave"
                },
                ["W11pSyncCfg_ProtMode"] = new Dictionary<string, string>()
                {
                    ["W11POff"] = "Off",
                    ["W11PMaster"] = "Master"
                }
            };
        }

        /// <summary>
        /// dev is kept as DeviceType and is lower-cased in the hardware-sync and PTP mode setters.
        /// A null value would throw there as soon as one of those rules runs.
        /// </summary>
        public DataObject(Config model, string dev)
        {
            Model = model;
            DeviceType = dev;
        }

        /// <summary>
        /// The setter is private, so the descriptor reports this property as read-only and the grid
        /// can only display the device name.
        /// </summary>
        [Category("Device Type")]
        [DisplayName("Device")]
        public string DeviceType { get; private set; }

        [Category("Clock Configuration")]
        [Description("Set whether the timestamp is corrected by the driver or by the FPGA (via its increment register).")]
        public TimestampCorrection TimestampDriftCorrection
        {
            // Like the other plain properties, this passes straight through to the model with no
            // validation and no change notification.
            get { return Model.TimeSynchronisation.ClockConfiguration[0].TimestampDriftCorrection; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].TimestampDriftCorrection = value; }
        }

        [Category("Clock Configuration")]
        [Description("Set the threshold for the time difference to the master (in µs) before a forward clock jump occurs.")]
        public uint JumpThreshFwd
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].JumpThreshFwd; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].JumpThreshFwd = value; }
        }

        [Category("Clock Configuration")]
        [Description("Set the threshold for the time difference to the master (in µs) before a backwards clock jump occurs.")]
        public uint JumpThreshBack
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].JumpThreshBack; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].JumpThreshBack = value; }
        }

        [Category("Clock Configuration")]
        [Description("Set the maximum positive drift correction (in parts per million) with respect to the nominal clock tick rate.")]
        public uint MaxPositiveDriftCorr
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].MaxPositiveDriftCorr; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].MaxPositiveDriftCorr = value; }
        }

        [Category("Clock Configuration")]
        [Description("Set the maximum negative drift correction (in parts per million) with respect to the nominal clock tick rate.")]
        public uint MaxNegativeDriftCorr
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].MaxNegativeDriftCorr; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].MaxNegativeDriftCorr = value; }
        }

        [Category("Clock Configuration")]
        [Description("Set the eui64Uuid for the clock. This value is carried in the UUID field of the IEEE1588 protocol for clock masters and grand masters.")]
        public ulong Eui64Uuid
        {
            // Because the type is ulong and not uint, DataFactory gives this property the base
            // factory's default model instead of UInt32PropertyModel.
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Eui64Uuid; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Eui64Uuid = value; }
        }

        [Category("Clock Configuration")]
        [Description("Disables Steady-State Detection of the PTP and SW-Sync control loop.")]
        public bool DisableSteadyStateDetection
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].DisableSteadyStateDetection; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].DisableSteadyStateDetection = value; }
        }

        [Category("Protocol Mode")]
        [DisplayName("Hardware Synchronization")]
        [Description("Set the HW-sync protocol mode.")]
        public ProtocolModeHwSync HwSyncCfg_ProtMode
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.ProtMode; }
            // Stores the mode, then applies these rules. HwMaster makes the clock a pulse
            // generator. HwSlave turns off GNSS slave and PTP slave/auto, and also PTP master-only
            // except on vxlapinic. Any mode other than HwOff turns off SW slave/legacy.
            set
            {
                Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.ProtMode = value;
                // Sets the pulse-generator flag from the new mode: true only for HwMaster, false
                // for HwSlave and HwOff, unless the vxlapinic rule below overrides it.
                HwSyncCfg_IsPulseGenerator = value == ProtocolModeHwSync.HwMaster;
                if (value == ProtocolModeHwSync.HwSlave)
                {
                    CheckSlave_GnssSyncCfg_ProtMode();
                    CheckSlave_Ieee1588_Port_PortProtMode();
                    // On devices other than vxlapinic, a hardware slave may not coexist with a PTP
                    // master-only port. The PTP setter applies the mirror of this rule in its
                    // MasterOnly branch.
                    if (DeviceType.ToLower() != "vxlapinic")
                        CheckMasterOnly_Ieee1588_Port_PortProtMode();
                    // Example: DeviceType "VXLAPINIC" with HwSlave ends with IsPulseGenerator
                    // true, and any PTP MasterOnly setting is left in place.
                    if (DeviceType.ToLower() == "vxlapinic") HwSyncCfg_IsPulseGenerator = true;
                }
                // Raised on every set, because the flag may have changed even when no Check helper
                // fired.
                NotifyPropertyChanged("HwSyncCfg_IsPulseGenerator");
                // HwMaster and HwSlave both turn off a SW slave or legacy mode. HwOff leaves the
                // SW mode alone.
                if (value != ProtocolModeHwSync.HwOff)
                    CheckSlave_SwSyncCfg_ProtMode();
            }
        }

        [Category("Hardware Synchronization")]
        [DisplayName("Generate Syncronisation Pulse")]
        [Description("Set whether the clock generates HW-sync pulses or not.")]
        public bool HwSyncCfg_IsPulseGenerator
        {
            // Also written by the HwSyncCfg_ProtMode setter, so a manual edit here is overwritten
            // the next time that mode is set.
            get { return Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.IsPulseGenerator; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.IsPulseGenerator = value; }
        }

        [Category("Hardware Synchronization")]
        [Description("Set the period (in milliseconds) to generate or expect HW-sync events.")]
        public uint HwSyncCfg_CycleTimeMs
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.CycleTimeMs; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.CycleTimeMs = value; }
        }

        [Category("Hardware Synchronization")]
        [Description("Set HW-sync cluster membership for this clock. Clocks that belong to the same cluster use the time synchronization service to exchange HW-sync pulses.")]
        public uint HwSyncCfg_SubClusterId
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.SubClusterId; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.SubClusterId = value; }
        }

        [Category("Hardware Synchronization")]
        [DisplayName("Pulse Delay Compensation")]
        [Description("Set the propagation delay between receiving and sending a HW-sync pulse.")]
        public uint HwSyncCfg_PropDelayCompensationNs
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.PropDelayCompensationNs; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].HwSyncCfg.PropDelayCompensationNs = value; }
        }

        [Category("Protocol Mode")]
        [DisplayName("Software Synchronization")]
        [Description("Set the SW-sync protocol mode.")]
        public ProtocolModeSwSync SwSyncCfg_ProtMode
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].SwSyncCfg.ProtMode; }
            set
            {
                Model.TimeSynchronisation.ClockConfiguration[0].SwSyncCfg.ProtMode = value;
                // SwSlave and SwLegacy are treated alike. They turn off GNSS slave, PTP
                // slave/auto, PTP master-only, and hardware sync whether it is slave or master.
                // SwOff and SwMaster change nothing else.
                if (value == ProtocolModeSwSync.SwSlave || value == ProtocolModeSwSync.SwLegacy)
                {
                    CheckSlave_GnssSyncCfg_ProtMode();
                    CheckSlave_Ieee1588_Port_PortProtMode();
                    CheckSlave_HwSyncCfg_ProtMode();
                    CheckMaster_HwSyncCfg_ProtMode();
                    CheckMasterOnly_Ieee1588_Port_PortProtMode();
                }
            }
        }

        [Category("Host Synchronization")]
        [Description("Set the period (in milliseconds) to generate or expect SW-sync events.")]
        public uint SwSyncCfg_CycleTimeMs
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].SwSyncCfg.CycleTimeMs; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].SwSyncCfg.CycleTimeMs = value; }
        }

        [Category("Ieee1588Clock")]
        [Description("Set the clock domain field for PTP protocol. The default clock domain is 0; this field must be set to 0 when using 802.1AS.")]
        public uint Ieee1588_Clock_DomainNbr
        {
            // The Ieee1588_Clock_* properties write the Ieee1588Cfg of the same clock
            // configuration as above. The Ieee1588_Port_* properties write port 0 of the separate
            // Ieee1588 section.
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.DomainNbr; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.DomainNbr = value; }
        }

        [Category("Ieee1588Clock")]
        [Description("Clock priority 1 for best master clock algorithm (BMCA). Lower values have higher priority.")]
        public uint Ieee1588_Clock_ClkPriority1
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.ClkPriority1; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.ClkPriority1 = value; }
        }

        [Category("Ieee1588Clock")]
        [Description("Clock priority 2 for best master clock algorithm (BMCA). Used for clock selection after clkPriority1, clkClass, clkAccuracy and clkOfsScaledLogVar.")]
        public uint Ieee1588_Clock_ClkPriority2
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.ClkPriority2; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.ClkPriority2 = value; }
        }

        [Category("Ieee1588Clock")]
        [Description("Proportion component of PID controller.")]
        public uint Ieee1588_Clock_Kp
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.Kp; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.Kp = value; }
        }

        [Category("Ieee1588Clock")]
        [Description("Integral component of PID controller.")]
        public uint Ieee1588_Clock_Ki
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.Ki; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.Ki = value; }
        }

        [Category("Ieee1588Clock")]
        [Description("Derivative component of PID controller.")]
        public uint Ieee1588_Clock_Kd
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.Kd; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.Kd = value; }
        }

        [Category("PTP Synchronization")]
        [DisplayName("Port Protocol")]
        [Description("Set the port specific PTP protocol: IEEE1588 or IEEE802.1AS.")]
        public PortProtocol Ieee1588_Port_PortProtocol
        {
            // This setter checks no other mode, and the PTP role is set separately through
            // Ieee1588_Port_PortProtMode.
            get { return Model.Ieee1588.Ieee1588Port[0].PortProtocol; }
            set { Model.Ieee1588.Ieee1588Port[0].PortProtocol = value; }
        }

        [Category("Ieee1588Port")]
        [Description("PTP protocol version for this port.")]
        public uint Ieee1588_Port_PtpVersion
        {
            get { return Model.Ieee1588.Ieee1588Port[0].PtpVersion; }
            set { Model.Ieee1588.Ieee1588Port[0].PtpVersion = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Logarithm base 2 of the interval with which sync frames are sent.")]
        public uint Ieee1588_Port_LogSyncInterval
        {
            get { return Model.Ieee1588.Ieee1588Port[0].LogSyncInterval; }
            set { Model.Ieee1588.Ieee1588Port[0].LogSyncInterval = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Logarithm base 2 of the interval with which announce frames are sent.")]
        public uint Ieee1588_Port_LogAnnounceInterval
        {
            get { return Model.Ieee1588.Ieee1588Port[0].LogAnnounceInterval; }
            set { Model.Ieee1588.Ieee1588Port[0].LogAnnounceInterval = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Number of accouncement intervals that must pass before an announce timeout occurs.")]
        public uint Ieee1588_Port_AnnounceReceiptTimeout
        {
            get { return Model.Ieee1588.Ieee1588Port[0].AnnounceReceiptTimeout; }
            set { Model.Ieee1588.Ieee1588Port[0].AnnounceReceiptTimeout = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Determines whether the port uses E2E or P2P to determine Master/Slave delays.")]
        public uint Ieee1588_Port_DelayMechanism
        {
            get { return Model.Ieee1588.Ieee1588Port[0].DelayMechanism; }
            set { Model.Ieee1588.Ieee1588Port[0].DelayMechanism = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Logarithm base 2 of the interval with which PDelay_Req frames are sent.")]
        public uint Ieee1588_Port_LogMinPDelayReqInterval
        {
            get { return Model.Ieee1588.Ieee1588Port[0].LogMinPDelayReqInterval; }
            set { Model.Ieee1588.Ieee1588Port[0].LogMinPDelayReqInterval = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Set upper layer protocol to use: UDP/IPv4, UDP/IPv6, Raw Ethernet, etc.")]
        public uint Ieee1588_Port_TransportType
        {
            get { return Model.Ieee1588.Ieee1588Port[0].TransportType; }
            set { Model.Ieee1588.Ieee1588Port[0].TransportType = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Set UDP port for PTP event frames. The standard value is 319.")]
        public uint Ieee1588_Port_UdpEventPort
        {
            get { return Model.Ieee1588.Ieee1588Port[0].UdpEventPort; }
            set { Model.Ieee1588.Ieee1588Port[0].UdpEventPort = value; }
        }

        [Category("Ieee1588Port")]
        [Description("Set UDP port for general PTP frames. The standard value is 320.")]
        public uint Ieee1588_Port_UdpGeneralPort
        {
            get { return Model.Ieee1588.Ieee1588Port[0].UdpGeneralPort; }
            set { Model.Ieee1588.Ieee1588Port[0].UdpGeneralPort = value; }
        }

        [Category("PTP Synchronization")]
        [DisplayName("Physical Port")]
        [Description("The hardware connector on the physical device.")]
        public uint Ieee1588_Port_ConnectorId
        {
            // The stored PortID is zero-based and is shown one-based. Example: PortID 0 displays
            // as 1.
            get { return Model.Ieee1588.Ieee1588Port[0].PortID + 1; }
            // Maps back to zero-based, and 0 is clamped instead of wrapping below zero. Example:
            // entering 3 stores 2, and entering 0 or 1 stores 0.
            set { Model.Ieee1588.Ieee1588Port[0].PortID = value > 0 ? value - 1 : 0; }
        }

        [Category("Ieee1588 Configuration")]
        [DisplayName("Clock Reference")]
        [Description("Reference to a ClockConfiguration (Clock).")]
        public uint Ieee1588_Port_ClockId
        {
            // Stored as entered, with no offset, unlike ConnectorId.
            get { return Model.Ieee1588.Ieee1588Port[0].ClockId; }
            set { Model.Ieee1588.Ieee1588Port[0].ClockId = value; }
        }

        [Category("Protocol Mode")]
        [DisplayName("PTP")]
        [Description("Set the port specific PTP protocol mode.")]
        public ProtocolModeIeee1588Port Ieee1588_Port_PortProtMode
        {
            get { return Model.Ieee1588.Ieee1588Port[0].PortProtMode; }
            set
            {
                Model.Ieee1588.Ieee1588Port[0].PortProtMode = value;
                // Mirrors the port mode into the clock's IEEE1588 mode: Off maps to
                // ClockModeIeee1588.Off, and SlaveOnly, MasterOnly and BestMaster all map to
                // IEEE1588.
                Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588Cfg.ClockMode = value == ProtocolModeIeee1588Port.Off ? ClockModeIeee1588.Off : ClockModeIeee1588.IEEE1588;
                // BestMaster counts as a slave role here because the port may end up as a slave.
                // It turns off GNSS slave, SW slave/legacy and hardware slave.
                if (value == ProtocolModeIeee1588Port.SlaveOnly || value == ProtocolModeIeee1588Port.BestMaster)
                {
                    CheckSlave_GnssSyncCfg_ProtMode();
                    CheckSlave_SwSyncCfg_ProtMode();
                    CheckSlave_HwSyncCfg_ProtMode();
                }
                // A master-only port still cannot run alongside a SW slave/legacy mode.
                if (value == ProtocolModeIeee1588Port.MasterOnly)
                {
                    CheckSlave_SwSyncCfg_ProtMode();
                    // On vxlapinic, a hardware slave is allowed next to a PTP master-only port,
                    // matching the exception in the HwSyncCfg_ProtMode setter.
                    if(DeviceType.ToLower() != "vxlapinic")
                        CheckSlave_HwSyncCfg_ProtMode();
                }
            }
        }

        [Category("Synchronization")]
        [DisplayName("Ieee1588 Trigger")]
        [Description("Determines protocol mode.")]
        public ProtocolModeIeee1588Trigger Ieee1588_TriggerClock_ProtMode
        {
            // This property has no consistency rules. If its type is an enum, the grid shows raw
            // member names, because Enums has no entry under this property name.
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588TriggerCfg.ProtMode; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588TriggerCfg.ProtMode = value; }
        }

        [Category("Ieee1588TriggerClock")]
        [Description("Period in millisconds with which pulses are generated on the IEE1588 trigger port.")]
        public uint Ieee1588_TriggerClock_CycleTimeMs
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588TriggerCfg.CycleTimeMs; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].Ieee1588TriggerCfg.CycleTimeMs = value; }
        }

        [Category("Protocol Mode")]
        [DisplayName("GNSS Synchronization")]
        [Description("Enable or disable Global Navigation Satellite System (GNSS) synchronization.")]
        public ProtocolModeGnss GnssSyncCfg_ProtMode
        {
            get { return Model.TimeSynchronisation.ClockConfiguration[0].GnssSyncCfg.ProtMode; }
            set
            {
                Model.TimeSynchronisation.ClockConfiguration[0].GnssSyncCfg.ProtMode = value;
                // Only one slave source may be active. GNSS slave turns off PTP slave/auto, SW
                // slave/legacy and hardware slave, while master roles are left alone.
                if (value == ProtocolModeGnss.GnssSlave)
                {
                    CheckSlave_Ieee1588_Port_PortProtMode();
                    CheckSlave_SwSyncCfg_ProtMode();
                    CheckSlave_HwSyncCfg_ProtMode();
                }
            }
        }

        [Category("Protocol Mode")]
        [DisplayName("W11P")]
        [Description("Set W11P protocol mode.")]
        public ProtocolModeW11p W11pSyncCfg_ProtMode
        {
            // The W11p mode is never changed by the Check helpers, and setting it changes no other
            // mode.
            get { return Model.TimeSynchronisation.ClockConfiguration[0].W11PSyncCfg.ProtMode; }
            set { Model.TimeSynchronisation.ClockConfiguration[0].W11PSyncCfg.ProtMode = value; }
        }

        /// <summary>
        /// Each helper reads through the public getter and writes the Off value through the public
        /// setter, so that setter's side effects still run. For example, HwOff clears
        /// IsPulseGenerator. Every helper writes an Off value, and no setter calls a helper for an
        /// Off value, so a cascade stops after one level.
        /// </summary>
        private void CheckSlave_GnssSyncCfg_ProtMode()
        {
            if (GnssSyncCfg_ProtMode == ProtocolModeGnss.GnssSlave)
            {
                GnssSyncCfg_ProtMode = ProtocolModeGnss.GnssOff;
                NotifyPropertyChanged("GnssSyncCfg_ProtMode");
            }
        }
        /// <summary>
        /// Used when another source becomes slave: BestMaster and SlaveOnly are reset, while
        /// MasterOnly is kept. Going through the setter also sets the clock's IEEE1588 mode to Off.
        /// </summary>
        private void CheckSlave_Ieee1588_Port_PortProtMode()
        {
            if (Ieee1588_Port_PortProtMode == ProtocolModeIeee1588Port.BestMaster || Ieee1588_Port_PortProtMode == ProtocolModeIeee1588Port.SlaveOnly)
            {
                Ieee1588_Port_PortProtMode = ProtocolModeIeee1588Port.Off;
                NotifyPropertyChanged("Ieee1588_Port_PortProtMode");
            }
        }
        /// <summary>
        /// Legacy is reset together with slave, which matches the SW setter treating both as slave
        /// roles.
        /// </summary>
        private void CheckSlave_SwSyncCfg_ProtMode()
        {
            if (SwSyncCfg_ProtMode == ProtocolModeSwSync.SwSlave || SwSyncCfg_ProtMode == ProtocolModeSwSync.SwLegacy)
            {
                SwSyncCfg_ProtMode = ProtocolModeSwSync.SwOff;
                NotifyPropertyChanged("SwSyncCfg_ProtMode");
            }
        }
        /// <summary>
        /// Only HwSlave is reset, so a hardware master stays on when another source becomes slave.
        /// </summary>
        private void CheckSlave_HwSyncCfg_ProtMode()
        {
            if (HwSyncCfg_ProtMode == ProtocolModeHwSync.HwSlave)
            {
                HwSyncCfg_ProtMode = ProtocolModeHwSync.HwOff;
                NotifyPropertyChanged("HwSyncCfg_ProtMode");
            }
        }
        /// <summary>
        /// Called only from the SW slave/legacy path, where a hardware master is turned off as
        /// well.
        /// </summary>
        private void CheckMaster_HwSyncCfg_ProtMode()
        {
            if (HwSyncCfg_ProtMode == ProtocolModeHwSync.HwMaster)
            {
                HwSyncCfg_ProtMode = ProtocolModeHwSync.HwOff;
                NotifyPropertyChanged("HwSyncCfg_ProtMode");
            }
        }
        /// <summary>
        /// Called when a hardware slave is chosen on devices other than vxlapinic, and when SW
        /// slave/legacy is chosen.
        /// </summary>
        private void CheckMasterOnly_Ieee1588_Port_PortProtMode()
        {
            if (Ieee1588_Port_PortProtMode == ProtocolModeIeee1588Port.MasterOnly)
            {
                Ieee1588_Port_PortProtMode = ProtocolModeIeee1588Port.Off;
                NotifyPropertyChanged("Ieee1588_Port_PortProtMode");
            }
        }
    }
}
