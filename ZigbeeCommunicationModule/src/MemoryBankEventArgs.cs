/*
 * Carries raw memory-bank bytes with the Result; the array is not copied.
 */
using ZigbeeCommunicationModule;

internal class MemoryBankEventArgs : DeviceEventArgs {
    internal MemoryBankEventArgs(Result result, byte[] data) : base(result) => this.Data = data;

    internal byte[] Data {get; set;}
}
