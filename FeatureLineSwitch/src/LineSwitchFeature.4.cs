using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class LineSwitchFeature : MemoryBankDeviceBase
{
    public LineSwitchFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable = new DataTable(Utility.FeatureSet.LineSwitch.Enabled);
        dataTable.Columns.Add(Utility.FeatureSet.LineSwitch.Enabled, typeof(bool));

        FeatureData.Add(Utility.FeatureSet.LineSwitch.Enabled, dataTable);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    internal void QueueRead(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction
        (
            () => ReadEnabledCommand(node),
            Utility.FeatureSet.LineSwitch.Enabled,
            ReadWriteStatus.Reading, node
        );
    }

    internal void QueueSetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction
        (
            () => WriteEnabledCommand(enabled, node),
            Utility.FeatureSet.LineSwitch.Enabled,
            ReadWriteStatus.Writing, node
        );
    }

    protected override void WriteLevelCommand(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] data = new byte[Constants.oi(12)];

        data[Constants.oi(1)] = (byte)(activeLevel & Constants.oi(13));
        data[0] = (byte)((inactiveLevel >> Constants.oi(7)) & Constants.oi(13));
        data[Constants.oi(3)] = (byte)polarity;
        data[Constants.oi(4)] = (byte)((activeLevel >> Constants.oi(7)) & Constants.oi(13));
        data[1] = (byte)(inactiveLevel & Constants.oi(13));

        WriteCommandEntry((ushort)Constants.oi(14),
                          (byte)Constants.oi(15),
                          data,
                          node,
                          true);
    }

    protected virtual void ReadEnabledCommand(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.oi(16),
                       (byte)Constants.oi(17),
                       1,
                       OnStatusReceived,
                       node);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[Constants.oi(3)];
        data[1] = (byte)Constants.oi(8);

        data[0] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry((ushort)Constants.oi(14),
                          (byte)Constants.oi(3),
                          data,
                          node,
                          true);
    }

    protected virtual void OnStatusReceived(CommunicationMessage message)
    {
        bool status = (message.Data[0] & Constants.oi(18)) > 0;
        AddFeatureRow(status);
    }

    protected void AddFeatureRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Rows.Add(enabled);
    }
}
