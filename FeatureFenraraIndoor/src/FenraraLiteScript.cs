/*
 * Reads and writes the FENRARA Lite enabled flag as one byte at address 17 of memory bank 0xCF06
 * on a network node. Each read or write call first empties the shared enabled table, then queues a
 * deferred action for that node. A read passes the reply to HandleEnabledMessage, which appends
 * one bool row. A write unlocks the bank, writes 0x01 or 0x00, then locks it again.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal class FenraraLiteScript : FenraraLiteScriptBase
{
    private const ushort FEATURE_MB = 0xCF06;
    private const byte ENABLED_ADDR = 17;

    internal FenraraLiteScript(ICommunicationManager commManager)
        : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        // Reports just the one bank that this script touches.
        return new List<ushort>() { FEATURE_MB };
    }

    internal override void ReadEnabledFromDevice(NetworkNode node)
    {
        // Clear feature data table
        this.FeatureData[FeatureSet.FenraraLite.Enabled].Clear();

        // Define action
        Action action = delegate { ReadNodeActionDelegate(node); };
        // Because the table was emptied before queuing, it holds only the row from this read's
        // reply.
        QueueAction(action, FeatureSet.FenraraLite.Enabled, ReadWriteStatus.Reading, node);
    }

    internal override void WriteEnabledToDevice(bool enabled, NetworkNode node)
    {
        // Clear feature data table
        this.FeatureData[FeatureSet.FenraraLite.Enabled].Rows.Clear();

        // Define action
        Action action = delegate { WriteNodeActionDelegate(enabled, node); };
        QueueAction(action, FeatureSet.FenraraLite.Enabled, ReadWriteStatus.Writing, node);
    }

    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        // Only a first byte of exactly 0x01 counts as enabled; 0x00, 0x02 or any other value gives
        // false.
        bool enabled = message.Data[0] == 0x01;
        AddEnabledRow(enabled);
    }

    protected void AddEnabledRow(bool enabled)
    {
        // Feature: FENRARA Lite
        this.FeatureData[FeatureSet.FenraraLite.Enabled].Rows.Add(enabled);
    }

    private void ReadNodeActionDelegate(NetworkNode node)
    {
        // Data
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 1, HandleEnabledMessage, node);
    }

    private void WriteNodeActionDelegate(bool enabled, NetworkNode node)
    {
        // Data
        byte[] enabledData = new byte[] { (byte)(enabled ? 0x01 : 0x00) };

        // Unlock
        UnlockMemoryBank(FEATURE_MB, node);

        // Write enabled
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, enabledData, node);

        // Lock
        LockMemoryBank(FEATURE_MB, node);
    }
}
