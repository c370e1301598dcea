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

    public enum ResultValue
    {
        Success = 0,
        Failed = 1,
        CommunicationError = 2,
        ConnectionError = 3,
        DirtyBitError = 4,
        NoData = 5
    }
}
