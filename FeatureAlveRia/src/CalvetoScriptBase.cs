using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;

/// <summary>
/// <para>
/// <b>Description:</b><br />
/// This CalvetoScriptBase is an abstract class as the CALVETO script itself doesn't deal with sending or receiving network
/// messages. It only defines the methods for operations like QueueRead & QueueWrite.
/// The sending and the message processing methods are implemented in the sub classes.
/// </para>
/// </summary>
internal abstract class CalvetoScriptBase : FeatureScript
{
    #region Constructor
    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Base constructor of the CalvetoScriptBase which passes the ICommunication Manager to the base script which
    /// effectively is Feature Script and prepares the data table for the CALVETO.
    /// </para>
    /// </summary>
    /// <param name="commManager">
    /// <b>commManager</b> of type ICommunicationManager.<br />
    /// Communications manager which provides the reference to the CALVETO script to use the communication methods.
    /// </param>
    protected CalvetoScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        #region data table initialization
        // The table is created once per script instance; QueueRead and QueueWrite only clear it,
        // so its column stays in place across reads and writes.
        DataTable calvetoDataTable = new DataTable(FeatureSet.Calveto.Value);
        calvetoDataTable.Columns.Add(FeatureSet.Calveto.Value, typeof(int));
        #endregion

        // The data handler reads this table by the same key and column name, so all three must
        // stay FeatureSet.Calveto.Value.
        FeatureData.Add(FeatureSet.Calveto.Value, calvetoDataTable);
    }

    #endregion

    #region Protected abstract methods

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method to send the command for read purpose. This is called from the action queued by QueueRead.
    /// </para>
    /// </summary>
    /// <param name="node">
    /// <b>node</b> of type NetworkNode.<br />
    /// Network node with the physical address of the device to which the message is sent.
    /// </param>
    protected abstract void ExecuteNodeAction(NetworkNode node);

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method to send the command for write purpose. This is called from the action queued by QueueWrite.
    /// </para>
    /// </summary>
    /// <param name="value">
    /// <b>value</b> of type int.<br />
    /// Value for the CALVETO.
    /// </param>
    /// <param name="node">
    /// <b>node</b> of type NetworkNode.<br />
    /// Network node with the physical address of the device to which the message is sent.
    /// </param>
    protected abstract void ExecuteValueAction(int value, NetworkNode node);

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method to process the message received from the connected device. This is to be implemented in the child
    /// classes which deal with the direct reading of the feature data from the connected device.
    /// </para>
    /// </summary>
    /// <param name="message">
    /// <b>message</b> of type CommunicationMessage.<br />
    /// It holds the message received from the connected device in response to sent command (or query).
    /// </param>
    protected abstract void ProcessMessage(CommunicationMessage message);

    #endregion

    #region Internal methods

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method to read the feature data from the connected device.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// In this method, we flush the previous data and call the QueueAction method to send the read request. We pass
    /// in the action which needs to be queued, the name of the feature, the type of the query to be Read and the
    /// network node containing the physical address info.
    /// </para>
    /// </summary>
    /// <param name="node"><see cref="NetworkNode"/> node for which Calveto value has to be read</param>
    internal void QueueRead(NetworkNode node)
    {
        //Flush previous data(if any) before starting reading.
        FeatureData[FeatureSet.Calveto.Value].Clear();

        // The node is captured by the delegate, so the read goes to the node given here even if
        // the action runs later.
        QueueAction(delegate
        {
            ExecuteNodeAction(node);

        }, FeatureSet.Calveto.Value, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Method to write the feature data to the connected device.
    /// </para>
    /// <para>
    /// <b>Implementation notes:</b><br />
    /// This is very similar to the QueueRead with just the status of the read-write action set as write. A negative
    /// value is rejected with an argument exception.
    /// </para>
    /// </summary>
    /// <param name="CALVETOValue">Value of Calveto value to be written to the device.</param>
    /// <param name="node"><see cref="NetworkNode"/> for node to which Calveto value has to be written.</param>
    internal void QueueWrite(int CALVETOValue, NetworkNode node)
    {
        // Only negative values are rejected; zero and every positive int pass, and the check runs
        // before the table is cleared, so a rejected write leaves earlier data in place.
        if (CALVETOValue < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      "CALVETO value", "value range"));
        }

        //Flush previous data(if any) before starting writing.
        FeatureData[FeatureSet.Calveto.Value].Clear();

        // Clearing before queuing means any row seen after this comes from this request, not from
        // an earlier one.
        QueueAction(delegate
        {
            ExecuteValueAction(CALVETOValue, node);

        }, FeatureSet.Calveto.Value, ReadWriteStatus.Write, node);

    }

    #endregion

    #region Protected methods

    /// <summary>
    /// <para>
    /// <b>Description:</b><br />
    /// Adds the given Calveto value as a row to the CALVETO data table.
    /// </para>
    /// </summary>
    /// <param name="CALVETOValue">Calveto value to be stored.</param>
    protected void AddValueRow(int CALVETOValue)
    {
        // Rows are appended, not replaced; since readers take only row 0, a second add in the same
        // request is never read.
        DataRowCollection calvetoTable = FeatureData[FeatureSet.Calveto.Value].Rows;
        calvetoTable.Add(CALVETOValue);
    }


    #endregion
}
