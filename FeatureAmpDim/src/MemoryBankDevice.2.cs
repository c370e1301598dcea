/*
 * Reads and writes a device's enabled flag and a range made of a start and stop voltage and a
 * start and stop level, caching results in DataTables held in FeatureData under FeatureSet.AmpDim
 * keys. Each public operation clears the matching cached table, then hands a read or write to
 * QueueAction with a feature key and a status. Reads use ReadMemoryBank with a parse callback that
 * refills the cache, and writes use WriteCommandEntry. The range travels as an 8-byte buffer of
 * high-byte-first pairs, with levels scaled by ConstantTable.mr(6) on write and divided by it on
 * read.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NetworkLayout;
using CommLayerInterface;
using Utility;
using FeatureGenerics;

internal class MemoryBankDevice : FeatureDeviceBase
{
    /// <summary>
    /// The Enabled table gets a single Boolean column, which is why AddEnabledRow can add a row
    /// from one bool.
    /// </summary>
    internal MemoryBankDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable ampDimEnabledTable = new DataTable(FeatureSet.AmpDim.Enabled);

        //Add columns
        ampDimEnabledTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(Boolean));

        //Add Datatable to List of DataTables
        FeatureData.Add(FeatureSet.AmpDim.Enabled, ampDimEnabledTable);
        
    }

    /// <summary>
    /// Reports bank mr(15), the same bank ReadValues reads.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new[] { (ushort)ConstantTable.mr(15) });
    }

    /// <summary>
    /// The cache is emptied before queueing, so readers see no values until ParseValues adds the
    /// fresh ones.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // clear cached feature values
        FeatureData[FeatureSet.AmpDim.Values].Clear();

        QueueAction(() => ReadValues(node), FeatureSet.AmpDim.Values, ReadWriteStatus.FeatureRead, node);
    }

    /// <summary>
    /// Same clear-then-queue pattern as the values read, applied to the Enabled table.
    /// </summary>
    internal void RefreshEnabled(NetworkNode node)
    {
        // clear cached feature values
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();

        QueueAction(() => ReadEnabledState(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.FeatureRead, node);
    }

    /// <summary>
    /// All four checks run before the cache is cleared, so a bad argument throws ArgumentException
    /// and leaves the cached values and the queue untouched. Levels must lie between 0 and mr(6).
    /// </summary>
    internal override void SetRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        if (startVoltage < ConstantTable.mr(16) || startVoltage > ConstantTable.mr(17))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(30489), StringTable.mo(30468)));
        }

        if (stopVoltage < ConstantTable.mr(18) || stopVoltage > ConstantTable.mr(11))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(30578), StringTable.mo(30590)));
        }

        if (startlevel > ConstantTable.mr(6) || startlevel < 0)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(30565), StringTable.mo(30546)));
        }

        if (stopLevel > ConstantTable.mr(6) || stopLevel < 0)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.mo(30554), StringTable.mo(30546)));
        }

        // clear cached feature values
        FeatureData[FeatureSet.AmpDim.Values].Clear();

        QueueAction(() => WriteRange(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.ScriptWrite, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        // clear cached feature values
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();

        // write new values to AmpDimension
        QueueAction(() => WriteEnabled(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.ScriptWrite, node);
    }

    protected override void ReadValues(NetworkNode node)
    {
        // The 8 matches the size of the buffer WriteRange builds and the offsets ParseValues
        // decodes.
        ReadMemoryBank((ushort)ConstantTable.mr(15), (byte)ConstantTable.mr(2), (byte)8, ParseValues, node);
    }

    protected virtual void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.mr(19), (byte)ConstantTable.mr(20), (byte)1, ParseEnabled, node);
    }

    /// <summary>
    /// Levels are multiplied by mr(6) here and divided by it in ParseValues, so a level written and
    /// read back returns unchanged.
    /// </summary>
    protected override void WriteRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Convert the start level to device units
        int advertisedLevel = startlevel * ConstantTable.mr(6);

        // Convert the stop level to device units
        int objThreshold = stopLevel * ConstantTable.mr(6);

        Byte[] ampDimConfigCmd = new byte[8];

        // Each value is split high byte first, so a stopVoltage of 300 becomes 0x01, 0x2C. The &
        // 0xFF keeps Convert.ToByte from throwing OverflowException, and any bits above 16 are
        // dropped.
        ampDimConfigCmd[0] = Convert.ToByte((objThreshold >> 8) & 0xFF);
        ampDimConfigCmd[1] = Convert.ToByte(objThreshold & 0xFF);
        ampDimConfigCmd[ConstantTable.mr(3)] = Convert.ToByte((advertisedLevel >> 8) & 0xFF);
        ampDimConfigCmd[ConstantTable.mr(4)] = Convert.ToByte(advertisedLevel & 0xFF);
        ampDimConfigCmd[ConstantTable.mr(2)] = Convert.ToByte((stopVoltage >> 8) & 0xFF);
        ampDimConfigCmd[ConstantTable.mr(13)] = Convert.ToByte(stopVoltage & 0xFF);
        ampDimConfigCmd[ConstantTable.mr(12)] = Convert.ToByte((startVoltage >> 8) & 0xFF);
        ampDimConfigCmd[ConstantTable.mr(20)] = Convert.ToByte(startVoltage & 0xFF);

        WriteCommandEntry((ushort)ConstantTable.mr(22), (byte)ConstantTable.mr(23), ampDimConfigCmd, node, true);
    }

    protected virtual void WriteEnabled(bool enabled, NetworkNode node)
    {
        // The buffer length is mr(3), and it must be at least 2 for the two writes below.
        Byte[] EnableCmd = new byte[ConstantTable.mr(3)];

        EnableCmd[1] = (byte)ConstantTable.mr(20);
        EnableCmd[0] = Convert.ToByte((enabled) ? 0x01 : 0x00);
        WriteCommandEntry((ushort)ConstantTable.mr(22), (byte)ConstantTable.mr(3), EnableCmd, node, true);
    }
    
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }
    

    /// <summary>
    /// The flag is true when any bit of the mr(24) mask is set in the first data byte.
    /// </summary>
    protected virtual void ParseEnabled(CommunicationMessage message)
    {
        Boolean enabled = (message.Data[0] & ConstantTable.mr(24)) > 0x00;
        AddEnabledRow(enabled);
    }

    private void ParseValues(CommunicationMessage message)
    {
        // These are the same offsets WriteRange fills. Each pair is read high byte first, so bytes
        // 0x01, 0x2C give 300. Only the levels are divided by mr(6) here.
        int stopLevel = ((message.Data[0] << 8) + message.Data[1]) / ConstantTable.mr(6);
        int startLevel = ((message.Data[ConstantTable.mr(3)] << 8) + message.Data[ConstantTable.mr(4)]) / ConstantTable.mr(6);
        int stopVoltage = (message.Data[ConstantTable.mr(2)] << 8) + message.Data[ConstantTable.mr(13)];
        int startVoltage = (message.Data[ConstantTable.mr(12)] << 8) + message.Data[ConstantTable.mr(20)];

        // Arguments are passed stop level first, an order that differs from SetRange's start-first
        // parameters.
        __nd3bff2f46df9d97c71c9e1e2(stopLevel, startLevel, stopVoltage, startVoltage);
    }

}
