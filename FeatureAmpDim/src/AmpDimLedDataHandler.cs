/*
 * Moves four LED dimming values (start and stop voltage, start and stop level) between the view
 * model, a one-row DataTable inside a FeatureData bundle, and a script that reads and writes
 * configuration nodes. Saving builds the table from Model through GetData. Loading clones Model,
 * copies the table row into the clone through SetData, then validates and returns the clone. Data
 * the script reports under the values name is copied into TempModel instead.
 */
using FeatureAmpDim;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Data;

using Utility;

internal class AmpDimLedDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private AmpDimViewModelData Model { get { return (AmpDimViewModelData)base.Model; } }
    private AmpDimViewModelData TempModel { get { return (AmpDimViewModelData)base.TempModel; } }


    public AmpDimLedDataHandler(AmpDimViewModel model)
        : base(model, FeatureSet.AmpDimLed)
    {
    }


    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // An invalid model still yields a FeatureData with id, extension and version but no item
        // data, after raising the error, so callers get an empty bundle rather than null.
        if (!Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            this.InvokeErrorMessage(errorMessage);

            return new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        }

        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // With allowSaving false the bundle carries only its header fields.
        if (allowSaving)
        {
            FeatureItemData itemData;
            DataTable data = GetData();

            itemData = new FeatureItemData();
            itemData.FeatureData = data;
            itemData.ItemName = FeatureSet.AmpDimLed.Values;
            featureData.ItemData.Add(itemData.ItemName, itemData);
        }

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A bundle without the values item returns null after the error, even when
        // allowLoadingConfiguration is false.
        if (!data.ItemData.ContainsKey(FeatureSet.AmpDimLed.Values))
        {
            string errorMessage = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            this.InvokeErrorMessage(errorMessage);
            return null;
        }

        AmpDimViewModelData model;

        // Values are loaded into this clone, not into Model, so the live model changes only if the
        // caller adopts the returned one.
        model = (AmpDimViewModelData)Model.Clone();

        if (allowLoadingConfiguration)
        {
            FeatureItemData itemData = data.ItemData[FeatureSet.AmpDimLed.Values];

            // A null or empty table leaves the clone holding the values it was cloned with.
            if (itemData.FeatureData != null && itemData.FeatureData.Rows.Count > 0)
            {
                SetData(itemData.FeatureData, model);
            }
        }

        model.Validate();
        return model;
    }


    public override void ReadConfiguration()
    {
        AmpDimFeature ampdimScript = (AmpDimFeature)Script;

        ExecuteReadWriteFunction(() => ampdimScript.ProcessNode(ReadNode), FeatureSet.AmpDimLed.Values);
    }

    public override void WriteConfiguration()
    {
        AmpDimFeature ampdimScript = (AmpDimFeature)Script;
        // The values are read into locals before the lambda, so the script gets them as they were
        // when WriteConfiguration was called.
        int startVoltage = Model.Values.StartVoltage.Value;
        int stopVoltage = Model.Values.StopVoltage.Value;
        int startLevel = Model.Values.StartLevel.Value;
        int stopLevel = Model.Values.StopLevel.Value;

        ExecuteReadWriteFunction(() => ampdimScript.ProcessNodeWithLevels(startVoltage, stopVoltage, startLevel, stopLevel, WriteNode), FeatureSet.AmpDimLed.Values);
    }


    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.AmpDimLed.Values)
        {
            // The received table goes into TempModel, not Model, and passes through the same row
            // and column checks as loaded data.
            DataTable dataTable = Script.GetData(FeatureSet.AmpDimLed.Values);

            SetData(dataTable, TempModel);
        }
    }


    private void SetData(DataTable data, AmpDimViewModelData model)
    {
        // A table with zero or two rows, or one missing any of the four columns, is ignored
        // silently, leaving the model unchanged.
        if (data.Rows.Count != 1) return;
        if (!Contains(data)) return;

        // Each cell is unboxed straight to int, so a DBNull or a value of another numeric type
        // throws InvalidCastException.
        int stopLevelCP = (int)data.Rows[0][FeatureSet.AmpDimLed.StopLevel];
        model.Values.StopLevel.Value = stopLevelCP;

        int startVoltageCP = (int)data.Rows[0][FeatureSet.AmpDimLed.StartVoltage];
        model.Values.StartVoltage.Value = startVoltageCP;

        int stopVoltageCP = (int)data.Rows[0][FeatureSet.AmpDimLed.StopVoltage];
        model.Values.StopVoltage.Value = stopVoltageCP;

        int startLevelCP = (int)data.Rows[0][FeatureSet.AmpDimLed.StartLevel];
        model.Values.StartLevel.Value = startLevelCP;
    }

    private bool Contains(DataTable data)
    {
        if (data.Columns.Contains(FeatureSet.AmpDimLed.StopLevel) &&
            data.Columns.Contains(FeatureSet.AmpDimLed.StopVoltage) &&
            data.Columns.Contains(FeatureSet.AmpDimLed.StartLevel) &&
            data.Columns.Contains(FeatureSet.AmpDimLed.StartVoltage))
        {
            return true;
        }
        return false;
    }

    private DataTable GetData()
    {
        DataTable data = new DataTable(FeatureSet.AmpDimLed.Values);

        data.Columns.Add(FeatureSet.AmpDimLed.StopLevel, typeof(int));
        data.Columns.Add(FeatureSet.AmpDimLed.StopVoltage, typeof(int));
        data.Columns.Add(FeatureSet.AmpDimLed.StartLevel, typeof(int));
        data.Columns.Add(FeatureSet.AmpDimLed.StartVoltage, typeof(int));

        int stopLevel = Model.Values.StopLevel.Value;
        int stopVoltage = Model.Values.StopVoltage.Value;
        int startLevel = Model.Values.StartLevel.Value;
        int startVoltage = Model.Values.StartVoltage.Value;

        // Rows.Add maps values by position, so this array order must match the column order added
        // above.
        data.Rows.Add(new object[] { stopLevel, stopVoltage, startLevel, startVoltage });

        return data;
    }
}
