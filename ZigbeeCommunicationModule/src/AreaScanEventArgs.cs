/*
 * Carries the devices found by an area scan together with the Result; the list is stored by
 * reference, not copied.
 */
using System.Collections.Generic;
using ZigbeeCommunicationModule;

internal class AreaScanEventArgs : DeviceEventArgs {
    internal AreaScanEventArgs(List<ZigbeeNode> devices, Result commResult) : base(commResult) {

        Devices = devices;
    }

    // ========================================================================================

    internal List<ZigbeeNode> Devices {get; set;}
}
