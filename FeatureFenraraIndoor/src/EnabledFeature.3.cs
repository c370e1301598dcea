/*
 * Adds a boolean enabled flag on top of the resistance feature. Reading queues a one-byte memory
 * bank read, and its handler stores the flag as a row. Writing queues an unlock, a one-byte write
 * and a lock of the same bank. Both paths clear the flag table first, so it holds only the latest
 * result.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

internal class EnabledFeature : ResistanceFeature
{
    internal EnabledFeature(ICommunicationManager commManager) : base(commManager)
    {
        // The table is stored in FeatureData under the Enabled name, beside the resistance table
        // that the base constructor adds.
        var dataTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);

        dataTable.Columns.Add(Utility.FeatureSet.FenraraIndoor.Enabled, typeof(bool));

        FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Enabled, dataTable);
    }

    internal void ReadEnabled(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => ParseCalibrationMessage(node), Utility.FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.VerifyAfterStabilization, node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => WriteCalibrationStatus(enabled, node), Utility.FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.VerifyAfterWrite, node);
    }

    private void ParseCalibrationMessage(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.Get(31), (byte)ConstantProvider.Get(35), 1,
            OnCalibrationHandler, node);
    }

    private void WriteCalibrationStatus(bool enabled, NetworkNode node)
    {
        var reg = new byte[1];
        // True is encoded as 1 and false as 0, matching what the read handler treats as enabled.
        reg[0] = (byte)(enabled ? 1 : 0);

        UnlockMemoryBank((ushort)ConstantProvider.Get(31), node);
        WriteMemoryBank((ushort)ConstantProvider.Get(31), (byte)ConstantProvider.Get(35), reg, node);
        LockMemoryBank((ushort)ConstantProvider.Get(31), node);
    }

    private void OnCalibrationHandler(CommunicationMessage cMessage)
    {
        // Only a byte of exactly 1 reads as enabled; 0 or any other value yields false.
        var enabled = cMessage.Data[0] == 1;
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }
}
