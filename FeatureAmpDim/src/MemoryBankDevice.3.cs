using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using CommLayer;

///	<summary>
///	This is the feature to set Amplitude dimming parameters.
///	</summary>
internal class MemoryBankDevice : FeatureBase
{
    internal MemoryBankDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table has one bool column, which AddEnabledRow relies on when it adds a row from a
        // single value.
        DataTable enabledTable = new DataTable(FeatureSet.AmpDim.Enabled);
        enabledTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));

        FeatureData.Add(FeatureSet.AmpDim.Enabled, enabledTable);
    }/* Constructor */

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryOffsets.mr(15) };
    }

    /// <summary>
    /// Clear the stored values and queue reading them from the node.
    /// </summary>
    /// <param name="node">The module being loaded</param>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Clearing before queueing leaves the table empty until the queued read parses a reply, so
        // readers see no value rather than a stale one.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => ReadValue(node), FeatureSet.AmpDim.Values, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clear the stored enablement and queue reading it from the node.
    /// </summary>
    /// <param name="node">The module being loaded</param>
    internal void RefreshEnabled(NetworkNode node)
    {
        // Clearing first means each completed read leaves exactly one row, because ParseEnabled
        // adds a single row.
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadEnabled(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Read, node);
    }/* RefreshEnabled */

    /// <summary>
    /// Validate the values and queue writing them into the node.
    /// </summary>
    internal override void ApplyVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // The checks run before the table is cleared, so a rejected argument throws with the
        // stored values and the action queue left untouched.
        if ((startVoltage < MemoryOffsets.mr(16)) || (startVoltage > MemoryOffsets.mr(17)))
        {
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Amplitude Start Voltage", 4));
        }
        if ((stopVoltage < MemoryOffsets.mr(18)) || (stopVoltage > MemoryOffsets.mr(11)))
        {
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Amplitude Stop Voltage", 30));
        }

        // Start and stop levels share the same bounds, and the upper bound is also the scaling
        // factor used when the levels are encoded.
        if ((startlevel > MemoryOffsets.mr(6)) || (startlevel < MemoryOffsets.mr(1)))
        {
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Amplitude StartLevel", "<1-31>"));
        }
        if ((stopLevel > MemoryOffsets.mr(6)) || (stopLevel < MemoryOffsets.mr(1)))
        {
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Amplitude StopLevel", "<1-31>"));
        }

        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => BuildVoltageCommand(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.Write, node);
    }/* ApplyVoltageRange */

    /// <summary>
    /// Clear the stored enablement and queue writing the new one into the node.
    /// </summary>
    internal void ApplyEnabled(bool enabled, NetworkNode node)
    {
        // Stored enablement is cleared first so it is not shown until it has been read back.
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Write, node);
    }/* ApplyEnabled */

    /// <summary>
    /// Start loading process by sending memory bank read command
    /// </summary>
    /// <param name="node">The module being loaded</param>
    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryOffsets.mr(15), (byte)MemoryOffsets.mr(2), (byte)MemoryOffsets.mr(14), ParseValues, node);
    }/* ReadValue */

    protected virtual void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryOffsets.mr(19), (byte)MemoryOffsets.mr(20), (byte)MemoryOffsets.mr(0), ParseEnabled, node);
    }/* ReadEnabled */

    /// <summary>
    /// Write the values into the node.
    /// </summary>
    /// <param name="startVoltage"></param>
    /// <param name="stopVoltage"></param>
    /// <param name="startlevel"></param>
    /// <param name="stopLevel"></param>
    protected override void BuildVoltageCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Start Voltage (MSB + LSB)
        // Stop Voltage (MSB + LSB)

        int localStartLevel = startlevel * MemoryOffsets.mr(6);
        // Levels are scaled by the same factor that bounds them above; ParseValues divides by it
        // again, so any remainder is lost by integer division on the way back.
        int localStopLevel = stopLevel * MemoryOffsets.mr(6);

        byte[] data = new byte[MemoryOffsets.mr(14)];

        // Each value is split into a high byte (shifted down, then masked) and a low byte (masked
        // only), and bits above those two bytes are dropped by the mask.
        data[MemoryOffsets.mr(1)] = (byte)((localStopLevel >> MemoryOffsets.mr(14)) & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(0)] = (byte)(localStopLevel & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(3)] = (byte)((localStartLevel >> MemoryOffsets.mr(14)) & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(4)] = (byte)(localStartLevel & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(2)] = (byte)((stopVoltage >> MemoryOffsets.mr(14)) & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(13)] = (byte)(stopVoltage & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(12)] = (byte)((startVoltage >> MemoryOffsets.mr(14)) & MemoryOffsets.mr(21));
        data[MemoryOffsets.mr(20)] = (byte)(startVoltage & MemoryOffsets.mr(21));

        WriteCommandEntry((ushort)MemoryOffsets.mr(22), (byte)MemoryOffsets.mr(23), data, node, true);
    }/* BuildVoltageCommand */

    /// <summary>
    /// Write the enablements to the node.
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[MemoryOffsets.mr(3)];
        data[MemoryOffsets.mr(0)] = (byte)MemoryOffsets.mr(20);
        data[MemoryOffsets.mr(1)] = (byte)(enabled == true ? MemoryOffsets.mr(0) : MemoryOffsets.mr(1));

        WriteCommandEntry((ushort)MemoryOffsets.mr(22), (byte)MemoryOffsets.mr(3), data, node, true);
    }/* WriteEnabledCommand */

    /// <summary>
    /// Update the internal value store with the new values.
    /// Only called after a successful Read Memory Bank.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
        // The single value fills the only column of the Enabled table.
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }/* AddEnabledRow */

    /// <summary>
    /// After the data has been read, process the data for display
    /// </summary>
    /// <param name="message"></param>
    protected virtual void ParseEnabled(CommLayerInterface.CommunicationMessage message)
    {
        bool enabled = (message.Data[MemoryOffsets.mr(1)] & MemoryOffsets.mr(24)) > MemoryOffsets.mr(1);
        AddEnabledRow(enabled);
    }/* ParseEnabled */

    private void ParseValues(CommLayerInterface.CommunicationMessage message)
    {
        int stopVoltage = 0, startLevel = 0, stopLevel = 0;
        // Each value is rebuilt as high byte shifted up plus low byte, and the bytes are promoted
        // to int before the shift, so the high byte is not truncated.
        int startVoltage = (message.Data[MemoryOffsets.mr(12)] << MemoryOffsets.mr(14)) + message.Data[MemoryOffsets.mr(20)];

        stopVoltage = (message.Data[MemoryOffsets.mr(2)] << MemoryOffsets.mr(14)) + message.Data[MemoryOffsets.mr(13)];
        // Dividing by the level factor undoes the scaling applied in BuildVoltageCommand.
        startLevel = ((message.Data[MemoryOffsets.mr(3)] << MemoryOffsets.mr(14)) + message.Data[MemoryOffsets.mr(4)]) / MemoryOffsets.mr(6);
        stopLevel = ((message.Data[MemoryOffsets.mr(1)] << MemoryOffsets.mr(14)) + message.Data[MemoryOffsets.mr(0)]) / MemoryOffsets.mr(6);

        __nd3bff2f46df9d97c71c9e1e2(startVoltage, stopVoltage, startLevel, stopLevel);
    }/* ParseValues */
}/* MemoryBankDevice */
