using System;
using System.Data;
using Utility;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;

class LineSwitchFeature : MemoryBankDeviceBase
{
    public LineSwitchFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.LineSwitch.Enabled);
        table.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(Boolean));
        FeatureData.Add(FeatureSet.LineSwitch.Enabled, table);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>();
    }

    protected virtual void ReadLineSwitchEnabled(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.oi(16), (Byte)ConstantTable.oi(17), (Byte)ConstantTable.oi(0), OnStatusReceived, node);
    }

    protected virtual void WriteEnabledCommand(Boolean enabled, NetworkNode node)
    {
        Byte[] data = new Byte[ConstantTable.oi(3)];
        data[ConstantTable.oi(0)] = (Byte)ConstantTable.oi(8);
        data[ConstantTable.oi(2)] = (Byte)(enabled ? ConstantTable.oi(0) : ConstantTable.oi(2));
        WriteCommandEntry((UInt16)ConstantTable.oi(14), (Byte)ConstantTable.oi(3), data, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void OnStatusReceived(CommunicationMessage message)
    {
        Boolean enabled = (message.Data[ConstantTable.oi(2)] & ConstantTable.oi(18)) > ConstantTable.oi(2);
        AddFeatureRow(enabled);
    }

    protected void AddFeatureRow(Boolean enabled)
    {
        object[] row = new object[ConstantTable.oi(0)];
        row[ConstantTable.oi(2)] = enabled;
        FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(row);
    }

    internal void QueueReadForNode(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => ReadLineSwitchEnabled(node),FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }

    internal void QueueWriteForNode(Boolean enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    protected override void WriteLevelEntries(Int32 activeLevel, Int32 inactiveLevel, Int32 polarity, NetworkNode node)
    {
        Byte[] data = new Byte[ConstantTable.oi(12)];
        data[ConstantTable.oi(2)] = (Byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(0)] = (Byte)(inactiveLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(3)] = (Byte)polarity;
        data[ConstantTable.oi(4)] = (Byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(1)] = (Byte)(activeLevel & ConstantTable.oi(13));
        WriteCommandEntry((UInt16)ConstantTable.oi(14), (Byte)ConstantTable.oi(15), data, node, ConstantTable.oi(0) != 0);
    }
}
