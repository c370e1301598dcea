/*
 * Moves lumen selection settings between the view model, saved FeatureData tables and the device
 * script. GetFeatureData packs each of the three settings into its own single-row DataTable, and
 * SetFeatureData unpacks them onto a clone of the model. ReadConfiguration queues three script
 * calls against ReadNode, and HandleFeatureDataReceived stores each returned value in TempModel.
 * WriteConfiguration queues the Model's values against WriteNode. Data and TempData are direct
 * casts of Model and TempModel, so both must hold LumenSelectionViewModelData.
 */
using System;
using System.Data;
using Utility;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;
using FeatureLumenSelection;

// Class that converts the mapped data to plain data that can be consumed by various consumers like Save and Commission as FeatureData
// This also does the reverse, updating the viewmodel with FeatureData. This is common for both save/Commission/
class LumenSelectionDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public LumenSelectionDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.LumenSelection)
    {
    }

    private LumenSelectionViewModelData Data
    {
        // A direct cast, so it throws InvalidCastException if Model holds another type.
        get { return (LumenSelectionViewModelData)Model; }
    }

    private LumenSelectionViewModelData TempData
    {
        get { return (LumenSelectionViewModelData)TempModel; }
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // This object is returned in every case; when the data is invalid or allowSaving is false,
        // its ItemData stays empty.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // A valid model with allowSaving false returns empty data without an error, while an
        // invalid model reports an error.
        if (Data.IsValid)
        {
            if (allowSaving)
            {
                // Each table, its single column and the item key share one FeatureSet name, and
                // SetFeatureData looks up both the item and the column by that name.
                DataTable lumenCorrectionEnabledData = new DataTable(FeatureSet.LumenSelection.LumenCorrectionEnabled);
                lumenCorrectionEnabledData.Columns.Add(FeatureSet.LumenSelection.LumenCorrectionEnabled, typeof(bool));
                lumenCorrectionEnabledData.Rows.Add(Data.LumenCorrectionEnabled.Value);
                FeatureItemData item1 = new FeatureItemData();
                item1.ItemName = FeatureSet.LumenSelection.LumenCorrectionEnabled;
                item1.FeatureData = lumenCorrectionEnabledData;
                featureData.ItemData.Add(item1.ItemName, item1);

                DataTable lumenLevelData = new DataTable(FeatureSet.LumenSelection.LumenLevel);
                lumenLevelData.Columns.Add(FeatureSet.LumenSelection.LumenLevel, typeof(int));
                // GuiLumenLevel is saved here, while WriteConfiguration sends LumenLevel.Value;
                // SetFeatureData turns the saved figure back into LumenLevel using the output
                // ratio.
                lumenLevelData.Rows.Add(Data.GuiLumenLevel);
                FeatureItemData item2 = new FeatureItemData();
                item2.ItemName = FeatureSet.LumenSelection.LumenLevel;
                item2.FeatureData = lumenLevelData;
                featureData.ItemData.Add(item2.ItemName, item2);

                DataTable luminaireOutputRatioData = new DataTable(FeatureSet.LumenSelection.LuminaireOutputRatio);
                luminaireOutputRatioData.Columns.Add(FeatureSet.LumenSelection.LuminaireOutputRatio, typeof(int));
                luminaireOutputRatioData.Rows.Add(Data.LuminaireOutputRatio.Value);
                FeatureItemData item3 = new FeatureItemData();
                item3.ItemName = FeatureSet.LumenSelection.LuminaireOutputRatio;
                item3.FeatureData = luminaireOutputRatioData;
                featureData.ItemData.Add(item3.ItemName, item3);
            }
        }
        else
        {
            string error = String.Format(Strings.ErrorWhileSavingFeatureValues, FeatureId);
            InvokeErrorMessage(error);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All three items must be present, otherwise an error is raised and null is returned.
        if (data.ItemData.ContainsKey(FeatureSet.LumenSelection.LumenCorrectionEnabled) &&
            data.ItemData.ContainsKey(FeatureSet.LumenSelection.LumenLevel) &&
            data.ItemData.ContainsKey(FeatureSet.LumenSelection.LuminaireOutputRatio))
        {
            // Changes go onto a clone, so Data is left untouched and the caller receives the
            // clone.
            LumenSelectionViewModelData tempData = (LumenSelectionViewModelData)Data.Clone();
            // With allowLoadingConfiguration false, the clone is validated and returned without
            // loaded values; allowLoadingEnabled is not read at all.
            if (allowLoadingConfiguration)
            {
                FeatureItemData item1 = data.ItemData[FeatureSet.LumenSelection.LumenCorrectionEnabled];
                tempData.LumenCorrectionEnabled.Value = (bool)item1.FeatureData.Rows[0][FeatureSet.LumenSelection.LumenCorrectionEnabled];

                FeatureItemData item2 = data.ItemData[FeatureSet.LumenSelection.LumenLevel];

                FeatureItemData item3 = data.ItemData[FeatureSet.LumenSelection.LuminaireOutputRatio];
                tempData.LuminaireOutputRatio.Value = (int)item3.FeatureData.Rows[0][FeatureSet.LumenSelection.LuminaireOutputRatio];

                tempData.InitialLoad = true;
                // Level = saved level*100/ratio in integer division. Example: 800*100/80 = 1000,
                // and 801*100/80 = 1001.25, truncated to 1001. A saved ratio of 0 throws
                // DivideByZeroException.
                tempData.LumenLevel.Value = ((int)item2.FeatureData.Rows[0][FeatureSet.LumenSelection.LumenLevel] * 100) / (int)item3.FeatureData.Rows[0][FeatureSet.LumenSelection.LuminaireOutputRatio];
            }

            tempData.Validate();
            return tempData;
        }
        else
        {
            string error = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(error);
        }

        // Reached only when an item was missing.
        return null;
    }

    public override void ReadConfiguration()
    {
        // Script must be a LumenMemoryBanks, or this cast throws.
        LumenMemoryBanks lumenSelectionscriptV1 = (LumenMemoryBanks)Script;
        // The same three FeatureSet names passed here are the ones HandleFeatureDataReceived
        // matches on.
        ExecuteReadWriteFunction(() => lumenSelectionscriptV1.QueueCorrectionClear(ReadNode), FeatureSet.LumenSelection.LumenCorrectionEnabled);
        ExecuteReadWriteFunction(() => lumenSelectionscriptV1.QueueLevelClear(ReadNode), FeatureSet.LumenSelection.LumenLevel);
        ExecuteReadWriteFunction(() => lumenSelectionscriptV1.QueueRatioClear(ReadNode), FeatureSet.LumenSelection.LuminaireOutputRatio);

        ((LumenSelectionViewModelData)TempModel).InitialLoad = true;
    }

    public override void WriteConfiguration()
    {
        LumenMemoryBanks lumenSelectionscriptV1 = (LumenMemoryBanks)Script;
        // Values come from Data, the committed model, not from TempData.
        ExecuteReadWriteFunction(() => lumenSelectionscriptV1.QueueCorrectionSet(Data.LumenCorrectionEnabled.Value, WriteNode), FeatureSet.LumenSelection.LumenCorrectionEnabled);
        ExecuteReadWriteFunction(() => lumenSelectionscriptV1.QueueLevelSet(Data.LumenLevel.Value, WriteNode), FeatureSet.LumenSelection.LumenLevel);
        ExecuteReadWriteFunction(() => lumenSelectionscriptV1.QueueRatioSet(Data.LuminaireOutputRatio.Value, WriteNode), FeatureSet.LumenSelection.LuminaireOutputRatio);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the first row is read, so an empty table throws; a name matching none of the
        // branches is ignored.
        DataTable val = Script.GetData(featureName);
        if (featureName == FeatureSet.LumenSelection.LumenCorrectionEnabled)
        {
            TempData.LumenCorrectionEnabled.Value = val.Rows[0].Field<bool>(FeatureSet.LumenSelection.LumenCorrectionEnabled);
        }
        else if (featureName == FeatureSet.LumenSelection.LumenLevel)
        {
            // InitialRead is already true by the time the level value is assigned.
            TempData.InitialRead = true;
            TempData.LumenLevel.Value = val.Rows[0].Field<int>(FeatureSet.LumenSelection.LumenLevel);
        }
        else if (featureName == FeatureSet.LumenSelection.LuminaireOutputRatio)
        {
            TempData.LuminaireOutputRatio.Value = val.Rows[0].Field<int>(FeatureSet.LumenSelection.LuminaireOutputRatio);
        }
    }
}
