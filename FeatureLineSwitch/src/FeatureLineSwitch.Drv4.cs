using System.Collections.Generic;

using NetworkLayout;

using CommLayer;
using CommLayerInterface;

using Utility;

internal class LineSwitchDevice : LayoutDeviceBase
{
    public LineSwitchDevice(ICommunicationManager commManager) : base(commManager)
    {
        System.Data.DataTable featureDataTable = new System.Data.DataTable(FeatureSet.LineSwitch.Enabled);

        //Enabled column.
        featureDataTable.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
        this.FeatureData.Add(FeatureSet.LineSwitch.Enabled, featureDataTable);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
        };
    }

    internal void ReadLineSwitch(NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        base.QueueAction
        (
            () => ReadLineState(node),
            FeatureSet.LineSwitch.Enabled,
            ReadWriteStatus.Read,
            node
        );
    }

    internal void WriteLineSwitch(bool enabled, NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        base.QueueAction
        (
            () => WriteLineState(enabled, node),
            FeatureSet.LineSwitch.Enabled, 
            ReadWriteStatus.Write,
            node
        );
    }

    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] bytes = new byte[ConstantTable.oi(12)];

        bytes[ConstantTable.oi(2)] = (byte) ((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        bytes[ConstantTable.oi(0)] = (byte) (inactiveLevel & ConstantTable.oi(13));

        bytes[ConstantTable.oi(3)] = (byte) polarity;

        bytes[ConstantTable.oi(4)] = (byte) ((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        bytes[ConstantTable.oi(1)] = (byte) (activeLevel & ConstantTable.oi(13));

        base.WriteCommandEntry((ushort) ConstantTable.oi(14), (byte) ConstantTable.oi(15), bytes, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void ReadLineState(NetworkNode node)
    {
        base.ReadMemoryBank
        (
            (ushort) ConstantTable.oi(16),
            (byte) ConstantTable.oi(17), 
            (byte) ConstantTable.oi(0),
            message => this.OnLineStateReceived(message),
            node
        );
    }

    protected virtual void WriteLineState(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.oi(3)];
        data[ConstantTable.oi(0)] = (byte) ConstantTable.oi(8);
        data[ConstantTable.oi(2)] = enabled ? (byte) ConstantTable.oi(0) : (byte) ConstantTable.oi(2);

        base.WriteCommandEntry((ushort) ConstantTable.oi(14), (byte) ConstantTable.oi(3), data, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void OnLineStateReceived(CommunicationMessage message)
    {
        bool enabled = ((message.Data[ConstantTable.oi(2)] & ConstantTable.oi(18)) > ConstantTable.oi(2));
        this.AddLineStateRow(enabled);
    }

    protected void AddLineStateRow(bool enabled)
    {
        object[] values = new object[ConstantTable.oi(0)];
        values[ConstantTable.oi(2)] = enabled;

        //Enabled column.
        this.FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(values);
    }
}
