using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

namespace NfcCommunication
{
    public interface INfcMemoryManager : IDisposable
    {
        event EventHandler<StatusEventArgs> ReadOwpCapabilitiesDone;

        void InitializeCommunication();

        void ReadOwpCapabilities(NetworkNode node, ReadWriteStatus status);

        int? ReadMemoryBankLayout();

        CommunicationResult ReadMemoryBank(NetworkNode node, ushort dc, byte addr, byte numberOfBytes);

        CommunicationResult WriteMemoryBank(NetworkNode node, ushort dc, byte addr, byte[] data);

        CommunicationResult WriteDirtyBits();

        CommunicationResult SetMultiOneDirtyBits(NetworkNode node, List<ushort> memorybankIds);

        CommunicationResult UnsetMultiOneDirtyBits(NetworkNode node);

        bool ValidateMultiOneDirtyBytes(NetworkNode node, out List<ushort> invalidMemorybankIds);

        void SaveWritableMemoryBanks(List<ushort> writableMemoryBanks);

        CommunicationResult GetMemoryBankVersions(NetworkNode node, ushort dc, out byte majorVersion, out byte minorVersion);
    }

    /// <summary>
    /// Outcome of a memory bank operation. The bank handlers, the memory manager and the discovery
    /// name some values otherwise: SUCCESS, Succeeded, success and SUCCESSFULLY_EXECUTED for
    /// Success, DeviceGeneralError (no tag layout read yet) and Unsupported (no such bank or
    /// address) for Failed, NotPossible (a bank without a dirty bit) for DirtyBitError.
    /// </summary>
    public enum ResultValue
    {
        Success = 0,
        Failed = 1,
        CommunicationError = 2,
        ConnectionError = 3,
        DirtyBitError = 4,
        NoData = 5,
        DeviceGeneralError = Failed,
        Unsupported = Failed,
        NotPossible = DirtyBitError,
        SUCCESS = Success,
        Succeeded = Success,
        success = Success,
        SUCCESSFULLY_EXECUTED = Success
    }
}
