/*
 * Reads and writes an on/off override flag for one network node and keeps the latest value as a
 * row in a bool-column DataTable. A read clears the table and queues RequestOverrideRead, whose
 * memory-bank reply goes to OnOverrideRead, which decodes one byte and appends the row. A write
 * clears the table and queues WriteOverrideEntry, which packs the flag into a byte buffer and
 * sends it through WriteCommandEntry.
 */
using System.Data;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

class DynadimOverrideFeature : DynadimFeature
{
    /// <summary>
    /// Builds the table that results are stored in, with a single bool column.
    /// </summary>
    internal DynadimOverrideFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable overrideTable = new DataTable(FeatureSet.Dynadim.Override);

        FeatureData.Add(FeatureSet.DynadimLed.Override, overrideTable);

        overrideTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
    }

    internal void ReadOverrideState(NetworkNode node)
    {
        // Clearing first leaves only this read's result in the table.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        QueueAction(() => RequestOverrideRead(node), FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantTable.vc(2), node);
    }

    protected virtual void RequestOverrideRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(31), (byte)ConstantTable.vc(0), OnOverrideRead, node);
    }

    protected virtual void OnOverrideRead(CommunicationMessage message)
    {
        // Only an exact match with the constant counts as enabled; any other byte gives false.
        bool overrideState = message.Data[ConstantTable.vc(1)] == ConstantTable.vc(1);

        AppendOverrideRow(overrideState);
    }

    #region Command feature

    internal virtual void ApplyOverride(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        QueueAction(() => WriteOverrideEntry(overrideEnabled, node), FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantTable.vc(3), node);
    }

    protected virtual void WriteOverrideEntry(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.vc(0)];

        // The flag is sent as one of two constant byte values.
        data[ConstantTable.vc(1)] = (byte)(overrideEnabled ? ConstantTable.vc(1) : ConstantTable.vc(0));

        WriteCommandEntry((ushort)ConstantTable.vc(100), (byte)ConstantTable.vc(109), data, node, ConstantTable.vc(0) != 0);
    }

    #endregion

    /// <summary>
    /// Shared by the read callback and subclasses to store a decoded flag.
    /// </summary>
    protected void AppendOverrideRow(bool overrideEnabled)
    {
        object[] row = new object[ConstantTable.vc(0)];
        row[ConstantTable.vc(1)] = overrideEnabled;

        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(row);
    }
}
