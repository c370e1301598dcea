/*
 * Converts this feature's settings between the view model, table-based FeatureData for files, and
 * a device script. GetFeatureData turns Model into two single-row tables keyed by item name: a
 * values table with four int columns and a burn-in table with one bool column. SetFeatureData
 * reads those tables into a clone of Model, validates the clone and returns it. WriteConfiguration
 * sends Model through the script in two separate ExecuteReadWriteFunction calls, and
 * ReadConfiguration asks the script to refresh both groups. HandleFeatureDataReceived copies a
 * received table into TempModel rather than Model, and it also reads Region and
 * CalibratedSetpoint, which are neither written nor saved here.
 */
using System;
using System.Data;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureActiLume.Scripts;
using FeatureGenerics;

internal class ActiLumeGarraNixeneralFileHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public ActiLumeGarraNixeneralFileHandler(ActiLumeGarraNixeneralViewModel viewModel)
        : base(viewModel, FeatureSet.ActiLumeGarraNixeneral)
    {
    }
    /// <summary>
    /// Casts the base Model to its concrete type so the typed fields can be reached. The cast
    /// throws if Model holds any other type.
    /// </summary>
    private ActiLumeGarraNixeneralViewModelData PelrizoModel
    {
        get { return (ActiLumeGarraNixeneralViewModelData)Model; }
    }

    /// <summary>
    /// Typed view of TempModel, which takes values received from the device and stays separate from
    /// the edited Model.
    /// </summary>
    private ActiLumeGarraNixeneralViewModelData PelrizoTempModel
    {
        get { return (ActiLumeGarraNixeneralViewModelData)TempModel; }
    }

    #region IMSPDataHandler

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The result is created before the validity check, so an invalid model produces a
        // FeatureData with no item tables, after the error is reported, rather than null.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (Model.IsValid == false)
        {
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return data;
        }

        FeatureItemData itemData = new FeatureItemData();

        #region Values

        // The item name doubles as the dictionary key that SetFeatureData looks up, so both must
        // use the same constant.
        itemData.ItemName = FeatureSet.ActiLumeGarraNixeneral.Values;
        itemData.FeatureData = new DataTable(FeatureSet.ActiLumeGarraNixeneral.Values);
        itemData.FeatureData.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.Mode, typeof(int));
        itemData.FeatureData.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.IrChannel, typeof(int));
        itemData.FeatureData.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.SetpointCorrectionFactor, typeof(int));
        itemData.FeatureData.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.OccupancyModeOverride, typeof(int));

        // The values are positional and must follow the order in which the columns were added
        // above.
        itemData.FeatureData.Rows.Add(PelrizoModel.Mode.Value,
                                      PelrizoModel.IrChannel.Value,
                                      PelrizoModel.SetpointCorrectionFactor.Value,
                                      PelrizoModel.OccupancyModeOverride.Value);

        data.ItemData.Add(itemData.ItemName, itemData);
        #endregion

        #region BurnIn

        // The variable is reused for a second, independent item; the first item has already been
        // stored in the dictionary.
        itemData = new FeatureItemData();
        itemData.ItemName = FeatureSet.ActiLumeGarraNixeneral.BurnIn;
        itemData.FeatureData = new DataTable(FeatureSet.ActiLumeGarraNixeneral.BurnIn);
        itemData.FeatureData.Columns.Add(FeatureSet.ActiLumeGarraNixeneral.BurnIn, typeof(bool));

        itemData.FeatureData.Rows.Add(PelrizoModel.BurnIn.Value);

        data.ItemData.Add(itemData.ItemName, itemData);
        #endregion

        return data;
    }

    #endregion

    #region SetFeatureData
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both the values and burn-in tables are checked; an empty values table throws on Rows[0].
        if (data.ItemData.ContainsKey(FeatureSet.ActiLumeGarraNixeneral.Values) == false ||
            data.ItemData.ContainsKey(FeatureSet.ActiLumeGarraNixeneral.BurnIn) == false)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        // Works on a clone so the live Model stays unchanged until the caller adopts the returned
        // model.
        FeatureActiLume.ViewModel.ActiLumeGarraNixeneralViewModelData model =
            (FeatureActiLume.ViewModel.ActiLumeGarraNixeneralViewModelData)Model.Clone();

        FeatureItemData itemData = data.ItemData[FeatureSet.ActiLumeGarraNixeneral.Values];
        // Field<int> throws if a column is missing or holds DBNull, so a file without one of these
        // four columns fails here.
        model.Mode.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.Mode);
        model.IrChannel.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.IrChannel);
        model.SetpointCorrectionFactor.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.SetpointCorrectionFactor);
        model.OccupancyModeOverride.Value = itemData.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.OccupancyModeOverride);


        FeatureItemData burnInItemData = data.ItemData[FeatureSet.ActiLumeGarraNixeneral.BurnIn];
        model.BurnIn.Value = burnInItemData.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeGarraNixeneral.BurnIn);

        // The model is returned whether or not validation passes; the outcome is recorded on the
        // model itself.
        model.Validate();

        return model;
    }
    #endregion

    #region  IFileDataHandler

    /// <summary>
    /// Each refresh is tagged with the table name it concerns, which are the same names that
    /// HandleFeatureDataReceived checks.
    /// </summary>
    public override void ReadConfiguration()
    {
        ActiLumeGarraNixeneralFeature actilumeScript = (ActiLumeGarraNixeneralFeature)Script;
        ExecuteReadWriteFunction(() => actilumeScript.RefreshGeneralData(ReadNode),
                                 FeatureSet.ActiLumeGarraNixeneral.Values);
        ExecuteReadWriteFunction(() => actilumeScript.RefreshExtendedData(ReadNode), FeatureSet.ActiLumeGarraNixeneral.BurnIn);
    }

    public override void WriteConfiguration()
    {
        ActiLumeGarraNixeneralFeature actilumeScript = (ActiLumeGarraNixeneralFeature)Script;
        // The values group is built from Model by GetGarraNixeneralData, while burn-in is written
        // on its own under its own table name.
        ExecuteReadWriteFunction(() => actilumeScript.WriteGeneralData(GetGarraNixeneralData(), WriteNode),
                                 FeatureSet.ActiLumeGarraNixeneral.Values);

        ExecuteReadWriteFunction(() => actilumeScript.WriteBurnIn(PelrizoModel.BurnIn.Value, WriteNode),
                                 FeatureSet.ActiLumeGarraNixeneral.BurnIn);
    }

    /// <summary>
    /// Any featureName other than the two known tables is ignored. Each branch reads only the first
    /// row of the table returned by the script.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);

        if (featureName == FeatureSet.ActiLumeGarraNixeneral.Values)
        {
            PelrizoTempModel.Region.Value =
                    table.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.Region);
            PelrizoTempModel.CalibratedSetpoint.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.CalibratedSetpoint);
            PelrizoTempModel.Mode.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.Mode);
            PelrizoTempModel.IrChannel.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.IrChannel);
            PelrizoTempModel.OccupancyModeOverride.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.OccupancyModeOverride);
            PelrizoTempModel.SetpointCorrectionFactor.Value = table.Rows[0].Field<int>(FeatureSet.ActiLumeGarraNixeneral.SetpointCorrectionFactor);
        }
        else if (featureName == FeatureSet.ActiLumeGarraNixeneral.BurnIn)
        {
            PelrizoTempModel.BurnIn.Value = 
                table.Rows[0].Field<bool>(FeatureSet.ActiLumeGarraNixeneral.BurnIn);
        }           
    }

    /// <summary>
    /// Maps Model into the script's write structure. Region and CalibratedSetpoint are left out, so
    /// they are read from the device but never written back.
    /// </summary>
    private ActiLumeGarraNixeneralData GetGarraNixeneralData()
    {
        var data = new ActiLumeGarraNixeneralData();

        // Burn-in writing is allowed only when the model lists at least one available mode; for
        // example, an empty AvailableModes gives false.
        data.WriteIsBurnInAllowed = PelrizoModel.AvailableModes.Count > 0;
        data.SetpointCorrectionFactor = PelrizoModel.SetpointCorrectionFactor.Value;
        data.IrChannel = PelrizoModel.IrChannel.Value;
        data.Mode = PelrizoModel.Mode.Value;
        data.OccupancyModeOverride = PelrizoModel.OccupancyModeOverride.Value;

        return data;
    }
    #endregion
}
