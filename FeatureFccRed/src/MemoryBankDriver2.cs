/*
 * Works with one memory bank only: the bank that BankConstants.md(13) names. It starts reads of
 * that bank with cv as the callback, wraps each write in an unlock and a lock, and copies single
 * values from a received message into five FccRed feature tables.
 */
using System;
using System.Collections.Generic;

using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

class MemoryBankDriver2 : MemoryBankDriver
{
    public MemoryBankDriver2(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Holds just the one bank that every read and write in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)BankConstants.md(13) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Passes md(5) and md(6) along with the bank and node. The reply goes to cv, and this
        // method returns nothing.
        ReadMemoryBank((ushort)BankConstants.md(13), (byte)BankConstants.md(5), (byte)BankConstants.md(6), new Action<CommunicationMessage>(cv), node);
    }

    protected override void ReplaceBankContents(byte[] values, NetworkNode node)   
    {
        // The write runs between the unlock and the lock, so the bank is locked again once the
        // write returns.
        UnlockMemoryBank((ushort)BankConstants.md(13), node);
        // The write uses the same md(5) value as the read, so it covers the same position in the
        // bank.
        WriteMemoryBank((ushort)BankConstants.md(13), (byte)BankConstants.md(5), values, node);
        LockMemoryBank((ushort)BankConstants.md(13), node);
    }

    protected override void StoreFeatureRows(CommunicationMessage message)
    {
        // Each table gets a one-column row holding one element of message.Data, so Data must be
        // long enough to reach index md(5).
        object[] executionState = new object[BankConstants.md(1)];
        executionState[BankConstants.md(0)] = message.Data[BankConstants.md(0)];
        FeatureData[FccRed.FRTExecutionState].Rows.Add(executionState);

        object[] testId = new object[BankConstants.md(1)];
        testId[BankConstants.md(0)] = message.Data[BankConstants.md(1)];
        FeatureData[FccRed.FRTTestId].Rows.Add(testId);

        object[] wirelessInterface = new object[BankConstants.md(1)];
        wirelessInterface[BankConstants.md(0)] = message.Data[BankConstants.md(3)];
        FeatureData[FccRed.WirelessInterface].Rows.Add(wirelessInterface);

        object[] channel = new object[BankConstants.md(1)];
        channel[BankConstants.md(0)] = message.Data[BankConstants.md(4)];
        FeatureData[FccRed.Channel].Rows.Add(channel);

        object[] lightLevel = new object[BankConstants.md(1)];
        lightLevel[BankConstants.md(0)] = message.Data[BankConstants.md(5)];
        FeatureData[FccRed.LightLevel].Rows.Add(lightLevel);
    }
}
