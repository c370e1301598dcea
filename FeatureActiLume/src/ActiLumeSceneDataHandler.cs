using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using System.Collections.Generic;
using System.Data;
using Utility;
using FeatureGenerics.ViewModel;

/// <summary>
/// DataHandler class for ActiLume Scene
/// </summary>
internal class ActiLumeSceneDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructors        #####################################################################

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="viewModel">ActiLumeScene Feature Viewmodel</param>
    public ActiLumeSceneDataHandler(ActiLumeSceneViewModel viewModel)
        : base(viewModel, FeatureSet.ActiLumeScene)  
    {}
    #endregion Constructors

    #region Public Functions    ###################################################################

    /// <summary>
    /// Typed views of the base models; the casts assume the base was built with
    /// ActiLumeSceneViewModelData.
    /// </summary>
    private ActiLumeSceneViewModelData Model => (ActiLumeSceneViewModelData)base.Model;

    private ActiLumeSceneViewModelData TempModel => (ActiLumeSceneViewModelData)base.TempModel;

    /// <summary>
    /// Returns true when the data in the Viewmodel can be saved
    /// </summary>
    /// <returns></returns>
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// Returns the data of this feature to save in the project file
    /// </summary>
    /// <param name="allowSaving">flag for allowing saving</param>
    /// <returns>Data to store in the project file</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        // An invalid model still returns the FeatureData header, but with no item data, after
        // reporting an error.
        if (base.Model.IsValid)
        {
            FeatureItemData itemData = new FeatureItemData();
            DataTable table = this.CreateSceneScriptData();
            itemData.ItemName = FeatureSet.ActiLumeScene.Values;
            itemData.FeatureData = table;
            // The item name doubles as the dictionary key that SetFeatureData looks up.
            data.ItemData.Add(itemData.ItemName, itemData);

            return data;
        }
        string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId);
        string errorDetail = null;
        base.InvokeErrorMessage(errorMessage, errorDetail);
        return data;
    }

    /// <summary>
    /// Sets the internal data and structure based on a given data structure received from the project file.
    /// </summary>
    /// <param name="data">data structure which has to be loaded</param>
    /// <param name="allowLoadingEnabled">flag that indicates whether loading the data into the viewmodel when 
    /// features are not yet enabled is allowed or not.</param>
    /// <param name="allowLoadingConfiguration">flag that indicates whether loading the Configuration is allowed or not</param>
    /// <returns>returns a viewmodel based on the given data structure. If the data is invalid, a null value is returned.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A missing scene item is reported and yields null instead of a model.
        if (data.ItemData.ContainsKey(FeatureSet.ActiLumeScene.Values))
        {
            // The data is parsed into a clone, so the live Model stays unchanged and the caller
            // decides whether to adopt the returned model.
            ActiLumeSceneViewModelData model = (ActiLumeSceneViewModelData)Model.Clone();
            FeatureItemData itemData = data.ItemData[FeatureSet.ActiLumeScene.Values];
            this.ParseFeatureData(itemData.FeatureData, model);
            
            // Validation runs after parsing, so the returned model reports the loaded values even
            // when they are invalid.
            model.Validate();
            return model;
        }
        string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
        string errorDetail = null;
        base.InvokeErrorMessage(errorMessage, errorDetail);
        return null;
    }

    /// <summary>
    /// Reset Configuration for ActiLumeScene Feature
    /// </summary>
    public override void ResetConfiguration()
    {
        ActiLumeFeature sceneScript = (ActiLumeFeature)base.Script;
        base.ExecuteReadWriteFunction(
            () => sceneScript.QueueSceneRead(this.Model.Scene, this.WriteNode),
            FeatureSet.ActiLumeScene.Values);
    }

    /// <summary>
    /// Read Configuration for ActiLumeScene Feature
    /// </summary>
    public override void ReadConfiguration()
    {
        ActiLumeFeature sceneScript = (ActiLumeFeature)base.Script;
        this.ExecuteReadWriteFunction(
            () => sceneScript.WriteScene(this.Model.Scene, this.ReadNode),
            FeatureSet.ActiLumeScene.Values);
     }

    /// <summary>
    /// Sends all group settings together with the current scene to the controller.
    /// </summary>
    public override void WriteConfiguration()
    {
        ActiLumeFeature sceneScript = (ActiLumeFeature)base.Script;
        base.ExecuteReadWriteFunction(
            () => sceneScript.WriteScenes(
                this.GetSceneGroupData(),
                this.Model.Scene,
                this.WriteNode),
            FeatureSet.ActiLumeScene.Values);
    }
    
    #endregion Public Functions

    #region Private Functions   ###################################################################

    /// <summary>
    /// Handler for storing new data in the behaviour object
    /// </summary>
    /// <param name="featureName">featureName whos data is changed</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);

        // Data for other feature names is fetched but ignored here.
        if (featureName == FeatureSet.ActiLumeScene.Values)
        {
            // Controller data goes into TempModel, not Model, so a read does not overwrite the
            // edited configuration directly.
            this.ParseFeatureData(data, this.TempModel);
        }
    }

    private DataTable CreateSceneScriptData()
    {
        DataTable table = new DataTable();

        // Column names and types form the project-file layout that ParseFeatureData reads back;
        // changing them breaks loading of saved files.
        table.Columns.Add(FeatureSet.ActiLumeScene.GroupDimLevel, typeof(int));
        table.Columns.Add(FeatureSet.ActiLumeScene.GroupEnableDaylight, typeof(bool));
        table.Columns.Add(FeatureSet.ActiLumeScene.GroupOverrideDaylight, typeof(bool));

        // Without full functionality only the first eight groups are stored, so Parameters must
        // then hold at least eight entries; with it, every group becomes one row, in Parameters
        // order.
        int rows = (this.Model.FullFunctionality) ? this.Model.GroupData.Parameters.Count : 8;
        for (int i = 0; i < rows; i++)
        {
            ActiLumeSceneGroupData groupData = this.Model.GroupData.Parameters[i];
            table.Rows.Add(groupData.DimLevel.Value, groupData.EnableDaylight.Value, groupData.OverrideDaylight.Value);
        }
        
        return table;
    }

    private List<ActiLumeSceneData> GetSceneGroupData()
    {
        ActiLumeSceneData sceneData;
        List<ActiLumeSceneData> scenesData = new List<ActiLumeSceneData>();

        // Unlike the project file, the controller always receives every group regardless of
        // FullFunctionality.
        foreach (ActiLumeSceneGroupData groupData in this.Model.GroupData.Parameters)
        {
            sceneData = new ActiLumeSceneData();
            sceneData.GroupDimLevel = groupData.DimLevel.Value;
            sceneData.GroupOverrideDaylight = groupData.OverrideDaylight.Value;
            sceneData.GroupEnableDaylight = groupData.EnableDaylight.Value;
            scenesData.Add(sceneData);
        }

        return scenesData;
    }

    private void ParseFeatureData(DataTable groupData, ActiLumeSceneViewModelData model)
    {
        // Fill the SceneParameter
        int rows = (this.Model.FullFunctionality || groupData.Rows.Count < 8) ? groupData.Rows.Count : 8;
        for (int i = 0; i < rows; i++)
        {
            // Field<int> and Field<bool> need the column values to match the types
            // CreateSceneScriptData declares; a DBNull in these value-type fields cannot be read.
            model.GroupData.Parameters[i].DimLevel.Value = groupData.Rows[i].Field<int>(FeatureSet.ActiLumeScene.GroupDimLevel);
            model.GroupData.Parameters[i].EnableDaylight.Value = groupData.Rows[i].Field<bool>(FeatureSet.ActiLumeScene.GroupEnableDaylight);
            model.GroupData.Parameters[i].OverrideDaylight.Value = groupData.Rows[i].Field<bool>(FeatureSet.ActiLumeScene.GroupOverrideDaylight);
        }
    }
    #endregion Private Functions
}
