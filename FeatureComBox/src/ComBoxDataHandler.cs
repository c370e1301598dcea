/*
 * Moves the ComBox feature's ten integer settings between a view-model, a FeatureData bundle of
 * per-item DataTables, and a device script. SetFeatureData checks that every item is present,
 * copies the values into a clone of the live model when loading is allowed, then validates it.
 * GetFeatureData does the reverse, building one single-column, single-row table per item.
 * ReadConfiguration and WriteConfiguration queue node actions on the script, cast as
 * MemoryBankDevice. HandleFeatureDataReceived copies a received table row into the temporary
 * model, not the live one.
 */
using System.Data;
using System.Linq;
using FeatureComBox;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Model, TempModel, Script, FeatureId, ReadNode, WriteNode and the error and read/write helpers
/// used below are not declared here and come from FeatureDataHandlerBase.
/// </summary>
internal class ComBoxDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public ComBoxDataHandler(ComBoxViewModel viewModel)
        : base(viewModel, FeatureSet.ComBox) { }

    /// <summary>
    /// These casts throw InvalidCastException if the base holds a view-model of any other type.
    /// </summary>
    private ComBoxViewModelData ModelData { get { return (ComBoxViewModelData)Model; } }
    private ComBoxViewModelData TempModelData { get { return (ComBoxViewModelData)TempModel; } }

    /// <summary>
    /// allowLoadingEnabled is never read. When allowLoadingConfiguration is false, the clone is
    /// validated and returned with its values unchanged.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        bool isComplete = HasAllItems(data);
        // The body always returns, so this loop runs at most once and acts as an if: a bundle
        // missing even one item gives an error message and a null result.
        while ((!isComplete))
        {
            string errorMessage =
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string exceptionMessage = (null);
            InvokeErrorMessage(errorMessage, exceptionMessage);
            return (null);
        }
        // Values are written into the object returned by Clone, never into ModelData itself.
        ComBoxViewModelData modelData = (ComBoxViewModelData)ModelData.Clone();
        if ((allowLoadingConfiguration))
        {
            // Each item is read from row 0 of its own table, in the column named after the item,
            // and unboxed with (int). A table with no rows throws IndexOutOfRangeException, and a
            // stored long or string throws InvalidCastException.
            modelData.DimmingInterface.Value =
                (int)data.ItemData[FeatureSet.ComBox.DimmingInterface].FeatureData.Rows[0][FeatureSet.ComBox.DimmingInterface];
            modelData.InvalbetoLuminaire.Value =
                (int)data.ItemData[FeatureSet.ComBox.InvalbetoLuminaire].FeatureData.Rows[0][
                    FeatureSet.ComBox.InvalbetoLuminaire];
            modelData.LampTechnology.Value =
                (int)data.ItemData[FeatureSet.ComBox.LampTechnology].FeatureData.Rows[0][FeatureSet.ComBox.LampTechnology];
            modelData.LuxLumGain.Value =
                (int)
                    data.ItemData[FeatureSet.ComBox.LuxLumGain].FeatureData.Rows[0][FeatureSet.ComBox.LuxLumGain];
            modelData.NumberOfDrivers.Value =
                (int)data.ItemData[FeatureSet.ComBox.NumberOfDrivers].FeatureData.Rows[0][FeatureSet.ComBox.NumberOfDrivers];
            modelData.NumberOfLamps.Value =
                (int)data.ItemData[FeatureSet.ComBox.NumberOfLamps].FeatureData.Rows[0][FeatureSet.ComBox.NumberOfLamps];
            modelData.PhotocellOffLevel.Value =
                (int)data.ItemData[FeatureSet.ComBox.PhotocellOffLevel].FeatureData.Rows[0][FeatureSet.ComBox.PhotocellOffLevel];
            modelData.PhotocellOnLevel.Value =
                (int)data.ItemData[FeatureSet.ComBox.PhotocellOnLevel].FeatureData.Rows[0][FeatureSet.ComBox.PhotocellOnLevel];
            modelData.LampLifeTime.Value =
                (int)
                    data.ItemData[FeatureSet.ComBox.LampLifeTime].FeatureData.Rows[0][FeatureSet.ComBox.LampLifeTime];
            modelData.Switching.Value =
                (int)
                    data.ItemData[FeatureSet.ComBox.Switching].FeatureData.Rows[0][FeatureSet.ComBox.Switching];
        }
        // Validate runs whether or not any values were loaded above.
        modelData.Validate();
        return (modelData);
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The output always carries the feature id, extension and version, even when no items are
        // added.
        FeatureData output = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // Like the loop in SetFeatureData, this runs at most once because its body always returns.
        // With a valid model and allowSaving false, the result has an empty ItemData.
        while ((ModelData.IsValid))
        {
            if ((allowSaving))
            {
                // Each block builds the layout SetFeatureData reads back. The table is named after
                // the item and has one int column of the same name and one row holding the current
                // value. It is stored under the item name.
                DataTable dimmingInterfaceTable = new DataTable(FeatureSet.ComBox.DimmingInterface);
                dimmingInterfaceTable.Columns.Add(FeatureSet.ComBox.DimmingInterface, typeof(int));
                dimmingInterfaceTable.Rows.Add(ModelData.DimmingInterface.Value);
                FeatureItemData dimmingInterfaceItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.DimmingInterface,
                    FeatureData = dimmingInterfaceTable
                };
                output.ItemData.Add(dimmingInterfaceItemData.ItemName, dimmingInterfaceItemData);

                DataTable invalbetoLuminaireTable = new DataTable(FeatureSet.ComBox.InvalbetoLuminaire);
                invalbetoLuminaireTable.Columns.Add(FeatureSet.ComBox.InvalbetoLuminaire, typeof(int));
                invalbetoLuminaireTable.Rows.Add(ModelData.InvalbetoLuminaire.Value);
                FeatureItemData invalbetoLuminaireItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.InvalbetoLuminaire,
                    FeatureData = invalbetoLuminaireTable
                };
                output.ItemData.Add(invalbetoLuminaireItemData.ItemName, invalbetoLuminaireItemData);

                DataTable lampTechnologyTable = new DataTable(FeatureSet.ComBox.LampTechnology);
                lampTechnologyTable.Columns.Add(FeatureSet.ComBox.LampTechnology, typeof(int));
                lampTechnologyTable.Rows.Add(ModelData.LampTechnology.Value);
                FeatureItemData lampTechnologyItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.LampTechnology,
                    FeatureData = lampTechnologyTable
                };
                output.ItemData.Add(lampTechnologyItemData.ItemName, lampTechnologyItemData);

                DataTable luxLumGainTable = new DataTable(FeatureSet.ComBox.LuxLumGain);
                luxLumGainTable.Columns.Add(FeatureSet.ComBox.LuxLumGain, typeof(int));
                luxLumGainTable.Rows.Add(ModelData.LuxLumGain.Value);
                FeatureItemData luxLumGainItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.LuxLumGain,
                    FeatureData = luxLumGainTable
                };
                output.ItemData.Add(luxLumGainItemData.ItemName, luxLumGainItemData);

                DataTable numberOfDriversTable = new DataTable(FeatureSet.ComBox.NumberOfDrivers);
                numberOfDriversTable.Columns.Add(FeatureSet.ComBox.NumberOfDrivers, typeof(int));
                numberOfDriversTable.Rows.Add(ModelData.NumberOfDrivers.Value);
                FeatureItemData numberOfDriversItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.NumberOfDrivers,
                    FeatureData = numberOfDriversTable
                };
                output.ItemData.Add(numberOfDriversItemData.ItemName, numberOfDriversItemData);

                DataTable numberOfLampsTable = new DataTable(FeatureSet.ComBox.NumberOfLamps);
                numberOfLampsTable.Columns.Add(FeatureSet.ComBox.NumberOfLamps, typeof(int));
                numberOfLampsTable.Rows.Add(ModelData.NumberOfLamps.Value);
                FeatureItemData numberOfLampsItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.NumberOfLamps,
                    FeatureData = numberOfLampsTable
                };
                output.ItemData.Add(numberOfLampsItemData.ItemName, numberOfLampsItemData);

                DataTable photocellOffLevelTable = new DataTable(FeatureSet.ComBox.PhotocellOffLevel);
                photocellOffLevelTable.Columns.Add(FeatureSet.ComBox.PhotocellOffLevel, typeof(int));
                photocellOffLevelTable.Rows.Add(ModelData.PhotocellOffLevel.Value);
                FeatureItemData photocellOffLevelItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.PhotocellOffLevel,
                    FeatureData = photocellOffLevelTable
                };
                output.ItemData.Add(photocellOffLevelItemData.ItemName, photocellOffLevelItemData);

                DataTable photocellOnLevelTable = new DataTable(FeatureSet.ComBox.PhotocellOnLevel);
                photocellOnLevelTable.Columns.Add(FeatureSet.ComBox.PhotocellOnLevel, typeof(int));
                photocellOnLevelTable.Rows.Add(ModelData.PhotocellOnLevel.Value);
                FeatureItemData photocellOnLevelItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.PhotocellOnLevel,
                    FeatureData = photocellOnLevelTable
                };
                output.ItemData.Add(photocellOnLevelItemData.ItemName, photocellOnLevelItemData);

                DataTable lampLifeTimeTable = new DataTable(FeatureSet.ComBox.LampLifeTime);
                lampLifeTimeTable.Columns.Add(FeatureSet.ComBox.LampLifeTime, typeof(int));
                lampLifeTimeTable.Rows.Add(ModelData.LampLifeTime.Value);
                FeatureItemData lampLifeTimeItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.LampLifeTime,
                    FeatureData = lampLifeTimeTable
                };
                output.ItemData.Add(lampLifeTimeItemData.ItemName, lampLifeTimeItemData);

                DataTable switchingTable = new DataTable(FeatureSet.ComBox.Switching);
                switchingTable.Columns.Add(FeatureSet.ComBox.Switching, typeof(int));
                switchingTable.Rows.Add(ModelData.Switching.Value);
                FeatureItemData switchingItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ComBox.Switching,
                    FeatureData = switchingTable
                };
                output.ItemData.Add(switchingItemData.ItemName, switchingItemData);
            }
            return (output);
        }
        // An invalid model reports this error and still returns the header-only output, which
        // looks the same as a valid model saved with allowSaving false.
        string errorMessage = "Attempted to save feature data while the feature is not valid";
        string exceptionMessage = (null);
        InvokeErrorMessage(errorMessage, exceptionMessage);
        return (output);
    }


    public bool IsDataValidForSaving()
    {
        // This is the same condition GetFeatureData tests through ModelData, which is the same
        // object cast to its concrete type.
        return (Model.IsValid);
    }

    public override void ReadConfiguration()
    {
        // ReadFromScript is passed to the base helper as a delegate together with the ComBox value
        // set name.
        ExecuteReadWriteFunction(ReadFromScript, FeatureSet.ComBox.Values);
    }

    public override void WriteConfiguration()
    {
        // The values are copied into an int array now, so the queued write sends the values as
        // they were when this method ran, even if the model changes before the action executes.
        ConfigurationWriter writer = new ConfigurationWriter();
        writer.Owner = this;
        // This order matches HasAllItems and HandleFeatureDataReceived, with LampLifeTime third,
        // but not the order used in SetFeatureData and GetFeatureData. Whatever consumes the array
        // through WriteNode depends on this order.
        writer.values = new int[]
        {
            ModelData.DimmingInterface.Value,
            ModelData.InvalbetoLuminaire.Value,
            ModelData.LampLifeTime.Value,
            ModelData.LampTechnology.Value,
            ModelData.LuxLumGain.Value,
            ModelData.NumberOfDrivers.Value,
            ModelData.NumberOfLamps.Value,
            ModelData.PhotocellOffLevel.Value,
            ModelData.PhotocellOnLevel.Value,
            ModelData.Switching.Value
        };
        ExecuteReadWriteFunction(writer.WriteToScript, FeatureSet.ComBox.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // All ten values come from row 0 of one table, keyed by column name. An empty table or a
        // non-int column throws before the remaining fields are set, leaving TempModelData partly
        // updated.
        DataTable table = Script.GetData(featureName);

        TempModelData.DimmingInterface.Value =
            (int)table.Rows[0][FeatureSet.ComBox.DimmingInterface];
        TempModelData.InvalbetoLuminaire.Value =
            (int)table.Rows[0][FeatureSet.ComBox.InvalbetoLuminaire];
        TempModelData.LampLifeTime.Value =
            (int)table.Rows[0][FeatureSet.ComBox.LampLifeTime];
        TempModelData.LampTechnology.Value =
            (int)table.Rows[0][FeatureSet.ComBox.LampTechnology];
        TempModelData.LuxLumGain.Value =
            (int)table.Rows[0][FeatureSet.ComBox.LuxLumGain];
        TempModelData.NumberOfDrivers.Value =
            (int)table.Rows[0][FeatureSet.ComBox.NumberOfDrivers];
        TempModelData.NumberOfLamps.Value =
            (int)table.Rows[0][FeatureSet.ComBox.NumberOfLamps];
        TempModelData.PhotocellOffLevel.Value =
            (int)table.Rows[0][FeatureSet.ComBox.PhotocellOffLevel];
        TempModelData.PhotocellOnLevel.Value =
            (int)table.Rows[0][FeatureSet.ComBox.PhotocellOnLevel];
        TempModelData.Switching.Value =
            (int)table.Rows[0][FeatureSet.ComBox.Switching];
    }

    /// <summary>
    /// This returns true only when every one of the ten names is a key. Extra keys are ignored, and
    /// an empty ItemData gives false. data must not be null.
    /// </summary>
    private static bool HasAllItems(FeatureData data)
    {
        string[] requiredItems =
        {
            FeatureSet.ComBox.DimmingInterface,
            FeatureSet.ComBox.InvalbetoLuminaire,
            FeatureSet.ComBox.LampLifeTime,
            FeatureSet.ComBox.LampTechnology,
            FeatureSet.ComBox.LuxLumGain,
            FeatureSet.ComBox.NumberOfDrivers,
            FeatureSet.ComBox.NumberOfLamps,
            FeatureSet.ComBox.PhotocellOffLevel,
            FeatureSet.ComBox.PhotocellOnLevel,
            FeatureSet.ComBox.Switching
        };

        return (requiredItems.All(data.ItemData.ContainsKey));
    }

    /// <summary>
    /// If Script is not a MemoryBankDevice, the cast throws InvalidCastException when this delegate
    /// runs.
    /// </summary>
    private void ReadFromScript()
    {
        ((MemoryBankDevice)Script).QueueNodeAction(ReadNode);
    }

    /// <summary>
    /// Bundles the owner and the value snapshot so that a parameterless WriteToScript can be passed
    /// to ExecuteReadWriteFunction like ReadFromScript. Owner and values must be set before that
    /// call.
    /// </summary>
    private sealed class ConfigurationWriter
    {
        public ComBoxDataHandler Owner;
        public int[] values;

        internal void WriteToScript()
        {
            ((MemoryBankDevice)Owner.Script).QueueValuesAction(values, Owner.WriteNode);
        }
    }
}
