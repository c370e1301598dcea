/*
 * Moves CloLite feature settings between the view model, a FeatureData package of DataTables, and
 * the device script. GetFeatureData and SetFeatureData turn the enabled flag and the two values
 * into single-row tables and back, the latter onto a validated clone of Model. The Read overrides
 * pass script reads through ExecuteReadWriteFunction, and HandleFeatureDataReceived copies the
 * table the script holds for a named feature into LiteTempModel. The Write overrides send the
 * enabled flag of Model and a schedule generated from it.
 */
using System.Collections.Generic;
using System.Data;
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class CloLiteDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private CloLiteViewModelData                    LiteModel           => (CloLiteViewModelData)Model;

    private                 CloLiteViewModelData    LiteTempModel       => (CloLiteViewModelData)TempModel;

    public CloLiteDataHandler(CloLiteViewModel model) 
        : base(model, FeatureSet.CloLite)
    {
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model raises an error, and the returned FeatureData then holds no items, so
        // callers get an empty package rather than null.
        if (!Model.IsValid)
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage, null);
        }
        else
        {
            var model = (CloLiteViewModel)Model;

            var enableTable = new DataTable();
            enableTable.Columns.Add(FeatureSet.CloLite.Enabled, typeof(bool));
            enableTable.Rows.Add(Model.FeatureEnabled);

            var valuesTable = new DataTable();
            valuesTable.Columns.Add(FeatureSet.CloLite.MaximumWorkingHours, typeof(int));
            valuesTable.Columns.Add(FeatureSet.CloLite.InitialPowerLevel, typeof(int));
            // Both values share one row, so the argument order here must match the order in which
            // the columns were added above.
            valuesTable.Rows.Add(model.MaximumWorkingHours.Value, model.InitialPowerLevel.Value);

            var valuesData = new FeatureItemData
            {
                ItemName    = FeatureSet.CloLite.Values,
                FeatureData = valuesTable,
            };

            var enableData = new FeatureItemData
            {
                ItemName    = FeatureSet.CloLite.Enabled,
                FeatureData = enableTable,
            };

            featureData.ItemData.Add(valuesData.ItemName, valuesData);
            featureData.ItemData.Add(enableData.ItemName, enableData);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both tables are required; if either key is missing an error is raised, null is returned
        // and Model is left untouched.
        if (!(data.ItemData.ContainsKey(FeatureSet.CloLite.Enabled) && data.ItemData.ContainsKey(FeatureSet.CloLite.Values)))
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        // Loading onto a clone keeps Model unchanged; only row 0 of each table is read, and the
        // casts expect the column types written by GetFeatureData.
        var model = (CloLiteViewModelData)Model.Clone();

        FeatureItemData itemData;

        #region Enable.

        itemData            = data.ItemData[FeatureSet.CloLite.Enabled];
        model.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.CloLite.Enabled];

        #endregion

        #region Values.

        itemData                                = data.ItemData[FeatureSet.CloLite.Values];
        model.MaximumWorkingHours.Value         = (int)itemData.FeatureData.Rows[0][FeatureSet.CloLite.MaximumWorkingHours];
        model.InitialPowerLevel.Value           = (int)itemData.FeatureData.Rows[0][FeatureSet.CloLite.InitialPowerLevel];

        #endregion

        // The returned clone carries its own validation result, computed from the loaded values.
        model.Validate();

        return model;
    }

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(ReadValues, FeatureSet.CloLite.Values);
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadEnabledFromScript, FeatureSet.CloLite.Enabled);
    }

    public override void WriteConfiguration()
    {

        var model = (CloLiteViewModel)Model;

        var scenes = new List<CloScene>();

        // Hours are sent in StepValue units using integer division, so with StepValue 10 a scene
        // of 100 hours goes as 10, and 105 hours also goes as 10 because the remainder is dropped.
        foreach (var scene in model.GenerateSchedule().Parameters)
        {
            scenes.Add(new CloScene(scene.WorkingHours.Value/model.StepValue, scene.DimLevel.Value ));
        }

        ExecuteReadWriteFunction(() => { ((CloScript)Script).WriteValues(scenes, WriteNode);}, FeatureSet.Clo.Values);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledToScript, FeatureSet.CloLite.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = Script.GetData(featureName);

        // Feature names other than the CloLite enabled and values names fall through and change
        // nothing.
        if (featureName == FeatureSet.CloLite.Enabled)
        {
             LiteTempModel.FeatureEnabled  = (bool)data.Rows[0][FeatureSet.CloLite.Enabled];
        }
        else if (featureName == FeatureSet.CloLite.Values)
        {
             ReadValues(data, LiteTempModel);
        }
    }

    private void ReadValues(DataTable data, CloLiteViewModelData model)
    {
        // Each row becomes one scene; m_EndTime arrives in steps and is multiplied back to hours,
        // so 10 steps with StepValue 10 gives 100 hours, the reverse of the division in
        // WriteConfiguration. The finished schedule is set on LiteTempModel.
        var schedule = new ContainerParameter<CLOScene>( "cloSched","");

        foreach (DataRow row in data.Rows)
        {
            int workingHours =(int) row["m_EndTime"] * model.StepValue;
            int dimLevel = (int) row["m_DimLevel"];
            var scene = new CLOScene(LiteTempModel.StepValue, workingHours,dimLevel );;
            scene.WorkingHours.Value =workingHours;
            scene.DimLevel.Value = dimLevel;
            schedule.Parameters.Add(scene);
        }
        LiteTempModel.SetSchedule(schedule);
    }

    /// <summary>
    /// Unlike the overload above, this one parses nothing; it only passes ReadNode to the script's
    /// read.
    /// </summary>
    private void ReadValues()
    {
        ((CloScript)Script).ReadValues(ReadNode);
    }

    private void ReadEnabledFromScript()
    {
        ((CloScript)Script).ReadEnabled(ReadNode);
    }

    /// <summary>
    /// Sends the flag from Model, not from LiteTempModel, which the reads fill.
    /// </summary>
    private void WriteEnabledToScript()
    {
        ((CloScript)Script).WriteEnabled(LiteModel.FeatureEnabled, WriteNode);
    }
}
