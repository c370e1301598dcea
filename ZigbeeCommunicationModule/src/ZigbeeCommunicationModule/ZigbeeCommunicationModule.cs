using System.Timers;
using CommLayerInterface;

namespace ZigbeeCommunicationModule
{
    /// <summary>
    /// EN: Zigbee group kind/type.
    /// DE: Zigbee Gruppen Typ.
    /// </summary>
    public enum GroupKind
    {
        MultiwayControlZone,
        OccupancyControlZone
    };

    /// <summary>
    /// EN: Result of an asynchronous comunnication operation initiated with the Zigbee communication module.
    /// DE: Ergebnis einer asynchronen Kommunikation, welche mit dem Zigbee Kommunikations Modul gestartet wurde.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// None is the default value of the enum, so an uninitialised Result reads as None and not
        /// as OK or Failed.
        /// </summary>
        None,
        OK,
        Failed
    }

    /// <summary>
    /// EN: Public enum of Zigbee communication results.
    /// DE: Oeffentlicher Aufzählungstyp "Zigbee-Kommunikations-Ergebnisse".
    /// </summary>
    public enum CommunicationResult
    {
        /// <summary>
        /// Success is the default value, so an unset CommunicationResult reads as Success; callers
        /// should not treat the default as a real reply.
        /// </summary>
        Success,
        Fail,
        TimeOut,
        Busy
    }

    /// <summary>
    /// EN: Kind of Zigbee device.
    /// DE: Zigbeegerät.
    /// </summary>
    internal enum ZigbeeDeviceInfo
    {
        Actuator,
        ActiLume,
        CombiSensor,
        OccupancySensor,
        Remote,
        Dongle,
        /// <summary>
        /// Unknown is listed last, so adding a kind above it shifts its numeric value.
        /// </summary>
        Unknown
    };
}
