/*
 * Reads a value from one memory bank on a network node and appends the reply to the DtlLock
 * Enabled feature table, and writes a given byte back to that same bank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using Utility;
using FeatureGenerics;
using NetworkLayout;

internal class MemoryBankAccessor : MemoryBankBase
{
    internal MemoryBankAccessor(ICommunicationManager manager)
        : base(manager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        // The one bank listed here is the same bank that the read and write calls below use.
        return new List<UInt16>() { (UInt16)BankConstants.lj(4) };
    }

    protected override void IssueAsyncMemoryBankCommand(NetworkNode node)
    {
        base.ReadMemoryBank((UInt16)BankConstants.lj(4), (byte)BankConstants.lj(3), (byte)BankConstants.lj(1), new Action<CommunicationMessage>(MemReadReplyHandler), node);
    }

    protected override void HandleMemoryBankValue(byte value, NetworkNode node)
    {
        byte[] LockData = new byte[BankConstants.lj(1)];
        LockData[BankConstants.lj(0)] = value;
        // Unlocking comes before the write and locking after it, so the bank is left locked again
        // once the value is stored.
        base.UnlockMemoryBank((UInt16)BankConstants.lj(4), node);
        base.WriteMemoryBank((UInt16)BankConstants.lj(4), (byte)BankConstants.lj(3), LockData, node);
        base.LockMemoryBank((UInt16)BankConstants.lj(4), node);
    }

    /// <summary>
    /// Each reply appends a new row, so repeated reads add rows rather than replacing earlier
    /// values.
    /// </summary>
    private void MemReadReplyHandler(CommunicationMessage message)
    {
        DataRowCollection rows = base.FeatureData[Utility.FeatureSet.DtlLock.Enabled].Rows;
        object[] rowValues = new object[BankConstants.lj(1)];
        rowValues[BankConstants.lj(0)] = message.Data[BankConstants.lj(0)];
        rows.Add(rowValues);
    }
}
