/*
 * Keeps a node's override flag as a one-column boolean table in FeatureData. Refresh and set both
 * empty that table and then queue a read or a write through QueueAction. The read reply goes to
 * OnMemoryBankRead, which appends one row holding the flag.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

internal class DynadimOverrideController : DynadimScriptFeature
{  
    internal DynadimOverrideController (ICommunicationManager commManager) : base(commManager) 
    {
        DataTable dynadimmerLEDFacilityDataTable = new DataTable(FeatureSet.Dynadim.Override);
 
        FeatureData.Add(FeatureSet.DynadimLed.Override, dynadimmerLEDFacilityDataTable);

        dynadimmerLEDFacilityDataTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
    }

    internal void RefreshOverride(NetworkNode node) 
    {
        // Emptying first leaves the table without rows until the queued read's reply adds the new
        // value.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => ReadOverrideMemoryBank(node), 
                    FeatureSet.Dynadim.Override,
                    ReadWriteStatus.Reading,
                    node);
    }

    internal virtual void SetOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueAction(() => WriteOverrideCommand(overrideEnabled, node), 
                    FeatureSet.Dynadim.Override,
                    ReadWriteStatus.Writing,
                    node);
    }

    virtual protected void OnMemoryBankRead(CommunicationMessage message)
    {
        // Only the second data byte counts, and only the value 1 means enabled, so a byte of 2
        // gives false.
        bool overrideEnabled = message.Data[1] == 1;

     
        AddOverrideRow(overrideEnabled);
    }

    virtual protected void ReadOverrideMemoryBank(NetworkNode node)
    {
        ReadMemoryBank(0x5F, 0x1E, 0x00, OnMemoryBankRead, node);
    }

    virtual protected void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        // The first byte stays zero. The second holds 1 or 0, the same position the read path
        // checks.
        byte[] data = new byte[2];
        data[1] = overrideEnabled ? (byte)1 : (byte)0;
        WriteCommandEntry(0x0060,
                          0x69,
                          data, 
                          node,
                          true);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(new object[] { overrideEnabled });
    }


}
