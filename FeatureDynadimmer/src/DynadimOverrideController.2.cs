/*
 * Reads and writes a node's Dynadim override flag through queued bus actions, keeping the result
 * as a bool row in a feature table. Both paths first clear that table and then queue work against
 * the node; a read's completion callback decodes the reply and appends the value.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

class DynadimOverrideController : DynadimFeature
{

    internal DynadimOverrideController(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable table1 = new DataTable(FeatureSet.Dynadim.Override);
        table1.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));

        FeatureData.Add(Utility.FeatureSet.DynadimLed.Override, table1);
    }

    internal void RequestOverrideRead( NetworkNode node)
    {
        // Clearing first leaves the table empty until the reply arrives, so readers never see the
        // previous value.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        QueueAction(() => ReadOverrideMemory(node),
            FeatureSet.Dynadim.Override, ReadWriteStatus.ReadLine, node);
        
    }

    protected virtual void ReadOverrideMemory(NetworkNode node)
    {
       

        ReadMemoryBank(99, 31, 1,
            OnOverrideReadCompleted, node);


    }

    protected virtual void OnOverrideReadCompleted(CommunicationMessage message)
    {

        // The flag is stored inverted: a zero byte means enabled, matching the encoding on the
        // write path.
        bool overrideEnabled = message.Data[(int)Bytes.One] == (byte)Values.Zero;

        StoreOverrideValue(overrideEnabled);
    }

    protected void StoreOverrideValue(bool overrideEnabled)
    {
        
            DataRowCollection rows = FeatureData[FeatureSet.Dynadim.Override].Rows;
            // Each call adds one row; because requests clear the table first, a single completed
            // read leaves one row.
            rows.Add(overrideEnabled);
        
    }
    internal virtual void WriteOverrideState(bool overrideEnabled, NetworkNode node)
    {
            FeatureData[FeatureSet.Dynadim.Override].Clear();

            QueueAction(() => WriteOverrideCommand(overrideEnabled, node),
                FeatureSet.Dynadim.Override, ReadWriteStatus.WriteLine, node);
        
    }

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        // The payload holds a single byte, at index 0.
        byte[] payload = new byte[1];
        // Inverse encoding: enabled sends Values.Zero, and disabled sends Values.One.
        payload[0] = (byte)(overrideEnabled == false ? Values.One : Values.Zero);
        int commandNumber = 109;
        
            WriteCommandEntry(100, (byte)commandNumber, payload, node, true);
                  
    }
}
