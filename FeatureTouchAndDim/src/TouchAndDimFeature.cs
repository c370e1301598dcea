/*
 * Reads and writes two settings in memory bank 0 of a network node: a touch-enabled flag and a
 * power-on color temperature. Each Refresh or Apply call empties that setting's DataTable in
 * FeatureData and queues a read or write through QueueAction. A read finishes in a callback that
 * decodes the reply bytes and adds one row to the table. A write unlocks the bank, writes, and
 * locks it again, and adds no row.
 */
using CommLayerInterface;
using FeatureGenerics;
using FeatureTouchAndDim;
using NetworkLayout;
using System;
using System.Data;
using Utility;

internal class TouchAndDimFeature : TouchAndDimSetting
{
    private const byte POWER_ON_CC_SETTING = 0x07;
    private const byte TW_ENABLED_ADDR = 0x09;

    public TouchAndDimFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Each setting gets its own one-column table, stored in FeatureData under the same name
        // that the Refresh and Apply methods use to find it.
        var touchEnabledTable = new DataTable(FeatureSet.TouchAndDim.TWEnabled);
        touchEnabledTable.Columns.Add(FeatureSet.TouchAndDim.TWEnabled, typeof(bool));
        var powerOnCctTable = new DataTable(FeatureSet.TouchAndDim.PowerOnCCT);
        powerOnCctTable.Columns.Add(FeatureSet.TouchAndDim.PowerOnCCT, typeof(int));
        FeatureData.Add(FeatureSet.TouchAndDim.TWEnabled, touchEnabledTable);
        FeatureData.Add(FeatureSet.TouchAndDim.PowerOnCCT, powerOnCctTable);
    }

    internal void RefreshTouchEnabled(NetworkNode node)
    {
        // Clearing first means the table holds a row only after the queued read's callback has
        // added one.
        FeatureData[FeatureSet.TouchAndDim.TWEnabled].Clear();
        QueueAction(() => ReadTouchEnabled(node), FeatureSet.TouchAndDim.TWEnabled, ReadWriteStatus.Read, node);
    }

    internal void ApplyTouchEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.TouchAndDim.TWEnabled].Clear();
        QueueAction(() => WriteTouchEnabled(enabled, node), FeatureSet.TouchAndDim.TWEnabled, ReadWriteStatus.Write, node);
    }

    internal void RefreshPowerOnCct(NetworkNode node)
    {
        FeatureData[FeatureSet.TouchAndDim.PowerOnCCT].Clear();
        QueueAction(() => ReadPowerOnCct(node), FeatureSet.TouchAndDim.PowerOnCCT, ReadWriteStatus.Read, node);
    }

    internal void ApplyPowerOnCct(int value, NetworkNode node)
    {
        FeatureData[FeatureSet.TouchAndDim.PowerOnCCT].Clear();
        QueueAction(() => WritePowerOnCct((ushort)value, node), FeatureSet.TouchAndDim.PowerOnCCT, ReadWriteStatus.Write, node);
    }

    protected void ReadTouchEnabled(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank.BANK_0,
                       TW_ENABLED_ADDR,
                       1,
                       (message) => OnTouchEnabledRead(message),
                       node);
    }

    protected void WriteTouchEnabled(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank.BANK_0, node);
        // Convert.ToByte writes true as 1 and false as 0.
        WriteMemoryBank(MemoryBank.BANK_0, TW_ENABLED_ADDR, new byte[] { Convert.ToByte(enabled) }, node);
        LockMemoryBank(MemoryBank.BANK_0, node);
    }

    protected void OnTouchEnabledRead(CommunicationMessage message)
    {
        // Any non-zero first byte reads as true.
        AddTouchEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void AddTouchEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.TouchAndDim.TWEnabled].Rows.Add(enabled);
    }

    protected void ReadPowerOnCct(NetworkNode node)
    {
        // Reads two bytes, the width of the ushort that WritePowerOnCct stores.
        ReadMemoryBank(MemoryBank.BANK_0,
                       POWER_ON_CC_SETTING,
                       sizeof(ushort),
                       (message) => OnPowerOnCctRead(message),
                       node);
    }

    protected void WritePowerOnCct(ushort value, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank.BANK_0, node);
        WriteMemoryBank(MemoryBank.BANK_0, POWER_ON_CC_SETTING, Conversion.ToBigEndianByteArray(value), node);
        LockMemoryBank(MemoryBank.BANK_0, node);
    }

    protected void OnPowerOnCctRead(CommunicationMessage message)
    {
        // The bytes are combined big-endian to match the write: 0x0F and 0xA0 give 0x0FA0, which
        // is 4000.
        AddPowerOnCctRow(Convert.ToUInt16(message.Data[0] << 8 | message.Data[1]));
    }

    protected void AddPowerOnCctRow(ushort data)
    {
        // A stored IgnoreMinCCT is reported as MinCCT, and any other value passes through
        // unchanged.
        FeatureData[FeatureSet.TouchAndDim.PowerOnCCT].Rows.Add(data == TouchAndDimViewModel.ColorTemp.IgnoreMinCCT ? TouchAndDimViewModel.ColorTemp.MinCCT : data);
    }
}
