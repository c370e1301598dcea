/// <summary>
/// Kind of a ZigBee node: its network role (Coordinator, Router, EndDevice, Sink), the dongle
/// itself, or the device kind the handler shows (Actuator, Remote, Driver).
/// </summary>
internal enum DeviceCategory
{
    Coordinator,
    Router,
    EndDevice,
    Sink,
    Dongle,
    Actuator,
    Remote,
    Driver
}
