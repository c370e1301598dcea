/*
 * Reads and writes a single on/off flag on a network node, adding its own table beside the
 * resistance table the base class sets up. Each public call empties the flag's table and queues
 * the device work, and a read reply reaches Sensor, which adds one row.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class EnabledFeature : ResistanceFeature
{
    internal EnabledFeature(ICommunicationManager commManager) : base(commManager)
    {
        var table = new DataTable(FeatureSet.FenraraIndoor.FeatureId);

        table.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));

        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, table);
    }

    internal void ReadEnabledFeature(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => ReadEnabledFromDevice(node), FeatureSet.FenraraIndoor.Enabled,
            ReadWriteStatus.Read, node);
    }

    internal void WriteEnabledFeature(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledToDevice(enabled, node), FeatureSet.FenraraIndoor.Enabled,
            ReadWriteStatus.Write, node);
    }

    private void ReadEnabledFromDevice(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.tb(29), (byte)ConstantLookup.tb(33), 1, Sensor, node);
    }

    private void WriteEnabledToDevice(bool enabled, NetworkNode node)
    {
        // The flag is sent as one byte: 1 for true, 0 for false.
        var set = new[] { (byte)(enabled ? 1 : 0) };

        // The bank is unlocked before the write and locked again after it, the same sequence the
        // base class uses for resistance values.
        UnlockMemoryBank((ushort)ConstantLookup.tb(29), node);

        WriteMemoryBank((ushort)ConstantLookup.tb(29), (byte)ConstantLookup.tb(33), set, node);

        LockMemoryBank((ushort)ConstantLookup.tb(29), node);
    }

    private void Sensor(CommunicationMessage message)
    {
        // Any byte other than 1 reads back as false.
        var enabled = message.Data[0] == 1;

        var fd = FeatureData[FeatureSet.FenraraIndoor.Enabled];

        fd.Rows.Add(enabled);
    }
}
