using System.Collections.Generic;
using System.Data;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

class LineSwitchFeature : LineSwitchScript
{
    public LineSwitchFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable lineSwitchEnabled = new DataTable(Utility.FeatureSet.LineSwitch.Enabled);
        lineSwitchEnabled.Columns.Add(Utility.FeatureSet.LineSwitch.Enabled, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.Enabled, lineSwitchEnabled);
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }
    internal void RequestRead(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => { GetLineSwitchState(node); }, Utility.FeatureSet.LineSwitch.Enabled, CommLayerInterface.ReadWriteStatus.Read, node);
    }
    internal void ApplyEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => { SendEnabledCommand(enabled, node); }, Utility.FeatureSet.LineSwitch.Enabled, CommLayerInterface.ReadWriteStatus.Write, node);
    }
    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] config = new byte[ConstantLookup.oi(12)];
        config[ConstantLookup.oi(2)] = (byte)((inactiveLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
        config[ConstantLookup.oi(0)] = (byte)(inactiveLevel & ConstantLookup.oi(13));
        config[ConstantLookup.oi(3)] = (byte)polarity;
        config[ConstantLookup.oi(4)] = (byte)((activeLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
        config[ConstantLookup.oi(1)] = (byte)(activeLevel & ConstantLookup.oi(13));
        WriteCommandEntry((ushort)ConstantLookup.oi(14), (byte)ConstantLookup.oi(15), config, node, ConstantLookup.oi(0) != 0);
    }
    protected virtual void GetLineSwitchState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oi(16), (byte)ConstantLookup.oi(17), (byte)ConstantLookup.oi(0), OnStatusReceived, node);
    }
    protected virtual void SendEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] set = new byte[ConstantLookup.oi(3)];
        set[ConstantLookup.oi(0)] = (byte)ConstantLookup.oi(8);
        byte[] state;
        state = set;
        state[ConstantLookup.oi(2)] = (byte)(enabled ? ConstantLookup.oi(0) : ConstantLookup.oi(2));
        WriteCommandEntry((ushort)ConstantLookup.oi(14), (byte)ConstantLookup.oi(3), state, node, ConstantLookup.oi(0) != 0);
    }
    protected virtual void OnStatusReceived(CommunicationMessage message)
    {
        bool enabled = (message.Data[ConstantLookup.oi(2)] & ConstantLookup.oi(18)) > ConstantLookup.oi(2);
        StoreEnabled(enabled);
    }
    protected void StoreEnabled(bool enabled)
    {
        var lineSwitchRows = FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Rows;
        object[] data = new object[ConstantLookup.oi(0)];
        data[ConstantLookup.oi(2)] = enabled;
        lineSwitchRows.Add(data);
    }
}
