/*
 * Carries a 64-bit PAN id with the Result; unlike PanIdEventArgs it includes a Result, and its
 * PanId can be set after construction.
 */
using ZigbeeCommunicationModule;

internal class DeviceEventArgs2 : DeviceEventArgs
{       
    // ========================================================================================

    internal DeviceEventArgs2(ulong panId, Result commResult) : base(commResult) {

        this.PanId = panId;
    }

    // ========================================================================================

    internal ulong PanId {get; set;}
}
