/*
 * Reads and writes one device feature's settings through queued memory-bank operations, and keeps
 * the results in DataTables held in FeatureData under feature keys. Each entry method first clears
 * the matching table. It then hands QueueAction a deferred action and a read or write status, so
 * no device traffic happens during the call itself. Read actions name a response handler that
 * decodes the returned bytes: the enabled handler appends a row to the Enabled table, and the
 * amplitude handler passes four decoded values to another method. Write actions pack values into a
 * byte array and send it through WriteCommandEntry.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class AmpDimFeature : FeatureBase
{
    /// <summary>
    /// Only the Enabled table is created here, with a single Boolean column; the Values table that
    /// other methods clear must already be present in FeatureData when they run.
    /// </summary>
    internal AmpDimFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        this.FeatureData.Add(FeatureSet.AmpDim.Enabled, new DataTable(FeatureSet.AmpDim.Enabled));
        this.FeatureData[FeatureSet.AmpDim.Enabled].Columns.Add(FeatureSet.AmpDim.Enabled, typeof(System.Boolean));
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueTable.mr(15) };
    }

    internal override void GetSettings(NetworkNode node)
    {
        // Clearing before queueing keeps rows from an earlier read from mixing with the new
        // result.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        // The queued ReadEnabledBank uses the amplitude handler, so this read produces the level
        // and voltage values rather than the enabled flag.
        QueueAction(new System.Action(() => this.ReadEnabledBank(node)), FeatureSet.AmpDim.Values, (ReadWriteStatus)ValueTable.mr(3), node);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        // ReadVoltageBank's response goes to ParseEnabledResponse, so this read is what fills the
        // Enabled table.
        QueueAction(new System.Action(() => this.ReadVoltageBank(node)), FeatureSet.AmpDim.Enabled, (ReadWriteStatus)ValueTable.mr(3), node);
    }

    internal override void ApplyVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // All four checks run before anything is cleared or queued, so a rejected argument leaves
        // the table and queue untouched; the two voltages have separate bounds while both levels
        // share one pair.
        if (startVoltage < ValueTable.mr(16) || startVoltage > ValueTable.mr(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(21870), StringTable.mo(21857)));
        }
        if (stopVoltage < ValueTable.mr(18) || stopVoltage > ValueTable.mr(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(21879), StringTable.mo(21643)));
        }
        if (startlevel > ValueTable.mr(6) || startlevel < ValueTable.mr(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(21634), StringTable.mo(21655)));
        }
        if (stopLevel > ValueTable.mr(6) || stopLevel < ValueTable.mr(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(21679), StringTable.mo(21655)));
        }
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        // The lambda captures the validated arguments, and the byte array is only built when the
        // queue runs the action.
        QueueAction(new System.Action(() => this.BuildVoltageCommand(startVoltage, stopVoltage, startlevel, stopLevel, node)), FeatureSet.AmpDim.Values, (ReadWriteStatus)ValueTable.mr(2), node);
    }

    internal void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(new System.Action(() => this.BuildEnabledCommand(enabled, node)), FeatureSet.AmpDim.Enabled, (ReadWriteStatus)ValueTable.mr(2), node);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.mr(15), (byte)ValueTable.mr(2), (byte)ValueTable.mr(14), this.Handle_FeatureSetAmpDim_amplitudeAll, node);
    }

    protected virtual void ReadVoltageBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.mr(19), (byte)ValueTable.mr(20), (byte)ValueTable.mr(0), this.ParseEnabledResponse, node);
    }

    protected override void BuildVoltageCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Levels are scaled by ValueTable.mr(6) before packing, while voltages are written
        // unscaled.
        int startLevelValue = startlevel * ValueTable.mr(6);
        int stopLevelValue = stopLevel * ValueTable.mr(6);
        byte[] data = new byte[ValueTable.mr(14)];
        // Each value is split into two bytes, one shifted right by ValueTable.mr(14) and one not,
        // both masked by ValueTable.mr(21); Handle_FeatureSetAmpDim_amplitudeAll rebuilds them by
        // shifting the first back and adding the second.
        data[ValueTable.mr(1)] = (byte)((stopLevelValue >> ValueTable.mr(14)) & ValueTable.mr(21));
        data[ValueTable.mr(0)] = (byte)(stopLevelValue & ValueTable.mr(21));
        data[ValueTable.mr(3)] = (byte)((startLevelValue >> ValueTable.mr(14)) & ValueTable.mr(21));
        data[ValueTable.mr(4)] = (byte)(startLevelValue & ValueTable.mr(21));
        data[ValueTable.mr(2)] = (byte)((stopVoltage >> ValueTable.mr(14)) & ValueTable.mr(21));
        data[ValueTable.mr(13)] = (byte)(stopVoltage & ValueTable.mr(21));
        data[ValueTable.mr(12)] = (byte)((startVoltage >> ValueTable.mr(14)) & ValueTable.mr(21));
        data[ValueTable.mr(20)] = (byte)(startVoltage & ValueTable.mr(21));
        // Both writes go to the same target with the same final flag and differ in the length byte
        // and payload.
        base.WriteCommandEntry((ushort)ValueTable.mr(22), (byte)ValueTable.mr(23), data, node, ValueTable.mr(0) != 0);
    }

    protected virtual void BuildEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ValueTable.mr(3)];
        data[ValueTable.mr(0)] = (byte)ValueTable.mr(20);
        // The first slot is a fixed code, and the second slot holds one of two distinct codes
        // depending on the requested state.
        if (enabled == true)
        {
            data[ValueTable.mr(1)] = (byte)ValueTable.mr(0);
        }
        else
        {
            data[ValueTable.mr(1)] = (byte)ValueTable.mr(1);
        }
        base.WriteCommandEntry((ushort)ValueTable.mr(22), (byte)ValueTable.mr(3), data, node, ValueTable.mr(0) != 0);
    }

    /// <summary>
    /// Adds a row holding the enabled state to the feature data.
    /// </summary>
    /// <param name="enabled"> The enabled state read from the device </param>
    protected void AddEnabledRow(bool enabled)
    {
        object[] values = new object[ValueTable.mr(0)];
        values[ValueTable.mr(1)] = enabled;
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(values);
    }

    /// <summary>
    /// Extracts the amplitude values from the received message, converts them where required
    /// and passes them on.
    /// </summary>
    /// <param name="message"> this param is used to get communication message received from the device layer </param>
    private void Handle_FeatureSetAmpDim_amplitudeAll(CommunicationMessage message)
    {
        // Voltages are divided by ValueTable.mr(6) after the bytes are rebuilt, using integer
        // division that truncates; the level values are passed on without rescaling.
        int stopLevelValue = (message.Data[ValueTable.mr(1)] << ValueTable.mr(14)) + message.Data[ValueTable.mr(0)];
        int startLevelValue = (message.Data[ValueTable.mr(3)] << ValueTable.mr(14)) + message.Data[ValueTable.mr(4)];
        int stopVoltageValue = ((message.Data[ValueTable.mr(2)] << ValueTable.mr(14)) + message.Data[ValueTable.mr(13)]) / ValueTable.mr(6);
        int startVoltageValue = ((message.Data[ValueTable.mr(12)] << ValueTable.mr(14)) + message.Data[ValueTable.mr(20)]) / ValueTable.mr(6);
        __nd3bff2f46df9d97c71c9e1e2(stopLevelValue, startLevelValue, stopVoltageValue, startVoltageValue);
    }

    /// <summary>
    /// Extracts the enabled flag, converts it to a boolean value and adds it to the feature data.
    /// </summary>
    /// <param name="message"> this param is used to get communication message received from the device layer</param>
    protected virtual void ParseEnabledResponse(CommunicationMessage message)
    {
        // Only the bits selected by ValueTable.mr(24) count, and any masked result above
        // ValueTable.mr(1) is read as enabled.
        bool enabled = (message.Data[ValueTable.mr(1)] & ValueTable.mr(24)) > ValueTable.mr(1);
        this.AddEnabledRow(enabled);
    }
}
