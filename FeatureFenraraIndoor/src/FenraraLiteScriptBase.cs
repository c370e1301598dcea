/*
 * Base for FENRARA Lite scripts. Its constructor registers an empty table named after the enabled
 * item, which subclasses fill and clear.
 */
using System.Data;
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class FenraraLiteScriptBase : FeatureScript
{
    protected FenraraLiteScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        // Create data table
        DataTable table = new DataTable(FeatureSet.FenraraLite.Enabled);
        // Rows added by subclasses carry one bool each to match this single column.
        table.Columns.Add(FeatureSet.FenraraLite.Enabled, typeof(bool));

        // Add data table to collection
        this.FeatureData.Add(FeatureSet.FenraraLite.Enabled, table);
    }

    internal abstract void ReadEnabledFromDevice(NetworkNode node);
    internal abstract void WriteEnabledToDevice(bool enabled, NetworkNode node);
}
