/*
 * Base line-switch feature. It keeps an Enabled table and queues reads and writes of the enabled
 * state through virtual methods that derived types override to change the transport. Each queue
 * method clears the table before queuing. Each read reply adds one bool row through AddEnabledRow.
 * Levels are written as a command entry.
 */
using System.Collections.Generic;
using System.Data;
using Utility;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;


internal class LineSwitchFeature : CommandFeatureBase
{
    public LineSwitchFeature(ICommunicationManager commManager) : base(commManager)
    {
        var lineSwitchTable = new DataTable(FeatureSet.LineSwitch.Enabled);
        lineSwitchTable.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));

        base.FeatureData.Add(FeatureSet.LineSwitch.Enabled, lineSwitchTable);
    }


    /// <summary>
    /// An empty list: this class itself claims no memory banks, while the derived classes return
    /// bank 9.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>();

    internal void QueueReadEnabled(NetworkNode node)
    {
        this.FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        this.QueueAction(() => this.ReadLineSwitch(node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueWriteEnabled(bool enabled, NetworkNode node)
    {
        // Writing also clears the table, but the write path adds no row; only a later read fills
        // it.
        this.FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        this.QueueAction(() => this.WriteEnabledState(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }


    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        var data = new byte[12];

        // The byte order differs from LevelWriter: inactive high at 0 and low at 1, polarity at 2,
        // active high at 3 and low at 4. For example, inactiveLevel 300 gives data[0] = 2 and
        // data[1] = 44.
        data[1] = (byte)(inactiveLevel & 0x7f);
        data[2] = (byte)polarity;
        data[3] = (byte)((activeLevel >> 7) & 0x7f);
        data[0] = (byte)((inactiveLevel >> 7) & 0x7f);
        data[4] = (byte)(activeLevel & 0x7f);

        WriteCommandEntry(220, 0x15, data, node, true);
    }
    
    protected virtual void ReadLineSwitch(NetworkNode node)
    {
        this.ReadMemoryBank(220, 0x16, 1, this.OnEnabledReceived, node);
    }

    protected virtual void WriteEnabledState(bool enabled, NetworkNode node)
    {
        var data = new byte[]
        {
            (byte)(enabled ? 0x01 : 0x00),
            0x08
        };

        this.WriteCommandEntry(220, 0x02, data, node, true);
    }

    protected virtual void OnEnabledReceived(CommunicationMessage message)
    {
        // Only bit 0x02 of the first byte counts: 0x03 gives true and 0x01 gives false.
        var lineSwitchEnabled = (message.Data[0] & 0x02) > 0x00;
        this.AddEnabledRow(lineSwitchEnabled);
    }

    /// <summary>
    /// Shared by this class's handler and FadeLevelFeature's, so both reply formats end in the same
    /// one-column row.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
        var lineSwitchRows = FeatureData[FeatureSet.LineSwitch.Enabled].Rows;
        lineSwitchRows.Add(new object[] {enabled});
    }
}
