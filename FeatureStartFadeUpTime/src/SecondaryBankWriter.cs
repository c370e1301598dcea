using NetworkLayout;
using DeviceLayerInterface;
using Utility;

using CommLayer;
using CommLayerInterface;

internal class SecondaryBankWriter : SecondaryBankAccess
{
    internal SecondaryBankWriter(ICommunicationManager commManager)
        : base(commManager)
    { }

    protected override void WriteCommandValue(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)BankConstants.Get(9), node);
        WriteMemoryBank((ushort)BankConstants.Get(9), (byte)BankConstants.Get(6), 
            Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank((ushort)BankConstants.Get(9), node);
    }
}
