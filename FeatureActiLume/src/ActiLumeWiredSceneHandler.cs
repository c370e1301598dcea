using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Moves the wired scene's per-group dim behavior and dim level between the view model, a
/// two-column table in project files, and the scene script that talks to the network.
/// </summary>
internal class ActiLumeWiredSceneHandler : FeatureDataHandlerBase, IFileDataHandler
{
    ActiLumeWiredSceneViewModelData Model { get => (ActiLumeWiredSceneViewModelData)base.Model; }

    ActiLumeWiredSceneViewModelData TempModel { get => (ActiLumeWiredSceneViewModelData)base.TempModel; }

    public ActiLumeWiredSceneHandler(ActiLumeWiredSceneViewModel viewModel) : base(viewModel, FeatureSet.ActiLumeWiredScene) { }


    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }//Used by UI to determine if Saving should be allowed.

    /// <summary>
    /// Return a FeatureData object that holds the UI state. It will be used for serialization.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        if (!this.Model.IsValid)
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            // An invalid model still yields a FeatureData with its id and version, but with no
            // item tables in it.
            return featureData;
        }

        //Write DataTable for Instances
        FeatureItemData itemData_Instances = new FeatureItemData();
        itemData_Instances.ItemName = FeatureSet.ActiLumeWiredScene.Values;
        itemData_Instances.FeatureData = ToDataTableForGroupData();
        featureData.ItemData.Add(itemData_Instances.ItemName, itemData_Instances);

        return featureData;
    }

    /// <summary>
    /// The Feature Deserialization framework will call this method with previously serialized data,
    /// and the target UI State that we want to fill. It's up to us to update the UI state and make sure
    /// that it gets written to disk in the future.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredScene.Values))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            // Null tells the caller nothing was loaded. A file without the group table is rejected
            // before the model is touched.
            return null;
        }

        //Now that the data is valid, we should load it to our model. First, make a clone of the model so
        //we don't overwrite UI state of the real model
        ActiLumeWiredSceneViewModelData newModel = (ActiLumeWiredSceneViewModelData)Model.Clone();

        //Serialized DataTables are accessed directly from their FeatureData items like this:
        FeatureItemData savedInstancesData = data.ItemData[FeatureSet.ActiLumeWiredScene.Values];
        FromDataTableForGroupData(savedInstancesData.FeatureData, newModel);

        //Now that we are done deserializing, make sure the new model is valid, and displays properly
        newModel.Validate();

        return newModel;
    }




    /// <summary>
    /// Recall the scene through the scene script.
    /// </summary>
    public override void ResetConfiguration()
    {
        ActiLumeWiredSceneFeature sceneScript = (ActiLumeWiredSceneFeature)Script;
        // Recall goes through WriteNode, like a write, and is queued under the same feature name
        // as read and write.
        ExecuteReadWriteFunction(() => sceneScript.QueueSceneRecall(Model.Scene, WriteNode), FeatureSet.ActiLumeWiredScene.Values);
    }


    // wired scene
    /// <summary>
    /// Read the Feature configuration from the NetworkScript.
    /// </summary>
    public override void ReadConfiguration()
    {
        ActiLumeWiredSceneFeature sceneScript = (ActiLumeWiredSceneFeature)Script;
        // Read results arrive later through HandleFeatureDataReceived under this feature name.
        ExecuteReadWriteFunction(() => sceneScript.QueueChannelSettings(Model.Scene, ReadNode), FeatureSet.ActiLumeWiredScene.Values);
    }

    /// <summary>
    /// Write the Feature configuration to the NetworkScript.
    /// </summary>
    public override void WriteConfiguration()
    {
        ActiLumeWiredSceneFeature sceneScript = (ActiLumeWiredSceneFeature)Script;
        // The list is built from the whole Parameters list, whatever FullFunctionality is set to.
        ExecuteReadWriteFunction(() => sceneScript.QueueSceneDataWrites(ToSceneDataList(), Model.Scene, WriteNode), FeatureSet.ActiLumeWiredScene.Values);
    }

    /// <summary>
    /// Load received group data into the temporary model.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable groupTable = Script.GetData(featureName);

        // GetData is called for every feature name, but only the group table is copied into
        // TempModel. Other names are ignored.
        if (featureName == FeatureSet.ActiLumeWiredScene.Values)
            FromDataTableForGroupData(groupTable, TempModel);
    }

    DataTable ToDataTableForGroupData()
    {
        // create group data table from the GroupData.Parameters list
        DataTable groupTable = new DataTable();
        // Column order must match the argument order of Rows.Add below. The column names are the
        // keys FromDataTableForGroupData reads back.
        groupTable.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimBehavior, typeof(int));
        groupTable.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimLevel, typeof(int));

        // With FullFunctionality off, only the first 8 groups are saved, so Parameters must hold
        // at least 8 entries. With it on, every group is saved.
        for (int i = 0; i < (Model.FullFunctionality ? Model.GroupData.Parameters.Count : 8); i++)
        {
            ActiLumeWiredSceneGroupData currGroup = Model.GroupData.Parameters[i];

            groupTable.Rows.Add(currGroup.DimBehavior.Value, currGroup.DimLevel.Value);
        }

        return groupTable;
    }

    List<ActiLumeWiredSceneData> ToSceneDataList()
    {
        List<ActiLumeWiredSceneData> sceneList = new List<ActiLumeWiredSceneData>();

        ActiLumeWiredSceneData sceneData;

        foreach(ActiLumeWiredSceneGroupData groupData in Model.GroupData.Parameters)
        {
            sceneData = new ActiLumeWiredSceneData();
            sceneData.DimLevel = groupData.DimBehavior.Value;
            sceneData.DimBehavior = groupData.DimLevel.Value;

            sceneList.Add(sceneData);
        }

        return sceneList;

    }

    void FromDataTableForGroupData(DataTable groupData, ActiLumeWiredSceneViewModelData model)
    {
        // Read every row in the group table and put it in the GroupData.Parameters list
        int groupDataRowCount = Model.FullFunctionality || groupData.Rows.Count < 8 ? groupData.Rows.Count : 8;

       for (int i = 0; i < groupDataRowCount; i++)
       {
           model.GroupData.Parameters[i].DimBehavior.Value = groupData.Rows[i].Field<int>(FeatureSet.ActiLumeWiredScene.GroupDimBehavior);
           model.GroupData.Parameters[i].DimLevel.Value = groupData.Rows[i].Field<int>(FeatureSet.ActiLumeWiredScene.GroupDimLevel);
       }

    }

}
