/*
 * Moves the four scene settings (red, purple, green and yellow) between three places: file data,
 * the view model and the device. In file data, each setting is a DataTable of one row and one
 * column, both named after the setting. Loading validates a clone of the model, and saving builds
 * those tables from the model. Reading from the device is asynchronous: ReadConfiguration starts
 * the read under the name SceneValues, and HandleFeatureDataReceived later copies the results into
 * TempModel. Writing packs the four settings into two bytes, two settings per byte.
 */
using System;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using FeatureLcu2071;
using Utility;

class SceneDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Shifting by four bits puts a setting in the high nibble of a packed byte.
    /// </summary>
    private const int SECOND_NIBBLE_SHIFT = 4;

    public SceneDataHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel) : base(viewModel, FeatureSet.Lcu2071)
    {
    }

    /// <summary>
    /// Model and TempModel recast the base models to this feature's data type. The cast throws if
    /// the base holds another type.
    /// </summary>
    private new Lcu2071ViewModelData Model
    {
        get
        {
            return (Lcu2071ViewModelData)base.Model;
        }
    }

    private new Lcu2071ViewModelData TempModel
    {
        get
        {
            return (Lcu2071ViewModelData)base.TempModel;
        }
    }

    #region Interface IFileDataHandler
    //-------------------------------------------------------------------
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All four items must be present, or an error is reported and null is returned, so a file
        // is never partly loaded.
        if (!data.ItemData.ContainsKey(FeatureSet.Lcu2071.RedSceneSettings) ||
            !data.ItemData.ContainsKey(FeatureSet.Lcu2071.PurpleSceneSettings) ||
            !data.ItemData.ContainsKey(FeatureSet.Lcu2071.GreenSceneSettings) ||
            !data.ItemData.ContainsKey(FeatureSet.Lcu2071.YellowSceneSettings))
        {
            String errorMessage = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage);
            return null;
        }

        // Values are loaded into a clone, so Model is left unchanged. The caller gets a separate
        // model to apply.
        Lcu2071ViewModelData featureDataModel = (Lcu2071ViewModelData)Model.Clone();

        // When allowLoadingConfiguration is false, the clone is returned with the current values,
        // after validation.
        if (allowLoadingConfiguration)
        {
            // The four assignments sit between SuspendEvents and ResumeEvents, so any new setting
            // belongs inside this pair.
            featureDataModel.SuspendEvents();

            FeatureItemData redSceneItemData = data.ItemData[FeatureSet.Lcu2071.RedSceneSettings];
            // Only row 0 is read. The cell must hold a boxed byte, because unboxing an int or
            // another type with (byte) throws InvalidCastException.
            featureDataModel.RedSceneSettings.Value = (byte)redSceneItemData.FeatureData.Rows[0][FeatureSet.Lcu2071.RedSceneSettings];

            FeatureItemData purpleSceneItemData = data.ItemData[FeatureSet.Lcu2071.PurpleSceneSettings];
            featureDataModel.PurpleSceneSettings.Value = (byte)purpleSceneItemData.FeatureData.Rows[0][FeatureSet.Lcu2071.PurpleSceneSettings];

            FeatureItemData greenSceneItemData = data.ItemData[FeatureSet.Lcu2071.GreenSceneSettings];
            featureDataModel.GreenSceneSettings.Value = (byte)greenSceneItemData.FeatureData.Rows[0][FeatureSet.Lcu2071.GreenSceneSettings];

            FeatureItemData yellowSceneItemData = data.ItemData[FeatureSet.Lcu2071.YellowSceneSettings];
            featureDataModel.YellowSceneSettings.Value = (byte)yellowSceneItemData.FeatureData.Rows[0][FeatureSet.Lcu2071.YellowSceneSettings];

            featureDataModel.ResumeEvents();
        }

        //Validate the loaded data.
        featureDataModel.Validate();

        return featureDataModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header is built before the validity check, so an invalid model yields a FeatureData
        // with no items rather than null.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            String errorMessage = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage);
            return featureData;
        }

        // When saving is not allowed, only the header (id, extension and version) is returned.
        if (allowSaving)
        {
            // The table name, the column name and the item key are all the setting name, which is
            // what SetFeatureData looks up with Rows[0][name].
            DataTable redSceneTable = new DataTable(FeatureSet.Lcu2071.RedSceneSettings);
            redSceneTable.Columns.Add(FeatureSet.Lcu2071.RedSceneSettings, typeof(byte));
            redSceneTable.Rows.Add(Model.RedSceneSettings.Value);

            DataTable purpleSceneTable = new DataTable(FeatureSet.Lcu2071.PurpleSceneSettings);
            purpleSceneTable.Columns.Add(FeatureSet.Lcu2071.PurpleSceneSettings, typeof(byte));
            purpleSceneTable.Rows.Add(Model.PurpleSceneSettings.Value);

            DataTable greenSceneTable = new DataTable(FeatureSet.Lcu2071.GreenSceneSettings);
            greenSceneTable.Columns.Add(FeatureSet.Lcu2071.GreenSceneSettings, typeof(byte));
            greenSceneTable.Rows.Add(Model.GreenSceneSettings.Value);

            DataTable yellowSceneTable = new DataTable(FeatureSet.Lcu2071.YellowSceneSettings);
            yellowSceneTable.Columns.Add(FeatureSet.Lcu2071.YellowSceneSettings, typeof(byte));
            yellowSceneTable.Rows.Add(Model.YellowSceneSettings.Value);

            FeatureItemData redSceneItemData = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.RedSceneSettings, FeatureData = redSceneTable };
            // Items are keyed by ItemName, which SetFeatureData checks with ContainsKey.
            featureData.ItemData.Add(redSceneItemData.ItemName, redSceneItemData);

            FeatureItemData purpleSceneItemData = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.PurpleSceneSettings, FeatureData = purpleSceneTable };
            featureData.ItemData.Add(purpleSceneItemData.ItemName, purpleSceneItemData);

            FeatureItemData greenSceneItemData = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.GreenSceneSettings, FeatureData = greenSceneTable };
            featureData.ItemData.Add(greenSceneItemData.ItemName, greenSceneItemData);

            FeatureItemData yellowSceneItemData = new FeatureItemData() { ItemName = FeatureSet.Lcu2071.YellowSceneSettings, FeatureData = yellowSceneTable };
            featureData.ItemData.Add(yellowSceneItemData.ItemName, yellowSceneItemData);
        }

        return featureData;
    }

    public Boolean IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    #endregion

    #region Online featureData
    //-------------------------------------------------------------------
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the SceneValues notification, raised by the read started in ReadConfiguration, is
        // handled. The results go into TempModel, not Model.
        if (featureName == FeatureSet.Lcu2071.SceneValues)
        {
            DataTable sceneValuesTable = Script.GetData(FeatureSet.Lcu2071.RedSceneSettings);
            TempModel.RedSceneSettings.Value = sceneValuesTable.Rows[0].Field<byte>(FeatureSet.Lcu2071.RedSceneSettings);

            sceneValuesTable = Script.GetData(FeatureSet.Lcu2071.PurpleSceneSettings);
            TempModel.PurpleSceneSettings.Value = sceneValuesTable.Rows[0].Field<byte>(FeatureSet.Lcu2071.PurpleSceneSettings);

            sceneValuesTable = Script.GetData(FeatureSet.Lcu2071.GreenSceneSettings);
            TempModel.GreenSceneSettings.Value = sceneValuesTable.Rows[0].Field<byte>(FeatureSet.Lcu2071.GreenSceneSettings);

            sceneValuesTable = Script.GetData(FeatureSet.Lcu2071.YellowSceneSettings);
            TempModel.YellowSceneSettings.Value = sceneValuesTable.Rows[0].Field<byte>(FeatureSet.Lcu2071.YellowSceneSettings);
        }
    }

    //-------------------------------------------------------------------
    public override void ReadConfiguration()
    {
        // This direct cast throws InvalidCastException if the script is not an Lcu2071ScriptApi.
        Lcu2071ScriptApi lcu2071Script = (Lcu2071ScriptApi)Script;
        // The operation is registered under SceneValues, the name HandleFeatureDataReceived
        // matches when the data arrives.
        ExecuteReadWriteFunction(() => lcu2071Script.ReadLcu2071Data(ReadNode), FeatureSet.Lcu2071.SceneValues);
    }

    //-------------------------------------------------------------------
    public override void WriteConfiguration()
    {
        // Byte 0 holds purple in the high nibble and red in the low nibble. Byte 1 holds yellow
        // and green the same way. For example, purple 3 and red 5 give 0x35, and yellow 1 and
        // green 2 give 0x12. A value of 16 or more would set bits in its neighbour's nibble.
        byte[] data = { (byte)((Model.PurpleSceneSettings.Value << SECOND_NIBBLE_SHIFT) | Model.RedSceneSettings.Value),
                        (byte)((Model.YellowSceneSettings.Value << SECOND_NIBBLE_SHIFT) | Model.GreenSceneSettings.Value)};
        Lcu2071ScriptApi lcu2071Script = (Lcu2071ScriptApi)Script;
        // The same SceneValues name is used for the write, together with WriteNode as the target.
        ExecuteReadWriteFunction(() => lcu2071Script.WriteLcu2071Data(data, WriteNode), FeatureSet.Lcu2071.SceneValues);
    }
    #endregion
}
