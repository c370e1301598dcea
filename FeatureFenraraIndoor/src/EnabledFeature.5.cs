using System;
using System.Linq;
using System.Data;


/// <summary>
/// Adds the status-LED flag on top of the resistance feature; both tables live in the same
/// FeatureData.
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    internal EnabledFeature(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    {
        // status indication initialization
        {
            // Status indication
            var tableStatusIndication = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
            {
                tableStatusIndication.Columns.Add(Utility.FeatureSet.FenraraIndoor.Enabled, typeof(Boolean));
            }
            this.FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Enabled, tableStatusIndication);
        }
    }

    /// <summary>
    /// Clears only rows, keeping the Boolean column, so the callback can add the fresh value.
    /// </summary>
    internal void RequestEnabled(NetworkLayout.NetworkNode node)
    {
        // data tables should be emptied
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => ReadLEDEnabled(node), Utility.FeatureSet.FenraraIndoor.Enabled, CommLayerInterface.ReadWriteStatus.SingleRead, node);
    }

    internal void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // data tables should be emptied
        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() => WriteLEDEnabled(enabled, node), Utility.FeatureSet.FenraraIndoor.Enabled, CommLayerInterface.ReadWriteStatus.SingleWrite, node);
    }

    #region PRIVATE CONCRETE FUNCTIONS TO READ / WRITE 


    /// <summary>   
    /// A concrete device specific implementation for reading the LED enabled state 
    /// </summary>  
    /// <param name="node">The node to read.</param>  
    private void ReadLEDEnabled(NetworkLayout.NetworkNode node)
    {

        int bankLED = IntTable.tb(35);
        // The same table value serves as the LED bank length and as the "enabled" byte value, so
        // changing that entry changes both.
        int length = IntTable.tb(0);

        // read LED memory bank
        ReadMemoryBank((UInt16)IntTable.tb(31), (byte)bankLED, (byte)length, new Action<CommLayerInterface.CommunicationMessage>(ReadLedEnabledCB), node);
    }



    /// <summary>   
    /// A concrete device specific implementation for writing the LED enabled state 
    /// </summary>  
    /// <param name="enabled">Whether the LED is enabled.</param>  
    /// <param name="node">The node to write.</param>  
    private void WriteLEDEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        UInt16 meter = (UInt16)IntTable.tb(31);

        Byte bankLED = (Byte)IntTable.tb(35);
        Byte[] dataToWrite = new Byte[IntTable.tb(0)];
        // Only the first byte of the buffer carries the flag; any further bytes stay zero.
        dataToWrite[IntTable.tb(2)] = (byte)(enabled ? IntTable.tb(0) : IntTable.tb(2));


        // unlock bank
        UnlockMemoryBank(meter, node);


        // write bank
        WriteMemoryBank(meter, bankLED, dataToWrite, node);



        // lock bank LED
        LockMemoryBank(meter, node);
    }

    /// <summary>
    /// Any first byte other than the "enabled" value is reported as disabled, so unexpected values
    /// read as false.
    /// </summary>
    private void ReadLedEnabledCB(CommLayerInterface.CommunicationMessage message)
    {
        // read bool value from memory bank (first byte)
        var output = (message.Data[IntTable.tb(2)] == IntTable.tb(0));

        FeatureData[Utility.FeatureSet.FenraraIndoor.Enabled].Rows.Add(new object[] { output });
    }
    #endregion

}
