/*
 * Reads and writes an amplitude-dimming sweep and an enabled flag in a node's tag memory through
 * the base feature's action queue. Each of the four entry points clears the matching FeatureData
 * table, then queues a lambda bound to the node. The queued method either builds a byte frame for
 * WriteCommandEntry or reads a bank and parses the reply. Sweep arguments are range-checked before
 * anything is cleared or queued. Decoded sweep values go to RefreshData, and the enabled flag is
 * appended as a row to the Enabled table.
 */
using System;
using CommLayerInterface;
using Utility;
using System.Data;
using System.Collections.Generic;

internal class TagMemoryAccessor : FeatureBase
{
    internal TagMemoryAccessor(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Only the Enabled table is created here: one Boolean column, keyed by the same name,
        // which ParseEnabledMessage fills one row per reply.
        DataTable vTable = new DataTable(FeatureSet.AmpDim.Enabled);
        vTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(Boolean));

        FeatureData.Add(FeatureSet.AmpDim.Enabled, vTable);
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        List<ushort> vListOfUsedMemoryBanks = new List<ushort>();
        // Same bank expression that ReadValuesFromBank reads, so the reported list matches the
        // sweep read.
        vListOfUsedMemoryBanks.Add((ushort)TagMemoryMap.mr(15));
        return vListOfUsedMemoryBanks;
    }

    internal override void Read(NetworkLayout.NetworkNode node)
    {
        // Clearing before queueing keeps earlier results from mixing with the rows produced by the
        // queued read.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => ReadValuesFromBank(node), FeatureSet.AmpDim.Values, ReadWriteStatus.Idle, node);
    }

    internal void QueueReadEnabled(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadEnabledFromBank(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Idle, node);
    }

    internal override void QueueWriteSweep(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
    {
        // Checks run in order and the first failure throws, so only one bad argument is reported
        // per call. Both levels must lie from 0 up to the same constant that WriteSweepCommand
        // multiplies them by.
        if (startVoltage > TagMemoryMap.mr(17) || startVoltage < TagMemoryMap.mr(16))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StartVoltage, FeatureGenerics.FeatureGenericStrings.Units_mA));
        } else if ((stopVoltage < TagMemoryMap.mr(18)) || (stopVoltage > TagMemoryMap.mr(11)))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StopVoltage, FeatureGenerics.FeatureGenericStrings.Units_mA));
        } else if ((startlevel > TagMemoryMap.mr(6)) || (startlevel < 0))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StartDimLevel, FeatureGenerics.FeatureGenericStrings.Units_Percent));
        } else if ((stopLevel > TagMemoryMap.mr(6)) || (stopLevel < 0))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StopDimLevel, FeatureGenerics.FeatureGenericStrings.Units_Percent));
        }

        // Reached only when every check passes; the write is queued with Writing status rather
        // than Idle.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => WriteSweepCommand(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.Writing, node);
    }

    internal void QueueWriteEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Writing, node);
    }


    protected override void ReadValuesFromBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)TagMemoryMap.mr(15), (byte)TagMemoryMap.mr(2), (byte)TagMemoryMap.mr(14), new Action<CommunicationMessage>(OnProcessReceivedMessageStandardCase), node);
    }

    protected virtual void ReadEnabledFromBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)TagMemoryMap.mr(19), (byte)TagMemoryMap.mr(20), (byte)0x01, new Action<CommunicationMessage>(ParseEnabledMessage), node);
    }

    protected override void WriteSweepCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkLayout.NetworkNode node)
    {
        int vStartLevel;
        byte[] vDataFrame;
        int vStopLevel;
        // Levels are scaled by the constant that OnProcessReceivedMessageStandardCase later
        // divides by, so an in-range level reads back unchanged.
        vStartLevel = startlevel * TagMemoryMap.mr(6);
        vStopLevel = stopLevel * TagMemoryMap.mr(6);
        vDataFrame = new byte[TagMemoryMap.mr(14)];
        // Each value is split into a high byte (shifted right, then masked) and a low byte
        // (masked). Frame order is stop level, start level, stop voltage, start voltage, high byte
        // first. The read path rebuilds each value from the same index pairs with the same shift.
        vDataFrame[0] = (byte)(vStopLevel >> TagMemoryMap.mr(14) & TagMemoryMap.mr(21));
        vDataFrame[1] = (byte)(vStopLevel & TagMemoryMap.mr(21));
        vDataFrame[TagMemoryMap.mr(3)] = (byte)(vStartLevel >> TagMemoryMap.mr(14) & TagMemoryMap.mr(21));
        vDataFrame[TagMemoryMap.mr(4)] = (byte)(vStartLevel & TagMemoryMap.mr(21));
        vDataFrame[TagMemoryMap.mr(2)] = (byte)(stopVoltage >> TagMemoryMap.mr(14) & TagMemoryMap.mr(21));
        vDataFrame[TagMemoryMap.mr(13)] = (byte)(stopVoltage & TagMemoryMap.mr(21));
        vDataFrame[TagMemoryMap.mr(12)] = (byte)(startVoltage >> TagMemoryMap.mr(14) & TagMemoryMap.mr(21));
        vDataFrame[TagMemoryMap.mr(20)] = (byte)(startVoltage & TagMemoryMap.mr(21));
        WriteCommandEntry((ushort)TagMemoryMap.mr(22), (byte)TagMemoryMap.mr(23), vDataFrame, node, true);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte vEnableByte;
        byte[] vDataFrame;
        vDataFrame = new byte[TagMemoryMap.mr(3)];
        vDataFrame[1] = (byte)TagMemoryMap.mr(20);
        // true becomes 1 and false becomes 0 in the first frame byte; the second byte comes from
        // the map.
        vEnableByte = (byte)(enabled == true ? 0x1 : 0x00);
        vDataFrame[0] = vEnableByte;
        WriteCommandEntry((ushort)TagMemoryMap.mr(22), (byte)TagMemoryMap.mr(3), vDataFrame, node, true);
    }

    protected void AddEnabledRow(Boolean enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }

    protected virtual void ParseEnabledMessage(CommunicationMessage message)
    {
        // Only the masked bits of the first reply byte count; any of them set means enabled, and
        // other bits are ignored.
        Boolean vAmplitudeDimmingEnabled = ((int)message.Data[0] & TagMemoryMap.mr(24)) > 0x00;
        AddEnabledRow(vAmplitudeDimmingEnabled);
    }

    private void OnProcessReceivedMessageStandardCase(CommunicationMessage message)
    {
        // Rebuilds the value as high byte shifted left plus low byte, which reverses the split
        // made in WriteSweepCommand, then removes the level scaling.
        int vStopLevel = (((int)message.Data[0] << TagMemoryMap.mr(14)) + (int)message.Data[1]) / TagMemoryMap.mr(6);
        int vStopVoltage = 0;
        int vStartVoltage = 0;
        int vStartLevel;

        // Levels are divided by the constant they were multiplied by on write, with integer
        // division, so any remainder is dropped. Voltages are taken as stored.
        vStartLevel = (((int)message.Data[TagMemoryMap.mr(3)] << TagMemoryMap.mr(14)) + (int)message.Data[TagMemoryMap.mr(4)]) / TagMemoryMap.mr(6);
        vStopVoltage = ((int)message.Data[TagMemoryMap.mr(2)] << TagMemoryMap.mr(14)) + (int)message.Data[TagMemoryMap.mr(13)];
        vStartVoltage = ((int)message.Data[TagMemoryMap.mr(12)] << TagMemoryMap.mr(14)) + (int)message.Data[TagMemoryMap.mr(20)];

        // Arguments go in the order stop level, start level, stop voltage, start voltage, which
        // differs from QueueWriteSweep's parameter order. Swapping any two would store values
        // under the wrong fields.
        RefreshData(vStopLevel, vStartLevel, vStopVoltage, vStartVoltage);
    }
}
