using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class LockedBankHandler : CommandEntryBankHandler
{
    internal LockedBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    override protected void ProcessWrite(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort) DeviceConstants.MemoryBanks.APPLICATION_USER, node);
        WriteMemoryBank((ushort) DeviceConstants.MemoryBanks.APPLICATION_USER,
            (byte)(DeviceConstants.MemoryBanks_Application_Addresses.START_FADEUP_TIME),
            Conversion.ToBigEndianByteArray((ushort) value), node);
        LockMemoryBank((ushort) DeviceConstants.MemoryBanks.APPLICATION_USER, node);
    }
}
