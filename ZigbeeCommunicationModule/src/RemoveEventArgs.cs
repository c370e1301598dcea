/*
 * Carries a byte array from a remove operation alongside its Result.
 */
using ZigbeeCommunicationModule;

internal class RemoveEventArgs : DeviceEventArgs {
    internal RemoveEventArgs(Result result, byte[] data) : base(result) => this.Data = data;

    internal byte[] Data {get; set;}
}
