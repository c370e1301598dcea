/*
 * Bundles what a device-info read returns: the ZigbeeDeviceInfo, whether memory banks are
 * supported and a model identifier string, plus the Result. All four values can be set after
 * construction.
 */
using ZigbeeCommunicationModule;

internal class DeviceInfoEventArgs2 : DeviceEventArgs {

    internal DeviceInfoEventArgs2(ZigbeeDeviceInfo deviceInfoData, bool supportsMemoryBanks, string modelIdentifier, Result commResult) : base(commResult)
    {
        DeviceInfo = deviceInfoData;
        SupportsMemoryBanks = supportsMemoryBanks;
        ModelIdentifier = modelIdentifier;
    }

    // ========================================================================================

    internal ZigbeeDeviceInfo DeviceInfo {get; set;}

    internal bool SupportsMemoryBanks {get; set;}

    internal string ModelIdentifier {get; set;}
}
