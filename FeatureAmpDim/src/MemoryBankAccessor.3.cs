/*
 * Validates, packs and queues writes of four integer settings (start and stop voltage, start and
 * stop level) plus an on/off flag for a network node, and reads them back. Each entry method
 * clears the matching FeatureData table, then queues a lambda tagged with that table key, a read
 * or write status and the node. When the queued lambda runs, it either calls ReadMemoryBank with a
 * callback or sends a byte buffer through WriteCommandEntry. The read callbacks decode the
 * returned bytes using the same offsets the writers use. The flag becomes a row in the Enabled
 * table, and the four values go to an inherited handler.
 */
using CommLayerInterface;
using FeatureGenerics;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class MemoryBankAccessor : j
{
    /// <summary>
    /// Registers a one-column boolean table under the Enabled key, which SetEnableStatus later adds
    /// rows to.
    /// </summary>
    internal MemoryBankAccessor(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.AmpDim.Enabled);
        table.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
        base.FeatureData.Add(FeatureSet.AmpDim.Enabled, table);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // This is the same bank address that the values read in __nbd7333b06d436e7cae2560e0
        // targets.
        return new List<ushort> { (ushort)MemoryAddressMap.mr(15) };
    }

    internal override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        // Clearing first means a caller never sees old values while the read is pending. New
        // values arrive later through OnValuesRead.
        base.FeatureData[FeatureSet.AmpDim.Values].Clear();
        base.QueueAction(() => this.__nbd7333b06d436e7cae2560e0(node), FeatureSet.AmpDim.Values, ReadWriteStatus.READING, node);
    }

    internal void dt(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        base.QueueAction(() => this.ReadEnableStatus(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.READING, node);
    }

    internal override void dt(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
    {
        // All four checks run before anything is cleared or queued, so a rejected argument leaves
        // the table and the queue untouched. The range text in each message is a fixed string,
        // separate from the bounds returned by mr.
        if (startVoltage < MemoryAddressMap.mr(16) || startVoltage > MemoryAddressMap.mr(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Start Voltage", "0-20000"));
        }
        if (stopVoltage < MemoryAddressMap.mr(18) || stopVoltage > MemoryAddressMap.mr(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Stop Voltage", "25000-60000"));
        }
        if (startlevel > MemoryAddressMap.mr(6) || startlevel < MemoryAddressMap.mr(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "start level", "0-100"));
        }
        if (stopLevel > MemoryAddressMap.mr(6) || stopLevel < MemoryAddressMap.mr(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Stop level", "0-100"));
        }
        base.FeatureData[FeatureSet.AmpDim.Values].Clear();
        base.QueueAction(() => this.__n42dc869db5c3559c5d8cc69d(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.WRITING, node);
    }

    internal void dt(bool enabled, NetworkLayout.NetworkNode node)
    {
        base.FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        base.QueueAction(() => this.WriteEnableStatus(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.WRITING, node);
    }

    protected override void __nbd7333b06d436e7cae2560e0(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)MemoryAddressMap.mr(15), (byte)MemoryAddressMap.mr(2), (byte)MemoryAddressMap.mr(14), new Action<CommunicationMessage>(this.OnValuesRead), node);
    }

    protected virtual void ReadEnableStatus(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)MemoryAddressMap.mr(19), (byte)MemoryAddressMap.mr(20), (byte)MemoryAddressMap.mr(0), new Action<CommunicationMessage>(this.OnEnableStatusRead), node);
    }

    protected override void __n42dc869db5c3559c5d8cc69d(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
    {
        // Levels are scaled by the same factor that caps them in the range check. OnValuesRead
        // divides by that factor, so a stored level reads back as the level that was written.
        int startLevelValue = startlevel * MemoryAddressMap.mr(6);
        int stopLevelValue = stopLevel * MemoryAddressMap.mr(6);
        byte[] buffer = new byte[MemoryAddressMap.mr(14)];
        // Each value is split into a high byte and a low byte by shift and mask. The index pairs
        // must match OnValuesRead: stop level at mr(1)/mr(0), start level at mr(3)/mr(4), stop
        // voltage at mr(2)/mr(13) and start voltage at mr(12)/mr(20). Change both sides together.
        buffer[MemoryAddressMap.mr(1)] = (byte) ((stopLevelValue >> MemoryAddressMap.mr(14)) & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(0)] = (byte) (stopLevelValue & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(3)] = (byte) ((startLevelValue >> MemoryAddressMap.mr(14)) & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(4)] = (byte) (startLevelValue & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(2)] = (byte) ((stopVoltage >> MemoryAddressMap.mr(14)) & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(13)] = (byte) (stopVoltage & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(12)] = (byte) ((startVoltage >> MemoryAddressMap.mr(14)) & MemoryAddressMap.mr(21));
        buffer[MemoryAddressMap.mr(20)] = (byte) (startVoltage & MemoryAddressMap.mr(21));
        base.WriteCommandEntry((ushort)MemoryAddressMap.mr(22), (byte)MemoryAddressMap.mr(23), buffer, node, MemoryAddressMap.mr(0) != 0);
    }

    protected virtual void WriteEnableStatus(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] buffer = new byte[MemoryAddressMap.mr(3)];
        // The first byte is a fixed selector, and the second carries the flag as one of two
        // constants.
        buffer[MemoryAddressMap.mr(0)] = (byte) MemoryAddressMap.mr(20);
        buffer[MemoryAddressMap.mr(1)] = (byte) (enabled ? MemoryAddressMap.mr(0) : MemoryAddressMap.mr(1));
        base.WriteCommandEntry((ushort)MemoryAddressMap.mr(22), (byte)MemoryAddressMap.mr(3), buffer, node, MemoryAddressMap.mr(0) != 0);
    }

    protected void SetEnableStatus(bool enabled)
    {
        DataRowCollection rows = base.FeatureData[FeatureSet.AmpDim.Enabled].Rows;
        object[] values = new object[MemoryAddressMap.mr(0)];
        values[MemoryAddressMap.mr(1)] = enabled;
        rows.Add(values);
    }

    protected virtual void OnEnableStatusRead(CommunicationMessage message)
    {
        // Tests the flag by masking one byte, so other bits in that byte do not affect the result.
        bool enabled = (message.Data[MemoryAddressMap.mr(1)] & MemoryAddressMap.mr(24)) > MemoryAddressMap.mr(1);
        SetEnableStatus(enabled);
    }

    private void OnValuesRead(CommunicationMessage message)
    {
        // This reverses the packing in __n42dc869db5c3559c5d8cc69d. "high" comes from the
        // stop-voltage bytes and "low" from the start-voltage bytes.
        int high = (message.Data[MemoryAddressMap.mr(2)] << MemoryAddressMap.mr(14)) + message.Data[MemoryAddressMap.mr(13)];
        int low = (message.Data[MemoryAddressMap.mr(12)] << MemoryAddressMap.mr(14)) + message.Data[MemoryAddressMap.mr(20)];
        int stopLevel = ((message.Data[MemoryAddressMap.mr(1)] << MemoryAddressMap.mr(14)) + message.Data[MemoryAddressMap.mr(0)]) / MemoryAddressMap.mr(6);
        int startLevel = ((message.Data[MemoryAddressMap.mr(3)] << MemoryAddressMap.mr(14)) + message.Data[MemoryAddressMap.mr(4)]) / MemoryAddressMap.mr(6);
        // Arguments are passed as stop voltage, start voltage, stop level, start level, which is
        // not the order the write method takes them in.
        this.__nd3bff2f46df9d97c71c9e1e2(high, low, stopLevel, startLevel);
    }
}
