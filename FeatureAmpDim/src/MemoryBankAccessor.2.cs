/*
 * Reads and writes two settings of a network node, an on/off flag and a set of four range values,
 * and holds the results in the DataTables kept in FeatureData. The entry points clear the matching
 * table and then queue work through the base class. Queued reads fetch a memory bank and hand the
 * reply to a callback that decodes it, while queued writes pack values into a byte array and send
 * it as a command entry. The range values are checked before anything is cleared or queued, and
 * the byte layout used to write them is the same one used to decode them on read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class MemoryBankAccessor : FeatureBase {
    /// <summary>
    /// Registers a one-column bool table under the Enabled key, which AddEnabledRow fills when a
    /// reply arrives.
    /// </summary>
    internal MemoryBankAccessor(CommLayer.ICommunicationManager commManager) : base(commManager) {
        DataTable table = new DataTable(FeatureSet.AmpDim.Enabled);
        table.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.AmpDim.Enabled, table);
    }

    /// <summary>
    /// Lists only the bank that RequestValues reads.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ConstantTable.mr(15) };
    }

    /// <summary>
    /// Clearing before queueing leaves the table holding only what the coming reply produces, not
    /// stale rows.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node) {
        this.FeatureData[FeatureSet.AmpDim.Values].Clear();
        base.QueueAction(() => this.RequestValues(node),
                         FeatureSet.AmpDim.Values,
                         (ReadWriteStatus)ConstantTable.mr(3),
                         node);
    }

    internal void RefreshEnabled(NetworkNode node) {
        this.FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        // Refresh paths queue with one ReadWriteStatus value and the write paths
        // (ApplyVoltageRange, SetEnabled) with another.
        base.QueueAction(() => this.RequestEnabled(node),
                         FeatureSet.AmpDim.Enabled,
                         (ReadWriteStatus)ConstantTable.mr(3),
                         node);
    }

    internal override void ApplyVoltageRange(int startVoltage,
                                             int stopVoltage,
                                             int startlevel,
                                             int stopLevel,
                                             NetworkNode node) {
        // Each argument is checked against its own bounds from ConstantTable. A failing value
        // throws ArgumentException with a range message before the table is cleared or anything is
        // queued, so bad input leaves the current data untouched.
        if (startVoltage < ConstantTable.mr(16) || startVoltage > ConstantTable.mr(17)) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      ResourceStrings.mo(21886),
                                                      ResourceStrings.mo(21645)));
        }

        if (stopVoltage < ConstantTable.mr(18) || stopVoltage > ConstantTable.mr(11)) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      ResourceStrings.mo(21639),
                                                      ResourceStrings.mo(21659)));
        }

        // Both levels share the same bounds.
        if (startlevel < ConstantTable.mr(1) || startlevel > ConstantTable.mr(6)) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      ResourceStrings.mo(21650),
                                                      ResourceStrings.mo(21671)));
        }

        if (stopLevel < ConstantTable.mr(1) || stopLevel > ConstantTable.mr(6)) {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      ResourceStrings.mo(21695),
                                                      ResourceStrings.mo(21671)));
        }

        this.FeatureData[FeatureSet.AmpDim.Values].Clear();
        base.QueueAction(() => this.WriteVoltageRange(startVoltage, stopVoltage, startlevel, stopLevel, node),
                         FeatureSet.AmpDim.Values,
                         (ReadWriteStatus)ConstantTable.mr(2),
                         node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node) {
        this.FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        base.QueueAction(() => this.WriteEnabled(enabled, node),
                         FeatureSet.AmpDim.Enabled,
                         (ReadWriteStatus)ConstantTable.mr(2),
                         node);
    }

    protected override void RequestValues(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.mr(15),
                            (byte)ConstantTable.mr(2),
                            (byte)ConstantTable.mr(14),
                            this.OnValuesReceived,
                            node);
    }

    /// <summary>
    /// Reads a different bank from RequestValues, and its reply goes to OnEnabledReceived.
    /// </summary>
    protected virtual void RequestEnabled(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.mr(19),
                            (byte)ConstantTable.mr(20),
                            (byte)ConstantTable.mr(0),
                            this.OnEnabledReceived,
                            node);
    }

    protected override void WriteVoltageRange(int startVoltage,
                                              int stopVoltage,
                                              int startlevel,
                                              int stopLevel,
                                              NetworkNode node) {
        // Levels are scaled by the same constant that OnValuesReceived divides by, so a level
        // written here decodes back to the same level, as long as the product fits in its two byte
        // slots.
        int start = startlevel * ConstantTable.mr(6);
        int end = stopLevel * ConstantTable.mr(6);
        byte[] data = new byte[ConstantTable.mr(14)];
        // Each value is split into a high part (shifted right, then masked) and a low part
        // (masked) in two fixed slots. OnValuesReceived reassembles the stop level from these two
        // slots, the start level from the next pair, then the stop voltage and the start voltage.
        data[ConstantTable.mr(1)] = (byte)((end >> ConstantTable.mr(14)) & ConstantTable.mr(21));
        data[ConstantTable.mr(0)] = (byte)(end & ConstantTable.mr(21));
        data[ConstantTable.mr(3)] = (byte)((start >> ConstantTable.mr(14)) & ConstantTable.mr(21));
        data[ConstantTable.mr(4)] = (byte)(start & ConstantTable.mr(21));
        data[ConstantTable.mr(2)] = (byte)((stopVoltage >> ConstantTable.mr(14)) & ConstantTable.mr(21));
        data[ConstantTable.mr(13)] = (byte)(stopVoltage & ConstantTable.mr(21));
        data[ConstantTable.mr(12)] = (byte)((startVoltage >> ConstantTable.mr(14)) & ConstantTable.mr(21));
        data[ConstantTable.mr(20)] = (byte)(startVoltage & ConstantTable.mr(21));
        // Both writers use the same command entry, with a different second argument and payload.
        base.WriteCommandEntry((ushort)ConstantTable.mr(22),
                               (byte)ConstantTable.mr(23),
                               data,
                               node,
                               ConstantTable.mr(0) != 0);
    }

    protected virtual void WriteEnabled(bool enabled, NetworkNode node) {
        byte[] data = new byte[ConstantTable.mr(3)];
        // The first slot carries the same constant that RequestEnabled passes when reading the
        // flag.
        data[ConstantTable.mr(0)] = (byte)ConstantTable.mr(20);
        // The flag is sent as one of two constants chosen by enabled.
        data[ConstantTable.mr(1)] = (byte)(enabled ? ConstantTable.mr(0) : ConstantTable.mr(1));

        base.WriteCommandEntry((ushort)ConstantTable.mr(22),
                               (byte)ConstantTable.mr(3),
                               data,
                               node,
                               ConstantTable.mr(0) != 0);
    }

    protected void AddEnabledRow(bool enabled) {
        // The flag is placed at the column index inside a plain object array that Rows.Add turns
        // into a row.
        object[] row = new object[ConstantTable.mr(0)];
        row[ConstantTable.mr(1)] = enabled;
        this.FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(row);
    }

    protected virtual void OnEnabledReceived(CommunicationMessage message) {
        // Only one byte of the reply is used. It is masked with a constant bit mask and compared
        // against a threshold, so any other bits in that byte do not change the result.
        bool enabled = (message.Data[ConstantTable.mr(1)] & ConstantTable.mr(24)) > ConstantTable.mr(1);
        this.AddEnabledRow(enabled);
    }

    private void OnValuesReceived(CommunicationMessage message) {
        // Each value is rebuilt as high slot shifted left plus low slot, reading the same slots
        // WriteVoltageRange fills. The two level values are divided back by the scaling constant,
        // and the voltages are taken as they are.
        int first = ((message.Data[ConstantTable.mr(1)] << ConstantTable.mr(14)) + message.Data[ConstantTable.mr(0)]) / ConstantTable.mr(6);
        int second = ((message.Data[ConstantTable.mr(3)] << ConstantTable.mr(14)) + message.Data[ConstantTable.mr(4)]) / ConstantTable.mr(6);
        int third = (message.Data[ConstantTable.mr(2)] << ConstantTable.mr(14)) + message.Data[ConstantTable.mr(13)];
        int fourth = (message.Data[ConstantTable.mr(12)] << ConstantTable.mr(14)) + message.Data[ConstantTable.mr(20)];
        // The four decoded values are passed in the order stop level, start level, stop voltage,
        // start voltage.
        this.__nd3bff2f46df9d97c71c9e1e2(first, second, third, fourth);
    }
}
