/*
 * Reads and writes four range values (two voltages and two levels) and an enabled flag on a
 * network node. Each public entry point clears the FeatureData table it refreshes and hands
 * QueueAction a lambda, so the bank read or command write runs later, when the queue executes it.
 * Read replies come back through callbacks: HandleEnabledReply adds a row to the Enabled table,
 * and GetDimValues decodes the four values and passes them to __nd3bff2f46df9d97c71c9e1e2.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;
using FeatureGenerics;

internal class AmpDimFeature : FeatureBase
{
    internal AmpDimFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Only the Enabled table is created here, with a single bool column, so AddEnabledRow can
        // add a row from one value.
        FeatureData.Add(FeatureSet.AmpDim.Enabled, new DataTable(FeatureSet.AmpDim.Enabled));
        FeatureData[FeatureSet.AmpDim.Enabled].Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
    }

    /// <summary>
    /// Reports the same bank number that RequestStatusBank reads from.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantSource.mr(15) };
    }

    /// <summary>
    /// Clearing first leaves the table holding only what the queued read returns. Both read paths
    /// pass the same status value to QueueAction, while both write paths pass a different one.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => RequestStatusBank(node), FeatureSet.AmpDim.Values, (ReadWriteStatus)ConstantSource.mr(3), node);
    }

    internal void RefreshEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => RequestEnabledBank(node), FeatureSet.AmpDim.Enabled, (ReadWriteStatus)ConstantSource.mr(3), node);
    }

    /// <summary>
    /// All four arguments are checked before any state changes, so an out-of-range value throws
    /// ArgumentException and nothing is cleared or queued. Both levels share one pair of bounds,
    /// while each voltage has its own.
    /// </summary>
    internal override void SetRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        if (startVoltage < ConstantSource.mr(16) || startVoltage > ConstantSource.mr(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorMessageSource.mo(30398), ErrorMessageSource.mo(30387)));
        }
        if (stopVoltage < ConstantSource.mr(18) || stopVoltage > ConstantSource.mr(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorMessageSource.mo(30533), ErrorMessageSource.mo(30553)));
        }
        if (startlevel > ConstantSource.mr(6) || startlevel < ConstantSource.mr(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorMessageSource.mo(30546), ErrorMessageSource.mo(30565)));
        }
        if (stopLevel > ConstantSource.mr(6) || stopLevel < ConstantSource.mr(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorMessageSource.mo(30589), ErrorMessageSource.mo(30565)));
        }

        FeatureData[FeatureSet.AmpDim.Values].Clear();

        // The lambda captures the arguments, so the write uses the values given here even though
        // it runs later.
        QueueAction(() => WriteRangeCommand(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, (ReadWriteStatus)ConstantSource.mr(2), node);
    }

    /// <summary>
    /// Unlike SetRange, this does no validation because any bool is accepted.
    /// </summary>
    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled, (ReadWriteStatus)ConstantSource.mr(2), node);
    }

    protected override void RequestStatusBank(NetworkNode node)
    {
        // The length argument is the same constant that sets the size of the data array in
        // WriteRangeCommand.
        base.ReadMemoryBank((ushort)ConstantSource.mr(15), (byte)ConstantSource.mr(2), (byte)ConstantSource.mr(14), GetDimValues, node);
    }

    protected virtual void RequestEnabledBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantSource.mr(19), (byte)ConstantSource.mr(20), (byte)ConstantSource.mr(0), HandleEnabledReply, node);
    }

    protected override void WriteRangeCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Levels are multiplied by the constant that SetRange uses as their upper bound, and
        // GetDimValues divides by that same constant to get them back.
        int startLevelValue = startlevel * ConstantSource.mr(6);
        int stopLevelValue = stopLevel * ConstantSource.mr(6);
        // Each of the four values fills a pair of positions in data: one byte comes from a right
        // shift and then a mask, the other from the mask alone. The int result is then cast to
        // byte.
        byte[] data = new byte[ConstantSource.mr(14)];
        data[ConstantSource.mr(1)] = (byte)((stopLevelValue >> ConstantSource.mr(14)) & ConstantSource.mr(21));
        data[ConstantSource.mr(0)] = (byte)(stopLevelValue & ConstantSource.mr(21));
        data[ConstantSource.mr(3)] = (byte)((startLevelValue >> ConstantSource.mr(14)) & ConstantSource.mr(21));
        data[ConstantSource.mr(4)] = (byte)(startLevelValue & ConstantSource.mr(21));
        data[ConstantSource.mr(2)] = (byte)((stopVoltage >> ConstantSource.mr(14)) & ConstantSource.mr(21));
        data[ConstantSource.mr(13)] = (byte)(stopVoltage & ConstantSource.mr(21));
        data[ConstantSource.mr(12)] = (byte)((startVoltage >> ConstantSource.mr(14)) & ConstantSource.mr(21));
        data[ConstantSource.mr(20)] = (byte)(startVoltage & ConstantSource.mr(21));
        // Goes to the same command bank as WriteEnabledCommand, but with a different second
        // argument.
        WriteCommandEntry((ushort)ConstantSource.mr(22), (byte)ConstantSource.mr(23), data, node, ConstantSource.mr(0) != 0);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantSource.mr(3)];
        // The first byte is a fixed constant, and the second encodes the flag as one of two
        // constants.
        data[ConstantSource.mr(0)] = (byte)ConstantSource.mr(20);
        data[ConstantSource.mr(1)] = (byte)(enabled ? ConstantSource.mr(0) : ConstantSource.mr(1));
        WriteCommandEntry((ushort)ConstantSource.mr(22), (byte)ConstantSource.mr(3), data, node, ConstantSource.mr(0) != 0);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(enabled);
    }

    protected virtual void HandleEnabledReply(CommunicationMessage message)
    {
        // Only the bits kept by the mask count, and the flag is true when the masked byte is
        // greater than the constant. Each reply adds a row, so the table only holds a single row
        // if it is cleared before every read.
        bool enabled = ((message.Data[ConstantSource.mr(1)] & ConstantSource.mr(24)) > ConstantSource.mr(1));
        AddEnabledRow(enabled);
    }

    private void GetDimValues(CommunicationMessage message)
    {
        // Each value is rebuilt from two bytes by shifting one and adding the other. The levels
        // are then divided with integer division by the factor WriteRangeCommand multiplies by, so
        // any remainder is dropped.
        int startVoltage = (message.Data[ConstantSource.mr(1)] << ConstantSource.mr(14)) + message.Data[ConstantSource.mr(0)];
        int stopVoltage = (message.Data[ConstantSource.mr(3)] << ConstantSource.mr(14)) + message.Data[ConstantSource.mr(4)];
        int startLevel = ((message.Data[ConstantSource.mr(2)] << ConstantSource.mr(14)) + message.Data[ConstantSource.mr(13)]) / ConstantSource.mr(6);
        int stopLevel = ((message.Data[ConstantSource.mr(12)] << ConstantSource.mr(14)) + message.Data[ConstantSource.mr(20)]) / ConstantSource.mr(6);
        __nd3bff2f46df9d97c71c9e1e2(startVoltage, stopVoltage, startLevel, stopLevel);
    }
}
