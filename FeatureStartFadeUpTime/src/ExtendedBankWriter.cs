using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using Utility;

internal class ExtendedBankWriter : ExtendedBankHandler
{
    internal ExtendedBankWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteNodeValue(Int32 value, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)ValueTable.kz(9), node);

        WriteMemoryBank(
            (UInt16)ValueTable.kz(9),
            (Byte)ValueTable.kz(6),
            Conversion.ToBigEndianByteArray((UInt16)value),
            node);

        LockMemoryBank((UInt16)ValueTable.kz(9), node);
    }
}
