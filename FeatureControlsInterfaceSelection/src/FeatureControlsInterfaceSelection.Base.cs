/*
 * Sets up the feature's data store with two tables: one with a single Interfaces-typed column for
 * the selected interface, and an empty one for values. Subclasses add their read results through a
 * helper.
 */
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;
using CommLayer;
using FeatureControlsInterfaceSelection;

internal abstract class InterfaceSelectionFeatureBase : FeatureScript
{
    internal InterfaceSelectionFeatureBase(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable tableControlsInterface = new();
        DataTable tableSelectedInterface = new();
        tableSelectedInterface.Columns.Add(FeatureSet.ControlsInterfaceSelection.SelectedInterface,
            typeof(Interfaces));
        FeatureData.Add(FeatureSet.ControlsInterfaceSelection.SelectedInterface, tableSelectedInterface);
        FeatureData.Add(FeatureSet.ControlsInterfaceSelection.Values, tableControlsInterface);
    }

    protected void AddSelectedInterfaceRow(Interfaces selectedInterface)
    {
        // Each call adds one more row, so callers clear the table first when they want to keep a
        // single result.
        FeatureData[FeatureSet.ControlsInterfaceSelection.SelectedInterface].Rows.Add(selectedInterface);
    }
}
