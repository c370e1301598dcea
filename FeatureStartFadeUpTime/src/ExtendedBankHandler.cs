using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

internal class ExtendedBankHandler : SecondaryBankHandler
{
    internal ExtendedBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueTable.Get(9), node);
        WriteMemoryBank((ushort)ValueTable.Get(9), (byte)ValueTable.Get(6), Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank((ushort)ValueTable.Get(9), node);
    }
}
