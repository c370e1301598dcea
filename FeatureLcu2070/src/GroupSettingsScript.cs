/*
 * Keeps four colour group settings in single-column byte tables and queues device reads and writes
 * for them, while subclasses do the actual memory access. QueueReadGroup empties the tables and
 * then queues QueueMemBank, which the subclass uses to fill them again. QueueWriteGroup queues
 * WriteGroup with the caller's bytes. Both use the same GroupValues key and differ only in read or
 * write status.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Utility.FeatureSet;

abstract class GroupSettingsScript : FeatureScript
{
    protected GroupSettingsScript(ICommunicationManager commManager) : base(commManager)
    {
        //Initialize Group ID's data structure.
        DataTable RedTable = new DataTable(Lcu2070.RedGroupSettings);
        // Each table's single column has the same name as the table, and FeatureData uses that
        // name as its key, so one constant names the table, its column and its key.
        RedTable.Columns.Add(Lcu2070.RedGroupSettings, typeof(byte));
        FeatureData.Add(Lcu2070.RedGroupSettings, RedTable);
        DataTable PurpleTable = new DataTable(Lcu2070.PurpleGroupSettings);
        PurpleTable.Columns.Add(Lcu2070.PurpleGroupSettings, typeof(byte));
        FeatureData.Add(Lcu2070.PurpleGroupSettings, PurpleTable);
        DataTable GreenTable = new DataTable(Lcu2070.GreenGroupSettings);
        GreenTable.Columns.Add(Lcu2070.GreenGroupSettings, typeof(byte));
        FeatureData.Add(Lcu2070.GreenGroupSettings, GreenTable);
        DataTable YellowTable = new DataTable(Lcu2070.YellowGroupSettings);
        YellowTable.Columns.Add(Lcu2070.YellowGroupSettings, typeof(byte));
        FeatureData.Add(Lcu2070.YellowGroupSettings, YellowTable);
    }

    internal void QueueReadGroup(NetworkNode node)
    {//Clears the group tables and queues the read from the device.
        // The tables are cleared first because each read adds a new row to every table, so
        // repeated reads would otherwise pile up rows from older reads.
        FeatureData[Lcu2070.RedGroupSettings].Clear();
        FeatureData[Lcu2070.PurpleGroupSettings].Clear();
        FeatureData[Lcu2070.GreenGroupSettings].Clear();
        FeatureData[Lcu2070.YellowGroupSettings].Clear();
        QueueAction(() => QueueMemBank(node), Lcu2070.GroupValues, ReadWriteStatus.Read, node);
    }
    /// <summary>
    /// Pushes the Read form the device memory
    /// to the PC application DataTables
    /// </summary>
    /// <param name="node"></param>
    protected abstract void QueueMemBank(NetworkNode node);

    internal void QueueWriteGroup(byte[] data, NetworkNode node)
    {
        //standard setup of Queue, write, lock, command entry
        QueueAction(() => WriteGroup(data, node), Lcu2070.GroupValues, ReadWriteStatus.Write, node);
    }
    protected abstract void WriteGroup(byte[] data, NetworkNode node);
}
