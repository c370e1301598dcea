/*
 * Converts the CLO feature between its view model and DataTables keyed by the Enabled and Values
 * item names, and hands reading and writing of each item to the feature script through
 * ExecuteReadWriteFunction. GetFeatureData packs the enabled flag and the schedule into a
 * FeatureData, and SetFeatureData unpacks one onto a clone of the current model. Schedule rows
 * hold working hours divided by StepValue; GetGuiData and SetGuiData convert between that row form
 * and the model's hour values. Values the script reports back are stored in TempModel by
 * HandleFeatureDataReceived.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics;
using System.Data;
using Utility;
using CommLayerInterface;
using FeatureClo;

class CloDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CloDataHandler(CLOViewModel model)
        : base(model, FeatureSet.Clo)
    {

    }

    #region Private properties

    private CLOViewModelData Model
    {
        get
        {
            return (CLOViewModelData)base.Model;
        }
    }

    private CLOViewModelData TempModel
    {
        get { return (CLOViewModelData)base.TempModel; }
    }
    #endregion

    #region Public methods

    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// If the model is invalid, an error is raised and a FeatureData with no items is returned
    /// rather than null.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData;
        DataTable valuesDataTable;
        FeatureItemData itemData;

        featureData = new FeatureData(FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
        if (!base.Model.IsValid)
        {
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            base.InvokeErrorMessage(msg);
            return featureData;
        }

        // The Enabled item is a one-column, one-row table holding the bool flag.
        DataTable enabledDataTable = new DataTable();
        enabledDataTable.Columns.Add(FeatureSet.Clo.Enabled, typeof(bool));

        enabledDataTable.Rows.Add(new object[] { base.Model.FeatureEnabled });

        valuesDataTable = GetGuiData();

        itemData = new FeatureItemData { ItemName = FeatureSet.Clo.Enabled, FeatureData = enabledDataTable };
        featureData.ItemData.Add(itemData.ItemName, itemData);

        itemData = new FeatureItemData { ItemName = FeatureSet.Clo.Values, FeatureData = valuesDataTable };
        featureData.ItemData.Add(itemData.ItemName, itemData);

        return featureData;
    }

    /// <summary>
    /// Returns null after reporting an error when either item is missing; otherwise returns a
    /// validated clone of the current model.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.Clo.Enabled) || !data.ItemData.ContainsKey(FeatureSet.Clo.Values))
        {
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            base.InvokeErrorMessage(msg);
            return null;
        }
        CLOViewModelData newDataModel = (CLOViewModelData)((ICloneable)Model).Clone();

        FeatureItemData enabledData = data.ItemData[FeatureSet.Clo.Enabled];
        // The Enabled table must have at least one row, since only row 0 is read.
        newDataModel.FeatureEnabled = (bool)enabledData.FeatureData.Rows[0][FeatureSet.Clo.Enabled];

        DataTable valuesDataTable = data.ItemData[FeatureSet.Clo.Values].FeatureData;

        SetGuiData(valuesDataTable, newDataModel);
        // Validation runs after the schedule is filled, so validity reflects the loaded rows.
        newDataModel.Validate();
        return newDataModel;
    }

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(ReadValues, FeatureSet.Clo.Values);
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadEnable, FeatureSet.Clo.Enabled);
    }

    /// <summary>
    /// Each table row becomes a CloScene with the row's working hours and dim level, and the list
    /// is written in one script call.
    /// </summary>
    public override void WriteConfiguration()
    {
        DataTable dt = GetGuiData();
        List<CloScene> scenes = new List<CloScene>();
        foreach (DataRow sc in dt.Rows)
        {
            scenes.Add(new CloScene((int)sc["WorkingHours"], (int)sc["DimLevel"]));
        }
        ExecuteReadWriteFunction(() => ((CloScript)Script).WriteValues(scenes, WriteNode), FeatureSet.Clo.Values);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnable, FeatureSet.Clo.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // The feature name decides which part of TempModel is updated; any other name leaves it
        // unchanged.
        DataTable modelDataTable = base.Script.GetData(featureName);
        if (featureName == FeatureSet.Clo.Enabled)
        {
            TempModel.FeatureEnabled = (bool)modelDataTable.Rows[0][FeatureSet.Clo.Enabled];
        }
        else if (featureName == FeatureSet.Clo.Values)
        {
            SetGuiData(modelDataTable, TempModel);
        }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Builds one row per schedule scene. With StepValue 10 and WorkingHours 45, integer division
    /// stores 4, which SetGuiData turns back into 40.
    /// </summary>
    private DataTable GetGuiData()
    {
        DataTable dataTable = new DataTable();

        CLOViewModel clo = (CLOViewModel)base.Model;

        // Throwing here avoids a DivideByZeroException in the loop below.
        if (clo.StepValue == 0) throw new InvalidOperationException($"Method {nameof(GetGuiData)} called with unexpected value of {nameof(CLOViewModel.StepValue)} equal {clo.StepValue}");

        dataTable.Columns.Add("WorkingHours", typeof(int));
        dataTable.Columns.Add("DimLevel", typeof(int));

        foreach (CLOScene param in clo.Schedule.Parameters)
        {
            DataRow row = dataTable.NewRow();
            row["DimLevel"] = param.DimLevel.Value;
            row["WorkingHours"] = param.WorkingHours.Value / clo.StepValue;
            dataTable.Rows.Add(row);
        }

        return dataTable;
    }

    private void SetGuiData(DataTable data, CLOViewModelData model)
    {
        // Checked even for an empty table, before the schedule is cleared.
        if (model.StepValue == 0) throw new InvalidOperationException($"Method {nameof(SetGuiData)} called with unexpected value of {nameof(CLOViewModel.StepValue)} equal {model.StepValue}");

        // Clearing first means the table replaces the schedule, and an empty table leaves no
        // scenes.
        model.Schedule.Parameters.Clear();
        foreach (DataRow row in data.Rows)
        {
            CLOScene res = new CLOScene(model.StepValue, model.MaxBurningHours, model.MaxDimLevel);

            // The bounds are assigned before each Value, with the model's maxima and a minimum of
            // 1.
            res.DimLevel.Max = model.MaxDimLevel;
            int dimValue = (int)row["DimLevel"];
            res.DimLevel.Min = 1;
            res.DimLevel.Value = dimValue;

            res.WorkingHours.Max = model.MaxBurningHours;
            // Reverses GetGuiData: a stored 4 with StepValue 10 becomes 40 hours.
            int burningTime = (int)row["WorkingHours"] * model.StepValue;
            res.WorkingHours.Min = 1;
            res.WorkingHours.Value = burningTime;

            model.Schedule.Parameters.Add(res);
        }
    }

    /// <summary>
    /// These wrappers let the script calls be passed to ExecuteReadWriteFunction as parameterless
    /// delegates; each casts Script to CloScript.
    /// </summary>
    private void ReadValues()
    {
        ((CloScript)Script).ReadValues(ReadNode);
    }

    private void ReadEnable()
    {
        ((CloScript)Script).ReadEnabled(ReadNode);
    }

    /// <summary>
    /// Writes the enabled flag from Model, not from TempModel.
    /// </summary>
    private void WriteEnable()
    {
        ((CloScript)Script).WriteEnabled(Model.FeatureEnabled, WriteNode);
    }

    #endregion
}
