/*
 * Reads one byte at offset 3 of a node's EPC Access bank into the DtlLock Enabled table, and
 * writes a received byte back to the same place.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using CommLayer;

internal class DtlLockBankHandler : MemoryBankDriver
{
    internal DtlLockBankHandler(ICommunicationManager manager) : base(manager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)EPC.Access
        };
    }

    protected override void AfterReadMemoryBank(NetworkNode node)
    {
        // Reads a length of 1 at offset 3, and the reply goes to OnMemoryBankRead.
        base.ReadMemoryBank((UInt16)EPC.Access, 3, 1, new Action<CommunicationMessage>(OnMemoryBankRead), node);
    }

    protected override void OnBankDataReceived(byte value, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = value;
        // The write is wrapped in an unlock before and a lock after, in that order.
        base.UnlockMemoryBank((UInt16)EPC.Access, node);
        base.WriteMemoryBank((UInt16)EPC.Access, 3, data, node);
        base.LockMemoryBank((UInt16)EPC.Access, node);
    }

    private void OnMemoryBankRead(CommunicationMessage message)
    {
        // Only the first reply byte is kept, and each read adds a new row.
        this.FeatureData[FeatureSet.DtlLock.Enabled].Rows.Add(new object[] { message.Data[0] });
    }
}
