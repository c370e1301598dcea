using System.Data;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;

using Utility;

/// <summary>
/// Holds one Enabled table of bool rows and leaves the device-specific read, write and message
/// handling to derived classes.
/// </summary>
internal abstract class CodedLightScript : FeatureScript
{
    /// <summary>
    /// Creates a new instance of the class
    /// </summary>
    protected CodedLightScript(ICommunicationManager commManager) : base(commManager)
    {
        // Enabled table
        DataTable enabledTable = new DataTable(FeatureSet.CodedLight.Enabled);
        enabledTable.Columns.Add(FeatureSet.CodedLight.Enabled, typeof(bool));
        // The table is registered under the Enabled key, the same key ReadFromNode, WriteToNode
        // and AppendEnabledRow index with.
        FeatureData.Add(FeatureSet.CodedLight.Enabled, enabledTable);
    }

    #region Read Enabled

    /// <summary>
    /// Reads feature Enable state
    /// </summary>
    internal void ReadFromNode(NetworkNode node)
    {
        // Clear any old data stored
        FeatureData[FeatureSet.CodedLight.Enabled].Clear();
        // Rows are cleared before queuing, so a later reader sees only rows appended for this
        // request.
        QueueAction(() => ReadEnabledNow(node), FeatureSet.CodedLight.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Reads feature Enable state, derived class implementation straight to device
    /// </summary>
    protected abstract void ReadEnabledNow(NetworkNode node);

    #endregion

    #region Write Enabled

    /// <summary>
    /// Writes feature Enable state
    /// </summary>
    internal void WriteToNode(bool enabled, NetworkNode node)
    {
        // Clear any old data stored
        FeatureData[FeatureSet.CodedLight.Enabled].Clear();
        // The enabled value is captured by the lambda when queued, so later model changes do not
        // alter a pending write.
        QueueAction(() => OnWriteNode(enabled, node), FeatureSet.CodedLight.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Writes feature Enable state, implement straight to device
    /// </summary>
    protected abstract void OnWriteNode(bool enabled, NetworkNode node);

    #endregion

    #region Data Received to Forward Results
    /// <summary>
    /// Handles a received CommunicationMessage, implemented by the derived class
    /// </summary>
    protected abstract void ProcessMessage(CommunicationMessage message);

    /// <summary>
    /// Adds an Enable state row to the stored Enabled table
    /// </summary>
    protected void AppendEnabledRow(bool enabled)
    {
        // Rows accumulate until the next read or write clears them; consumers only read the first.
        FeatureData[FeatureSet.CodedLight.Enabled].Rows.Add(enabled);
    }
    #endregion
}
