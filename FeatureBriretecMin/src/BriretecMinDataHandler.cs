using System.Data;

using CommLayer;

using CommLayerInterface;

using FeatureBriretecMin;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

using NetworkLayout;

using Utility;

/// <summary>
/// Connects the BriretecMin model to configuration files and to the device script. Only the single
/// BriretecMinValue item is saved and loaded.
/// </summary>
internal class BriretecMinDataHandler
    : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    public BriretecMinDataHandler(BriretecMinViewModel model)
        : base(model, FeatureSet.BriretecMin)
    {
    }

    #endregion

    #region Private Members

    private BriretecMinViewModelData ObjModel
    {
        get
        {
            return (BriretecMinViewModelData)Model;
        }
    }

    private BriretecMinViewModelData ObjTempModel
    {
        get
        {
            return (BriretecMinViewModelData)TempModel;
        }
    }

    #endregion

    #region IFileDataHandler Members

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// When the model is invalid, an error is reported and the returned FeatureData has no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId,
            Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                     FeatureId);
            string innerMessage = null;
            InvokeErrorMessage(errorMessage, innerMessage);
            return featureData;
        }

        FeatureItemData itemData;

        itemData = new FeatureItemData();
        itemData.ItemName = FeatureSet.BriretecMin.BriretecMinValue;
        // The value is stored as a table with one int column and one row. The table, column and
        // item are all named BriretecMinValue.
        DataTable dataTable = new DataTable(FeatureSet.BriretecMin.BriretecMinValue);

        dataTable.Columns.Add(FeatureSet.BriretecMin.BriretecMinValue, typeof(int));
        dataTable.Rows.Add(ObjModel.BriretecMinValue.Value);


        itemData.FeatureData = dataTable;
        featureData.ItemData.Add(itemData.ItemName, itemData);

        return featureData;
    }

    /// <summary>
    /// Returns null, if the featuredata holds no value for 
    /// this handler
    /// </summary>
    /// <returns>
    /// Null, if the featuredata cannot be applied to this handler 
    /// Else, a validated copy of the model
    /// </returns>

    public FeatureViewModel SetFeatureData(FeatureData data,
        bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Returns null after reporting an error when the file data has no BriretecMinValue entry.
        if (!data.ItemData.ContainsKey(FeatureSet.BriretecMin.BriretecMinValue))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                FeatureId);
            string innerMessage = null;
            InvokeErrorMessage(message, innerMessage);
            return null;
        }

        // The value is applied to a clone, so the live model stays unchanged until the caller uses
        // the validated copy.
        BriretecMinViewModelData featureModel =
            ((BriretecMinViewModelData)Model.Clone());

        FeatureItemData featureItemData;

        featureItemData = data.ItemData[FeatureSet.BriretecMin.BriretecMinValue];
        // Only the first row is read. An empty table, or a cell that is not a boxed int, throws
        // here.
        featureModel.BriretecMinValue.Value = (int)featureItemData.FeatureData.Rows[0][FeatureSet.BriretecMin.BriretecMinValue];

        featureModel.Validate();

        return featureModel;
    }

    public override void ReadConfiguration()
    {
        MemoryBankAccessBase briretecMinScript = (MemoryBankAccessBase)Script;
        ExecuteReadWriteFunction(() =>
        {
            briretecMinScript.QueueNodeRead(ReadNode);
        }, FeatureSet.BriretecMin.BriretecMinValue);
    }

    public override void WriteConfiguration()
    {
        // The value is read now, so the queued write uses it even if the model changes before the
        // write runs.
        int briretecMinValue = ObjModel.BriretecMinValue.Value;

        MemoryBankAccessBase briretecMinScript = (MemoryBankAccessBase)Script;
        ExecuteReadWriteFunction(() =>
        {
            briretecMinScript.QueueNodeWrite(briretecMinValue, WriteNode);
        }, FeatureSet.BriretecMin.BriretecMinValue);

    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable updatedConfig = Script.GetData(featureName);

        // Data for any other feature name is fetched but ignored.
        if (featureName == FeatureSet.BriretecMin.BriretecMinValue)
        {
            // Device results go into TempModel, not into the displayed Model.
            ObjTempModel.BriretecMinValue.Value = (int)updatedConfig.Rows[0][FeatureSet.BriretecMin.BriretecMinValue];
        }
    }

    #endregion
}
