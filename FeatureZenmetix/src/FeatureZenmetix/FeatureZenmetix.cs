using System;
using System.Data;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using CommLayer;
using Utility;

namespace FeatureZenmetix
{
    /// <summary>
    /// The plugin for the feature.
    /// </summary>
    public class FeatureZenmetix : IFeaturePlugin
    {
        /// <summary>
        /// The feature ID. Get from Utility.
        /// </summary>
        public string FeatureId => FeatureSet.Zenmetix.FeatureId;

        /// <summary>
        /// Create the correct script for the script ID.
        /// </summary>
        /// <param name="scriptId">
        /// Script ID to identify the script.
        /// </param>
        /// <param name="commManager">
        /// Used to send things to the Miniserver or get data from it.
        /// </param>
        /// <param name="specialParametersObject">
        /// Some Special Parameters for the script.
        /// </param>
        /// <returns>
        /// The script or null if no matching script was found.
        /// </returns>
        public FeatureScript GetScript(
            string scriptId,
            ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            // Only one script ID is recognised. Any other ID, including null, returns null, so
            // callers must handle a missing script.
            if (scriptId == StringLookup.pa(19894))
            {
                return new LightingOutputController(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets the feature view model of this feature.
        /// </summary>
        /// <param name="featureVersion">
        /// Contains the version of the Feature which should be created.
        /// </param>
        /// <param name="featureId">
        /// Used if there is a second instance of the view model. Not used yet.
        /// </param>
        /// <param name="readableName">
        /// Used if there is a second instance of the view model. Not used yet.
        /// </param>
        /// <param name="specialParametersObject">
        /// Possible parameters for the view model. Not used yet.
        /// </param>
        /// <returns>
        /// Returns the feature view model.
        /// </returns>
        public FeatureViewModel GetViewModel(
            int featureVersion,
            string featureId = null,
            string readableName = null,
            object specialParametersObject = null)
        {
            // featureId, readableName and specialParametersObject are ignored. The view model
            // always gets the Zenmetix ID and short name, and only the version varies.
            return new ZenmetixViewModel(
                FeatureSet.Zenmetix.FeatureId,
                FeatureSet.Zenmetix.ShortName,
                featureVersion);
        }

        /// <summary>
        /// Left empty, so nothing from the device properties or the read node reaches the view
        /// model here.
        /// </summary>
        public void InitializeViewModel(
            IDeviceProperties properties,
            FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(
            FeatureViewModel viewModel,
            IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            // featureSet and privilegesData are not passed on to the handler.
            return new ZenmetixDataHandler(viewModel);
        }
    }
}

internal class ZenmetixFeatureConversion : IFeatureConversion
{
    public bool ConversionPossible(
        FeatureData data,
        int targetVersion)
    {
        // The results of this branch and the next come from constants alone, not from the stored
        // data.
        if (data.FeatureVersion > ConstantLookup.pd(0)
            && targetVersion == ConstantLookup.pd(0))
        {
            return ConstantLookup.pd(1) != 0;
        }

        if (data.FeatureVersion < ConstantLookup.pd(0))
        {
            return ConstantLookup.pd(1) != 0;
        }

        // For all other versions the answer depends only on whether the stored version exceeds
        // pd(2). targetVersion is not consulted here.
        return (data.FeatureVersion > ConstantLookup.pd(2) ? 1 : 0) ==
            ConstantLookup.pd(1);
    }

    public void ConvertData(
        FeatureData data,
        int targetVersion,
        System.Collections.Generic.List<string> warnings)
    {
        // Only upgrades change anything. Equal or downgrade targets leave the data untouched and
        // add no warnings.
        if (data.FeatureVersion < targetVersion)
        {
            if (data.FeatureVersion == ConstantLookup.pd(0)
                && targetVersion > ConstantLookup.pd(0))
            {
                ConvertVersionOneToTwo(data);
            }
        }
    }

    private static void ConvertVersionOneToTwo(FeatureData data)
    {
        // The version is set before the items are read. If a lookup or cast below throws, the data
        // is left marked with the new version but still holding the old items.
        data.FeatureVersion = ConstantLookup.pd(2);
        var activeData = data.ItemData[
            FeatureSet.Zenmetix.ActiveDimLevel];
        // The stored cell must hold a boxed double, or the cast throws. Convert.ToInt32 rounds to
        // the nearest whole number with halves going to even, so 2.5 becomes 2 and 3.5 becomes 4.
        // It throws OverflowException if the scaled value is outside the Int32 range.
        var activeDimLevel = Convert.ToInt32(
            ((double)activeData.FeatureData.Rows[ConstantLookup.pd(1)][
            FeatureSet.Zenmetix.ActiveDimLevel]) *
            ConstantLookup.vj(0));
        var inactiveData = data.ItemData[
            FeatureSet.Zenmetix.InactiveDimLevel];
        var inactiveDimLevel = Convert.ToInt32(
            ((double)inactiveData.FeatureData.Rows[ConstantLookup.pd(1)][
            FeatureSet.Zenmetix.InactiveDimLevel]) *
            ConstantLookup.vj(0));
        // Both values are read before removal, because the old items are their only source.
        data.ItemData.Remove(FeatureSet.Zenmetix.ActiveDimLevel);
        data.ItemData.Remove(FeatureSet.Zenmetix.InactiveDimLevel);
        // The items are rebuilt instead of edited, since a column's type cannot be changed once
        // its table holds rows. The new single column holds int.
        var activeDimLevelTable = 
            new DataTable(FeatureSet.Zenmetix.ActiveDimLevel);
        activeDimLevelTable.Columns.Add(
            FeatureSet.Zenmetix.ActiveDimLevel,
            typeof(int));
        // The array length and index come from constants and must match the table's single column.
        var activeRow = new object[ConstantLookup.pd(0)];
        activeRow[ConstantLookup.pd(1)] = activeDimLevel;
        activeDimLevelTable.Rows.Add(activeRow);
        var activeFeatureItemData = new FeatureItemData();
        activeFeatureItemData.ItemName = 
            FeatureSet.Zenmetix.ActiveDimLevel;
        activeFeatureItemData.FeatureData = activeDimLevelTable;
        // The key is the one just removed, so this Add cannot hit a duplicate.
        data.ItemData.Add(
            activeFeatureItemData.ItemName,
            activeFeatureItemData);
        var inactiveDimLevelTable = 
            new DataTable(FeatureSet.Zenmetix.InactiveDimLevel);
        inactiveDimLevelTable.Columns.Add(
            FeatureSet.Zenmetix.InactiveDimLevel,
            typeof(int));
        var inactiveRow = new object[ConstantLookup.pd(0)];
        inactiveRow[ConstantLookup.pd(1)] = inactiveDimLevel;
        inactiveDimLevelTable.Rows.Add(inactiveRow);
        var inactiveFeatureItemData = new FeatureItemData();
        inactiveFeatureItemData.ItemName = 
            FeatureSet.Zenmetix.InactiveDimLevel;
        inactiveFeatureItemData.FeatureData = inactiveDimLevelTable;
        data.ItemData.Add(
            inactiveFeatureItemData.ItemName,
            inactiveFeatureItemData);
    }
}
