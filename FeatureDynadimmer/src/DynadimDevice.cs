/*
 * Reads and writes a device's Dynadim override flag and keeps the latest value in a one-column
 * boolean table in FeatureData. A public call clears that table and passes the device step to
 * QueueAction, tagged Reading or Writing. A read asks for one byte, and its reply is decoded into
 * a row. A write sends one inverted byte: 0 means enabled.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using System.Data;

internal class DynadimDevice : DynadimFeature
{
    internal DynadimDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        //Dynadim
        DataTable dynadimData = new DataTable(FeatureSet.Dynadim.Override); //The name of the table is the feature name for this file.
        // The table is stored under the same key as its name and its single column, so every
        // lookup uses one constant.
        FeatureData.Add(FeatureSet.Dynadim.Override, dynadimData);
        dynadimData.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
    }

    #region Interface Functions
    #region Read Dynadim override
    #region Public interface function
    /// <summary>
    /// Reads whether the Dynadim override is enabled.
    /// </summary>
    /// <param name="node"></param>
    internal void ApplyOverrideToNode(NetworkNode node)
    {
        //Update feature data
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        //Read
        QueueAction(delegate
        {
            // The table is cleared before the read is queued, so after the reply it holds only the
            // newly read value.
            ReadOverrideBank(node);
        }, FeatureSet.Dynadim.Override, ReadWriteStatus.Reading, node);
    }
    #endregion

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        // Requests a length of 1 byte at the overrideable parameter, with OnOverrideReadReply as
        // the reply handler.
        base.ReadMemoryBank(
            (ushort)Dynadim.dynaDimReadgetparams,
            (byte)Dynadim.dyna_get_params_overrideable,
            (byte)1,
            OnOverrideReadReply,
            node);
    }

    protected virtual void OnOverrideReadReply(CommunicationMessage message)
    {
        // A device byte of 0 means enabled; any other value, such as 1, means disabled. The reply
        // must carry at least one data byte.
        bool overrideEnabled = (message.Data[0] == 0);
        AddOverrideRow(overrideEnabled);
    }
    #endregion

    #region Write Dynadim override
    #region Public interface function
    /// <summary>
    /// Writes the Dynadim override enable/disable.
    /// </summary>
    internal virtual void ApplyOverrideState(bool overrideEnabled, NetworkNode node)
    {
        //Update feature data
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        //Write
        QueueAction(delegate
        {
            WriteOverrideCommand(overrideEnabled, node);
        }, FeatureSet.Dynadim.Override, ReadWriteStatus.Writing, node);
    }
    #endregion

    protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
    {
        // This mirrors the read decoding: true is sent as 0 and false as 1.
        byte[] data = new byte[1] { overrideEnabled ? (byte)0 : (byte)1 };
        WriteCommandEntry((ushort)Dynadim.dynaDimWriteOverride, //ushort parameterID,
                          (byte)Dynadim.dynaDimRequestSetParam, //byte requestType,
                          data, //byte[] data,
                          node,//NetworkNode destNode, 
                          true);//bool queueAction 
    }
    #endregion

    #region Update Feature Data
    protected void AddOverrideRow(bool overrideEnabled)
    {
        // Each reply adds one row holding a single boolean.
        FeatureData[FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
    }
    #endregion
    #endregion
}
