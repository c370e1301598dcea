using CommLayerInterface;

/// <summary>
/// State of the ZigBee adapter as the coordinator sets it: DisConnected, Connected while the port
/// is being opened and the dongle reset, Ready once it can take requests. The handler casts it to
/// InterfaceConnectionStatus, so each state carries the value of its connection status.
/// </summary>
internal enum AdapterInfo
{
    DisConnected = InterfaceConnectionStatus.Disconnected,
    Connected = InterfaceConnectionStatus.Connected,
    Ready = InterfaceConnectionStatus.Running
}
