/*
 * Handles one network memory bank for the FccRed feature set. A read request goes out with cv as
 * its callback, and a write is wrapped between an unlock and a lock. Incoming message bytes are
 * copied into five feature tables, one row per table.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

class FeatureBankHandler : NetworkBankDevice
{
    public FeatureBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports one bank code, the same one the read and write paths below use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>{
                (ushort)BankCodes.md(13)
            };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Starts the bank read for this node and passes cv as the callback.
        ReadMemoryBank((ushort)BankCodes.md(13), (byte)BankCodes.md(5), (byte)BankCodes.md(6), new Action<CommunicationMessage>(cv), node);
    }

    protected override void ProcessBankWrite(byte[] values, NetworkNode node)
    {
        // The calls run unlock, then write, then lock, so the write falls between unlocking and
        // relocking the same bank.
        UnlockMemoryBank((ushort)BankCodes.md(13), node);
        WriteMemoryBank((ushort)BankCodes.md(13), (byte)BankCodes.md(5), values, node);
        LockMemoryBank((ushort)BankCodes.md(13), node);
    }

    protected override void StoreMessageFeatures(CommunicationMessage message)
    {
        // Each block adds a one-column row holding one element of message.Data. The indices used
        // are md(0), md(1), md(3), md(4) and md(5). md(2) is never read. A shorter Data array
        // throws before the later tables get a row.
        DataRowCollection executionStateRows = FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows;
        object[] executionStateRow = new object[BankCodes.md(1)];
        executionStateRow[BankCodes.md(0)] = (object)message.Data[BankCodes.md(0)];
        executionStateRows.Add(executionStateRow);

        DataRowCollection testIdRows = FeatureData[FeatureSet.FccRed.FRTTestId].Rows;
        object[] testIdRow = new object[BankCodes.md(1)];
        testIdRow[BankCodes.md(0)] = (object)message.Data[BankCodes.md(1)];
        testIdRows.Add(testIdRow);

        DataRowCollection wirelessInterfaceRows = FeatureData[FeatureSet.FccRed.WirelessInterface].Rows;
        object[] wirelessInterfaceRow = new object[BankCodes.md(1)];
        wirelessInterfaceRow[BankCodes.md(0)] = (object)message.Data[BankCodes.md(3)];
        wirelessInterfaceRows.Add(wirelessInterfaceRow);

        DataRowCollection channelRows = FeatureData[FeatureSet.FccRed.Channel].Rows;
        object[] channelRow = new object[BankCodes.md(1)];
        channelRow[BankCodes.md(0)] = (object)message.Data[BankCodes.md(4)];
        channelRows.Add(channelRow);

        DataRowCollection lightLevelRows = FeatureData[FeatureSet.FccRed.LightLevel].Rows;
        object[] lightLevelRow = new object[BankCodes.md(1)];
        lightLevelRow[BankCodes.md(0)] = (object)message.Data[BankCodes.md(5)];
        lightLevelRows.Add(lightLevelRow);
    }
}
