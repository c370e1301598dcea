/*
 * Reports a ControlAreaProfile2 together with the Result; the profile is held by reference, so a
 * handler that changes it changes the same object the sender holds.
 */
using ZigbeeCommunicationModule;

internal class ControlAreaProfileEventArgs2 : DeviceEventArgs {

    // ========================================================================================

    internal ControlAreaProfileEventArgs2(ControlAreaProfile2 room, Result commResult) : base(commResult) {

        this.Room = room;
    }

    // ========================================================================================

    internal ControlAreaProfile2 Room {get; set;}
}
