using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;

internal class BigEndianBankWriter : CommandEntryWriter
{
    internal BigEndianBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }
    protected override void WriteCommandEntry(int value, NetworkNode node)
    {
        byte[] data;
        data = Utility.Conversion.ToBigEndianByteArray((UInt16)value);
        base.UnlockMemoryBank((ushort)ProtocolConstants.kz(9), node);
        base.WriteMemoryBank((ushort)ProtocolConstants.kz(9), (byte)ProtocolConstants.kz(6), data, node);
        base.LockMemoryBank((ushort)ProtocolConstants.kz(9), node);
    }
}
