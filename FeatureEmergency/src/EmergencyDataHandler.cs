/* ATTENTION
    This is an auto-generated file. Please do not change this file.
    If you change this file then your changes will be overwritten, if this file is re-generated.
*/
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using System.Data;
using FeatureScriptBase = FeatureGenerics.Interfaces.IFeatureScript;
#region FeatureEmergencyDataHandler
/// <summary>
/// Carries the emergency feature's settings between the view-model data, FeatureData tables and the
/// device script. GetFeatureData packs four settings into one-row tables, and SetFeatureData reads
/// them back into a clone of the live model, which it returns validated while the live model stays
/// unchanged. The Read and Write methods queue script operations through ExecuteReadWriteFunction:
/// level and, when HasDimmingOption is set, dimming for configuration, and the enabled flag on its
/// own. Values the script reports back go into TempModel through HandleFeatureDataReceived, matched
/// by item name.
/// </summary>
class EmergencyDataHandler 
  : FeatureDataHandlerBase, IFileDataHandler
{
    public EmergencyDataHandler(FeatureEmergency.EmergencyViewModel viewModel)
      : base(viewModel,FeatureSet.Emergency)
    {
        
    }

    /// <summary>
    /// Typed view of base.Model; the explicit cast throws InvalidCastException if the base holds
    /// any other model type.
    /// </summary>
    private FeatureEmergency.EmergencyViewModelData Model
    {
        get
        {
            return (FeatureEmergency.EmergencyViewModelData)base.Model;
        }
    }

    /// <summary>
    /// Typed view of base.TempModel, the model that HandleFeatureDataReceived fills from script
    /// data.
    /// </summary>
    private FeatureEmergency.EmergencyViewModelData TempModel
    {
        get 
        {
            return (FeatureEmergency.EmergencyViewModelData)base.TempModel;
        }
    }

    /// <summary>
    /// Uses the same IsValid check that GetFeatureData makes before it adds any items.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// Writes the four items SetFeatureData reads, each a one-row table whose table and column
    /// are named after the item. An invalid model returns the header with no items after raising
    /// an error; allowSaving false returns it without one.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        if (!base.Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return featureData;
        }

        if (allowSaving)
        {
            // Column types must match the casts in SetFeatureData: int for the level, bool for the
            // other three. Level and dimming go through .Value, while FeatureEnabled and
            // LevelInArcPower are read directly.
            AddItem(featureData, FeatureSet.Emergency.EmergencyLevel, typeof(int), Model.EmergencyLevel.Value);
            AddItem(featureData, FeatureSet.Emergency.EmergencyEnabled, typeof(bool), Model.FeatureEnabled);
            AddItem(featureData, FeatureSet.Emergency.EmergencyDimmingEnabled, typeof(bool), Model.DimmingEnabled.Value);
            AddItem(featureData, FeatureSet.Emergency.EmergencyLevelInArcPower, typeof(bool), Model.LevelInArcPower);
        }

        return featureData;
    }

    private static void AddItem(FeatureData featureData, string itemName, System.Type type, object value)
    {
        // Table and column both take the item name, so a reader can fetch the value as
        // Rows[0][itemName].
        DataTable table = new DataTable(itemName);
        table.Columns.Add(itemName, type);
        table.Rows.Add(value);
        featureData.ItemData.Add(itemName, new FeatureItemData { ItemName = itemName, FeatureData = table });
    }
    
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All four items must be present, even though dimming is read only when HasDimmingOption
        // is set. If any is missing, an error is raised, null is returned, and no model is
        // touched.
        if (!data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyLevel) ||
            !data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyEnabled) ||
            !data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyDimmingEnabled) ||
            !data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyLevelInArcPower))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }
        

        //----------first, clone the model

        FeatureEmergency.EmergencyViewModelData model = (FeatureEmergency.EmergencyViewModelData)this.Model.Clone();


        //----------Then, read the new values and put them in the model

        FeatureItemData itemData;

        //EmergencyLevel
        itemData = data.ItemData[FeatureSet.Emergency.EmergencyLevel];
        // New values go into the clone, so the live Model keeps its values until the caller uses
        // the returned model. The cast throws if the column holds a non-int value.
        model.EmergencyLevel.Value = (int)itemData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyLevel];

        //EmergencyEnabled
        itemData = data.ItemData[FeatureSet.Emergency.EmergencyEnabled];
        model.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyEnabled];

        //EmergencyLevelInArcPower
        itemData = data.ItemData[FeatureSet.Emergency.EmergencyLevelInArcPower];
        bool levelInArcPower = (bool)itemData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyLevelInArcPower];
        // The stored flag is compared with the live Model's flag. For example, stored true and
        // live false passes the level through Dali.ArcPowerToLightLevel, stored false and live
        // true uses LightLevelToArcPower, and equal flags keep the level as read. The clone's own
        // LevelInArcPower is never set from the stored data.
        if (levelInArcPower != Model.LevelInArcPower)
        {
            if (levelInArcPower)
                model.EmergencyLevel.Value = Dali.ArcPowerToLightLevel(model.EmergencyLevel.Value);
            else
                model.EmergencyLevel.Value = Dali.LightLevelToArcPower(model.EmergencyLevel.Value);
        }

        //EmergencyDimmingEnabled
        if (Model.HasDimmingOption)
        {
            // Without the dimming option the clone keeps the value cloned from the live model.
            itemData = data.ItemData[FeatureSet.Emergency.EmergencyDimmingEnabled];
            model.DimmingEnabled.Value = (bool)itemData.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyDimmingEnabled];
        }



        // Validity is recomputed on the clone, and the clone is returned whatever the outcome.
        model.Validate();
        return model;
    }
    
    #region Read/Write Configuration
    public override void ReadConfiguration()
    {
        // The cast throws if Script is not an EmergencyFeatureScript. The queued reset gets
        // ReadNode as its callback.
        FeatureDataHandlerBase activeDataHandler = this;
        FeatureScriptBase activeScript = this.Script;
        EmergencyFeatureScript emergencyScript = (EmergencyFeatureScript)activeScript;

        //Read data for Emergency Level
        base.ExecuteReadWriteFunction(() =>
            emergencyScript.QueueLevelReset(activeDataHandler.ReadNode), FeatureSet.Emergency.EmergencyLevel);

        //Read data for Emergency Dimming Enabled
        if (Model.HasDimmingOption)
        {
            // Dimming is queued only with the option, matching WriteConfiguration and
            // SetFeatureData.
            base.ExecuteReadWriteFunction(() =>
                emergencyScript.QueueDimmingReset(activeDataHandler.ReadNode), FeatureSet.Emergency.EmergencyDimmingEnabled);
        }
    }

    /// <summary>
    /// The enabled flag is read apart from the configuration, under the EmergencyEnabled key.
    /// </summary>
    public override void ReadEnabled()
    {
        FeatureDataHandlerBase activeDataHandler = this;
        FeatureScriptBase activeScript = this.Script;
        EmergencyFeatureScript emergencyScript = (EmergencyFeatureScript)activeScript;
        base.ExecuteReadWriteFunction(() =>
               emergencyScript.QueueEnabledReset(activeDataHandler.ReadNode), FeatureSet.Emergency.EmergencyEnabled);
    }


    /// <summary>
    /// LevelInArcPower is not sent to the script; only level and dimming are written here.
    /// </summary>
    public override void WriteConfiguration()
    {
        FeatureDataHandlerBase activeDataHandler = this;
        FeatureScriptBase activeScript = this.Script;
        EmergencyFeatureScript emergencyScript = (EmergencyFeatureScript)activeScript;

        //Write data for Emergency Level
        base.ExecuteReadWriteFunction(() =>
            emergencyScript.QueueLevelUpdate(Model.EmergencyLevel.Value, activeDataHandler.WriteNode), FeatureSet.Emergency.EmergencyLevel);

        //Write data for Emergency Dimming Enabled
        if (Model.HasDimmingOption)
        {
            // The lambda reads Model.DimmingEnabled when it is invoked, not when it is created, so
            // later model changes before invocation are what get written.
            base.ExecuteReadWriteFunction(() =>
                emergencyScript.QueueDimmingUpdate(Model.DimmingEnabled.Value, activeDataHandler.WriteNode), FeatureSet.Emergency.EmergencyDimmingEnabled);
        }
    }


    /// <summary>
    /// Writes only FeatureEnabled, keyed by EmergencyEnabled, through the same queue pattern as
    /// WriteConfiguration.
    /// </summary>
    public override void WriteEnabled()
    {
        FeatureDataHandlerBase activeDataHandler = this;
        FeatureScriptBase activeScript = this.Script;
        EmergencyFeatureScript emergencyScript = (EmergencyFeatureScript)activeScript;

        base.ExecuteReadWriteFunction(() =>
            emergencyScript.QueueEnabledUpdate(Model.FeatureEnabled, activeDataHandler.WriteNode), FeatureSet.Emergency.EmergencyEnabled);
    }
    #endregion Read/Write Configuration
    
    #region ParseAndHandleDynamicEvents

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Rows[0] below assumes the script returned at least one row for the name. A name matching
        // none of the three branches, such as EmergencyLevelInArcPower, is ignored.
        DataTable data = Script.GetData(featureName);
        
        if (featureName == FeatureSet.Emergency.EmergencyLevel)
        {
            // Received values update TempModel, not the live Model.
            TempModel.EmergencyLevel.Value = (int)data.Rows[0][FeatureSet.Emergency.EmergencyLevel];
            
            return;
        }
        else if (featureName == FeatureSet.Emergency.EmergencyEnabled)
        {
            TempModel.FeatureEnabled = (bool)data.Rows[0][FeatureSet.Emergency.EmergencyEnabled];
            
            return;
        }
        else if (featureName == FeatureSet.Emergency.EmergencyDimmingEnabled)
        {
            TempModel.DimmingEnabled.Value = (bool)data.Rows[0][FeatureSet.Emergency.EmergencyDimmingEnabled];

            return;
        }
       }
    #endregion ParseAndHandleDynamicEvents

   }



#endregion FeatureEmergencyDataHandler
