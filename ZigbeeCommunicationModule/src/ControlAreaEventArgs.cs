/*
 * Pairs a 16-bit group id with the Result of the operation that produced it.
 */
using ZigbeeCommunicationModule;

internal class ControlAreaEventArgs : DeviceEventArgs {
    internal ControlAreaEventArgs(ushort groupId, Result commResult) : base(commResult) => this.GroupId = groupId;

    internal ushort GroupId {get; set;}
}
