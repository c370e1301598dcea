/*
 * Reads and writes a one-byte on/off flag at the inherited ADDR in the node's general memory bank.
 * Each call clears the Enabled table and then queues an action. A read fills the table through
 * ReceiveResponse, and a write unlocks the bank, writes, and locks it again.
 */
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using System.Data;
using Utility;

/// <summary>
/// "FenraraIndoor_Enabled" is used to enable or disable the FENRARA module.
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    internal EnabledFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Kept under its own key, beside the Resistance table that the base constructor adds.
        DataTable featureData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        featureData.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, featureData);
    }

    internal void RequestEnabled(NetworkNode node)
    {
        // Clearing first keeps the table empty until the reply arrives, so no stale value is read
        // back.
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => ReadMemoryBank(ADDR_MEMBANK_GENERAL, ADDR, 1, ReceiveResponse, node),
            FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.RequestSent, node);
    }

    internal void ApplyEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabled(enabled, node),
            FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.RequestAccepted, node);
    }

    void WriteEnabled(bool enabled, NetworkNode node)
    {
        // A value of true becomes 0x01, and false becomes 0x00.
        byte[] toWrite = new[] { (byte)(enabled ? 0x01 : 0x00) };

        UnlockMemoryBank(ADDR_MEMBANK_GENERAL, node);
        WriteMemoryBank(ADDR_MEMBANK_GENERAL, ADDR, toWrite, node);
        LockMemoryBank(ADDR_MEMBANK_GENERAL, node);
    }

    void ReceiveResponse(CommunicationMessage message)
    {
        // Only 0x01 counts as enabled, so any other byte, such as 0x02, gives false.
        bool status = message.Data[0] == 0x01;
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(status);
    }
}
