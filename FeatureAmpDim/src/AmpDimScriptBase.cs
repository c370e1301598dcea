using System.Data;

using CommLayer;

using FeatureGenerics.Scripts;

using NetworkLayout;

using Utility;

/// <summary>
/// Encapsulates functionalities related to feature AMP DIM.
/// </summary>
internal abstract class AmpDimScriptBase : FeatureScript
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AmpDimScriptBase" /> class.
    /// </summary>
    /// <param name="commManager">The communication manager instance.</param>
    protected AmpDimScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        // The column order here must match the order of the array in AddValuesRow, because rows
        // are filled by position.
        DataTable table = new DataTable(FeatureSet.AmpDim.Values);
        table.Columns.Add(FeatureSet.AmpDim.StartVoltage, typeof(int));
        table.Columns.Add(FeatureSet.AmpDim.StopVoltage, typeof(int));
        table.Columns.Add(FeatureSet.AmpDim.StartLevel, typeof(int));
        table.Columns.Add(FeatureSet.AmpDim.StopLevel, typeof(int));

        // The table is stored under the same key that AddValuesRow uses to find it, so this must
        // run before any row is added.
        this.FeatureData.Add(FeatureSet.AmpDim.Values, table);
    }

    /// <summary>
    /// Processes the given network node.
    /// </summary>
    /// <param name="node">The network node.</param>
    internal abstract void ProcessNode(NetworkNode node);

    /// <summary>
    /// Processes the given network node with the given voltages and levels.
    /// </summary>
    /// <param name="startVoltage">The start voltage.</param>
    /// <param name="stopVoltage">The stop voltage.</param>
    /// <param name="startlevel">The start level.</param>
    /// <param name="stopLevel">The stop level.</param>
    /// <param name="node">The network node.</param>
    internal abstract void ProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node);

    /// <summary>
    /// Called to process the given network node.
    /// </summary>
    /// <param name="node">The network node.</param>
    protected abstract void OnProcessNode(NetworkNode node);

    /// <summary>
    /// Called to process the given network node with the given voltages and levels.
    /// </summary>
    /// <param name="startVoltage">The start voltage.</param>
    /// <param name="stopVoltage">The stop voltage.</param>
    /// <param name="startlevel">The start level.</param>
    /// <param name="stopLevel">The stop level.</param>
    /// <param name="node">The network node.</param>
    protected abstract void OnProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node);

    /// <summary>
    /// Adds a row of values to the feature data table.
    /// </summary>
    /// <param name="startVoltage">The start voltage.</param>
    /// <param name="stopVoltage">The stop voltage.</param>
    /// <param name="startlevel">The start level.</param>
    /// <param name="stopLevel">The stop level.</param>
    protected void AddValuesRow(int startVoltage, int stopVoltage, int startlevel, int stopLevel)
    {
        DataRowCollection rows = this.FeatureData[FeatureSet.AmpDim.Values].Rows;
        // Each call appends a new row and never replaces one, so processing the same node twice
        // leaves two rows. Every value is an int, which matches the int column types.
        rows.Add(new object[] { startVoltage, stopVoltage, startlevel, stopLevel });
    }
}
