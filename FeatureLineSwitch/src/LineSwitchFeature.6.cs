using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

class LineSwitchFeature : BankedDeviceBase
{
    public LineSwitchFeature(ICommunicationManager commManager) : base (commManager)
    {
        DataTable Data_LineSwitchEnabled = new DataTable(FeatureSet.LineSwitch.Enabled);
        Data_LineSwitchEnabled.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.LineSwitch.Enabled, Data_LineSwitchEnabled);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    internal void QueueReadBank(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction(() => PollLockStatus(node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueWriteBank(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }

    protected override void WriteThresholds(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] Values = new byte[ConstantTable.oi(12)];

        byte inactiveLevelMsb = (byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        Values[ConstantTable.oi(2)] = inactiveLevelMsb;

        byte inactiveLevelLsb = (byte)(inactiveLevel & ConstantTable.oi(13));
        Values[ConstantTable.oi(0)] = inactiveLevelLsb;

        byte polarityByte = (byte)polarity;
        Values[ConstantTable.oi(3)] = polarityByte;

        byte activeLevelMsb = (byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        Values[ConstantTable.oi(4)] = activeLevelMsb;

        byte activeLevelLsb = (byte)(activeLevel & ConstantTable.oi(13));
        Values[ConstantTable.oi(1)] = activeLevelLsb;

        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(15), Values, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void PollLockStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oi(16), (byte)ConstantTable.oi(17), (byte)ConstantTable.oi(0), OnReadResponse, node);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] Values = new byte[ConstantTable.oi(3)];
        Values[ConstantTable.oi(0)] = (byte)ConstantTable.oi(8);
        Values[ConstantTable.oi(2)] = (byte)(enabled ? ConstantTable.oi(0) : ConstantTable.oi(2));

        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(3), Values, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void OnReadResponse(CommunicationMessage message)
    {
        bool enabled = (message.Data[ConstantTable.oi(2)] & ConstantTable.oi(18)) > ConstantTable.oi(2);
        AddFeatureRow(enabled);
    }

    protected void AddFeatureRow(bool enabled)
    {
        DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.Enabled].Rows;
        object[] rowValues = new object[ConstantTable.oi(0)];
        rowValues[ConstantTable.oi(2)] = enabled;
        rows.Add(rowValues);
    }
}
