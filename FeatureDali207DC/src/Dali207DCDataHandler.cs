/*
 * Moves two channels of fast fade time and dimming curve bytes between the view model, file data
 * and the device script. SetFeatureData checks that both channel items exist, clones the model and
 * copies each channel's first-row bytes into the clone. GetFeatureData does the reverse through
 * GetDataSet, producing one single-row table per channel. WriteConfiguration sends each channel's
 * pair in a separate script call. ReadConfiguration only requests a read, and
 * HandleFeatureDataReceived later copies the received values into TempModel.
 */
using System.Data;
using System.Linq;
using FeatureDali207DC;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal class Dali207DCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    private Dali207DCViewModelData ConcreteModel => (Dali207DCViewModelData) Model;

    /// <summary>
    /// Received device values go into TempModel, while saving and writing read from Model.
    /// </summary>
    private Dali207DCViewModelData ConcreteTempModel => (Dali207DCViewModelData) TempModel;

    public Dali207DCDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.Dali207DC)
    {
    }

    /// <summary>
    /// Saving is allowed only while the base model reports itself valid.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // If either channel item is missing, an error naming the feature id is shown and null is
        // returned, so the caller keeps its current model.
        if (!AllItemsAvailable(data))
        {
            var errorMessageContent = FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues;
            var errorMessageHeader = string.Format(errorMessageContent, FeatureId);
            InvokeErrorMessage(errorMessageHeader, null);

            return null;
        }

        // Changes go to a clone, so the live model stays untouched unless the caller adopts the
        // returned object.
        var tempData = (Dali207DCViewModelData) ConcreteModel.Clone();

        if (allowLoadingConfiguration)
        {
            // Events stay suspended across all four assignments so no change notification fires on
            // a half-updated model; ResumeEvents must follow.
            tempData.SuspendEvents();

            var channel1Item = data.ItemData[FeatureSet.Dali207DC.Channel1Dali207DC];
            // Each channel table needs at least one row, with column 0 holding the fast fade time
            // and column 1 the dimming curve, both boxed as byte, or the unboxing cast throws.
            tempData.FastFadeTime.Value = (byte) channel1Item.FeatureData.Rows[0].ItemArray[0];
            tempData.DimmingCurve.Value = (byte) channel1Item.FeatureData.Rows[0].ItemArray[1];

            var channel2Item = data.ItemData[FeatureSet.Dali207DC.Channel2Dali207DC];
            tempData.FastFadeTime2.Value = (byte) channel2Item.FeatureData.Rows[0].ItemArray[0];
            tempData.DimmingCurve2.Value =
                (byte) channel2Item.FeatureData.Rows[0].ItemArray[1];

            tempData.ResumeEvents();
        }

        // Validate runs even when configuration loading is off, so the returned clone's validity
        // always matches its values.
        tempData.Validate();
        return tempData;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var retVal = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData carrying id, extension and version, but with
        // no items.
        if (!ConcreteModel.IsValid)
        {
            var errorMessageContent = FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid;
            var errorMessageHeader = string.Format(errorMessageContent, FeatureId);
            InvokeErrorMessage(errorMessageHeader, null);

            return retVal;
        }

        if (allowSaving)
        {
            var firstDataSet = GetDataSet(ConcreteModel);

            // Table 0 holds channel 1 and table 1 holds channel 2, each keyed by the item name
            // that SetFeatureData looks up.
            var file1Item = new FeatureItemData() {ItemName = FeatureSet.Dali207DC.Channel1Dali207DC, FeatureData = firstDataSet.Tables[0]};
            retVal.ItemData.Add(file1Item.ItemName, file1Item);

            var datSet = GetDataSet(ConcreteModel);

            var file2Item = new FeatureItemData() {ItemName = FeatureSet.Dali207DC.Channel2Dali207DC, FeatureData = datSet.Tables[1]};
            retVal.ItemData.Add(file2Item.ItemName, file2Item);
        }

        return retVal;
    }

    /// <summary>
    /// Column order (fade time, then curve) matches the indexes 0 and 1 that SetFeatureData reads
    /// back.
    /// </summary>
    private DataSet GetDataSet(Dali207DCViewModelData concreteModel)
    {
        var dataSetValues = new DataSet();

        // first table
        var dimmingCurve2DataTable = new DataTable(FeatureSet.Dali207DC.Channel1Dali207DC);
        dimmingCurve2DataTable.Columns.Add("Channel1FastFadeTime", typeof(byte));
        dimmingCurve2DataTable.Columns.Add("Channel1DimmingCurve", typeof(byte));
        dimmingCurve2DataTable.Rows.Add(concreteModel.FastFadeTime.Value, concreteModel.DimmingCurve.Value);
        dataSetValues.Tables.Add(dimmingCurve2DataTable);

        // second Table
        var dimmingCurveFastTime2DataTable = new DataTable(FeatureSet.Dali207DC.Channel2Dali207DC);

        dimmingCurveFastTime2DataTable.Columns.Add("Channel1FastFadeTime", typeof(byte));
        dimmingCurveFastTime2DataTable.Columns.Add("Channel1DimmingCurve", typeof(byte));
        dimmingCurveFastTime2DataTable.Rows.Add(concreteModel.FastFadeTime2.Value, concreteModel.DimmingCurve2.Value);
        dataSetValues.Tables.Add(dimmingCurveFastTime2DataTable);

        return dataSetValues;
    }

    public override void ReadConfiguration()
    {
        var script = (Dali207DCScript) Script;
        // The read is started under the Values feature name, and its results arrive through
        // HandleFeatureDataReceived.
        ExecuteReadWriteFunction(() => script.ReadValues(ReadNode), FeatureSet.Dali207DC.Values);
    }

    public override void WriteConfiguration()
    {
        var script = (Dali207DCScript) Script;

        // Channel 1 bytes go out under Values and channel 2 bytes under Dali207DCChannelValues, as
        // two separate operations.
        var firstData = new byte[] {ConcreteModel.FastFadeTime.Value, ConcreteModel.DimmingCurve.Value};
        ExecuteReadWriteFunction(() => script.WriteValues(firstData, WriteNode), FeatureSet.Dali207DC.Values);

        var secondData = new byte[] {ConcreteModel.FastFadeTime2.Value, ConcreteModel.DimmingCurve2.Value};
        ExecuteReadWriteFunction(() => script.WriteChannelValues(secondData, WriteNode),
            FeatureSet.Dali207DC.Dali207DCChannelValues);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the Values notification is handled, and it supplies all four values for both
        // channels.
        if (featureName != FeatureSet.Dali207DC.Values)
            return;

        // Each lookup reads the first row of the table returned for a key, taking the column named
        // by that same key.
        var dataTable = Script.GetData(FeatureSet.Dali207DC.Channel1FastFadeTime);
        ConcreteTempModel.FastFadeTime.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel1FastFadeTime);

        dataTable = Script.GetData(FeatureSet.Dali207DC.Channel1DimmingCurve);
        ConcreteTempModel.DimmingCurve.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel1DimmingCurve);

        dataTable = Script.GetData(FeatureSet.Dali207DC.Channel2FastFadeTime);
        ConcreteTempModel.FastFadeTime2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel2FastFadeTime);

        dataTable = Script.GetData(FeatureSet.Dali207DC.Channel2DimmingCurve);
        ConcreteTempModel.DimmingCurve2.Value = dataTable.Rows[0].Field<byte>(FeatureSet.Dali207DC.Channel2DimmingCurve);
    }

    /// <summary>
    /// Returns true only when both channel keys are present; any extra items are ignored.
    /// </summary>
    private static bool AllItemsAvailable(FeatureData data)
    {
        var allItems = new[]
        {
            FeatureSet.Dali207DC.Channel1Dali207DC,
            FeatureSet.Dali207DC.Channel2Dali207DC
        };

        return allItems.All(id => data.ItemData.ContainsKey(id));
    }
}
