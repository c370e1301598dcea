/// <summary>
/// Reads a discovered device's name, version and type from its identification memory bank.
/// </summary>
internal interface IDeviceDetailsPopulator
{
    void PopulateDevice(NetworkLayout.DeviceNode device);
}
