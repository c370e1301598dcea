using CommLayerInterface;
using System.Data;
using Utility;

/// <summary>
/// Keeps a one-column boolean table of the override state; reads and writes go through the base
/// class queue with a pending status tagged by node.
/// </summary>
internal class OverrideFeatureDevice : DynadimmerFeature
{
    internal OverrideFeatureDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Dynadimmer is in LED settings
        var table = new DataTable(FeatureSet.Dynadim.Override);
        table.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
        // The table is created under the Dynadim override name but registered under the DynadimLed
        // key, so lookups by the Dynadim key only succeed if both names match.
        FeatureData.Add(FeatureSet.DynadimLed.Override, table);
    }

    internal void ReadOverrideState(NetworkLayout.NetworkNode node)
    {
        // Clearing before the queued read means the table holds only the reply row, and stays
        // empty until the reply arrives.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => ReadOverrideBank(node),
                    FeatureSet.Dynadim.Override,
                    ReadWriteStatus.ReadPending,
                    node);
    }

    internal virtual void ApplyOverride(bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        // The table is emptied on write too, so the state must be read again to show it.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => WriteOverrideCommand(overrideEnabled, node),
                    FeatureSet.Dynadim.Override, ReadWriteStatus.WritePending, node);
    }


    /// <summary>
    /// Sends a get override status request
    /// </summary>
    /// <param name="node">node to send the command to</param>
    virtual protected void ReadOverrideBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(30), (byte)ConstantTable.ug(0), OnOverrideRead, node);
    }

    /// <summary>
    /// Sends a set override status
    /// </summary>
    /// <param name="overrideEnabled">whether the override is enabled</param>
    /// <param name="node">node to send the command to</param>
    virtual protected void WriteOverrideCommand(bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        // Send the command entry
        byte[] dataToSend = new byte[ConstantTable.ug(0)];
        dataToSend[ConstantTable.ug(1)] = (overrideEnabled) ? (byte)ConstantTable.ug(1) : (byte)ConstantTable.ug(0);

        WriteCommandEntry((ushort)ConstantTable.ug(97),
            (byte)ConstantTable.ug(106), dataToSend, node, ConstantTable.ug(0) != 0);
    }

    /// <summary>
    /// Handler to deal with the reply to a get override status
    /// </summary>
    /// <param name="packet">The reply from the device</param>
    virtual protected void OnOverrideRead(CommunicationMessage packet)
    {
        // Any byte value other than the enabled value is taken as disabled.
        bool OverrideEnabled = packet.Data[ConstantTable.ug(1)] == ConstantTable.ug(1);
        AddOverrideRow(OverrideEnabled);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        // Each reply adds a row; a second reply without a clear leaves two rows.
        FeatureData[FeatureSet.Dynadim.Override].Rows
            .Add(overrideEnabled);
    }
}
