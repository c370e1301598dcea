/*
 * Reads and writes an amplitude-dimming feature on a network node through device memory banks: an
 * enabled flag and a block of voltage and level values. Each request method clears the matching
 * FeatureData table and queues an action tagged with a read- or write-pending status. When that
 * queued action runs, it reads a memory bank or writes a command entry. Read replies go to
 * handlers that join byte pairs high byte first and store the results, the flag as a table row and
 * the values through StoreAmplitudeIndexValues. FeatureData[Values] is indexed directly, so that
 * entry must exist before any values call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;


internal class MemoryBankDeviceBase : CommandFeatureBase
{
    #region Class Lifetime Methods

    /// <summary>
    /// Builds a one-column bool table under the Enabled key so each enabled reply can be appended
    /// as a single row.
    /// </summary>
    internal MemoryBankDeviceBase(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new DataTable(FeatureSet.AmpDim.Enabled);
        enabledTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.AmpDim.Enabled, enabledTable);
    }

    #endregion Class Lifetime Methods


    #region Abstract Class Implementations

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {(ushort) ProtocolConstants.mr(15)};
    }

    internal override void ReadValues(NetworkNode node)
    {
        // The table is emptied before queuing, so readers see no stale values until
        // HandleValuesMessage stores the new reply.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => ReadValuesBank(node), FeatureSet.AmpDim.Values, ReadWriteStatus.ReadPending, node);
    }

    internal void RequestEnabledState(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.ReadPending, node);
    }

    /// <summary>
    /// All four arguments are checked before anything is cleared, so a rejected call throws
    /// ArgumentException and leaves the existing values in place.
    /// </summary>
    internal override void SetVoltageAndLevelRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        if (startVoltage < ProtocolConstants.mr(16) || startVoltage > ProtocolConstants.mr(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(startVoltage), "0-4095"));
        }

        if (stopVoltage < ProtocolConstants.mr(18) || stopVoltage > ProtocolConstants.mr(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(stopVoltage), "0-4095"));
        }

        // Both levels share the upper bound mr(6) and the lower bound zero.
        if (startlevel > ProtocolConstants.mr(6) || startlevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(startlevel), "0-255"));
        }

        if (stopLevel > ProtocolConstants.mr(6) || stopLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(stopLevel), "0-255"));
        }

        FeatureData[FeatureSet.AmpDim.Values].Clear();

        QueueAction(() => WriteVoltageCommand(startVoltage, stopVoltage, startlevel, stopLevel, node),
            FeatureSet.AmpDim.Values, ReadWriteStatus.WritePending, node);
    }

    internal void SetEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.WritePending, node);
    }

    protected override void ReadValuesBank(NetworkNode node)
    {
        // Reads 8 bytes, the same length and byte positions that WriteVoltageCommand fills and
        // HandleValuesMessage parses.
        ReadMemoryBank((ushort) ProtocolConstants.mr(15), (byte) ProtocolConstants.mr(2), 8, HandleValuesMessage, node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort) ProtocolConstants.mr(19), (byte) ProtocolConstants.mr(20), 1, HandleEnabledMessage, node);
    }

    protected override void WriteVoltageCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Levels are multiplied by mr(6) before packing, while both voltages are packed as given.
        var startLevelValue = startlevel * ProtocolConstants.mr(6);
        var stopLevelValue = stopLevel * ProtocolConstants.mr(6);
        var bytes = new byte[8];

        // Each value is split into a high byte and then a low byte, for example 300 becomes 0x01,
        // 0x2C.
        bytes[0] = (byte) (stopLevelValue >> 8 & 0xFF);
        bytes[1] = (byte) (stopLevelValue & 0xFF);
        bytes[ProtocolConstants.mr(3)] = (byte) (startLevelValue >> 8 & 0xFF);
        bytes[ProtocolConstants.mr(4)] = (byte) (startLevelValue & 0xFF);
        bytes[ProtocolConstants.mr(2)] = (byte) (stopVoltage >> 8 & 0xFF);
        bytes[ProtocolConstants.mr(13)] = (byte) (stopVoltage & 0xFF);
        bytes[ProtocolConstants.mr(12)] = (byte) (startVoltage >> 8 & 0xFF);
        bytes[ProtocolConstants.mr(20)] = (byte) (startVoltage & 0xFF);

        WriteCommandEntry((ushort) ProtocolConstants.mr(22), (byte) ProtocolConstants.mr(23), bytes, node, true);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // Byte 0 carries the flag as 1 or 0, and byte 1 carries mr(20).
        var bytes = new byte[ProtocolConstants.mr(3)];
        bytes[1] = (byte) ProtocolConstants.mr(20);
        bytes[0] = (byte) (enabled ? 1 : 0);

        WriteCommandEntry((ushort) ProtocolConstants.mr(22), (byte) ProtocolConstants.mr(3), bytes, node, true);
    }

    #endregion Abstract Class Implementations


    #region Private Methods

    protected void AddEnabledRow(bool enabled)
    {
        var rows = FeatureData[FeatureSet.AmpDim.Enabled].Rows;
        // Rows.Add with one value fills the single bool column, so every reply appends one row
        // until a request method clears the table.
        rows.Add(enabled);
    }

    protected virtual void HandleEnabledMessage(CommunicationMessage message)
    {
        // Any set bit under the mr(24) mask counts as enabled, and other bits are ignored.
        var enabled = (message.Data[0] & ProtocolConstants.mr(24)) > 0;
        AddEnabledRow(enabled);
    }

    private void HandleValuesMessage(CommunicationMessage message)
    {
        // Each pair joins high byte first, for example Data[0]=0x01 and Data[1]=0x2C give 300.
        var currentAmplitudeIndex = (message.Data[0] << 8) + message.Data[1];
        var amplitudeLevel = (message.Data[ProtocolConstants.mr(3)] << 8) + message.Data[ProtocolConstants.mr(4)];
        // The two voltage-position values are divided by mr(6) with integer division, which drops
        // any remainder.
        var stoppingDacLevel = ((message.Data[ProtocolConstants.mr(2)] << 8) + message.Data[ProtocolConstants.mr(13)]) / ProtocolConstants.mr(6);
        var startingDacLevel = ((message.Data[ProtocolConstants.mr(12)] << 8) + message.Data[ProtocolConstants.mr(20)]) / ProtocolConstants.mr(6);

        // The values are passed in this order: current index, amplitude level, stopping level,
        // starting level.
        StoreAmplitudeIndexValues(currentAmplitudeIndex, amplitudeLevel, stoppingDacLevel, startingDacLevel);
    }

    #endregion Private Methods
}
