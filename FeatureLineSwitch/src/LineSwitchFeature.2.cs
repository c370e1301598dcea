using System.Collections.Generic;
using NetworkLayout;
using Utility;
using System.Data;

class LineSwitchFeature : DeviceCommandBase
{
    public LineSwitchFeature(
        CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        DataTable lineSwitch = new DataTable(FeatureSet.LineSwitch.Enabled);
            FeatureData.Add(FeatureSet.LineSwitch.Enabled, lineSwitch);

            lineSwitch.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }
    internal void ReadLevelState(
        NetworkNode node)
    {
       FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
       QueueAction(
           delegate { SendReadCallback(node); },
           FeatureSet.LineSwitch.Enabled, 
           (CommLayerInterface.ReadWriteStatus)ConstantResolver.oi(3),
           node);
    }
    internal void QueueEnabledWrite(
        bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(
           delegate { WriteEnabledEntry(enabled, node); },
           FeatureSet.LineSwitch.Enabled, 
           (CommLayerInterface.ReadWriteStatus)ConstantResolver.oi(1),
           node);
    }
    protected override void WriteLevelEntries(
        int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] data = new byte[ConstantResolver.oi(12)];
            data[ConstantResolver.oi(0)] = (byte)(inactiveLevel & ConstantResolver.oi(13));
            data[ConstantResolver.oi(3)] = (byte)polarity;
            data[ConstantResolver.oi(1)] = (byte)(activeLevel & ConstantResolver.oi(13));
            data[ConstantResolver.oi(2)] = (byte)((inactiveLevel >> ConstantResolver.oi(7)) & ConstantResolver.oi(13));
            data[ConstantResolver.oi(4)] = (byte)((activeLevel >> ConstantResolver.oi(7)) & ConstantResolver.oi(13));
        WriteCommandEntry((ushort)ConstantResolver.oi(14), (byte)ConstantResolver.oi(15), data, node, ConstantResolver.oi(0) != 0);
    }
    protected virtual void SendReadCallback(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantResolver.oi(16), (byte)ConstantResolver.oi(17), (byte)ConstantResolver.oi(0), ParseEnabledMessage, node); 
    }
    protected virtual void WriteEnabledEntry(bool enabled, NetworkNode node)
    {
       byte[] data = new byte[ConstantResolver.oi(3)];
            data[ConstantResolver.oi(0)] = (byte)ConstantResolver.oi(8);
            data[ConstantResolver.oi(2)] = (byte)(enabled ? ConstantResolver.oi(0) : ConstantResolver.oi(2));
        WriteCommandEntry((ushort)ConstantResolver.oi(14), (byte)ConstantResolver.oi(3), data, node, ConstantResolver.oi(0) != 0);
    }
    protected virtual void ParseEnabledMessage(CommLayerInterface.CommunicationMessage message)
    {
        bool enabled = ((message.Data[ConstantResolver.oi(2)] & ConstantResolver.oi(18)) > ConstantResolver.oi(2));
        AddEnabledRow(enabled);
    }
    protected void AddEnabledRow(bool enabled)
    {
        object[] values = new object[ConstantResolver.oi(0)];
        values[ConstantResolver.oi(2)] = enabled;
        FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(values);
    }
}
