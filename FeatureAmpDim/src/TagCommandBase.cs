/*
 * Reads and writes dimming amplitude settings and an enabled flag in the node's SystemF0 memory
 * bank through queued actions. Each public entry point validates its input where needed, clears
 * the matching FeatureData table, then queues a delegate that does the bank read or write for the
 * node. Read replies arrive through callbacks that decode the bytes and add results to
 * FeatureData, so each table holds only rows from the latest request. The constructor creates the
 * Enabled table with a single bool column.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class TagCommandBase : FeatureAmpDimBase
{
    internal TagCommandBase(ICommunicationManager commManager) : base(commManager)
    {
        // The Enabled table gets one bool column so that AddEnabledRow can add a single value per
        // row.
        DataTable changes = new DataTable(FeatureSet.AmpDim.Enabled);
        changes.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.AmpDim.Enabled, changes);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Only the SystemF0 bank is reported, because every read and write here targets it.
        return new List<ushort> { PCodeMemoryBank.SystemF0Memory.Value };
    }

    internal override void GetFeatureValue(NetworkNode node)
    {
        string action = FeatureSet.AmpDim.Values;

        FeatureData[action].Clear();
        QueueAction(delegate { ReadValuesFromBank(node); },
                    action, ReadWriteStatus.Immediate, node);
    }

    internal void RefreshEnabled(NetworkNode node)
    {
        string action = FeatureSet.AmpDim.Enabled;

        // Clearing before queuing means callers see only the row from this read once
        // OnEnabledReceived runs.
        FeatureData[action].Clear();
        QueueAction(delegate { ReadEnabledFromBank(node); },
                    action, ReadWriteStatus.Immediate, node);
    }

    internal override void SetVoltageAndLevel(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Each check throws ArgumentException before anything is cleared or queued, so a bad
        // argument leaves FeatureData and the queue unchanged.
        if (startVoltage < AmpDimLimits.MinimumStartVoltage || startVoltage > AmpDimLimits.MaximumStartVoltage)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "", ""));

        if (stopVoltage < AmpDimLimits.MinimumStopVoltage || stopVoltage > AmpDimLimits.MaximumStopVoltage)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "", ""));

        // Levels are limited to 0 through 6, and WriteVoltageCommand scales them by 6, so a stored
        // level is at most 36.
        if (startlevel > 6 || startlevel < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "", ""));

        if (stopLevel > 6 || stopLevel < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "", ""));

        string action = FeatureSet.AmpDim.Values;

        // clear out the list of changes
        FeatureData[action].Clear();
        QueueAction(delegate { WriteVoltageCommand(startVoltage, stopVoltage, startlevel, stopLevel, node); },
                    action, ReadWriteStatus.Write, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        string action = FeatureSet.AmpDim.Enabled;

        // clear out the list of changes
        FeatureData[action].Clear();
        QueueAction(delegate { WriteEnabledCommand(enabled, node); },
                    action, ReadWriteStatus.Write, node);
    }

    protected override void ReadValuesFromBank(NetworkNode node)
    {
        // Reads eight bytes from the dimming start voltage address, the same length that
        // WriteVoltageCommand writes there.
        ReadMemoryBank(PCodeMemoryBank.SystemF0Memory.Value,
                       PCodeMemoryBank.DimmingStartVoltageAddress, 8, ProcessDimmingAmplitudeMemoryBankMessage, node);
    }

    protected virtual void ReadEnabledFromBank(NetworkNode node)
    {
        ReadMemoryBank(PCodeMemoryBank.SystemF0Memory.Value,
                       PCodeMemoryBank.SystemDimmingControlAddress, 1, OnEnabledReceived, node);
    }

    protected override void WriteVoltageCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        int numberBytes = 8;
        byte[] data = new byte[numberBytes];
        // Levels are stored scaled by 6 as big-endian 16-bit values, with the stop level in bytes
        // 0-1 and the start level in bytes 2-3; for example, start level 4 gives 24, so data[2] is
        // 0 and data[3] is 24.
        int startLevel = startlevel * 6;
        data[2] = (byte)((startLevel >> 8) & 255);
        data[0] = (byte)(((stopLevel * 6) >> 8) & 255);
        data[3] = (byte)((startLevel) & 255);
        data[1] = (byte)(((stopLevel * 6) & 255));

        // Voltages are also big-endian, with the stop voltage in bytes 4-5 and the start voltage
        // in bytes 6-7; for example, 300 becomes 1 and 44.
        data[6] = (byte)((startVoltage >> 8) & 255);
        data[4] = (byte)((stopVoltage >> 8) & 255);
        data[7] = (byte)((startVoltage) & 255);
        data[5] = (byte)((stopVoltage & 255));
        WriteCommandEntry(PCodeMemoryBank.SystemF0Memory.Value, PCodeMemoryBank.DimmingStartVoltageAddress, data, node, true);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        int numberBytes = 2;
        byte[] data = new byte[numberBytes];

        // The two-byte payload carries the flag in byte 0 and the dimming control address in byte
        // 1, and it is written at WritableBytes rather than at that address directly.
        data[1] = PCodeMemoryBank.SystemDimmingControlAddress;
        data[0] = (byte)(enabled == true ? 1 : 0);
        WriteCommandEntry(PCodeMemoryBank.SystemF0Memory.Value, PCodeMemoryBank.WritableBytes, data, node, true);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }

    protected virtual void OnEnabledReceived(CommunicationMessage message)
    {
        // Only bit 0 of the first byte is taken as the flag; the other bits are ignored.
        bool enabled = (message.Data[0] & 1) > 0;
        AddEnabledRow(enabled);
    }

    private void ProcessDimmingAmplitudeMemoryBankMessage(CommunicationMessage message)
    {
        // Each byte pair is read as a big-endian 16-bit value, and the level values are divided by
        // 6 with integer division, so a raw 24 gives level 4 and a raw 25 also gives 4.
        int startVoltage = (message.Data[0] << 8) + message.Data[1];
        int stopVoltage = (message.Data[2] << 8) + message.Data[3];
        int startLevel = ((message.Data[4] << 8) + message.Data[5]) / 6;
        int stopLevel = ((message.Data[6] << 8) + message.Data[7]) / 6;
        AssignFeatureData(startVoltage, stopVoltage, startLevel, stopLevel);
    }
}
