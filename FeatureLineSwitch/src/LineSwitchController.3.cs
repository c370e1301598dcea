using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using System.Collections.Generic;
using Utility;

class LineSwitchController : CommandDeviceBase
{
    public LineSwitchController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        DataTable data = new DataTable(FeatureSet.LineSwitch.Enabled);
        data.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.LineSwitch.Enabled, data);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    internal void RequestStatusRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction(() => ReadStatus(node), 
            FeatureSet.LineSwitch.Enabled, 
            (ReadWriteStatus)ConstantTable.oi(3), 
            node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node), 
            FeatureSet.LineSwitch.Enabled, 
            (ReadWriteStatus)ConstantTable.oi(1), 
            node);
    }

    protected override void WriteLevelEntry(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.oi(12)];

        data[ConstantTable.oi(1)] = (byte)(activeLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(4)] = (byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));

        data[ConstantTable.oi(0)] = (byte)(inactiveLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(2)] = (byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));

        data[ConstantTable.oi(3)] = (byte)polarity;

        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(15), data, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void ReadStatus(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantTable.oi(16),
            (byte)ConstantTable.oi(17),
            (byte)ConstantTable.oi(0),
            new Action<CommunicationMessage>(HandleEnabledResponse),
            node);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.oi(3)];
        data[ConstantTable.oi(0)] = (byte)ConstantTable.oi(8);
        data[ConstantTable.oi(2)] = (byte)((enabled) ? ConstantTable.oi(0) : ConstantTable.oi(2));

        WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(3), data, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void HandleEnabledResponse(CommunicationMessage message)
    {
        bool enabled = (message.Data[ConstantTable.oi(2)] & ConstantTable.oi(18)) > ConstantTable.oi(2);

        AppendEnabledRow(enabled);
    }

    protected void AppendEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(enabled);
    }
}
