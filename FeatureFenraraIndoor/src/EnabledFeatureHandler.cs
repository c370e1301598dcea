using System;
using System.Data;
using FeatureGenerics;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;

/// <summary>
/// Adds the on/off flag on top of the resistance and beta handling. The flag is kept in its own
/// table under the Enabled key.
/// </summary>
internal class EnabledFeatureHandler : ResistanceFeatureHandler
{
    /// <summary>
    /// The base constructor has already registered the Resistance table. This adds a second,
    /// separate entry, so the two features are cleared and filled independently.
    /// </summary>
    internal EnabledFeatureHandler(ICommunicationManager commManager)
        : base(commManager)
    {
        // Initialize dataTable to store data for the feature
        DataTable dataTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        dataTable.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));

        // Read and write paths use this key to clear and fill the Enabled table.
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, dataTable);
    }

    /// <summary>
    /// This method refreshes the feature to reflect the reality of the node
    /// </summary>
    /// <param name="node">Node for which the feature must be refreshed</param>
    internal void ResetEnabledStatus(NetworkNode node)
    {
        // Clear Enabled property
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        //Read value for enable FENRARA Indoor bank
        QueueAction(() => ReadTagSimEnabledBank(node), FeatureSet.FenraraIndoor.Enabled, (ReadWriteStatus)ConstantTable.tb(3), node);
    }

    /// <summary>
    /// This method updates the enabled properties for the node.
    /// </summary>
    /// <param name="enabled">Value to assign to enabled</param>
    /// <param name="node">Node to which the request must be sent</param>
    internal void SetEnabledStatus(bool enabled, NetworkNode node)
    {
        // Clear Enabled data from dataTable as we must override the details with new data
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        // Update enabled property
        QueueAction(() => WriteTagSimEnabledBank(enabled, node), FeatureSet.FenraraIndoor.Enabled, (ReadWriteStatus)ConstantTable.tb(1), node);
    }

    /// <summary>
    /// This method sends command to read 
    /// Tag Simulation Enabled Bank and 
    /// updates data back to host
    /// </summary>
    /// <param name="node">Node for which the read must be sent</param>
    private void ReadTagSimEnabledBank(NetworkNode node)
    {
        // Read tag simulation enabled bank
        ReadMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(35), (byte)ConstantTable.tb(0), ReadTagSimEnabledBankResponse, node);
    }

    /// <summary>
    /// Write Tag Simulation Enabled bit to tag memory and update host
    /// </summary>
    /// <param name="enabled">Tag Sim enabled</param>
    /// <param name="node">Node to which the request must be sent</param>
    private void WriteTagSimEnabledBank(bool enabled, NetworkNode node)
    {
        // Convert properties to byte format
        byte[] enabledBit = new byte[ConstantTable.tb(0)];
        // The flag is sent as a one-byte buffer. True and false map to the same two constants that
        // the read callback compares against.
        enabledBit[ConstantTable.tb(2)] = (byte)(enabled ? ConstantTable.tb(0) : ConstantTable.tb(2));

        // Write value for Enabled Tag Simulation bank
        UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
        // The write is placed between unlock and lock, as in the resistance write, so the bank
        // ends up locked.
        WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(35), enabledBit, node);
        LockMemoryBank((ushort)ConstantTable.tb(31), node);
    }

    /// <summary>
    /// Callback after reading Tag Simulation Enable bank
    /// </summary>
    /// <param name="message">Response from commLayer</param>
    private void ReadTagSimEnabledBankResponse(CommunicationMessage message)
    {
        // Only the exact value written for true reads back as enabled. Any other byte, including
        // unexpected ones, is reported as false.
        bool enableCheck = message.Data[ConstantTable.tb(2)] == ConstantTable.tb(0);

        // Add the data to the datatable
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(new object[] { enableCheck });
    }
}
