/*
 * Event payload for an add-to-network outcome. The base DeviceEventArgs keeps the communication
 * Result, and this class adds the PAN id and the room profile, both settable after construction.
 */
using ZigbeeCommunicationModule;

internal class AddToNetworkResult : DeviceEventArgs {

    // ========================================================================================

    internal AddToNetworkResult(ulong panId, ControlAreaProfile2 room, Result commResult) : base(commResult) {

        this.PanId = panId;
        this.Room = room;
    }

    // ========================================================================================

    internal ulong PanId {get; set;}

    internal ControlAreaProfile2 Room {get; set;}
}
