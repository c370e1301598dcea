using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class LevelConfigCommand : CommandBase
{
    public LevelConfigCommand(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
                   {
                       (ushort) ConstantTable.oi(9)
                   };
    }

    protected override void WriteLevelConfig(int activeLevel, int inactiveLevel,
                                             int polarity, NetworkNode node)
    {
        var data = new byte[ConstantTable.oi(12)];

        data[ConstantTable.oi(2)] =
            (byte) ((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(0)] =
            (byte) (activeLevel & ConstantTable.oi(13));

        data[ConstantTable.oi(3)] =
            (byte) ((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(4)] =
            (byte) (inactiveLevel & ConstantTable.oi(13));

        data[ConstantTable.oi(1)] =
            (byte) polarity;

        UnlockMemoryBank((ushort) ConstantTable.oi(9), node);

        WriteMemoryBank((ushort) ConstantTable.oi(9),
                        (byte) ConstantTable.oi(1),
                        data,
                        node);

        LockMemoryBank((ushort) ConstantTable.oi(9), node);
    }
}

internal class LineSwitchCommand : CommandBase
{
    public LineSwitchCommand(ICommunicationManager commManager)
        : base(commManager)
    {
        var lineSwitchStatusDataTable = new DataTable(FeatureSet.LineSwitch.Enabled);

        lineSwitchStatusDataTable.Columns
                                 .Add(FeatureSet.LineSwitch.Enabled, typeof (bool));

        FeatureData.Add(FeatureSet.LineSwitch.Enabled, lineSwitchStatusDataTable);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }


    internal void QueueReadStatus(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction(() => ReadLineSwitchEnabledImplementation(node),
                    FeatureSet.LineSwitch.Enabled,
                    (ReadWriteStatus) ConstantTable.oi(3),
                    node);
    }

    internal void QueueEnableWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node),
                    FeatureSet.LineSwitch.Enabled,
                    (ReadWriteStatus) ConstantTable.oi(1),
                    node);
    }

    protected override void WriteLevelConfig(int activeLevel, int inactiveLevel,
                                             int polarity, NetworkNode node)
    {
        var data = new byte[ConstantTable.oi(12)];

        data[ConstantTable.oi(2)] =
            (byte) ((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));

        data[ConstantTable.oi(0)] =
            (byte) (inactiveLevel & ConstantTable.oi(13));

        data[ConstantTable.oi(3)] =
            (byte) polarity;

        data[ConstantTable.oi(4)] =
            (byte) ((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));

        data[ConstantTable.oi(1)] =
            (byte) (activeLevel & ConstantTable.oi(13));

        WriteCommandEntry
            ((ushort) ConstantTable.oi(14),
             (byte) ConstantTable.oi(15),
             data,
             node,
             ConstantTable.oi(0) != 0);
    }

    protected virtual void ReadLineSwitchEnabledImplementation(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.oi(16),
                       (byte) ConstantTable.oi(17),
                       (byte) ConstantTable.oi(0),
                       HandleReadResponse, node);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        var data = new byte[ConstantTable.oi(3)];

        data[ConstantTable.oi(0)] =
            (byte) ConstantTable.oi(8);

        data[ConstantTable.oi(2)] = (byte) (enabled
                                                ? ConstantTable.oi(0)
                                                : ConstantTable.oi(2));

        WriteCommandEntry((ushort) ConstantTable.oi(14),
                          (byte) ConstantTable.oi(3),
                          data,
                          node,
                          ConstantTable.oi(0) != 0);
    }

    protected virtual void HandleReadResponse(CommunicationMessage message)
    {
        var enabled =
            ((message.Data[ConstantTable.oi(2)] &
              ConstantTable.oi(18)) > ConstantTable.oi(2));

        AddEnabledRow(enabled);
    }

    protected void AddEnabledRow(bool enabled)
    {
        var values = new object[ConstantTable.oi(0)];
        values[ConstantTable.oi(2)] = enabled;
        FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(values);
    }
}
